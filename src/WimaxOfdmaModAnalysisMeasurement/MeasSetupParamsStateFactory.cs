/*
 * Builds the parameter objects behind a modulation-analysis measurement setup and gives each one
 * its key, bounds, default, display format, save/recall mode and SCPI command path. Each setting
 * is a field created by its initializer, and the private InitializeDataObjects method configures
 * the fields in one pass when either constructor runs. That pass reads the platform database from
 * the data dictionary to cap the information bandwidth and to bound the phase noise option, so
 * m_Data must be set before it starts. Limit and flatness-mask settings are two-element arrays on
 * indexed SCPI paths, while the Mui-keyed fields get little more than keys and a no-save mode.
 */
using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using ListParameter = Keysight.SA.Data.ListParameter;
using StringParameter = Keysight.SA.Data.StringParameter;

namespace BriroDor.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    /// <summary>
    /// Creates smart class for Modulation Analysis (MSMT Setup).
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MeasSetupParamsStateFactory : StateFactoryBase
    {
        //Constructor
        #region Constructor
        public MeasSetupParamsStateFactory(IDataDictionary data)
            : base("MeasSetupParams")
        {
            // Must stay ahead of InitializeDataObjects. That method's first statement indexes
            // m_Data for the platform database, and the information-bandwidth setup passes m_Data
            // to InfoBwUtils.SetRpgStepQuantizer, so both reads depend on this assignment having
            // happened already.
            m_Data = data;
            InitializeDataObjects();

        }

        /// <summary>
        /// Passes the same name to the base as the dictionary constructor and runs the same
        /// configuration pass.
        /// </summary>
        public MeasSetupParamsStateFactory()
            : base("MeasSetupParams")
        {
            InitializeDataObjects();
        }


        #endregion


        //Attributes
        #region Attributes
        private IDataDictionary m_Data;

        //Common MSMT Setup
        private IFrequencyParameter m_InfoBw = new FrequencyParameter();
        private IIntParameter m_VideoDecimation = new IntParameter();
        /// <summary>
        /// CaptureInterval and MeasOffset are set up below with their minimum, maximum and default
        /// all equal (1 frame and 0 frames). As configured here, each accepts exactly one value.
        /// </summary>
        private IIntParameter m_CaptureInterval = new IntParameter();
        private IIntParameter m_MeasOffset = new IntParameter();

        /// <summary>
        /// The limit fields mostly come in value/state pairs. InitializeDataObjects sizes every
        /// array from here to the IQ offset pair to 2 and binds each to a
        /// ':CALCulate:EVM:LIMit&lt;2&gt;' path, so a value array and its state array keep matching
        /// element counts.
        /// </summary>
        private IBooleanParameterArray m_RmsRceLimitState = new BooleanParameterArray();
        private IRelativeAmplitudeParameterArray m_RmsRceCompositeLimit = new RelativeAmplitudeParameterArray();
        private IBooleanParameterArray m_RmsRceCompositeLimitState = new BooleanParameterArray();
        /// <summary>
        /// Seven per-modulation RMS limits follow the composite one. Each shares the -100 to 0
        /// range and differs only in its default and its SCPI leaf node.
        /// </summary>
        private IRelativeAmplitudeParameterArray m_RmsRceQpsk1by2Limit = new RelativeAmplitudeParameterArray();
        private IRelativeAmplitudeParameterArray m_RmsRceQpsk3by4Limit = new RelativeAmplitudeParameterArray();
        private IRelativeAmplitudeParameterArray m_RmsRce16Qam1by2Limit = new RelativeAmplitudeParameterArray();
        private IRelativeAmplitudeParameterArray m_RmsRce16Qam3by4Limit = new RelativeAmplitudeParameterArray();
        private IRelativeAmplitudeParameterArray m_RmsRce64Qam1by2Limit = new RelativeAmplitudeParameterArray();
        private IRelativeAmplitudeParameterArray m_RmsRce64Qam2by3Limit = new RelativeAmplitudeParameterArray();
        private IRelativeAmplitudeParameterArray m_RmsRce64Qam3by4Limit = new RelativeAmplitudeParameterArray();

        private IRelativeAmplitudeParameterArray m_PeakRceLimit = new RelativeAmplitudeParameterArray();
        private IBooleanParameterArray m_PeakRceLimitState = new BooleanParameterArray();

        private IRelativeAmplitudeParameterArray m_PilotRceLimit = new RelativeAmplitudeParameterArray();
        private IBooleanParameterArray m_PilotRceLimitState = new BooleanParameterArray();

        /// <summary>
        /// The frequency-error limit is a plain double array rather than a relative-amplitude one.
        /// InitializeDataObjects gives its elements a ppm suffix, two-decimal formatting and 0.1
        /// steps.
        /// </summary>
        private IDoubleParameterArray m_FreqErrLimit = new DoubleParameterArray();
        private IBooleanParameterArray m_FreqErrLimitState = new BooleanParameterArray();
        
        /// <summary>
        /// Time-offset limits are time parameters bounded 0 to 0.1, with a default and step of
        /// 1e-6.
        /// </summary>
        private ITimeParameterArray m_TimeOffsetLimit = new TimeParameterArray();
        private IBooleanParameterArray m_TimeOffsetLimitState = new BooleanParameterArray();

        private IRelativeAmplitudeParameterArray m_IqOffsetLimit = new RelativeAmplitudeParameterArray();
        private IBooleanParameterArray m_IqOffsetLimitState = new BooleanParameterArray();


        /// <summary>
        /// Absolute spectral-flatness settings consist of one enum that selects the offset,
        /// followed by twelve list arrays whose default lists hold six entries each. Those arrays
        /// carry a state, start, stop and side, plus an upper and a lower mask start, state, stop
        /// and stop-auto.
        /// </summary>
        private IEnumParameter m_AbsSpecOffset = new EnumParameter<SpecFlatnessOffset>(true);
        private IListParameterArray m_AbsSpecState = new ListParameterArray();
        private IListParameterArray m_AbsSpecStartSubCarrier = new ListParameterArray();
        private IListParameterArray m_AbsSpecStopSubCarrier = new ListParameterArray();
        private IListParameterArray m_AbsSpecSide = new ListParameterArray();
        private IListParameterArray m_AbsSpecUpperMaskStart = new ListParameterArray();
        private IListParameterArray m_AbsSpecUpperMaskState = new ListParameterArray();
        private IListParameterArray m_AbsSpecUpperMaskStop = new ListParameterArray();
        private IListParameterArray m_AbsSpecUpperMaskStopAuto = new ListParameterArray();
        private IListParameterArray m_AbsSpecLowerMaskStart = new ListParameterArray();
        private IListParameterArray m_AbsSpecLowerMaskState = new ListParameterArray();
        private IListParameterArray m_AbsSpecLowerMaskStop = new ListParameterArray();
        private IListParameterArray m_AbsSpecLowerMaskStopAuto = new ListParameterArray();

        /// <summary>
        /// Mirrors the Abs block field for field. Only the keys, the defaults and the ABS/DIFF node
        /// in the SCPI paths differ.
        /// </summary>
        private IEnumParameter m_DiffSpecOffset = new EnumParameter<SpecFlatnessOffset>(true);
        private IListParameterArray m_DiffSpecState = new ListParameterArray();
        private IListParameterArray m_DiffSpecStartSubCarrier = new ListParameterArray();
        private IListParameterArray m_DiffSpecStopSubCarrier = new ListParameterArray();
        private IListParameterArray m_DiffSpecSide = new ListParameterArray();
        private IListParameterArray m_DiffSpecUpperMaskStart = new ListParameterArray();
        private IListParameterArray m_DiffSpecUpperMaskState = new ListParameterArray();
        private IListParameterArray m_DiffSpecUpperMaskStop = new ListParameterArray();
        private IListParameterArray m_DiffSpecUpperMaskStopAuto = new ListParameterArray();
        private IListParameterArray m_DiffSpecLowerMaskStart = new ListParameterArray();
        private IListParameterArray m_DiffSpecLowerMaskState = new ListParameterArray();
        private IListParameterArray m_DiffSpecLowerMaskStop = new ListParameterArray();
        private IListParameterArray m_DiffSpecLowerMaskStopAuto = new ListParameterArray();

        /// <summary>
        /// Burst-map choices: the map type, the custom map's name (at most 15 characters) and the
        /// coding type used for auto detection.
        /// </summary>
        private IEnumParameter m_BurstMapSelect = new EnumParameter<BurstMapSelection>(true);
        private IStringParameter m_CustomMapName = new StringParameter();
        private IEnumParameter m_AutoDetectCodingType = new EnumParameter<AutoDetectCodingType>(true);

        /// <summary>
        /// This initial instance is replaced in InitializeDataObjects by an
        /// EnumParameterArray&lt;DcdModCodeType&gt; built from an explicit member table. Any
        /// settings applied to the field must therefore come after that replacement.
        /// </summary>
        private IEnumParameterArray m_DiucProfiles = new EnumParameterArray();

        /// <summary>
        /// Burst analysis and zone selection. ZoneNumber has only a lower bound, while the zone
        /// offset and interval each pair with a hidden Auto flag that defaults to true.
        /// </summary>
        private IEnumParameter m_BurstAnalysisMethod = new EnumParameter<BurstAnalysisMethod>(true);
        private IBooleanParameter m_UseDefinedBoostingLevel = new BooleanParameter();
        private IIntParameter m_ZoneNumber = new IntParameter();
        private IIntParameter m_ZoneOffset = new IntParameter();
        private IBooleanParameter m_ZoneOffsetAuto = new BooleanParameter();
        private IIntParameter m_ZoneInterval = new IntParameter();
        private IBooleanParameter m_ZoneIntervalAuto = new BooleanParameter();

        /// <summary>
        /// DataBurstSelect is a list of booleans with SCPI access. The two Panel fields beside it
        /// get keys and defaults, but no SCPI path and no save/recall mode, in this class.
        /// </summary>
        private IListParameter m_DataBurstSelect = new ListParameter();
        private IIntParameter m_PanelDataBurstSelectIndex = new IntParameter();
        private IBooleanParameter m_PanelDataBurstSelectState = new BooleanParameter();

        /// <summary>
        /// The Bs and Ms single-burst groups are configured identically. Bs fields use
        /// ':CALCulate:EVM:BURSt' paths and Ms fields use ':CALCulate:EVM:BURSt2', so one group can
        /// be changed without touching the other.
        /// </summary>
        private IIntParameter m_SingleBurstSubChanOffsetBs = new IntParameter();
        private IIntParameter m_SingleBurstSubChanIntervalBs = new IntParameter();
        private IIntParameter m_SingleBurstSymbolOffsetBs = new IntParameter();
        private IIntParameter m_SingleBurstSymbolIntervalBs = new IntParameter();
        private IEnumParameter m_SingleBurstShapeBs = new EnumParameter<SingleBurstShape>(true);
        private IEnumParameter m_SingleBurstModTypeBs = new EnumParameter<SingleBurstModType>(true);

        private IIntParameter m_SingleBurstSubChanOffsetMs = new IntParameter();
        private IIntParameter m_SingleBurstSubChanIntervalMs = new IntParameter();
        private IIntParameter m_SingleBurstSymbolOffsetMs = new IntParameter();
        private IIntParameter m_SingleBurstSymbolIntervalMs = new IntParameter();
        private IEnumParameter m_SingleBurstShapeMs = new EnumParameter<SingleBurstShape>(true);
        private IEnumParameter m_SingleBurstModTypeMs = new EnumParameter<SingleBurstModType>(true);


        /// <summary>
        /// Uniform-zone modulation types reuse the SingleBurstModType enum, again split into Bs
        /// (UZONe) and Ms (UZONe2) paths.
        /// </summary>
        private IEnumParameter m_UniformZoneModTypeBs = new EnumParameter<SingleBurstModType>(true);
        private IEnumParameter m_UniformZoneModTypeMs = new EnumParameter<SingleBurstModType>(true);

        private IEnumParameter m_SpecFlatnessMeasInterval = new EnumParameter<SpecFlatnessMeasInterval>(true);
        /// <summary>
        /// Preamble and cell settings. PreambleIndex has a SCPI path, while UsePreambleIndex,
        /// IDCell and Segment only get save/recall modes, with no SCPI command registered here.
        /// </summary>
        private IIntParameter m_PreambleIndex = new IntParameter();
        private IBooleanParameter m_UsePreambleIndex = new BooleanParameter();
        private IIntParameter m_IDCell = new IntParameter();
        private IIntParameter m_Segment = new IntParameter();
        private IListParameter m_SubChanGroupBitMask = new ListParameter();
        private IIntParameter m_PermBase = new IntParameter();
        /// <summary>
        /// An action rather than a value: it has no key, and its SCPI command triggers a callback
        /// instead of setting state.
        /// </summary>
        private ImmediateAction m_PreAmbleIndexAutoSearch = new ImmediateAction();
        private IEnumParameter m_PilotInRceResult = new EnumParameter<PilotInRceResult>(true);
        private IEnumParameter m_SpectrumInvertion = new EnumParameter<SpectrumInversion>(true);
        private IDoubleParameter m_SymbolTimingAdjust = new DoubleParameter();
        private IBooleanParameter m_PilotTrackAmplitude = new BooleanParameter();
        private IBooleanParameter m_PilotTrackPhase = new BooleanParameter();
        private IBooleanParameter m_PilotTrackTiming = new BooleanParameter();

        /// <summary>
        /// Equalizer and phase-noise settings. m_PhNoiseOpt takes its upper bound and default from
        /// the platform's LO mapping, and its SCPI command is registered only when a
        /// phase-noise-optimization availability flag is set.
        /// </summary>
        private IBooleanParameter m_UseEqSmoothing = new BooleanParameter();
        private IDoubleParameter m_EqSmoothingAlpha = new DoubleParameter();
        private IIntParameter m_PhNoiseOpt = new IntParameter();
        private IEnumParameter m_EqualizerTraining = new EnumParameter<EqualizerTraining>(true);
        private IBooleanParameter m_IqMismatchCompensation = new BooleanParameter();
        private IBooleanParameter m_MultiChannelFilter = new BooleanParameter();

        /// <summary>
        /// The burst count and the range and interval values below are marked NoSaveRecall.
        /// SelectedBurstNumber is the exception and is saved.
        /// </summary>
        private IIntParameter m_NumberOfBursts = new IntParameter();
        private IIntParameter m_SelectedBurstNumber = new IntParameter();
        private ITimeParameter m_ActualCaptureRange = new TimeParameter();
        private ITimeParameter m_SamplingInterval = new TimeParameter();

        private ITimeParameter m_PhysicsSamplingInterval = new TimeParameter();

        /// <summary>
        /// Region offset and interval, each expressed in symbols and in time. Each gets only a key,
        /// a zero default and NoSaveRecall.
        /// </summary>
        private IIntParameter m_RegionOffsetInSymbol = new IntParameter();
        private IIntParameter m_RegionIntervalInSymbol = new IntParameter();
        private ITimeParameter m_RegionOffsetInTime = new TimeParameter();
        private ITimeParameter m_RegionIntervalInTime = new TimeParameter();

        /// <summary>
        /// Single-valued Abs offset and mask fields keyed with a 'Mui' prefix.
        /// InitializeDataObjects gives them only keys and NoSaveRecall, plus a dB format string for
        /// the amplitude fields.
        /// </summary>
        private IBooleanParameter m_AbsOffsState = new BooleanParameter();
        private IIntParameter m_AbsOffsStart = new IntParameter();
        private IIntParameter m_AbsOffsStop = new IntParameter();
        private IEnumParameter m_AbsOffsSide = new EnumParameter<LimitOffsetSide>(true);

        private IRelativeAmplitudeParameter m_AbsUpperMaskStart = new RelativeAmplitudeParameter();
        private IBooleanParameter m_AbsUpperMaskState = new BooleanParameter();
        private IRelativeAmplitudeParameter m_AbsUpperMaskStop = new RelativeAmplitudeParameter();

        private IBooleanParameter m_AbsUpperMaskStopAuto = new BooleanParameter();
        private IRelativeAmplitudeParameter m_AbsLowerMaskStart = new RelativeAmplitudeParameter();
        private IBooleanParameter m_AbsLowerMaskState = new BooleanParameter();
        private IRelativeAmplitudeParameter m_AbsLowerMaskStop = new RelativeAmplitudeParameter();
        private IBooleanParameter m_AbsLowerMaskStopAuto = new BooleanParameter();

        /// <summary>
        /// Same single-valued layout as the Abs group above, keyed 'MuiDiff...'.
        /// </summary>
        private IBooleanParameter m_DiffOffsState = new BooleanParameter();
        private IIntParameter m_DiffOffsStart = new IntParameter();
        private IIntParameter m_DiffOffsStop = new IntParameter();
        private IEnumParameter m_DiffOffsSide = new EnumParameter<LimitOffsetSide>(true);

        private IRelativeAmplitudeParameter m_DiffUpperMaskStart = new RelativeAmplitudeParameter();
        private IBooleanParameter m_DiffUpperMaskState = new BooleanParameter();
        private IRelativeAmplitudeParameter m_DiffUpperMaskStop = new RelativeAmplitudeParameter();

        private IBooleanParameter m_DiffUpperMaskStopAuto = new BooleanParameter();
        private IRelativeAmplitudeParameter m_DiffLowerMaskStart = new RelativeAmplitudeParameter();
        private IBooleanParameter m_DiffLowerMaskState = new BooleanParameter();
        private IRelativeAmplitudeParameter m_DiffLowerMaskStop = new RelativeAmplitudeParameter();
        private IBooleanParameter m_DiffLowerMaskStopAuto = new BooleanParameter();

        // MUI sub-channel bit mask
        private  IBooleanParameterArray   m_SubchGroupBitMaskMui        = new BooleanParameterArray();
        #endregion




        // Smart Function
        #region Smart Function

        private void InitializeDataObjects()
        {
            // The dictionary must hold a Hashtable under "PlatformDatabase"; the explicit cast
            // throws InvalidCastException for any other non-null type. The table is used twice:
            // once for the bandwidth ceiling and once for the "LOMapping" entry.
            Hashtable platformDataBase = (Hashtable)m_Data["PlatformDatabase"];
            //InfoBw
            m_InfoBw.Key = "SetupInfoBw";
            m_InfoBw.MinValue = 1e6;
            // Bandwidth runs from 1 MHz up to the smaller of the platform maximum and 40 MHz. For
            // example, a platform reporting 8e7 is still capped at 4e7, while one reporting 2.5e7
            // is capped at 2.5e7. The 1e7 default sits inside either range.
            m_InfoBw.MaxValue = Math.Min(InfoBwUtils.GetMaxInfoBW(platformDataBase, true, false), 4e7);
            // Default and starting value are both written as the literal 1e7, rather than copied
            // from DefaultValue as most parameters below do.
            m_InfoBw.DefaultValue = 1e7;
            m_InfoBw.Value = 1e7;
            m_InfoBw.Accuracy = AccuracyFactory.Fixed(0);
            // Receives the whole data dictionary, not just the platform table. This is a second
            // reason m_Data must be set before this method runs.
            InfoBwUtils.SetRpgStepQuantizer(m_InfoBw, m_Data);
            m_InfoBw.RpgTicksPerRevolution = 24;
            SetScpiCommand(m_InfoBw, "[:SENSe]:EVM:BANDwidth[:RESolution]");
            SetScpiCommandAlias(m_InfoBw, "[:SENSe]:EVM:BWIDth[:RESolution]"); // Support old style command

            // CaptureInterval (or Update Rate)
            m_CaptureInterval.Key = "SetupCaptureInterval"; 
            // Minimum, maximum and default are all 1, so the only accepted capture interval is 1
            // frame. Value is taken from DefaultValue, so changing the default also changes the
            // starting value.
            m_CaptureInterval.DefaultValue = 1;
            m_CaptureInterval.MaxValue = 1;
            m_CaptureInterval.MinValue = 1;
            m_CaptureInterval.Value = m_CaptureInterval.DefaultValue;
            m_CaptureInterval.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_CaptureInterval.FormattedValueSuffix = "frames"; 
            SetScpiCommand(m_CaptureInterval, "[:SENSe]:EVM:CAPTure:TIME[:FRAMe]");


            //MeasOffset
            m_MeasOffset.Key = "SetupMeasOffset";
            // Pinned the same way at 0 frames: minimum, maximum and default are all 0.
            m_MeasOffset.DefaultValue = 0;
            m_MeasOffset.MaxValue = 0;
            m_MeasOffset.MinValue = 0;
            m_MeasOffset.Value = m_MeasOffset.DefaultValue;
            m_MeasOffset.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_MeasOffset.FormattedValueSuffix = "frames";            //MeasOffset Field
            SetScpiCommand(m_MeasOffset, ":CALCulate:EVM:SWEep:OFFSet");

            //RmsRceLimitState
            m_RmsRceLimitState.Key = "SetupRmsRceLimitState";
            m_RmsRceLimitState.DefaultValue = true;
            // Two elements, matching the <2> index in the LIMit node of the SCPI path. Every limit
            // array that follows uses the same size.
            m_RmsRceLimitState.Size = 2;
            m_RmsRceLimitState.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            // The *ParameterArray fields are registered with an extra false argument, which the
            // single parameters and lists omit. NumberOfBursts alone passes a fourth argument.
            SetScpiCommand(m_RmsRceLimitState, ":CALCulate:EVM:LIMit<2>:RRCE:STATe", false);
            //RmsRceCompositeLimit
            m_RmsRceCompositeLimit.Key = "SetupRmsRceCompositeLimit";
            // The default of 0 equals the upper bound, so the composite limit starts at the top of
            // its -100 to 0 range.
            m_RmsRceCompositeLimit.DefaultValue = 0.0;
            m_RmsRceCompositeLimit.MaximumValue = 0.0;
            m_RmsRceCompositeLimit.MinimumValue = -100.0;
            m_RmsRceCompositeLimit.Size = 2;
            m_RmsRceCompositeLimit.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_RmsRceCompositeLimit, ":CALCulate:EVM:LIMit<2>:RRCE", false);
            //RmsRceCompositeLimitState
            m_RmsRceCompositeLimitState.Key = "SetupRmsRceCompositeLimitState";
            // The composite state is bound to the ':RRCE:AUTO' node rather than a ':STATe' node,
            // and it defaults to true.
            m_RmsRceCompositeLimitState.DefaultValue = true;
            m_RmsRceCompositeLimitState.Size = 2;
            m_RmsRceCompositeLimitState.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_RmsRceCompositeLimitState, ":CALCulate:EVM:LIMit<2>:RRCE:AUTO", false);
            //IRelativeAmplitudeParameter m_RmsRceQpsk1by2Limit
            m_RmsRceQpsk1by2Limit.Key = "SetupRmsRceQpsk1by2Limit";
            // The per-modulation defaults are -15 / -18 dB for QPSK 1/2 and 3/4, -20.5 / -24 dB
            // for 16QAM 1/2 and 3/4, and -26 / -28 / -30 dB for 64QAM 1/2, 2/3 and 3/4.
            m_RmsRceQpsk1by2Limit.DefaultValue = -15.0;
            // Every per-modulation RMS limit below shares this maximum of 0 and minimum of -100.
            // Only the default and the QPSK/QA16/QA64 and R1B2/R3B4/R2B3 leaf of the SCPI path
            // change.
            m_RmsRceQpsk1by2Limit.MaximumValue = 0.0;
            m_RmsRceQpsk1by2Limit.MinimumValue = -100.0;
            m_RmsRceQpsk1by2Limit.Size = 2;
            m_RmsRceQpsk1by2Limit.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_RmsRceQpsk1by2Limit, ":CALCulate:EVM:LIMit<2>:RRCE:QPSK:R1B2", false);
            //IRelativeAmplitudeParameter m_RmsRceQpsk3by4Limit
            m_RmsRceQpsk3by4Limit.Key = "SetupRmsRceQpsk3by4Limit";
            m_RmsRceQpsk3by4Limit.DefaultValue = -18.0;
            m_RmsRceQpsk3by4Limit.MaximumValue = 0.0;
            m_RmsRceQpsk3by4Limit.MinimumValue = -100.0;
            m_RmsRceQpsk3by4Limit.Size = 2;
            m_RmsRceQpsk3by4Limit.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_RmsRceQpsk3by4Limit, ":CALCulate:EVM:LIMit<2>:RRCE:QPSK:R3B4", false);
            //IRelativeAmplitudeParameter m_RmsRce16Qam1by2Limit
            m_RmsRce16Qam1by2Limit.Key = "SetupRmsRce16Qam1by2Limit";
            m_RmsRce16Qam1by2Limit.DefaultValue = -20.5;
            m_RmsRce16Qam1by2Limit.MaximumValue = 0.0;
            m_RmsRce16Qam1by2Limit.MinimumValue = -100.0;
            m_RmsRce16Qam1by2Limit.Size = 2;
            m_RmsRce16Qam1by2Limit.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_RmsRce16Qam1by2Limit, ":CALCulate:EVM:LIMit<2>:RRCE:QA16:R1B2", false);
            //IRelativeAmplitudeParameter m_RmsRce16Qam3by4Limit
            m_RmsRce16Qam3by4Limit.Key = "SetupRmsRce16Qam3by4Limit";
            m_RmsRce16Qam3by4Limit.DefaultValue = -24.0;
            m_RmsRce16Qam3by4Limit.MaximumValue = 0.0;
            m_RmsRce16Qam3by4Limit.MinimumValue = -100.0;
            m_RmsRce16Qam3by4Limit.Size = 2;
            m_RmsRce16Qam3by4Limit.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_RmsRce16Qam3by4Limit, ":CALCulate:EVM:LIMit<2>:RRCE:QA16:R3B4", false);
            //IRelativeAmplitudeParameter m_RmsRce64Qam1by2Limit
            m_RmsRce64Qam1by2Limit.Key = "SetupRmsRce64Qam1by2Limit";
            m_RmsRce64Qam1by2Limit.DefaultValue = -26.0;
            m_RmsRce64Qam1by2Limit.MaximumValue = 0.0;
            m_RmsRce64Qam1by2Limit.MinimumValue = -100.0;
            m_RmsRce64Qam1by2Limit.Size = 2;
            m_RmsRce64Qam1by2Limit.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_RmsRce64Qam1by2Limit, ":CALCulate:EVM:LIMit<2>:RRCE:QA64:R1B2", false);
            //IRelativeAmplitudeParameter m_RmsRce64Qam2by3Limit
            m_RmsRce64Qam2by3Limit.Key = "SetupRmsRce64Qam2by3Limit";
            m_RmsRce64Qam2by3Limit.DefaultValue = -28.0;
            m_RmsRce64Qam2by3Limit.MaximumValue = 0.0;
            m_RmsRce64Qam2by3Limit.MinimumValue = -100.0;
            m_RmsRce64Qam2by3Limit.Size = 2;
            m_RmsRce64Qam2by3Limit.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_RmsRce64Qam2by3Limit, ":CALCulate:EVM:LIMit<2>:RRCE:QA64:R2B3", false);
            //IRelativeAmplitudeParameter m_RmsRce64Qam3by4Limit
            m_RmsRce64Qam3by4Limit.Key = "SetupRmsRce64Qam3by4Limit";
            m_RmsRce64Qam3by4Limit.DefaultValue = -30.0;
            m_RmsRce64Qam3by4Limit.MaximumValue = 0.0;
            m_RmsRce64Qam3by4Limit.MinimumValue = -100.0;
            m_RmsRce64Qam3by4Limit.Size = 2;
            m_RmsRce64Qam3by4Limit.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_RmsRce64Qam3by4Limit, ":CALCulate:EVM:LIMit<2>:RRCE:QA64:R3B4", false);
            //PeakRceLimit
            m_PeakRceLimit.Key = "SetupPeakRceLimit";
            // Peak and pilot limits default to 0 with their states off. By contrast, the RMS,
            // composite, frequency, time and IQ offset states default on.
            m_PeakRceLimit.DefaultValue = 0.0;
            m_PeakRceLimit.MaximumValue = 0.0;
            m_PeakRceLimit.MinimumValue = -100.0;
            m_PeakRceLimit.Size = 2;
            m_PeakRceLimit.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_PeakRceLimit, ":CALCulate:EVM:LIMit<2>:PRCE", false);
            //PeakRceLimitState
            m_PeakRceLimitState.Key = "SetupPeakRceLimitState";
            m_PeakRceLimitState.DefaultValue = false;
            m_PeakRceLimitState.Size = 2;
            m_PeakRceLimitState.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_PeakRceLimitState, ":CALCulate:EVM:LIMit<2>:PRCE:STATe", false);
            //PilotRceLimit
            m_PilotRceLimit.Key = "SetupPilotRceLimit";
            m_PilotRceLimit.DefaultValue = 0.0;
            m_PilotRceLimit.MaximumValue = 0.0;
            m_PilotRceLimit.MinimumValue = -100.0;
            m_PilotRceLimit.Size = 2;
            m_PilotRceLimit.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_PilotRceLimit, ":CALCulate:EVM:LIMit<2>:RCEPilot", false);
            //PilotRceLimitState
            m_PilotRceLimitState.Key = "SetupPilotRceLimitState";
            m_PilotRceLimitState.DefaultValue = false;
            m_PilotRceLimitState.Size = 2;
            m_PilotRceLimitState.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_PilotRceLimitState, ":CALCulate:EVM:LIMit<2>:RCEPilot:STATe", false);

            //FreqErrLimit
            m_FreqErrLimit.Key = "SetupFreqErrLimit";
            // Range is 0 to 100 with a 2.0 default. The loop below formats each element, so 2.0
            // displays with two decimals and a ppm suffix and moves in 0.1 steps, for example from
            // 2.00 to 2.10.
            m_FreqErrLimit.DefaultValue = 2.0;
            m_FreqErrLimit.MaximumValue = 100.0;
            m_FreqErrLimit.MinimumValue = 0.0;
            m_FreqErrLimit.Size = 2;
            m_FreqErrLimit.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_FreqErrLimit, ":CALCulate:EVM:LIMit<2>:FERRor", false);
            // Reads Size, so it must run after Size is set to 2. Each IDoubleParameter element
            // gets its own format, accuracy and step providers, and Fixed(2) pairs with the F2
            // format string.
            for (int i = 0; i < m_FreqErrLimit.Size; i++)
            {
                IDoubleParameter param = m_FreqErrLimit[i];
                param.FormattedValueSuffix = "ppm";
                param.FormatString = "{0:F2}";
                param.Accuracy = AccuracyFactory.Fixed(2);
                param.StepProvider = new ConstantStepProvider(0.1);
                param.RpgProvider = new ConstantStepProvider(0.1);
            }
            //FreqErrLimitState
            m_FreqErrLimitState.Key = "SetupFreqErrLimitState";
            m_FreqErrLimitState.DefaultValue = true;
            m_FreqErrLimitState.Size = 2;
            m_FreqErrLimitState.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_FreqErrLimitState, ":CALCulate:EVM:LIMit<2>:FERRor:STATe", false);

            //TIme Offset
            m_TimeOffsetLimit.Key = "SetupTimeOffsetLimit";
            // Default is 1e-6 and upper bound is 0.1. The loop below sets 1e-6 steps and
            // nine-digit fixed accuracy, which leaves enough digits to carry a sixth-decimal step.
            m_TimeOffsetLimit.DefaultValue = 1e-6;
            m_TimeOffsetLimit.MaximumValue = 0.1;
            m_TimeOffsetLimit.MinimumValue = 0.0;
            m_TimeOffsetLimit.Size = 2;
            m_TimeOffsetLimit.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_TimeOffsetLimit, ":CALCulate:EVM:LIMit<2>:TOFFset", false);
            // Same per-element pattern as the frequency-error loop, and it likewise depends on
            // Size having been set first.
            for (int i = 0; i < m_TimeOffsetLimit.Size; i++)
            {
                ITimeParameter param = m_TimeOffsetLimit[i];
                param.FormatString = "{0:A3}s";
                param.Accuracy = AccuracyFactory.Fixed(9);
                param.StepProvider = new ConstantStepProvider(0.000001);
                param.RpgProvider = new ConstantStepProvider(0.000001);
            }

            //TIme OffsetState
            m_TimeOffsetLimitState.Key = "SetupTimeOffsetLimitState";
            m_TimeOffsetLimitState.DefaultValue = true;
            m_TimeOffsetLimitState.Size = 2;
            m_TimeOffsetLimitState.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_TimeOffsetLimitState, ":CALCulate:EVM:LIMit<2>:TOFFset:STATe", false);

            //IqOffsetLimit
            m_IqOffsetLimit.Key = "SetupIqOffsetLimit";
            // The IQ offset limit defaults to -15 with its state on, within the shared -100 to 0
            // range.
            m_IqOffsetLimit.DefaultValue = -15.0;
            m_IqOffsetLimit.MaximumValue = 0.0;
            m_IqOffsetLimit.MinimumValue = -100.0;
            m_IqOffsetLimit.Size = 2;
            m_IqOffsetLimit.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_IqOffsetLimit, ":CALCulate:EVM:LIMit<2>:IQOFfset", false);
            //IqOffsetLimitState
            m_IqOffsetLimitState.Key = "SetupIqOffsetLimitState";
            m_IqOffsetLimitState.DefaultValue = true;
            m_IqOffsetLimitState.Size = 2;
            m_IqOffsetLimitState.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_IqOffsetLimitState, ":CALCulate:EVM:LIMit<2>:IQOFfset:STATe", false);

            //AbsSpecOffset
            m_AbsSpecOffset.Key = "SetupAbsSpecOffset";
            // The offset selector gets a key, a default of OffsetA and a save/recall mode, but no
            // SCPI command here. The Diff selector below is set up the same way.
            m_AbsSpecOffset.DefaultValue = SpecFlatnessOffset.OffsetA;
            m_AbsSpecOffset.Value = m_AbsSpecOffset.DefaultValue;
            m_AbsSpecOffset.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;

            //AbsSpecState
            m_AbsSpecState.Key = "SetupAbsSpecState";
            // Each Abs list array sets CustomerVisible, an empty DisabledErrorMessage, a
            // save/recall mode and Size 2 in the same order. Only the element type, the default
            // list and the SCPI leaf vary.
            m_AbsSpecState.CustomerVisible = true;
            m_AbsSpecState.DisabledErrorMessage = "";
            m_AbsSpecState.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_AbsSpecState.Size = 2;
            // The element type is assigned to both indices explicitly after Size is set, so Size
            // must precede these lines. A larger Size would leave the extra elements without the
            // assignments made here.
            m_AbsSpecState[0].ElementType = new BooleanParameter();
            m_AbsSpecState[1].ElementType = new BooleanParameter();
            // The default list has six entries while the array has two elements. The first two
            // entries are on and the other four off, matching the two non-zero sub-carrier ranges
            // in the start and stop defaults below.
            m_AbsSpecState.DefaultValue = new ListValue(new bool[] { true, true, false, false, false, false });
            SetScpiCommand(m_AbsSpecState, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:ABS:OFFSet:LIST:SUBCarrier:STATe", false);

            //AbsSpecStartSubCarrier
            m_AbsSpecStartSubCarrier.Key = "SetupAbsSpecStartSubCarrier";
            m_AbsSpecStartSubCarrier.CustomerVisible = true;
            m_AbsSpecStartSubCarrier.DisabledErrorMessage = "";
            m_AbsSpecStartSubCarrier.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_AbsSpecStartSubCarrier.Size = 2;
            m_AbsSpecStartSubCarrier[0].ElementType = new IntParameter();
            m_AbsSpecStartSubCarrier[1].ElementType = new IntParameter();
            // Paired with the stop defaults {210, 420, ...}, this gives two ranges: sub-carriers 1
            // to 210 and 210 to 420. The remaining four entries are 0, and their states are false.
            m_AbsSpecStartSubCarrier.DefaultValue = new ListValue(new int[] { 1, 210, 0, 0, 0, 0 });
            SetScpiCommand(m_AbsSpecStartSubCarrier, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:ABS:OFFSet:LIST:SUBCarrier:STARt", false);

            //AbsSpecStopSubCarrier
            m_AbsSpecStopSubCarrier.Key = "SetupAbsSpecStopSubCarrier";
            m_AbsSpecStopSubCarrier.CustomerVisible = true;
            m_AbsSpecStopSubCarrier.DisabledErrorMessage = "";
            m_AbsSpecStopSubCarrier.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_AbsSpecStopSubCarrier.Size = 2;
            m_AbsSpecStopSubCarrier[0].ElementType = new IntParameter();
            m_AbsSpecStopSubCarrier[1].ElementType = new IntParameter();
            m_AbsSpecStopSubCarrier.DefaultValue = new ListValue(new int[] { 210, 420, 0, 0, 0, 0 });
            SetScpiCommand(m_AbsSpecStopSubCarrier, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:ABS:OFFSet:LIST:SUBCarrier:STOP", false);

            //AbsSpecSide
            m_AbsSpecSide.Key = "SetupAbsSpecSide";
            m_AbsSpecSide.CustomerVisible = true;
            m_AbsSpecSide.DisabledErrorMessage = "";
            m_AbsSpecSide.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_AbsSpecSide.Size = 2;
            m_AbsSpecSide[0].ElementType = new EnumParameter<LimitOffsetSide>(true);
            m_AbsSpecSide[1].ElementType = new EnumParameter<LimitOffsetSide>(true);
            // All six entries default to Both.
            m_AbsSpecSide.DefaultValue = new ListValue(new LimitOffsetSide[] { LimitOffsetSide.Both, LimitOffsetSide.Both, LimitOffsetSide.Both, LimitOffsetSide.Both, LimitOffsetSide.Both, LimitOffsetSide.Both });
            SetScpiCommand(m_AbsSpecSide, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:ABS:OFFSet:LIST:SIDE", false);

            //AbsSpecUpperMaskStart
            m_AbsSpecUpperMaskStart.Key = "SetupAbsSpecUpperMaskStart";
            m_AbsSpecUpperMaskStart.CustomerVisible = true;
            m_AbsSpecUpperMaskStart.DisabledErrorMessage = "";
            m_AbsSpecUpperMaskStart.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            // Unlike the boolean, integer and enum lists, the double-valued mask lists set no
            // ElementType here.
            m_AbsSpecUpperMaskStart.Size = 2;
            // Upper mask start and stop both default to 2.0 for the two enabled ranges and 0.0 for
            // the other four entries.
            m_AbsSpecUpperMaskStart.DefaultValue = new ListValue(new double[] { 2.0, 2.0, 0.0, 0.0, 0.0, 0.0 });
            SetScpiCommand(m_AbsSpecUpperMaskStart, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:ABS:OFFSet:LIST:UPPer:STARt", false);

            //AbsSpecUpperMaskState
            m_AbsSpecUpperMaskState.Key = "SetupAbsSpecUpperMaskState";
            m_AbsSpecUpperMaskState.CustomerVisible = true;
            m_AbsSpecUpperMaskState.DisabledErrorMessage = "";
            m_AbsSpecUpperMaskState.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_AbsSpecUpperMaskState.Size = 2;
            m_AbsSpecUpperMaskState[0].ElementType = new BooleanParameter();
            m_AbsSpecUpperMaskState[1].ElementType = new BooleanParameter();
            m_AbsSpecUpperMaskState.DefaultValue = new ListValue(new bool[] { true, true, false, false, false, false });
            SetScpiCommand(m_AbsSpecUpperMaskState, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:ABS:OFFSet:LIST:UPPer:STATe", false);

            //AbsSpecUpperMaskStop
            m_AbsSpecUpperMaskStop.Key = "SetupAbsSpecUpperMaskStop";
            m_AbsSpecUpperMaskStop.CustomerVisible = true;
            m_AbsSpecUpperMaskStop.DisabledErrorMessage = "";
            m_AbsSpecUpperMaskStop.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_AbsSpecUpperMaskStop.Size = 2;
            m_AbsSpecUpperMaskStop.DefaultValue = new ListValue(new double[] { 2.0, 2.0, 0.0, 0.0, 0.0, 0.0 });
            SetScpiCommand(m_AbsSpecUpperMaskStop, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:ABS:OFFSet:LIST:UPPer:STOP", false);

            //AbsSpecUpperMaskStopAuto
            m_AbsSpecUpperMaskStopAuto.Key = "SetupAbsSpecUpperMaskStopAuto";
            m_AbsSpecUpperMaskStopAuto.CustomerVisible = true;
            m_AbsSpecUpperMaskStopAuto.DisabledErrorMessage = "";
            m_AbsSpecUpperMaskStopAuto.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_AbsSpecUpperMaskStopAuto.Size = 2;
            m_AbsSpecUpperMaskStopAuto[0].ElementType = new EnumParameter<ManualAuto>(true);
            m_AbsSpecUpperMaskStopAuto[1].ElementType = new EnumParameter<ManualAuto>(true);
            // Stop-auto defaults to Auto for all six entries, on both the upper and the lower
            // mask.
            m_AbsSpecUpperMaskStopAuto.DefaultValue = new ListValue(new ManualAuto[] { ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto });
            SetScpiCommand(m_AbsSpecUpperMaskStopAuto, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:ABS:OFFSet:LIST:UPPer:STOP:AUTO", false);

            //AbsSpecLowerMaskStart
            m_AbsSpecLowerMaskStart.Key = "SetupAbsSpecLowerMaskStart";
            m_AbsSpecLowerMaskStart.CustomerVisible = true;
            m_AbsSpecLowerMaskStart.DisabledErrorMessage = "";
            m_AbsSpecLowerMaskStart.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_AbsSpecLowerMaskStart.Size = 2;
            // Lower mask start and stop both default to -2.0 for the first range and -4.0 for the
            // second. Since start equals stop, each range's limits are flat: +2/-2 for the first
            // range and +2/-4 for the second.
            m_AbsSpecLowerMaskStart.DefaultValue = new ListValue(new double[] { -2.0, -4.0, 0.0, 0.0, 0.0, 0.0 });
            SetScpiCommand(m_AbsSpecLowerMaskStart, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:ABS:OFFSet:LIST:LOWer:STARt", false);

            //AbsSpecLowerMaskState
            m_AbsSpecLowerMaskState.Key = "SetupAbsSpecLowerMaskState";
            m_AbsSpecLowerMaskState.CustomerVisible = true;
            m_AbsSpecLowerMaskState.DisabledErrorMessage = "";
            m_AbsSpecLowerMaskState.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_AbsSpecLowerMaskState.Size = 2;
            m_AbsSpecLowerMaskState[0].ElementType = new BooleanParameter();
            m_AbsSpecLowerMaskState[1].ElementType = new BooleanParameter();
            m_AbsSpecLowerMaskState.DefaultValue = new ListValue(new bool[] { true, true, false, false, false, false });
            SetScpiCommand(m_AbsSpecLowerMaskState, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:ABS:OFFSet:LIST:LOWer:STATe", false);

            //AbsSpecLowerMaskStop
            m_AbsSpecLowerMaskStop.Key = "SetupAbsSpecLowerMaskStop";
            m_AbsSpecLowerMaskStop.CustomerVisible = true;
            m_AbsSpecLowerMaskStop.DisabledErrorMessage = "";
            m_AbsSpecLowerMaskStop.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_AbsSpecLowerMaskStop.Size = 2;
            m_AbsSpecLowerMaskStop.DefaultValue = new ListValue(new double[] { -2.0, -4.0, 0.0, 0.0, 0.0, 0.0 });
            SetScpiCommand(m_AbsSpecLowerMaskStop, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:ABS:OFFSet:LIST:LOWer:STOP", false);

            //AbsSpecLowerMaskStopAuto
            m_AbsSpecLowerMaskStopAuto.Key = "SetupAbsSpecLowerMaskStopAuto";
            m_AbsSpecLowerMaskStopAuto.CustomerVisible = true;
            m_AbsSpecLowerMaskStopAuto.DisabledErrorMessage = "";
            m_AbsSpecLowerMaskStopAuto.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_AbsSpecLowerMaskStopAuto.Size = 2;
            m_AbsSpecLowerMaskStopAuto[0].ElementType = new EnumParameter<ManualAuto>(true);
            m_AbsSpecLowerMaskStopAuto[1].ElementType = new EnumParameter<ManualAuto>(true);
            m_AbsSpecLowerMaskStopAuto.DefaultValue = new ListValue(new ManualAuto[] { ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto });
            SetScpiCommand(m_AbsSpecLowerMaskStopAuto, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:ABS:OFFSet:LIST:LOWer:STOP:AUTO", false);

            // Diff
            //DiffSpecOffset
            m_DiffSpecOffset.Key = "SetupDiffSpecOffset";
            m_DiffSpecOffset.DefaultValue = SpecFlatnessOffset.OffsetA;
            m_DiffSpecOffset.Value = m_DiffSpecOffset.DefaultValue;
            m_DiffSpecOffset.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;

            //DiffSpecState
            m_DiffSpecState.Key = "SetupDiffSpecState";
            m_DiffSpecState.CustomerVisible = true;
            m_DiffSpecState.DisabledErrorMessage = "";
            m_DiffSpecState.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_DiffSpecState.Size = 2;
            m_DiffSpecState[0].ElementType = new BooleanParameter();
            m_DiffSpecState[1].ElementType = new BooleanParameter();
            // Only the first Diff range is on by default. Its start of 1 and stop of 420 cover the
            // same span that the two Abs ranges split at 210.
            m_DiffSpecState.DefaultValue = new ListValue(new bool[] { true, false, false, false, false, false });
            SetScpiCommand(m_DiffSpecState, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:DIFF:OFFSet:LIST:SUBCarrier:STATe", false);

            //DiffSpecStartSubCarrier
            m_DiffSpecStartSubCarrier.Key = "SetupDiffSpecStartSubCarrier";
            m_DiffSpecStartSubCarrier.CustomerVisible = true;
            m_DiffSpecStartSubCarrier.DisabledErrorMessage = "";
            m_DiffSpecStartSubCarrier.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_DiffSpecStartSubCarrier.Size = 2;
            m_DiffSpecStartSubCarrier[0].ElementType = new IntParameter();
            m_DiffSpecStartSubCarrier[1].ElementType = new IntParameter();
            m_DiffSpecStartSubCarrier.DefaultValue = new ListValue(new int[] { 1, 0, 0, 0, 0, 0 });
            SetScpiCommand(m_DiffSpecStartSubCarrier, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:DIFF:OFFSet:LIST:SUBCarrier:STARt", false);

            //DiffSpecStopSubCarrier
            m_DiffSpecStopSubCarrier.Key = "SetupDiffSpecStopSubCarrier";
            m_DiffSpecStopSubCarrier.CustomerVisible = true;
            m_DiffSpecStopSubCarrier.DisabledErrorMessage = "";
            m_DiffSpecStopSubCarrier.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_DiffSpecStopSubCarrier.Size = 2;
            m_DiffSpecStopSubCarrier[0].ElementType = new IntParameter();
            m_DiffSpecStopSubCarrier[1].ElementType = new IntParameter();
            m_DiffSpecStopSubCarrier.DefaultValue = new ListValue(new int[] { 420, 0, 0, 0, 0, 0 });
            SetScpiCommand(m_DiffSpecStopSubCarrier, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:DIFF:OFFSet:LIST:SUBCarrier:STOP", false);

            //DiffSpecSide
            m_DiffSpecSide.Key = "SetupDiffSpecSide";
            m_DiffSpecSide.CustomerVisible = true;
            m_DiffSpecSide.DisabledErrorMessage = "";
            m_DiffSpecSide.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_DiffSpecSide.Size = 2;
            m_DiffSpecSide[0].ElementType = new EnumParameter<LimitOffsetSide>(true);
            m_DiffSpecSide[1].ElementType = new EnumParameter<LimitOffsetSide>(true);
            m_DiffSpecSide.DefaultValue = new ListValue(new LimitOffsetSide[] { LimitOffsetSide.Both, LimitOffsetSide.Both, LimitOffsetSide.Both, LimitOffsetSide.Both, LimitOffsetSide.Both, LimitOffsetSide.Both });
            SetScpiCommand(m_DiffSpecSide, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:DIFF:OFFSet:LIST:SIDE", false);

            //DiffSpecUpperMaskStart
            m_DiffSpecUpperMaskStart.Key = "SetupDiffSpecUpperMaskStart";
            m_DiffSpecUpperMaskStart.CustomerVisible = true;
            m_DiffSpecUpperMaskStart.DisabledErrorMessage = "";
            m_DiffSpecUpperMaskStart.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_DiffSpecUpperMaskStart.Size = 2;
            // Diff masks default to +0.4 upper and -0.4 lower for all six entries, at both start
            // and stop. The Abs masks, by contrast, leave their unused entries at 0.
            m_DiffSpecUpperMaskStart.DefaultValue = new ListValue(new double[] { 0.4, 0.4, 0.4, 0.4, 0.4, 0.4 });
            SetScpiCommand(m_DiffSpecUpperMaskStart, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:DIFF:OFFSet:LIST:UPPer:STARt", false);

            //DiffSpecUpperMaskState
            m_DiffSpecUpperMaskState.Key = "SetupDiffSpecUpperMaskState";
            m_DiffSpecUpperMaskState.CustomerVisible = true;
            m_DiffSpecUpperMaskState.DisabledErrorMessage = "";
            m_DiffSpecUpperMaskState.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_DiffSpecUpperMaskState.Size = 2;
            m_DiffSpecUpperMaskState[0].ElementType = new BooleanParameter();
            m_DiffSpecUpperMaskState[1].ElementType = new BooleanParameter();
            m_DiffSpecUpperMaskState.DefaultValue = new ListValue(new bool[] { true, false, false, false, false, false });
            SetScpiCommand(m_DiffSpecUpperMaskState, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:DIFF:OFFSet:LIST:UPPer:STATe", false);

            //DiffSpecUpperMaskStop
            m_DiffSpecUpperMaskStop.Key = "SetupDiffSpecUpperMaskStop";
            m_DiffSpecUpperMaskStop.CustomerVisible = true;
            m_DiffSpecUpperMaskStop.DisabledErrorMessage = "";
            m_DiffSpecUpperMaskStop.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_DiffSpecUpperMaskStop.Size = 2;
            m_DiffSpecUpperMaskStop.DefaultValue = new ListValue(new double[] { 0.4, 0.4, 0.4, 0.4, 0.4, 0.4 });
            SetScpiCommand(m_DiffSpecUpperMaskStop, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:DIFF:OFFSet:LIST:UPPer:STOP", false);

            //DiffSpecUpperMaskStopAuto
            m_DiffSpecUpperMaskStopAuto.Key = "SetupDiffSpecUpperMaskStopAuto";
            m_DiffSpecUpperMaskStopAuto.CustomerVisible = true;
            m_DiffSpecUpperMaskStopAuto.DisabledErrorMessage = "";
            m_DiffSpecUpperMaskStopAuto.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_DiffSpecUpperMaskStopAuto.Size = 2;
            m_DiffSpecUpperMaskStopAuto[0].ElementType = new EnumParameter<ManualAuto>(true);
            m_DiffSpecUpperMaskStopAuto[1].ElementType = new EnumParameter<ManualAuto>(true);
            m_DiffSpecUpperMaskStopAuto.DefaultValue = new ListValue(new ManualAuto[] { ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto });
            SetScpiCommand(m_DiffSpecUpperMaskStopAuto, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:DIFF:OFFSet:LIST:UPPer:STOP:AUTO", false);

            //DiffSpecLowerMaskStart
            m_DiffSpecLowerMaskStart.Key = "SetupDiffSpecLowerMaskStart";
            m_DiffSpecLowerMaskStart.CustomerVisible = true;
            m_DiffSpecLowerMaskStart.DisabledErrorMessage = "";
            m_DiffSpecLowerMaskStart.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_DiffSpecLowerMaskStart.Size = 2;
            m_DiffSpecLowerMaskStart.DefaultValue = new ListValue(new double[] { -0.4, -0.4, -0.4, -0.4, -0.4, -0.4 });
            SetScpiCommand(m_DiffSpecLowerMaskStart, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:DIFF:OFFSet:LIST:LOWer:STARt", false);

            //DiffSpecLowerMaskState
            m_DiffSpecLowerMaskState.Key = "SetupDiffSpecLowerMaskState";
            m_DiffSpecLowerMaskState.CustomerVisible = true;
            m_DiffSpecLowerMaskState.DisabledErrorMessage = "";
            m_DiffSpecLowerMaskState.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_DiffSpecLowerMaskState.Size = 2;
            m_DiffSpecLowerMaskState[0].ElementType = new BooleanParameter();
            m_DiffSpecLowerMaskState[1].ElementType = new BooleanParameter();
            m_DiffSpecLowerMaskState.DefaultValue = new ListValue(new bool[] { true, false, false, false, false, false });
            SetScpiCommand(m_DiffSpecLowerMaskState, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:DIFF:OFFSet:LIST:LOWer:STATe", false);

            //DiffSpecLowerMaskStop
            m_DiffSpecLowerMaskStop.Key = "SetupDiffSpecLowerMaskStop";
            m_DiffSpecLowerMaskStop.CustomerVisible = true;
            m_DiffSpecLowerMaskStop.DisabledErrorMessage = "";
            m_DiffSpecLowerMaskStop.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_DiffSpecLowerMaskStop.Size = 2;
            m_DiffSpecLowerMaskStop.DefaultValue = new ListValue(new double[] { -0.4, -0.4, -0.4, -0.4, -0.4, -0.4 });
            SetScpiCommand(m_DiffSpecLowerMaskStop, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:DIFF:OFFSet:LIST:LOWer:STOP", false);

            //DiffSpecLowerMaskStopAuto
            m_DiffSpecLowerMaskStopAuto.Key = "SetupDiffSpecLowerMaskStopAuto";
            m_DiffSpecLowerMaskStopAuto.CustomerVisible = true;
            m_DiffSpecLowerMaskStopAuto.DisabledErrorMessage = "";
            m_DiffSpecLowerMaskStopAuto.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_DiffSpecLowerMaskStopAuto.Size = 2;
            m_DiffSpecLowerMaskStopAuto[0].ElementType = new EnumParameter<ManualAuto>(true);
            m_DiffSpecLowerMaskStopAuto[1].ElementType = new EnumParameter<ManualAuto>(true);
            m_DiffSpecLowerMaskStopAuto.DefaultValue = new ListValue(new ManualAuto[] { ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto, ManualAuto.Auto });
            SetScpiCommand(m_DiffSpecLowerMaskStopAuto, ":CALCulate:EVM:LIMit<2>:SPECtrum:AMPFlatness:DIFF:OFFSet:LIST:LOWer:STOP:AUTO", false);

            //BurstMapSelect
            m_BurstMapSelect.Key = "SetupBurstMapSelect";
            m_BurstMapSelect.DefaultValue = BurstMapSelection.CustomMap;
            m_BurstMapSelect.Value = m_BurstMapSelect.DefaultValue;
            m_BurstMapSelect.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_BurstMapSelect, ":CALCulate:EVM:MAP:SELect:TYPE");

            //CustomMapName
            m_CustomMapName.Key = "SetupCustomMapName";
            // Names are capped at 15 characters, and the 10-character default "DefaultMap" fits.
            // No save/recall mode is set on this parameter, unlike its neighbours.
            m_CustomMapName.MaximumLength = 15;
            m_CustomMapName.DefaultValue = "DefaultMap";
            m_CustomMapName.Value = "DefaultMap";
            SetScpiCommand(m_CustomMapName, ":CALCulate:EVM:MAP:CUSTom:NAME");

            //AutoDetectCodingType
            m_AutoDetectCodingType.Key = "SetupAutoDetectCodingType";
            m_AutoDetectCodingType.DefaultValue = AutoDetectCodingType.CC;
            m_AutoDetectCodingType.Value = m_AutoDetectCodingType.DefaultValue;
            m_AutoDetectCodingType.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_AutoDetectCodingType, ":CALCulate:EVM:MAP:SELect:FECCode");

            //DiucProfile
            EnumMemberInfoHashtable ht = new EnumMemberInfoHashtable();
            ht.Add(new EnumMemberInfo(DcdModCodeType.QpskCc1_2,   EnumUtils.GetGuiName(DcdModCodeType.QpskCc1_2),  EnumUtils.GetScpiName(DcdModCodeType.QpskCc1_2),   true, true));
            ht.Add(new EnumMemberInfo(DcdModCodeType.QpskCc3_4,   EnumUtils.GetGuiName(DcdModCodeType.QpskCc3_4),  EnumUtils.GetScpiName(DcdModCodeType.QpskCc3_4),   true, true));
            ht.Add(new EnumMemberInfo(DcdModCodeType.QpskCtc1_2,  EnumUtils.GetGuiName(DcdModCodeType.QpskCtc1_2), EnumUtils.GetScpiName(DcdModCodeType.QpskCtc1_2),  true, true));
            ht.Add(new EnumMemberInfo(DcdModCodeType.QpskCtc3_4,  EnumUtils.GetGuiName(DcdModCodeType.QpskCtc3_4), EnumUtils.GetScpiName(DcdModCodeType.QpskCtc3_4),  true, true));
            ht.Add(new EnumMemberInfo(DcdModCodeType.Qam16Cc1_2,  EnumUtils.GetGuiName(DcdModCodeType.Qam16Cc1_2), EnumUtils.GetScpiName(DcdModCodeType.Qam16Cc1_2),  true, true));
            ht.Add(new EnumMemberInfo(DcdModCodeType.Qam16Cc3_4,  EnumUtils.GetGuiName(DcdModCodeType.Qam16Cc3_4), EnumUtils.GetScpiName(DcdModCodeType.Qam16Cc3_4),  true, true));
            ht.Add(new EnumMemberInfo(DcdModCodeType.Qam16Ctc1_2, EnumUtils.GetGuiName(DcdModCodeType.Qam16Ctc1_2), EnumUtils.GetScpiName(DcdModCodeType.Qam16Ctc1_2), true, true));
            ht.Add(new EnumMemberInfo(DcdModCodeType.Qam16Ctc3_4, EnumUtils.GetGuiName(DcdModCodeType.Qam16Ctc3_4), EnumUtils.GetScpiName(DcdModCodeType.Qam16Ctc3_4), true, true));
            ht.Add(new EnumMemberInfo(DcdModCodeType.Qam64Cc1_2,  EnumUtils.GetGuiName(DcdModCodeType.Qam64Cc1_2), EnumUtils.GetScpiName(DcdModCodeType.Qam64Cc1_2),  true, true));
            ht.Add(new EnumMemberInfo(DcdModCodeType.Qam64Cc2_3,  EnumUtils.GetGuiName(DcdModCodeType.Qam64Cc2_3), EnumUtils.GetScpiName(DcdModCodeType.Qam64Cc2_3),  true, true));
            ht.Add(new EnumMemberInfo(DcdModCodeType.Qam64Cc3_4,  EnumUtils.GetGuiName(DcdModCodeType.Qam64Cc3_4), EnumUtils.GetScpiName(DcdModCodeType.Qam64Cc3_4),  true, true));
            ht.Add(new EnumMemberInfo(DcdModCodeType.Qam64Ctc1_2, EnumUtils.GetGuiName(DcdModCodeType.Qam64Ctc1_2),EnumUtils.GetScpiName(DcdModCodeType.Qam64Ctc1_2), true, true));
            ht.Add(new EnumMemberInfo(DcdModCodeType.Qam64Ctc2_3, EnumUtils.GetGuiName(DcdModCodeType.Qam64Ctc2_3),EnumUtils.GetScpiName(DcdModCodeType.Qam64Ctc2_3), true, true));
            ht.Add(new EnumMemberInfo(DcdModCodeType.Qam64Ctc3_4, EnumUtils.GetGuiName(DcdModCodeType.Qam64Ctc3_4),EnumUtils.GetScpiName(DcdModCodeType.Qam64Ctc3_4), true, true));
            ht.Add(new EnumMemberInfo(DcdModCodeType.Qam64Ctc5_6, EnumUtils.GetGuiName(DcdModCodeType.Qam64Ctc5_6),EnumUtils.GetScpiName(DcdModCodeType.Qam64Ctc5_6), true, true));
            // Replaces the field's initializer instance with an array typed to DcdModCodeType over
            // the table above. The Key, Size and defaults that follow apply to this new instance,
            // so they must stay after this line.
            m_DiucProfiles = new EnumParameterArray<DcdModCodeType>(ht, true);
            m_DiucProfiles.Key = "SetupDiucProfiles";
            // Twelve elements, matching the <12> index in the SCPI path. The loop reads Size, so
            // Size has to be set first, and each element starts at QpskCc1_2.
            m_DiucProfiles.Size = 12;
            for (int i = 0; i < m_DiucProfiles.Size; i++)
            {
                m_DiucProfiles[i].DefaultValue = DcdModCodeType.QpskCc1_2;
                m_DiucProfiles[i].Value = m_DiucProfiles[i].DefaultValue;

            }
            SetScpiCommand(m_DiucProfiles, ":CALCulate:EVM:DIUC<12>:CODE:TYPE[:SELect]", false);

            //BurstAnalysisMethod
            m_BurstAnalysisMethod.Key = "SetupBurstAnalysisMethod";
            m_BurstAnalysisMethod.DefaultValue = BurstAnalysisMethod.BurstMap;
            m_BurstAnalysisMethod.Value = m_BurstAnalysisMethod.DefaultValue;
            m_BurstAnalysisMethod.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_BurstAnalysisMethod, ":CALCulate:EVM:BURSt:TYPE[:SELect]");

            //UseDefinedBoostingLevel
            m_UseDefinedBoostingLevel.Key = "SetupUseDefinedBoostingLevel";
            m_UseDefinedBoostingLevel.DefaultValue = true;
            m_UseDefinedBoostingLevel.Value = m_UseDefinedBoostingLevel.DefaultValue;
            m_UseDefinedBoostingLevel.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_UseDefinedBoostingLevel, ":CALCulate:EVM:BURSt:POWer:MAP");

            //ZoneNumber
            m_ZoneNumber.Key = "SetupZoneNumber";
            // Only a minimum of 1 is set here; no maximum is given, unlike the zone offset and
            // interval, which are capped at 500.
            m_ZoneNumber.DefaultValue = 1;
            m_ZoneNumber.MinValue = 1;
            m_ZoneNumber.Value = m_ZoneNumber.DefaultValue;
            m_ZoneNumber.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_ZoneNumber, ":CALCulate:EVM:ZONE");

            //ZoneOffset
            m_ZoneOffset.Key = "SetupZoneOffset";
            // Range is 0 to 500 with a default of 1. DisplayName is reached through the
            // IDataObject interface, hence the cast on the next line.
            m_ZoneOffset.DefaultValue = 1;
            m_ZoneOffset.MaxValue = 500;
            m_ZoneOffset.MinValue = 0;
            m_ZoneOffset.Value = m_ZoneOffset.DefaultValue;
            ((IDataObject)m_ZoneOffset).DisplayName = "Zone Offset";
            m_ZoneOffset.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_ZoneOffset, ":CALCulate:EVM:ZONE:OFFSet");

            //ZoneOffsetAuto
            m_ZoneOffsetAuto.Key = "SetupZoneOffsetAuto";
            // The Auto flag is on by default and hidden (CustomerVisible false), yet it still has
            // its own ':AUTO' SCPI node.
            m_ZoneOffsetAuto.DefaultValue = true;
            m_ZoneOffsetAuto.Value = m_ZoneOffsetAuto.DefaultValue;
            m_ZoneOffsetAuto.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_ZoneOffsetAuto.CustomerVisible = false;
            SetScpiCommand(m_ZoneOffsetAuto, ":CALCulate:EVM:ZONE:OFFSet:AUTO");

            //ZoneInterval
            m_ZoneInterval.Key = "SetupZoneInterval";
            // Range is 1 to 500 with a default of 2. An interval of 0 falls below the minimum,
            // while the offset above may be 0.
            m_ZoneInterval.DefaultValue = 2;
            m_ZoneInterval.MaxValue = 500;
            m_ZoneInterval.MinValue = 1;
            m_ZoneInterval.Value = m_ZoneInterval.DefaultValue;
            ((IDataObject)m_ZoneInterval).DisplayName = "Zone Interval";
            m_ZoneInterval.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_ZoneInterval, ":CALCulate:EVM:ZONE:INTerval");

            //ZoneIntervalAuto
            m_ZoneIntervalAuto.Key = "SetupZoneIntervalAuto";
            m_ZoneIntervalAuto.DefaultValue = true;
            m_ZoneIntervalAuto.Value = m_ZoneIntervalAuto.DefaultValue;
            m_ZoneIntervalAuto.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_ZoneIntervalAuto.CustomerVisible = false;
            SetScpiCommand(m_ZoneIntervalAuto, ":CALCulate:EVM:ZONE:INTerval:AUTO");
            
            //DataBurstSelect
            m_DataBurstSelect.Key = "SetupDataBurstSelect";
            // Each list entry is a boolean. Default and starting value are both a one-entry list
            // holding true, built as separate ListValue objects.
            m_DataBurstSelect.ElementType = new BooleanParameter();
            m_DataBurstSelect.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_DataBurstSelect.DefaultValue = new ListValue(new bool[] { true });
            m_DataBurstSelect.Value = new ListValue(new bool[] { true });
            SetScpiCommand(m_DataBurstSelect, ":CALCulate:EVM:BURSt:STATe");

            //PanelDataBurstSelectIndex
            m_PanelDataBurstSelectIndex.Key = "PanelDataBurstSelectIndex";
            // The index is pinned at 1 by equal minimum and maximum. Neither panel field gets a
            // save/recall mode or a SCPI command.
            m_PanelDataBurstSelectIndex.DefaultValue = 1;
            m_PanelDataBurstSelectIndex.Value = 1;
            m_PanelDataBurstSelectIndex.MinValue = 1;
            m_PanelDataBurstSelectIndex.MaxValue = 1;

            //PanelDataBurstSelectState
            m_PanelDataBurstSelectState.Key = "PanelDataBurstSelectState";
            m_PanelDataBurstSelectState.DefaultValue = true;
            m_PanelDataBurstSelectState.Value = true;

            //SingleBurstSubChanOffsetBs
            m_SingleBurstSubChanOffsetBs.Key = "SetupSingleBurstSubChanOffsetBs";
            // Offsets allow 0 to 500 starting from 0, while the interval parameters below start at
            // 1. The same bounds are applied to the Bs and Ms copies.
            m_SingleBurstSubChanOffsetBs.DefaultValue = 0;
            m_SingleBurstSubChanOffsetBs.MaxValue = 500;
            m_SingleBurstSubChanOffsetBs.MinValue = 0;
            m_SingleBurstSubChanOffsetBs.Value = m_SingleBurstSubChanOffsetBs.DefaultValue;
            m_SingleBurstSubChanOffsetBs.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_SingleBurstSubChanOffsetBs, ":CALCulate:EVM:BURSt:SUBChannel:OFFSet");

            //SingleBurstSubChanOffsetMs
            m_SingleBurstSubChanOffsetMs.Key = "SetupSingleBurstSubChanOffsetMs";
            m_SingleBurstSubChanOffsetMs.DefaultValue = 0;
            m_SingleBurstSubChanOffsetMs.MaxValue = 500;
            m_SingleBurstSubChanOffsetMs.MinValue = 0;
            m_SingleBurstSubChanOffsetMs.Value = m_SingleBurstSubChanOffsetMs.DefaultValue;
            m_SingleBurstSubChanOffsetMs.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_SingleBurstSubChanOffsetMs, ":CALCulate:EVM:BURSt2:SUBChannel:OFFSet");

            //SingleBurstSubChanIntervalBs
            m_SingleBurstSubChanIntervalBs.Key = "SetupSingleBurstSubChanIntervalBs";
            m_SingleBurstSubChanIntervalBs.DefaultValue = 1;
            m_SingleBurstSubChanIntervalBs.MaxValue = 500;
            m_SingleBurstSubChanIntervalBs.MinValue = 1;
            m_SingleBurstSubChanIntervalBs.Value = m_SingleBurstSubChanIntervalBs.DefaultValue;
            m_SingleBurstSubChanIntervalBs.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_SingleBurstSubChanIntervalBs, ":CALCulate:EVM:BURSt:SUBChannel:INTerval");

            //SingleBurstSubChanIntervalMs
            m_SingleBurstSubChanIntervalMs.Key = "SetupSingleBurstSubChanIntervalMs";
            m_SingleBurstSubChanIntervalMs.DefaultValue = 1;
            m_SingleBurstSubChanIntervalMs.MaxValue = 500;
            m_SingleBurstSubChanIntervalMs.MinValue = 1;
            m_SingleBurstSubChanIntervalMs.Value = m_SingleBurstSubChanIntervalMs.DefaultValue;
            m_SingleBurstSubChanIntervalMs.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_SingleBurstSubChanIntervalMs, ":CALCulate:EVM:BURSt2:SUBChannel:INTerval");

            //SingleBurstSymbolOffsetBs
            m_SingleBurstSymbolOffsetBs.Key = "SetupSingleBurstSymbolOffsetBs";
            m_SingleBurstSymbolOffsetBs.DefaultValue = 0;
            m_SingleBurstSymbolOffsetBs.MaxValue = 500;
            m_SingleBurstSymbolOffsetBs.MinValue = 0;
            m_SingleBurstSymbolOffsetBs.Value = m_SingleBurstSymbolOffsetBs.DefaultValue;
            m_SingleBurstSymbolOffsetBs.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_SingleBurstSymbolOffsetBs, ":CALCulate:EVM:BURSt:SYMBol:OFFSet");

            //SingleBurstSymbolOffsetMs
            m_SingleBurstSymbolOffsetMs.Key = "SetupSingleBurstSymbolOffsetMs";
            m_SingleBurstSymbolOffsetMs.DefaultValue = 0;
            m_SingleBurstSymbolOffsetMs.MaxValue = 500;
            m_SingleBurstSymbolOffsetMs.MinValue = 0;
            m_SingleBurstSymbolOffsetMs.Value = m_SingleBurstSymbolOffsetMs.DefaultValue;
            m_SingleBurstSymbolOffsetMs.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_SingleBurstSymbolOffsetMs, ":CALCulate:EVM:BURSt2:SYMBol:OFFSet");

            //SingleBurstSymbolIntervalBs
            m_SingleBurstSymbolIntervalBs.Key = "SetupSingleBurstSymbolIntervalBs";
            m_SingleBurstSymbolIntervalBs.DefaultValue = 1;
            m_SingleBurstSymbolIntervalBs.MaxValue = 500;
            m_SingleBurstSymbolIntervalBs.MinValue = 1;
            m_SingleBurstSymbolIntervalBs.Value = m_SingleBurstSymbolIntervalBs.DefaultValue;
            m_SingleBurstSymbolIntervalBs.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_SingleBurstSymbolIntervalBs, ":CALCulate:EVM:BURSt:SYMBol:INTerval");

            //SingleBurstSymbolIntervalMs
            m_SingleBurstSymbolIntervalMs.Key = "SetupSingleBurstSymbolIntervalMs";
            m_SingleBurstSymbolIntervalMs.DefaultValue = 1;
            m_SingleBurstSymbolIntervalMs.MaxValue = 500;
            m_SingleBurstSymbolIntervalMs.MinValue = 1;
            m_SingleBurstSymbolIntervalMs.Value = m_SingleBurstSymbolIntervalMs.DefaultValue;
            m_SingleBurstSymbolIntervalMs.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_SingleBurstSymbolIntervalMs, ":CALCulate:EVM:BURSt2:SYMBol:INTerval");

            //SingleBurstShapeBs
            m_SingleBurstShapeBs.Key = "SetupSingleBurstShapeBs";
            // Shape and modulation type for both Bs and Ms default to Rectangle and Qpsk_1by2.
            m_SingleBurstShapeBs.DefaultValue = SingleBurstShape.Rectangle;
            m_SingleBurstShapeBs.Value = m_SingleBurstShapeBs.DefaultValue;
            m_SingleBurstShapeBs.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_SingleBurstShapeBs, ":CALCulate:EVM:BURSt:SHAPe");

            //SingleBurstShapeMs
            m_SingleBurstShapeMs.Key = "SetupSingleBurstShapeMs";
            m_SingleBurstShapeMs.DefaultValue = SingleBurstShape.Rectangle;
            m_SingleBurstShapeMs.Value = m_SingleBurstShapeMs.DefaultValue;
            m_SingleBurstShapeMs.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_SingleBurstShapeMs, ":CALCulate:EVM:BURSt2:SHAPe");

            //SingleBurstModTypeBs
            m_SingleBurstModTypeBs.Key = "SetupSingleBurstModTypeBs";
            m_SingleBurstModTypeBs.DefaultValue = SingleBurstModType.Qpsk_1by2;
            m_SingleBurstModTypeBs.Value = m_SingleBurstModTypeBs.DefaultValue;
            m_SingleBurstModTypeBs.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_SingleBurstModTypeBs, ":CALCulate:EVM:BURSt:MODulation:TYPE");

            //SingleBurstModTypeMs
            m_SingleBurstModTypeMs.Key = "SetupSingleBurstModTypeMs";
            m_SingleBurstModTypeMs.DefaultValue = SingleBurstModType.Qpsk_1by2;
            m_SingleBurstModTypeMs.Value = m_SingleBurstModTypeMs.DefaultValue;
            m_SingleBurstModTypeMs.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_SingleBurstModTypeMs, ":CALCulate:EVM:BURSt2:MODulation:TYPE");

            //UniformZoneModTypeBs
            m_UniformZoneModTypeBs.Key = "SetupUniformZoneModTypeBs";
            // Same Qpsk_1by2 default as the single-burst modulation, on the UZONe and UZONe2
            // paths.
            m_UniformZoneModTypeBs.DefaultValue = SingleBurstModType.Qpsk_1by2;
            m_UniformZoneModTypeBs.Value = m_UniformZoneModTypeBs.DefaultValue;
            m_UniformZoneModTypeBs.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_UniformZoneModTypeBs, ":CALCulate:EVM:UZONe:MODulation:TYPE");

            //UniformZoneModTypeMs
            m_UniformZoneModTypeMs.Key = "SetupUniformZoneModTypeMs";
            m_UniformZoneModTypeMs.DefaultValue = SingleBurstModType.Qpsk_1by2;
            m_UniformZoneModTypeMs.Value = m_UniformZoneModTypeMs.DefaultValue;
            m_UniformZoneModTypeMs.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_UniformZoneModTypeMs, ":CALCulate:EVM:UZONe2:MODulation:TYPE");

            //SpecFlatnessMeasInterval
            m_SpecFlatnessMeasInterval.Key = "SetupSpecFlatnessMeasInterval";
            m_SpecFlatnessMeasInterval.DefaultValue = SpecFlatnessMeasInterval.All;
            m_SpecFlatnessMeasInterval.Value = m_SpecFlatnessMeasInterval.DefaultValue;
            m_SpecFlatnessMeasInterval.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_SpecFlatnessMeasInterval, ":CALCulate:EVM:SPECtrum:AMPFlatness:INTerval");

            //PreambleIndex
            m_PreambleIndex.Key = "SetupPreambleIndex";
            // Range is 0 to 113 with a default of 0, and the value is settable over SCPI. The
            // adjacent UsePreambleIndex flag defaults to true and has no SCPI command.
            m_PreambleIndex.DefaultValue = 0;
            m_PreambleIndex.MaxValue = 113;
            m_PreambleIndex.MinValue = 0;
            m_PreambleIndex.Value = m_PreambleIndex.DefaultValue;
            m_PreambleIndex.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_PreambleIndex, ":CALCulate:EVM:PINDex");

            //UsePreambleIndex
            m_UsePreambleIndex.Key = "SetupUsePreambleIndex";
            m_UsePreambleIndex.DefaultValue = true;
            m_UsePreambleIndex.Value = m_UsePreambleIndex.DefaultValue;
            m_UsePreambleIndex.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;

            //IDCell
            m_IDCell.Key = "SetupIDCell";
            // IDCell (0 to 31) and Segment (0 to 2) default to 0 and have save/recall modes, but
            // no SCPI command in this method.
            m_IDCell.DefaultValue = 0;
            m_IDCell.MaxValue = 31;
            m_IDCell.MinValue = 0;
            m_IDCell.Value = m_IDCell.DefaultValue;
            m_IDCell.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;

            //Segment
            m_Segment.Key = "SetupSegment";
            m_Segment.DefaultValue = 0;
            m_Segment.MaxValue = 2;
            m_Segment.MinValue = 0;
            m_Segment.Value = m_Segment.DefaultValue;
            m_Segment.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;

            //SubChanGroupBitMask
            m_SubChanGroupBitMask.Key = "SetupSubChanGroupBitMask";
            // Holds at most six boolean entries, and all six are true both by default and at
            // start.
            m_SubChanGroupBitMask.MaxLength = 6;
            m_SubChanGroupBitMask.ElementType = new BooleanParameter();
            m_SubChanGroupBitMask.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            m_SubChanGroupBitMask.DefaultValue = new ListValue(new bool[] { true, true, true, true, true, true });
            m_SubChanGroupBitMask.Value = new ListValue(new bool[] { true, true, true, true, true, true });
            SetScpiCommand(m_SubChanGroupBitMask, ":CALCulate:EVM:SUBChannel:MASK");

            //PermBase
            m_PermBase.Key = "SetupPermBase";
            // Range is 0 to 69 with a default of 0, on the ':MS:PBASe' path.
            m_PermBase.DefaultValue = 0;
            m_PermBase.MaxValue = 69;
            m_PermBase.MinValue = 0;
            m_PermBase.Value = m_PermBase.DefaultValue;
            m_PermBase.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_PermBase, ":CALCulate:EVM:MS:PBASe");

            //PreAmbleIndexAutoSearch
            m_PreAmbleIndexAutoSearch.CustomerVisible = true;
            m_PreAmbleIndexAutoSearch.DisabledErrorMessage = "";
            m_PreAmbleIndexAutoSearch.IsArray = false;
            m_PreAmbleIndexAutoSearch.MethodParameters = null;
            m_PreAmbleIndexAutoSearch.ScpiParameters = null;
            // Wraps DummyPreambleAutoSearch, whose body is empty, so receiving the command runs no
            // code in this class.
            m_PreAmbleIndexAutoSearch.CallbackDelegate = new Action(DummyPreambleAutoSearch);
            SetScpiCommand(m_PreAmbleIndexAutoSearch, ":CALCulate:EVM:DETect:PAMBle");

            //PilotInRceResult
            m_PilotInRceResult.Key = "SetupPilotInRceResult";
            // Pilots are excluded from the RCE result by default, and spectrum inversion below
            // defaults to Normal.
            m_PilotInRceResult.DefaultValue = PilotInRceResult.Exclude;
            m_PilotInRceResult.Value = m_PilotInRceResult.DefaultValue;
            m_PilotInRceResult.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_PilotInRceResult, ":CALCulate:EVM:PILot");

            //SpectrumInvertion
            m_SpectrumInvertion.Key = "SetupSpectrumInvertion";
            m_SpectrumInvertion.DefaultValue = SpectrumInversion.Normal;
            m_SpectrumInvertion.Value = m_SpectrumInvertion.DefaultValue;
            m_SpectrumInvertion.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_SpectrumInvertion, ":CALCulate:EVM:SPECtrum");

            //SymbolTimingAdjust
            m_SymbolTimingAdjust.Key = "SetupSymbolTimingAdjust";
            // Range is -12.5 to 0 with a default of -3.125, shown with three decimals and a %
            // suffix. Fixed(3) pairs with the F3 format and keeps the third decimal of -3.125.
            m_SymbolTimingAdjust.DefaultValue = -3.125;
            m_SymbolTimingAdjust.MaxValue = 0.0;
            m_SymbolTimingAdjust.MinValue = -12.5;
            m_SymbolTimingAdjust.Accuracy = AccuracyFactory.Fixed(3);
            m_SymbolTimingAdjust.FormatString = "{0:F3}";
            m_SymbolTimingAdjust.Value = m_SymbolTimingAdjust.DefaultValue;
            m_SymbolTimingAdjust.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            ((INumericParameter)m_SymbolTimingAdjust).FormattedValueSuffix = "%";
            SetScpiCommand(m_SymbolTimingAdjust, ":CALCulate:EVM:SYMBol:ADJust");

            //PilotTrackAmplitude
            m_PilotTrackAmplitude.Key = "SetupPilotTrackAmplitude";
            // Pilot tracking defaults: amplitude off, phase and timing on.
            m_PilotTrackAmplitude.DefaultValue = false;
            m_PilotTrackAmplitude.Value = m_PilotTrackAmplitude.DefaultValue;
            m_PilotTrackAmplitude.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_PilotTrackAmplitude, ":CALCulate:EVM:PILot:TRACk:AMPLitude");

            //PilotTrackPhase
            m_PilotTrackPhase.Key = "SetupPilotTrackPhase";
            m_PilotTrackPhase.DefaultValue = true;
            m_PilotTrackPhase.Value = m_PilotTrackPhase.DefaultValue;
            m_PilotTrackPhase.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_PilotTrackPhase, ":CALCulate:EVM:PILot:TRACk:PHASe");

            //PilotTrackTiming
            m_PilotTrackTiming.Key = "SetupPilotTrackTiming";
            m_PilotTrackTiming.DefaultValue = true;
            m_PilotTrackTiming.Value = m_PilotTrackTiming.DefaultValue;
            m_PilotTrackTiming.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_PilotTrackTiming, ":CALCulate:EVM:PILot:TRACk:TIMing");

            //UseEqSmoothing
            m_UseEqSmoothing.Key = "SetupUseEqSmoothing";
            // Smoothing is off by default. Its alpha parameter below is hidden from the user but
            // still has a SCPI path.
            m_UseEqSmoothing.DefaultValue = false;
            m_UseEqSmoothing.Value = false;
            m_UseEqSmoothing.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_UseEqSmoothing, ":CALCulate:EVM:EQUalizer:SMOothing[:STATe]");

            //EqSmoothingAlpha 
            m_EqSmoothingAlpha.Key = "SetupEqSmoothingAlpha";
            m_EqSmoothingAlpha.Accuracy = AccuracyFactory.Fixed(2);
            // Alpha runs from 0.05 to 1.0 with a default of 0.5 and two decimals. The step and
            // knob providers are built from 0.1 and 0.01 respectively.
            m_EqSmoothingAlpha.MinValue = 0.05;
            m_EqSmoothingAlpha.MaxValue = 1.0;
            m_EqSmoothingAlpha.DefaultValue = 0.5;
            m_EqSmoothingAlpha.Value = 0.5;
            m_EqSmoothingAlpha.FormatString = "{0:F2}";
            m_EqSmoothingAlpha.StepProvider = new LinearSequenceProvider(0.1);
            m_EqSmoothingAlpha.RpgProvider = new LinearSequenceProvider(0.01);
            m_EqSmoothingAlpha.CustomerVisible = false;
            SetScpiCommand(m_EqSmoothingAlpha, ":CALCulate:EVM:EQUalizer:SMOothing:ALPHa");

            //PhNoiseOpt

            ILoMapping loMapping = (ILoMapping)platformDataBase["LOMapping"];
            // The key here is "Phase Noise Opt" rather than a Setup-prefixed key, and no
            // save/recall mode is set.
            m_PhNoiseOpt.Key = "Phase Noise Opt";
            // The upper bound is 5 when the LO mapping reports spur avoidance and 3 otherwise,
            // with 1 as the minimum; the default is whatever AutoRule_PhaseNoiseOptDefaultValue
            // returns for 1. If the table has no "LOMapping" entry, the Hashtable returns null and
            // this property read throws NullReferenceException.
            m_PhNoiseOpt.MaxValue = loMapping.HasSpurAvoidance ? 5 : 3;
            m_PhNoiseOpt.MinValue = 1;
            m_PhNoiseOpt.DefaultValue = loMapping.AutoRule_PhaseNoiseOptDefaultValue(1);
            m_PhNoiseOpt.Value = m_PhNoiseOpt.DefaultValue;
            // The SCPI path is registered only when either availability flag is true. Otherwise
            // the parameter still exists with its bounds and default, but gets no SCPI command
            // from this method.
            if (LOModeUtilities.PhaseNoiseOptimizationIsAvailable || LOModeUtilities.PhaseNoiseOptimizationIsAvailableForUpgrade)
            {
                SetScpiCommand(m_PhNoiseOpt, "[:SENSe]:EVM:FREQuency:SYNThesis[:STATe]");
            }
            //EqualizerTraining
            m_EqualizerTraining.Key = "SetupEqualizerTraining";
            // Equalizer training defaults to PreambleData, while IQ mismatch compensation and the
            // multi-channel filter below default to off.
            m_EqualizerTraining.DefaultValue = EqualizerTraining.PreambleData;
            m_EqualizerTraining.Value = m_EqualizerTraining.DefaultValue;
            m_EqualizerTraining.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_EqualizerTraining, ":CALCulate:EVM:EQUalizer:TMODe");

            //IqMismatchCompensation
            m_IqMismatchCompensation.Key = "SetupIqMismatchCompensation";
            m_IqMismatchCompensation.DefaultValue = false;
            m_IqMismatchCompensation.Value = m_IqMismatchCompensation.DefaultValue;
            m_IqMismatchCompensation.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_IqMismatchCompensation, ":CALCulate:EVM:IQMismatch:COMPensation");

            //MultiChannelFilter           
            m_MultiChannelFilter.Key = "SetupMultiChannelFilter";
            // No save/recall mode is set here, unlike the equalizer and IQ mismatch settings just
            // above.
            m_MultiChannelFilter.DefaultValue = false;
            m_MultiChannelFilter.Value = m_MultiChannelFilter.DefaultValue;
            SetScpiCommand(m_MultiChannelFilter, ":CALCulate:EVM:MCFilter:STATe");


            // Number Of Bursts
            m_NumberOfBursts.Key = "SetupScpiNumberOfBursts";
            // Default and starting count are 1, the value is not saved, and no bounds are set. It
            // is registered with a fourth argument of true, unlike every other command in this
            // method.
            m_NumberOfBursts.DefaultValue = 1;
            m_NumberOfBursts.Value = 1;
            m_NumberOfBursts.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;
            SetScpiCommand(m_NumberOfBursts, ":CALCulate:EVM:BURSt:NUMBer", false, true);

            m_SelectedBurstNumber.Key = "SetupScpiSelectedBurstNumber";
            // Minimum, maximum and default are all 1, so as set here only burst 1 can be selected.
            // This value is saved, unlike the burst count above.
            m_SelectedBurstNumber.MinValue = 1;
            m_SelectedBurstNumber.MaxValue = 1;
            m_SelectedBurstNumber.DefaultValue = 1;
            m_SelectedBurstNumber.Value = 1;
            m_SelectedBurstNumber.SaveRecallType = WiMaxSaveRecallType.SaveRecallAndRemote;
            SetScpiCommand(m_SelectedBurstNumber, ":CALCulate:EVM:INFormation:BURSt");

            // Actual Capture Range
            m_ActualCaptureRange.Key = "SetupActualMeasRange";
            // Not saved and not bound to SCPI. The 0.005 default is a time value, like the other
            // time parameters in this method.
            m_ActualCaptureRange.DefaultValue = 0.005;
            m_ActualCaptureRange.Value = m_ActualCaptureRange.DefaultValue;
            m_ActualCaptureRange.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            // Sampling interval
            m_SamplingInterval.Key = "SetupSamplingInterval";
            // Both sampling intervals start at 1e-8, are not saved and get no SCPI command. The
            // physics one also lacks the Setup key prefix.
            m_SamplingInterval.DefaultValue = 1e-8;
            m_SamplingInterval.Value = m_SamplingInterval.DefaultValue;
            m_SamplingInterval.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            //PhysicsSamplingInterval
            m_PhysicsSamplingInterval.Key = "PhysicsSamplingInterval";
            m_PhysicsSamplingInterval.DefaultValue = 1e-8;
            m_PhysicsSamplingInterval.Value = m_PhysicsSamplingInterval.DefaultValue;
            m_PhysicsSamplingInterval.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            // Region values get only a key, a zero default and NoSaveRecall. No Value is assigned
            // in this method, unlike most settings above.
            m_RegionOffsetInSymbol.Key = "ParamRegionOffsetInSymbol";
            m_RegionOffsetInSymbol.DefaultValue = 0;
            m_RegionOffsetInSymbol.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            m_RegionIntervalInSymbol.Key = "ParamRegionIntervalInSymbol";
            m_RegionIntervalInSymbol.DefaultValue = 0;
            m_RegionIntervalInSymbol.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            m_RegionOffsetInTime.Key = "ParamRegionOffsetInTime";
            m_RegionOffsetInTime.DefaultValue = 0.0;
            m_RegionOffsetInTime.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            m_RegionIntervalInTime.Key = "ParamRegionIntervalInTime";
            m_RegionIntervalInTime.DefaultValue = 0.0;
            m_RegionIntervalInTime.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;
            
            //MUI items
            // Mask offset item
            // Abs mask
            m_AbsOffsState.Key = "MuiAbsOffsetState"; // Offset enable
            // The Mui parameters get keys and NoSaveRecall only; no bounds, defaults or SCPI
            // commands are set for them here.
            m_AbsOffsState.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            m_AbsOffsStart.Key = "MuiAbsOffsetStart"; // Offset Start
            // Start and stop are integer offsets, matching the int elements of the Abs start and
            // stop sub-carrier lists.
            m_AbsOffsStart.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            m_AbsOffsStop.Key = "MuiAbsOffsetStop"; // Offset Stop
            m_AbsOffsStop.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            m_AbsOffsSide.Key = "MuiAbsOffsetSide"; // Offset Side
            // Side uses the same LimitOffsetSide enum as the Abs side list entries.
            m_AbsOffsSide.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            m_AbsUpperMaskStart.Key = "MuiAbsUpperMaskStart";
            m_AbsUpperMaskStart.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;
            // The four amplitude fields in each Mui mask group get the "{0:A3}dB" format string,
            // while the boolean and integer fields get none.
            m_AbsUpperMaskStart.FormatString = "{0:A3}dB";

            // This key reads "MuiAbsUpperMaskStartState" although the field is
            // m_AbsUpperMaskState, so lookups must use the key string, not the field name. The
            // lower and Diff state keys follow the same pattern.
            m_AbsUpperMaskState.Key = "MuiAbsUpperMaskStartState";
            m_AbsUpperMaskState.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            m_AbsUpperMaskStop.Key = "MuiAbsUpperMaskStop";
            m_AbsUpperMaskStop.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;
            m_AbsUpperMaskStop.FormatString = "{0:A3}dB";

            m_AbsUpperMaskStopAuto.Key = "MuiAbsUpperMaskStopAuto";
            // Stop-auto here is a boolean, whereas the list arrays hold ManualAuto enum entries
            // for the same setting.
            m_AbsUpperMaskStopAuto.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            m_AbsLowerMaskStart.Key = "MuiAbsLowerMaskStart";
            m_AbsLowerMaskStart.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;
            m_AbsLowerMaskStart.FormatString = "{0:A3}dB";

            m_AbsLowerMaskState.Key = "MuiAbsLowerMaskStartState";
            m_AbsLowerMaskState.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            m_AbsLowerMaskStop.Key = "MuiAbsLowerMaskStop";
            m_AbsLowerMaskStop.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;
            m_AbsLowerMaskStop.FormatString = "{0:A3}dB";

            m_AbsLowerMaskStopAuto.Key = "MuiAbsLowerMaskStopAuto";
            m_AbsLowerMaskStopAuto.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            // Diff
            m_DiffOffsState.Key = "MuiDiffOffsetState"; // Offset enable
            m_DiffOffsState.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            m_DiffOffsStart.Key = "MuiDiffOffsetStart"; // Offset Start
            m_DiffOffsStart.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            m_DiffOffsStop.Key = "MuiDiffOffsetStop"; // Offset Stop
            m_DiffOffsStop.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            m_DiffOffsSide.Key = "MuiDiffOffsetSide"; // Offset Side
            m_DiffOffsSide.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            m_DiffUpperMaskStart.Key = "MuiDiffUpperMaskStart";
            m_DiffUpperMaskStart.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;
            m_DiffUpperMaskStart.FormatString = "{0:A3}dB";

            m_DiffUpperMaskState.Key = "MuiDiffUpperMaskStartState";
            m_DiffUpperMaskState.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            m_DiffUpperMaskStop.Key = "MuiDiffUpperMaskStop";
            m_DiffUpperMaskStop.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;
            m_DiffUpperMaskStop.FormatString = "{0:A3}dB";

            m_DiffUpperMaskStopAuto.Key = "MuiDiffUpperMaskStopAuto";
            m_DiffUpperMaskStopAuto.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            m_DiffLowerMaskStart.Key = "MuiDiffLowerMaskStart";
            m_DiffLowerMaskStart.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;
            m_DiffLowerMaskStart.FormatString = "{0:A3}dB";

            m_DiffLowerMaskState.Key = "MuiDiffLowerMaskStartState";
            m_DiffLowerMaskState.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            m_DiffLowerMaskStop.Key = "MuiDiffLowerMaskStop";
            m_DiffLowerMaskStop.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;
            m_DiffLowerMaskStop.FormatString = "{0:A3}dB";

            m_DiffLowerMaskStopAuto.Key = "MuiDiffLowerMaskStopAuto";
            m_DiffLowerMaskStopAuto.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;

            // MUI sub-channel bit mask
            m_SubchGroupBitMaskMui.Key = "MuiSubchGroupBitMask";
            m_SubchGroupBitMaskMui.SaveRecallType = WiMaxSaveRecallType.NoSaveRecall;
            // Six elements, the same count as the six-entry maximum of m_SubChanGroupBitMask.
            m_SubchGroupBitMaskMui.Size = 6;
        }

        #endregion

        /// <summary>
        /// Callback bound to m_PreAmbleIndexAutoSearch. It returns without doing anything.
        /// </summary>
        public void DummyPreambleAutoSearch()
        {
            //Since this is remote only do nothing here
        }
    }
}
