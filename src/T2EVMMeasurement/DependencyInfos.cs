/*
 * Links measurement setup parameters, each fetched by name from an IDataDictionary, to
 * dependency-info objects that keep related parameters consistent. Each DataObjDepInfo subclass
 * wraps one parameter and may pass a static m_superiors list of other dependency-info types to its
 * base. Its Adjust override rewrites, enables or disables its own parameter from the superiors'
 * values, while a FirstChange override pushes a change of its own parameter onto other parameters.
 * Several infos fetch the same named parameters, so they share state only through the dictionary.
 * EVMRestartDepInfo lists the parameter infos as its superiors, and its Adjust aborts and restarts
 * the measurement except while the application is presetting.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Types;
using Common.DR;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// Wraps the PLP Rotation flag with no extra logic. EVMRestartDepInfo lists this type as a
    /// superior, and PLPNumDepInfo toggles the Enabled state of the same parameter.
    /// </summary>
    public class PLPRotationDepInfo : DataObjDepInfo
    {
        public PLPRotationDepInfo(IDataDictionary data) : base( data.SafeGet<IBooleanParameter>("PLP Rotation"), data ) 
        {   
        }
    }
    /// <summary>
    /// Ties FEC Type to the T2 profile through its only superior, ProfileDepInfo.
    /// </summary>
    public class FECTypeDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_profile;
        private IEnumParameter m_FECType;
        /// <summary>
        /// The array is static because a constructor initializer cannot reference instance members,
        /// and it is handed to the base constructor there.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(ProfileDepInfo) };
        public FECTypeDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("FEC Type"), data, m_superiors)
        {
            m_profile = data.SafeGet<IEnumParameter>("T2Profile");
            // This is the same parameter that the base constructor received. It is fetched again
            // so Adjust has typed access to it.
            m_FECType = data.SafeGet<IEnumParameter>("FEC Type");
        }
        /// <summary>
        /// The Lite profile allows only Short, so the value is forced and the control is locked.
        /// For any other profile, neither the value nor Enabled is changed here.
        /// </summary>
        public override void Adjust()
        {
            if (m_profile.Value.Equals(enumProfile.Lite))
            {
                m_FECType.Value = enumFECType.Short;
                m_FECType.Enabled = false;
            }
        }
    }

    /// <summary>
    /// Plain wrapper for Time IL Len. PLPNumDepInfo enables or disables this parameter, and
    /// EVMRestartDepInfo lists this type as a superior.
    /// </summary>
    public class TimeILLenDepInfo : DataObjDepInfo
    {
        public TimeILLenDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>("Time IL Len"), data) 
        {   
        }
    }
    /// <summary>
    /// Plain wrapper for FEC Block Num. Like Time IL Len, it is switched on and off by
    /// PLPNumDepInfo.
    /// </summary>
    public class FECBlockNumDepInfo : DataObjDepInfo
    {
        public FECBlockNumDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>("FEC Block Num"), data) 
        {   
        }
    }
    /// <summary>
    /// Wrapper with no logic of its own, so EVMRestartDepInfo can name it as a superior.
    /// </summary>
    public class SubSlicesNumDepInfo : DataObjDepInfo
    {
        public SubSlicesNumDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>("SubSlices Num"), data)
        {
        }
    }
    public class SubSlicesIntvlDepInfo : DataObjDepInfo
    {
        public SubSlicesIntvlDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>("SubSlice Interval"), data)
        {
        }
    }
    /// <summary>
    /// Responds to a change in the number of PLPs by resetting the PLP selections and locking the
    /// per-PLP settings when more than one PLP is configured.
    /// </summary>
    public class PLPNumDepInfo : DataObjDepInfo
    {
        private IIntParameter m_PLPNum;
        private IIntParameter m_PLPIndex;
        private IEnumParameter m_PLPMod;
        private IBooleanParameter m_PLPRot;
        private IEnumParameter m_FECType;
        private IIntParameter m_TimeILLen;
        private IIntParameter m_FECBlockNum;
        private IIntParameter m_PLPID;
        private IIntParameter m_PLPIndexForBER;
        private IIntParameter m_PLPIDForBER;
        public PLPNumDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>("PLP Num"), data) 
        {
            m_PLPNum = data.SafeGet<IIntParameter>("PLP Num");
            m_PLPIndex = data.SafeGet<IIntParameter>("PLPIndex");
            m_PLPMod = data.SafeGet<IEnumParameter>("PLP Mod");
            m_PLPRot = data.SafeGet<IBooleanParameter>("PLP Rotation");
            m_FECType = data.SafeGet<IEnumParameter>("FEC Type");
            m_TimeILLen = data.SafeGet<IIntParameter>("Time IL Len");
            m_FECBlockNum = data.SafeGet<IIntParameter>("FEC Block Num");
            m_PLPID = data.SafeGet<IIntParameter>("PLPID");
            m_PLPIndexForBER = data.SafeGet<IIntParameter>("PLPIndexForBER");
            m_PLPIDForBER = data.SafeGet<IIntParameter>("PLPIDForBER");
        }
        /// <summary>
        /// After base.FirstChange, both index parameters are bounded by the new count; with PLP Num
        /// 4, each MaxValue becomes 3. Indices and IDs are reset to 0, so an earlier selection
        /// beyond the new range is not kept.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            m_PLPIndex.MaxValue = m_PLPNum.Value - 1;
            m_PLPIndex.Value = 0;
            m_PLPID.Value = 0;
            m_PLPIndexForBER.MaxValue = m_PLPNum.Value - 1;
            m_PLPIndexForBER.Value = 0;
            m_PLPIDForBER.Value = 0;
            // With more than one PLP, these five settings become read-only; with one PLP, they are
            // editable again. Both branches list the same five parameters, so adding a parameter
            // means changing both branches.
            if (m_PLPNum.Value > 1)
            {
                m_PLPMod.Enabled = false;
                m_PLPRot.Enabled = false;
                m_FECType.Enabled = false;
                m_TimeILLen.Enabled = false;
                m_FECBlockNum.Enabled = false;
            }
            else
            {
                m_PLPMod.Enabled = true;
                m_PLPRot.Enabled = true;
                m_FECType.Enabled = true;
                m_TimeILLen.Enabled = true;
                m_FECBlockNum.Enabled = true;
            }
        }
    }

    /// <summary>
    /// No logic of its own; it appears only in EVMRestartDepInfo's superiors.
    /// </summary>
    public class MirrorSpecFlagDepInfo : DataObjDepInfo
    {
        public MirrorSpecFlagDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("MirrorSpecFlag"), data)
        {
        }
    }

    /// <summary>
    /// Wraps the blind equalization flag with no extra logic, for use as a superior of
    /// EVMRestartDepInfo.
    /// </summary>
    public class EqualizationFlagDepInfo : DataObjDepInfo
    {
        public EqualizationFlagDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("BlindEqualizationFlag"), data)
        {
        }
    }

    /// <summary>
    /// Adjust forces SampleRateState to true, and RadioBWDepInfo is its only superior.
    /// SampleRateDepInfo reads this flag to decide whether to overwrite the sample rate with a
    /// default.
    /// </summary>
    public class SampleRateStateDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_radioBW;
        private IBooleanParameter m_sampleRateState;
        private static Type[] m_superiors = new Type[] { typeof(RadioBWDepInfo) };
        public SampleRateStateDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("SampleRateState"), data, m_superiors)
        {
            m_radioBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_sampleRateState = data.SafeGet<IBooleanParameter>("SampleRateState");
        }
        public override void Adjust()
        {
            m_sampleRateState.Value = true;
        }
    }

    /// <summary>
    /// Keeps the sample rate range, and optionally its value, in line with the chosen radio
    /// bandwidth.
    /// </summary>
    public class SampleRateDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter m_sampleRate;
        private IEnumParameter m_radioBW;
        private IBooleanParameter m_sampleRateState;
        /// <summary>
        /// Depends on the bandwidth and on SampleRateState, whose value decides whether Adjust
        /// replaces the rate.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(RadioBWDepInfo), typeof(SampleRateStateDepInfo) };
        public SampleRateDepInfo(IDataDictionary data) : base(data.SafeGet<IFrequencyParameter>("SampleRate"), data, m_superiors)
        {
            m_sampleRate = data.SafeGet<IFrequencyParameter>("SampleRate");
            m_radioBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_sampleRateState = data.SafeGet<IBooleanParameter>("SampleRateState");
        }
        /// <summary>
        /// After the base handling, clearing SampleRateState makes Adjust keep the current sample
        /// rate rather than the bandwidth default. This holds until SampleRateStateDepInfo.Adjust
        /// sets the flag true again.
        /// </summary>
        public override void FirstChange()
        {            
            base.FirstChange();
            m_sampleRateState.Value = false;
        }
        /// <summary>
        /// Runs after a Radio BW or SampleRateState change. It sets the allowed sample-rate range
        /// for the chosen bandwidth and, while SampleRateState is true, overwrites the value with
        /// that bandwidth's default.
        /// Bandwidths outside these cases leave range and value untouched.
        /// </summary>
        public override void Adjust()
        {
            switch ((StateFactoryDigitalVideoModeSetup.enumRadioBW)m_radioBW.Value)
            {
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_1_7:
                    // The order of the two assignments depends on where the new range lies. If the
                    // current MinValue is above the new MaxValue, MinValue is lowered first;
                    // otherwise MaxValue is set first. Either way, MinValue never exceeds MaxValue
                    // between the assignments. Here Floor gives 1 and Ceiling gives 3, so the
                    // range is 1e6 to 3e6.
                    if (m_sampleRate.MinValue > Math.Ceiling(2.0295774647887326) * 1e+6)
                    {
                        m_sampleRate.MinValue = Math.Floor(1.6605633802816901) * 1e+6;
                        m_sampleRate.MaxValue = Math.Ceiling(2.0295774647887326) * 1e+6;
                    }
                    else
                    {
                        m_sampleRate.MaxValue = Math.Ceiling(2.0295774647887326) * 1e+6;
                        m_sampleRate.MinValue = Math.Floor(1.6605633802816901) * 1e+6;
                    }
                    // The default of 1.84507e6 lies inside that range and is written only while
                    // SampleRateState is true.
                    if (m_sampleRateState.Value)
                        m_sampleRate.Value = 1.84507e+6;
                    break;
                // Same pattern: Floor gives 5 and Ceiling gives 7, so the range is 5e6 to 7e6,
                // with a default of 5.714285e6.
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_5:
                    if (m_sampleRate.MinValue > Math.Ceiling(6.2857142857142865) * 1e+6)
                    {
                        m_sampleRate.MinValue = Math.Floor(5.142857142857143) * 1e+6;
                        m_sampleRate.MaxValue = Math.Ceiling(6.2857142857142865) * 1e+6;
                    }
                    else
                    {
                        m_sampleRate.MaxValue = Math.Ceiling(6.2857142857142865) * 1e+6;
                        m_sampleRate.MinValue = Math.Floor(5.142857142857143) * 1e+6;
                    }
                    if (m_sampleRateState.Value)
                        m_sampleRate.Value = 5.714285e+6;
                    break;
                // Floor gives 6 and Ceiling gives 8, so the range is 6e6 to 8e6, with a default of
                // 6.857142e6.
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_6:
                    if (m_sampleRate.MinValue > Math.Ceiling(7.542857142857143) * 1e+6)
                    {
                        m_sampleRate.MinValue = Math.Floor(6.171428571428571) * 1e+6;
                        m_sampleRate.MaxValue = Math.Ceiling(7.542857142857143) * 1e+6;
                    }
                    else
                    {
                        m_sampleRate.MaxValue = Math.Ceiling(7.542857142857143) * 1e+6;
                        m_sampleRate.MinValue = Math.Floor(6.171428571428571) * 1e+6;
                    }
                    if (m_sampleRateState.Value)
                        m_sampleRate.Value = 6.857142e+6;
                    break;
                // Floor(7.2) is 7 and Ceiling(8.8) is 9, so the range is 7e6 to 9e6, with a
                // default of 8e6.
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_7:
                    if (m_sampleRate.MinValue > Math.Ceiling(8.8) * 1e+6)
                    {
                        m_sampleRate.MinValue = Math.Floor(7.2) * 1e+6;
                        m_sampleRate.MaxValue = Math.Ceiling(8.8) * 1e+6;
                    }
                    else
                    {
                        m_sampleRate.MaxValue = Math.Ceiling(8.8) * 1e+6;
                        m_sampleRate.MinValue = Math.Floor(7.2) * 1e+6;
                    }
                    if (m_sampleRateState.Value)
                        m_sampleRate.Value = 8 * 1e+6;
                    break;
                // Floor gives 8 and Ceiling gives 11, so the range is 8e6 to 11e6, with a default
                // of 9.142857e6.
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_8:
                    if (m_sampleRate.MinValue > Math.Ceiling(10.057142857142857) * 1e+6)
                    {
                        m_sampleRate.MinValue = Math.Floor(8.228571428571428) * 1e+6;
                        m_sampleRate.MaxValue = Math.Ceiling(10.057142857142857) * 1e+6;
                    }
                    else
                    {
                        m_sampleRate.MaxValue = Math.Ceiling(10.057142857142857) * 1e+6;
                        m_sampleRate.MinValue = Math.Floor(8.228571428571428) * 1e+6;
                    }
                    if (m_sampleRateState.Value)
                        m_sampleRate.Value = 9.142857e+6;
                    break;
                // Floor gives 10 and Ceiling gives 13, so the range is 10e6 to 13e6, with a
                // default of 1.1428571e7.
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_10:
                    if (m_sampleRate.MinValue > Math.Ceiling(12.571428571428573) * 1e+6)
                    {
                        m_sampleRate.MinValue = Math.Floor(10.285714285714286) * 1e+6;
                        m_sampleRate.MaxValue = Math.Ceiling(12.571428571428573) * 1e+6;
                    }
                    else
                    {
                        m_sampleRate.MaxValue = Math.Ceiling(12.571428571428573) * 1e+6;
                        m_sampleRate.MinValue = Math.Floor(10.285714285714286) * 1e+6;
                    }
                    if (m_sampleRateState.Value)
                        m_sampleRate.Value = 1.1428571e+7;
                    break;
            }
        }
    }

    /// <summary>
    /// Links the out-of-band filtering flag to the FFT start position.
    /// </summary>
    public class OutofBandFilteringDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_outOfBandFilterFlag;
        private IEnumParameter m_fftStartPosition;
        public OutofBandFilteringDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("OutofBandFilteringFlag"), data)
        {
            m_outOfBandFilterFlag = data.SafeGet<IBooleanParameter>("OutofBandFilteringFlag");
            m_fftStartPosition = data.SafeGet<IEnumParameter>("FFTStartPos");
        }
        /// <summary>
        /// Turning the filter flag on sets the FFT start position to CP_4of8. Turning it off leaves
        /// FFTStartPos as it is.
        /// </summary>
        public override void FirstChange()
        {
            if (m_outOfBandFilterFlag.Value)
            {
                m_fftStartPosition.Value = FFTStartPosEnum.CP_4of8;
            }
        }
    }

    /// <summary>
    /// Plain wrapper, listed among EVMRestartDepInfo's superiors.
    /// </summary>
    public class FrameTrackingDepInfo : DataObjDepInfo
    {
        public FrameTrackingDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("FrameTracking"), data)
        {
        }
    }

    public class FFTStartPosDepInfo : DataObjDepInfo
    {
        public FFTStartPosDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("FFTStartPos"), data)
        {
        }
    }

    /// <summary>
    /// Enables or disables MISO Mode according to the transmission mode, its only superior.
    /// </summary>
    public class MISOModeDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_T2TransMode;
        private IEnumParameter m_MISOMode;
        private static Type[] m_superiors = new Type[] { typeof(T2TransModeDepInfo) };
        public MISOModeDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("MISOMode"), data, m_superiors)
        {
            m_T2TransMode = data.SafeGet<IEnumParameter>("Transmission Mode");
            m_MISOMode = data.SafeGet<IEnumParameter>("MISOMode");
        }
        /// <summary>
        /// SISO disables MISO Mode and every other transmission mode enables it, so this Adjust
        /// both locks and unlocks the control.
        /// </summary>
        public override void Adjust()
        {
            if (m_T2TransMode.Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.SISO))
            {
                m_MISOMode.Enabled = false;
            }
            else
            {
                m_MISOMode.Enabled = true;
            }
        }
    }
    public class PhNoiseOptDepInfo : DataObjDepInfo
    {
        public PhNoiseOptDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>("Phase Noise Opt"), data)
        {
        }
    }

    /// <summary>
    /// This MER-vs-time wrapper and the ones after it add no logic; their role here is to be
    /// superiors of EVMRestartDepInfo.
    /// </summary>
    public class MERvsTimeStateDepInfo : DataObjDepInfo
    {
        public MERvsTimeStateDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("MERvsTimeState"), data)
        {
        }
    }

    public class MERMonitorTimeDepInfo : DataObjDepInfo
    {
        public MERMonitorTimeDepInfo(IDataDictionary data) : base(data.SafeGet<IDoubleParameter>("MERMonitorTime"), data)
        {
        }
    }

    public class MERvsTimePointNumDepInfo : DataObjDepInfo
    {
        public MERvsTimePointNumDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>("MERvsTimePointNumSetup"), data)
        {
        }
    }
    public class MERLimitDepInfo : DataObjDepInfo
    {
        public MERLimitDepInfo(IDataDictionary data) : base(data.SafeGet<IDoubleParameter>("MERvsTimeLimit"), data)
        {
        }
    }

    public class RawDataFileNumDepInfo : DataObjDepInfo
    {
        public RawDataFileNumDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>("MaxRawDataFileNum"), data)
        {
        }
    }

    public class MERvsTimeIntervalDepInfo : DataObjDepInfo
    {
        public MERvsTimeIntervalDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>("MERvsTimeInterval"), data)
        {
        }
    }

    /// <summary>
    /// Plain wrapper for the decoding flag.
    /// </summary>
    public class DecodingStateDepInfo : DataObjDepInfo
    {
        public DecodingStateDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("DecodingState"), data)
        {
        }
    }

    /// <summary>
    /// Snaps PLPIDForBER to an ID present in the Vector-PLP ID list and keeps PLPIndexForBER
    /// pointing at that entry.
    /// </summary>
    public class PLPIDForBERDepInfo : DataObjDepInfo
    {
        private SAListParameter<int> m_PLPIDV;
        private IIntParameter m_PLPIDForBER;
        private IIntParameter m_PLPIndexForBER;
        public PLPIDForBERDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>("PLPIDForBER"), data)
        {
            m_PLPIDV = data.SafeGet<SAListParameter<int>>("Vector-PLP ID");
            m_PLPIDForBER = data.SafeGet<IIntParameter>("PLPIDForBER");
            m_PLPIndexForBER = data.SafeGet<IIntParameter>("PLPIndexForBER");            
        }
        public override void FirstChange()
        {
            base.FirstChange();
            // A null or empty list leaves nothing to snap to, so the else branch restores the
            // previous ID.
            if (m_PLPIDV != null && m_PLPIDV.Value.Length > 0)
            {
                // When the ID went up, the search takes an exact match or else the smallest listed
                // ID above the request. With IDs [0, 3, 7] and a change from 3 to 4, only 7
                // qualifies, giving index 2.
                if (m_PLPIDForBER.PreviousValue < m_PLPIDForBER.Value)
                {
                    // Starting at int.MaxValue lets the first larger ID found become the
                    // candidate.
                    int bigger = int.MaxValue;
                    for (int i = 0; i < m_PLPIDV.Value.Length; i++)
                    {
                        if (m_PLPIDV.Value[i] == m_PLPIDForBER.Value)
                        {
                            m_PLPIndexForBER.Value = i;
                            // An exact match ends the search, whatever earlier candidates set the
                            // index to.
                            break;
                        }
                        else if (m_PLPIDV.Value[i] > m_PLPIDForBER.Value && m_PLPIDV.Value[i] < bigger)
                        {
                            bigger = m_PLPIDV.Value[i];
                            m_PLPIndexForBER.Value = i;
                        }
                    }
                }
                else
                {
                    // A decrease, or no change, searches downward. With IDs [0, 3, 7] and a change
                    // from 7 to 5, index 0 and then index 1 qualify, so index 1 with ID 3 is
                    // chosen.
                    int smaller = int.MinValue;
                    for (int i = 0; i < m_PLPIDV.Value.Length; i++)
                    {
                        if (m_PLPIDV.Value[i] == m_PLPIDForBER.Value)
                        {
                            m_PLPIndexForBER.Value = i;
                            break;
                        }
                        else if (m_PLPIDV.Value[i] < m_PLPIDForBER.Value && m_PLPIDV.Value[i] > smaller)
                        {
                            smaller = m_PLPIDV.Value[i];
                            m_PLPIndexForBER.Value = i;
                        }
                    }
                }
                // The ID is rewritten from the list at the chosen index. If no entry qualified,
                // the index keeps its earlier value and the ID follows that entry.
                m_PLPIDForBER.Value = m_PLPIDV.Value[m_PLPIndexForBER.Value];
            }
            else
            {
                m_PLPIDForBER.Value = m_PLPIDForBER.PreviousValue;
            }
        }
    }

    /// <summary>
    /// Limits the PLP code rate to the rates allowed by the T2 profile.
    /// </summary>
    public class PLPCodeRateDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_profile;
        private IEnumParameter m_PLPCod;
        private static Type[] m_superiors = new Type[] { typeof(ProfileDepInfo) };
        public PLPCodeRateDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("PLP Cod"), data, m_superiors)
        {
            m_profile = data.SafeGet<IEnumParameter>("T2Profile");
            m_PLPCod = data.SafeGet<IEnumParameter>("PLP Cod");
        }
        /// <summary>
        /// The Base profile rejects 1/3 and 2/5, and any other profile rejects 4/5 and 5/6. A
        /// rejected rate is replaced with 1/2, and allowed rates are left unchanged.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            if (m_profile.Value.Equals(enumProfile.Base))
            { 
                if (m_PLPCod.Value.Equals(enumPLPCR.CR_1of3) || m_PLPCod.Value.Equals(enumPLPCR.CR_2of5))
                {
                    m_PLPCod.Value = enumPLPCR.CR_1of2;
                }
            }
            else
            { 
                if (m_PLPCod.Value.Equals(enumPLPCR.CR_4of5) || m_PLPCod.Value.Equals(enumPLPCR.CR_5of6))
                {
                    m_PLPCod.Value = enumPLPCR.CR_1of2;
                }
            }
        }
    }

    /// <summary>
    /// Plain wrappers for the BER counting settings follow, both listed in EVMRestartDepInfo's
    /// superiors.
    /// </summary>
    public class BERCountTypeDepInfo : DataObjDepInfo
    {
        public BERCountTypeDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("BERCountType"), data)
        {
        }
    }

    public class BERBitCountDepInfo : DataObjDepInfo
    {
        public BERBitCountDepInfo(IDataDictionary data) : base(data.SafeGet<IDoubleParameter>("BERBitCount"), data)
        {
        }
    }

    /// <summary>
    /// Restarts the measurement when any of its superior settings is adjusted. It wraps no
    /// parameter of its own.
    /// </summary>
    public class EVMRestartDepInfo : DependencyInfo
    {
        /// <summary>
        /// True between the application's Presetting and Presetted events.
        /// </summary>
        private Boolean m_IsPresettingFlag;
        private readonly MeasurementBase m_theMeasurement;

        /// <summary>
        /// Every parameter dependency info in this file appears here, along with others such as
        /// RadioStdDepInfo, so each of them is a superior of this restart info.
        /// </summary>
        private static Type[] m_superiors = new Type[]
        {    typeof (RadioStdDepInfo),
             typeof (VersionDepInfo),
             typeof (T2TransModeDepInfo),
             typeof (AutoTuneFlagDepInfo),
             typeof (ProfileDepInfo),
             typeof (GIDepInfo),
             typeof (FFTSizeDepInfo),
             typeof (CarrierModeDepInfo),
             typeof (PilotPatternDepInfo),
             typeof (L1PostModFormatDepInfo),
             typeof (DataSymbolsDepInfo),
             typeof (PAPRModeDepInfo),
             typeof (L1PostScrambledDepInfo),
             typeof (PLPModFormatDepInfo),
             typeof (PLPRotationDepInfo),     
             typeof (FECTypeDepInfo),
             typeof (TimeILLenDepInfo),
             typeof (FECBlockNumDepInfo),
             typeof (SubSlicesNumDepInfo),
             typeof (SubSlicesIntvlDepInfo),
             typeof (PLPNumDepInfo),
             typeof (MirrorSpecFlagDepInfo),
             typeof (EqualizationFlagDepInfo),
             typeof (SampleRateStateDepInfo),
             typeof (SampleRateDepInfo),
             typeof (OutofBandFilteringDepInfo),
             typeof (FrameTrackingDepInfo),
             typeof (FFTStartPosDepInfo),
             typeof (MISOModeDepInfo),
             typeof (PhNoiseOptDepInfo),
             typeof (MERvsTimeStateDepInfo),
             typeof (MERMonitorTimeDepInfo),
             typeof (MERvsTimePointNumDepInfo),
             typeof (MERLimitDepInfo),
             typeof (RawDataFileNumDepInfo),
             typeof (MERvsTimeIntervalDepInfo),
             typeof (DecodingStateDepInfo),
             typeof (PLPIDForBERDepInfo),
             typeof (PLPCodeRateDepInfo),
             typeof (BERCountTypeDepInfo),
             typeof (BERBitCountDepInfo)
        };

        /// <summary>
        /// Subscribes to the parent application's preset events at construction, so the measurement
        /// must already have a ParentApplication.
        /// </summary>
        public EVMRestartDepInfo(MeasurementBase aMeasurement) : base(m_superiors)
        {
            m_theMeasurement = aMeasurement;
            m_theMeasurement.ParentApplication.Presetting += new EventHandler(app_Presetting);
            m_theMeasurement.ParentApplication.Presetted += new EventHandler(app_Presetted);
        }
        /// <summary>
        /// While the preset flag is set, Adjust does nothing, so parameter changes made during a
        /// preset cause no restart. At other times, the measurement is aborted and restarted.
        /// </summary>
        public override void Adjust()
        {
            if (m_IsPresettingFlag)
                return;

            m_theMeasurement.AbortAndRestart();
        }

        /// <summary>
        /// Raises the flag that makes Adjust skip restarts.
        /// </summary>
        protected void app_Presetting(object sender, EventArgs e)
        {
            m_IsPresettingFlag = true;
        }

        /// <summary>
        /// Clears the flag, so later adjustments restart the measurement again.
        /// </summary>
        protected void app_Presetted(object sender, EventArgs e)
        {
            m_IsPresettingFlag = false;
        }

    }

}
