/*
 * Builds the MSR mode's carrier set-up as parameters: the constructor creates every carrier,
 * allocation, interference, band and sub-block parameter with its range and defaults, and binds
 * most of them to SCPI command paths. InitializeFactory then adds one data dictionary per radio
 * format and parameter set to the factory's DataDictionary. Each of those dictionaries gets its
 * channel-info parameters, plus W-CDMA's demodulation settings, through a StateFactoryManager
 * built on the base's _scpiExtender, so InitializeFactory must run only once the base holds both.
 * Parameters marked SaveRecallKind.None are derived or display-only and are not part of instrument
 * save and recall.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Msr;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// The MSR mode's carrier set-up: the carriers (count, state, offset from the reference frequency,
    /// radio format and parameter set), their allocation and interference region, the operating band,
    /// and one parameter-set dictionary per radio format and set, which the carrier infos read.
    /// </summary>
    [DesignerCategory("")]
    public class MsrModeSetupStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Number of carriers the set-up holds.
        /// </summary>
        public const int MaxNumCarriers = 12;

        private IIntParameter _numOfCarriers;
        /// <summary>
        /// Zero-based carrier index, so it runs 0 to MaxNumCarriers - 1 (0 to 11), while the
        /// carrier count runs 1 to 12.
        /// </summary>
        private IIntParameter _selectCarrier;
        private IIntParameter _activeCarriers;
        /// <summary>
        /// One entry per carrier slot, all MaxNumCarriers of them, whatever the current carrier
        /// count.
        /// </summary>
        private IBooleanParameterArray _measureCarrier;
        private IFrequencyParameterArray _carrierFreqOffset;
        private IEnumParameterArray<MsrRadioFormatAndPSet> _carrierRadioFormatAndSet;
        private IEnumParameterArray<MsrRadioFormat> _carrierRadioFormat;
        /// <summary>
        /// One array per radio format, indexed in the order of formatParamSetKeys in the
        /// constructor; each holds one parameter-set entry per carrier.
        /// </summary>
        private IEnumParameterArray<MsrFormatParamSet>[] _formatParamSets;
        private IBooleanParameter _centerFreqAuto;
        private IFrequencyParameter _centerFreqOffset;
        private IEnumParameter _carrierAllocation;
        /// <summary>
        /// Carrier index used with non-contiguous allocation, kept in the same 0 to 11 range as the
        /// carrier selection.
        /// </summary>
        private IIntParameter _allocationBreakPoint;
        private IBooleanParameter _interferencePwrPresent;
        private IFrequencyParameter _interferenceFreqOffset;
        private IFrequencyParameter _interferenceSpan;
        private IEnumParameter _interferenceOffsetSide;
        private IEnumParameter _interferenceRegion;
        private IEnumParameter _operatingBand;
        private IIntParameter _bandCategory;
        private IBooleanParameter _bandCategoryAuto;
        private IFrequencyParameter _obStartFreq;
        private IBooleanParameter _obStartFreqAuto;
        private IFrequencyParameter _obStopFreq;
        private IBooleanParameter _obStopFreqAuto;
        private IEnumParameter<RadioDevice> _radioDevice;
        private IFrequencyParameter _freqValueFormatter;
        private IFrequencyParameter _msrRfbw;
        private IFrequencyParameterArray _subBlockCenterFrequency;
        private IFrequencyParameterArray _subBlockBandwidth;
        private IFrequencyParameter _subBlockGap;

        /// <summary>
        /// Creates every parameter with its range, default and current value; parameters whose
        /// Value is set here start at their default.
        /// </summary>
        public MsrModeSetupStateFactory(IDataDictionary data) : base("MsrModeSetupStateFactory")
        {
            _numOfCarriers = new IntParameter { Key = MsrKeyStrings.NumOfCarriers, DisplayName = "Number of Carriers", MinValue = 1, MaxValue = MaxNumCarriers, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_numOfCarriers, "[:SENSe]:CARRier<>:COUNt", true, true);

            _selectCarrier = new IntParameter { Key = MsrKeyStrings.SelectCarrier, MinValue = 0, MaxValue = MaxNumCarriers - 1, DefaultValue = 0, Value = 0, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_selectCarrier, "[:SENSe]:CARRier<>:SELect", true, true);

            // Kept by the carrier infos: the number of carriers measured.
            _activeCarriers = new IntParameter { Key = "ActiveCarriers", MinValue = 0, MaxValue = MaxNumCarriers, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallKind.None };

            // With MaxNumCarriers at 12 this yields "[:SENSe]:CARRier<0,11>", the carrier index
            // range that the per-carrier array commands below share.
            string carriers = "[:SENSe]:CARRier<0," + (MaxNumCarriers - 1).ToString() + ">";
            _measureCarrier = new BooleanParameterArray { Key = MsrKeyStrings.MeasureCarrier, SaveRecallType = SaveRecallKind.Instrument };
            // Size is set before the loop so that the loop visits all twelve element parameters,
            // not an empty array.
            _measureCarrier.Size = MaxNumCarriers;
            _measureCarrier.DefaultValue = true;
            foreach (IBooleanParameter each in _measureCarrier)
            {
                // Both default and current value are set per element, so every carrier starts out
                // measured, matching the array-level default.
                each.DefaultValue = true;
                each.Value = true;
            }
            SetScpiCommand(_measureCarrier, carriers + "[:STATe]", true, true, true);

            // The carriers lie 5 MHz apart above the reference frequency by default.
            _carrierFreqOffset = new FrequencyParameterArray { Key = MsrKeyStrings.CarrierFreqOffset, SaveRecallType = SaveRecallKind.Instrument };
            _carrierFreqOffset.Size = MaxNumCarriers;
            // Offsets are limited to ±3.5 GHz around the reference frequency; the largest default,
            // 55 MHz for carrier 11, lies well inside.
            _carrierFreqOffset.MaximumValue = 3.5e9;
            _carrierFreqOffset.MinimumValue = -3.5e9;
            for (int i = 0; i < MaxNumCarriers; i++)
            {
                // Default offset grows by 5 MHz per index: carrier 0 at 0 Hz, carrier 3 at 15 MHz,
                // carrier 11 at 55 MHz.
                _carrierFreqOffset[i].DefaultValue = i * 5.0e6;
                _carrierFreqOffset[i].Value = i * 5.0e6;
                // Each offset steps in fixed 100 kHz increments.
                _carrierFreqOffset[i].StepProvider = StepFactory.Fixed(100e3);
            }
            SetScpiCommand(_carrierFreqOffset, carriers + ":FREQuency:OFFSet", true, true, true);

            // Every carrier starts on WCDMA1, so that at start-up each derived format below is
            // WCDMA.
            _carrierRadioFormatAndSet = EnumParameterArray<MsrRadioFormatAndPSet>.EasyCreateEnumParameterArray(MsrRadioFormatAndPSet.WCDMA1, true);
            _carrierRadioFormatAndSet.Key = MsrKeyStrings.CarrierRadioFormatAndPSet;
            _carrierRadioFormatAndSet.SaveRecallType = SaveRecallKind.Instrument;
            _carrierRadioFormatAndSet.Size = MaxNumCarriers;
            for (int i = 0; i < MaxNumCarriers; i++)
            {
                _carrierRadioFormatAndSet[i].DefaultValue = MsrRadioFormatAndPSet.WCDMA1;
                _carrierRadioFormatAndSet[i].Value = MsrRadioFormatAndPSet.WCDMA1;
            }
            SetScpiCommand(_carrierRadioFormatAndSet, carriers + ":FORMat", true, true, true);

            // The radio format of each carrier, and the parameter set of each format's carriers,
            // which the format dep infos keep in step with the format and set above.
            _carrierRadioFormat = EnumParameterArray<MsrRadioFormat>.EasyCreateEnumParameterArray(MsrRadioFormat.WCDMA, true);
            _carrierRadioFormat.Key = MsrKeyStrings.CarrierRadioFormat;
            // Not saved or recalled, since it is derived from the carrier's format-and-set value
            // rather than entered on its own.
            _carrierRadioFormat.SaveRecallType = SaveRecallKind.None;
            _carrierRadioFormat.Size = MaxNumCarriers;
            for (int i = 0; i < MaxNumCarriers; i++)
            {
                _carrierRadioFormat[i].DefaultValue = MsrRadioFormat.WCDMA;
                _carrierRadioFormat[i].Value = MsrRadioFormat.WCDMA;
            }
            // The order of these keys sets the index of each format in _formatParamSets; it
            // follows the same format order as the dictionaries added in InitializeFactory.
            string[] formatParamSetKeys = { MsrKeyStrings.LteFddFormatParamSet, MsrKeyStrings.WcdmaFormatParamSet, MsrKeyStrings.GsmFormatParamSet, MsrKeyStrings.Cdma2kFormatParamSet,
                MsrKeyStrings.EvdoFormatParamSet, MsrKeyStrings.LteTddFormatParamSet, MsrKeyStrings.TdscdmaFormatParamSet };
            _formatParamSets = new IEnumParameterArray<MsrFormatParamSet>[formatParamSetKeys.Length];
            for (int f = 0; f < formatParamSetKeys.Length; f++)
            {
                // Each format array starts on Set1; only its key, save kind and size are set
                // afterwards, element values are left as created.
                _formatParamSets[f] = EnumParameterArray<MsrFormatParamSet>.EasyCreateEnumParameterArray(MsrFormatParamSet.Set1, true);
                _formatParamSets[f].Key = formatParamSetKeys[f];
                _formatParamSets[f].SaveRecallType = SaveRecallKind.None;
                // Sized per carrier like the other carrier arrays, so any carrier index 0 to 11 is
                // valid in every format's array.
                _formatParamSets[f].Size = MaxNumCarriers;
            }

            _centerFreqAuto = new BooleanParameter { Key = MsrKeyStrings.CenterFrequencyAuto, DefaultValue = true, Value = true };
            SetScpiCommand(_centerFreqAuto, "[:SENSe]:FREQuency:CENTer:AUTO", true, true);

            _centerFreqOffset = new FrequencyParameter { Key = MsrKeyStrings.CenterFreqOffset, DefaultValue = 0, Value = 0, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_centerFreqOffset, "[:SENSe]:FREQuency:CENTer:OFFSet", true, true);

            _carrierAllocation = new EnumParameter<CarrierAllocationType>(true) { Key = MsrKeyStrings.CarrierAllocation, DefaultValue = CarrierAllocationType.Contiguous, Value = CarrierAllocationType.Contiguous, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_carrierAllocation, "[:SENSe]:CARRier<>:CONFig:ALLocation", true, true);

            _allocationBreakPoint = new IntParameter { Key = MsrKeyStrings.AllocationBreakPoint, MinValue = 0, MaxValue = MaxNumCarriers - 1, DefaultValue = 0, Value = 0, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_allocationBreakPoint, "[:SENSe]:CARRier<>:CONFig:ALLocation:NCONtiguous:ABPoint", true, true);

            _interferencePwrPresent = new BooleanParameter { Key = MsrKeyStrings.InterferencePwrPresent, DefaultValue = false, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_interferencePwrPresent, "[:SENSe]:RADio:IMODulation:INTerference[:STATe]", true, true);
            // Interference offset lies between 0 and 20 MHz from the carrier, 5 MHz by default.
            _interferenceFreqOffset = new FrequencyParameter { Key = MsrKeyStrings.InterferenceFreqOffset, MinValue = 0, MaxValue = 20e6, DefaultValue = 5e6, Value = 5e6, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_interferenceFreqOffset, "[:SENSe]:RADio:IMODulation:INTerference:FREQuency:OFFSet", true, true);
            // Interference span runs from 200 kHz to 20 MHz, 5 MHz by default.
            _interferenceSpan = new FrequencyParameter { Key = MsrKeyStrings.InterferenceSpan, MinValue = 200e3, MaxValue = 20e6, DefaultValue = 5e6, Value = 5e6, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_interferenceSpan, "[:SENSe]:RADio:IMODulation:INTerference:SPAN", true, true);
            _interferenceOffsetSide = new EnumParameter<InterferenceOffsetSide>(true) { Key = MsrKeyStrings.InterferenceOffsetSide, DefaultValue = InterferenceOffsetSide.Positive, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_interferenceOffsetSide, "[:SENSe]:RADio:IMODulation:INTerference:SIDE", true, true);
            _interferenceRegion = new EnumParameter<InterferenceRegionType>(true) { Key = "InterferenceRegion", DefaultValue = InterferenceRegionType.Inner, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_interferenceRegion, "[:SENSe]:RADio:IMODulation:INTerference:REGion", true, true);

            _operatingBand = new EnumParameter<OperatingBand>(true) { Key = MsrKeyStrings.OperatingBand, DefaultValue = OperatingBand.None, Value = OperatingBand.None, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_operatingBand, "[:SENSe]:RADio:BAND", true, true);
            // Band category is limited to 1, 2 or 3.
            _bandCategory = new IntParameter { Key = MsrKeyStrings.BandCategory, MinValue = 1, MaxValue = 3, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_bandCategory, "[:SENSe]:RADio:BAND:CATegory", true, true);
            _bandCategoryAuto = new BooleanParameter { Key = MsrKeyStrings.BandCategoryAuto, DefaultValue = true, Value = true, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_bandCategoryAuto, "[:SENSe]:RADio:BAND:CATegory:AUTO", true, true);

            // The operating band's edges: the band's own while auto, else the user's.
            _obStartFreq = new FrequencyParameter { Key = MsrKeyStrings.OBStartFreq, DefaultValue = 0, Value = 0, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_obStartFreq, "[:SENSe]:RADio:BAND:STARt", true, true);
            _obStartFreqAuto = new BooleanParameter { Key = MsrKeyStrings.OBStartFreqAuto, DefaultValue = true, Value = true, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_obStartFreqAuto, "[:SENSe]:RADio:BAND:STARt:AUTO", true, true);
            _obStopFreq = new FrequencyParameter { Key = MsrKeyStrings.OBStopFreq, DefaultValue = 0, Value = 0, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_obStopFreq, "[:SENSe]:RADio:BAND:STOP", true, true);
            _obStopFreqAuto = new BooleanParameter { Key = MsrKeyStrings.OBStopFreqAuto, DefaultValue = true, Value = true, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_obStopFreqAuto, "[:SENSe]:RADio:BAND:STOP:AUTO", true, true);

            _radioDevice = new EnumParameter<RadioDevice>(true) { Key = "Radio Device", DefaultValue = RadioDevice.BTS, Value = RadioDevice.BTS, SaveRecallType = SaveRecallKind.Instrument };
            SetScpiCommand(_radioDevice, "[:SENSe]:RADio:DEVice", true, true);

            // Formats the carrier frequencies and bandwidths that the carrier infos show.
            _freqValueFormatter = new FrequencyParameter { Key = MsrKeyStrings.FrequencyValueFormatter, FormatString = "{0:A13}Hz", MinValue = double.MinValue, MaxValue = double.MaxValue, SaveRecallType = SaveRecallKind.None };

            // RF bandwidth defaults to 5 MHz and is not saved; its SCPI binding is registered with
            // a first flag of false, unlike the other bindings here.
            _msrRfbw = new FrequencyParameter { Key = MsrKeyStrings.MsrRFBW, DefaultValue = 5e6, Value = 5e6, SaveRecallType = SaveRecallKind.None };
            SetScpiCommand(_msrRfbw, "[:SENSe]:CARRier<>:RFBWidth", false, true);
            _subBlockCenterFrequency = new FrequencyParameterArray { Key = MsrKeyStrings.SubBlockCenterFreq, SaveRecallType = SaveRecallKind.None };
            // Sub-block arrays are sized by MsrConstants.MaxNumSubBlock rather than by the carrier
            // count.
            _subBlockCenterFrequency.Size = MsrConstants.MaxNumSubBlock;
            _subBlockBandwidth = new FrequencyParameterArray { Key = MsrKeyStrings.SubBlockBandWidth, SaveRecallType = SaveRecallKind.None };
            _subBlockBandwidth.Size = MsrConstants.MaxNumSubBlock;
            // The gap may hold NaN, and it has no SCPI binding.
            _subBlockGap = new FrequencyParameter { Key = MsrKeyStrings.SubBlockGap, DefaultValue = 0, NanAllowed = true, SaveRecallType = SaveRecallKind.None };
        }

        /// <summary>
        /// Adds the parameter-set dictionaries, once the dictionary is handed in.
        /// </summary>
        protected override void InitializeFactory()
        {
            // Arguments are the format's set keys, SCPI root, ACP and SEM bandwidth, channel-power
            // integration bandwidth, and whether an LTE bandwidth is added. Both LTE formats use
            // 4.515 MHz for ACP and SEM but 4.5 MHz for channel power; every other format uses one
            // value for both.
            AddParameterSets(MsrKeyStrings.LteFddParamSet, ":LTE", 4.515e6, 4.5e6, true);
            AddParameterSets(MsrKeyStrings.WcdmaParamSet, ":WCDMa", 3.84e6, 3.84e6, false);
            AddParameterSets(MsrKeyStrings.GsmParamSet, ":GSM", 200e3, 200e3, false);
            AddParameterSets(MsrKeyStrings.Cdma2kParamSet, ":CDMA", 1.23e6, 1.23e6, false);
            AddParameterSets(MsrKeyStrings.EvdoParamSet, ":EVDO", 1.23e6, 1.23e6, false);
            AddParameterSets(MsrKeyStrings.LteTddParamSet, ":LTETdd", 4.515e6, 4.5e6, true);
            AddParameterSets(MsrKeyStrings.TdscdmaParamSet, ":TDSCdma", 1.28e6, 1.28e6, false);
        }

        // One dictionary per set of the format: its name, radio device, the LTE bandwidth where the
        // format has one, the channel bandwidths of the power measurements, and W-CDMA's demodulation settings.
        private void AddParameterSets(string[] keys, string scpiRoot, double bw, double chpBw, bool lte)
        {
            // Each pass builds a new dictionary for the set at index i; the set number in its SCPI
            // root is i + 1.
            for (int i = 0; i < keys.Length; i++)
            {
                var set = new DataDictionary(keys[i]);
                set.Add(MsrKeyStrings.ParamSetName, new StringParameter { Key = MsrKeyStrings.ParamSetName, Value = keys[i] });
                // Each set gets its own radio device parameter, separate from the mode-wide
                // _radioDevice.
                set.Add("Radio Device", new EnumParameter<RadioDevice>(true) { Key = "Radio Device", DefaultValue = RadioDevice.BTS, Value = RadioDevice.BTS });
                // Only the LTE FDD and LTE TDD calls pass true, so only their sets hold an LTE
                // bandwidth, starting at G5M.
                if (lte)
                    set.Add(MsrKeyStrings.DemodLteBw, new EnumParameter<LteBWType>(true) { Key = MsrKeyStrings.DemodLteBw, DefaultValue = LteBWType.G5M, Value = LteBWType.G5M });
                // A new argument object is made for each set, so the defaults of one set are not
                // shared with another. ACP and SEM take the bw value for both the Bs and Ms
                // defaults, and channel power takes chpBw; all three are limited to 1 kHz through
                // 100 MHz.
                var args = new MsrChannelInfoParameterAgrs
                {
                    AcpNoiseBw = new MsrChannelInfoParameterArrayArg { DefaultBs = bw, DefaultMs = bw, Min = 1e3, Max = 100e6 },
                    SemIntegBw = new MsrChannelInfoParameterArrayArg { DefaultBs = bw, DefaultMs = bw, Min = 1e3, Max = 100e6 },
                    ChpIntegBw = new MsrChannelInfoParameterArg { Default = chpBw, Min = 1e3, Max = 100e6 },
                };
                // The manager writes into this set's dictionary and shares the factory's
                // _scpiExtender; the factories are added before the manager is disposed at the end
                // of the using block.
                using (var manager = new StateFactoryManager(set, _scpiExtender))
                {
                    // The SCPI root gains the one-based set number: for W-CDMA, index 0 gives
                    // ":WCDMa1" and index 1 gives ":WCDMa2".
                    manager.Add(new MsrChannelInfoParameterFactory(scpiRoot + (i + 1).ToString(), keys[i], args), true);
                    // This compares array references, not contents, so it holds only when the very
                    // array instance in MsrKeyStrings.WcdmaParamSet is passed, as in the W-CDMA
                    // call in InitializeFactory.
                    if (keys == MsrKeyStrings.WcdmaParamSet)
                        manager.Add(new WcdmaRhoSetupStateFactory(set, scpiRoot + (i + 1).ToString()), true);
                }
                // The finished set is stored in the factory's dictionary under the set's name,
                // once its channel-info and demodulation parameters have been added.
                DataDictionary.Add(set.Name, set);
            }
        }
    }
}
