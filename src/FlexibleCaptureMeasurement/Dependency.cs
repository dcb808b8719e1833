/*
 * Keeps a list-sequencer acquisition table consistent through dependency objects that pair each
 * per-row parameter array with a single "active" parameter for the selected row. Each class names
 * its partner's type in its base constructor, and some also name further types. Row numbers in
 * "List Seq Acq Active" start at 1 while arrays start at 0, so handlers subtract one; otherwise
 * the changed row comes from the instigating array's ChangedIndex. Channel and frequency are
 * recomputed from each other through ChannelPlan when a row's band is not NONE. Instrument gain,
 * attenuation enablement and external trigger choices are checked against platform database
 * entries.
 */
using System;
using System.Collections.Generic;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System.Collections;
using BriroDor.Types;
using BriroDor.InternalSource;
using BriroDor.Application.ResourceCatalog.files;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Radio standard dependency class determines the values associated with the active radio
    /// standard based on the Device/Band/ChannelPlan selection
    /// </summary>   
    class AcqRadioStandardDepInfo : AcqParameterArrayDepInfoBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public AcqRadioStandardDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Acq Radio Standard"),
                   data.SafeGet<IParameter>("List Seq Active Radio Standard"),
                   data,
                   typeof(AcqActiveRadioStandardDepInfo))
        {
        }

    }

    /// <summary>
    /// AcqActiveDeviceDepInfo determines the values associated with the
    /// active device based on the active acquisition row
    /// </summary>
    class AcqActiveDeviceDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// Constuctor
        /// </summary>
        /// <param name="data">datadictionary</param>
        public AcqActiveDeviceDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Active Device"),
                   data.SafeGet<IParameterArray>("List Seq Acq Device"),
                   data,
                   typeof(AcqDeviceDepInfo))
        {
        }

    }

    /// <summary>
    /// AcqDeviceDepInfo determines the values associated with all 
    /// Devices based on the active device selection
    /// </summary>
    class AcqDeviceDepInfo : AcqParameterArrayDepInfoBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public AcqDeviceDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Acq Device"),
                    data.SafeGet<IParameter>("List Seq Active Device"),
                    data,
                    typeof(AcqActiveDeviceDepInfo))            
        {
        }
    }

    /// <summary>
    /// AcqActiveBandDepInfo determines the values associated with the active
    /// band based on the active acquisition row
    /// </summary>
    class AcqActiveBandDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public AcqActiveBandDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Acq Active Band"),
                   data.SafeGet<IParameterArray>("List Seq Acq Band"),
                   data,
                   typeof(AcqBandDepInfo),
                   new Type[] { typeof(AcqActiveRadioStandardDepInfo)})
        {
        }

        /// <summary>
        /// Runs the base adjustment first. When the change came from the active radio standard, it
        /// then sets the active row's band to NONE, so the band choice starts over for the new
        /// standard.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            if (Instigator is AcqActiveRadioStandardDepInfo)
            {
                _externalObj.Value = ListSequencerRadioBand.NONE;
            }
        }
    }

    /// <summary>
    /// Radio Band dependency class determines the values associated with the 
    /// Radio Standard/Band/Channel Plan selection.
    /// </summary>   
    class AcqBandDepInfo : AcqParameterArrayDepInfoBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public AcqBandDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Acq Band"),
                   data.SafeGet<IParameter>("List Seq Acq Active Band"),
                   data,
                   typeof(AcqActiveBandDepInfo),
                   new Type[] { typeof(AcqRadioStandardDepInfo)})
        {
        }

        /// <summary>
        /// Per-row counterpart of the active-band reset. After the base adjustment, a change that
        /// came from the radio standard array sets the band of the changed row back to NONE. For
        /// example, if row 2 changes (ChangedIndex 1), only element 1 of the band array is cleared.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            if (Instigator is AcqRadioStandardDepInfo)
            {
                ParameterArrayDepInfo d = _dependencyResolver.Instigator as ParameterArrayDepInfo;
                // The row is taken from the resolver's instigator read as a ParameterArrayDepInfo;
                // no other band element and no other value of the row is touched here.
                _externalObj[d.ChangedIndex].Value = ListSequencerRadioBand.NONE;
            }
        }
    }

    /// <summary>
    /// AcqActiveChannelDepInfo determines the values associated with the
    /// active channel based on the active acquisition row radio standard/band/
    /// channel plan setting
    /// </summary>
    class AcqActiveChannelDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// Typed handle on the same active-channel parameter passed to the base, kept so its
        /// integer value can be read and rewritten.
        /// </summary>
        private IIntParameter m_AcqActiveChannel;
        /// <summary>
        /// Active row's device, needed because channel validity depends on the radio device as well
        /// as on the band.
        /// </summary>
        private IEnumParameter m_AcqActiveDevice;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">datadictionary</param>
        public AcqActiveChannelDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Active Channel"),
                   data.SafeGet<IParameterArray>("List Seq Acq Channel"),
                   data, 
                   typeof(AcqChannelDepInfo))
        {
            m_AcqActiveChannel = data.SafeGet<IIntParameter>("List Seq Active Channel");
            m_AcqActiveDevice = data.SafeGet<IEnumParameter>("List Seq Active Device");

        }

        /// <summary>
        /// Validates the channel both when a change first reaches this object and after each
        /// adjustment, so both paths leave the active channel as returned by VerifyChannelNumber.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            VerifyChannelNumber();
        }

        public override void Adjust()
        {
            base.Adjust();
            VerifyChannelNumber();
        }

        /// <summary>
        /// Replaces the active channel with the value VerifyChannelNumber returns for the active
        /// row's band and device.
        /// </summary>
        private void VerifyChannelNumber()
        {
            // Converts the 1-based active row to an index and back for GetRadioBand, which takes
            // the 1-based row. With row 3 active, acqIndex is 2 and GetRadioBand receives 3.
            int acqIndex = m_AcqActive.Value - 1;

            ListSequencerRadioBand band = FlexCapCommonFunctions.GetRadioBand(acqIndex + 1);
            // The result is written back even when unchanged, so any correction
            // VerifyChannelNumber makes replaces the entered channel.
            m_AcqActiveChannel.Value = FlexCapCommonFunctions.VerifyChannelNumber(m_AcqActiveChannel.Value,
                                                                      band,
                                                                      (RadioDevice)m_AcqActiveDevice.Value);        
        }
    }

    /// <summary>
    /// Builds the display text for the active channel key from the active row's band, frequency,
    /// device and channel. The types in sups are passed to the base as the dependencies this text
    /// is tied to.
    /// </summary>
    class AcqActiveChannelKeyTextDepInfo : DataObjDepInfo
    {
        static Type[] sups = new Type[]{typeof(AcqActiveFrequencyDepInfo),
                               typeof(AcqActiveBandDepInfo),
                               typeof(AcqActiveRadioStandardDepInfo),
                               typeof(AcqActiveDeviceDepInfo)};
        public AcqActiveChannelKeyTextDepInfo(IDataDictionary data)
            : base(data["List Seq Active Channel Key Text"], data, sups)
        {

        }

        /// <summary>
        /// Reads current values from the data dictionary on each call instead of holding handles,
        /// then picks the text source by band.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            int acqActive = _data.SafeGet<IIntParameter>("List Seq Acq Active").Value;
            double freq = _data.SafeGet<IDoubleParameter>("List Seq Active Frequency").Value;
            RadioDevice device = (RadioDevice)_data.SafeGet<IEnumParameter>("List Seq Active Device").Value;
            IIntParameter chnl = _data.SafeGet<IIntParameter>("List Seq Active Channel");
            // The active row number goes to GetRadioBand unchanged, because that function takes
            // the 1-based row.
            ListSequencerRadioBand band = FlexCapCommonFunctions.GetRadioBand(acqActive);
            // With a known band, the text comes from ChannelPlan, given the band's enum name, the
            // active frequency, the device and the current channel. With band NONE there is no
            // plan to consult, so the channel parameter's own formatted value is shown.
            if (band != ListSequencerRadioBand.NONE)
            {
                _externalObj.Value = ChannelPlan.Instance.ConvertFrequencyToChannelNumberString(band.ToString(),
                                                                                                freq,
                                                                                                device,
                                                                                                chnl.Value);
            }
            else
            {
                _externalObj.Value = chnl.FormattedValue;
            }
        }

    }

    
    /// <summary>
    /// Channel dependency class determines the values associated with the 
    /// active row channel number based on the Radio Standard/Band/Channel
    /// Plan selection
    /// </summary>   
    class AcqChannelDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// 1-based number of the selected acquisition row.
        /// </summary>
        IIntParameter m_AcqActive;
        IEnumParameterArray m_AcqRadioStandard;
        IEnumParameterArray m_AcqDevice;
        IIntParameterArray m_AcqChannel;
        IDoubleParameterArray m_AcqFrequency;
        /// <summary>
        /// Active-row channel, copied into the row array when it is edited directly.
        /// </summary>
        IIntParameter m_AcqActiveChannel;
        /// <summary>
        /// Types this array depends on, passed to the base. AcqFrequencyDepInfo lists
        /// AcqChannelDepInfo in turn, so channel and frequency each name the other.
        /// </summary>
        static Type[] sups = new Type[]{typeof(AcqRadioStandardDepInfo),
                               typeof(AcqDeviceDepInfo),
                               typeof(AcqBandDepInfo),
                               typeof(AcqFrequencyDepInfo),
                               typeof(AcqActiveChannelDepInfo)};
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data Dictionary</param>
        public AcqChannelDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Acq Channel"), data, sups)
        {
            m_AcqActive = data.SafeGet<IIntParameter>("List Seq Acq Active");
            m_AcqRadioStandard = data.SafeGet<IEnumParameterArray>("List Seq Acq Radio Standard");
            m_AcqDevice = data.SafeGet<IEnumParameterArray>("List Seq Acq Device");
            m_AcqChannel = data.SafeGet<IIntParameterArray>("List Seq Acq Channel");
            m_AcqFrequency = data.SafeGet<IDoubleParameterArray>("List Seq Acq Frequency");
            m_AcqActiveChannel = data.SafeGet<IIntParameter>("List Seq Active Channel");

        }

        public override void FirstChange()
        {
            base.FirstChange();

            // The cast result is dereferenced, so the first change requires the instigator to be a
            // ParameterArrayDepInfo. Its ChangedIndex picks the single row whose channel is
            // validated.
            int index = (_dependencyResolver.Instigator as ParameterArrayDepInfo).ChangedIndex;
            VerifyChannelNumber(index);
        }

        /// <summary>
        /// Decides which row changed and how to derive its channel. A direct edit of the active
        /// channel is copied into the row. Any other change recomputes the channel from that row's
        /// frequency when its band is known. In both cases the result is then validated.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            // No instigator means no changed row can be identified, so nothing is touched.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // Selecting a different row leaves every stored channel unchanged.
            if (_dependencyResolver.Instigator is AcqActiveDepInfo)
            {
                return;
            }

            int changeIndex = -1;
            ListSequencerRadioBand band = ListSequencerRadioBand.NONE;

            // Direct edit of the active channel: with row 4 active, element 3 of the channel array
            // takes the active channel value, and no frequency conversion is done.
            if (_dependencyResolver.Instigator is AcqActiveChannelDepInfo)
            {
                changeIndex = m_AcqActive.Value - 1;
                this.m_AcqChannel[changeIndex].Value = this.m_AcqActiveChannel.Value;
            }
            else
            {
                // A DataObjDepInfo instigator is taken to mean the selected row, while an array
                // instigator supplies its own ChangedIndex. The DataObjDepInfo test is made first.
                if (_dependencyResolver.Instigator is DataObjDepInfo)
                {
                   changeIndex = m_AcqActive.Value - 1;
                }
                else if (_dependencyResolver.Instigator is ParameterArrayDepInfo)
                {
                    changeIndex = (_dependencyResolver.Instigator as ParameterArrayDepInfo).ChangedIndex;
                }

                // Band NONE means no channel plan applies, so the channel keeps its value and only
                // validation follows.
                band = FlexCapCommonFunctions.GetRadioBand(changeIndex + 1);
                if (band != ListSequencerRadioBand.NONE)
                {
                    // The channel is derived from the row's stored frequency and device through
                    // ChannelPlan, keyed by the band's enum name.
                    this.m_AcqChannel[changeIndex].Value = ChannelPlan.Instance.ConvertFrequencyToChannelNumber(band.ToString(),
                                                                                    m_AcqFrequency[changeIndex].Value,
                                                                                    (RadioDevice)m_AcqDevice[changeIndex].Value);
                }
            }

            // Validation runs on every path that reaches here, including the direct-edit path.
            VerifyChannelNumber(changeIndex);
        }

        /// <summary>
        /// Same check as the active-channel class, but on one array element given a 0-based index.
        /// The band lookup adds one back, so index 0 asks GetRadioBand for row 1.
        /// </summary>
        private void VerifyChannelNumber(int index)
        {
            ListSequencerRadioBand band = FlexCapCommonFunctions.GetRadioBand(index + 1);
            m_AcqChannel[index].Value = FlexCapCommonFunctions.VerifyChannelNumber(m_AcqChannel[index].Value,
                                                                      band,
                                                                      (RadioDevice)m_AcqDevice[index].Value);
        }
    }

    /// <summary>
    /// AcqActiveFrequencyDepInfo determines the active rows frequency based on
    /// the radio standard/band/channel plan selections
    /// </summary>
    class AcqActiveFrequencyDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public AcqActiveFrequencyDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Active Frequency"),
                   data.SafeGet<IParameterArray>("List Seq Acq Frequency"),
                   data,
                   typeof(AcqFrequencyDepInfo))
        {
        }
    }

    /// <summary>
    /// FrequencyDepInfo determines the frequency of each acquisition row based
    /// on the Radio standard/Band/Channel Plan Selection
    /// </summary>
    class AcqFrequencyDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// AcqChannelDepInfo appears here and this class appears in its list, which pairs frequency
        /// and channel in both directions.
        /// </summary>
        static Type[] sups = new Type[]{typeof(AcqRadioStandardDepInfo),
                               typeof(AcqDeviceDepInfo),
                               typeof(AcqBandDepInfo),
                               typeof(AcqChannelDepInfo),
                               typeof(AcqActiveFrequencyDepInfo)};

        /// <summary>
        /// 1-based number of the selected acquisition row.
        /// </summary>
        IIntParameter m_AcqActive;
        IDoubleParameterArray m_AcqFrequency;
        /// <summary>
        /// Active-row frequency, copied into the row array on a direct edit.
        /// </summary>
        IDoubleParameter m_AcqActiveFrequency;
        IIntParameterArray m_AcqChannel;
        IEnumParameterArray m_AcqRadioStandard;
        IEnumParameterArray m_AcqDevice;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public AcqFrequencyDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Acq Frequency"), 
                   data, sups)
        {
            m_AcqActive = _data.SafeGet<IIntParameter>("List Seq Acq Active");
            m_AcqActiveFrequency = _data.SafeGet<IDoubleParameter>("List Seq Active Frequency");
            m_AcqFrequency = _data.SafeGet<IDoubleParameterArray>("List Seq Acq Frequency");
            m_AcqChannel = _data.SafeGet<IIntParameterArray>("List Seq Acq Channel");
            m_AcqRadioStandard = data.SafeGet<IEnumParameterArray>("List Seq Acq Radio Standard");
            m_AcqDevice = data.SafeGet<IEnumParameterArray>("List Seq Acq Device");          
        }

        /// <summary>
        /// Mirror of the channel adjustment in the other direction. A direct edit of the active
        /// frequency is copied into the row and nothing else happens. Other changes recompute the
        /// row's frequency from its channel when the band is known. Unlike the channel path, this
        /// one has no validation step.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            // Without an instigator no row is identified, so the frequencies stay as they are.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            int changeIndex = -1;

            // The early return skips the channel-to-frequency conversion, so the entered frequency
            // is kept as is. With row 2 active, element 1 receives it.
            if (_dependencyResolver.Instigator is AcqActiveFrequencyDepInfo)
            {
                changeIndex = m_AcqActive.Value - 1;
                this.m_AcqFrequency[changeIndex].Value = m_AcqActiveFrequency.Value;
                return;
            }
            else if (!(_dependencyResolver.Instigator is AcqActiveDepInfo))
            {
                // Row choice follows the channel class: DataObjDepInfo means the selected row, and
                // an array instigator gives its ChangedIndex. Changes of the selected row itself
                // (AcqActiveDepInfo) are excluded by the test above.
                if (_dependencyResolver.Instigator is DataObjDepInfo)
                {
                    changeIndex = m_AcqActive.Value - 1;
                }
                else if (_dependencyResolver.Instigator is ParameterArrayDepInfo)
                {
                    changeIndex = (_dependencyResolver.Instigator as ParameterArrayDepInfo).ChangedIndex;
                }

                ListSequencerRadioBand band = FlexCapCommonFunctions.GetRadioBand(changeIndex + 1);
                // Band NONE leaves the frequency untouched.
                if (band != ListSequencerRadioBand.NONE)
                {
                    // ChannelPlan converts the row's channel, for its band name and device, into
                    // the new frequency.
                    this.m_AcqFrequency[changeIndex].Value = ChannelPlan.Instance.ConvertChannelNumberToFrequency(band.ToString(),
                                                                                        m_AcqChannel[changeIndex].Value,
                                                                                        (RadioDevice)m_AcqDevice[changeIndex].Value);
                }
            }

        }
    }

    /// <summary>
    /// AcqActivePeakPowerDepInfo determines the active rows Peak Power
    /// </summary>
    class AcqActivePeakPowerDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public AcqActivePeakPowerDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Active Peak Power"),
                   data.SafeGet<IParameterArray>("List Seq Peak Power"),
                   data,
                   typeof(AcqPeakPowerDepInfo))
        {
        }
    }

    /// <summary>
    /// PeakPowerDepInfo determines the Peak Power of each acquistion row
    /// </summary>
    class AcqPeakPowerDepInfo : AcqParameterArrayDepInfoBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public AcqPeakPowerDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Peak Power"),
                   data.SafeGet<IParameter>("List Seq Active Peak Power"),
                   data,
                   typeof(AcqActivePeakPowerDepInfo))
        {
        }
    }

    /// <summary>
    /// AcqActiveInstGainEnumDepInfo determines the active rows Inst Gain 
    /// based on the active frequency
    /// </summary>
    class AcqActiveInstGainEnumDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// The active frequency is the only dependency named here, because gain validity is judged
        /// against frequency.
        /// </summary>
        static Type[] sups = new Type[]{typeof(AcqActiveFrequencyDepInfo)};

        IEnumParameter m_AcqActiveInstGainEnum;
        IFrequencyParameter m_AcqActiveFreq;
        IMessageService m_messageService;
        /// <summary>
        /// Frequency above which LOW gain is replaced, read once from the platform database at
        /// construction.
        /// </summary>
        double m_EAttenFreqBandBoundary;
        /// <summary>
        /// Whether electrical attenuation exists on this platform; when false, this class never
        /// replaces a LOW gain.
        /// </summary>
        bool m_ElectAttenAvailable;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public AcqActiveInstGainEnumDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Active Inst Gain Enum"),
                   data.SafeGet<IParameterArray>("List Seq Acq Inst Gain Enum"),
                   data, 
                   typeof(AcqInstGainEnumDepInfo),
                   sups)
        {
            m_AcqActiveInstGainEnum = _data.SafeGet<IEnumParameter>("List Seq Active Inst Gain Enum");
            m_AcqActiveFreq = _data.SafeGet<IFrequencyParameter>("List Seq Active Frequency");
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            // The unboxing cast to double needs ElectricalAttenMaxFreq to be present and stored as
            // a double, or construction throws.
            Hashtable pdbm = (Hashtable)_data.SafeGet("PlatformDatabase");
            m_EAttenFreqBandBoundary = (double)pdbm["ElectricalAttenMaxFreq"];
            m_ElectAttenAvailable = pdbm.SafeGet("Electrical Atten", false, false);
        }

        /// <summary>
        /// After the base adjustment, LOW gain at an active frequency strictly above the boundary
        /// is switched to ZERO, and a SETTINGS_CONFLICT error is posted. At exactly the boundary
        /// frequency, LOW stays.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            if (m_ElectAttenAvailable && m_AcqActiveFreq.Value > m_EAttenFreqBandBoundary &&
                    (ListSequencerInstrumentGain)m_AcqActiveInstGainEnum.Value == ListSequencerInstrumentGain.LOW)
            {
                // The gain is changed before the message is built, so the posted error reports a
                // correction already made.
                m_AcqActiveInstGainEnum.Value = ListSequencerInstrumentGain.ZERO;
                // buildErrorString receives the 1-based active row number, and its text is
                // appended to the fixed description.
                string errorDesc = "Instrument Gain LOW is not supported when frequency > 3.6 GHz. Auto change it to ZERO" +
                                   FlexCapCommonFunctions.buildErrorString(m_AcqActive.Value);
                m_messageService.PostErrorMsg(ScpiStatusNumber.SETTINGS_CONFLICT, errorDesc);
            }
        }
    }

    /// <summary>
    /// AcqInstGainEnumDepInfo determines the Inst Gain of each acquisition row
    /// </summary>
    class AcqInstGainEnumDepInfo : AcqParameterArrayDepInfoBase
    {
        /// <summary>
        /// The per-row frequency array is the only dependency here, matching the active class's use
        /// of the active frequency.
        /// </summary>
        static Type[] sups = new Type[]{typeof(AcqFrequencyDepInfo)};

        IEnumParameterArray m_AcqInstrumentGainEnum;
        IFrequencyParameterArray m_AcqFrequency;
        IMessageService m_messageService;
        double m_EAttenFreqBandBoundary;
        bool m_ElectAttenAvailable;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public AcqInstGainEnumDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Acq Inst Gain Enum"),
            data.SafeGet<IParameter>("List Seq Active Inst Gain Enum"),
            data, 
            typeof (AcqActiveInstGainEnumDepInfo),
            sups)
        {
            m_AcqInstrumentGainEnum = _data.SafeGet<IEnumParameterArray>("List Seq Acq Inst Gain Enum");
            m_AcqFrequency = _data.SafeGet<IFrequencyParameterArray>("List Seq Acq Frequency");
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            // The unboxing cast needs ElectricalAttenMaxFreq stored as a double; the same two
            // entries are read as in the active-row class.
            Hashtable pdbm = (Hashtable)_data.SafeGet("PlatformDatabase");
            m_EAttenFreqBandBoundary = (double)pdbm["ElectricalAttenMaxFreq"];
            m_ElectAttenAvailable = pdbm.SafeGet("Electrical Atten", false, false);
        }

        /// <summary>
        /// Per-row version of the LOW gain check. The row is the instigator's ChangedIndex when an
        /// array caused the change, otherwise the selected row. With no electrical attenuation, a
        /// frequency at or below the boundary, or a gain other than LOW, nothing changes.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            ParameterArrayDepInfo instigator =  _dependencyResolver.Instigator as ParameterArrayDepInfo;
            int index = -1;

            if (instigator != null)
            {
                index = instigator.ChangedIndex;
            }
            else
            {
                // Non-array instigators fall back to the selected row converted to an index, so
                // active row 1 gives index 0.
                index = m_AcqActive.Value - 1;
            }

            if (m_ElectAttenAvailable && m_AcqFrequency[index].Value > m_EAttenFreqBandBoundary &&
                    (ListSequencerInstrumentGain)m_AcqInstrumentGainEnum[index].Value == ListSequencerInstrumentGain.LOW)
            {
                m_AcqInstrumentGainEnum[index].Value = ListSequencerInstrumentGain.ZERO;
                string errorDesc = "Instrument Gain LOW is not supported when frequency > 3.6 GHz. Auto change it to ZERO" +
                                   FlexCapCommonFunctions.buildErrorString(m_AcqActive.Value);
                m_messageService.PostErrorMsg(ScpiStatusNumber.SETTINGS_CONFLICT, errorDesc);
            }
        }
    }

    /// <summary>
    /// AcqActiveElecAttenDepInfo determines the active row Elec Atten
    /// </summary>
    class AcqActiveElecAttenDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// The active-row gain is the only dependency, because whether the attenuation field is
        /// enabled follows the gain.
        /// </summary>
        static Type[] sups = new Type[]{typeof(AcqActiveInstGainEnumDepInfo)};

        /// <summary>
        /// The active-row attenuation is stored under "List Seq Inst Gain Low"; AcqElecAttenDepInfo
        /// uses the same key as its active partner.
        /// </summary>
        IRelativeAmplitudeParameter m_AcqActiveElecAtten;
        IEnumParameter m_AcqActiveInstGainEnum;
        IMessageService m_messageService;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public AcqActiveElecAttenDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Inst Gain Low"),
                   data.SafeGet<IParameterArray>("List Seq Acq Elec Atten"),
                   data, 
                   typeof(AcqElecAttenDepInfo),
                   sups)
        {
            m_AcqActiveElecAtten = _data.SafeGet<IRelativeAmplitudeParameter>("List Seq Inst Gain Low");
            m_AcqActiveInstGainEnum = _data.SafeGet<IEnumParameter>("List Seq Active Inst Gain Enum");
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        /// <summary>
        /// Only the Enabled flag is set: true exactly when the active gain is LOW, false for every
        /// other gain. The attenuation value itself is not reset.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            if ((ListSequencerInstrumentGain)m_AcqActiveInstGainEnum.Value == ListSequencerInstrumentGain.LOW)
            {
                m_AcqActiveElecAtten.Enabled = true;
            }
            else
            {
                m_AcqActiveElecAtten.Enabled = false;
            }
        }
    }

    /// <summary>
    /// AcqElecAttenDepInfo determines the Elec Atten for each acquisition row
    /// </summary>
    class AcqElecAttenDepInfo : AcqParameterArrayDepInfoBase
    {
        /// <summary>
        /// The per-row gain array is the only dependency, matching the active class's use of the
        /// active gain.
        /// </summary>
        static Type[] sups = new Type[] { typeof(AcqInstGainEnumDepInfo)};

        IEnumParameterArray m_AcqInstGainEnum;
        IRelativeAmplitudeParameterArray m_AcqElecAtten;
        IMessageService m_messageService;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public AcqElecAttenDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Acq Elec Atten"),
                   data.SafeGet<IParameter>("List Seq Inst Gain Low"),
                   data,
                   typeof(AcqActiveElecAttenDepInfo),
                   sups)
        {
            m_AcqInstGainEnum = _data.SafeGet<IEnumParameterArray>("List Seq Acq Inst Gain Enum");
            m_AcqElecAtten = _data.SafeGet<IRelativeAmplitudeParameterArray>("List Seq Acq Elec Atten");
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        /// <summary>
        /// Per-row enablement. The row comes from the array instigator's ChangedIndex, or is the
        /// selected row when the instigator is not an array. That row's attenuation is enabled only
        /// while its gain is LOW, and other rows are not revisited.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();

            ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            int index = -1;

            if (instigator != null)
            {
                index = instigator.ChangedIndex;
            }
            else
            {
                index = m_AcqActive.Value - 1;
            }
            
            if ((ListSequencerInstrumentGain)m_AcqInstGainEnum[index].Value == ListSequencerInstrumentGain.LOW)
            {
                m_AcqElecAtten[index].Enabled = true;
            }
            else
            {
                m_AcqElecAtten[index].Enabled = false;
            }
        }
    }

    /// <summary>
    /// AcqActiveTransitionTimeDepInfo determines the acq row transition time
    /// </summary>
    class AcqActiveTransitionTimeDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public AcqActiveTransitionTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Active Transition Time"),
                   data.SafeGet<IParameterArray>("List Seq Acq Transition Time"),
                   data,
                   typeof(AcqTransitionTimeDepInfo))
        {
        }

    }

    /// <summary>
    /// AcqTransitionTimeDepInfo determines the transition time for each acquisition
    /// </summary>
    class AcqTransitionTimeDepInfo : AcqParameterArrayDepInfoBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public AcqTransitionTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Acq Transition Time"),
                   data.SafeGet<IParameter>("List Seq Active Transition Time"),
                   data,
                   typeof(AcqActiveTransitionTimeDepInfo))
        {
        }
    }

    /// <summary>
    /// AcqActiveDurationDepInfo determines the acq row Duration
    /// </summary>
    class AcqActiveDurationDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public AcqActiveDurationDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Active Duration"),
                   data.SafeGet<IParameterArray>("List Seq Acq Duration"),
                   data,
                   typeof(AcqDurationDepInfo))
        {
        }

    }

    /// <summary>
    /// AcqDurationDepInfo determines the Duration for each acquisition
    /// </summary>
    class AcqDurationDepInfo : AcqParameterArrayDepInfoBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public AcqDurationDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Acq Duration"),
                   data.SafeGet<IParameter>("List Seq Active Duration"),
                   data,
                   typeof(AcqActiveDurationDepInfo))
        {
        }
    }

    /// <summary>
    /// AcqActiveInputTriggerDepInfo determines the acq row input trigger
    /// </summary>
    class AcqActiveInputTriggerDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public AcqActiveInputTriggerDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Active Input Trigger"),
                   data.SafeGet<IParameterArray>("List Seq Acq Input Trigger"),
                   data,
                   typeof(AcqInputTriggerDepInfo))
        {
        }

    }

    /// <summary>
    /// AcqInputTriggerDepInfo determines the input trigger for each acquisition
    /// </summary>
    class AcqInputTriggerDepInfo : AcqParameterArrayDepInfoBase
    {
        /// <summary>
        /// Availability of each external trigger input. The false initial values are replaced from
        /// the platform database in the constructor.
        /// </summary>
        protected bool  m_ext1Allowed = false;
        protected bool  m_ext2Allowed = false;
        protected bool  m_ext3Allowed = false;
        protected bool  m_ext4Allowed = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">DataDictionary</param>
        public AcqInputTriggerDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Acq Input Trigger"),
                   data.SafeGet<IParameter>("List Seq Active Input Trigger"),
                   data,
                   typeof(AcqActiveInputTriggerDepInfo))
        {
            // Each flag is unboxed from the platform database, so all four entries must be present
            // as booleans, or construction throws.
            Hashtable pdbm = data.SafeGet<Hashtable>("PlatformDatabase");
            m_ext2Allowed = (bool)pdbm["External2 Trigger Available"];
            m_ext1Allowed = (bool)pdbm["External1 Trigger Available"];
            m_ext3Allowed = (bool)pdbm["External3 Trigger Available"];
            m_ext4Allowed = (bool)pdbm["External4 Trigger Available"];

        }

        /// <summary>
        /// Validates only the changed row, and only when an array caused the change; other
        /// instigators leave the triggers unchecked here. The base FirstChange is not called.
        /// </summary>
        public override void FirstChange()
        {
            ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            int index = -1;

            // The type test and the as-cast look at the same instigator, so instigator is non-null
            // inside this branch.
            if (_dependencyResolver.Instigator is ParameterArrayDepInfo)
            {
                index = instigator.ChangedIndex;
                ValidateTriggerCapability(_externalObj[index]);
            }
        }

        /// <summary>
        /// Validation runs before base.Adjust, so a rejected trigger has already been restored to
        /// its previous value when the base adjustment runs.
        /// </summary>
        public override void Adjust()
        {
            ParameterArrayDepInfo instigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            int index = -1;

            if (_dependencyResolver.Instigator is ParameterArrayDepInfo)
            {
                index = instigator.ChangedIndex;
                ValidateTriggerCapability(_externalObj[index]);
            }

            base.Adjust();
        }

        /// <summary>
        /// Rejects an EXTERNAL1 to EXTERNAL4 choice whose input the platform lacks: it posts a
        /// HARDWARE_MISSING error and sets the parameter back to PreviousValue. Any other trigger
        /// value, or an available external input, passes unchanged. For example, EXTERNAL3 chosen
        /// while External3 Trigger Available is false is reverted.
        /// </summary>
        private void ValidateTriggerCapability(IParameter trigger)
        {
            if ((((ListSequencerTriggerInput)trigger.Value == ListSequencerTriggerInput.EXTERNAL1) && !m_ext1Allowed) ||
                (((ListSequencerTriggerInput)trigger.Value == ListSequencerTriggerInput.EXTERNAL2) && !m_ext2Allowed) ||
                (((ListSequencerTriggerInput)trigger.Value == ListSequencerTriggerInput.EXTERNAL3) && !m_ext3Allowed) ||
                (((ListSequencerTriggerInput)trigger.Value == ListSequencerTriggerInput.EXTERNAL4) && !m_ext4Allowed))
            {
                // The message service is fetched on each rejection instead of being held in a
                // field.
                IMessageService iMessageService1 = InstrumentServiceProvider.GetService<IMessageService>();
                // The error text comes from a shared resource string, not one built here.
                iMessageService1.PostErrorMsg(ScpiStatusNumber.HARDWARE_MISSING,
                    BriroDor.Application.ResourceCatalog.files.Common.CommonResources.SETTING_NOT_ALLOWED_VSG);
                trigger.Value = trigger.PreviousValue;
            }
        }

    }


}
