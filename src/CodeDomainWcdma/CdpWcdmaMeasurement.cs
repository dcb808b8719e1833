/*
 * Declares one part of the partial CdpWcdmaMeasurement class, a MeasurementBase that also
 * implements IIQCaptureMeasurement for WCDMA code-domain analysis. This declaration has no
 * methods. It fixes the limits and defaults that the class's methods share: code levels, symbol
 * rates, code numbers, slot and frame counts, capture and measurement intervals, marker and
 * display sizes, and the indices of virtual result kinds. It also declares the fields that hold
 * references to settings, scaling, marker and scalar-result parameter objects, together with a few
 * state flags.
 */
namespace BriroDor.Measurements.CodeDomainWcdma {
    using System;
    using System.Collections;
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using BriroDor.Physics;
    using DataSet = BriroDor.Measurements.VSA.DataSet;
    using MeasCoreCommon = BriroDor.MeasurementsCommon;
    using Measurements = Agilent.Vsa.Measurement.Interop;
    using static BriroDor.Measurements.VSA.ResultNames.Scalar;

    using Keysight.SA.Data;
    using Keysight.Ccl.Api.UI;

    using ExceptionCode = BriroDor.Measurements.CodeDomainWcdma.ExceptionCode;
    using ParameterName = BriroDor.Measurements.VSA.ParameterNames;
    using static l10n.Strings;
    using static BriroDor.Measurements.VSA.ParameterUtilImpl;
    using static BriroDor.Measurements.CodeDomainWcdma.CodeDomainWcdmaGlobalStr;
    using static BriroDor.Measurements.CodeDomainWcdma.CommonParameters;

    using BriroDor.InternalSource;

    public partial class CdpWcdmaMeasurement : MeasurementBase, IIQCaptureMeasurement {
        #region Private Parameters

        /// <summary>
        /// The private limits from here through MAX_CHIP_POINTS_LONG_MODE are visible only inside
        /// this class, so changing them cannot break outside callers; the public constants after
        /// them can be referenced from other classes.
        /// </summary>
        private const int MERGIN_POINTS = 100;
        private const int MERGIN_FRAMES_FOR_ALLOC = 2;
        /// <summary>
        /// MAX_MEAS_INTERVAL and MAX_MEAS_OFFSET are compile-time expressions built from this
        /// value, so changing it moves both bounds (16 frames × 15 slots = 240).
        /// </summary>
        private const int MAX_NUM_OF_FRAMES = 16;
        /// <summary>
        /// At the standard 10 ms WCDMA frame, 0.18 s spans 18 frames, the same count as
        /// MAX_NUM_OF_FRAMES plus MERGIN_FRAMES_FOR_ALLOC (16 + 2).
        /// </summary>
        private const double MAX_ACQUISITION_TIME = 0.18;
        /// <summary>
        /// 45 is 3 frames × 15 slots, and 240 below is 16 × 15. Both are written as literals, so
        /// unlike MAX_MEAS_INTERVAL they do not follow a change to MAX_NUM_OF_FRAMES or
        /// NUM_OF_SLOTS_IN_FRAME.
        /// </summary>
        private const int NUM_OF_MAX_SLOTS_FULL_MODE = 45;
        private const int NUM_OF_MAX_SLOTS_LONG_MODE = 240;
        /// <summary>
        /// 1280 is NUM_OF_CHIPS_IN_SLOT / 2, the symbol count of one slot at spreading factor 2
        /// (code level 1).
        /// </summary>
        private const int MAX_SYMBOL_POINTS_SLOT = 1280;
        private const int MAX_SYMBOL_POINTS_FULL_MODE = 69120;
        /// <summary>
        /// The long-mode symbol limit is exactly half the long-mode chip limit (368640 × 2 =
        /// 737280).
        /// </summary>
        private const int MAX_SYMBOL_POINTS_LONG_MODE = 368640;
        private const int MAX_CHIP_POINTS_LONG_MODE = 737280;

        /// <summary>
        /// In the OVSF tree, code level k gives spreading factor 2^k. So 512 = 2^9 matches
        /// MAX_SPREADING_CODE_LEVEL_BS, and 256 = 2^8 matches MAX_SPREADING_CODE_LEVEL_MS.
        /// </summary>
        public const int BASE_CODE_LENGTH_DOWNLINK = 512;
        public const int BASE_CODE_LENGTH_UPLINK = 256;
        /// <summary>
        /// A range of 512 codes gives code numbers 0 through 511, which is where MAX_CODE_NUMBER
        /// comes from.
        /// </summary>
        public const int BASE_OVSF_CODE_RANGE = 512;
        /// <summary>
        /// 2560 chips × 15 slots = 38400 chips per frame. At the WCDMA chip rate of 3.84 Mcps, that
        /// is 10 ms per frame and about 0.667 ms per slot.
        /// </summary>
        public const int NUM_OF_CHIPS_IN_SLOT = 2560;
        public const int NUM_OF_MERGIN_SLOTS = 4;
        public const int NUM_OF_SLOTS_IN_FRAME = 15;

        /// <summary>
        /// Level 8 corresponds to spreading factor 256 for downlink. Level 2 corresponds to
        /// spreading factor 4 for uplink.
        /// </summary>
        public const int PEAK_CDE_CODE_LEVEL_DOWNLINK = 8;
        public const int PEAK_CDE_CODE_LEVEL_UPLINK = 2;

        /// <summary>
        /// Allowed code levels translate to spreading factors: base station 2..9 gives SF 4..512,
        /// and mobile 2..8 gives SF 4..256. The HSUPA lower bound of 1 permits SF 2.
        /// </summary>
        public const int MIN_SPREADING_CODE_LEVEL_BS = 2;
        public const int MIN_SPREADING_CODE_LEVEL_MS_HSUPA = 1;
        public const int MIN_SPREADING_CODE_LEVEL_MS = 2;
        public const int MAX_SPREADING_CODE_LEVEL_BS = 9;
        public const int MAX_SPREADING_CODE_LEVEL_MS = 8;

        /// <summary>
        /// Level 8 means spreading factor 2^8 = 256, so these defaults agree with DEF_CODE_LEVEL
        /// and DEF_SPREADING_FACTOR. Changing one without the others leaves the defaults
        /// inconsistent.
        /// </summary>
        public const int DEF_SPREADING_CODE_LEVEL_BS = 8;
        public const int DEF_SPREADING_CODE_LEVEL_MS = 8;
        /// <summary>
        /// Level 4 gives spreading factor 16, the fixed spreading factor of HS-PDSCH channels in
        /// WCDMA.
        /// </summary>
        public const int CODE_LEVEL_OF_HS_PDSCH = 4;

        public const int DEF_CODE_LEVEL = 8;

        public const int DEF_SPREADING_FACTOR = 256;

        /// <summary>
        /// Symbol rate is 3.84 Mcps divided by the spreading factor: 15000 at SF 256, 960000 at SF
        /// 4 (level 2), and 1920000 at SF 2 (level 1, the HSUPA case).
        /// </summary>
        public const int DEF_SYMBOL_RATE = 15000;
        public const int MAX_SYMBOL_RATE = 960000;
        public const int MAX_SYMBOL_RATE_HSUPA = 1920000;

        /// <summary>
        /// 7500 = 3.84e6 / 512, the base-station rate at level 9. The mobile minimum of 15000 is
        /// the rate at level 8. These rate bounds mirror the code-level bounds above, so the two
        /// sets change together.
        /// </summary>
        public const int MIN_SYMBOL_RATE_BS = 7500;
        public const int MIN_SYMBOL_RATE_MS = 15000;
       
        /// <summary>
        /// Code numbers 0..511 cover the 512 codes of level 9, while 255 is the last of the 256
        /// codes at default level 8. A number valid at one level can exceed another: 300 exists at
        /// level 9 but not at level 8.
        /// </summary>
        public const int DEF_CODE_NUMBER = 0;
        public const int MAX_CODE_NUMBER = 511;
        public const int MAX_DEF_CODE_NUMBER = 255;
        public const int MIN_CODE_NUMBER = 0;

        /// <summary>
        /// 5 = 2560 chips / 512 chips per symbol, the symbol count of a slot at the largest
        /// spreading factor and so the fewest any slot carries.
        /// </summary>
        public const int MIN_NUM_OF_SYMBOLS_PER_SLOT = 5;

        public const int MIN_NUM_OF_FRAMES_IN_LONG_MODE = 4;

        /// <summary>
        /// The capture interval is a double with a fractional lower bound. Its maximum of 16 is
        /// numerically equal to MAX_NUM_OF_FRAMES.
        /// </summary>
        public const double DEF_CAPTURE_INTERVAL = 1;
        public const double MAX_CAPTURE_INTERVAL = 16;
        public const double MIN_CAPTURE_INTERVAL = 0.067;
        public const int DEF_MEAS_INTERVAL = 1;
        /// <summary>
        /// 16 × 15 = 240 slots, the longest measurement interval, which the default of 1 slot sits
        /// at the bottom of.
        /// </summary>
        public const int MAX_MEAS_INTERVAL = MAX_NUM_OF_FRAMES * NUM_OF_SLOTS_IN_FRAME;  // max slot count
        public const int MIN_MEAS_INTERVAL = 1;
        public const int DEF_MEAS_OFFSET = 0;
        /// <summary>
        /// 239 is the last zero-based slot index among 240. These constants bound offset and
        /// interval separately and do not themselves tie offset plus interval to 240.
        /// </summary>
        public const int MAX_MEAS_OFFSET = MAX_NUM_OF_FRAMES * NUM_OF_SLOTS_IN_FRAME - 1;  // max slot count
        public const int MIN_MEAS_OFFSET = 0;

        /// <summary>
        /// Twelve markers; the display grid has 10 divisions on each axis.
        /// </summary>
        public const int MARKER_NUM = 12;
        public const int NUM_OF_X_DIVS = 10;
        public const int NUM_OF_Y_DIVS = 10;

        /// <summary>
        /// Sixteen measurement traces, plus the single internal trace counted below.
        /// </summary>
        public const int NUM_OF_MEAS_TRACES = 16;

        // Internal Traces Number
        public const int NUM_OF_INTERNAL_TRACES = 1;

        /// <summary>
        /// Auto-attenuation looks at 1 ms of signal, and auto-ranging looks at 10 ms, one full
        /// WCDMA frame.
        /// </summary>
        public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 0.001;
        public const double AUTO_RANGE_DEFAULT_ACQ_TIME = 0.01;

        /// <summary>
        /// 1 ms is 1.5 slots at 0.667 ms per slot.
        /// </summary>
        public const double PEAK_SEARCH_PERIOD_IN_SEC = 0.001;

        /// <summary>
        /// One invalid marker exists for each result type used by the scalar parameters below: -999
        /// for double and int results, "---" for string results.
        /// </summary>
        public const double INVALID_SCALAR_RESULT_VALUE = -999;
        public const int INVALID_SCALAR_RESULT_VALUE_INT = -999;
        public const string INVALID_SCALAR_RESULT_VALUE_STRING = "---";

        /// <summary>
        /// Readonly fields can be assigned only during construction, so these references cannot be
        /// replaced later, though the objects they point to may still change. m_platformDB is a
        /// non-generic Hashtable, so its values come back as object and need casts.
        /// </summary>
        private readonly IMessageService m_messageService;
        private readonly ModeParameterGroup m_modeParameterGroup;
        private readonly Hashtable m_platformDB;
        private readonly PostProcessParameterGroup m_postProcessParamGroup;
        private readonly BriroDor.Measurements.TestModel.TestModelWcdma m_testModelWcdma;

        private TriggerParamEvents _triggerParamEvents;

        /// <summary>
        /// Each measurement-operation field here is paired with a field of that operation's nested
        /// result type: AutoFeGain with AutoRangeResults, and AutoAttenuator with
        /// AttenAndMaxPowerValueResult.
        /// </summary>
        private MeasurementOperation.AutoFeGain m_AutoFeGainMop;
        private MeasurementOperation.AutoFeGain.AutoRangeResults m_AutoRangeResults;
        private IRelativeAmplitudeParameter m_FeGain;
        private IEnumParameter m_FeGainMode;
        private IBooleanParameter m_MPAdapterPreamp;
        private MeasurementOperation.AutoAttenuator.AttenAndMaxPowerValueResult m_attenAndMaxPower;
        private MeasurementOperation.AutoAttenuator m_autoAttenMop;

        /// <summary>
        /// The same operation-and-result pairing as above, for auto power ranging.
        /// </summary>
        private MeasurementOperation.AutoPowerRanging m_autoPowerRangingMop;
        private MeasurementOperation.AutoPowerRanging.AutoRangeResults m_autoPowerRangingResults;

        private BriroDor.MAC.IMacSyncEngine m_commonIQAcq;
        private IDataDictionary m_data;
        private ParamGroupDiagAcq m_diagDataAcqParamGroup;

        /// <summary>
        /// volatile makes every read see the latest write from any thread instead of a cached
        /// value; it does not make compound read-then-write steps atomic.
        /// </summary>
        private volatile bool m_isAborted;

        private IBooleanParameter m_isAutoRangingEnabled;

        private bool m_isCustomActiveChanneListChanged;

        private bool m_isRestartedCycle;

        private BriroDor.MAC.CdpWcdma m_macMeas;

        private IRelativeAmplitudeParameter m_peakToMeanRatio;

        private SetupAssistant m_setupAssistant;
        /// <summary>
        /// Also volatile, with the same cross-thread visibility and the same limit on compound
        /// updates.
        /// </summary>
        private volatile bool m_statusForUpdate;

        /// <summary>
        /// Separate step sequences exist for downlink and uplink symbol rates, matching their
        /// different lower bounds (7500 versus 15000).
        /// </summary>
        private ExplicitSequenceProvider m_stepProviderScalePerDiv;
        private ExplicitSequenceProvider m_stepProviderSymbolRateDownlink;
        private ExplicitSequenceProvider m_stepProviderSymbolRateUplink;

        private IDoubleParameter m_sampleRate;

        /// <summary>
        /// Field-like events stay null until a handler subscribes.
        /// </summary>
        public event EventHandler TraceUpdataDepInfoOnChangedEvent;

        public event EventHandler RestartedDepInfoOnChangedEvent;

        /// <summary>
        /// Callers that lock on SyncRoot use m_lockValue as their monitor, so they serialize
        /// against any code that locks the same object.
        /// </summary>
        public object SyncRoot => m_lockValue;
        #endregion

        #region Program Parameters

        /// <summary>
        /// Each parameter field from here on starts null and holds nothing until assigned, so any
        /// member that dereferences one depends on that assignment happening first.
        /// </summary>
        private InputFreqSetParameter _centerFrequency = null;
        private IBooleanParameter _centerFrequencyStepAuto = null;
        private IBooleanParameter m_hsdpaEnable = null;
        private IFrequencyParameter _ifBw = null;
        private IEnumParameter<BriroDor.Types.RadioDevice> m_radioDevice = null;

        /// <summary>
        /// Several settings come as a value plus a boolean companion: activeSetThreshold/Auto,
        /// primaryScrambleCode/Auto, prachPreambleSignature/Auto, tDpch/Auto, michCodeNumber/Enable
        /// and syncStartSlot/Enable.
        /// </summary>
        private IDoubleParameter m_activeSetThreshold = null;
        private IBooleanParameter m_activeSetThresholdAuto = null;
        private IDoubleParameter m_captureIntervalScpi = null;
        private IFrequencyParameter m_chipRate = null;
        private IIntParameter m_codeNumber = null;
        private IBooleanParameter m_dtxBurstDetect = null;
        private IDoubleParameter m_filterAlpha = null;
        private IBooleanParameter m_frequencyCompensation = null;
        private IEnumParameter m_frequencyErrorToleranceRange = null;
        private IEnumParameter m_iqBranch = null;
        private IIntParameter m_measInterval = null;
        private IIntParameter m_measOffset = null;
        private IEnumParameter m_measType = null;
        private IIntParameter m_michCodeNumber = null;
        private IBooleanParameter m_michCodeNumberEnable = null;
        private IEnumParameter m_modScheme = null;
        private IBooleanParameter m_multiChannelEstimator = null;
        private IEnumParameter m_packedMode = null;
        private IBooleanParameter m_phaseCompensation = null;
        private IIntParameter m_pichCodeNumber = null;
        private IIntParameter m_prachPreambleSignature = null;
        private IBooleanParameter m_prachPreambleSignatureAuto = null;
        private IIntParameter m_primaryScrambleCode = null;
        private IBooleanParameter m_primaryScrambleCodeAuto = null;
        private IBooleanParameter m_rrcFilter = null;
        private IBooleanParameter m_schSuppression = null;
        private IIntParameter m_scrambleCode = null;
        private IIntParameter m_scrambleCodeOffset = null;
        private IEnumParameter m_scrambleCodeType = null;
        private IEnumParameter m_slotFormat = null;
        private IEnumParameter m_spectrum = null;
        /// <summary>
        /// Symbol boundary and sync type each have separate base-station and mobile parameters,
        /// like the separate BS and MS code-level and symbol-rate limits.
        /// </summary>
        private IEnumParameter m_symbolBoundaryBs = null;
        private IEnumParameter m_symbolBoundaryMs = null;
        private IIntParameter m_symbolRate = null;
        private IIntParameter m_syncCodeNumber = null;
        private IIntParameter m_syncStartSlot = null;
        private IBooleanParameter m_syncStartSlotEnable = null;
        private IIntParameter m_syncSymbolRate = null;
        private IEnumParameter m_syncTypeBs = null;
        private IEnumParameter m_syncTypeMs = null;
        private IIntParameter m_tDpch = null;
        private IBooleanParameter m_tDpchAuto = null;
        private IIntParameter m_tHsDpcch = null;
        private IEnumParameter m_timingEstimation = null;
        private IEnumParameter m_txDiversityIqAxisRotationFp = null;
        private IDoubleParameter m_txDiversityIqAxisRotationScpi = null;
        private IEnumParameter m_uplinkDpchConfig = null;

        /// <summary>
        /// Electronic and mechanical attenuation each have a value field and an auto-calculated
        /// double field.
        /// </summary>
        private IBooleanParameter m_ElecAttBypass = null;
        private IRelativeAmplitudeParameter m_ElecAtten = null;
        private IBooleanParameter m_ElecAttenAvailable = null;
        private IBooleanParameter m_ElecAttenEnable = null;
        private IBooleanParameter m_EnforceAutoAtten = null;
        private IRelativeAmplitudeParameter m_MechAtten = null;
        private IDoubleParameter m_autoCalcElecAtten = null;
        private IDoubleParameter m_autoCalcMechAtten = null;
        private IEnumParameter m_optAttenMinClip = null;
        private IEnumParameter m_preAdjustAtten = null;

        /// <summary>
        /// Protected, unlike the surrounding private fields, so classes derived from this one can
        /// reach the internal preamp band and on/off parameters.
        /// </summary>
        protected IEnumParameter _internalPreampBand = null;
        protected IBooleanParameter _internalPreampOnOff = null;

        private IFrequencyParameter m_preselAdjust = null;

        private IDoubleParameter m_fakeCenterFreq = null;
        private IIntParameterArray m_fakeMarkerTraceArray = null;
        private IDoubleParameter m_fakeSpan = null;

        /// <summary>
        /// The array parameters hold one entry per marker, alongside single flags for
        /// any-marker-on, coupling and the selected marker.
        /// </summary>
        private IBooleanParameter m_isAnyMarkerOn = null;
        private IBooleanParameterArray m_isMarkerFctnOnArray = null;
        private IDoubleParameterArray m_markerAbsXArray = null;
        private IBooleanParameter m_markerCoupling = null;
        private IDoubleParameterArray m_markerInSymbol = null;
        private IIntParameterArray m_markerRefArray = null;
        private IBooleanParameterArray m_markerStateArray = null;
        private IEnumParameterArray m_markerTrace = null;
        private IEnumParameterArray m_markerType = null;
        private IDoubleParameterArray m_markerXArray = null;
        private IDoubleParameterArray m_markerXIndexArray = null;
        private IDoubleParameterArray m_markerYArray = null;
        private IIntParameter m_selectedMarker = null;

        /// <summary>
        /// Y scaling repeats one pattern for six traces (mag error, phase error, symbol EVM and
        /// three symbol-power traces): an auto flag, a per-division value, a reference value and a
        /// reference-position enum.
        /// </summary>
        private IEnumParameter m_ViewSwitch = null;
        private IIntParameter m_ViewSwitchNum = null;
        private IBooleanParameter m_yScaleAutoMagError = null;
        private IBooleanParameter m_yScaleAutoPhaseError = null;
        private IBooleanParameter m_yScaleAutoSymbolEvm = null;
        private IBooleanParameter m_yScaleAutoSymbolPower1 = null;
        private IBooleanParameter m_yScaleAutoSymbolPower2 = null;
        private IBooleanParameter m_yScaleAutoSymbolPower3 = null;
        private IDoubleParameter m_yScaleDivMagError = null;
        private IDoubleParameter m_yScaleDivPhaseError = null;
        private IDoubleParameter m_yScaleDivSymbolEvm = null;
        private IDoubleParameter m_yScaleDivSymbolPower1 = null;
        private IDoubleParameter m_yScaleDivSymbolPower2 = null;
        private IDoubleParameter m_yScaleDivSymbolPower3 = null;
        private IDoubleParameter m_yScaleRefMagError = null;
        private IDoubleParameter m_yScaleRefPhaseError = null;
        private IEnumParameter m_yScaleRefPosMagError = null;
        private IEnumParameter m_yScaleRefPosPhaseError = null;
        private IEnumParameter m_yScaleRefPosSymbolEvm = null;
        private IEnumParameter m_yScaleRefPosSymbolPower1 = null;
        private IEnumParameter m_yScaleRefPosSymbolPower2 = null;
        private IEnumParameter m_yScaleRefPosSymbolPower3 = null;
        private IDoubleParameter m_yScaleRefSymbolEvm = null;
        private IDoubleParameter m_yScaleRefSymbolPower1 = null;
        private IDoubleParameter m_yScaleRefSymbolPower2 = null;
        private IDoubleParameter m_yScaleRefSymbolPower3 = null;

        /// <summary>
        /// X scaling uses the same four-field pattern for the same six traces.
        /// </summary>
        private IBooleanParameter m_xScaleAutoMagError = null;
        private IBooleanParameter m_xScaleAutoPhaseError = null;
        private IBooleanParameter m_xScaleAutoSymbolEvm = null;
        private IBooleanParameter m_xScaleAutoSymbolPower1 = null;
        private IBooleanParameter m_xScaleAutoSymbolPower2 = null;
        private IBooleanParameter m_xScaleAutoSymbolPower3 = null;
        private IDoubleParameter m_xScaleDivMagError = null;
        private IDoubleParameter m_xScaleDivPhaseError = null;
        private IDoubleParameter m_xScaleDivSymbolEvm = null;
        private IDoubleParameter m_xScaleDivSymbolPower1 = null;
        private IDoubleParameter m_xScaleDivSymbolPower2 = null;
        private IDoubleParameter m_xScaleDivSymbolPower3 = null;
        private IDoubleParameter m_xScaleRefMagError = null;
        private IDoubleParameter m_xScaleRefPhaseError = null;
        private IEnumParameter m_xScaleRefPosMagError = null;
        private IEnumParameter m_xScaleRefPosPhaseError = null;
        private IEnumParameter m_xScaleRefPosSymbolEvm = null;
        private IEnumParameter m_xScaleRefPosSymbolPower1 = null;
        private IEnumParameter m_xScaleRefPosSymbolPower2 = null;
        private IEnumParameter m_xScaleRefPosSymbolPower3 = null;
        private IDoubleParameter m_xScaleRefSymbolEvm = null;
        private IDoubleParameter m_xScaleRefSymbolPower1 = null;
        private IDoubleParameter m_xScaleRefSymbolPower2 = null;
        private IDoubleParameter m_xScaleRefSymbolPower3 = null;

        /// <summary>
        /// The start and stop code numbers bound the expanded code span and are used with the
        /// expand flag.
        /// </summary>
        private IBooleanParameter m_codeSpanExpand = null;
        private IIntParameter m_codeSpanStartCodeNumber = null;
        private IIntParameter m_codeSpanStopCodeNumber = null;
        private IBooleanParameter m_chipPowerComposite = null;
        private IBooleanParameter m_codeDomainComposite = null;
        private IIntParameter m_codeDomainCompositeSymbolRate = null;
        private IEnumParameter m_dataSource = null;
        /// <summary>
        /// Three external-gain amplitudes, plus an enum that selects among gain values.
        /// </summary>
        private IRelativeAmplitudeParameter m_extGainBTS = null;
        private IRelativeAmplitudeParameter m_extGainMS = null;
        private IRelativeAmplitudeParameter m_extGainPreamp = null;
        private IEnumParameter m_extGainValueSelection = null;
        private IEnumParameter m_inputCoupling = null;
        private IFrequencyParameter m_refFreq = null;
        private IEnumParameter m_refOscSrc = null;
        private IEnumParameter m_rfSignalInput = null;

        private IBooleanParameter _ifGainAutoMan = null;
        private IBooleanParameter _ifGainState = null;

        /// <summary>
        /// Group of variables for CdpWcdmaMeasurement virtual results.
        /// </summary>
        public const int CDM_VRES_RAW_DATA = 0;
        /// <summary>
        /// The virtual-result indices run 0 through 14 with no gaps, 15 kinds in all; a new kind
        /// needs a value not already used.
        /// </summary>
        public const int CDM_VRES_SCALAR_RESULTS = 1;
        public const int CDM_VRES_CODE_POWERS = 2;
        public const int CDM_VRES_CODE_RATE = 3;
        public const int CDM_VRES_CODE_ACTIVE = 4;
        public const int CDM_VRES_SYM_EVM = 5;
        public const int CDM_VRES_SYM_MAG_ERR = 6;
        public const int CDM_VRES_SYM_PHASE_ERR = 7;
        public const int CDM_VRES_CORRECTED_IQ = 8;
        public const int CDM_VRES_SYM_POWER_VS_TIME = 9;
        public const int CDM_VRES_CHIP_POWER_VS_TIME = 10;
        public const int CDM_VRES_DECODED_BITS = 11;
        public const int CDM_VRES_DECODED_BITS_SELECTED = 12;
        public const int CDM_VRES_CODE_ERRORS = 13;
        public const int CDM_VRES_MOD_SCHEME = 14;

        /// <param name="trace11">
        ///	!! This is a output parameter for internal process !!
        /// Symbol Rate, packed mode etc.
        /// </param>
        /// <param name="trace12">
        ///	!! This is a output parameter for internal process !!
        /// Phase error data
        /// </param>
        /// <param name="traceArray">
        ///	!! This is a output parameter for internal process !!
        /// Result data array (see CCL Data Model tree)
        /// </param>

        /// <param name="m_slotHArqCqiTrace">
        ///	!! This is a output parameter for internal process !!
        /// Unpacked data for stdout debugging
        /// </param>
        private double[] m_slotHArqCqiTrace;
        /// <summary>
        /// The demodulated-bits trace stores float like the trace11 and trace12 traces, while the
        /// slot/HARQ/CQI and symbol-width traces store double.
        /// </summary>
        private SAListParameter<float> m_trace11;
        private SAListParameter<float> m_trace12;
        private SAListParameterArray<double> m_traceArray;
        private SAListParameter<float> m_traceDemodBits;
        private SAListParameter<double> m_traceSlotHArqCqi;
        private SAListParameter<double> m_traceSymbolWidth;



        #endregion

        #region Scalar Parameters

        /// <summary>
        /// Scalar result parameters carry the m_sres prefix and use double, int, enum, boolean and
        /// string types, which is why invalid markers exist for double, int and string.
        /// </summary>
        private IDoubleParameter m_sresAvgActivePower = null;
        private IDoubleParameter m_sresAvgChannelPower = null;
        private IDoubleParameter m_sresAvgInactivePower = null;
        private IDoubleParameter m_sresChannelCde = null;
        private IEnumParameter m_sresChannelType = null;
        private IBooleanParameter m_sresCodeDomainComposite = null;
        private IIntParameter m_sresCodeDomainCompositeSymbolRate = null;
        private IIntParameter m_sresCodeLevel = null;
        private IIntParameter m_sresCodeNumber = null;
        private IDoubleParameter m_sresDetectedPScrambleCode = null;
        private IDoubleParameter m_sresDpcchBetaMeasured = null;
        private IDoubleParameter m_sresDpcchBetaNominal = null;
        private IDoubleParameter m_sresDpcchPower = null;
        private IIntParameter m_sresDpcchSlotFormat = null;
        /// <summary>
        /// DPDCH channels 1 through 6 each have a code-index and a code-level result, with a
        /// measured beta per channel below and one shared nominal beta.
        /// </summary>
        private IIntParameter m_sresDpdch1CodeIndex = null;
        private IIntParameter m_sresDpdch1CodeLevel = null;
        private IIntParameter m_sresDpdch2CodeIndex = null;
        private IIntParameter m_sresDpdch2CodeLevel = null;
        private IIntParameter m_sresDpdch3CodeIndex = null;
        private IIntParameter m_sresDpdch3CodeLevel = null;
        private IIntParameter m_sresDpdch4CodeIndex = null;
        private IIntParameter m_sresDpdch4CodeLevel = null;
        private IIntParameter m_sresDpdch5CodeIndex = null;
        private IIntParameter m_sresDpdch5CodeLevel = null;
        private IIntParameter m_sresDpdch6CodeIndex = null;
        private IIntParameter m_sresDpdch6CodeLevel = null;
        private IDoubleParameter m_sresDpdchBeta1Measured = null;
        private IDoubleParameter m_sresDpdchBeta2Measured = null;
        private IDoubleParameter m_sresDpdchBeta3Measured = null;
        private IDoubleParameter m_sresDpdchBeta4Measured = null;
        private IDoubleParameter m_sresDpdchBeta5Measured = null;
        private IDoubleParameter m_sresDpdchBeta6Measured = null;
        private IDoubleParameter m_sresDpdchBetaNominal = null;
        private IDoubleParameter m_sresEDpcchBetaMeasured = null;
        private IDoubleParameter m_sresEDpcchBetaNominal = null;
        private IDoubleParameter m_sresEDpdch1IBetaMeasured = null;
        private IIntParameter m_sresEDpdch1ICodeIndex = null;
        private IIntParameter m_sresEDpdch1ICodeLevel = null;
        private IDoubleParameter m_sresEDpdch1QBetaMeasured = null;
        private IIntParameter m_sresEDpdch1QCodeIndex = null;
        private IIntParameter m_sresEDpdch1QCodeLevel = null;
        private IDoubleParameter m_sresEDpdch2IBetaMeasured = null;
        private IIntParameter m_sresEDpdch2ICodeIndex = null;
        private IIntParameter m_sresEDpdch2ICodeLevel = null;
        private IDoubleParameter m_sresEDpdch2QBetaMeasured = null;
        private IIntParameter m_sresEDpdch2QCodeIndex = null;
        private IIntParameter m_sresEDpdch2QCodeLevel = null;
        private IIntParameter m_sresFirstSlotNumber = null;
        private IIntParameter m_sresFirstSlotNumberCh = null;
        private IDoubleParameter m_sresHsDpcchBetaMeasured = null;
        private IDoubleParameter m_sresHsDpcchBetaNominal = null;
        private IIntParameter m_sresHsDpcchCodeIndex = null;
        private IStringParameter m_sresHsDpcchCodeIqPhase = null;
        private IIntParameter m_sresHsDpcchCodeLevel = null;
        private IDoubleParameter m_sresIChanAvgActivePower = null;
        private IDoubleParameter m_sresIChanAvgInactivePower = null;
        private IDoubleParameter m_sresIChanMaxInactivePower = null;
        private IEnumParameter m_sresIqPart = null;
        private IDoubleParameter m_sresMaxActivePower = null;
        private IDoubleParameter m_sresMaxInactivePower = null;
        private IIntParameter m_sresMeasInterval = null;
        private IIntParameter m_sresMeasOffset = null;
        private IIntParameter m_sresMeasOffsetSlotIndex = null;
        private IIntParameter m_sresModScheme = null;
        private IIntParameter m_sresNumOfActiveChannel = null;
        private IIntParameter m_sresNumPilotBits = null;
        private IDoubleParameter m_sresPSchPower = null;
        private IDoubleParameter m_sresPilotPower = null;
        private IIntParameter m_sresPrachPreambleSignature = null;
        private IDoubleParameter m_sresQChanAvgActivePower = null;
        private IDoubleParameter m_sresQChanAvgInactivePower = null;
        private IDoubleParameter m_sresQChanMaxInactivePower = null;
        private IDoubleParameter m_sresSSchPower = null;
        private IDoubleParameter m_sresSampleRate = null;
        private IDoubleParameter m_sresSymbolEvmPeak = null;
        private IDoubleParameter m_sresSymbolEvmRms = null;
        private IDoubleParameter m_sresSymbolMagError = null;
        private IDoubleParameter m_sresSymbolPhaseError = null;
        private IIntParameter m_sresTDpch = null;
        private IDoubleParameter m_sresTotalActivePower = null;
        private IDoubleParameter m_sresTotalPowerByCdp = null;
        private IDoubleParameter m_sresTotalPowerByChip = null;
        private IStringParameter m_sresUplinkDpcchSlotFormatStr = null;

        #endregion

        /// <summary>
        /// The peak-search handler has no initializer, so it stays null until assigned.
        /// </summary>
        CdpWcdmaPeakSearchHandler _wcdmaCdpWcdmaPeakHandler;

        /// <summary>
        /// Starts false, so results count as invalid until this flag is set.
        /// </summary>
        bool m_isResultValid = false;

        #region MeasurementBase Interface Function

        #endregion
    }
}
