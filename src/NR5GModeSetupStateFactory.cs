/*
 * Builds the parameter set for an NR5G mode setup: link direction, center-frequency controls, the
 * component-carrier count and per-carrier settings, carrier allocation, interference, timing and
 * preset selections. All the work happens in the constructor, which creates each parameter, gives
 * it a key, default, range, step providers and save/recall kind, and registers most of them with a
 * SCPI command path through the base class. Per-carrier settings are held in parameter arrays
 * sized by the maximum carrier count passed in, and their command paths carry a matching index
 * range. A few parameters get no command here, such as the sub-block frequency arrays and the
 * frequency formatter.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.VSA;
using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.Measurements.NR5GCommon;
using BriroDor.Measurements.Lte;
using BriroDor.Types;
using Agilent.Vsa.Measurement;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// The class keeps no logic beyond construction: the fields below are filled once in the
    /// constructor and hold the parameter objects that the base class gets through the
    /// SetScpiCommand registrations.
    /// </summary>
    [DesignerCategory("")]
    public class NR5GModeSetupStateFactory : StateFactoryBase
    {
        private IEnumParameter m_linkType;
        private IBooleanParameter m_centerFreqAuto;
        private IFrequencyParameter m_centerFreqOffset;
        private IIntParameter m_numComponentCarriers;
        private IIntParameter m_numComponentCarriersAtSetup;
        private BooleanParameterArray m_measureCarrierArray;
        private IEnumParameter m_selectedComponentCarrier;
        private IFrequencyParameterArray m_ccFreqOffsetArray;
        private IEnumParameterArray<NR5GBWType> demodBwArray;
        private IEnumParameter<NR5GBWType> m_demodBwFirst;
        private BooleanParameterArray m_mirrorSpectrumArray;
        private IEnumParameterArray _fixedEQModeArray;
        private IEnumParameterArray _fixedEQRegArray;
        private IEnumParameterArray<LteUlDlAllocationType> _ulDlAllocArray;
        private IEnumParameterArray<LteDwGPUpConfigType> _dwGPUpLenConfigArray;
        private IIntParameter m_measInterval;
        private IEnumParameter m_analysisTimeslot;
        private IEnumParameter m_cpLengthMode;
        private IEnumParameter _tddConfigRelativeToCC;
        private IEnumParameter m_carrierAllocation;
        private IEnumParameter m_allocationBreakPoint;
        private IFrequencyParameter m_freqValueFormatter;
        private IBooleanParameter m_interferencePwrPresent;
        private IFrequencyParameter m_interferenceFreqOffset;
        private IFrequencyParameter m_interferenceSpan;
        private IEnumParameter m_interferenceOffsetSide;
        private IEnumParameter m_interferenceRegion;
        private IIntParameter _multiCarrierActCCNum;
        private IFrequencyParameter _actualRFCF;
        private IEnumParameter _presetToUlDlConfig;
        private IEnumParameter _presetToDwGPUpLenConfig;
        private IFrequencyParameter m_NR5GRfbW;
        private IFrequencyParameterArray _subBlockCenterFrequency;
        private IFrequencyParameterArray _subBlockBandwidth;
        private IFrequencyParameter _subBlockGap;
        private IEnumParameter<LteStandards> m_presetToStandard;
        private IEnumParameter m_ccConfigPreset;
        private IFrequencyParameter m_maxBsRfBw;
        private IFrequencyParameter m_chanSpacingDelta;

        /// <summary>
        /// maxNumberOfComponentCarriers sets the Size of all eight per-carrier arrays. It also sets
        /// the upper bound of the three carrier-count integers and the upper index in each
        /// per-carrier command path, so the arrays, the limits and the command ranges agree. For
        /// example, a value of 4 gives arrays of four elements and the range &lt;0,3&gt;.
        /// </summary>
        public NR5GModeSetupStateFactory(IDataDictionary data, int maxNumberOfComponentCarriers) : base("NR5GModeSetupStateFactory")
        {
            ResourceManager resourceManager = new ResourceManager(base.GetType());

            // These four step providers are created once and shared. The 5 MHz and 5 kHz pair
            // serves the center offset, the RF bandwidth and the carrier reference frequency. The
            // 100 kHz and 10 kHz pair serves the carrier offsets and the channel spacing delta,
            // and 100 kHz is also the knob step of the maximum BS RF bandwidth.
            FixedProvider fixedProviderOf100k = StepFactory.Fixed(100000);
            FixedProvider fixedProviderOf10k = StepFactory.Fixed(10000);
            FixedProvider fixedProviderOf5M = StepFactory.Fixed(5000000);
            FixedProvider fixedProviderOf5k = StepFactory.Fixed(5000);

            // Demod Link Type - Uplink or Downlink
            this.m_linkType = new EnumParameter<NR5GLinkType>(true);
            this.m_linkType.Key = "DemodLinkType";
            this.m_linkType.DefaultValue = NR5GLinkType.NR5GDownlink;
            // Value is copied from DefaultValue right after the default is set, so the parameter
            // starts at its preset state. Many parameters below follow the same default-then-value
            // order.
            this.m_linkType.Value = m_linkType.DefaultValue;
            this.m_linkType.SaveRecallType = SaveRecallKind.Instrument;
            this.SetScpiCommand(this.m_linkType, "[:SENSe]:RADio:STANdard:DIRection", true, true);

            // Demod Center Frequency Auto - On or Off
            this.m_centerFreqAuto = new BooleanParameter();
            this.m_centerFreqAuto.Key = "CenterFrequencyAuto";
            this.m_centerFreqAuto.DefaultValue = true;
            this.m_centerFreqAuto.Value = m_centerFreqAuto.DefaultValue;
            this.SetScpiCommand(m_centerFreqAuto, "[:SENSe]:FREQuency:CENTer:AUTO", true, true);

            // Center Frequency Offset
            this.m_centerFreqOffset = new FrequencyParameter();
            this.m_centerFreqOffset.Key = "CenterFreqOffset";
            this.m_centerFreqOffset.SaveRecallType = SaveRecallKind.Instrument;
            this.m_centerFreqOffset.FormatString = "{0:A13}Hz";
            this.m_centerFreqOffset.DisplayName = "Center Freq Offset";
            // The center offset has no explicit minimum or maximum here. It steps by 5 MHz, and
            // its RpgProvider moves it by 5 kHz.
            this.m_centerFreqOffset.Accuracy = AccuracyFactory.Complex(12, 0);
            this.m_centerFreqOffset.DefaultValue = 0;
            this.m_centerFreqOffset.StepProvider = fixedProviderOf5M;
            this.m_centerFreqOffset.RpgProvider = fixedProviderOf5k;
            this.SetScpiCommand(this.m_centerFreqOffset, "[:SENSe]:FREQuency:CENTer:OFFSet", true, true);

            // Number of Component Carriers
            m_numComponentCarriers = new IntParameter();
            m_numComponentCarriers.Key = "NumComponentCarriers";
            m_numComponentCarriers.SaveRecallType = SaveRecallKind.Instrument;
            m_numComponentCarriers.DisplayName = "Num Component Carriers";
            m_numComponentCarriers.DefaultValue = 1;
            m_numComponentCarriers.Value = m_numComponentCarriers.DefaultValue;
            // The carrier count is bounded to 1 through the maximum passed to the constructor. Its
            // command uses an empty <> index, unlike the per-carrier arrays that carry a 0-based
            // range.
            m_numComponentCarriers.MaxValue = maxNumberOfComponentCarriers;
            m_numComponentCarriers.MinValue = 1;
            this.SetScpiCommand(this.m_numComponentCarriers, "[:SENSe]:CCARrier<>:COUNt", true, true);

            //Num Component Carriers At Setup
            m_numComponentCarriersAtSetup = new IntParameter();
            m_numComponentCarriersAtSetup.Key = "NumComponentCarriersAtSetup";
            m_numComponentCarriersAtSetup.SaveRecallType = SaveRecallKind.Instrument;
            m_numComponentCarriersAtSetup.DisplayName = "Num Component Carriers";
            m_numComponentCarriersAtSetup.DefaultValue = 1;
            // The value comes from m_numComponentCarriers.DefaultValue, which is also 1, so both
            // counts start equal. This copy is hidden from the customer and gets no command in
            // this constructor.
            m_numComponentCarriersAtSetup.Value = m_numComponentCarriers.DefaultValue;
            m_numComponentCarriersAtSetup.MaxValue = maxNumberOfComponentCarriers;
            m_numComponentCarriersAtSetup.MinValue = 1;
            m_numComponentCarriersAtSetup.CustomerVisible = false;

            //Selected Component Carrier to Configure
            m_selectedComponentCarrier = new EnumParameter<MccMeasComponentCarrier>(true);
            m_selectedComponentCarrier.Key = "SelectedComponentCarrier";
            m_selectedComponentCarrier.DefaultValue = MccMeasComponentCarrier.CC0;
            m_selectedComponentCarrier.Value = m_selectedComponentCarrier.DefaultValue;
            m_selectedComponentCarrier.SaveRecallType = SaveRecallKind.Instrument;
            // The carrier selector starts at CC0 and is then passed to
            // ComponentCarrierCommonDepInfo.SetCarrierState with 1 and true. The allocation break
            // point and the TDD reference carrier below get the same call after their own defaults
            // are set.
            ComponentCarrierCommonDepInfo.SetCarrierState(m_selectedComponentCarrier,1, true);

            // Individual Component Carrier Measurment Enable - Off or On
            m_measureCarrierArray = new BooleanParameterArray();
            m_measureCarrierArray.Key = "MeasureCarrier";
            m_measureCarrierArray.SaveRecallType = SaveRecallKind.Instrument;
            // Size is set before the loop, so the foreach visits one element per possible carrier.
            // Each element's DefaultValue and Value are then set to true, so every carrier starts
            // enabled for measurement.
            m_measureCarrierArray.Size = maxNumberOfComponentCarriers;
            m_measureCarrierArray.DefaultValue = true;
            foreach (IBooleanParameter eachbooleanParameter in m_measureCarrierArray)
            {
                eachbooleanParameter.Value = true;
                eachbooleanParameter.DefaultValue = true;
            }
            // The range is built from the maximum count less one, since carrier indices are
            // 0-based. For example, with a maximum of 4 the string becomes
            // [:SENSe]:CCARrier<0,3>[:STATe].
            string scpiString = "[:SENSe]:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">[:STATe]";
            this.SetScpiCommand(this.m_measureCarrierArray, scpiString, true, true, true);

            // Demod Carrier Offset - Component Carrier
            this.m_ccFreqOffsetArray = new FrequencyParameterArray();
            this.m_ccFreqOffsetArray.Key = "ComponentCarrierFreqOffsetArray";
            this.m_ccFreqOffsetArray.SaveRecallType = SaveRecallKind.Instrument;
            this.m_ccFreqOffsetArray.Size = maxNumberOfComponentCarriers;
            this.m_ccFreqOffsetArray.DefaultValue = 0;
            // The per-carrier offset is bounded to ±3.5 GHz. Each element starts at 0 Hz, steps by
            // 100 kHz and moves by 10 kHz on its RpgProvider.
            this.m_ccFreqOffsetArray.MaximumValue = 3500e6;
            this.m_ccFreqOffsetArray.MinimumValue = -3500e6;
            foreach (IFrequencyParameter eachfrequencyParameter in this.m_ccFreqOffsetArray)
            {
                eachfrequencyParameter.Value = 0;
                eachfrequencyParameter.StepProvider = fixedProviderOf100k;
                eachfrequencyParameter.RpgProvider = fixedProviderOf10k;
                eachfrequencyParameter.DisplayName = "Freq Offset";
            }
            scpiString = "[:SENSe]:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">:FREQuency:OFFSet";
            this.SetScpiCommand(this.m_ccFreqOffsetArray, scpiString, true, true, true);

            //Demod  BW
            this.demodBwArray = Keysight.SA.Data.EnumParameterArray<NR5GBWType>.EasyCreateEnumParameterArray(NR5GBWType.NR5GBW5_MHz, true);
            this.demodBwArray.CustomerVisible = true;
            this.demodBwArray.DefaultValue = NR5GBWType.NR5GBW5_MHz;
            this.demodBwArray.DisabledErrorMessage = string.Empty;
            this.demodBwArray.Key = "MccMeasCcBWArray";
            this.demodBwArray.SaveRecallType = SaveRecallKind.Instrument;
            this.demodBwArray.Size = maxNumberOfComponentCarriers;            
            for (int i = 0; i < demodBwArray.Size; i++)
            {
                this.demodBwArray[i].CustomerVisible = true;
                this.demodBwArray[i].DefaultValue = NR5GBWType.NR5GBW5_MHz;
                this.demodBwArray[i].DisplayName = "Demod  BW";
                this.demodBwArray[i].Value = this.demodBwArray[i].DefaultValue;
                this.demodBwArray[i].Key = "DemodBW";
            }
            scpiString = "[:SENSe]:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">:RADio:STANdard:BANDwidth";
            // The same bandwidth array is registered twice. RADio:STANdard:BANDwidth is its main
            // command, and DEMod:BANDwidth is added as an alias over the same index range, so
            // either path reaches the same per-carrier setting.
            this.SetScpiCommand(this.demodBwArray, scpiString, true, true, true);
            scpiString = "[:SENSe]:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">:DEMod:BANDwidth";
            SetScpiCommandAlias(this.demodBwArray, scpiString, true, true, true);

            // first parameter for Multi-Cell demod LTE\NR5G
            this.m_demodBwFirst = this.demodBwArray[0];
            this.SetScpiCommand(this.m_demodBwFirst, "[:SENSe]:RADio:STANdard:BANDwidth", true, true);

            //Individual Component Carrier Mirror IQ - Off or On
            m_mirrorSpectrumArray = new BooleanParameterArray();
            m_mirrorSpectrumArray.Key = "ModeDemodMirrorSpectrumArray";
            m_mirrorSpectrumArray.SaveRecallType = SaveRecallKind.Instrument;
            // As with the measurement enable, Size comes before the loop. Here every element
            // starts at false, so spectrum inversion is off for all carriers, and each element
            // gets the key MirrorSpectrum.
            m_mirrorSpectrumArray.Size = maxNumberOfComponentCarriers;
            m_mirrorSpectrumArray.DefaultValue = false;
            foreach (IBooleanParameter booleanParameter in m_mirrorSpectrumArray)
            {
                booleanParameter.Value = false;
                booleanParameter.DefaultValue = false;
                booleanParameter.Key = "MirrorSpectrum";
            }
            scpiString = "[:SENSe]:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">:SPECtrum:INVert";
            this.SetScpiCommand(this.m_mirrorSpectrumArray, scpiString, true, true, true);


            // Demod Fixed EQ Mode
            _fixedEQModeArray = Keysight.SA.Data.EnumParameterArray<FixedEQMode>.EasyCreateEnumParameterArray(FixedEQMode.Off, true);
            _fixedEQModeArray.CustomerVisible = false;
            _fixedEQModeArray.DefaultValue = FixedEQMode.Off;
            _fixedEQModeArray.DisabledErrorMessage = string.Empty;
            _fixedEQModeArray.Key = "ModeDemodFixedEQModeArray";
            _fixedEQModeArray.SaveRecallType = SaveRecallKind.Instrument;
            _fixedEQModeArray.Size = maxNumberOfComponentCarriers;
            for (int i = 0; i < _fixedEQModeArray.Size; i++)
            {
                _fixedEQModeArray[i].CustomerVisible = true;
                _fixedEQModeArray[i].DefaultValue = FixedEQMode.Off;
                _fixedEQModeArray[i].DisplayName = "Demod Fixed EQ Mode";
                _fixedEQModeArray[i].Value = _fixedEQModeArray[i].DefaultValue;
                _fixedEQModeArray[i].Key = NameStringNewMeas.FixedEQMode;
            }

            // Demod Fixed EQ Register Register
            _fixedEQRegArray = Keysight.SA.Data.EnumParameterArray<RegisterNum>.EasyCreateEnumParameterArray(RegisterNum.D1, true);
            _fixedEQRegArray.CustomerVisible = false;
            _fixedEQRegArray.DefaultValue = RegisterNum.D1;
            _fixedEQRegArray.DisabledErrorMessage = string.Empty;
            _fixedEQRegArray.Key = "ModeDemodFixedEQRegArray";
            _fixedEQRegArray.SaveRecallType = SaveRecallKind.Instrument;
            _fixedEQRegArray.Size = maxNumberOfComponentCarriers;
            for (int i = 0; i < _fixedEQRegArray.Size; i++)
            {
                _fixedEQRegArray[i].CustomerVisible = true;
                _fixedEQRegArray[i].DefaultValue = RegisterNum.D1;
                _fixedEQRegArray[i].DisplayName = "Demod Fixed EQ Register Number";
                _fixedEQRegArray[i].Value = _fixedEQRegArray[i].DefaultValue;
                _fixedEQRegArray[i].Key = NameStringMeas.EqualizeReg;
            }

            //Demod UlDl Allocation Type
            _ulDlAllocArray = Keysight.SA.Data.EnumParameterArray<LteUlDlAllocationType>.EasyCreateEnumParameterArray(LteUlDlAllocationType.Alloc0, true);
            _ulDlAllocArray.CustomerVisible = true;
            _ulDlAllocArray.DefaultValue = LteUlDlAllocationType.Alloc0;
            _ulDlAllocArray.DisabledErrorMessage = string.Empty;
            _ulDlAllocArray.Key = "ModeUlDlAlloc";
            _ulDlAllocArray.SaveRecallType = SaveRecallKind.Instrument;
            _ulDlAllocArray.Size = maxNumberOfComponentCarriers;
            for (int i = 0; i < _ulDlAllocArray.Size; i++)
            {
                _ulDlAllocArray[i].CustomerVisible = true;
                _ulDlAllocArray[i].DefaultValue = LteUlDlAllocationType.Alloc0;
                _ulDlAllocArray[i].DisplayName = "UlDlAllocation";
                _ulDlAllocArray[i].Value = _ulDlAllocArray[i].DefaultValue;
                _ulDlAllocArray[i].Key = "DemodUlDlAllocation";
            }

            // The ULDL command uses the same 0-to-max-minus-one index range as the other
            // per-carrier arrays.
            scpiString = "[:SENSe]:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">:RADio:STANdard:ULDL";
            this.SetScpiCommand(_ulDlAllocArray, scpiString, true, true, true);

            //Demod DwGPUp Length Config Type
            _dwGPUpLenConfigArray = Keysight.SA.Data.EnumParameterArray<LteDwGPUpConfigType>.EasyCreateEnumParameterArray(LteDwGPUpConfigType.Config0, true);
            _dwGPUpLenConfigArray.CustomerVisible = true;
            _dwGPUpLenConfigArray.DefaultValue = LteDwGPUpConfigType.Config0;
            _dwGPUpLenConfigArray.DisabledErrorMessage = string.Empty;
            _dwGPUpLenConfigArray.Key = "ModeDwGPUpLenConfig";
            _dwGPUpLenConfigArray.SaveRecallType = SaveRecallKind.Instrument;
            _dwGPUpLenConfigArray.Size = maxNumberOfComponentCarriers;
            for (int i = 0; i < _dwGPUpLenConfigArray.Size; i++)
            {
                _dwGPUpLenConfigArray[i].CustomerVisible = true;
                _dwGPUpLenConfigArray[i].DefaultValue = LteDwGPUpConfigType.Config0;
                _dwGPUpLenConfigArray[i].DisplayName = "DwGPUpConfig";
                _dwGPUpLenConfigArray[i].Value = _dwGPUpLenConfigArray[i].DefaultValue;
                _dwGPUpLenConfigArray[i].Key = "DemodDwGPUpLengthConfig";
            }

            scpiString = "[:SENSe]:CCARrier<0," + (maxNumberOfComponentCarriers - 1).ToString() + ">:RADio:STANdard:DGPU";
            this.SetScpiCommand(this._dwGPUpLenConfigArray, scpiString, true, true, true);

            // Demod TDD Configuration Relative to CC
            _tddConfigRelativeToCC = new EnumParameter<LteAdvComponentCarrier>(true);
            _tddConfigRelativeToCC.Key = "TddConfigRelativeToComponentCarrier";
            _tddConfigRelativeToCC.DefaultValue = LteAdvComponentCarrier.CC0;
            _tddConfigRelativeToCC.Value = _tddConfigRelativeToCC.DefaultValue;
            _tddConfigRelativeToCC.SaveRecallType = SaveRecallKind.Instrument;
            this.SetScpiCommand(_tddConfigRelativeToCC, "[:SENSe]:RADio:RCONfig", true, true);
            ComponentCarrierCommonDepInfo.SetCarrierState(_tddConfigRelativeToCC, 1, true);

            // NR5G Rf BW
            m_NR5GRfbW = new FrequencyParameter();
            m_NR5GRfbW.Key = "NR5GRFBW";
            m_NR5GRfbW.SaveRecallType = SaveRecallKind.Instrument;
            m_NR5GRfbW.FormatString = "{0:A13}Hz";
            m_NR5GRfbW.DisplayName = "NR5G Rf BW";
            m_NR5GRfbW.Accuracy = AccuracyFactory.Complex(12, 0);
            m_NR5GRfbW.StepProvider = fixedProviderOf5M;
            m_NR5GRfbW.RpgProvider = fixedProviderOf5k;
            // The RF bandwidth starts at 5 MHz. It steps by 5 MHz and moves by 5 kHz on its
            // RpgProvider.
            m_NR5GRfbW.DefaultValue = 5e6;
            m_NR5GRfbW.Value = m_NR5GRfbW.DefaultValue;
            // SaveRecallType is assigned twice for this parameter, and this later None is the
            // value left in effect.
            m_NR5GRfbW.SaveRecallType = SaveRecallKind.None;
            // This command passes false as its first flag, as do the active carrier number and the
            // RF center frequency commands further down. The other single parameters pass true.
            this.SetScpiCommand(m_NR5GRfbW, "[:SENSe]:CCARrier<>:RFBWidth", false, true);

            //For SCPI control of Block Allocation
            _subBlockCenterFrequency = new FrequencyParameterArray();
            _subBlockCenterFrequency.Key = "SubBlockCenterFreq";
            _subBlockCenterFrequency.SaveRecallType = SaveRecallKind.None;
            // The sub-block arrays are fixed at two elements, independent of the carrier count.
            // Each element allows NaN, so a sub-block can hold a NaN value. Both arrays and the
            // gap use SaveRecallKind.None.
            _subBlockCenterFrequency.Size = 2;
            foreach (IDoubleParameter eachDouble in _subBlockCenterFrequency)
            {
                eachDouble.NanAllowed = true;
            }
            _subBlockBandwidth = new FrequencyParameterArray();
            _subBlockBandwidth.Key = "SubBlockBandWidth";
            _subBlockBandwidth.SaveRecallType = SaveRecallKind.None;
            _subBlockBandwidth.Size = 2;
            
            foreach (IDoubleParameter eachDouble in _subBlockBandwidth)
            {
                eachDouble.NanAllowed = true;
            }
            _subBlockGap = new FrequencyParameter();
            _subBlockGap.Key = "SubBlockGap";
            // The gap starts at 0 Hz but, like the sub-block arrays, also accepts NaN.
            _subBlockGap.DefaultValue = 0;
            _subBlockGap.SaveRecallType = SaveRecallKind.None;
            _subBlockGap.NanAllowed = true;

            //Carrier Allocation
            m_carrierAllocation = new EnumParameter<NR5GCarrierAllocType>(true);
            m_carrierAllocation.Key = "CarrierAllocation";
            m_carrierAllocation.SaveRecallType = SaveRecallKind.Instrument;
            // Allocation starts as Contiguous. The break point below is registered under the
            // NCONtiguous branch of the same command tree.
            m_carrierAllocation.DefaultValue = NR5GCarrierAllocType.Contiguous;
            m_carrierAllocation.Value = this.m_carrierAllocation.DefaultValue;
            this.SetScpiCommand(m_carrierAllocation, "[:SENSe]:CCARrier<>:CONFig:ALLocation", true, true);

            // Allocation Break Point"
            this.m_allocationBreakPoint = new EnumParameter<MccMeasComponentCarrier>(true);
            m_allocationBreakPoint.DisplayName = "Alloc Break Pt";
            m_allocationBreakPoint.Key = "AllocationBreakPoint";
            m_allocationBreakPoint.SaveRecallType = SaveRecallKind.Instrument;
            // The break point is a carrier selector starting at CC0, of the same enum type as
            // m_selectedComponentCarrier.
            m_allocationBreakPoint.DefaultValue = MccMeasComponentCarrier.CC0;
            m_allocationBreakPoint.Value = m_allocationBreakPoint.DefaultValue;

            this.SetScpiCommand(m_allocationBreakPoint, "[:SENSe]:CCARrier<>:CONFig:ALLocation:NCONtiguous:ABPoint", true, true);
            ComponentCarrierCommonDepInfo.SetCarrierState(m_allocationBreakPoint, 1, true);

            // Interference Present"
            m_interferencePwrPresent = new BooleanParameter();
            m_interferencePwrPresent.Key = "InterferencePwrPresent";
            m_interferencePwrPresent.SaveRecallType = SaveRecallKind.Instrument;
            m_interferencePwrPresent.DefaultValue = false;
            this.SetScpiCommand(m_interferencePwrPresent, "[:SENSe]:RADio:IMODulation:INTerference[:STATe]", true, true);

            // Interference Freq Offset "
            m_interferenceFreqOffset = new FrequencyParameter();
            m_interferenceFreqOffset.Key = "InterferenceFreqOffset";
            m_interferenceFreqOffset.SaveRecallType = SaveRecallKind.Instrument;
            // The offset from the carrier edge ranges from 0 to 20 MHz in 200 kHz steps. The 5 MHz
            // default sits 25 steps above 0 (5e6 / 200e3 = 25).
            m_interferenceFreqOffset.DefaultValue = 5e6;
            m_interferenceFreqOffset.MinValue = 0e6;
            m_interferenceFreqOffset.MaxValue = 20e6;
            m_interferenceFreqOffset.DisplayName = "Freq Offset from Edge";
            m_interferenceFreqOffset.FormatString = "{0:A13}Hz";
            m_interferenceFreqOffset.Accuracy = AccuracyFactory.Complex(12, 0);
            m_interferenceFreqOffset.StepProvider = StepFactory.Fixed(200e3);
            this.SetScpiCommand(m_interferenceFreqOffset, "[:SENSe]:RADio:IMODulation:INTerference:FREQuency:OFFSet", true, true);

            // Interference Span "
            m_interferenceSpan = new FrequencyParameter();
            m_interferenceSpan.Key = "InterferenceSpan";
            m_interferenceSpan.SaveRecallType = SaveRecallKind.Instrument;
            // The span shares the 200 kHz step, and its minimum equals one step. From the 5 MHz
            // default, 24 steps down reach the 200 kHz floor and 75 steps up reach 20 MHz.
            m_interferenceSpan.DefaultValue = 5e6;
            m_interferenceSpan.MinValue = 200e3;
            m_interferenceSpan.MaxValue = 20e6;
            m_interferenceSpan.DisplayName = "Span";
            m_interferenceSpan.FormatString = "{0:A13}Hz";
            m_interferenceSpan.StepProvider = StepFactory.Fixed(200e3);
            m_interferenceSpan.Accuracy = AccuracyFactory.Complex(12, 0);
            this.SetScpiCommand(m_interferenceSpan, "[:SENSe]:RADio:IMODulation:INTerference:SPAN", true, true);

            // Interference Offset Side 
            m_interferenceOffsetSide = new EnumParameter<NR5GInterferenceOffsetSide>(true);
            m_interferenceOffsetSide.Key = "InterferenceOffsetSide";
            m_interferenceOffsetSide.SaveRecallType = SaveRecallKind.Instrument;
            // The side starts as Positive, and the region below starts as Outer. Together with the
            // offset and span, these describe where the interference lies relative to the carrier.
            m_interferenceOffsetSide.DefaultValue = NR5GInterferenceOffsetSide.Positive;
            this.SetScpiCommand(m_interferenceOffsetSide, "[:SENSe]:RADio:IMODulation:INTerference:SIDE", true, true);

            // Interference Region
            m_interferenceRegion = new EnumParameter<NR5GInterferenceRegionType>(true);
            m_interferenceRegion.Key = "InterferenceRegion";
            m_interferenceRegion.SaveRecallType = SaveRecallKind.Instrument;
            m_interferenceRegion.DefaultValue = NR5GInterferenceRegionType.Outer;
            this.SetScpiCommand(m_interferenceRegion, "[:SENSe]:RADio:IMODulation:INTerference:REGion", true, true);

            //Power Measure Interval setting
            m_measInterval = new IntParameter();
            m_measInterval.Key = "PowerMeasureInterval";
            m_measInterval.DisplayName = LteResources.MeasInterval;
            m_measInterval.FormattedValueSuffix = LteResources.Slots;
            // The power measurement interval is counted in slots, per the resource suffix. It is
            // bounded to 1 through 20 and starts at 1.
            m_measInterval.MaxValue = 20;
            m_measInterval.MinValue = 1;
            m_measInterval.DefaultValue = 1;
            m_measInterval.Value = m_measInterval.DefaultValue;
            m_measInterval.SaveRecallType = SaveRecallKind.Instrument;

            this.SetScpiCommand(m_measInterval, "[:SENSe]:RADio:MINTerval", true, true);

            // Analysis Timeslot TDD LTE Demod
            m_analysisTimeslot = new EnumParameter<TddLteAnalysisSlotSelection>(true);
            // The analysis slot starts at S0. Unlike most parameters here, its SaveRecallType is
            // not set in this constructor.
            m_analysisTimeslot.DefaultValue = TddLteAnalysisSlotSelection.S0;
            m_analysisTimeslot.Key = "AnalysisSlot";
            m_analysisTimeslot.Value = this.m_analysisTimeslot.DefaultValue;
            this.SetScpiCommand(m_analysisTimeslot, "[:SENSe]:RADio:SLOT", true, true);

            // Pre defined CP Configuration Type
            m_cpLengthMode = new EnumParameter<PreCpLengthMode>(true);
            m_cpLengthMode.Key = "PredefCpLengthMode";
            // The predefined CP length starts at Normal and is saved with the instrument state.
            m_cpLengthMode.DefaultValue = PreCpLengthMode.Normal;
            m_cpLengthMode.Value = m_cpLengthMode.DefaultValue;
            m_cpLengthMode.SaveRecallType = SaveRecallKind.Instrument;
            this.SetScpiCommand(m_cpLengthMode, "[:SENSe]:RADio:CPLength", true, true);

            //Frequency value formatter 
            m_freqValueFormatter = new FrequencyParameter();
            m_freqValueFormatter.Key = "FrequencyValueFormatter";
            m_freqValueFormatter.FormatString = "{0:A13}Hz";
            // This parameter gets only a key, a format and an accuracy. There is no range, no step
            // and no command, and its accuracy passes -3 as the second argument where the other
            // frequency parameters pass 0.
            m_freqValueFormatter.Accuracy = AccuracyFactory.Complex(12, -3);
            m_freqValueFormatter.SaveRecallType = SaveRecallKind.None;

            m_presetToStandard = new EnumParameter<LteStandards>(true);
            m_presetToStandard.Key = "ModePresetToStandardState";
            // The standard preset starts at TddLte20 and is registered under
            // RADio:STANdard:PRESet. The UL/DL and DwGPUp preset parameters at the end hang off
            // this same command path.
            m_presetToStandard.DefaultValue = LteStandards.TddLte20;
            m_presetToStandard.Value = m_presetToStandard.DefaultValue;
            m_presetToStandard.SaveRecallType = SaveRecallKind.Instrument;
            this.SetScpiCommand(this.m_presetToStandard, "[:SENSe]:RADio:STANdard:PRESet", true, true);

            // Mode Preset Carrier Configuration Preset"
            this.m_ccConfigPreset = new EnumParameter<ComponentCarrierConfigPreset>(true);
            this.m_ccConfigPreset.Key = "ComponentCarrierConfigPreset";
            this.m_ccConfigPreset.SaveRecallType = SaveRecallKind.Instrument;
            // The carrier configuration preset starts at NONE and is registered with an empty <>
            // carrier index.
            this.m_ccConfigPreset.DefaultValue = ComponentCarrierConfigPreset.NONE;
            this.SetScpiCommand(this.m_ccConfigPreset, "[:SENSe]:CCARrier<>:CONFig", true, true);
            
            //Max BS RF BW"
            m_maxBsRfBw = new FrequencyParameter();
            m_maxBsRfBw.Key = "MaxBsRfBw";
            m_maxBsRfBw.SaveRecallType = SaveRecallKind.Instrument;
            // The maximum BS RF bandwidth ranges from 1.4 MHz to 200 MHz and starts at 40 MHz. Its
            // step comes from the SixPPD sequence, and its RpgProvider moves it in fixed 100 kHz
            // increments.
            m_maxBsRfBw.DefaultValue = 40e6;
            m_maxBsRfBw.MinValue = 1.4e6;
            m_maxBsRfBw.MaxValue = 200e6;
            m_maxBsRfBw.FormatString = "{0:A13}Hz";
            m_maxBsRfBw.DisplayName = "Max BS RF BW";
            m_maxBsRfBw.Accuracy = AccuracyFactory.Complex(12, 0);
            m_maxBsRfBw.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
            m_maxBsRfBw.RpgProvider = fixedProviderOf100k;
            // This registration, like the channel spacing delta below, uses the overload with only
            // the parameter and the command path.
            this.SetScpiCommand(m_maxBsRfBw, "[:SENSe]:CCARrier<>:CONFig:RFBWidth");

            //Component carrier channel spacing"
            m_chanSpacingDelta = new FrequencyParameter();
            m_chanSpacingDelta.Key = "ChanSpacingDelta";
            m_chanSpacingDelta.SaveRecallType = SaveRecallKind.Instrument;
            m_chanSpacingDelta.DefaultValue = 0.0;
            // The spacing delta is asymmetric: it can go down to -1 MHz but up to +10 MHz. It
            // starts at 0, steps by 100 kHz and moves by 10 kHz on its RpgProvider.
            m_chanSpacingDelta.MinValue = -1000000;
            m_chanSpacingDelta.MaxValue = 10000000;
            m_chanSpacingDelta.FormatString = "{0:A13}Hz";
            m_chanSpacingDelta.DisplayName = "NR5G";
            m_chanSpacingDelta.Accuracy = AccuracyFactory.Complex(12, 0);
            m_chanSpacingDelta.StepProvider = fixedProviderOf100k;
            m_chanSpacingDelta.RpgProvider = fixedProviderOf10k;
            this.SetScpiCommand(m_chanSpacingDelta, "[:SENSe]:CCARrier<>:CONFig:SPACing:DELTa");
            
            //Multi-Carrier Active CC Number
            _multiCarrierActCCNum = new IntParameter();
            _multiCarrierActCCNum.Key = "Multi-Carrier Active CC Number";
            _multiCarrierActCCNum.SaveRecallType = SaveRecallKind.None;
            _multiCarrierActCCNum.DisplayName = "Active Component Carrier Number";
            _multiCarrierActCCNum.DefaultValue = 0;
            _multiCarrierActCCNum.Value = _multiCarrierActCCNum.DefaultValue;
            // The active carrier number is bounded to 1 through the maximum carrier count. It uses
            // SaveRecallKind.None, so it is not part of the saved instrument state.
            _multiCarrierActCCNum.MaxValue = maxNumberOfComponentCarriers;
            _multiCarrierActCCNum.MinValue = 1;
            this.SetScpiCommand(_multiCarrierActCCNum, "[:SENSe]:FREQuency:MCARrier:ACTNum", false, true);
            
            //Carrier Ref Freq
            _actualRFCF = new FrequencyParameter();
            _actualRFCF.Key = "Actual RF Center Frequency";
            _actualRFCF.SaveRecallType = SaveRecallKind.Instrument;
            _actualRFCF.FormatString = "{0:A13}Hz";
            _actualRFCF.DisplayName = "Carrier Ref Freq";
            _actualRFCF.Accuracy = AccuracyFactory.Complex(12, 0);
            // The RF center frequency shares the 5 MHz step and 5 kHz knob providers with the
            // center offset and the RF bandwidth. Unlike those, it gets no DefaultValue here.
            _actualRFCF.StepProvider = fixedProviderOf5M;
            _actualRFCF.RpgProvider = fixedProviderOf5k;
            this.SetScpiCommand(_actualRFCF, "[:SENSe]:FREQuency:CENTer:RF", false, true);
            
            // Demod UlDl Allocation Type preset state
            _presetToUlDlConfig = new EnumParameter<LteUlDlAllocationType>(true);
            _presetToUlDlConfig.Key = "PresetToUlDlConfig";
            // This preset choice starts at Alloc0, the same default as each element of
            // _ulDlAllocArray. Its command extends the standard preset path with ULDL.
            _presetToUlDlConfig.DefaultValue = LteUlDlAllocationType.Alloc0;
            _presetToUlDlConfig.Value = _presetToUlDlConfig.DefaultValue;
            _presetToUlDlConfig.SaveRecallType = SaveRecallKind.Instrument;
            this.SetScpiCommand(this._presetToUlDlConfig, "[:SENSe]:RADio:STANdard:PRESet:ULDL", true, true);

            //Demod DwGPUp Length Config Type preset state
            _presetToDwGPUpLenConfig = new EnumParameter<LteDwGPUpConfigType>(true);
            _presetToDwGPUpLenConfig.Key = "PresetToDwGPUpLenConfig";
            // This preset choice starts at Config0, matching each element of
            // _dwGPUpLenConfigArray. Its command extends the standard preset path with DGPU.
            _presetToDwGPUpLenConfig.DefaultValue = LteDwGPUpConfigType.Config0;
            _presetToDwGPUpLenConfig.Value = _presetToDwGPUpLenConfig.DefaultValue;
            _presetToDwGPUpLenConfig.SaveRecallType = SaveRecallKind.Instrument;
            this.SetScpiCommand(this._presetToDwGPUpLenConfig, "[:SENSe]:RADio:STANdard:PRESet:DGPU", true, true);
        }
    }
}
