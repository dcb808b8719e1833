/*
 * Builds the settings and pass/fail limits for a WLAN OFDM modulation-accuracy calculation, then
 * attaches each one to one or more SCPI command paths. The constructor fixes the order. It caches
 * the PlatformDatabase hashtable from the data dictionary, creates every parameter with its key,
 * range, default, step and display format, registers SENSe paths, and then registers CALCulate and
 * DIAGnostic paths. Many CALCulate registrations depend on license flags in that hashtable, so the
 * set of commands a unit answers varies with its licenses. The 802.11ax limit arrays are merged
 * into three list parameters during initialization, and commands address those lists.
 */
using BriroDor.Application;
using System.ComponentModel;
using System.Collections;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SAPhysics.Interfaces30;
using BriroDor.PlatformDatabase;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.Vsa.Interfaces;
using BriroDor.GpsaEngine;

using BriroDor.Common;
using BriroDor.Dsp;
using BriroDor.Measurements.WLANMeasUtil;
using Agilent.SAPhysics.Interfaces13;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// A class that supports Wlan 802.11 OFDM coderate, symbol rate lists.
    /// </summary>
    [DesignerCategory("")]
    public class CalcStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Subcarrier choice and subcarrier index. Both are registered only in the CALCulate tree,
        /// under SUBCarrier and SUBCarrier:COUNt. Initialize bounds the index to -26..26.
        /// </summary>
        private IEnumParameter m_SubCarrierSel;
        private IIntParameter m_SubCarrierNum;
        /// <summary>
        /// Auto flag and manual value for symbol timing adjust. Both are registered under SENSe and
        /// under CALCulate. The manual value has an extra SENSe path ending in TADJust, so three
        /// command paths reach one stored percentage.
        /// </summary>
        private IBooleanParameter m_symbolTimeAdjustAuto;
        private IDoubleParameter m_symbolTimeAdjust;
        /// <summary>
        /// Pilot tracking switches for amplitude, timing and phase, plus the tracking mode.
        /// Amplitude and timing can be reached from both command trees. Phase and mode appear only
        /// under CALCulate PILot:TRACk.
        /// </summary>
        private IBooleanParameter m_TrkAmplitude;
        private IBooleanParameter m_TrkTiming;
        private IBooleanParameter m_TrkPhase;
        private IEnumParameter m_TrkMode;
        private IEnumParameter m_EqTraining;
        private IBooleanParameter m_IQNormalize;
        private IEnumParameter m_MirrorFreq;
        private IBooleanParameter m_MirrorFreqState;
        /// <summary>
        /// Kept apart from m_TrkPhase. It has its own key, defaults to false where m_TrkPhase
        /// defaults to true, and has its own TRACk:PHASe paths in both trees, so the two flags can
        /// hold different values at the same time.
        /// </summary>
        private IBooleanParameter m_TrackPhase;
        private IBooleanParameter m_CarrIQEst;
        private IBooleanParameter m_EnableDecode;
        /// <summary>
        /// These two parameters use literal key strings instead of NameStrings members and get no
        /// DisplayName. Any lookup by key must use exactly these strings.
        /// </summary>
        private IEnumParameter m_acUserSel;
        private IBooleanParameter m_fofdmEqUseLLtf;
        /// <summary>
        /// HE LTF size, the upper 80 MHz flag and RU allocation auto detection get command paths
        /// only when the WLAN11axLicense flag is true.
        /// </summary>
        private IEnumParameter m_HELTFSize;
        private IBooleanParameter m_Upper80MHz;
        private IBooleanParameter m_RuAllocationAuto;

        /// <summary>
        /// Equalizer smoothing switch and length, plus symbol clock compensation. Their main
        /// CALCulate paths always register. A second set of paths is added when the 11n, 11ac or
        /// 11ax flag is true.
        /// </summary>
        private IBooleanParameter m_SmoothEqFilter;
        private IIntParameter m_SmoothEqFiltLen;
        private IBooleanParameter m_SymClkErrCompensate;
        /// <summary>
        /// I/Q impairment compensation switches, all on by default. They get command paths only
        /// when at least one of the five WLAN license flags tested near the end of
        /// SetupCalcScpiCommand is true.
        /// </summary>
        private IBooleanParameter m_IqGainImbalanceCompensation;
        private IBooleanParameter m_IqQuadratureCompensation;
        private IBooleanParameter m_IqTimeSkewCompensation;
        /// <summary>
        /// Segment selector, default SEGM1. Its SEGMent path is added only inside the nested
        /// 11ac/11ah/11af test.
        /// </summary>
        private IEnumParameter m_SegmentNum;

        /// <summary>
        /// RMS EVM limits in dB for the eight legacy data rates. Each is allowed from -1000 to 0
        /// dB, and the default becomes stricter as the rate rises.
        /// </summary>
        private IRelativeAmplitudeParameter m_Limit6MRmsEvm;
        private IRelativeAmplitudeParameter m_Limit9MRmsEvm;
        private IRelativeAmplitudeParameter m_Limit12MRmsEvm;
        private IRelativeAmplitudeParameter m_Limit18MRmsEvm;
        private IRelativeAmplitudeParameter m_Limit24MRmsEvm;
        private IRelativeAmplitudeParameter m_Limit36MRmsEvm;

        private IRelativeAmplitudeParameter m_Limit48MRmsEvm;
        private IRelativeAmplitudeParameter m_Limit54MRmsEvm;
        /// <summary>
        /// The frequency error and symbol clock error limits are plain doubles shown with a ppm
        /// suffix, not relative amplitudes.
        /// </summary>
        private IDoubleParameter m_LimitFreqError;
        private IDoubleParameter m_LimitClockError;
        private IRelativeAmplitudeParameter m_LimitIQOffset;

        /// <summary>
        /// RMS EVM limits keyed by modulation and coding rate; R1B2 matches the "1/2" in the
        /// display names. The higher-order entries get paths only when the matching license flags
        /// are set.
        /// </summary>
        private IRelativeAmplitudeParameter m_LimitBpskR1B2RepRmsEvm;
        private IRelativeAmplitudeParameter m_LimitBpskR1B2RmsEvm;
        private IRelativeAmplitudeParameter m_LimitBpskR3B4RmsEvm;
        private IRelativeAmplitudeParameter m_LimitQpskR1B2RmsEvm;
        private IRelativeAmplitudeParameter m_LimitQpskR3B4RmsEvm;
        private IRelativeAmplitudeParameter m_Limit16QamR1B2RmsEvm;
        private IRelativeAmplitudeParameter m_Limit16QamR3B4RmsEvm;
        private IRelativeAmplitudeParameter m_Limit64QamR2B3RmsEvm;
        private IRelativeAmplitudeParameter m_Limit64QamR3B4RmsEvm;
        private IRelativeAmplitudeParameter m_Limit64QamR5B6RmsEvm;
        private IRelativeAmplitudeParameter m_Limit256QamR3B4RmsEvm;
        private IRelativeAmplitudeParameter m_Limit256QamR5B6RmsEvm;
        
        /// <summary>
        /// The carrier suppression limit uses a positive dB range, unlike the negative EVM limits.
        /// The next two limits are percentages.
        /// </summary>
        private IRelativeAmplitudeParameter m_LimitRfCarrSuppress;
        private IDoubleParameter m_LimitRmsEvm;
        private IDoubleParameter m_Limit1000ChipsEvm;
        /// <summary>
        /// Storage for the 802.11ax limits: three arrays of 12 MCS entries and three arrays of 4
        /// DCM entries, one pair per limit mode. Each pair is merged into one of the three list
        /// parameters below, and only those lists get command paths.
        /// </summary>
        private IRelativeAmplitudeParameterArray m_LimitAxTriggerBasedMcs7RmsEvmArray;
        private IRelativeAmplitudeParameterArray m_LimitAxTriggerBasedRmsEvmArray;
        private IRelativeAmplitudeParameterArray m_LimitAxCommonRmsEvmArray;
        private IRelativeAmplitudeParameterArray m_LimitAxTriggerBasedMcs7DcmRmsEvmArray;
        private IRelativeAmplitudeParameterArray m_LimitAxTriggerBasedDcmRmsEvmArray;
        private IRelativeAmplitudeParameterArray m_LimitAxCommonDcmRmsEvmArray;
        private IEnumParameter m_modulationSelection;
        private IListParameter m_LimitAxTriggerBasedMcs7List;
        private IListParameter m_LimitAxTriggerBasedList;
        private IListParameter m_LimitAxCommonList;

        /// <summary>
        /// Extra 11ax settings: a power value in dBm, a trigger-based MCS index from 0 to 11 and a
        /// DCM flag. They are registered under AX paths when WLAN11axLicense is true.
        /// </summary>
        private IAmplitudeParameter m_MaxPowerOfMcs7;
        private IIntParameter m_AxTriggerBasedMcs;
        private IBooleanParameter m_AxTriggerBasedDcm;

        /// <summary>
        /// Hashtable taken from the data dictionary's PlatformDatabase entry in the constructor. It
        /// is null if that entry is missing or is not a Hashtable. In this class only the
        /// RFInputPowerRangingExists test reads it.
        /// </summary>
        private readonly Hashtable _platformDatabase;

        //remote command and parameters for level sweep
        private IIntParameter m_estimatePacketLength;
        /// <summary>
        /// Inputs for the level sweep. They get LEVel paths only when RFInputPowerRangingExists is
        /// true in the platform database.
        /// </summary>
        private IAmplitudeParameter m_estimateTriggerLevel;
        private IAmplitudeParameter m_peakLevelForAutoLevel;
        private IDoubleParameter m_estimatePacketTime;
        //MeasResult parameter for segmented packet
        private IDoubleParameter m_BurstLength;

        /// <summary>
        /// Constructor for OFDM Mod Accuracy Measurement calculation state.
        /// Builds parameters that will be used by the 802.11 OFDM modulation accuracy calculation.
        /// </summary>
        /// <param name="data">The IDataDictionary from state.</param>
        /// <param name="strMeasNode">The measurement node for this tyep of measurement.</param>
        public CalcStateFactory(IDataDictionary data, string strMeasNode)
            : base("CalcStateFactory")
        {
            // Assigned first because SetupCalcScpiCommand reads this field in its level sweep
            // test. The 'as' cast leaves the field null, instead of throwing, when the entry holds
            // some other type.
            _platformDatabase = data["PlatformDatabase"] as Hashtable;
            // Initialize must run before both Setup calls. Those calls pass the parameter fields
            // to SetScpiCommand, and every one of those fields is null until Initialize has run.
            Initialize();

            // SENSe paths are registered before CALCulate paths. Parameters such as
            // m_symbolTimeAdjust, m_TrkAmplitude and m_EqTraining end up with paths in both trees.
            SetupSenseScpiCommand(strMeasNode);
            // The data dictionary is passed on so the CALCulate setup can read the license flags
            // from the PlatformDatabase entry itself.
            SetupCalcScpiCommand(strMeasNode, data);
        }

        /// <summary>
        /// Creates every parameter using one recipe: construct it, set key and display name, set
        /// range and steps where needed, set the default, copy the default into Value so it starts
        /// there, and mark it for save/recall with the measurement. It finishes by filling the
        /// three 11ax list parameters from the limit arrays, so all six arrays must be complete
        /// before that point. No license data is read here, so every parameter exists whether or
        /// not it later gets a command path.
        /// </summary>
        private void Initialize()
        {
            m_SubCarrierSel = new EnumParameter<SubCarrier>(true);
            m_SubCarrierSel.DisplayName = "SubCarrier Select";
            m_SubCarrierSel.Key = NameStrings.SubCarrierSel;
            m_SubCarrierSel.DefaultValue = SubCarrier.ALL;
            m_SubCarrierSel.Value = m_SubCarrierSel.DefaultValue;
            m_SubCarrierSel.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_SubCarrierNum = new IntParameter();
            m_SubCarrierNum.Key = NameStrings.SubCarrierNum;
            m_SubCarrierNum.DisplayName = "Subcarrier Number";
            m_SubCarrierNum.FormatString = "{0:D}";
            // Index range is -26..26 with a default of 2. The {0:D} format shows it as a whole
            // number.
            m_SubCarrierNum.MinValue = -26;
            m_SubCarrierNum.MaxValue = 26;
            m_SubCarrierNum.DefaultValue = 2;
            // The knob and the step keys both move the index by exactly one; for example, one step
            // up from the default gives 3.
            m_SubCarrierNum.RpgProvider = new ConstantStepProvider(1.0);
            m_SubCarrierNum.StepProvider = new ConstantStepProvider(1.0);
            m_SubCarrierNum.Value = m_SubCarrierNum.DefaultValue;
            m_SubCarrierNum.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_symbolTimeAdjustAuto = new BooleanParameter();
            m_symbolTimeAdjustAuto.Key = NameStrings.SymbolTimeAdjustAuto;
            m_symbolTimeAdjustAuto.DisplayName = "Symbol Timing Adjust Auto";
            m_symbolTimeAdjustAuto.DefaultValue = false;
            m_symbolTimeAdjustAuto.Value = m_symbolTimeAdjustAuto.DefaultValue;
            m_symbolTimeAdjustAuto.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_symbolTimeAdjust = new DoubleParameter();
            m_symbolTimeAdjust.Key = NameStrings.SymbolTimeAdjust;
            m_symbolTimeAdjust.DisplayName = "Symbol Timing Adjust";
            // The range is -100..0 percent (the suffix is set below). The default of -3.125 sits
            // exactly four steps of 100/128 below zero: 4 × 0.78125 = 3.125.
            m_symbolTimeAdjust.MaxValue = 0.0;
            m_symbolTimeAdjust.MinValue = -100.0;
            m_symbolTimeAdjust.DefaultValue = -3.125;
            m_symbolTimeAdjust.FormatString = "{0:F5}";
            m_symbolTimeAdjust.Value = m_symbolTimeAdjust.DefaultValue;
            m_symbolTimeAdjust.Accuracy = AccuracyFactory.Fixed(5);
            // The step is 100/128 = 0.78125, so the full -100..0 range takes 128 steps. Five fixed
            // decimals (F5 and Fixed(5)) are enough to show each step exactly, for example
            // -0.78125 or -1.56250.
            m_symbolTimeAdjust.RpgProvider = new ConstantStepProvider(100.0 / 128.0);
            m_symbolTimeAdjust.StepProvider = new ConstantStepProvider(100.0 / 128.0);
            m_symbolTimeAdjust.FormattedValueSuffix = "%";

            m_symbolTimeAdjust.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_TrkAmplitude = new BooleanParameter();
            m_TrkAmplitude.Key = NameStrings.TrkAmplitude;
            m_TrkAmplitude.DisplayName = "Tracking Amplitude";
            m_TrkAmplitude.DefaultValue = false;
            m_TrkAmplitude.Value = m_TrkAmplitude.DefaultValue;
            m_TrkAmplitude.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_TrkPhase = new BooleanParameter();
            m_TrkPhase.Key = NameStrings.TrkPhase;
            m_TrkPhase.DisplayName = "Tracking Phase";
            // Phase is the only one of the three pilot tracking flags that defaults to true.
            m_TrkPhase.DefaultValue = true;
            m_TrkPhase.Value = m_TrkPhase.DefaultValue;
            m_TrkPhase.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_TrkTiming = new BooleanParameter();
            m_TrkTiming.Key = NameStrings.TrkTiming;
            m_TrkTiming.DisplayName = "Tracking Timing";
            m_TrkTiming.DefaultValue = false;
            m_TrkTiming.Value = m_TrkTiming.DefaultValue;
            m_TrkTiming.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_TrkMode = new EnumParameter<PilotTrackMode>(true);
            m_TrkMode.Key = NameStrings.TrkMode;
            m_TrkMode.DisplayName = "Tracking Mode";
            // Tracking mode defaults to PostEQ. Equalizer training, set up next, defaults to
            // CHAN_EST.
            m_TrkMode.DefaultValue = PilotTrackMode.PostEQ;
            m_TrkMode.Value = m_TrkMode.DefaultValue;
            m_TrkMode.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_EqTraining = new EnumParameter<EqTraininType>(true);
            m_EqTraining.Key = NameStrings.EqTraining;
            m_EqTraining.DisplayName = "Equalizer Training";
            m_EqTraining.DefaultValue = EqTraininType.CHAN_EST;
            m_EqTraining.Value = m_EqTraining.DefaultValue;
            m_EqTraining.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_SmoothEqFilter = new BooleanParameter();
            m_SmoothEqFilter.Key = NameStrings.SmoothEqFilterState;
            m_SmoothEqFilter.DisplayName = "Smooth EqFilter On/Off";
            m_SmoothEqFilter.DefaultValue = false;
            m_SmoothEqFilter.Value = m_SmoothEqFilter.DefaultValue;
            m_SmoothEqFilter.SaveRecallType = SaveRecallType.Measurement;

            m_SmoothEqFiltLen = new IntParameter();
            m_SmoothEqFiltLen.Key = NameStrings.SmoothEqFiltLen;
            m_SmoothEqFiltLen.DisplayName = "Equalizer";
            m_SmoothEqFiltLen.FormatString = "{0:D}";
            // Smoothing length may be 1..1000, default 5. Smoothing itself is off by default
            // through m_SmoothEqFilter. Unlike the subcarrier index, no step provider is set here.
            m_SmoothEqFiltLen.MinValue = 1;
            m_SmoothEqFiltLen.MaxValue = 1000;
            m_SmoothEqFiltLen.DefaultValue = 5;
            m_SmoothEqFiltLen.Value = m_SmoothEqFiltLen.DefaultValue;
            m_SmoothEqFiltLen.SaveRecallType = SaveRecallType.Measurement;

            m_SymClkErrCompensate = new BooleanParameter();
            m_SymClkErrCompensate.Key = NameStrings.SymClkErrCompState;
            m_SymClkErrCompensate.DisplayName = "Sym Clk Comp On/Off";
            m_SymClkErrCompensate.DefaultValue = false;
            m_SymClkErrCompensate.Value = m_SymClkErrCompensate.DefaultValue;
            m_SymClkErrCompensate.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_IQNormalize = new BooleanParameter();
            m_IQNormalize.Key = NameStrings.IQNormalize;
            m_IQNormalize.DisplayName = "I/Q Normalize On/Off";
            // I/Q normalization and the three I/Q compensation switches below all default to true.
            m_IQNormalize.DefaultValue = true;
            m_IQNormalize.Value = m_IQNormalize.DefaultValue;
            m_IQNormalize.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_IqGainImbalanceCompensation = new BooleanParameter();
            m_IqGainImbalanceCompensation.Key = NameStrings.IqGainImbalanceCompensation;
            m_IqGainImbalanceCompensation.DisplayName = "I/Q Gain Imbalance Compensation On/Off";
            m_IqGainImbalanceCompensation.DefaultValue = true;
            m_IqGainImbalanceCompensation.Value = m_IqGainImbalanceCompensation.DefaultValue;
            m_IqGainImbalanceCompensation.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_IqQuadratureCompensation = new BooleanParameter();
            m_IqQuadratureCompensation.Key = NameStrings.IqQuadratureCompensation;
            m_IqQuadratureCompensation.DisplayName = "I/Q Quadrature Compensation On/Off";
            m_IqQuadratureCompensation.DefaultValue = true;
            m_IqQuadratureCompensation.Value = m_IqQuadratureCompensation.DefaultValue;
            m_IqQuadratureCompensation.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_IqTimeSkewCompensation = new BooleanParameter();
            m_IqTimeSkewCompensation.Key = NameStrings.IqTimeSkewCompensation;
            m_IqTimeSkewCompensation.DisplayName = "I/Q Time Skew Compensation On/Off";
            m_IqTimeSkewCompensation.DefaultValue = true;
            m_IqTimeSkewCompensation.Value = m_IqTimeSkewCompensation.DefaultValue;
            m_IqTimeSkewCompensation.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            // Two mirror spectrum settings share one display name. This enum, default NORMAL, is
            // reached through CALCulate SPECtrum. The boolean that follows, default false, is
            // reached through SENSe MIRRorspec. Nothing in this class keeps the two in step.
            m_MirrorFreq = new EnumParameter<SpectrumType>(true);
            m_MirrorFreq.DisplayName = "Mirror Spectrum";
            m_MirrorFreq.Key = NameStrings.MirrorFreq;
            m_MirrorFreq.DefaultValue = SpectrumType.NORMAL;
            m_MirrorFreq.Value = m_MirrorFreq.DefaultValue;
            m_MirrorFreq.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_MirrorFreqState = new BooleanParameter();
            m_MirrorFreqState.DisplayName = "Mirror Spectrum";
            m_MirrorFreqState.Key = NameStrings.MirrorFreqState;
            m_MirrorFreqState.DefaultValue = false;
            m_MirrorFreqState.Value = m_MirrorFreqState.DefaultValue;
            m_MirrorFreqState.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_TrackPhase = new BooleanParameter();
            m_TrackPhase.Key = NameStrings.TrackPhase;
            m_TrackPhase.DisplayName = "Track Phase On/Off";
            m_TrackPhase.DefaultValue = false;
            m_TrackPhase.Value = m_TrackPhase.DefaultValue;
            m_TrackPhase.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            // Enable/Disable Decode such as PSDU Data or MAC Header
            // It is applied for 11a/11g/11j/11p/11n
            m_EnableDecode = new BooleanParameter();
            m_EnableDecode.Key = NameStrings.OfdmEnableDecode;
            m_EnableDecode.DisplayName = "Enable Decode";
            m_EnableDecode.DefaultValue = false;
            m_EnableDecode.Value = m_EnableDecode.DefaultValue;
            m_EnableDecode.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_acUserSel = new EnumParameter<AcUserSel>(true);
            // Uses a literal key, so renaming NameStrings members does not affect it. Defaults to
            // SIG and is reachable through USELect in both trees.
            m_acUserSel.Key = "ofdm11acUserSel";
            m_acUserSel.DefaultValue = AcUserSel.SIG;
            m_acUserSel.Value = m_acUserSel.DefaultValue;
            m_acUserSel.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_fofdmEqUseLLtf = new BooleanParameter();
            // Uses a literal key. Off by default, and its CALCulate EQUalizer:LLTF path is
            // registered without any license test.
            m_fofdmEqUseLLtf.Key = "fofdmEqUseLLtf";
            m_fofdmEqUseLLtf.DefaultValue = false;
            m_fofdmEqUseLLtf.Value = m_fofdmEqUseLLtf.DefaultValue;
            m_fofdmEqUseLLtf.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_SegmentNum = new EnumParameter<SegmentType>(true);
            m_SegmentNum.Key = NameStrings.SegmentNumber;
            m_SegmentNum.DisplayName = "Segment Number";
            m_SegmentNum.DefaultValue = SegmentType.SEGM1;
            m_SegmentNum.Value = m_SegmentNum.DefaultValue;
            m_SegmentNum.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            // Carr I/Q Estimation
            m_CarrIQEst = new BooleanParameter();
            // Off by default. Its IQEStimation path is added only when the 11n, 11ah or 11af flag
            // is true.
            m_CarrIQEst.Key = NameStrings.CarrIQEstimation;
            m_CarrIQEst.DisplayName = "Carr I/Q Estimation";
            m_CarrIQEst.DefaultValue = false;
            m_CarrIQEst.Value = m_CarrIQEst.DefaultValue;
            m_CarrIQEst.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            // Built with the non-generic EnumParameter from typeof(WlanHeLtfSize) instead of
            // EnumParameter<T>; the default is X4.
            m_HELTFSize = new EnumParameter(typeof(WlanHeLtfSize), true);
            m_HELTFSize.Key = NameStrings.HELTFSize;
            m_HELTFSize.DisplayName = "HE LTF Size";
            m_HELTFSize.DefaultValue = WlanHeLtfSize.X4;
            m_HELTFSize.Value = m_HELTFSize.DefaultValue;
            m_HELTFSize.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_Upper80MHz = new BooleanParameter();
            m_Upper80MHz.Key = NameStrings.Upper80MHz;
            m_Upper80MHz.DisplayName = "Upper 80MHz";
            m_Upper80MHz.DefaultValue = false;
            m_Upper80MHz.Value = m_Upper80MHz.DefaultValue;
            m_Upper80MHz.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_RuAllocationAuto = new BooleanParameter();
            m_RuAllocationAuto.Key = NameStrings.RuAllocationAuto;
            m_RuAllocationAuto.DisplayName = "RU Allocation Detection";
            // RU allocation detection is on by default. Its path ends in RUALlocation:DETect:AUTO
            // inside the 11ax block.
            m_RuAllocationAuto.DefaultValue = true;
            m_RuAllocationAuto.Value = m_RuAllocationAuto.DefaultValue;
            m_RuAllocationAuto.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            // All legacy rate limits share this recipe: a relative amplitude in dB shown with the
            // {0:A4}dB format, range -1000..0, and two fixed decimals. The step keys move by 0.1,
            // and the knob moves by 0.01 per tick at one tick per revolution. Only the default,
            // key and display name differ between them.
            m_Limit6MRmsEvm = new RelativeAmplitudeParameter();
            m_Limit6MRmsEvm.DefaultValue = -5.0;
            m_Limit6MRmsEvm.Value = m_Limit6MRmsEvm.DefaultValue;
            m_Limit6MRmsEvm.DisabledErrorMessage = "";
            m_Limit6MRmsEvm.EntryQuantizer = null;
            m_Limit6MRmsEvm.FormatString = "{0:A4}dB";
            m_Limit6MRmsEvm.MinValue = -1000.0;
            m_Limit6MRmsEvm.MaxValue = 0.0;
            m_Limit6MRmsEvm.Key = NameStrings.Limit6MRmsEvm;
            m_Limit6MRmsEvm.RpgTicksPerRevolution = 1;
            m_Limit6MRmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_Limit6MRmsEvm.DisplayName = "6 Mbits/s RMS EVM";
            m_Limit6MRmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_Limit6MRmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_Limit6MRmsEvm.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_Limit9MRmsEvm = new RelativeAmplitudeParameter();
            m_Limit9MRmsEvm.DefaultValue = -8.0;
            m_Limit9MRmsEvm.Value = m_Limit9MRmsEvm.DefaultValue;
            m_Limit9MRmsEvm.DisabledErrorMessage = "";
            m_Limit9MRmsEvm.EntryQuantizer = null;
            m_Limit9MRmsEvm.FormatString = "{0:A4}dB";
            m_Limit9MRmsEvm.MinValue = -1000.0;
            m_Limit9MRmsEvm.MaxValue = 0.0;
            m_Limit9MRmsEvm.Key = NameStrings.Limit9MRmsEvm;
            m_Limit9MRmsEvm.RpgTicksPerRevolution = 1;
            m_Limit9MRmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_Limit9MRmsEvm.DisplayName = "9 Mbits/s RMS EVM";
            m_Limit9MRmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_Limit9MRmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_Limit9MRmsEvm.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_Limit12MRmsEvm = new RelativeAmplitudeParameter();
            m_Limit12MRmsEvm.DefaultValue = -10.0;
            m_Limit12MRmsEvm.Value = m_Limit12MRmsEvm.DefaultValue;
            m_Limit12MRmsEvm.DisabledErrorMessage = "";
            m_Limit12MRmsEvm.EntryQuantizer = null;
            m_Limit12MRmsEvm.FormatString = "{0:A4}dB";
            m_Limit12MRmsEvm.MinValue = -1000.0;
            m_Limit12MRmsEvm.MaxValue = 0.0;
            m_Limit12MRmsEvm.Key = NameStrings.Limit12MRmsEvm;
            m_Limit12MRmsEvm.RpgTicksPerRevolution = 1;
            m_Limit12MRmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_Limit12MRmsEvm.DisplayName = "12 Mbits/s RMS EVM";
            m_Limit12MRmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_Limit12MRmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_Limit12MRmsEvm.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_Limit18MRmsEvm = new RelativeAmplitudeParameter();
            m_Limit18MRmsEvm.DefaultValue = -13.0;
            m_Limit18MRmsEvm.Value = m_Limit18MRmsEvm.DefaultValue;
            m_Limit18MRmsEvm.DisabledErrorMessage = "";
            m_Limit18MRmsEvm.EntryQuantizer = null;
            m_Limit18MRmsEvm.FormatString = "{0:A4}dB";
            m_Limit18MRmsEvm.MinValue = -1000.0;
            m_Limit18MRmsEvm.MaxValue = 0.0;
            m_Limit18MRmsEvm.Key = NameStrings.Limit18MRmsEvm;
            m_Limit18MRmsEvm.RpgTicksPerRevolution = 1;
            m_Limit18MRmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_Limit18MRmsEvm.DisplayName = "18 Mbits/s RMS EVM";
            m_Limit18MRmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_Limit18MRmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_Limit18MRmsEvm.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_Limit24MRmsEvm = new RelativeAmplitudeParameter();
            m_Limit24MRmsEvm.DefaultValue = -16.0;
            m_Limit24MRmsEvm.Value = m_Limit24MRmsEvm.DefaultValue;
            m_Limit24MRmsEvm.DisabledErrorMessage = "";
            m_Limit24MRmsEvm.EntryQuantizer = null;
            m_Limit24MRmsEvm.FormatString = "{0:A4}dB";
            m_Limit24MRmsEvm.MinValue = -1000.0;
            m_Limit24MRmsEvm.MaxValue = 0.0;
            m_Limit24MRmsEvm.Key = NameStrings.Limit24MRmsEvm;
            m_Limit24MRmsEvm.RpgTicksPerRevolution = 1;
            m_Limit24MRmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_Limit24MRmsEvm.DisplayName = "24 Mbits/s RMS EVM";
            m_Limit24MRmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_Limit24MRmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_Limit24MRmsEvm.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_Limit36MRmsEvm = new RelativeAmplitudeParameter();
            m_Limit36MRmsEvm.DefaultValue = -19.0;
            m_Limit36MRmsEvm.Value = m_Limit36MRmsEvm.DefaultValue;
            m_Limit36MRmsEvm.DisabledErrorMessage = "";
            m_Limit36MRmsEvm.EntryQuantizer = null;
            m_Limit36MRmsEvm.FormatString = "{0:A4}dB";
            m_Limit36MRmsEvm.MinValue = -1000.0;
            m_Limit36MRmsEvm.MaxValue = 0.0;
            m_Limit36MRmsEvm.Key = NameStrings.Limit36MRmsEvm;
            m_Limit36MRmsEvm.RpgTicksPerRevolution = 1;
            m_Limit36MRmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_Limit36MRmsEvm.DisplayName = "36 Mbits/s RMS EVM";
            m_Limit36MRmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_Limit36MRmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_Limit36MRmsEvm.SaveRecallType = SaveRecallType.Measurement;

            m_Limit48MRmsEvm = new RelativeAmplitudeParameter();
            m_Limit48MRmsEvm.DefaultValue = -22.0;
            m_Limit48MRmsEvm.Value = m_Limit48MRmsEvm.DefaultValue;
            m_Limit48MRmsEvm.DisabledErrorMessage = "";
            m_Limit48MRmsEvm.EntryQuantizer = null;
            m_Limit48MRmsEvm.FormatString = "{0:A4}dB";
            m_Limit48MRmsEvm.MinValue = -1000.0;
            m_Limit48MRmsEvm.MaxValue = 0.0;
            m_Limit48MRmsEvm.Key = NameStrings.Limit48MRmsEvm;
            m_Limit48MRmsEvm.RpgTicksPerRevolution = 1;
            m_Limit48MRmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_Limit48MRmsEvm.DisplayName = "48 Mbits/s RMS EVM";
            m_Limit48MRmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_Limit48MRmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_Limit48MRmsEvm.SaveRecallType = SaveRecallType.Measurement;

            // Legacy rate defaults run -5, -8, -10, -13, -16, -19, -22 and -25 dB for 6 through 54
            // Mbit/s, each rate stricter than the one before. The coded-modulation limits further
            // down reuse the same numbers in the same order, from BPSK 1/2 to 64QAM 3/4.
            m_Limit54MRmsEvm = new RelativeAmplitudeParameter();
            m_Limit54MRmsEvm.DefaultValue = -25.0;
            m_Limit54MRmsEvm.Value = m_Limit54MRmsEvm.DefaultValue;
            m_Limit54MRmsEvm.DisabledErrorMessage = "";
            m_Limit54MRmsEvm.EntryQuantizer = null;
            m_Limit54MRmsEvm.FormatString = "{0:A4}dB";
            m_Limit54MRmsEvm.MinValue = -1000.0;
            m_Limit54MRmsEvm.MaxValue = 0.0;
            m_Limit54MRmsEvm.Key = NameStrings.Limit54MRmsEvm;
            m_Limit54MRmsEvm.RpgTicksPerRevolution = 1;
            m_Limit54MRmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_Limit54MRmsEvm.DisplayName = "54 Mbits/s RMS EVM";
            m_Limit54MRmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_Limit54MRmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_Limit54MRmsEvm.SaveRecallType = SaveRecallType.Measurement;

            m_LimitFreqError = new DoubleParameter();
            // Frequency error limit in ppm, range 0..500, default 20. The step keys move by 1.0
            // and the knob by 0.1, ten times the 0.1/0.01 pair used by the dB limits.
            m_LimitFreqError.DefaultValue = 20.0;
            m_LimitFreqError.Value = m_LimitFreqError.DefaultValue;
            m_LimitFreqError.DisabledErrorMessage = "";
            m_LimitFreqError.EntryQuantizer = null;
            m_LimitFreqError.FormatString = "{0:F2}";
            m_LimitFreqError.FormattedValue = "0.00";
            m_LimitFreqError.MinValue = 0.0;
            m_LimitFreqError.MaxValue = 500.0;
            m_LimitFreqError.Key = NameStrings.LimitFreqError;
            m_LimitFreqError.RpgTicksPerRevolution = 1;
            m_LimitFreqError.Accuracy = AccuracyFactory.Fixed(2);
            m_LimitFreqError.RpgProvider = new ConstantStepProvider(0.1);
            m_LimitFreqError.StepProvider = new ConstantStepProvider(1.0);
            m_LimitFreqError.DisplayName = "Freq Error";
            m_LimitFreqError.FormattedValueSuffix = "ppm";
            m_LimitFreqError.SaveRecallType = SaveRecallType.Measurement;

            m_LimitClockError = new DoubleParameter();
            m_LimitClockError.DefaultValue = 20.0;
            m_LimitClockError.Value = m_LimitClockError.DefaultValue;
            m_LimitClockError.DisabledErrorMessage = "";
            m_LimitClockError.EntryQuantizer = null;
            m_LimitClockError.FormatString = "{0:F2}";
            m_LimitClockError.FormattedValue = "0.00";
            m_LimitClockError.MinValue = 0.0;
            // Same recipe as the frequency error limit except the ceiling is 100 ppm instead of
            // 500. It has two CALCulate paths, CLKerror and CERRor.
            m_LimitClockError.MaxValue = 100.0;
            m_LimitClockError.Key = NameStrings.LimitClockError;
            m_LimitClockError.RpgTicksPerRevolution = 1;
            m_LimitClockError.Accuracy = AccuracyFactory.Fixed(2);
            m_LimitClockError.RpgProvider = new ConstantStepProvider(0.1);
            m_LimitClockError.StepProvider = new ConstantStepProvider(1.0);
            m_LimitClockError.DisplayName = "Symbol Clock Error";
            m_LimitClockError.FormattedValueSuffix = "ppm";
            m_LimitClockError.SaveRecallType = SaveRecallType.Measurement;

            m_LimitIQOffset = new RelativeAmplitudeParameter();
            m_LimitIQOffset.DefaultValue = -15.0;
            m_LimitIQOffset.Value = m_LimitIQOffset.DefaultValue;
            m_LimitIQOffset.DisabledErrorMessage = "";
            m_LimitIQOffset.EntryQuantizer = null;
            m_LimitIQOffset.FormatString = "{0:A4}dB";
            // The leakage limit allows only -100..0 dB, a tenth of the EVM limits' span, with a
            // default of -15. It is registered under both IQOFfset and CFLeakage.
            m_LimitIQOffset.MinValue = -100.0;
            m_LimitIQOffset.MaxValue = 0.0;
            m_LimitIQOffset.Key = NameStrings.LimitIQOffset;
            m_LimitIQOffset.RpgTicksPerRevolution = 1;
            m_LimitIQOffset.Accuracy = AccuracyFactory.Fixed(2);
            m_LimitIQOffset.DisplayName = "Center Freq Leakage";
            m_LimitIQOffset.RpgProvider = new ConstantStepProvider(0.01);
            m_LimitIQOffset.StepProvider = new ConstantStepProvider(0.1);
            m_LimitIQOffset.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            // The Rep2 limit starts at -5 dB like plain BPSK 1/2, but its REP2 path is added only
            // when WLAN11ahLicense is true.
            m_LimitBpskR1B2RepRmsEvm = new RelativeAmplitudeParameter();
            m_LimitBpskR1B2RepRmsEvm.DefaultValue = -5.0;
            m_LimitBpskR1B2RepRmsEvm.Value = m_LimitBpskR1B2RepRmsEvm.DefaultValue;
            m_LimitBpskR1B2RepRmsEvm.DisabledErrorMessage = "";
            m_LimitBpskR1B2RepRmsEvm.EntryQuantizer = null;
            m_LimitBpskR1B2RepRmsEvm.FormatString = "{0:A4}dB";
            m_LimitBpskR1B2RepRmsEvm.MinValue = -1000.0;
            m_LimitBpskR1B2RepRmsEvm.MaxValue = 0.0;
            m_LimitBpskR1B2RepRmsEvm.Key = NameStrings.LimitBpskR1B2RepRmsEvm;
            m_LimitBpskR1B2RepRmsEvm.RpgTicksPerRevolution = 1;
            m_LimitBpskR1B2RepRmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_LimitBpskR1B2RepRmsEvm.DisplayName = "BPSK-1/2 Rep2 RMS EVM";
            m_LimitBpskR1B2RepRmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_LimitBpskR1B2RepRmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_LimitBpskR1B2RepRmsEvm.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_LimitBpskR1B2RmsEvm = new RelativeAmplitudeParameter();
            m_LimitBpskR1B2RmsEvm.DefaultValue = -5.0;
            m_LimitBpskR1B2RmsEvm.Value = m_LimitBpskR1B2RmsEvm.DefaultValue;
            m_LimitBpskR1B2RmsEvm.DisabledErrorMessage = "";
            m_LimitBpskR1B2RmsEvm.EntryQuantizer = null;
            m_LimitBpskR1B2RmsEvm.FormatString = "{0:A4}dB";
            m_LimitBpskR1B2RmsEvm.MinValue = -1000.0;
            m_LimitBpskR1B2RmsEvm.MaxValue = 0.0;
            m_LimitBpskR1B2RmsEvm.Key = NameStrings.LimitBpskR1B2RmsEvm;
            m_LimitBpskR1B2RmsEvm.RpgTicksPerRevolution = 1;
            m_LimitBpskR1B2RmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_LimitBpskR1B2RmsEvm.DisplayName = "BPSK-1/2 RMS EVM";
            m_LimitBpskR1B2RmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_LimitBpskR1B2RmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_LimitBpskR1B2RmsEvm.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_LimitBpskR3B4RmsEvm = new RelativeAmplitudeParameter();
            m_LimitBpskR3B4RmsEvm.DefaultValue = -8.0;
            m_LimitBpskR3B4RmsEvm.Value = m_LimitBpskR3B4RmsEvm.DefaultValue;
            m_LimitBpskR3B4RmsEvm.DisabledErrorMessage = "";
            m_LimitBpskR3B4RmsEvm.EntryQuantizer = null;
            m_LimitBpskR3B4RmsEvm.FormatString = "{0:A4}dB";
            m_LimitBpskR3B4RmsEvm.MinValue = -1000.0;
            m_LimitBpskR3B4RmsEvm.MaxValue = 0.0;
            m_LimitBpskR3B4RmsEvm.Key = NameStrings.LimitBpskR3B4RmsEvm;
            m_LimitBpskR3B4RmsEvm.RpgTicksPerRevolution = 1;
            m_LimitBpskR3B4RmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_LimitBpskR3B4RmsEvm.DisplayName = "BPSK-3/4 RMS EVM";
            m_LimitBpskR3B4RmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_LimitBpskR3B4RmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_LimitBpskR3B4RmsEvm.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_LimitQpskR1B2RmsEvm = new RelativeAmplitudeParameter();
            m_LimitQpskR1B2RmsEvm.DefaultValue = -10.0;
            m_LimitQpskR1B2RmsEvm.Value = m_LimitQpskR1B2RmsEvm.DefaultValue;
            m_LimitQpskR1B2RmsEvm.DisabledErrorMessage = "";
            m_LimitQpskR1B2RmsEvm.EntryQuantizer = null;
            m_LimitQpskR1B2RmsEvm.FormatString = "{0:A4}dB";
            m_LimitQpskR1B2RmsEvm.MinValue = -1000.0;
            m_LimitQpskR1B2RmsEvm.MaxValue = 0.0;
            m_LimitQpskR1B2RmsEvm.Key = NameStrings.LimitQpskR1B2RmsEvm;
            m_LimitQpskR1B2RmsEvm.RpgTicksPerRevolution = 1;
            m_LimitQpskR1B2RmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_LimitQpskR1B2RmsEvm.DisplayName = "QPSK-1/2 RMS EVM";
            m_LimitQpskR1B2RmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_LimitQpskR1B2RmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_LimitQpskR1B2RmsEvm.SaveRecallType = SaveRecallType.Measurement;

            m_LimitQpskR3B4RmsEvm = new RelativeAmplitudeParameter();
            m_LimitQpskR3B4RmsEvm.DefaultValue = -13.0;
            m_LimitQpskR3B4RmsEvm.Value = m_LimitQpskR3B4RmsEvm.DefaultValue;
            m_LimitQpskR3B4RmsEvm.DisabledErrorMessage = "";
            m_LimitQpskR3B4RmsEvm.EntryQuantizer = null;
            m_LimitQpskR3B4RmsEvm.FormatString = "{0:A4}dB";
            m_LimitQpskR3B4RmsEvm.MinValue = -1000.0;
            m_LimitQpskR3B4RmsEvm.MaxValue = 0.0;
            m_LimitQpskR3B4RmsEvm.Key = NameStrings.LimitQpskR3B4RmsEvm;
            m_LimitQpskR3B4RmsEvm.RpgTicksPerRevolution = 1;
            m_LimitQpskR3B4RmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_LimitQpskR3B4RmsEvm.DisplayName = "QPSK-3/4 RMS EVM";
            m_LimitQpskR3B4RmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_LimitQpskR3B4RmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_LimitQpskR3B4RmsEvm.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_Limit16QamR1B2RmsEvm = new RelativeAmplitudeParameter();
            m_Limit16QamR1B2RmsEvm.DefaultValue = -16.0;
            m_Limit16QamR1B2RmsEvm.Value = m_Limit16QamR1B2RmsEvm.DefaultValue;
            m_Limit16QamR1B2RmsEvm.DisabledErrorMessage = "";
            m_Limit16QamR1B2RmsEvm.EntryQuantizer = null;
            m_Limit16QamR1B2RmsEvm.FormatString = "{0:A4}dB";
            m_Limit16QamR1B2RmsEvm.MinValue = -1000.0;
            m_Limit16QamR1B2RmsEvm.MaxValue = 0.0;
            m_Limit16QamR1B2RmsEvm.Key = NameStrings.Limit16QamR1B2RmsEvm;
            m_Limit16QamR1B2RmsEvm.RpgTicksPerRevolution = 1;
            m_Limit16QamR1B2RmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_Limit16QamR1B2RmsEvm.DisplayName = "16QAM-1/2 RMS EVM";
            m_Limit16QamR1B2RmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_Limit16QamR1B2RmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_Limit16QamR1B2RmsEvm.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_Limit16QamR3B4RmsEvm = new RelativeAmplitudeParameter();
            m_Limit16QamR3B4RmsEvm.DefaultValue = -19.0;
            m_Limit16QamR3B4RmsEvm.Value = m_Limit16QamR3B4RmsEvm.DefaultValue;
            m_Limit16QamR3B4RmsEvm.DisabledErrorMessage = "";
            m_Limit16QamR3B4RmsEvm.EntryQuantizer = null;
            m_Limit16QamR3B4RmsEvm.FormatString = "{0:A4}dB";
            m_Limit16QamR3B4RmsEvm.MinValue = -1000.0;
            m_Limit16QamR3B4RmsEvm.MaxValue = 0.0;
            m_Limit16QamR3B4RmsEvm.Key = NameStrings.Limit16QamR3B4RmsEvm;
            m_Limit16QamR3B4RmsEvm.RpgTicksPerRevolution = 1;
            m_Limit16QamR3B4RmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_Limit16QamR3B4RmsEvm.DisplayName = "16QAM-3/4 RMS EVM";
            m_Limit16QamR3B4RmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_Limit16QamR3B4RmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_Limit16QamR3B4RmsEvm.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_Limit64QamR2B3RmsEvm = new RelativeAmplitudeParameter();
            m_Limit64QamR2B3RmsEvm.DefaultValue = -22.0;
            m_Limit64QamR2B3RmsEvm.Value = m_Limit64QamR2B3RmsEvm.DefaultValue;
            m_Limit64QamR2B3RmsEvm.DisabledErrorMessage = "";
            m_Limit64QamR2B3RmsEvm.EntryQuantizer = null;
            m_Limit64QamR2B3RmsEvm.FormatString = "{0:A4}dB";
            m_Limit64QamR2B3RmsEvm.MinValue = -1000.0;
            m_Limit64QamR2B3RmsEvm.MaxValue = 0.0;
            m_Limit64QamR2B3RmsEvm.Key = NameStrings.Limit64QamR2B3RmsEvm;
            m_Limit64QamR2B3RmsEvm.RpgTicksPerRevolution = 1;
            m_Limit64QamR2B3RmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_Limit64QamR2B3RmsEvm.DisplayName = "64QAM-2/3 RMS EVM";
            m_Limit64QamR2B3RmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_Limit64QamR2B3RmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_Limit64QamR2B3RmsEvm.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_Limit64QamR3B4RmsEvm = new RelativeAmplitudeParameter();
            m_Limit64QamR3B4RmsEvm.DefaultValue = -25.0;
            m_Limit64QamR3B4RmsEvm.Value = m_Limit64QamR3B4RmsEvm.DefaultValue;
            m_Limit64QamR3B4RmsEvm.DisabledErrorMessage = "";
            m_Limit64QamR3B4RmsEvm.EntryQuantizer = null;
            m_Limit64QamR3B4RmsEvm.FormatString = "{0:A4}dB";
            m_Limit64QamR3B4RmsEvm.MinValue = -1000.0;
            m_Limit64QamR3B4RmsEvm.MaxValue = 0.0;
            m_Limit64QamR3B4RmsEvm.Key = NameStrings.Limit64QamR3B4RmsEvm;
            m_Limit64QamR3B4RmsEvm.RpgTicksPerRevolution = 1;
            m_Limit64QamR3B4RmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_Limit64QamR3B4RmsEvm.DisplayName = "64QAM-3/4 RMS EVM";
            m_Limit64QamR3B4RmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_Limit64QamR3B4RmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_Limit64QamR3B4RmsEvm.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_Limit64QamR5B6RmsEvm = new RelativeAmplitudeParameter();
            // 64QAM 5/6 and the two 256QAM limits continue the sequence past -25 dB to -27, -30
            // and -32. Their paths depend on the 11n/11ah/11af flags, and the 256QAM paths also on
            // the 11ac/11ah/11af flags.
            m_Limit64QamR5B6RmsEvm.DefaultValue = -27.0;
            m_Limit64QamR5B6RmsEvm.Value = m_Limit64QamR5B6RmsEvm.DefaultValue;
            m_Limit64QamR5B6RmsEvm.DisabledErrorMessage = "";
            m_Limit64QamR5B6RmsEvm.EntryQuantizer = null;
            m_Limit64QamR5B6RmsEvm.FormatString = "{0:A4}dB";
            m_Limit64QamR5B6RmsEvm.MinValue = -1000.0;
            m_Limit64QamR5B6RmsEvm.MaxValue = 0.0;
            m_Limit64QamR5B6RmsEvm.Key = NameStrings.Limit64QamR5B6RmsEvm;
            m_Limit64QamR5B6RmsEvm.RpgTicksPerRevolution = 1;
            m_Limit64QamR5B6RmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_Limit64QamR5B6RmsEvm.DisplayName = "64QAM-5/6 RMS EVM";
            m_Limit64QamR5B6RmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_Limit64QamR5B6RmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_Limit64QamR5B6RmsEvm.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_Limit256QamR3B4RmsEvm = new RelativeAmplitudeParameter();
            m_Limit256QamR3B4RmsEvm.DefaultValue = -30.0;
            m_Limit256QamR3B4RmsEvm.Value = m_Limit256QamR3B4RmsEvm.DefaultValue;
            m_Limit256QamR3B4RmsEvm.DisabledErrorMessage = "";
            m_Limit256QamR3B4RmsEvm.EntryQuantizer = null;
            m_Limit256QamR3B4RmsEvm.FormatString = "{0:A4}dB";
            m_Limit256QamR3B4RmsEvm.MinValue = -1000.0;
            m_Limit256QamR3B4RmsEvm.MaxValue = 0.0;
            m_Limit256QamR3B4RmsEvm.Key = NameStrings.Limit256QamR3B4RmsEvm;
            m_Limit256QamR3B4RmsEvm.RpgTicksPerRevolution = 1;
            m_Limit256QamR3B4RmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_Limit256QamR3B4RmsEvm.DisplayName = "256QAM-3/4 RMS EVM";
            m_Limit256QamR3B4RmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_Limit256QamR3B4RmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_Limit256QamR3B4RmsEvm.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_Limit256QamR5B6RmsEvm = new RelativeAmplitudeParameter();
            m_Limit256QamR5B6RmsEvm.DefaultValue = -32.0;
            m_Limit256QamR5B6RmsEvm.Value = m_Limit256QamR5B6RmsEvm.DefaultValue;
            m_Limit256QamR5B6RmsEvm.DisabledErrorMessage = "";
            m_Limit256QamR5B6RmsEvm.EntryQuantizer = null;
            m_Limit256QamR5B6RmsEvm.FormatString = "{0:A4}dB";
            m_Limit256QamR5B6RmsEvm.MinValue = -1000.0;
            m_Limit256QamR5B6RmsEvm.MaxValue = 0.0;
            m_Limit256QamR5B6RmsEvm.Key = NameStrings.Limit256QamR5B6RmsEvm;
            m_Limit256QamR5B6RmsEvm.RpgTicksPerRevolution = 1;
            m_Limit256QamR5B6RmsEvm.Accuracy = AccuracyFactory.Fixed(2);
            m_Limit256QamR5B6RmsEvm.DisplayName = "256QAM-5/6 RMS EVM";
            m_Limit256QamR5B6RmsEvm.RpgProvider = new ConstantStepProvider(0.01);
            m_Limit256QamR5B6RmsEvm.StepProvider = new ConstantStepProvider(0.1);
            m_Limit256QamR5B6RmsEvm.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_LimitRmsEvm = new DoubleParameter();
            // Percent limit, range 0..100, default 16, one decimal. The knob steps by 0.1 and the
            // keys by 1.0. It is registered at LIMit:RMS, the parent node of the per-rate M6..M54
            // and per-modulation dB paths.
            m_LimitRmsEvm.DefaultValue = 16.0;
            m_LimitRmsEvm.Value = m_LimitRmsEvm.DefaultValue;
            m_LimitRmsEvm.DisabledErrorMessage = "";
            m_LimitRmsEvm.EntryQuantizer = null;
            m_LimitRmsEvm.FormatString = "{0:F1}";
            m_LimitRmsEvm.FormattedValue = "1.5";
            m_LimitRmsEvm.MinValue = 0.0;
            m_LimitRmsEvm.MaxValue = 100.0;
            m_LimitRmsEvm.Key = NameStrings.LimitRmsEvm;
            m_LimitRmsEvm.RpgTicksPerRevolution = 1;
            m_LimitRmsEvm.Accuracy = AccuracyFactory.Fixed(1);
            m_LimitRmsEvm.DisplayName = "RMS EVM";
            m_LimitRmsEvm.RpgProvider = new ConstantStepProvider(0.1);
            m_LimitRmsEvm.StepProvider = new ConstantStepProvider(1.0);
            m_LimitRmsEvm.FormattedValueSuffix = "%";
            m_LimitRmsEvm.SaveRecallType = SaveRecallType.Measurement;
            // Limit for 1000 chips rms evm
            m_Limit1000ChipsEvm = new DoubleParameter();
            // Same percent recipe with a default of 35. Registered at LIMit:CHIP with no license
            // test.
            m_Limit1000ChipsEvm.DefaultValue = 35.0;
            m_Limit1000ChipsEvm.Value = m_Limit1000ChipsEvm.DefaultValue;
            m_Limit1000ChipsEvm.DisabledErrorMessage = "";
            m_Limit1000ChipsEvm.EntryQuantizer = null;
            m_Limit1000ChipsEvm.FormatString = "{0:F1}";
            m_Limit1000ChipsEvm.FormattedValue = "1.5";
            m_Limit1000ChipsEvm.MinValue = 0.0;
            m_Limit1000ChipsEvm.MaxValue = 100.0;
            m_Limit1000ChipsEvm.Key = NameStrings.LimitChipsEvm;
            m_Limit1000ChipsEvm.RpgTicksPerRevolution = 1;
            m_Limit1000ChipsEvm.Accuracy = AccuracyFactory.Fixed(1);
            m_Limit1000ChipsEvm.DisplayName = "1000 Chips EVM";
            m_Limit1000ChipsEvm.RpgProvider = new ConstantStepProvider(0.1);
            m_Limit1000ChipsEvm.StepProvider = new ConstantStepProvider(1.0);
            m_Limit1000ChipsEvm.FormattedValueSuffix = "%";
            m_Limit1000ChipsEvm.SaveRecallType = SaveRecallType.Measurement;

            m_LimitRfCarrSuppress = new RelativeAmplitudeParameter();
            // Carrier suppression is a positive dB value, range 0..100, default 15, while the EVM
            // limits are negative. Both CARRier and CSUPpression lead to this parameter.
            m_LimitRfCarrSuppress.DefaultValue = 15.0;
            m_LimitRfCarrSuppress.Value = m_LimitRfCarrSuppress.DefaultValue;
            m_LimitRfCarrSuppress.DisabledErrorMessage = "";
            m_LimitRfCarrSuppress.EntryQuantizer = null;
            m_LimitRfCarrSuppress.FormatString = "{0:A4}dB";
            m_LimitRfCarrSuppress.MinValue = 0.0;
            m_LimitRfCarrSuppress.MaxValue = 100.0;
            m_LimitRfCarrSuppress.Key = NameStrings.LimitRfCarrSuppress;
            m_LimitRfCarrSuppress.RpgTicksPerRevolution = 1;
            m_LimitRfCarrSuppress.Accuracy = AccuracyFactory.Fixed(2);
            m_LimitRfCarrSuppress.DisplayName = "RF Carrier Suppression";
            m_LimitRfCarrSuppress.RpgProvider = new ConstantStepProvider(0.01);
            m_LimitRfCarrSuppress.StepProvider = new ConstantStepProvider(0.1);
            m_LimitRfCarrSuppress.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            // Add Enumerator parameter
            m_modulationSelection = new EnumParameter(typeof(LimitModulation), true);
            m_modulationSelection.Key = NameStrings.ModulationSelection;
            m_modulationSelection.DisplayName = "Modulation Select";
            m_modulationSelection.DefaultValue = LimitModulation.BPSK_1_2;
            m_modulationSelection.Value = m_modulationSelection.DefaultValue;
            m_modulationSelection.SaveRecallType = SaveRecallType.Measurement;

            // Twelve entries, one per MCS. The same count is used for all three non-DCM arrays,
            // and the trigger-based MCS index further down is bounded to 0..11 to match.
            int arraySize = 12; // 12 MCS
            m_LimitAxTriggerBasedMcs7RmsEvmArray = new RelativeAmplitudeParameterArray();
            m_LimitAxTriggerBasedMcs7RmsEvmArray.Key = NameStrings.LimitAxTriggerBasedMcs7RmsEvmArray;
            m_LimitAxTriggerBasedMcs7RmsEvmArray.SaveRecallType = SaveRecallType.Measurement;
            m_LimitAxTriggerBasedMcs7RmsEvmArray.Size = arraySize;
            m_LimitAxTriggerBasedMcs7RmsEvmArray.MaximumValue = 0.0;
            // Size is set before the loops because they run up to Size and index every element.
            // The array-wide bounds are -1000..0 dB, like the scalar limits.
            m_LimitAxTriggerBasedMcs7RmsEvmArray.MinimumValue = -1000.0;

            // The first pass sets display traits shared by every element; the second pass sets
            // each element's label and default. Element i maps to (LimitModulation)i, so 12
            // elements use enum values 0..11. Reordering LimitModulation would relabel these
            // entries and change their defaults.
            for (int i = 0; i < m_LimitAxTriggerBasedMcs7RmsEvmArray.Size; i++)
            {
                // Common 
                m_LimitAxTriggerBasedMcs7RmsEvmArray[i].FormatString = "{0:A4}dB";
                // Array elements step by 0.01 on the keys and 0.1 on the knob, the reverse of the
                // assignment used on the scalar dB limits above.
                m_LimitAxTriggerBasedMcs7RmsEvmArray[i].StepProvider = new ConstantStepProvider(0.01);
                m_LimitAxTriggerBasedMcs7RmsEvmArray[i].RpgProvider = new ConstantStepProvider(0.1);
                m_LimitAxTriggerBasedMcs7RmsEvmArray[i].Accuracy = AccuracyFactory.Fixed(2);

            }
            for (int i = 0; i < m_LimitAxTriggerBasedMcs7RmsEvmArray.Size; i++)
            {
                // Individual   
                m_LimitAxTriggerBasedMcs7RmsEvmArray[i].DisplayName = Utilities.GetLimitModulation((LimitModulation)i);
                // The default comes from Utilities.GetLimitDefault with the TriggerBased_MCS7 mode
                // and the same enum value used for the label, so each element's label and default
                // refer to the same modulation entry.
                m_LimitAxTriggerBasedMcs7RmsEvmArray[i].DefaultValue = Utilities.GetLimitDefault(LimitMode.TriggerBased_MCS7, (LimitModulation)i);
                m_LimitAxTriggerBasedMcs7RmsEvmArray[i].Value = m_LimitAxTriggerBasedMcs7RmsEvmArray[i].DefaultValue;
            }

            m_LimitAxTriggerBasedRmsEvmArray = new RelativeAmplitudeParameterArray();
            m_LimitAxTriggerBasedRmsEvmArray.Key = NameStrings.LimitAxTriggerBasedRmsEvmArray;
            m_LimitAxTriggerBasedRmsEvmArray.SaveRecallType = SaveRecallType.Measurement;
            m_LimitAxTriggerBasedRmsEvmArray.Size = arraySize;
            m_LimitAxTriggerBasedRmsEvmArray.MaximumValue = 0.0;
            m_LimitAxTriggerBasedRmsEvmArray.MinimumValue = -1000.0;

            for (int i = 0; i < m_LimitAxTriggerBasedRmsEvmArray.Size; i++)
            {
                // Common 
                m_LimitAxTriggerBasedRmsEvmArray[i].FormatString = "{0:A4}dB";
                m_LimitAxTriggerBasedRmsEvmArray[i].StepProvider = new ConstantStepProvider(0.01);
                m_LimitAxTriggerBasedRmsEvmArray[i].RpgProvider = new ConstantStepProvider(0.1);
                m_LimitAxTriggerBasedRmsEvmArray[i].Accuracy = AccuracyFactory.Fixed(2);
            }
            for (int i = 0; i < m_LimitAxTriggerBasedRmsEvmArray.Size; i++)
            {
                // Individual   
                m_LimitAxTriggerBasedRmsEvmArray[i].DisplayName = Utilities.GetLimitModulation((LimitModulation)i);
                // Built the same way as the MCS7 array, but defaults are looked up with
                // LimitMode.TriggerBased.
                m_LimitAxTriggerBasedRmsEvmArray[i].DefaultValue = Utilities.GetLimitDefault(LimitMode.TriggerBased, (LimitModulation)i);
                m_LimitAxTriggerBasedRmsEvmArray[i].Value = m_LimitAxTriggerBasedRmsEvmArray[i].DefaultValue;
            }

            m_LimitAxCommonRmsEvmArray = new RelativeAmplitudeParameterArray();
            m_LimitAxCommonRmsEvmArray.Key = NameStrings.LimitAxCommonRmsEvmArray;
            m_LimitAxCommonRmsEvmArray.SaveRecallType = SaveRecallType.Measurement;
            m_LimitAxCommonRmsEvmArray.Size = arraySize;
            m_LimitAxCommonRmsEvmArray.MaximumValue = 0.0;
            m_LimitAxCommonRmsEvmArray.MinimumValue = -1000.0;

            for (int i = 0; i < m_LimitAxCommonRmsEvmArray.Size; i++)
            {
                // Common 
                m_LimitAxCommonRmsEvmArray[i].FormatString = "{0:A4}dB";
                m_LimitAxCommonRmsEvmArray[i].StepProvider = new ConstantStepProvider(0.01);
                m_LimitAxCommonRmsEvmArray[i].RpgProvider = new ConstantStepProvider(0.1);
                m_LimitAxCommonRmsEvmArray[i].Accuracy = AccuracyFactory.Fixed(2);
            }
            for (int i = 0; i < m_LimitAxCommonRmsEvmArray.Size; i++)
            {
                // Individual   
                m_LimitAxCommonRmsEvmArray[i].DisplayName = Utilities.GetLimitModulation((LimitModulation)i);
                // Defaults for the common array are looked up with LimitMode.SU_ExtendedSU_MU.
                m_LimitAxCommonRmsEvmArray[i].DefaultValue = Utilities.GetLimitDefault(LimitMode.SU_ExtendedSU_MU, (LimitModulation)i);
                m_LimitAxCommonRmsEvmArray[i].Value = m_LimitAxCommonRmsEvmArray[i].DefaultValue;
            }

            // The variable is reused. The three DCM arrays that follow have 4 entries each, so
            // each merged list gets 12 + 4 = 16 values.
            arraySize = 4;  // 4 DCM
            m_LimitAxTriggerBasedMcs7DcmRmsEvmArray = new RelativeAmplitudeParameterArray();
            m_LimitAxTriggerBasedMcs7DcmRmsEvmArray.Key = NameStrings.LimitAxTriggerBasedMcs7DcmRmsEvmArray;
            m_LimitAxTriggerBasedMcs7DcmRmsEvmArray.SaveRecallType = SaveRecallType.Measurement;
            m_LimitAxTriggerBasedMcs7DcmRmsEvmArray.Size = arraySize;
            m_LimitAxTriggerBasedMcs7DcmRmsEvmArray.MaximumValue = 0.0;
            m_LimitAxTriggerBasedMcs7DcmRmsEvmArray.MinimumValue = -1000.0;

            for (int i = 0; i < m_LimitAxTriggerBasedMcs7DcmRmsEvmArray.Size; i++)
            {
                // Common 
                m_LimitAxTriggerBasedMcs7DcmRmsEvmArray[i].FormatString = "{0:A4}dB";
                m_LimitAxTriggerBasedMcs7DcmRmsEvmArray[i].StepProvider = new ConstantStepProvider(0.01);
                m_LimitAxTriggerBasedMcs7DcmRmsEvmArray[i].RpgProvider = new ConstantStepProvider(0.1);
                m_LimitAxTriggerBasedMcs7DcmRmsEvmArray[i].Accuracy = AccuracyFactory.Fixed(2);
            }
            for (int i = 0; i < m_LimitAxTriggerBasedMcs7DcmRmsEvmArray.Size; i++)
            {
                // Individual   
                m_LimitAxTriggerBasedMcs7DcmRmsEvmArray[i].DisplayName = Utilities.GetLimitModulation((LimitModulation)(i + 12));  // offset by 12 (12 MCS7 + I_MCS0/1/2/3/4/5/6/7 + MCS 8/9/10/11)
                // With the offset, i = 0 looks up (LimitModulation)12 and i = 3 looks up 15. The
                // four DCM defaults therefore come from enum values 12..15 and never collide with
                // the 0..11 used by the MCS array of the same mode.
                m_LimitAxTriggerBasedMcs7DcmRmsEvmArray[i].DefaultValue = Utilities.GetLimitDefault(LimitMode.TriggerBased_MCS7, (LimitModulation)(i + 12));
                m_LimitAxTriggerBasedMcs7DcmRmsEvmArray[i].Value = m_LimitAxTriggerBasedMcs7DcmRmsEvmArray[i].DefaultValue;
            }

            m_LimitAxTriggerBasedDcmRmsEvmArray = new RelativeAmplitudeParameterArray();
            m_LimitAxTriggerBasedDcmRmsEvmArray.Key = NameStrings.LimitAxTriggerBasedDcmRmsEvmArray;
            m_LimitAxTriggerBasedDcmRmsEvmArray.SaveRecallType = SaveRecallType.Measurement;
            m_LimitAxTriggerBasedDcmRmsEvmArray.Size = arraySize;
            m_LimitAxTriggerBasedDcmRmsEvmArray.MaximumValue = 0.0;
            m_LimitAxTriggerBasedDcmRmsEvmArray.MinimumValue = -1000.0;

            for (int i = 0; i < m_LimitAxTriggerBasedDcmRmsEvmArray.Size; i++)
            {
                // Common 
                m_LimitAxTriggerBasedDcmRmsEvmArray[i].FormatString = "{0:A4}dB";
                m_LimitAxTriggerBasedDcmRmsEvmArray[i].StepProvider = new ConstantStepProvider(0.01);
                m_LimitAxTriggerBasedDcmRmsEvmArray[i].RpgProvider = new ConstantStepProvider(0.1);
                m_LimitAxTriggerBasedDcmRmsEvmArray[i].Accuracy = AccuracyFactory.Fixed(2);
            }
            for (int i = 0; i < m_LimitAxTriggerBasedDcmRmsEvmArray.Size; i++)
            {
                // Individual   
                m_LimitAxTriggerBasedDcmRmsEvmArray[i].DisplayName = Utilities.GetLimitModulation((LimitModulation)(i + 12));  // offset by 12 (12 MCS7 + I_MCS0/1/2/3/4/5/6/7 + MCS 8/9/10/11)
                // Trigger-based DCM defaults use the same 12..15 offset with
                // LimitMode.TriggerBased.
                m_LimitAxTriggerBasedDcmRmsEvmArray[i].DefaultValue = Utilities.GetLimitDefault(LimitMode.TriggerBased, (LimitModulation)(i + 12));
                m_LimitAxTriggerBasedDcmRmsEvmArray[i].Value = m_LimitAxTriggerBasedDcmRmsEvmArray[i].DefaultValue;
            }

            m_LimitAxCommonDcmRmsEvmArray = new RelativeAmplitudeParameterArray();
            m_LimitAxCommonDcmRmsEvmArray.Key = NameStrings.LimitAxCommonDcmRmsEvmArray;
            m_LimitAxCommonDcmRmsEvmArray.SaveRecallType = SaveRecallType.Measurement;
            m_LimitAxCommonDcmRmsEvmArray.Size = arraySize;
            m_LimitAxCommonDcmRmsEvmArray.MaximumValue = 0.0;
            m_LimitAxCommonDcmRmsEvmArray.MinimumValue = -1000.0;

            for (int i = 0; i < m_LimitAxCommonDcmRmsEvmArray.Size; i++)
            {
                // Common 
                m_LimitAxCommonDcmRmsEvmArray[i].FormatString = "{0:A4}dB";
                m_LimitAxCommonDcmRmsEvmArray[i].StepProvider = new ConstantStepProvider(0.01);
                m_LimitAxCommonDcmRmsEvmArray[i].RpgProvider = new ConstantStepProvider(0.1);
                m_LimitAxCommonDcmRmsEvmArray[i].Accuracy = AccuracyFactory.Fixed(2);
            }
            for (int i = 0; i < m_LimitAxCommonDcmRmsEvmArray.Size; i++)
            {
                // Individual   
                m_LimitAxCommonDcmRmsEvmArray[i].DisplayName = Utilities.GetLimitModulation((LimitModulation)(i + 12));  // offset by 12 (12 MCS7 + I_MCS0/1/2/3/4/5/6/7 + MCS 8/9/10/11)
                // Common DCM defaults use offset 12 with LimitMode.SU_ExtendedSU_MU, completing
                // the third array pair.
                m_LimitAxCommonDcmRmsEvmArray[i].DefaultValue = Utilities.GetLimitDefault(LimitMode.SU_ExtendedSU_MU, (LimitModulation)(i + 12));
                m_LimitAxCommonDcmRmsEvmArray[i].Value = m_LimitAxCommonDcmRmsEvmArray[i].DefaultValue;
            }

            // Power value shown in dBm, range -200..100, default -10. The keys step by 0.01 and
            // the knob by 0.1.
            m_MaxPowerOfMcs7 = new AmplitudeParameter();
            m_MaxPowerOfMcs7.Key = NameStrings.MaxPowerofMcs7;
            m_MaxPowerOfMcs7.DisplayName = "Max Power of MCS7";
            m_MaxPowerOfMcs7.DefaultValue = -10.0;
            m_MaxPowerOfMcs7.Value = m_MaxPowerOfMcs7.DefaultValue;
            m_MaxPowerOfMcs7.MaxValue = 100.0;
            m_MaxPowerOfMcs7.MinValue = -200.0;
            m_MaxPowerOfMcs7.StepProvider = new ConstantStepProvider(0.01);
            m_MaxPowerOfMcs7.RpgProvider = new ConstantStepProvider(0.1);
            m_MaxPowerOfMcs7.FormatString = "{0:A4}dBm";
            m_MaxPowerOfMcs7.Accuracy = AccuracyFactory.Fixed(2);
            m_MaxPowerOfMcs7.SaveRecallType = SaveRecallType.Measurement;

            m_AxTriggerBasedMcs = new IntParameter();
            m_AxTriggerBasedMcs.Key = NameStrings.AxTriggerBasedMcs;
            m_AxTriggerBasedMcs.DisplayName = "TB MCS";
            // The range 0..11 covers exactly the 12 MCS entries in each non-DCM limit array. The
            // default is 1.
            m_AxTriggerBasedMcs.MinValue = 0;
            m_AxTriggerBasedMcs.MaxValue = 11;
            m_AxTriggerBasedMcs.DefaultValue = 1;
            m_AxTriggerBasedMcs.Value = m_AxTriggerBasedMcs.DefaultValue;
            m_AxTriggerBasedMcs.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            m_AxTriggerBasedDcm = new BooleanParameter();
            m_AxTriggerBasedDcm.Key = NameStrings.AxTriggerBasedDcm;
            m_AxTriggerBasedDcm.DisplayName = "TB DCM";
            m_AxTriggerBasedDcm.DefaultValue = false;
            m_AxTriggerBasedDcm.Value = m_AxTriggerBasedDcm.DefaultValue;
            m_AxTriggerBasedDcm.SaveRecallType = Keysight.SA.Data.SaveRecallType.Measurement;

            // Three list parameters expose the 11ax limits to commands. Each has MaxLength 16,
            // which equals the 12 MCS values plus 4 DCM values that
            // SetAxListParameterFromArrayParameter writes.
            m_LimitAxTriggerBasedMcs7List = new ListParameter();
            m_LimitAxTriggerBasedMcs7List.CustomerVisible = true;
            m_LimitAxTriggerBasedMcs7List.DisabledErrorMessage = "";
            m_LimitAxTriggerBasedMcs7List.DisplayName = "";
            m_LimitAxTriggerBasedMcs7List.FormatProvider = null;
            m_LimitAxTriggerBasedMcs7List.FormattedValue = "ListValue";
            m_LimitAxTriggerBasedMcs7List.Key = NameStrings.LimitAxTriggerBasedMcs7List;
            m_LimitAxTriggerBasedMcs7List.MaxLength = 16;
            m_LimitAxTriggerBasedMcs7List.MaxLengthErrorMessage = "";
            // ElementType is set to element 0 of the matching MCS array. The list's own
            // FormatString is then set to the same {0:A4}dB pattern.
            m_LimitAxTriggerBasedMcs7List.ElementType = m_LimitAxTriggerBasedMcs7RmsEvmArray[0];
            // The list is not saved or recalled (None), while the arrays it is built from are
            // saved with the measurement.
            m_LimitAxTriggerBasedMcs7List.SaveRecallType = SaveRecallType.None;
            m_LimitAxTriggerBasedMcs7List.FormatString = "{0:A4}dB";
            m_LimitAxTriggerBasedMcs7List.FormattedValue = "0.0dB";

            m_LimitAxTriggerBasedList = new ListParameter();
            m_LimitAxTriggerBasedList.CustomerVisible = true;
            m_LimitAxTriggerBasedList.DisabledErrorMessage = "";
            m_LimitAxTriggerBasedList.DisplayName = "";
            m_LimitAxTriggerBasedList.FormatProvider = null;
            m_LimitAxTriggerBasedList.FormattedValue = "ListValue";
            m_LimitAxTriggerBasedList.Key = NameStrings.LimitAxTriggerBasedList;
            m_LimitAxTriggerBasedList.MaxLength = 16;
            m_LimitAxTriggerBasedList.MaxLengthErrorMessage = "";
            m_LimitAxTriggerBasedList.ElementType = m_LimitAxTriggerBasedRmsEvmArray[0];
            m_LimitAxTriggerBasedList.SaveRecallType = SaveRecallType.None;
            m_LimitAxTriggerBasedList.FormatString = "{0:A4}dB";
            m_LimitAxTriggerBasedList.FormattedValue = "0.0dB";

            m_LimitAxCommonList = new ListParameter();
            m_LimitAxCommonList.CustomerVisible = true;
            m_LimitAxCommonList.DisabledErrorMessage = "";
            m_LimitAxCommonList.DisplayName = "";
            m_LimitAxCommonList.FormatProvider = null;
            m_LimitAxCommonList.FormattedValue = "ListValue";
            m_LimitAxCommonList.Key = NameStrings.LimitAxCommonList;
            m_LimitAxCommonList.MaxLength = 16;
            m_LimitAxCommonList.MaxLengthErrorMessage = "";
            m_LimitAxCommonList.ElementType = m_LimitAxCommonRmsEvmArray[0];
            m_LimitAxCommonList.SaveRecallType = SaveRecallType.None;
            m_LimitAxCommonList.FormatString = "{0:A4}dB";
            m_LimitAxCommonList.FormattedValue = "0.0dB";

            // These calls must come after all six arrays exist. They copy the arrays' current
            // values, which at this point are the defaults just assigned; changes made to an array
            // afterwards are not carried over by these calls.
            SetAxListParameterFromArrayParameter(m_LimitAxTriggerBasedMcs7RmsEvmArray, m_LimitAxTriggerBasedMcs7DcmRmsEvmArray, m_LimitAxTriggerBasedMcs7List);
            SetAxListParameterFromArrayParameter(m_LimitAxTriggerBasedRmsEvmArray, m_LimitAxTriggerBasedDcmRmsEvmArray, m_LimitAxTriggerBasedList);
            SetAxListParameterFromArrayParameter(m_LimitAxCommonRmsEvmArray, m_LimitAxCommonDcmRmsEvmArray, m_LimitAxCommonList);

            // parameters for level sweep
            m_estimatePacketLength = new IntParameter
            {
                Key = NameStrings.SymbolOrChipNumberForAutoLevel,
                MinValue = 0,
                MaxValue = 10000,
                DefaultValue = 0,
                Value = 0,
                SaveRecallType = SaveRecallType.Measurement
            };

            // All level sweep values default to zero. The two amplitude values are bounded to
            // -200..100, reject NaN and clear DynamicMax and DynamicMin. All four get paths only
            // when RFInputPowerRangingExists is true.
            m_estimateTriggerLevel = new AmplitudeParameter
            {
                MaxValue = 100,
                MinValue = -200,
                Key = NameStrings.EstimateTriggerLevel,
                NanAllowed = false,
                DynamicMax = null,
                DynamicMin = null,
                DefaultValue = 0,
                Value = 0,
                SaveRecallType = SaveRecallType.Measurement,
                CustomerVisible = true
            };
            m_peakLevelForAutoLevel = new AmplitudeParameter
            {
                MaxValue = 100,
                MinValue = -200,
                Key = NameStrings.PeakLevelForAutoLevel,
                NanAllowed = false,
                DynamicMax = null,
                DynamicMin = null,
                DefaultValue = 0,
                Value = 0,
                SaveRecallType = SaveRecallType.Measurement,
                CustomerVisible = true
            };
            // Bounded to 0..0.03 with a default of 0.0. It is registered alongside the integer
            // point count above (0..10000) as LEVel:TIME next to LEVel:POINt.
            m_estimatePacketTime = new DoubleParameter
            {
                MaxValue = 0.03,
                MinValue = 0.0,
                Key = NameStrings.EstimateBurstLength,
                NanAllowed = false,
                DynamicMax = null,
                DynamicMin = null,
                DefaultValue = 0.0,
                Value = 0.0,
                SaveRecallType = SaveRecallType.Measurement,
                CustomerVisible = true
            };

            //meas result for segmented packet
            m_BurstLength = new DoubleParameter
            {
                MaxValue = 30.0,
                MinValue = -999.0,
                Key = NameStrings.BurstLength,
                NanAllowed = false,
                DynamicMax = null,
                DynamicMin = null,
                DefaultValue = -999.0,
                Value = -999.0,
                SaveRecallType = SaveRecallType.Measurement,
                CustomerVisible = true
            };
        }

        /// <summary>
        /// Sets up the Sense SCPI command for this state.
        /// </summary>
        /// <param name="strMeasNode">The scpi measurement path (in SENse) to use for this type of measurement.</param>
        protected void SetupSenseScpiCommand(string strMeasNode)
        {
            // Auto Symbol Time Adjust SCPI Registration
            SetScpiCommand(m_symbolTimeAdjustAuto, "[:SENSe]:" + strMeasNode + ":SYMBol:ADJust:AUTO");
            // Symbol Time Adjust SCPI Registration
            SetScpiCommand(m_symbolTimeAdjust, "[:SENSe]:" + strMeasNode + ":SYMBol:ADJust");
            // SENSe registrations run without any license test. In SCPI notation the bracketed
            // [:SENSe] node is optional and the capitals give the short form, so this path is
            // accepted with or without :SENSe and as TADJ or TADJust. Symbol timing adjust gets
            // two SENSe paths here, SYMBol:ADJust and TADJust, both to the same parameter.
            SetScpiCommand(m_symbolTimeAdjust, "[:SENSe]:" + strMeasNode + ":TADJust");

            // Live is whatever is setup for the track pilots and equalizer
            // Tracking Amplitude State SCPI registration
            SetScpiCommand(m_TrkAmplitude, "[:SENSe]:" + strMeasNode + ":TRACk:AMP");
            // Tracking Timing State SCPI registration
            SetScpiCommand(m_TrkTiming, "[:SENSe]:" + strMeasNode + ":TRACk:TIMing");
            // Equalizer Taining SCPI registration
            SetScpiCommand(m_EqTraining, "[:SENSe]:" + strMeasNode + ":EQUalizer:TRAining");
            //Mirror Spectrum SCPI registration
            SetScpiCommand(m_MirrorFreqState, "[:SENSe]:" + strMeasNode + ":MIRRorspec");

            // IQ Normalize Command  SCPI registration
            SetScpiCommand(m_IQNormalize, "[:SENSe]:" + strMeasNode + ":IQNorm");
            
            // Track Phase Tiing SCPI registration works along with TrkPhase but this measures it
            SetScpiCommand(m_TrackPhase, "[:SENSe]:" + strMeasNode + ":TRACk:PHASe");

            // AC User
            SetScpiCommand(m_acUserSel, "[:SENSe]:" + strMeasNode + ":USELect");
        }
        /// <summary>
        /// Sets up the Sense and Calc SCPI command for this state.
        /// </summary>
        /// <param name="strMeasNode">The scpi measurement path (in SENse) to use for this type of measurement.</param>
        /// <param name="data">The current data set for Measurement.</param>
        protected void SetupCalcScpiCommand(string strMeasNode, IDataDictionary data)
        {
            // This local hides the field of the same name, so every unqualified _platformDatabase
            // below reads this copy. Only the RFInputPowerRangingExists test reaches the field,
            // through this. Both come from the same PlatformDatabase entry of the data dictionary.
            Hashtable _platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");

            // The CALCulate paths for symbol timing adjust mirror the SENSe ones registered
            // earlier. This tree has no TADJust path.
            SetScpiCommand(m_symbolTimeAdjustAuto, ":CALCulate:" + strMeasNode + ":SYMBol:ADJust:AUTO");
            SetScpiCommand(m_symbolTimeAdjust, ":CALCulate:" + strMeasNode + ":SYMBol:ADJust");

            // Subcarrier Selection SCPI registration
            SetScpiCommand(m_SubCarrierSel, ":CALCulate:" + strMeasNode + ":SUBCarrier");
            // The subcarrier choice and index are registered only in this tree, under SUBCarrier
            // and its COUNt child.
            SetScpiCommand(m_SubCarrierNum, ":CALCulate:" + strMeasNode + ":SUBCarrier:COUNt");

            // Tracking Amplitude State SCPI registration
            SetScpiCommand(m_TrkAmplitude, ":CALCulate:" + strMeasNode + ":PILot:TRACk:AMPLitude");
            // Tracking Phase State SCPI registration
            SetScpiCommand(m_TrkPhase, ":CALCulate:" + strMeasNode + ":PILot:TRACk:PHASe");
            // Tracking Timing State SCPI registration
            SetScpiCommand(m_TrkTiming, ":CALCulate:" + strMeasNode + ":PILot:TRACk:TIMing");
            // Track Mode SCPI registration
            SetScpiCommand(m_TrkMode, ":CALCulate:" + strMeasNode + ":PILot:TRACk:MODE");
            // Equalizer Training Mode SCPI registration
            SetScpiCommand(m_EqTraining, ":CALCulate:" + strMeasNode + ":EQUalizer:TMODe");
            // Equalizer Taining SCPI registration
            SetScpiCommand(m_EqTraining, ":CALCulate:" + strMeasNode + ":EQUalizer:TRAining");
            // Smooth EqFilt Length registration
            SetScpiCommand(m_SmoothEqFiltLen, ":CALCulate:" + strMeasNode + ":SMEQualizer:LENGth");
            // Smooth EqFilt State registration
            SetScpiCommand(m_SmoothEqFilter, ":CALCulate:" + strMeasNode + ":SMEQualizer[:STATe]");
            // Sym Clk Compensate State registration
            SetScpiCommand(m_SymClkErrCompensate, ":CALCulate:" + strMeasNode + ":SYMBol:CLOCk:COMPensate[:STATe]");
            // I/Q normalize uses the same IQNorm tail in both trees, so one suffix works after
            // either the SENSe or the CALCulate prefix.
            SetScpiCommand(m_IQNormalize, ":CALCulate:" + strMeasNode + ":IQNorm");
            // Mirror Spectrum SCPI registration
            SetScpiCommand(m_MirrorFreq, ":CALCulate:" + strMeasNode + ":SPECtrum");
            // Track Phase Tiing SCPI registration works along with TrkPhase but this measures it
            SetScpiCommand(m_TrackPhase, ":CALCulate:" + strMeasNode + ":TRACk:PHASe");

            // AC User
            SetScpiCommand(m_acUserSel, ":CALCulate:" + strMeasNode + ":USELect");

            // The per-rate limits M6..M54 register for every license. In a path such as
            // :CALCulate:<node>:LIMit:RMS:M6, the capitals show that LIM and CALC are accepted
            // short forms.
            SetScpiCommand(m_Limit6MRmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:M6");
            SetScpiCommand(m_Limit9MRmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:M9");
            SetScpiCommand(m_Limit12MRmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:M12");
            SetScpiCommand(m_Limit18MRmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:M18");
            SetScpiCommand(m_Limit24MRmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:M24");
            SetScpiCommand(m_Limit36MRmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:M36");
            SetScpiCommand(m_Limit48MRmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:M48");
            SetScpiCommand(m_Limit54MRmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:M54");
            // FERRor takes the frequency error limit in ppm, range 0..500.
            SetScpiCommand(m_LimitFreqError, ":CALCulate:" + strMeasNode + ":LIMit:FERRor");
            SetScpiCommand(m_LimitClockError, ":CALCulate:" + strMeasNode + ":LIMit:CLKerror");
            // CERRor is passed through SetScpiCommandAlias, not SetScpiCommand, as the second path
            // for the clock error limit.
            SetScpiCommandAlias(m_LimitClockError, ":CALCulate:" + strMeasNode + ":LIMit:CERRor");
            SetScpiCommand(m_LimitIQOffset, ":CALCulate:" + strMeasNode + ":LIMit:IQOFfset");
            // The leakage limit gets two full SetScpiCommand registrations, IQOFfset and
            // CFLeakage, instead of one plus an alias. Both reach the same parameter.
            SetScpiCommand(m_LimitIQOffset, ":CALCulate:" + strMeasNode + ":LIMit:CFLeakage");
            // LIMit:RMS with no further node reaches the percent limit. LIMit:RMS:<rate> and
            // LIMit:RMS:<modulation>:<rate> reach the dB limits.
            SetScpiCommand(m_LimitRmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS");
            // CHIP leads to the 1000-chips percent limit, default 35.
            SetScpiCommand(m_Limit1000ChipsEvm, ":CALCulate:" + strMeasNode + ":LIMit:CHIP");

            SetScpiCommand(m_LimitRfCarrSuppress, ":CALCulate:" + strMeasNode + ":LIMit:CARRier"); 
            SetScpiCommand(m_fofdmEqUseLLtf, ":CALCulate:" + strMeasNode + ":EQUalizer:LLTF[:STATe]");   // allow user selection of LLTF or LTF for ofdm equalizer update
            // CSUPpression is the alias for the same carrier suppression limit as CARRier.
            SetScpiCommandAlias(m_LimitRfCarrSuppress, ":CALCulate:" + strMeasNode + ":LIMit:CSUPpression");

            // These values will be set to to action processor output variable regardless of license.
            // Only show /hide UI.
            // Enable Decode
            if (WLANMeasUtilities.CheckWLANLicense(WLANType.W_11AH))
            {
                // This test calls WLANMeasUtilities.CheckWLANLicense for 11ah. Every other test in
                // this method reads flags from the platform database hashtable.
                SetScpiCommand(m_EnableDecode, ":CALCulate:" + strMeasNode + ":DECode:MACHeader");
            }

            //bpsk r-1/2 EVM limit
            SetScpiCommand(m_LimitBpskR1B2RmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:BPSK:R1B2");
            // The BPSK through 64QAM 3/4 limits register with no license test. Their defaults, -8
            // down to -25 dB, match the legacy rate sequence.
            SetScpiCommand(m_LimitBpskR3B4RmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:BPSK:R3B4");
            SetScpiCommand(m_LimitQpskR1B2RmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:QPSK:R1B2");
            SetScpiCommand(m_LimitQpskR3B4RmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:QPSK:R3B4");
            // QA16 and QA64 are the 16QAM and 64QAM nodes. R1B2-style nodes name the coding rate
            // shown in each parameter's display name.
            SetScpiCommand(m_Limit16QamR1B2RmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:QA16:R1B2");
            SetScpiCommand(m_Limit16QamR3B4RmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:QA16:R3B4");
            SetScpiCommand(m_Limit64QamR2B3RmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:QA64:R2B3");
            SetScpiCommand(m_Limit64QamR3B4RmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:QA64:R3B4");

            // Each flag is unboxed with (bool). A missing key makes the Hashtable indexer return
            // null and the cast throw NullReferenceException; a non-bool value throws
            // InvalidCastException. The || operator stops at the first true flag, so later keys
            // are read only while earlier ones are false.
            if ((bool)_platformDatabase["WLAN11nLicense"] ||
                (bool)_platformDatabase["WLAN11ahLicense"] ||
                (bool)_platformDatabase["WLAN11afLicense"]) 
            {
                // 11n Specific SCPI Registration
                SetScpiCommand(m_Limit64QamR5B6RmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:QA64:R5B6");
                // I/Q estimation is registered in the same block as the 64QAM 5/6 limit.
                SetScpiCommand(m_CarrIQEst, ":CALCulate:" + strMeasNode + ":IQEStimation");

                // 11ac Specific SCPI Registration
                if ((bool)_platformDatabase["WLAN11acLicense"] ||
                    (bool)_platformDatabase["WLAN11ahLicense"] ||
                    (bool)_platformDatabase["WLAN11afLicense"])
                {
                    // Registered only when this test and the enclosing 11n/11ah/11af test both
                    // pass. For example, a true WLAN11ahLicense alone satisfies both.
                    SetScpiCommand(m_Limit256QamR3B4RmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:QA256:R3B4");
                    SetScpiCommand(m_Limit256QamR5B6RmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:QA256:R5B6");
                    SetScpiCommand(m_SegmentNum, ":CALCulate:" + strMeasNode + ":SEGMent");
                }

                // 11ah Specific SCPI Registration
                if ((bool)_platformDatabase["WLAN11ahLicense"])
                {
                    // The REP2 limit needs WLAN11ahLicense, which also satisfies both enclosing
                    // tests.
                    SetScpiCommand(m_LimitBpskR1B2RepRmsEvm, ":CALCulate:" + strMeasNode + ":LIMit:RMS:BPSK:R1B2:REP2");
                }
            }
            // The level sweep test reads the field cached in the constructor rather than the local
            // above. Both were read from the same PlatformDatabase entry.
            if ((bool)this._platformDatabase["RFInputPowerRangingExists"])
            {
                // These four registrations, and the DIAGnostic one at the end, pass two extra
                // boolean arguments (false, true) that no other registration in this method
                // passes.
                SetScpiCommand(m_estimatePacketLength, ":CALCulate:" + strMeasNode + ":LEVel:POINt", false, true);
                SetScpiCommand(m_estimatePacketTime, ":CALCulate:" + strMeasNode + ":LEVel:TIME", false, true);
                SetScpiCommand(m_estimateTriggerLevel, ":CALCulate:" + strMeasNode + ":LEVel:TRIGger", false, true);
                SetScpiCommand(m_peakLevelForAutoLevel, ":CALCulate:" + strMeasNode + ":LEVel:PEAK", false, true);
            }

            // All 11ax-only paths are grouped under this one flag test.
            if ((bool)_platformDatabase["WLAN11axLicense"])
            {
                SetScpiCommand(m_HELTFSize, ":CALCulate:" + strMeasNode + ":HLTF:SIZE");
                // HLTF:SIZE and UPP80 reach the HE LTF size (default X4) and the upper 80 MHz flag
                // (default off).
                SetScpiCommand(m_Upper80MHz, ":CALCulate:" + strMeasNode + ":UPP80");

                // AX:MAXPower:MCS7, AX:TBASed:MCS and AX:TBASed:DCM reach the dBm power value, the
                // 0..11 MCS index and the DCM flag.
                SetScpiCommand(m_MaxPowerOfMcs7, ":CALCulate:" + strMeasNode + ":AX:MAXPower:MCS7");
                SetScpiCommand(m_AxTriggerBasedMcs, ":CALCulate:" + strMeasNode + ":AX:TBASed:MCS");
                SetScpiCommand(m_AxTriggerBasedDcm, ":CALCulate:" + strMeasNode + ":AX:TBASed:DCM");

                string scpiLimitAx = ":CALCulate:" + strMeasNode + ":LIMit:RMS:AX[:LIST]:TBSPecial"; // TBSPecial is MCS7 only version. 
                // Commands address the three 16-value lists, not the six arrays they were built
                // from. Because [:LIST] is optional, the same command can be written with or
                // without the LIST node.
                SetScpiCommand(m_LimitAxTriggerBasedMcs7List, scpiLimitAx);
                scpiLimitAx = ":CALCulate:" + strMeasNode + ":LIMit:RMS:AX[:LIST]:TBASed";
                SetScpiCommand(m_LimitAxTriggerBasedList, scpiLimitAx);
                scpiLimitAx = ":CALCulate:" + strMeasNode + ":LIMit:RMS:AX[:LIST]:COMMon";
                SetScpiCommand(m_LimitAxCommonList, scpiLimitAx);
                SetScpiCommand(m_RuAllocationAuto, ":CALCulate:" + strMeasNode + ":RUALlocation:DETect:AUTO");   // RU Allocation Detection AUTO
            }

            if ((bool)_platformDatabase["WLAN11nLicense"] ||
                (bool)_platformDatabase["WLAN11acLicense"] ||
                (bool)_platformDatabase["WLAN11axLicense"])
            {
                // These three calls add second paths, through SetScpiCommandAlias, for parameters
                // already registered above without a license test (SMEQualizer and
                // SYMBol:CLOCk:COMPensate). They are added only when the 11n, 11ac or 11ax flag is
                // true.
                SetScpiCommandAlias(m_SmoothEqFiltLen, ":CALCulate:" + strMeasNode + ":EQUalizer:SMOoth:LENGth");
                SetScpiCommandAlias(m_SmoothEqFilter, ":CALCulate:" + strMeasNode + ":EQUalizer:SMOoth[:STATe]");
                SetScpiCommandAlias(m_SymClkErrCompensate, ":CALCulate:" + strMeasNode + ":SCERror:COMPensation[:STATe]");

            }

            // The I/Q compensation switches need any one of the five license flags. With all five
            // false they have no path, but they still exist with their default of true.
            if ((bool)_platformDatabase["WLAN11nLicense"] ||
                (bool)_platformDatabase["WLAN11ahLicense"] ||
                (bool)_platformDatabase["WLAN11afLicense"] ||
                (bool)_platformDatabase["WLAN11axLicense"] ||
                (bool)_platformDatabase["WLAN11acLicense"])
            {
                SetScpiCommand(m_IqGainImbalanceCompensation, ":CALCulate:" + strMeasNode + ":COMPensate:GAIN[:STATe]");
                SetScpiCommand(m_IqTimeSkewCompensation, ":CALCulate:" + strMeasNode + ":COMPensate:TSKew[:STATe]");
                SetScpiCommand(m_IqQuadratureCompensation, ":CALCulate:" + strMeasNode + ":COMPensate:QUADrature[:STATe]");
            }

            // Burst length result, registered under DIAGnostic rather than CALCulate and with no
            // license test. It starts at -999, which is also its minimum, and its maximum is 30.
            SetScpiCommand(m_BurstLength, ":DIAGnostic:" + strMeasNode + ":BURSt:LENGth", false, true);

        }

        /// <summary>
        /// Set List Parameter given Array Parameters (Noramal and DTDCM)
        /// </summary>
        private void SetAxListParameterFromArrayParameter(IRelativeAmplitudeParameterArray noDcmArray, IRelativeAmplitudeParameterArray dcmArray, IListParameter toList)
        {
            // Concatenates the MCS array values followed by the DCM array values and stores them
            // as the list value. With 12 and 4 entries, values[0..11] hold noDcmArray[0..11] and
            // values[12..15] hold dcmArray[0..3], 16 in total. An array of Size 0 contributes
            // nothing and leaves the other array's values at the front.
            int arraySize = noDcmArray.Size + dcmArray.Size;
            double[] values = new double[arraySize];
            for (int i = 0; i < noDcmArray.Size; i++)
            {
                values[i] = noDcmArray[i].Value;
            }
            for (int i = 0; i < dcmArray.Size; i++)
            {
                // Offset by noDcmArray.Size so the DCM values start right after the last MCS value
                // instead of overwriting it.
                values[i + noDcmArray.Size] = dcmArray[i].Value;
            }
            // Each call builds a fresh local values array and a new ListValue from it, then
            // assigns that ListValue to the list parameter.
            toList.Value = new ListValue(values);
        }
    }

}
