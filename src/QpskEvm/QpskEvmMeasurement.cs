/*
 * Runs a QPSK error-vector-magnitude measurement in WCDMA, CDMA2K or CDMA1XEVDO mode. It
 * configures a MAC measurement engine from data dictionary parameters, runs it, and turns its
 * decision points and error traces into display and SCPI result parameters. Construction builds
 * parameters through state factories, binds field references, subscribes change handlers and sets
 * up the dependency resolver; ConstructRelationWithMac must then create the engine before any
 * cycle runs. Each cycle goes OnSetup (optional ranging, then MAC setup), OnAcquisition, the
 * engine's Completed callback, and OnProcessResults, with the two acquisition flags shared under
 * m_acqFlagLock. View and limit changes only signal a data restart, while acquisition settings
 * abort and restart.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;

using Agilent.Common.MemoryManager;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Dsp;
using Keysight.SA.Data;
using BriroDor.Measurements.Misc;
using BriroDor.Serialize;
using SaClientUtils = BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.StateMachine;
using Agilent.TMFrameworkInternal;
using BriroDor.Application.CDMA1XEVDO;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Complex = Agilent.TMFrameworkInternal.Complex;
using Xsa.Measurement.Core;
using BriroDor.Instrument.Shared.Utils;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// QPSK EVM measurement class
    /// </summary>
    public class QpskEvmMeasurement : MeasurementBase, IEvmMeasurement, IYAutoScalingRequester, IQpskEvmMarkerHandler
    {
        #region Constants

        /// <summary>
        /// One-millisecond window. It is the I/Q acquisition time of the front-end gain, attenuator
        /// and power-ranging operators, and, multiplied by the MAC sample rate, it gives the sample
        /// count searched by AdjustRfBurstRel.
        /// </summary>
        public const double PEAK_SEARCH_PERIOD_IN_SEC = 0.001;
        /// <summary>
        /// Together with the default sampling rate, this time sizes MAX_ACQUISITION_POINTS, which
        /// is handed to the MAC engine.
        /// </summary>
        private const double MAX_ACQUISITION_TIME = 0.004;                              // 4ms
        /// <summary>
        /// Point limit is this time multiplied by WcdmaDemodCommon.DEFAULT_SAMPLING_RATE, plus
        /// MERGIN_POINTS. A rate of 1e7 samples/s, for instance, would give 40000 + 5000 = 45000
        /// points.
        /// </summary>
        private static readonly int MAX_ACQUISITION_POINTS = (int)(MAX_ACQUISITION_TIME
            * WcdmaDemodCommon.DEFAULT_SAMPLING_RATE) + MERGIN_POINTS;

        /// <summary>
        /// As a const, its value is fixed at compile time, so the static initializer above can use
        /// it even though it is declared later.
        /// </summary>
        private const int MERGIN_POINTS = 5000;

        #endregion

        #region Private Fields

        // Message service instance
        private readonly IMessageService m_messageService;

        // Parameter event(s)
        private PreselectorParamEvents _preselectorEvents;
        /// <summary>
        /// Created by CreateTriggerParams. PrepareResources calls its PrepareResources, so an
        /// override of CreateTriggerParams must still assign it.
        /// </summary>
        protected TriggerParamEvents _triggerParamEvents;

        // Synchronization lock object
        private readonly object m_lock = new object();

        // flags
        private bool m_AcqCompleted = false;
        /// <summary>
        /// Boxed bool that is true from a MAC completion until the next OnProcessResults consumes
        /// that fresh result. While it is false, result processing only rebuilds the I/Q traces
        /// from the last arrays.
        /// </summary>
        private object m_JustDidAcq = false;
        /// <summary>
        /// Guards m_AcqCompleted and m_JustDidAcq. OnMacCompleted writes them on the engine's
        /// callback, and OnProcessResults reads and clears them.
        /// </summary>
        private readonly object m_acqFlagLock = new object();

        // Ranging and Attenuator and MOP
        private BriroDor.Measurements.MeasurementOperation.AutoFeGain m_AutoFeGainMop;
        /// <summary>
        /// Attenuator operator, created whenever a sync engine exists. AutoAtten uses it when the
        /// front-end gain mode is Off.
        /// </summary>
        private BriroDor.Measurements.MeasurementOperation.AutoAttenuator m_AutoAtten;
        /// <summary>
        /// Front-end gain value. AutoFeGain writes the operator's result here, and
        /// ResetMacParametersOnSetup copies it into the MAC.
        /// </summary>
        private IRelativeAmplitudeParameter m_FeGain;
        /// <summary>
        /// Selects the ranging path in OnSetup: Off runs auto attenuation, Manual skips ranging,
        /// and any other value runs power ranging and front-end gain where available.
        /// </summary>
        private IEnumParameter m_FeGainMode;
        protected IBooleanParameter m_MPAdapterPreamp;

        /// <summary>
        /// MAC measurement engine that does the demodulation. It is null until
        /// ConstructRelationWithMac runs, and null again after Dispose.
        /// </summary>
        private BriroDor.MAC.Qpskevm m_MacMeas;
        /// <summary>
        /// Shared I/Q acquisition engine used by the ranging operators. When the factory returns
        /// none, no operator is created and auto ranging is switched off.
        /// </summary>
        private BriroDor.MAC.IMacSyncEngine m_CommonIqAcq;
        /// <summary>
        /// Created only when RF input power ranging is available and a sync engine exists.
        /// </summary>
        private BriroDor.Measurements.MeasurementOperation.AutoPowerRanging m_autoPowerRangingMop;

        // For setup configuration
        private SetupAssistant m_setupAssistant;

        // For tracing measurements service
        private volatile bool m_statusForUpdate = false;

        // Saving/recalling
        private QpskEvmMeasResultSerializer m_xsb;

        // Constants
        private const int NUM_OF_MEAS_TRACES = 6;

        // Physics Platform Database
        private Hashtable m_Platform;
        /// <summary>
        /// Starts at 4. OnSetup replaces it with the "Points per Chip" value, which is then sent to
        /// the MAC as SamplesPerSymbol.
        /// </summary>
        private int m_PtsPerChip = 4;
        /// <summary>
        /// Diagnostic acquisition parameter group. Its UpdateDiagAcqData event redirects the MAC
        /// data source and restarts the measurement.
        /// </summary>
        private ParamGroupDiagAcq m_diagDataAcqParamGroup;

        // Mode of QPSK EVM measurement
        private readonly MeasMode m_MeasMode = MeasMode.WCDMA;

        /// <summary>
        /// Public flag set true at each OnSetup.
        /// </summary>
        public bool m_Requested;

        // Refs to common parms
        private IFrequencyParameter m_CenterFreq;
        /// <summary>
        /// Its value at initialization becomes the constant step provider of the center frequency.
        /// </summary>
        private IFrequencyParameter m_CenterFreqStep;
        /// <summary>
        /// DoAutoCouple switches this along with the IF gain auto state.
        /// </summary>
        private IBooleanParameter m_CenterFreqStepState;
        private IBooleanParameter m_ElecAttBypass;
        private IBooleanParameter m_ElecAttenAvailable;
        private IRelativeAmplitudeParameter m_ElectricalAtten;
        private IBooleanParameter m_EnableElectricalAtten;
        /// <summary>
        /// optAttenMinClip_DataTouched sets this to force the next auto attenuation. AutoAtten or
        /// AutoPowerRanging clears it again after the operator has run.
        /// </summary>
        private IBooleanParameter m_EnforceAutoAtten;
        private IBooleanParameter m_InternalPreamp;
        private IEnumParameter m_InternalPreampBand;
        /// <summary>
        /// Backs IsAutoRangingEnabled. CreateStateFactories clears it when the peak-to-mean or
        /// optimize-range parameter is missing, and ConstructRelationWithMac then sets it from
        /// which operators exist.
        /// </summary>
        private IBooleanParameter m_IsAutoRangingEnabled;
        private IRelativeAmplitudeParameter m_MechanicalAtten;
        private IBooleanParameter m_MechanicalAttenState;
        private IRelativeAmplitudeParameter m_MechanicalAttenStepSize;
        private Keysight.SA.Data.IEnumParameter m_MechanicalAttenStepSizeEnum;
        private IEnumParameter m_OptAttenMinClip;
        private IRelativeAmplitudeParameter m_PeakToMeanRatio;
        private IEnumParameter m_PreAdjustAtten;
        private IBooleanParameter m_RFInputRange;
        private IRelativeAmplitudeParameter m_TotalAttenuation;

        // Scpi trigger step parameters
        protected IBooleanParameter m_adcDitherState;
        /// <summary>
        /// Step parameters for the BBIQ trigger levels, created in CreateBbiqTriggerStep with
        /// defaults 1.0 and 0.05. BindTriggerLevelsToScalePerDiv refers to them by their keys.
        /// </summary>
        protected IDoubleParameter m_triggerStep;
        protected IDoubleParameter m_triggerStepLevel;

        // Refs to common params
        private IRelativeAmplitudeParameter m_extGainBTS;
        private IRelativeAmplitudeParameter m_extGainMS;
        private IRelativeAmplitudeParameter m_extGainPreamp;
        /// <summary>
        /// Chooses which of the three external gain values GetExtGainValue returns. It also decides
        /// which gain change restarts the measurement.
        /// </summary>
        private IEnumParameter m_extGainValueSelection;

        private IEnumParameter m_inputCoupling;
        private IFrequencyParameter m_refFreq;
        private IEnumParameter m_refOscSrc;
        private IEnumParameter m_rfSignalInput;

        // parameters
        private IDoubleParameter m_Alpha;
        /// <summary>
        /// Chip rate in chips per second. GetAcquisitionTime divides by it, and the MAC receives it
        /// as SymbolRate.
        /// </summary>
        private IFrequencyParameter m_ChipRate;
        private IEnumParameter m_FilterType;
        private IFrequencyParameter m_FreqErrorLimit;
        private IBooleanParameter m_IfGainAutoMan;
        private IBooleanParameter m_IfGainOnOff;
        private IFrequencyParameter m_InfoBw;
        private IStringParameter m_MeasFilterType;
        /// <summary>
        /// Measurement interval in chips. It sizes the per-symbol traces, the MAC result length and
        /// the acquisition time.
        /// </summary>
        private IIntParameter m_MeasInterval;
        /// <summary>
        /// CalculateTrace reads this to convert chip offsets and counts into compensated-trace
        /// points.
        /// </summary>
        private IIntParameter m_PointsPerChip;
        private IFrequencyParameter m_PreselAdjust;
        private IBooleanParameter m_QpskEvmResultIqOffset;
        private IEnumParameter m_QpskEvmResultIqOffsetFp;
        private IBooleanParameter m_RRCFilter;
        /// <summary>
        /// In CDMA2K and CDMA1XEVDO modes, its value picks the measurement filter type. A local
        /// parameter is built when the dictionary has none.
        /// </summary>
        private IEnumParameter<RadioDevice> m_RadioDevice;
        private IStringParameter m_RefFilterType;
        private IDoubleParameter m_RmsEvmLimit;
        private IEnumParameter m_SpectralInversion;
        /// <summary>
        /// Null outside CDMA1XEVDO mode. Its uses sit under CDMA1XEVDO checks or inside that case
        /// of the mode switch.
        /// </summary>
        private IEnumParameter<TriggerSource> m_TriggerSource;
        /// <summary>
        /// CDMA1XEVDO-only interval offset and length, copied to the MAC only in that mode.
        /// </summary>
        private IIntParameter m_measLength_CDMA1XEVDO;
        private IIntParameter m_measStart_CDMA1XEVDO;

        // results-related parameters
        private readonly double[] response1Array = new double[11];
        private SAListParameter<double> m_EvmVector;
        private IFrequencyParameter m_FreqErrorAvg;
        private IFrequencyParameter m_FreqErrorMax;
        private SAListParameter<double> m_IFullPolarVector;
        private SAListParameter<double> m_IPolarVector;
        private IRelativeAmplitudeParameter m_IQOffset;
        private ArraySegmentEx<float> m_IqChipsArray;                                   // chips data
        private ArraySegmentEx<float> m_IqCompensatedArray;                             // compensated data
        private SAListParameter<double> m_IqCompensatedVector;
        private SAListParameter<double> m_IqTraceVector;
        private IDoubleParameter m_MagErrorAvg;
        private IDoubleParameter m_MagErrorMax;
        private SAListParameter<double> m_MagErrorVector;
        private IBooleanParameter m_PassFail;
        private IDoubleParameter m_PeakEvmAvg;
        private IDoubleParameter m_PeakEvmMax;
        private IDoubleParameter m_PhaseErrorAvg;
        private IDoubleParameter m_PhaseErrorMax;
        private SAListParameter<double> m_PhaseErrorVector;
        private SAListParameter<double> m_QFullPolarVector;
        private SAListParameter<double> m_QPolarVector;
        /// <summary>
        /// Result array behind MEAS/READ/FETC. UpdateMeasReadFetchData returns its element for any
        /// index above zero, while index 0 is built from raw I/Q.
        /// </summary>
        private SAListParameterArray<double> m_ResultsVectors;
        private IDoubleParameter m_RmsEvmAvg;
        private IDoubleParameter m_RmsEvmMax;
        private SAListParameter<double> m_ScalarResults;

        // Result Traces
        private ArraySegmentEx<float> m_EvmTrace = new ArraySegmentEx<float>();
        /// <summary>
        /// The double-precision _Copy segments are buffers passed to
        /// ListValueUtil.CopyAndGetSAListValue alongside their float source traces.
        /// </summary>
        private ArraySegmentEx<double> m_EvmTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_IFullPolarVector_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_IPolarVector_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_IqTraceVector_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<float> m_MagErrorTrace = new ArraySegmentEx<float>();
        private ArraySegmentEx<double> m_MagErrorTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<float> m_PhaseErrorTrace = new ArraySegmentEx<float>();
        private ArraySegmentEx<double> m_PhaseErrorTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_QFullPolarVector_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_QPolarVector_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<float> m_iFullTrace = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_iPartialTrace = new ArraySegmentEx<float>();
        /// <summary>
        /// Interleaved I/Q buffers. The partial one holds the window chosen by CalculateTrace, and
        /// the full one holds the whole rotated trace from CalculateFullVecTrace.
        /// </summary>
        private ArraySegmentEx<float> m_iqInterpolatedFullArray = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_iqInterpolatedPartialArray = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_qFullTrace = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_qPartialTrace = new ArraySegmentEx<float>();

        // --- View setting parameters ---
        private QpskEvmPeakSearchHandler _qpskEvmPeakSearchHandler;
        /// <summary>
        /// Chip offset and IqChips choose the window shown in the I/Q polar display. Changes to
        /// either only signal a data restart.
        /// </summary>
        private IIntParameter m_ChipOffset;
        private IBooleanParameter m_FortyfiveDegRot;
        private IBooleanParameter m_FullVector;
        /// <summary>
        /// When on, the I/Q traces come from the compensated data at points-per-chip resolution.
        /// When off, they use one decision point per chip.
        /// </summary>
        private IBooleanParameter m_Interpolation;
        private IIntParameter m_IqChips;
        private IEnumParameter m_VecConstln;
        private IEnumParameter m_ViewSwitch;
        private IIntParameter m_ViewSwitchNum;

        // ----- Marker related helper classes -----
        private MarkerDataHandlerQpskEvm m_markerDataHandler;

        // --- Auto Scaling ---
        private IBooleanParameter m_xScaleAutoEvm;
        private IBooleanParameter m_xScaleAutoMag;
        private IBooleanParameter m_xScaleAutoPhase;
        /// <summary>
        /// These scale parameters feed the X and Y scaling dependency infos registered in
        /// InitDependencyResolver. SetC2kDefaultValue and SetCDMA1XEVDODefaultValue change some of
        /// their defaults.
        /// </summary>
        private IDoubleParameter m_xScaleDivEvm;
        private IDoubleParameter m_xScaleDivMag;
        private IDoubleParameter m_xScaleDivPhase;
        private IDoubleParameter m_xScaleRefEvm;
        private IDoubleParameter m_xScaleRefMag;
        private IDoubleParameter m_xScaleRefPhase;
        private IEnumParameter m_xScaleRefPosEvm;
        private IEnumParameter m_xScaleRefPosMag;
        private IEnumParameter m_xScaleRefPosPhase;
        private IBooleanParameter m_yScaleAutoEvm;
        private IBooleanParameter m_yScaleAutoMag;
        private IBooleanParameter m_yScaleAutoPhase;
        private IDoubleParameter m_yScaleDivEvm;
        private IDoubleParameter m_yScaleDivMag;
        private IDoubleParameter m_yScaleDivPhase;
        private IDoubleParameter m_yScaleRefEvm;
        private IDoubleParameter m_yScaleRefMag;
        private IDoubleParameter m_yScaleRefPhase;
        private IEnumParameter m_yScaleRefPosEvm;
        private IEnumParameter m_yScaleRefPosMag;
        private IEnumParameter m_yScaleRefPosPhase;

        // 45 degree rotation factor
        private static readonly Complex Rot45Deg = EngMath.Exp(new Complex(0.0, Math.PI / 4.0));

        #endregion

        #region Public Properties

        /// <summary>
        /// Auto ranging is on (true) or off (false)
        /// </summary>
        public bool IsAutoRangingEnabled
        {
            // Reads the "_IsAutoAttenEnabled" parameter bound in CreateStateFactories.
            get { return m_IsAutoRangingEnabled.Value; }
        }

        /// <summary>
        /// The ViewSwitch parameter
        /// </summary>
        public IEnumParameter ViewSwitch
        {
            get { return m_ViewSwitch; }
        }

        /// <summary>
        /// The FilterType parameter
        /// </summary>
        public IEnumParameter FilterType
        {
            get { return m_FilterType; }
        }

        /// <summary>
        /// Marker's peak search action handler
        /// </summary>
        public QpskEvmPeakSearchHandler QpskEvmPeakSearchHandler
        {
            get { return _qpskEvmPeakSearchHandler; }
        }

        /// <summary>
        /// Qpsk Meas Mode(WCDMA or C2k or CDMA1XEVDO)
        /// </summary>
        public MeasMode QpskMeasMode
        {
            // Fixed at construction. It selects mode-specific parameters, filters, defaults and
            // dependency infos.
            get { return m_MeasMode; }
        }

        /// <summary>
        /// OnResourcePreparation
        /// </summary>
        public override void PrepareResources()
        {
            // The base prepares first and then the MAC engine is enabled. ReleaseResources undoes
            // both in reverse order.
            base.PrepareResources();
            m_MacMeas.Enabled = true;

            // Each trace segment is allocated through AllocSegment with a fixed size and then
            // resized to zero, so every trace starts empty. 5120 holds per-symbol traces, and
            // 40960 holds interleaved I/Q, twice the 20480 used for each single-component trace.
            AllocSegment(m_EvmTrace, 5120);
            m_EvmTrace.Resize(0);
            AllocSegment(m_MagErrorTrace, 5120);
            m_MagErrorTrace.Resize(0);
            AllocSegment(m_PhaseErrorTrace, 5120);
            m_PhaseErrorTrace.Resize(0);
            AllocSegment(m_iqInterpolatedPartialArray, 40960);
            m_iqInterpolatedPartialArray.Resize(0);
            AllocSegment(m_iPartialTrace, 20480);
            m_iPartialTrace.Resize(0);
            AllocSegment(m_qPartialTrace, 20480);
            m_qPartialTrace.Resize(0);
            AllocSegment(m_iqInterpolatedFullArray, 40960);
            m_iqInterpolatedFullArray.Resize(0);
            AllocSegment(m_iFullTrace, 20480);
            m_iFullTrace.Resize(0);
            AllocSegment(m_qFullTrace, 20480);
            m_qFullTrace.Resize(0);

            // for Display parameters
            AllocSegment(m_EvmTrace_Copy, 5120);
            // The double copies use the same sizes as the float traces they mirror for the display
            // list parameters.
            m_EvmTrace_Copy.Resize(0);
            AllocSegment(m_MagErrorTrace_Copy, 5120);
            m_MagErrorTrace_Copy.Resize(0);
            AllocSegment(m_PhaseErrorTrace_Copy, 5120);
            m_PhaseErrorTrace_Copy.Resize(0);
            AllocSegment(m_IqTraceVector_Copy, 40960);
            m_IqTraceVector_Copy.Resize(0);
            AllocSegment(m_IPolarVector_Copy, 20480);
            m_IPolarVector_Copy.Resize(0);
            AllocSegment(m_QPolarVector_Copy, 20480);
            m_QPolarVector_Copy.Resize(0);
            AllocSegment(m_IFullPolarVector_Copy, 20480);
            m_IFullPolarVector_Copy.Resize(0);
            AllocSegment(m_QFullPolarVector_Copy, 20480);
            m_QFullPolarVector_Copy.Resize(0);

            // Trigger levels are bound to their step parameters again here, as
            // CreateStateFactories also does at construction.
            BindTriggerLevelsToScalePerDiv();

            // Saves the BBIQ range auto states to a shadow copy, which ReleaseResources restores.
            BBIQRangeParamFactory.SaveRangeAutoShadow(_dataDictionary);
            _triggerParamEvents.PrepareResources();

        }

        /// <summary>
        /// OnReleaseResource
        /// </summary>
        public override void ReleaseResources()
        {
            // Drops the references to MAC-owned arrays so nothing stale is kept after release.
            m_IqChipsArray = null;
            m_IqCompensatedArray = null;

            m_MacMeas.Enabled = false;

            // Restores the range auto states saved in PrepareResources before the base releases
            // its own resources.
            BBIQRangeParamFactory.RestoreRangeAutoFromShadow(_dataDictionary);
            base.ReleaseResources();
        }

        protected void BindTriggerLevelsToScalePerDiv()
        {
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ Mag Trigger Level",
                NameStrings.TriggerStep, true);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ I Trigger Level",
                NameStrings.TriggerStepLevel, false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ Q Trigger Level",
                NameStrings.TriggerStepLevel, false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ I Input Trigger Level",
                NameStrings.TriggerStepLevel, false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ Q Input Trigger Level",
                NameStrings.TriggerStepLevel, false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ Aux Mag Trigger Level",
                NameStrings.TriggerStep, true);
        }

        protected void CreateBbiqTriggerStep()
        {
            // Each step parameter gets its key, then its default, then a value equal to that
            // default. The keys match the step names passed in BindTriggerLevelsToScalePerDiv.
            m_triggerStep = new RelativeAmplitudeParameter();
            m_triggerStep.Key = NameStrings.TriggerStep;
            m_triggerStep.DefaultValue = 1.0;
            m_triggerStep.Value = m_triggerStep.DefaultValue;
            m_triggerStepLevel = new RelativeAmplitudeParameter();
            m_triggerStepLevel.Key = NameStrings.TriggerStepLevel;
            m_triggerStepLevel.DefaultValue = 0.05;
            m_triggerStepLevel.Value = m_triggerStepLevel.DefaultValue;
        }

        /// <summary>
        /// CreateAdcDitherState
        /// </summary>
        protected void CreateAdcDitherState()
        {
            // ADC dither defaults to on. ResetMacParametersOnSetup reads the dictionary entry
            // under this key to switch the MAC dither.
            m_adcDitherState = new BooleanParameter();
            m_adcDitherState.Key = NameStrings.AdcDitherState;
            m_adcDitherState.DefaultValue = true;
            m_adcDitherState.Value = m_adcDitherState.DefaultValue;
        }

        /// <summary>
        /// Marker Data Handler
        /// </summary>
        public MarkerDataHandlerQpskEvm MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor (WCDMA mode)
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parent"></param>
        /// <param name="measConfig"></param>
        public QpskEvmMeasurement(string name, IApplication parent, MeasConfig measConfig)
            : this(name, parent, measConfig, MeasMode.WCDMA)
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parent"></param>
        /// <param name="measConfig"></param>
        /// <param name="mode"></param>
        public QpskEvmMeasurement(string name, IApplication parent, MeasConfig measConfig, MeasMode mode)
            : base(name, parent, measConfig)
        {
            // Debug assertion that accepts only the three QPSK-capable modes.
            AssertUtil.DebugAssert("QPSK EVM:Personality violation.",
                mode == MeasMode.WCDMA ||
                mode == MeasMode.CDMA1XEVDO ||
                mode == MeasMode.CDMA2K);

            // Looked up once. OnProcessResults posts truncation errors through it, and
            // DoAutoCouple uses it only when it is not null.
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            ScpiName = "EVMQpsk";
            DisplayName = "QPSK EVM";
            HelpContext = 17563;  //QPSK EVM
            // The flag is a boxed bool. It is read and set under m_acqFlagLock in
            // OnProcessResults and OnMacCompleted.
            m_JustDidAcq = false;

            // Overrides the WCDMA field initializer before any factory runs, because every later
            // step reads this mode.
            m_MeasMode = mode;

            // Order matters here. The platform database must be loaded before CreateStateFactories
            // passes it to several factories. The factories must create parameters before
            // Initialize, InitializeRefs and InitializeDataObjectHandlers look them up and
            // subscribe.
            GetAppDatabase();
            ConnectWithScpiAndSaveRecall();

            CreateStateFactories();
            CreateMeasReadFetch();
            CreateBbiqTriggerStep();
            CreateAdcDitherState();

            // Initialize needs the marker data handler that CreateStateFactories built.
            Initialize();
            InitializeRefs();
            InitializeDataObjectHandlers();
        }

        #endregion

        #region ICommonPeakSearch Members

        /// <summary>
        /// Synchronization Root Object Set
        /// </summary>
        public object SyncRoot
        {
            // Lock shared with the result serializer built in ConstructMeasResult.
            get { return m_lock; }
        }

        /// <summary>
        /// Get the amplitude of Real or Imag of the marker data
        /// </summary>
        /// <param name="index">Marker index</param>
        /// <param name="isReal">Real(true) or Imag(false)</param>
        /// <returns>The amplitude</returns>
        public double GetMarkerPosition(int index, bool isReal)
        {
            // Forwards to the marker data handler. isReal true gives the real part of the marker's
            // complex value, and false gives the imaginary part.
            if (!isReal)
                return MarkerDataHandler.GetMarkerComplexImag(index);
            else
                return MarkerDataHandler.GetMarkerComplexReal(index);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Public implementation of Dispose pattern callable by consumers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The engines are disposed only when disposing is true, but their references are
            // cleared either way before the base disposes.
            if (disposing)
            {
                if (m_MacMeas != null)
                {
                    // Unsubscribing first keeps a late completion from reaching OnMacCompleted
                    // during or after disposal.
                    m_MacMeas.Completed -= this.OnMacCompleted;
                    m_MacMeas.Dispose();
                }
                if (m_CommonIqAcq != null)
                {
                    m_CommonIqAcq.Dispose();
                }
            }

            m_MacMeas = null;
            m_CommonIqAcq = null;

            base.Dispose(disposing);
        }

        #endregion

        // code synchronization for IQ measurements

        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            // Copies the diagnostic data source location, its type and simulation type into the
            // MAC engine and, when present, into the sync engine's variables. It then aborts and
            // restarts so the next acquisition reads from the new source.
            var args = e as DiagAcqEventArgs;

            m_MacMeas.DataSourceLocationType = args.PhysicsSourceLocationType;
            m_MacMeas.DataSourceLocation = args.PhysicsSourceLocation;
            m_MacMeas.DataSourceSimulationType = args.SimulationType;

            if (m_CommonIqAcq != null)
            {
                m_CommonIqAcq.Variables["DataSourceLocation"].Value = args.PhysicsSourceLocation;
                m_CommonIqAcq.Variables["DataSourceLocationType"].Value = args.PhysicsSourceLocationType;
                m_CommonIqAcq.Variables["DataSourceSimulationType"].Value = args.SimulationType;
            }

            AbortAndRestart();
        }

        protected override void SwappedIn()
        {
            // After the base swap-in, refreshes the valid microwave path settings from the
            // "Microwave Path Implemented" table.
            base.SwappedIn();
            //update enable/disable and list of MicrowavePath SCPI control

            Hashtable muxPathImplemented =
                _dataDictionary.SafeGet<Hashtable>(
                "Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, muxPathImplemented);
        }

        /// <summary>
        /// Construct relation with MAC
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            // Must run after the constructor, since it uses parameters created there. It must also
            // run before PrepareResources or any measurement cycle, since both use the MAC engine
            // created here.
            IPhysicsRequestFactories reqfact = (InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IPhysicsRequestFactories>());
            MacFactory req = MacMetaFactory.Create();
            //Depending on measurements
            m_MacMeas = (BriroDor.MAC.Qpskevm)req.CreateMeasurement("BriroDor.MAC.Qpskevm", appName, "MeasScience");

            // The engine reports its array allocations to the base measurement's observer.
            m_MacMeas.AddParentArrayManagerObserver(base.ArrayManagerObserver);

            // Caps the acquisition size. OnProcessResults posts an error when the engine reports
            // ExceedMaxPoints.
            m_MacMeas.MaxAcqPoints = MAX_ACQUISITION_POINTS;
            // Each MAC completion is delivered to OnMacCompleted, which sets the acquisition
            // flags.
            m_MacMeas.Completed += this.OnMacCompleted;

            // code synchronization for IQ measurements
            m_CommonIqAcq = (BriroDor.MAC.IMacSyncEngine)req.CreateSyncMeasurement(
                "BriroDor.MAC.IQAcqHandler", appName, "MeasScience", reqfact.HostName);

            // Front-end gain and RF input power ranging operators are created when available,
            // and the attenuator always. If no sync engine is available, none of
            // them is created and auto ranging is turned off.
            if (m_CommonIqAcq != null)
            {
                // The sync engine reports to the same array manager observer.
                m_CommonIqAcq.AddParentArrayManagerObserver(base.ArrayManagerObserver);

                if (IoUtils.AutoFeGainAvailable())
                {
                    m_AutoFeGainMop = new AutoFeGain(m_CommonIqAcq, base.DataDictionary);
                    m_IsAutoRangingEnabled.Value = true;
                }
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    m_autoPowerRangingMop = new AutoPowerRanging(m_CommonIqAcq, base.DataDictionary);
                    m_IsAutoRangingEnabled.Value = true;
                }
                {
                    m_AutoAtten = new AutoAttenuator(m_CommonIqAcq, base.DataDictionary);
                    m_IsAutoRangingEnabled.Value = true;
                }
            }
            else
            {
                m_IsAutoRangingEnabled.Value = false;
            }

            // set server location
            m_MacMeas.PhysicsServerLocation = reqfact.HostName;
            // Mandatory: set Platform database
            m_MacMeas.PlatformDatabase = m_Platform;

            // The server location and platform database are assigned before Initialize(null),
            // which needs them.
            m_MacMeas.BebopServer =
                InstrumentServiceProvider.GetService<IBebopServer>();
            // PHASE 1 performs the necessary PBDB calls to setup the measurement
            m_MacMeas.Initialize(null);

            // The setup assistant wraps this measurement and the engine. Amplitude correction and,
            // when RF power ranging exists, the range-assign operation are added to it.
            // ResetMacParametersOnSetup runs them before the MAC setup.
            m_setupAssistant = new SetupAssistant(this, m_MacMeas);
            AmplitudeCorrectionUtilities.InitSetupAssistant(m_setupAssistant,
                m_MacMeas.AmpcorHandler, this.MeasConfig);
            AmplitudeCorrectionUtilities.SetApplyCorrectionState(m_MacMeas.AmpcorHandler, base.MeasConfig);
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }

            // The result serializer is built last, once the engine exists.
            ConstructMeasResult();
        }

        // ---------------------- Diagnostic measurement result serialization -----------------------

        private void ConstructMeasResult()
        {
            // Keys of the data dictionary entries that the serializer records with a measurement
            // result.
            string[] resultKeys = new string[]
			{
				"Center Frequency",
				"Radio Device",
				"TotalAtten",
				"Electrical Atten Bypass",
				"Electrical Atten",
				"Electrical Atten Auto",
				"Electrical Atten State",
				"Mechanical Atten",
				"Mechanical Atten Auto",
				"IFGain",
				"IFGainAuto",
				"Internal Preamp",
				"Internal Preamp Band",
				"Internal Preamp Mode",
				"PreampHighBandGainDb",
				"PreampLowBandGainDb",
				"TriggerSource",
				"Video Trigger Delay",
				"Video Trigger Delay State",
				"Video Trigger Level",
				"Video Trigger Slope",
				"Line Trigger Delay",
				"Line Trigger Delay State",
				"Line Trigger Level",
				"Line Trigger Slope",
				"External1 Trigger Delay",
				"External1 Trigger Delay State",
				"External1 Trigger Level",
				"External1 Trigger Slope",
				"External2 Trigger Delay",
				"External2 Trigger Delay State",
				"External2 Trigger Level",
				"External2 Trigger Slope",
				"RFBurst Trigger Delay",
				"RFBurst Trigger Delay State",
				"RFBurst Trigger Level Abs",
				"RFBurst Trigger Level Rel",
				"RFBurst Trigger Level Type",
				"RFBurst Trigger Slope",
				"Periodic Timer Offset",
				"Periodic Timer Period",
				"Periodic Timer Sync Source",
				"Periodic Timer Trigger Delay",
				"Periodic Timer Trigger Delay State",
				"Automatic Trigger Time",
				"Automatic Trigger Time State",
				"Trigger Holdoff",
				"Trigger Holdoff State",
				"MeasInterval",
				"SpectralInversion",
                "QpskEvmResultIqOffset",
                "ChipRate",
				"Alpha",
				"InfoBw",
				"FilterType",
				"IFGain",
				"IFGainAuto",
				"FreqErrorLimit",
				"RmsEvmLimit",
            };

            // The serializer gets the shared lock, these keys, the dictionary, the application's
            // SCPI name and this short measurement name. It is registered for the MeasResult
            // container type.
            const string MeasNameInScpiStr = "EVMQ";
            m_xsb = new QpskEvmMeasResultSerializer(SyncRoot,
                           resultKeys, (Keysight.SA.Data.DataDictionary)base.DataDictionary, ParentApplication.ApplicationInfo.ScpiName, MeasNameInScpiStr);
            DataSerializers.Add(DataContainerType.MeasResult, m_xsb);
        }

        protected override void Initialize()
        {
            // After base initialization, sets a display title without SCPI support and initializes
            // the marker data handler built in CreateStateFactories.
            base.Initialize();

            _viewAdapter.InitializeDisplayTitle("QPSK EVM",
                MeasurementViewAdapter.DisplayTitleScpi.NotSupported);

            m_markerDataHandler.Initialize();
            // ------ InterfaceDictionary -------
            this.InterfaceDictionary.Add(typeof(IQpskEvmMarkerHandler), this);
            // The interface dictionary lets lookups find this object as IQpskEvmMarkerHandler and
            // the marker handler as ICommonMarkerDataHandler.
            this.InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), m_markerDataHandler);
        }

        /// <summary>
        /// Initialize references to common parameters
        /// </summary>
        private void InitializeRefs()
        {
            // Binds input and reference parameters with as-casts, so a missing or differently
            // typed entry leaves the field null. InitializeDataObjectHandlers subscribes to these
            // fields afterwards.
            IDataDictionary dd = this.DataDictionary;

            m_refOscSrc = dd["Reference Oscillator"] as IEnumParameter;          // IEnumParameter<BriroDor.Types.RefOscSrc>;
            m_refFreq = dd["Ext. FreqRef"] as IFrequencyParameter;  // FrequencyParameter;
            m_rfSignalInput = dd["RF Signal Input"] as IEnumParameter;         // IEnumParameter<PortPath>
            m_inputCoupling = dd["Input Coupling"] as IEnumParameter;              // IEnumParameter<InputCoupling>;

            // External gain parameters may be absent, so GetExtGainValue and
            // InitializeExtGainEvents check each of them for null.
            GetReferenceOfExtGains();                                      // get IRelativeAmplitudeParameter
        }

        /// <summary>
        /// Register post-processing for values changed
        /// </summary>
        private void InitializeDataObjectHandlers()
        {
            // Setting the Abort and Restart function for following parameter changes
            RegisterWithRestartHandler(m_MeasInterval);
            // These acquisition settings, like the measurement interval above, go to the base
            // restart handler. The radio device joins them only in CDMA2K mode.
            RegisterWithRestartHandler(m_RRCFilter);
            RegisterWithRestartHandler(m_Alpha);
            RegisterWithRestartHandler(m_ChipRate);
            RegisterWithRestartHandler(m_InfoBw);
            RegisterWithRestartHandler(m_FilterType);
            RegisterWithRestartHandler(m_IfGainOnOff);
            RegisterWithRestartHandler(m_InternalPreamp);
            RegisterWithRestartHandler(m_InternalPreampBand);
            RegisterWithRestartHandler(m_PreselAdjust);
            if (m_MeasMode == MeasMode.CDMA2K)
            {
                RegisterWithRestartHandler(m_RadioDevice);
            }
            // setup data event handler for 
            //  m_RmsEvmLimit
            //  m_FreqErrorLimit
            //  m_ChipOffset
            //  m_IqChips
            //  m_Interpolation
            //  m_VecConstln
            //  m_FortyfiveDegRot
            //  m_FullVector
            EventHandler handler = new EventHandler(RestartProcessResults);
            // Limits and view settings only signal a data restart through RestartProcessResults,
            // instead of a full abort and restart.
            m_RmsEvmLimit.ValueChanged += handler;
            m_FreqErrorLimit.ValueChanged += handler;
            m_ChipOffset.ValueChanged += handler;
            m_IqChips.ValueChanged += handler;
            m_Interpolation.ValueChanged += handler;
            m_VecConstln.ValueChanged += handler;
            m_FortyfiveDegRot.ValueChanged += handler;
            m_FullVector.ValueChanged += handler;


            // The optimize-range parameter may be missing. Touching it forces auto attenuation on
            // the next run.
            if (m_OptAttenMinClip != null)
                m_OptAttenMinClip.DataTouched += optAttenMinClip_DataTouched;

            // setup handlers for atten parameter events
            AttenParamFactory.RestartAttenParameterValueChanged +=
                new EventHandler(AbortAndRestartMeas);
            // A static attenuation restart event, plus the per-measurement attenuation event
            // setup.
            AttenParamFactory.InitializeEvents(this);

            //setup handlers for signal input parameters
            m_rfSignalInput.ValueChanged += AbortAndRestartMeas;

            //setup handlers for input impedance parameter
            m_inputCoupling.ValueChanged += AbortAndRestartMeas;

            // Reference oscillator parameter
            m_refOscSrc.ValueChanged += AbortAndRestartMeas;
            InitializeExtGainEvents();

            // External reference frequency parameter
            m_refFreq.ValueChanged += AbortAndRestartMeas;

            // Frequency spans over multiple bands
            SubscribeToFrequencyChangeEvents(m_CenterFreq, m_InfoBw);

            // The step provider uses the step value read at this point.
            m_CenterFreq.StepProvider = new ConstantStepProvider(m_CenterFreqStep.Value);

            // Setup Dependency resolver
            InitDependencyResolver();
        }

        /// <summary>
        /// Parameters setup before starting the measurement.
        /// </summary>
        protected override void OnSetup()
        {
            // In CDMA1XEVDO mode, one radio device value posts a settings-conflict error, but
            // setup continues.
            if (m_MeasMode == MeasMode.CDMA1XEVDO)
            {
                var radio =
                    (IEnumParameter<RadioDevice>)
                     DataDictionary["Radio Device"];
                if (radio.Value == RadioDevice.W2053A
                    && MessageService != null)
                {
                    // W2053A WCDMA Module 
                    MessageService.PostErrorMsg(
                        ScpiStatusNumber.SettingsConflict,
                        ApplicationResourceHelper.GetResourceManager(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.WCDMA_Module_NotSupported_IN_CDMA1XEVDO_MODE),
                    BriroDor.Application.ResourceCatalog.files.Common.CommonResources.WCDMA_Module_NotSupported_IN_CDMA1XEVDO_MODE);
                }
            }

            // Clears the completion flag so OnProcessResults waits for the next MAC completion.
            m_AcqCompleted = false;

            // Sets output values on output devices when necessary
            InputOutputUtility.SetOutputValues(_dataDictionary, m_MacMeas);

            // Get peak input power
            var peakPower = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            // Ranging runs only when the hardware lets center frequency and power range be set;
            // otherwise the detected RF burst peak level is kept. Mode Off runs AutoAtten. Any
            // mode other than Off or Manual runs power ranging and then front-end gain, and the
            // later result wins when both exist. Manual keeps the detected level.
            if (IoUtils.HwRxCFreqAndPwrRangeSettable())
            {
                if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Off)
                {
                    peakPower = this.AutoAtten();
                }
                else if ((ManualAutoOff)m_FeGainMode.Value != ManualAutoOff.Manual)
                {
                    // We are using the RF Range API, only when possible
                    if (IoUtils.RFInputPowerRangingAvailable)
                    {
                        peakPower = this.AutoPowerRanging();
                    }

                    if (IoUtils.AutoFeGainAvailable())
                    {
                        peakPower = this.AutoFeGain();
                    }
                }
            }

            // Assigns action of Auto triggering level for RFBurstRel
            TriggerUtils.SetMacParameters(m_MacMeas,
                                          base.DataDictionary, peakPower);

            // for All Measument  
            m_Requested = true;

            // Set Meas time from Platform and recall value
            var pointsPerChip = base.DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>(
                "Points per Chip");
            // Points per chip is refreshed at each setup and becomes the MAC's samples per symbol.
            m_PtsPerChip = pointsPerChip.Value;

            // Runs last so the MAC receives the peak power, trigger and points-per-chip values
            // gathered above.
            ResetMacParametersOnSetup();
        }

        /// <summary>
        /// Copies demodulation, filter, front-end, attenuation and preamp settings from the
        /// parameters into the MAC. It then runs the setup assistant and finally calls the engine's
        /// Setup.
        /// </summary>
        private void ResetMacParametersOnSetup()
        {
            // RMS/Peak EVM parameters
            m_MacMeas.CodeWordLength = 2;
            // Fixed QPSK format with a code word length of 2.
            m_MacMeas.FlexModulationFormat = "QPSK";
            // |
            // Set to 6.7 MHz to force Gaussian filter resampling to predefined SymbolRate, 
            // because QPSK application supports EDGE at this time (2003/08/04)
            // |
            m_MacMeas.PreFilterBW = 6.7e6;
            m_MacMeas.PreFilterEnable = PreFilterEnable.Enable;
            m_MacMeas.SamplesPerSymbol = m_PtsPerChip;
            m_MacMeas.StandardSetup = "NONSTANDARD";
            m_MacMeas.SyncMode = 0;
            m_MacMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(base.DataDictionary, false);
            m_MacMeas.IFBW = m_InfoBw.Value;
            m_MacMeas.FilterShape = (RBWType)m_FilterType.Value;
            m_MacMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(base.DataDictionary);
            m_MacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(base.DataDictionary);

            // Set external gains compensation
            m_MacMeas.ExternalAtten = -GetExtGainValue();

            // IF gain on uses the platform's maximum IF gain in dB, and off uses 0 dB.
            if (m_IfGainOnOff.Value)
            {
                double max = m_Platform.SafeGet<double>(
                    "MaxIfGainInDb");
                m_MacMeas.IFGain = max;
            }
            else
            {
                m_MacMeas.IFGain = 0.0;
            }
            // Basic info.
            m_MacMeas.QPSKEvmResultIQOffset = m_QpskEvmResultIqOffset.Value;
            // Result length in symbols equals the measurement interval.
            m_MacMeas.ResultLengthInSymbol = m_MeasInterval.Value;
            m_MacMeas.Alpha = (float)m_Alpha.Value;
            m_MacMeas.SymbolRate = (float)m_ChipRate.Value;
            m_MacMeas.SpectralInversionFlag = (QpskEvmEnum.SpectralInversionType)m_SpectralInversion.Value;

            AssignOperationUtility.SetupCenterFrequency(m_MacMeas,
                base.DataDictionary["Center Frequency"] as IFrequencyParameter);

            var iRange =
                base.DataDictionary.SafeGet<IEnumParameter>("BBIQ I Range");
            var qRange =
                base.DataDictionary.SafeGet<IEnumParameter>("BBIQ Q Range");
            m_MacMeas.BbiqIRange =
                (BbiqGainRange)iRange.Value;
            m_MacMeas.BbiqQRange =
                (BbiqGainRange)qRange.Value;

            // Set BBIQ and IF ADC dither 
            if (_dataDictionary.SafeGet<IBooleanParameter>(NameStrings.AdcDitherState).Value)
            {
                m_MacMeas.ADCDither = AdcDither.On;
            }
            else
            {
                m_MacMeas.ADCDither = AdcDither.Off;
            }

            // for meas window type

            if (m_MeasMode == MeasMode.WCDMA && !m_RRCFilter.Value) //
                m_MacMeas.MeasFilterType = "NONE";
            else
                m_MacMeas.MeasFilterType = m_MeasFilterType.Value;

            // The reference filter is passed unchanged. The measurement filter above is NONE for
            // WCDMA with the RRC filter off, and the MeasFilterType value otherwise.
            m_MacMeas.RefFilterType = m_RefFilterType.Value;

            // make sure acquisition is set by time
            m_MacMeas.AcquisitionPoints = 0;
            // GetAcquisitionTime supplies twice the measurement interval's duration.
            m_MacMeas.AcquisitionTime = GetAcquisitionTime();

            if (m_MeasMode == MeasMode.CDMA1XEVDO)
            {
                // CDMA1XEVDO replaces that time with a fixed 3.4 ms and adds its trigger source
                // and interval offset and length.
                m_MacMeas.AcquisitionTime = 0.0034;
                m_MacMeas.TriggerSource = TriggerUtils.ConvertTriggerSource(
                    base.DataDictionary, m_TriggerSource);
                m_MacMeas.EvdoMode = true;
                m_MacMeas.CDMA1XEVDO_PreDefinedIntervalOffset_Start = m_measStart_CDMA1XEVDO.Value;
                m_MacMeas.CDMA1XEVDO_PreDefinedIntervalOffset_Length = m_measLength_CDMA1XEVDO.Value;
            }
            m_MacMeas.ElecAttenuation = m_ElectricalAtten.Value;
            m_MacMeas.ElecAttBypass = m_ElecAttBypass.Value;
            m_MacMeas.MechAttenuation = m_MechanicalAtten.Value;
            m_MacMeas.FeGain = m_FeGain.Value;
            m_MacMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;

            // Internal preamp on selects high or low band from the band enum; off sets the preamp
            // mode to Off.
            if (m_InternalPreamp.Value)
            {
                if (m_InternalPreampBand.Value.Equals(PreampBand.HighBand))   //High-band Pre-Amp
                    m_MacMeas.PreAmpMode = PreAmpMode.HighBand;
                else                                                      //Low-band Pre-Amp
                    m_MacMeas.PreAmpMode = PreAmpMode.LowBand;
            }
            else
            {
                m_MacMeas.PreAmpMode = PreAmpMode.Off;
            }

            m_MacMeas.PreSelectorOffset = m_PreselAdjust.Value;
            m_MacMeas.LOMode =
                LOModeUtilities.LOModeForDemodMeas(_dataDictionary, PhaseNoiseOpt.Option1);

            // The setup assistant operations run before the engine's Setup, so their changes are
            // in place when it sets up.
            m_setupAssistant.Run();

            m_MacMeas.Setup();
        }

        /// <summary>
        /// Acquisition lasts twice the measurement interval's duration. Example: 512 chips at
        /// 1,228,800 chips/s last about 0.417 ms, giving about 0.833 ms. A chip rate of zero would
        /// make the result infinite.
        /// </summary>
        private double GetAcquisitionTime()
        {
            double ofsTime = 2.0;                                        // offset time
            double time = m_MeasInterval.Value *
                         (1 / m_ChipRate.Value);
            time *= ofsTime;

            return time;
        }

        /// <summary>
        /// Copies frequency, bandwidth, IF gain and external gain into the operator while holding
        /// DataObject.SyncRoot. The operator then runs a 1 ms I/Q acquisition after the lock is
        /// released. Its front-end gain and preamp state are written back, and its peak power is
        /// returned for trigger setup.
        /// </summary>
        protected double AutoFeGain()
        {
            lock (DataObject.SyncRoot)
            {
                m_AutoFeGainMop.CentFreq = m_CenterFreq.Value;
                m_AutoFeGainMop.IfBw = (double)m_Platform["MaxIFBW"];
                m_AutoFeGainMop.IfGainHigh = m_IfGainOnOff.Value;
                m_AutoFeGainMop.InfoBw = m_InfoBw.Value;
                m_AutoFeGainMop.AmplitudeAdjustment = GetExtGainValue();
            }
            m_AutoFeGainMop.AcqDataType = AcquisitionDataType.IQPairs;
            m_AutoFeGainMop.IqAcqTime = PEAK_SEARCH_PERIOD_IN_SEC;

            var results = m_AutoFeGainMop.Operate();

            m_FeGain.Value = results.FeGain;
            m_MPAdapterPreamp.Value = results.MpaPreAmpState;

            return results.PeakPower;
        }

        /// <summary>
        /// Runs the attenuator only when AttenParamFactory reports it required, then clears the
        /// enforce flag. Otherwise it returns the detected RF burst peak level unchanged.
        /// </summary>
        private double AutoAtten()
        {
            bool autoAttenRequired =
                AttenParamFactory.AutoAttenRequired(base.DataDictionary);
            double maxPower;
            if (autoAttenRequired)
            {
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(
                     m_ElecAttenAvailable.Value,
                     m_EnableElectricalAtten.Value,
                     m_EnforceAutoAtten.Value,
                     (PreAdjustAttenMethod)m_PreAdjustAtten.Value);
                maxPower = this.DoAutoAttenuation(attCombType);

                // Clear flag status
                m_EnforceAutoAtten.Value = false;
            }
            else
            {
                maxPower = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            }

            return maxPower;
        }

        /// <summary>
        /// Reads frequency, bandwidth, starting mechanical attenuation, IF gain, peak-to-mean ratio
        /// and external gain under the lock. The fixed settings select average power search on I/Q
        /// pairs, with dither and external attenuation off and a measured peak-to-mean ratio.
        /// </summary>
        private double DoAutoAttenuation(AttenCombinationType attCombType)
        {
            lock (DataObject.SyncRoot)
            {
                m_AutoAtten.CentFreq = m_CenterFreq.Value;
                m_AutoAtten.IfBw = (double)m_Platform["MaxIFBW"];
                m_AutoAtten.MAttenInitValue = m_MechanicalAtten.Value;
                m_AutoAtten.IfGainHigh = m_IfGainOnOff.Value;
                m_AutoAtten.InfoBw = m_InfoBw.Value;
                m_AutoAtten.PeakToMeanRatio = m_PeakToMeanRatio.Value;
                m_AutoAtten.AmplitudeAdjustment = GetExtGainValue();
            }
            m_AutoAtten.AcqDataType = AcquisitionDataType.IQPairs;
            m_AutoAtten.PowerSearchMode = PowerSearchModeType.modeAVG;
            m_AutoAtten.IqAcqTime = PEAK_SEARCH_PERIOD_IN_SEC;
            m_AutoAtten.AttenCombination = attCombType; // BothComb;
            m_AutoAtten.IsDitherOn = false;
            m_AutoAtten.ExtAttenValue = 0.0;
            m_AutoAtten.IsPartialCalc = false;
            m_AutoAtten.PeakToMeanMode = PeakToMeanType.Measured;

            AutoAttenuator.AttenAndMaxPowerValueResult results = m_AutoAtten.Operate();

            // Stores the computed attenuations unless the pre-adjust method is
            // electrical-attenuation-first. In that case they are stored only when auto
            // attenuation was enforced.
            lock (DataObject.SyncRoot)
            {
                if (!m_PreAdjustAtten.Value.Equals(
                        PreAdjustAttenMethod.EAttenFirst)
                    || m_EnforceAutoAtten.Value)
                {
                    base.DataDictionary.SafeGet<IDoubleParameter>(
                        "AutoCalcElecAttenValue").Value = results.EAttenValue;
                    base.DataDictionary.SafeGet<IDoubleParameter>(
                        "AutoCalcMechAttenValue").Value = results.MAttenValue;
                }
            }

            return results.PeakPower;
        }

        /// <summary>
        /// Same pattern as AutoAtten. It runs power ranging when required and clears
        /// "_EnforceAutoAtten"; otherwise it returns the detected RF burst peak level.
        /// </summary>
        private double AutoPowerRanging()
        {
            Hashtable platform = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            var preAdjAtten = base.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            var enforceAutoAtten = base.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            bool autoPowerRangingRequired =
                AttenParamFactory.AutoPowerRangingRequired(base.DataDictionary);
            double maxPower;
            if (autoPowerRangingRequired)
            {
                maxPower = this.DoAutoPowerRanging();

                // Clear flag status
                enforceAutoAtten.Value = false;
            }
            else
            {
                maxPower = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            }

            return maxPower;
        }

        /// <summary>
        /// Sets up the operator and its starting peak from "RangeInDbm" under the lock. The
        /// operator then runs for the 1 ms window, and its peak power is stored in
        /// "AutoCalcRFInputPowerRange" and returned.
        /// </summary>
        private double DoAutoPowerRanging()
        {
            lock (DataObject.SyncRoot)
            {
                // Setup Automatic Power Ranging
                m_autoPowerRangingMop.GeneralSetup(
                    m_MeasMode,
                    m_CenterFreq.Value,
                    false,
                    _platformDatabase.SafeGet<double>("MaxInfoBWForIQMeas"));

                // Assign value detected by the TriggerLevelReturnOperation
                m_autoPowerRangingMop.PeakPower = base.DataDictionary.SafeGetValue<double>("RangeInDbm");
            }
            m_autoPowerRangingMop.AcquisitionTime = PEAK_SEARCH_PERIOD_IN_SEC;

            var results = m_autoPowerRangingMop.Operate();
            base.DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>(
                    "AutoCalcRFInputPowerRange").Value = results.PeakPower;

            return results.PeakPower;
        }

        /// <summary>
        /// Aborting the measurement aborts the MAC engine, whatever the last state was.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            m_MacMeas.Abort();
        }

        /// <summary>
        /// Copies the I/Q offset choice again just before execution. Pipelined acquisition follows
        /// PipelinedAcqSuitable.
        /// </summary>
        protected override void OnAcquisition()
        {
            m_MacMeas.QPSKEvmResultIQOffset = m_QpskEvmResultIqOffset.Value;
            m_MacMeas.PipelinedAcqEnabled = PipelinedAcqSuitable;
            m_MacMeas.Execute();
        }

        /// <summary>
        /// At the start of an averaging run (counter 0), the maxima are reset to 0 so they build up
        /// again over that run.
        /// </summary>
        protected override void OnReady()
        {
            if (_averageCounter.Value == 0)
            {
                // Displays are valid over the Averaging time (averages range)
                m_RmsEvmMax.Value = 0.0;
                m_PeakEvmMax.Value = 0.0;
                m_MagErrorMax.Value = 0.0;
                m_PhaseErrorMax.Value = 0.0;
                m_FreqErrorMax.Value = 0.0;
            }

            m_MacMeas.SpectralInversionFlag = (QpskEvmEnum.SpectralInversionType)m_SpectralInversion.Value;
        }

        /// <summary>
        /// Does nothing until the MAC has produced decision points.
        /// </summary>
        protected override void OnProcessResults()
        {
            if (!IsResultReady())
            {
                return;
            }

            // The flag lock keeps OnMacCompleted from changing the flags while they are read and
            // cleared here.
            lock (m_acqFlagLock)
            {
                if (m_AcqCompleted)
                {
                    _statusBitsManager.SetStatusBits(m_MacMeas.StatusBits);
                    // A truncated acquisition is reported through the message service but is still
                    // processed.
                    if (m_MacMeas.ExceedMaxPoints)
                    {
                        m_messageService.PostErrorMsg(
                            ScpiStatusNumber.TooMuchData,
                            "Memory limit caused Data Acquisition to be truncated");
                    }

                    // A fresh result is consumed once: the flag is cleared, then the RF burst
                    // trigger is adjusted, scalars are averaged, list results are built and auto
                    // scaling fires, in that order. This order matters because
                    // CreateResultsListParameters reads the averaged scalars.
                    if ((bool)m_JustDidAcq)
                    {
                        m_JustDidAcq = false;


                        AdjustRfBurstRel();
                        Average();
                        CreateResultsListParameters();
                        DoFireAutoScalingEvent();
                    }
                    else
                    {
                        // Without a fresh result, only the array references are refreshed before
                        // the traces below are rebuilt.
                        m_IqChipsArray = m_MacMeas.DecisionPoints;
                        m_IqCompensatedArray = m_MacMeas.CompensatedMeasured;
                    }

                    // I/Q traces and pass/fail are recomputed whether or not the result is fresh.
                    CalcIQPolarResults(m_IqChipsArray, m_IqCompensatedArray);
                    // Calculate Climit pass/fail
                    PassFail();
                }
            }

            {
                // Marker and update flags are cleared and set even when no acquisition has
                // completed.
                _dirtyMarker.Value = false;
                SetStatusForUpdate();
            }
        }

        /// <summary>
        /// Ready means the MAC holds at least one decision point; null or empty arrays count as not
        /// ready.
        /// </summary>
        private bool IsResultReady()
        {
            if (m_MacMeas.DecisionPoints == null
              || m_MacMeas.DecisionPoints.Length == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Takes the engine's decision points and compensated data and decimates the EVM, magnitude
        /// and phase error traces to one value per symbol. It publishes these traces together with
        /// eleven scalar results.
        /// </summary>
        private void CreateResultsListParameters()
        {
            m_IqChipsArray = m_MacMeas.DecisionPoints;
            m_IqCompensatedArray = m_MacMeas.CompensatedMeasured;

            // Traces are sized to the measurement interval before decimation writes into them.
            m_EvmTrace.Resize(m_MeasInterval.Value);
            m_MagErrorTrace.Resize(m_MeasInterval.Value);
            m_PhaseErrorTrace.Resize(m_MeasInterval.Value);
            CopyArrayWithDecimation(m_MacMeas.SymbolEvmTrace, m_EvmTrace, true);
            CopyArrayWithDecimation(m_MacMeas.MagErrorTrace, m_MagErrorTrace, true);
            CopyArrayWithDecimation(m_MacMeas.PhaseErrorTrace, m_PhaseErrorTrace, true);

            // Each float trace is copied into its double buffer and published as a list value.
            m_EvmVector.Value = ListValueUtil.CopyAndGetSAListValue(m_EvmTrace, m_EvmTrace_Copy);
            m_MagErrorVector.Value = ListValueUtil.CopyAndGetSAListValue(m_MagErrorTrace, m_MagErrorTrace_Copy);
            m_PhaseErrorVector.Value = ListValueUtil.CopyAndGetSAListValue(m_PhaseErrorTrace, m_PhaseErrorTrace_Copy);

            // Saves RMS/Peak EVM scalar results
            response1Array[0] = m_RmsEvmAvg.Value;																	// RMS EVM Average (%)
            response1Array[1] = m_RmsEvmMax.Value;																	// RMS EVM Maximum (%)
            response1Array[2] = m_PeakEvmAvg.Value;																	// Peak EVM Average (%)
            response1Array[3] = m_PeakEvmMax.Value;																	// Peak EVM Maximum (%)
            response1Array[4] = m_MagErrorAvg.Value;																// Mag Error Average (%)
            response1Array[5] = m_MagErrorMax.Value;																// Mag Error Maximum (%)
            response1Array[6] = m_PhaseErrorAvg.Value;																// Phase Error Average (deg)
            response1Array[7] = m_PhaseErrorMax.Value;																// Phase Error Maximum (deg)
            response1Array[8] = m_FreqErrorAvg.Value;																// Frequency Error Average (Hz)
            response1Array[9] = m_FreqErrorMax.Value;																// Frequency Error Maximum (Hz)
            // Index 10 holds the I/Q offset after the ten EVM, magnitude, phase and frequency
            // entries.
            response1Array[10] = m_IQOffset.Value;
            m_ScalarResults.Value = new SAListValue<double>(response1Array);
        }

        // Calculates IQ trace data and ErrorVsTime data
        private void CalcIQPolarResults
            (ArraySegmentEx<float> iqChipsDoubleArray, ArraySegmentEx<float> iqCompensatedDoubleArray)
        {
            //------------------------------------------------
            // Create IQ trace
            //-------------------------------------------------
            CalculateTrace(iqChipsDoubleArray, iqCompensatedDoubleArray, m_iqInterpolatedPartialArray);
            NormalizeIqTrace(m_iqInterpolatedPartialArray, m_iPartialTrace, m_qPartialTrace);
            m_IPolarVector.Value = ListValueUtil.CopyAndGetSAListValue(m_iPartialTrace, m_IPolarVector_Copy);
            m_QPolarVector.Value = ListValueUtil.CopyAndGetSAListValue(m_qPartialTrace, m_QPolarVector_Copy);

            CalculateFullVecTrace(iqChipsDoubleArray, iqCompensatedDoubleArray, m_iqInterpolatedFullArray);
            double coeff = NormalizeIqTrace(m_iqInterpolatedFullArray, m_iFullTrace, m_qFullTrace);
            if (m_iqInterpolatedFullArray != null)
            {
                for (int i = 0; i < m_iqInterpolatedFullArray.Length; ++i)
                {
                    m_iqInterpolatedFullArray[i] *= (float)coeff;
                }
            }
            m_IqTraceVector.Value = ListValueUtil.CopyAndGetSAListValue(m_iqInterpolatedFullArray, m_IqTraceVector_Copy);

            //------------------------------------------------
            // Create Error Vs Time Results
            //-------------------------------------------------
            if (m_FullVector.Value)
            {
                m_IFullPolarVector.Value = ListValueUtil.CopyAndGetSAListValue(m_iFullTrace, m_IFullPolarVector_Copy);
                m_QFullPolarVector.Value = ListValueUtil.CopyAndGetSAListValue(m_qFullTrace, m_QFullPolarVector_Copy);
            }
            else
            {
                // With the full vector off, each full polar list holds a single zero.
                m_IFullPolarVector.Value = new SAListValue<double>(new double[1]);
                m_QFullPolarVector.Value = new SAListValue<double>(new double[1]);
            }
        }

        /// <summary>
        /// Adjusts trigger level for RF burst REL
        /// </summary>
        private void AdjustRfBurstRel()
        {
            // Applies only to the relative RF burst trigger. The search covers the first
            // SampleRate × 1 ms raw I/Q samples, for example 10,000 samples at 10 MHz.
            if (TriggerUtils.IsRfBurstRel(base.DataDictionary))
            {
                // Search RF burst from the first slot data
                int last = (int)(m_MacMeas.SampleRate *
                                                     PEAK_SEARCH_PERIOD_IN_SEC);

                TriggerUtils.AdjustRfBurstRel(m_MacMeas,
                    DataDictionary, m_MacMeas.IqRawData, last, true);
            }
        }

        // ------------------ Pass/Fail Computation --------------------
        //      Setting DDM limit pass/fail
        private void PassFail()
        {
            // RMS EVM passes when its average is at or below the limit. Frequency error passes
            // when the absolute value of its average is at or below its limit. Both must pass.
            // Example: a 200 Hz limit with a −250 Hz average fails, because 250 > 200.
            bool rmsEvmPass = this.m_RmsEvmLimit.Value >= this.m_RmsEvmAvg.Value;
            bool freqErrorPass = this.m_FreqErrorLimit.Value >=
                Math.Abs(this.m_FreqErrorAvg.Value);

            m_PassFail.Value = rmsEvmPass && freqErrorPass;

            base.DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsRmsEvmAvgPass").Value = rmsEvmPass;
            base.DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("IsFreqErrorAvgPass").Value = freqErrorPass;

            // The climits fail flag is written only when that parameter exists and is boolean, and
            // it holds the inverse of the overall result.
            if (DataDictionary
                ["Calculate Climits Fail"]
                        is IBooleanParameter
                        climitsFail)
            {
                climitsFail.Value = !m_PassFail.Value;
            }
        }

        // Truncates whole trace only if length of data is less than preset
        // Decimates trace only if length of data is less than preset
        private void CopyArrayWithDecimation(ArraySegmentEx<float> src, ArraySegmentEx<float> dst, bool doDecimate)
        {
            // With decimation, takes one sample every SamplesPerSymbol for up to interval entries,
            // fewer when the source is short. Example: interval 512 at 4 samples per symbol needs
            // 511 × 4 + 1 = 2045 samples. With only 1000, howMany becomes (999 / 4) + 1 = 250,
            // taking src[0], src[4] … src[996]. Without decimation, the first interval samples are
            // copied straight, capped at the source length.
            int howMany = m_MeasInterval.Value;

            if (doDecimate)													// Selects which way
            {
                if (src.Length < ((howMany - 1) * m_MacMeas.SamplesPerSymbol) + 1) // Have we got enough data to entire trace recover, with Rx filter                             
                    howMany = (int)((src.Length - 1) / m_MacMeas.SamplesPerSymbol) + 1;

                for (int i = 0; i < howMany; i++)										// Load trace data, throw aways in between to decimate
                {
                    dst[i] = (float)src[i * m_MacMeas.SamplesPerSymbol];
                }
            }
            else
            {												// Without envelope	
                if (src.Length < howMany)					// No what? just incase!
                    howMany = src.Length;

                for (int i = 0; i < howMany; i++)
                {
                    dst[i] = (float)src[i];
                }
            }
        }

        /// <summary>
        /// Raises YAutoScalingRequested with null event args, but only when there is a subscriber.
        /// </summary>
        private void DoFireAutoScalingEvent()
        {
            if (YAutoScalingRequested != null)
            {
                YAutoScalingRequested(this, null);
            }
        }

        /// <summary>
        /// With averaging on, each result is combined with its previous value using the current
        /// average counter. Averages use scalar averaging, maxima keep the maximum, and the
        /// frequency error maximum uses the absolute-maximum type. With averaging off, average and
        /// maximum both take the latest single result.
        /// </summary>
        private void Average()
        {
            if (_averageState.Value)
            {
                int count = _averageCounter.Value;
                // Displays are valid over the Averaging time (averages range)
                m_MagErrorAvg.Value = Averaging.DoAverage(m_MacMeas.RmsMagError, m_MagErrorAvg.Value, count, Averaging.AverageType.Scalar);
                m_PhaseErrorAvg.Value = Averaging.DoAverage(m_MacMeas.RmsPhaseError, m_PhaseErrorAvg.Value, count, Averaging.AverageType.Scalar);
                m_RmsEvmAvg.Value = Averaging.DoAverage(m_MacMeas.RmsEvm, m_RmsEvmAvg.Value, count, Averaging.AverageType.Scalar);
                m_PeakEvmAvg.Value = Averaging.DoAverage(m_MacMeas.PeakEvm, m_PeakEvmAvg.Value, count, Averaging.AverageType.Scalar);
                m_FreqErrorAvg.Value = Averaging.DoAverage(m_MacMeas.RmsFreqError, m_FreqErrorAvg.Value, count, Averaging.AverageType.Scalar);

                m_MagErrorMax.Value = Averaging.DoAverage(m_MacMeas.RmsMagError, m_MagErrorMax.Value, count, Averaging.AverageType.Maximum);
                m_PhaseErrorMax.Value = Averaging.DoAverage(m_MacMeas.RmsPhaseError, m_PhaseErrorMax.Value, count, Averaging.AverageType.Maximum);
                m_RmsEvmMax.Value = Averaging.DoAverage(m_MacMeas.RmsEvm, m_RmsEvmMax.Value, count, Averaging.AverageType.Maximum);
                m_PeakEvmMax.Value = Averaging.DoAverage(m_MacMeas.PeakEvm, m_PeakEvmMax.Value, count, Averaging.AverageType.Maximum);
                var oldFreqErrorMax = m_FreqErrorMax.Value;
                m_FreqErrorMax.Value = Averaging.DoAbsAverage(m_MacMeas.RmsFreqError, m_FreqErrorMax.Value, count, Averaging.AverageType.AbsMax);

                m_IQOffset.Value = Averaging.DoAverage(m_MacMeas.IQOffset, m_IQOffset.Value, count, Averaging.AverageType.Scalar);
            }
            else
            {
                // Displays are valid over the Averaging time (averages range)
                m_RmsEvmAvg.Value = m_MacMeas.RmsEvm;
                m_RmsEvmMax.Value = m_MacMeas.RmsEvm;
                m_PeakEvmAvg.Value = m_MacMeas.PeakEvm;
                m_PeakEvmMax.Value = m_MacMeas.PeakEvm;
                m_MagErrorAvg.Value = m_MacMeas.RmsMagError;
                m_MagErrorMax.Value = m_MacMeas.RmsMagError;
                m_PhaseErrorAvg.Value = m_MacMeas.RmsPhaseError;
                m_PhaseErrorMax.Value = m_MacMeas.RmsPhaseError;
                m_FreqErrorAvg.Value = m_MacMeas.RmsFreqError;
                m_FreqErrorMax.Value = m_MacMeas.RmsFreqError;

                m_IQOffset.Value = m_MacMeas.IQOffset;
            }
        }


        /// <summary>
        /// Calculate traces for I/Q graph.
        /// Trace selection depends on (ChipOffset, IqChips, Interpolation)
        /// </summary>
        /// <param name="iqInputTrace">I/Q input trace</param>
        /// <param name="compensatedTrace">Compensated trace</param>
        /// <param name="iqOutputTrace">I/Q output trace</param>
        private void CalculateTrace(ArraySegmentEx<float> iqInputTrace,
            ArraySegmentEx<float> compensatedTrace, ArraySegmentEx<float> iqOutputTrace)
        {
            // indexInputSize counts the I/Q pairs in the decision points. With interpolation,
            // chips become compensated points: offset 10 at 4 points per chip gives 40, and 100
            // chips give 99 × 4 + 1 = 397 points. Both values are clamped to the input, so an
            // empty input yields an empty output.
            int indexInputSize = iqInputTrace.Length / 2;
            int offsetPointsInput;
            int tracelenPointsInput;

            // create new trace by selecting
            if (m_Interpolation.Value)
            {
                offsetPointsInput = m_ChipOffset.Value *
                                              m_PointsPerChip.Value;
                tracelenPointsInput = (m_IqChips.Value - 1) *
                                                   m_PointsPerChip.Value + 1;
                // Offset is clamped to [0, pairs × points per chip − 1], and length to what
                // remains after it. With 512 pairs at 4 points per chip, offset 40 leaves 2048 −
                // 40 = 2008 points, so 397 stays.
                offsetPointsInput =
                    Math.Max(0, Math.Min(offsetPointsInput,
                              indexInputSize *
                              m_PointsPerChip.Value - 1));
                tracelenPointsInput =
                    Math.Min(tracelenPointsInput,
                              indexInputSize *
                              m_PointsPerChip.Value -
                              offsetPointsInput);
            }
            else
            {
                // Without interpolation the window is counted in chips. Offset 10 with 100 chips
                // reads pairs 10 to 109, clamped the same way.
                offsetPointsInput = m_ChipOffset.Value;
                tracelenPointsInput = m_IqChips.Value;
                offsetPointsInput = Math.Max(0, Math.Min(offsetPointsInput, indexInputSize - 1));
                tracelenPointsInput = Math.Min(tracelenPointsInput, indexInputSize - offsetPointsInput);
            }

            iqOutputTrace.Resize(2 * tracelenPointsInput);
            // The compensated trace is indexed with bounds taken from the decision-point pair
            // count times points per chip, so it must hold at least that many pairs.
            if (m_Interpolation.Value)
            {
                for (int i = offsetPointsInput; i < (offsetPointsInput + tracelenPointsInput); i++)
                {
                    iqOutputTrace[2 * (i - offsetPointsInput)] = compensatedTrace[2 * i];
                    iqOutputTrace[2 * (i - offsetPointsInput) + 1] = compensatedTrace[2 * i + 1];
                }
            }
            else
            {
                for (int i = offsetPointsInput; i < (offsetPointsInput + tracelenPointsInput); i++)
                {
                    iqOutputTrace[2 * (i - offsetPointsInput)] = iqInputTrace[2 * i];
                    iqOutputTrace[2 * (i - offsetPointsInput) + 1] = iqInputTrace[2 * i + 1];
                }
            }
            // The 45° rotation is applied after the window is copied, so the source arrays stay
            // unrotated.
            RotateConstellation(m_FortyfiveDegRot.Value, iqOutputTrace);

        }

        /// <summary>
        /// Calculates full vector trace data.
        /// </summary>
        /// <param name="iqInputTrace"></param>
        /// <param name="compensatedTrace"></param>
        /// <param name="iqOutputTrace"></param>
        private void CalculateFullVecTrace(ArraySegmentEx<float> iqInputTrace,
            ArraySegmentEx<float> compensatedTrace, ArraySegmentEx<float> iqOutputTrace)
        {
            // Copies the whole compensated or decision-point trace, chosen by interpolation, and
            // rotates it without any windowing.
            if (m_Interpolation.Value)
            {
                compensatedTrace.CopyTo(iqOutputTrace);
            }
            else
            {
                iqInputTrace.CopyTo(iqOutputTrace);
            }
            RotateConstellation(m_FortyfiveDegRot.Value, iqOutputTrace);
        }

        /// <summary>
        /// Rotate constellation diagram 45 deglee
        /// </summary>
        /// <param name="isRotated">45deg rotated</param>
        /// <param name="iqDispTrace">trace</param>
        public static Complex[] RotateConstellation(bool isRotated, double[] iqDispTrace)
        {
            // Builds one complex value per interleaved I/Q pair and multiplies it by e^(jπ/4) when
            // rotation is requested. An input shorter than two values gives an empty array.
            // Example: (1, 0) rotated becomes about (0.707, 0.707).
            Complex[] iqTraceComplex = new Complex[iqDispTrace.Length / 2];
            if (iqDispTrace.Length >= 2)
            {
                for (int ind = 0; ind < iqDispTrace.Length; ind += 2)
                {
                    iqTraceComplex[ind / 2] = new Complex(
                        (double)iqDispTrace.GetValue(ind),
                        (double)iqDispTrace.GetValue(ind + 1));
                    if (isRotated)
                    {
                        iqTraceComplex[ind / 2] *= Rot45Deg;
                    }
                }
            }

            return iqTraceComplex;
        }

        /// <summary>
        /// Rotate constellation diagram 45 deglee
        /// </summary>
        /// <param name="isRotated">45deg rotated</param>
        /// <param name="iqTraceComplex">Complex trace</param>
        /// <param name="iqDispTrace">trace</param>
        public static void RotateConstellation(bool isRotated, Complex[] iqTraceComplex, double[] iqDispTrace)
        {

            // Fills a caller-supplied complex array, which needs at least half as many elements as
            // the input.
            if (iqDispTrace.Length >= 2)
            {
                for (int ind = 0; ind < iqDispTrace.Length; ind += 2)
                {
                    iqTraceComplex[ind / 2].Real = (double)iqDispTrace.GetValue(ind);
                    iqTraceComplex[ind / 2].Imaginary = (double)iqDispTrace.GetValue(ind + 1);
                    if (isRotated)
                    {
                        iqTraceComplex[ind / 2] *= Rot45Deg;
                    }
                }
            }
        }

        public static void RotateConstellation(bool doRotate, ArraySegmentEx<float> iqTrace)
        {
            // In-place rotation: each pair (I, Q) becomes (c·I − s·Q, s·I + c·Q), where c = s ≈
            // 0.7071, so both named factors hold the same value. Example: (1, 1) becomes (0,
            // 1.414). An odd trailing value is left untouched.
            if (doRotate)
            {
                double sinVal = Math.Cos(Math.PI / 4.0);
                double cosVal = Math.Sin(Math.PI / 4.0);
                int size = iqTrace.Length / 2;
                for (int i = 0; i < size; ++i)
                {
                    float real = iqTrace[2 * i];
                    float imag = iqTrace[2 * i + 1];
                    iqTrace[2 * i] = (float)((sinVal * real) - (cosVal * imag));
                    iqTrace[2 * i + 1] = (float)((cosVal * real) + (sinVal * imag));
                }
            }
        }

        /// <summary>
        /// Normalize I/Q trace
        /// </summary>
        /// <param name="iTrace">I trace data</param>
        /// <param name="qTrace">Q trace data</param>
        /// <returns> normalizing coefficient</returns>
        public static double NormalizeIqTrace(double[] iTrace, double[] qTrace)
        {
            // Divides every point by the magnitude of the element MathUtilities.Max picks, writes
            // the scaled values back in place, and returns the factor. Example: a magnitude of 5
            // gives 0.2, and (3, 4) becomes (0.6, 0.8). Empty input returns 1, and qTrace must be
            // at least as long as iTrace.
            Complex[] complexTrace = new Complex[iTrace.Length];
            for (int i = 0; i < complexTrace.Length; i++)
            {
                complexTrace[i] = new Complex(iTrace[i], qTrace[i]);
            }

            double div_coeff = 1;
            if (complexTrace.Length != 0)
            {
                div_coeff = MathUtilities.Max(complexTrace).GetMagnitude();
            }
            double coeff = 1 / div_coeff;

            // -----  Division by maximum  -----
            for (int i = 0; i < complexTrace.Length; i++)
            {
                complexTrace[i] = complexTrace[i] * coeff;
                iTrace[i] = complexTrace[i].Real;
                qTrace[i] = complexTrace[i].Imaginary;
            }
            return coeff;
        }

        /// <summary>
        /// Normalize I/Q trace
        /// </summary>
        /// <param name="complexTrace">Complex trace</param>
        /// <param name="iTrace">I trace data</param>
        /// <param name="qTrace">Q trace data</param>
        /// <returns> normalizing coefficient</returns>
        public static double NormalizeIqTrace(Complex[] complexTrace, double[] iTrace, double[] qTrace)
        {
            // Fills the supplied complex array from iTrace and qTrace, then normalizes like the
            // overload above. Throws ArgumentException when the complex array is longer than
            // either input.
            for (int i = 0; i < complexTrace.Length; i++)
            {
                complexTrace[i].Real = iTrace[i];
                complexTrace[i].Imaginary = qTrace[i];
            }

            if (complexTrace.Length > iTrace.Length
                || complexTrace.Length > qTrace.Length)
            {
                throw new ArgumentException("Length Error", "complexTrace");
            }

            double div_coeff = 1;
            if (complexTrace.Length != 0)
            {
                div_coeff = MathUtilities.Max(complexTrace).GetMagnitude();
            }
            double coeff = 1 / div_coeff;
            // -----  Division by maximum  -----
            for (int i = 0; i < complexTrace.Length; i++)
            {
                complexTrace[i] = complexTrace[i] * coeff;
                iTrace[i] = complexTrace[i].Real;
                qTrace[i] = complexTrace[i].Imaginary;
            }
            return coeff;
        }

        /// <summary>
        /// Normalize I/Q trace
        /// </summary>
        /// <param name="iqInputTrace">Input data</param>
        /// <param name="iTraceToNormalized">I data</param>
        /// <param name="qTraceToNormalized">Q data</param>
        /// <returns></returns>
        public static double NormalizeIqTrace(ArraySegmentEx<float> iqInputTrace,
            ArraySegmentEx<float> iTraceToNormalized, ArraySegmentEx<float> qTraceToNormalized)
        {
            // An odd number of interleaved values is rejected with ArgumentException before
            // anything is written.
            if ((iqInputTrace.Length % 2) != 0)
            {
                throw new ArgumentException(
                    "QpskEvmMeasurement.NormalizeIqTrace(): The length of iqInputTrace ("
                    + iqInputTrace.Length + ") is an odd number.");
            }

            int size = iqInputTrace.Length / 2;
            double div_coeff = 1.0;
            if (size > 0)
            {
                // The divisor comes from MathUtilities.MagMax over the interleaved values; empty
                // input keeps a divisor of 1.
                div_coeff = MathUtilities.MagMax(iqInputTrace);
            }

            double coeff = 1.0 / div_coeff;

            // Outputs are resized to the pair count, and each entry receives coeff times its
            // component. The returned coeff lets callers scale other data the same way, as
            // CalcIQPolarResults does.
            iTraceToNormalized.Resize(size);
            qTraceToNormalized.Resize(size);
            // -----  Division by maximum  -----
            for (int i = 0; i < size; i++)
            {
                iTraceToNormalized[i] = (float)(coeff * iqInputTrace[2 * i]);
                qTraceToNormalized[i] = (float)(coeff * iqInputTrace[2 * i + 1]);
            }
            return coeff;
        }

        /// <summary>
        /// Auto couple parameters
        /// </summary>
        /// <param name="option">Couple type</param>
        public override void DoAutoCouple(CoupleType option)
        {
            //Package for Auto Couple Operation defered
            bool isAuto = (option == CoupleType.Auto) ? true : false;
            // Resolution is deferred so that setting both auto states triggers a single resolve.
            // Auto then posts an advisory message, and any other couple type clears the message
            // line.
            DependencyResolver.DeferResolve();
            m_CenterFreqStepState.Value = isAuto;
            m_IfGainAutoMan.Value = isAuto;
            DependencyResolver.Resolve();

            if (m_messageService != null)
            {
                if (isAuto)
                    m_messageService.PostAdvisoryMsg(
                             ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.RangeTilAcquireClick)
                        );
                else
                    m_messageService.ClearMsgLine();
            }
        }


        /// <summary>
        /// event handler for the detection of the completed postoperate of MAC engine running data acquisition
        /// </summary>
        private void OnMacCompleted(object sender, EventArgs e)
        {
            // Runs on the engine's completion under the flag lock and marks the acquisition
            // complete and fresh. A magnitude error trace of one point or none is treated as not
            // fresh, so OnProcessResults only rebuilds traces. The completion is then signalled to
            // the state machine.
            lock (m_acqFlagLock)
            {
                m_JustDidAcq = true;
                m_AcqCompleted = true;
                if (m_MacMeas.MagErrorTrace.Length <= 1)
                {
                    m_JustDidAcq = false;
                }
                SignalMeasControlEv(MeasControlEv.MeasurementCompleted);
            }
        }

        protected override void OnPresetting(object sender, EventArgs e)
        {
            // After the base preset, the electrical attenuation state parameter is enabled again.
            base.OnPresetting(sender, e);

            // For M->C subop (r1662a)
            IBooleanParameter eAttenStateParam =
                base.DataDictionary.SafeGet<IBooleanParameter>(
                    "Electrical Atten State");
            eAttenStateParam.Enabled = true;
        }

        // --helper methods to get references to the external gain params--
        private void GetReferenceOfExtGains()
        {
            m_extGainPreamp = DataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;   // extGainDbParametere preamp
            m_extGainMS = DataDictionary["ExtGainMsDb"] as IRelativeAmplitudeParameter;         // extGainDbParametere ms
            m_extGainBTS = DataDictionary["ExtGainBtsDb"] as IRelativeAmplitudeParameter;       // extGainDbParametere bts
            m_extGainValueSelection =
                DataDictionary["ExternalGainValueSelection"] as IEnumParameter;
        }

        // return: extGain value for the current selection
        private double GetExtGainValue()
        {
            // Returns 0 when no selection parameter exists or the selected gain parameter is
            // missing. Preamp and BaseTransmitStation pick their own values, and every other
            // selection uses the mobile station gain. ResetMacParametersOnSetup negates this
            // value, so 10 dB of gain becomes −10 dB of external attenuation.
            if (m_extGainValueSelection == null)
                return 0.0;

            ExtGain selectedvalue = (ExtGain)m_extGainValueSelection.Value;

            if (selectedvalue == ExtGain.Preamp)
            {
                return (m_extGainPreamp == null ? 0.0 : m_extGainPreamp.Value);
            }
            else if (selectedvalue == ExtGain.BaseTransmitStation)
            {
                return (m_extGainBTS == null ? 0.0 : m_extGainBTS.Value);
            }
            else
            {
                return (m_extGainMS == null ? 0.0 : m_extGainMS.Value);
            }
        }


        // only register these handlers if the respective parameters are avaliable
        private void InitializeExtGainEvents()
        {
            // Handlers are attached only when the selection parameter exists, and then only for
            // gain parameters that exist.
            if (m_extGainValueSelection != null)
            {
                if (m_extGainPreamp != null)
                    m_extGainPreamp.ValueChanged += ExtGainPreamp_ValueChanged;
                if (m_extGainMS != null)
                    m_extGainMS.ValueChanged += ExtGainMs_ValueChanged;
                if (m_extGainBTS != null)
                    m_extGainBTS.ValueChanged += ExtGainBts_ValueChanged;
            }
        }

        // event handler: param value changed
        private void ExtGainPreamp_ValueChanged(object sender, EventArgs e)
        {
            // A gain change restarts the measurement only when that gain is the selected one;
            // changes to unselected gains are ignored. The two handlers below work the same way.
            if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Preamp)
            {
                this.AbortAndRestart();
            }
        }

        // event handler: param value changed
        private void ExtGainMs_ValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)m_extGainValueSelection.Value == ExtGain.MobileStation)
            {
                this.AbortAndRestart();
            }
        }

        // event handler: param value changed
        private void ExtGainBts_ValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)m_extGainValueSelection.Value == ExtGain.BaseTransmitStation)
            {
                this.AbortAndRestart();
            }
        }

        /****************************************************
        '   
        '   Api Name:   AbortAndRestart
        '   
        '   Overview:   Internal function, aborts and restarts measurement, as
        '               necessary.
        '
        '   Note:       This public function overrides the base
        '               AbortAndRestart so the marker and result traces are
        '               flagged for update before the restart
        '
        '*****************************************************/
        public override void AbortAndRestart()
        {
            _dirtyMarker.Value = true;  //control the update marker while to abort and restart
            SetStatusForUpdate();  //control the update result traces while to abort and restart
            base.AbortAndRestart();
        }

        //called from interface that for abortandrestart
        private void AbortAndRestartMeas(object sender, EventArgs e)
        {
            this.AbortAndRestart();
        }

        //called from interface that for abortandrestart
        private void optAttenMinClip_DataTouched(object sender,
            EventArgs e)
        {
            // Forces auto attenuation on the next setup, then uses the base AbortAndRestart
            // overload that takes true.
            m_EnforceAutoAtten.Value = true;
            this.AbortAndRestart(true);
        }

        #region switch To Restart while MeasControlEv.DataRestart singled

        private void RestartProcessResults(object sender, EventArgs e)
        {
            // Limit and view changes signal a data restart instead of aborting the acquisition.
            SignalMeasControlEv(MeasControlEv.DataRestart);
        }

        #endregion

        #region Helper members

        /// <summary>
        /// UpdateMeasReadFetchData
        /// </summary>
        /// <param name="index">index</param>
        /// <returns></returns>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            // Index 0 returns a new copy of the raw I/Q, and other indexes return the results
            // array entry.
            if (index == 0)
            {
                return CopyIqRawData();
            }
            else
            {
                return m_ResultsVectors[index].Value;
            }
        }

        private ListValue CopyIqRawData()
        {
            // With no raw data, a single zero is returned. Otherwise AcquisitedPoints pairs are
            // copied interleaved, so 1000 points give 2000 values.
            if (m_MacMeas.IqRawData == null)
                return new ListValue(0.0);
            // I/Q trace recovery at symbol rate
            int iqout_points = m_MacMeas.AcquisitedPoints * 2;
            double[] iqTrace = new double[iqout_points];

            for (int i = 0; i < iqout_points; i++)
            {
                iqTrace[i] = m_MacMeas.IqRawData[i];
            }
            return new ListValue(iqTrace);
        }
        #endregion

        #region IScaling Members

        /// <summary>
        /// Y auto scaling event
        /// </summary>
        public event EventHandler YAutoScalingRequested;

        #endregion

        #region Status for Updating

        /// <summary>
        /// Setting status event raising fuction
        /// </summary>
        public void SetStatusForUpdate()                            //control the result parameters' updated after abort and restart(should be called after updated )
        {
            // Volatile flag. Restarts and result processing set it, and GetStatusForUpdate reads
            // and clears it.
            m_statusForUpdate = true;
        }

        /// <summary>
        /// Getting status event raising fuction (Serializer)
        /// </summary>
        public bool GetStatusForUpdate()
        {
            // Read-and-clear: returns whether an update was flagged since the last call and resets
            // the flag, so each flag is reported once.
            bool returnValue = m_statusForUpdate;
            m_statusForUpdate = false;
            return returnValue;
        }
        #endregion

        private void SetC2kDefaultValue()
        {
            // Changes only defaults and limits for CDMA2K, not current values, unlike
            // SetCDMA1XEVDODefaultValue. The chip offset maximum of 1535 is one below the
            // 1536-chip limit, so an offset stays inside the longest interval.
            m_yScaleDivMag.DefaultValue = 1;//for VsaScaling
            m_yScaleDivPhase.DefaultValue = 0.5;//through ScalingStateFactory
            m_yScaleDivEvm.DefaultValue = 0.5;//through ScalingStateFactory
            m_xScaleDivMag.DefaultValue = 25.6;
            m_xScaleDivPhase.DefaultValue = 25.6;
            m_xScaleDivEvm.DefaultValue = 25.6;
            m_MeasInterval.MaxValue = 1536;
            m_MeasInterval.DefaultValue = 512;   //QpskEvmStateFactory.cs
            m_IqChips.MaxValue = 1536;
            m_ChipRate.DefaultValue = 1228800;   //QpskEvmStateFactory.cs
            m_RmsEvmLimit.DefaultValue = 100;    //CalculateClimitsIS95StateFactoryQpsk.cs
            m_ChipOffset.MaxValue = 1535;
        }


        public IMeasurementStatusBitsManager StatusBitManager
        {
            get { return _statusBitsManager; }
        }

        public IMessageService MessageService
        {
            get { return _messageServiceRef; }
        }

        private void SetCDMA1XEVDODefaultValue()
        {
            // Sets both defaults and current values for CDMA1XEVDO, including repeat averaging, a
            // 224-chip interval and a 224-chip I/Q window.
            m_yScaleDivMag.DefaultValue = 1;
            m_yScaleDivPhase.DefaultValue = 0.5;
            m_yScaleDivEvm.DefaultValue = 0.5;
            m_xScaleDivMag.DefaultValue = 22.4;
            m_xScaleDivPhase.DefaultValue = 22.4;
            m_xScaleDivEvm.DefaultValue = 22.4;

            m_MeasInterval.DefaultValue = 224;
            m_MeasInterval.Value = m_MeasInterval.DefaultValue;
            m_RmsEvmLimit.DefaultValue = 100;
            m_RmsEvmLimit.Value = m_RmsEvmLimit.DefaultValue;
            _averageMode.DefaultValue = Keysight.SA.Data.ExpRepeatParameter.ExpRepeat.Repeat;
            _averageMode.Value = _averageMode.DefaultValue;
            m_ChipRate.DefaultValue = 1228800.0;
            m_ChipRate.Value = m_ChipRate.DefaultValue;
            m_IqChips.DefaultValue = 224;
            m_IqChips.Value = m_IqChips.DefaultValue;
        }

        /// <summary>
        /// Eleven rows of two integers each, labelled by their trailing comments.
        /// </summary>
        public static readonly int[,] CDMA1XEVDO_MEAS_IO = new int[,]
        {
            {400,  224}, // Sector
            {1424, 224}, // Vector
            {0,    1024}, // Time
            {1024, 1024}, // N/A
            {464,  96},  // Constell       
            {1488, 96},  // N/A
            {400,  64},  // rwr1=ACQ_LEN/4
            {560,  64},  // rwr2
            {1424, 64},  // nws1=ACQ_LEN/4*3
            {1584, 64},  // nws2
            {0,    2 * 1024}  // high short sector
        };

        /// <summary>
        /// Get platform database for this application
        /// </summary>
        private void GetAppDatabase()
        {
            // The platform database comes from the parent application's data dictionary. A parent
            // that is not an IDataContainer makes construction fail with an exception.
            IDataContainer
                dataContainer = _parentApp as IDataContainer;

            if (dataContainer != null)
            {
                m_Platform =
                 dataContainer.DataDictionary.SafeGet<Hashtable>(
                   "PlatformDatabase");
            }
            else
            {
                throw new Exception(
                    "Could not cast m_parentApp into IDataContainer"
                    );
            }
        }

        private void CreateStateFactories()
        {
            // Factories are added before the parameters they create are fetched from the
            // dictionary. The manager is disposed at the end of the using block.
            using (StateFactoryManager sfManager =
                        new StateFactoryManager(base.DataDictionary, base.ScpiExtender))
            {
                // code synchronization for IQ measurements
                m_diagDataAcqParamGroup = new ParamGroupDiagAcq(ScpiName);
                // The diagnostic group connects its SCPI commands and reports data-source changes
                // to DiagDataAcqParamGroup_UpdateDiagAcqData.
                m_diagDataAcqParamGroup.ConnectScpi(base.ScpiExtender);
                m_diagDataAcqParamGroup.UpdateDiagAcqData += this.DiagDataAcqParamGroup_UpdateDiagAcqData;

                // Trigger SCPI(normal) factory
                CreateTriggerParams(sfManager);
                BindTriggerLevelsToScalePerDiv();

                // BBIQ Range
                sfManager.Add(new BBIQRangeParamFactory(_dataDictionary, false, "EVMQpsk"), true);

                // Averaging
                sfManager.Add(new AverageStateFactoryQpsk(
                    base.DataDictionary,
                    ScpiName), true);

                // Averaging parameters are cached in base fields once their factory exists, and
                // the number parameter is relabelled for display.
                _averageMode = base.DataDictionary.SafeGet<Keysight.SA.Data.IExpRepeatParameter>("Average Mode");
                _averageState = base.DataDictionary.SafeGet<IBooleanParameter>("Average State");
                _averageNumber = base.DataDictionary.SafeGet<IIntParameter>("Average Number");
                _averageCounter = base.DataDictionary.SafeGet<IIntParameter>("Average Counter");
                _averageNumber.DisplayName = "Avg/Hold Number";

                // initialize common measurement parameter state factories
                if (m_MeasMode == MeasMode.CDMA1XEVDO)
                {
                    // The input factory is built for the mode; WCDMA uses the overload without a
                    // mode argument.
                    sfManager.Add(new InputStateFactory(m_Platform, ScpiName, MeasMode.CDMA1XEVDO), true);
                }
                else if (m_MeasMode == MeasMode.CDMA2K)
                {
                    sfManager.Add(new InputStateFactory(m_Platform, ScpiName, MeasMode.CDMA2K), true);
                }
                else
                {
                    sfManager.Add(new InputStateFactory(m_Platform, ScpiName), true);
                }
                sfManager.Add(new AttenParamFactory(base.DataDictionary), true);
                sfManager.Add(new FeGainStateFactory(base.DataDictionary), true);
                // Mechanical attenuation auto use gets a default of false and is set to false.
                base.DataDictionary.SafeGet<IBooleanParameter>(
                    "UseMechAttenAuto").DefaultValue = false;
                base.DataDictionary.SafeGet<IBooleanParameter>(
                    "UseMechAttenAuto").Value = false;

                m_ElectricalAtten = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>(
                    "Electrical Atten"); // ElectricalAtten;
                m_EnableElectricalAtten = base.DataDictionary.SafeGet<IBooleanParameter>(
                    "Electrical Atten State"); // EnableElectricalAtten;
                m_ElecAttBypass = base.DataDictionary.SafeGet<IBooleanParameter>(
                    "Electrical Atten Bypass"); // ElecAttenBypass;
                m_MechanicalAtten = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>(
                    "Mechanical Atten"); // MechanicalAtten;
                m_MechanicalAttenState = base.DataDictionary.SafeGet<IBooleanParameter>(
                    "Mechanical Atten Auto"); // MechanicalAttenState;
                m_MechanicalAttenStepSize =
                    base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>(
                    "Mechanical Atten Step Size");
                m_MechanicalAttenStepSizeEnum =
                    base.DataDictionary.SafeGet<IEnumParameter>(
                    "MechanicalAttenStepEnum");
                m_FeGain =
                    base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>(
                    "FrontEnd Gain");
                m_FeGainMode =
                    base.DataDictionary.SafeGet<IEnumParameter>(
                    "FrontEnd Gain Mode");
                m_MPAdapterPreamp =
                    base.DataDictionary.SafeGet<IBooleanParameter>(
                    "Multiport Adapter Preamp");
                m_TotalAttenuation =
                    base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>(
                    "TotalAtten"); // TotalAttenuation;
                m_RFInputRange =
                    base.DataDictionary["RF Input Range"]
                     as IBooleanParameter;
                m_EnforceAutoAtten =
                    base.DataDictionary.SafeGet<IBooleanParameter>(
                    "_EnforceAutoAtten"); // EnforceAutoAtten;
                m_ElecAttenAvailable =
                    base.DataDictionary.SafeGet<IBooleanParameter>(
                    "ElecAttenuationAvailable"); // ElecAttenAvailable;
                m_PreAdjustAtten =
                    base.DataDictionary["Pre-Adjust Atten"]
                     as IEnumParameter;
                // When the dictionary lacks "Pre-Adjust Atten", a local enum parameter fills the
                // field so AutoAtten and DoAutoAttenuation can still read it.
                if (m_PreAdjustAtten == null)
                {
                    m_PreAdjustAtten =
                        new EnumParameter<PreAdjustAttenMethod>(true, null);
                }
                m_IsAutoRangingEnabled =
                    base.DataDictionary.SafeGet<IBooleanParameter>(
                    "_IsAutoAttenEnabled");
                m_PeakToMeanRatio =
                    base.DataDictionary["Peak To Mean Ratio For Standard"]
                     as IRelativeAmplitudeParameter;
                m_OptAttenMinClip =
                    base.DataDictionary["Optimize Mechanical Atten Range"]
                     as IEnumParameter;
                // Auto ranging is switched off when either parameter is missing.
                // ConstructRelationWithMac may set it again later.
                if (m_PeakToMeanRatio == null
                    || m_OptAttenMinClip == null)
                {
                    m_IsAutoRangingEnabled.Value = false;
                }

                // Misc parameters
                m_FreqErrorLimit = (IFrequencyParameter)DataDictionary["FreqErrorLimit"];
                m_MeasInterval = (IIntParameter)DataDictionary["MeasInterval"];
                m_RmsEvmLimit = (IDoubleParameter)DataDictionary["RmsEvmLimit"];
                m_SpectralInversion = (IEnumParameter)DataDictionary["SpectralInversion"];
                m_QpskEvmResultIqOffset = (IBooleanParameter)DataDictionary["QpskEvmResultIqOffset"];
                m_QpskEvmResultIqOffsetFp = (IEnumParameter)DataDictionary["QpskEvmResultIqOffsetFp"];
                m_ChipRate = (IFrequencyParameter)DataDictionary["ChipRate"];
                // The RRC filter is bound through DicUtil.SafeBind rather than a direct dictionary
                // cast.
                m_RRCFilter = (IBooleanParameter)DicUtil.SafeBind(
                    DataDictionary, "RRC Filter",
                    typeof(IBooleanParameter));
                m_Alpha = (IDoubleParameter)DataDictionary["Alpha"];
                m_InfoBw = (IFrequencyParameter)DataDictionary["InfoBw"];
                m_FilterType = (IEnumParameter)DataDictionary["FilterType"];                         // IEnumParameter<RBWType>;
                m_IfGainOnOff = (IBooleanParameter)DataDictionary["IFGain"];                          // BooleanParameter;
                m_IfGainAutoMan = (IBooleanParameter)DataDictionary["IFGainAuto"];                    // BooleanParameter;
                m_MeasFilterType = (IStringParameter)DataDictionary["MeasFilterType"];               // StringParameter;
                m_RefFilterType = (IStringParameter)DataDictionary["RefFilterType"];                 // StringParameter;
                m_PointsPerChip = (IIntParameter)DataDictionary["Points per Chip"];

                // Trigger source and the CDMA1XEVDO offset and length are bound only in this mode.
                // The periodic timer period and its RF burst sync source get fixed defaults and
                // values.
                if (m_MeasMode == MeasMode.CDMA1XEVDO)
                {
                    m_TriggerSource = base.DataDictionary.SafeGet<IEnumParameter<BriroDor.Types.TriggerSource>>(
                        "TriggerSource");
                    m_measStart_CDMA1XEVDO = (IIntParameter)DataDictionary["CDMA1XEVDO_OI_START"];
                    m_measLength_CDMA1XEVDO = (IIntParameter)DataDictionary["CDMA1XEVDO_OI_LENGTH"];
                    ITimeParameter triggerPeriodicTimerPeriodParam = (ITimeParameter)DDUtil.NullCheck(_dataDictionary,
                                                                                                      "Periodic Timer Period");
                    triggerPeriodicTimerPeriodParam.DefaultValue = 0.02666666666666667;
                    triggerPeriodicTimerPeriodParam.Value = 0.02666666666666667;
                    IEnumParameter triggerPeriodicTimerSyncSourceParam = _dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
                    triggerPeriodicTimerSyncSourceParam.DefaultValue = BriroDor.Types.PeriodTrigSyncSource.RfBurst;
                    triggerPeriodicTimerSyncSourceParam.Value = BriroDor.Types.PeriodTrigSyncSource.RfBurst;
                }

                // When no radio device parameter is registered, a local one is created with
                // default values, so the mode switch and C2K dependency still have a value to
                // read.
                m_RadioDevice = DataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
                if (m_RadioDevice == null)
                {
                    m_RadioDevice = new EnumParameter<RadioDevice>(true, null)
                    {
                        AllowReentrantCalls = false,
                        CustomerVisible = true,
                        DefaultValue = RadioDevice.W2051A,
                        DisabledErrorMessage = "",
                        FormatProvider = null,
                        Key = "Radio Device",
                        Value = RadioDevice.W2051A,
                        WrapAround = true,
                        SaveRecallType = DataRecallType.MeasSetup
                    };
                }

                // Misc parameters
                m_CenterFreq = (IFrequencyParameter)DataDictionary["Center Frequency"];
                m_CenterFreqStep = (IFrequencyParameter)DataDictionary["Center Frequency Step"];
                m_CenterFreqStepState = (IBooleanParameter)DataDictionary["Center Frequency Step State"];
                m_InternalPreamp = (IBooleanParameter)DataDictionary["Internal Preamp"];                    // BooleanParameter;
                m_InternalPreampBand = (IEnumParameter)DataDictionary["Internal Preamp Band"];            // IEnumParameter<PreampBand>;

                // Preselector Param SCPI factory
                sfManager.Add(new PreselectorParamStateFactory(base.DataDictionary), true);
                m_PreselAdjust = base.DataDictionary.SafeGet<IFrequencyParameter>(
                    "Preselector Adjust"); // PreselectorAdjustParam;           // FrequencyParameter;
                // register with events for availability changes
                _preselectorEvents = new PreselectorParamEvents(base.DataDictionary, base.EventsManager);
                sfManager.Add(new MicrowavePathStateFactory(base.DataDictionary), true);

                // Display state SCPI factory
                sfManager.Add(new DisplayStateFactory(m_Platform, ScpiName), true);
                m_ViewSwitch = (IEnumParameter)DataDictionary["ViewSwitch"]; // IEnumParameter<ViewSelect>;
                m_ViewSwitchNum =
                    (IIntParameter)DataDictionary["ViewSwitchNum"];

                // View settings Recording and Playback
                m_IqChips = (IIntParameter)DataDictionary["IqChips"];                               // IntParameter;
                m_ChipOffset = (IIntParameter)DataDictionary["ChipOffset"];                        // IntParameter;
                m_Interpolation = (IBooleanParameter)DataDictionary["Interpolation"];                 // BooleanParameter;
                m_FortyfiveDegRot = (IBooleanParameter)DataDictionary["45DegRot"];            // BooleanParameter;

                m_FullVector = (IBooleanParameter)DataDictionary["FullVector"];                        // BooleanParameter;
                m_VecConstln = (IEnumParameter)DataDictionary["VecAndConstln"];              // IEnumParameter<VecAndConstln>;

                // --- View setting parameters ---
                m_yScaleDivMag = (IDoubleParameter)DataDictionary["YScaleDivMag"];
                m_yScaleDivPhase = (IDoubleParameter)DataDictionary["YScaleDivPhase"];
                m_yScaleDivEvm = (IDoubleParameter)DataDictionary["YScaleDivEvm"];
                m_yScaleRefMag = (IDoubleParameter)DataDictionary["YScaleRefMag"];
                m_yScaleRefPhase = (IDoubleParameter)DataDictionary["YScaleRefPhase"];
                m_yScaleRefEvm = (IDoubleParameter)DataDictionary["YScaleRefEvm"];
                m_yScaleRefPosMag = (IEnumParameter)DataDictionary["YScaleRefPosMag"];
                m_yScaleRefPosPhase = (IEnumParameter)DataDictionary["YScaleRefPosPhase"];
                m_yScaleRefPosEvm = (IEnumParameter)DataDictionary["YScaleRefPosEvm"];
                m_yScaleAutoMag = (IBooleanParameter)DataDictionary["YScaleAutoMag"];
                m_yScaleAutoPhase = (IBooleanParameter)DataDictionary["YScaleAutoPhase"];
                m_yScaleAutoEvm = (IBooleanParameter)DataDictionary["YScaleAutoEvm"];

                m_xScaleDivMag = (IDoubleParameter)DataDictionary["XScaleDivMag"];
                m_xScaleDivPhase = (IDoubleParameter)DataDictionary["XScaleDivPhase"];
                m_xScaleDivEvm = (IDoubleParameter)DataDictionary["XScaleDivEvm"];
                m_xScaleRefMag = (IDoubleParameter)DataDictionary["XScaleRefMag"];
                m_xScaleRefPhase = (IDoubleParameter)DataDictionary["XScaleRefPhase"];
                m_xScaleRefEvm = (IDoubleParameter)DataDictionary["XScaleRefEvm"];
                m_xScaleRefPosMag = (IEnumParameter)DataDictionary["XScaleRefPosMag"];
                m_xScaleRefPosPhase = (IEnumParameter)DataDictionary["XScaleRefPosPhase"];
                m_xScaleRefPosEvm = (IEnumParameter)DataDictionary["XScaleRefPosEvm"];
                m_xScaleAutoMag = (IBooleanParameter)DataDictionary["XScaleAutoMag"];
                m_xScaleAutoPhase = (IBooleanParameter)DataDictionary["XScaleAutoPhase"];
                m_xScaleAutoEvm = (IBooleanParameter)DataDictionary["XScaleAutoEvm"];

                // Marker
                m_markerDataHandler =
                    new MarkerDataHandlerQpskEvm(12, base.DataDictionary);
                // Twelve markers, matching the count given to the marker data handler, placed on
                // polar traces.
                sfManager.Add(
                    new MarkerStateFactory(ScpiName, 12, typeof(ExtendedDoubleParameterArray),
                        typeof(ExtendedDoubleParameterArray), MarkerTrace.Polar, m_markerDataHandler), true);
                // The peak search handler shares the marker data handler and is the action target
                // for SCPI marker commands.
                _qpskEvmPeakSearchHandler = new QpskEvmPeakSearchHandler(m_markerDataHandler, base.DataDictionary);
                // SCPI->Common Marker Action Operation
                sfManager.Add(
                    new CommonMarkerActionFactory(ScpiName,
                                                  _qpskEvmPeakSearchHandler,
                                                  m_markerDataHandler.MarkerAllOff), true);

                // Results (Meas Result Factory)
                sfManager.Add(new ResultStateFactory(m_Platform), true);

                // These scalar result parameters come from the ResultStateFactory added just
                // above.
                m_RmsEvmAvg = base.DataDictionary.SafeGet<IDoubleParameter>(
                    "RMS EVM Avg"); // IDoubleParameter;
                m_RmsEvmMax = base.DataDictionary.SafeGet<IDoubleParameter>(
                    "RMS EVM Max"); // IDoubleParameter;
                m_PeakEvmAvg = base.DataDictionary.SafeGet<IDoubleParameter>(
                    "Peak EVM Avg"); // IDoubleParameter;
                m_PeakEvmMax = base.DataDictionary.SafeGet<IDoubleParameter>(
                    "Peak EVM Max"); // IDoubleParameter;
                m_MagErrorAvg = base.DataDictionary.SafeGet<IDoubleParameter>(
                    "Mag Error Avg"); // IDoubleParameter;
                m_MagErrorMax = base.DataDictionary.SafeGet<IDoubleParameter>(
                    "Mag Error Max"); // IDoubleParameter;
                m_PhaseErrorAvg = base.DataDictionary.SafeGet<IDoubleParameter>(
                    "Phase Error Avg"); // IDoubleParameter;
                m_PhaseErrorMax = base.DataDictionary.SafeGet<IDoubleParameter>(
                    "Phase Error Max"); // IDoubleParameter;
                m_FreqErrorAvg = base.DataDictionary.SafeGet<IFrequencyParameter>(
                    "Frequency Error Avg"); // FrequencyParameter;
                m_FreqErrorMax = base.DataDictionary.SafeGet<IFrequencyParameter>(
                    "Frequency Error Max"); // FrequencyParameter;
                m_IQOffset = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>(
                    "I/Q Offset"); // IqOffset;

                m_ResultsVectors = base.DataDictionary.SafeGet<SAListParameterArray<double>>(
                    "MEAS/READ/FETC Results");
                m_IqTraceVector = base.DataDictionary.SafeGet<SAListParameter<double>>(
                    "QPSK EVM IQ Trace Vector"); // IqTraceVector;
                m_IqCompensatedVector = base.DataDictionary.SafeGet<SAListParameter<double>>(
                    "QPSK EVM IQ Compensated Vector"); // IqCompensatedVector;
                m_MagErrorVector = base.DataDictionary.SafeGet<SAListParameter<double>>(
                    "QPSK EVM Mag Error Vector"); // MagErrorVector;
                m_PhaseErrorVector = base.DataDictionary.SafeGet<SAListParameter<double>>(
                    "QPSK EVM Phase Error Vector"); // PhaseErrorVector;
                m_EvmVector = base.DataDictionary.SafeGet<SAListParameter<double>>(
                    "QPSK EVM EVM Vector"); // EvmVector;
                m_ScalarResults = base.DataDictionary.SafeGet<SAListParameter<double>>(
                    "QPSK EVM Scalar Results"); // ScalarResults;
                m_IPolarVector = base.DataDictionary.SafeGet<SAListParameter<double>>(
                    "I Polar Trace"); // IPolarVector;
                m_QPolarVector = base.DataDictionary.SafeGet<SAListParameter<double>>(
                    "Q Polar Trace"); // QPolarVector;
                m_IFullPolarVector = base.DataDictionary.SafeGet<SAListParameter<double>>(
                    "I Full Polar Vector"); // IFullPolarVector;
                m_QFullPolarVector = base.DataDictionary.SafeGet<SAListParameter<double>>(
                    "Q Polar Vector"); // QFullPolarVector;
                m_PassFail = base.DataDictionary.SafeGet<IBooleanParameter>(
                    "QPSK EVM Pass/Fail Result"); // PassFail;

                // Mode-specific defaults. WCDMA shows the external I/Q trigger as disabled but
                // visible and uses root raised cosine at 3.84 Mchip/s. CDMA2K and CDMA1XEVDO use
                // 1,228,800 chips/s and choose the measurement filter from the radio device.
                switch (m_MeasMode)
                {
                    case MeasMode.WCDMA:
                        TriggerUtils.SetMeasurementSupportsTriggerSource(
                            base.DataDictionary,
                            TriggerSource.ExternalIq,
                            TriggerUtils.MeasurementSupportLevel.DisabledButVisible);
                        m_MeasFilterType.DefaultValue = "ROOT_RAISED_COSINE";
                        m_RefFilterType.DefaultValue = "RAISED_COSINE";
                        m_ChipRate.DefaultValue = 3.84E6;

                        m_MeasFilterType.Value = "ROOT_RAISED_COSINE";
                        m_RefFilterType.Value = "RAISED_COSINE";
                        m_ChipRate.Value = 3.84E6;
                        break;
                    case MeasMode.CDMA2K:
                        m_MeasFilterType.DefaultValue = "IS_95_BASE_EQ";
                        m_MeasFilterType.SaveRecallType = 20;
                        m_RefFilterType.DefaultValue = "IS_95_BASE";
                        m_ChipRate.DefaultValue = 1228800;
                        // Only the default radio device value keeps the equalized base filter; any
                        // other device sets the measurement filter to NONE.
                        if (m_RadioDevice.Value.Equals(RadioDevice.W2051A))
                        {
                            m_MeasFilterType.Value = "IS_95_BASE_EQ";
                            m_RefFilterType.Value = "IS_95_BASE";
                            m_ChipRate.Value = 1228800;
                        }
                        else
                        {
                            m_MeasFilterType.Value = "NONE";
                            m_RefFilterType.Value = "IS_95_BASE";
                            m_ChipRate.Value = 1228800;
                        }
                        // C2K limits and defaults are applied after the filter setup.
                        SetC2kDefaultValue();
                        break;
                    case MeasMode.CDMA1XEVDO:
                        m_MeasFilterType.DefaultValue = "IS_95_BASE_EQ";
                        m_RefFilterType.DefaultValue = "IS_95_BASE";
                        m_ChipRate.DefaultValue = 1228800;
                        if (m_RadioDevice.Value.Equals(RadioDevice.W2051A))
                        {
                            m_MeasFilterType.Value = "IS_95_BASE_EQ";
                            m_RefFilterType.Value = "IS_95_BASE";
                            m_ChipRate.Value = 1228800;
                        }
                        else
                        {
                            m_MeasFilterType.Value = "NONE";
                            m_RefFilterType.Value = "IS_95_BASE";
                            m_ChipRate.Value = 1228800;
                        }
                        // CDMA1XEVDO defaults and sets the relative RF burst trigger, then applies
                        // its own defaults and values.
                        TriggerUtils.SetAllTrigSrcDefaultValues(
                        m_TriggerSource, TriggerSource.RfBurstRel);
                        TriggerUtils.SetAllTrigSrcValues(
                            m_TriggerSource, TriggerSource.RfBurstRel);
                        SetCDMA1XEVDODefaultValue();
                        break;
                }
            }
        }

        /// <summary>
        /// Create trigger settings's state factory
        /// </summary>
        /// <param name="factoryManager">QPSK EVM's factory manager</param>
        /// <remarks>This method may be override</remarks>
        protected virtual void CreateTriggerParams(
            StateFactoryManager factoryManager)
        {
            // Virtual. An override must still assign _triggerParamEvents, which PrepareResources
            // uses.
            factoryManager.Add(
                new TriggerParamFactory(base.DataDictionary, base.ScpiName, base.MeasConfig.SupportBBIQ), true);

            // register with events for availability changes
            _triggerParamEvents = new TriggerParamEvents(base.DataDictionary, base.EventsManager);
        }

        private void ConnectWithScpiAndSaveRecall()
        {
            // The set-point count and counter are saved with the measurement setup and get SCPI
            // command and query registrations with null arguments. They are then given their
            // dictionary keys.
            _numSetPoints.SaveRecallType = DataRecallType.MeasSetup;
            base.ScpiExtender.SetScpiCommand(_numSetPoints, null);
            base.ScpiExtender.SetScpiQuery(_numSetPoints, null);
            _numSetPoints.Key = "Number of Set Points";
            _setPointCounter.SaveRecallType = DataRecallType.MeasSetup;
            base.ScpiExtender.SetScpiCommand(_setPointCounter, null);
            base.ScpiExtender.SetScpiQuery(_setPointCounter, null);
            _setPointCounter.Key = "Set Point Counter";
        }

        private void CreateMeasReadFetch()
        {
            // Five read/fetch items, answered through UpdateMeasReadFetchData.
            const int NumReadFetchItems = 5;
            _measReadFetch = new MeasReadFetch(ScpiName, NumReadFetchItems, true,
                                               UpdateMeasReadFetchData);
        }

        #region Implementation of method stubs inherited from class BaseCommonMeasurement

        /// <summary>
        /// Retrieves the xMagnifier and @complexTrace parameters from CALC queries.  See ScaleFactorsFor{N}Channel for more details
        /// </summary>
        /// <param name="commandType">The type of query</param>
        /// <param name="index">The 0-based measurement trace index (not waveform -- all format specific traces indices are sequentially ordered)  </param>
        /// <param name="xMagnifier">out variable to store the xMagnifier</param>
        /// <param name="isComplex">out variable to store the complex parameter.</param>
        /// <returns>false, if the query is not supported</returns>
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier,
            out bool isComplex)
        {
            // Index 0 is complex raw I/Q over time and index 1 holds scalar results; indexes 0 to
            // 5 are supported. Y-axis queries reject index 1, and X-axis queries reject 0 and 1.
            // Example: index 0 returns false for an X-axis query and true for a Y-axis query. The
            // magnifier and complex flag are set even for unsupported indexes.
            xMagnifier = GetXMagnifierOfTrace(index);
            isComplex = IsComplexTrace(index);

            bool isSupported = (index >= 0 && index < NUM_OF_MEAS_TRACES);
            bool isScalar = index == 1;

            bool isAmpVsTime = isScalar
             || index == 0;

            if (commandType == CalcDataCommandType.Yaxis)
            {
                isSupported &= !isScalar;
            }

            if (commandType == CalcDataCommandType.Xaxis)
            {
                isSupported &= !isAmpVsTime;
            }
            return isSupported;
        }

        /// <summary>
        /// Multifimport - xMagnifier query
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected virtual double GetXMagnifierOfTrace(int index)
        {
            // Raw I/Q (index 0) scales by 1 / SampleTime, so a 100 ns sample time gives 1e7. Other
            // indexes use 1.
            double xMagnifier;
            if (index == 0)
            {
                // raw I/Q data
                xMagnifier = 1.0 / m_MacMeas.SampleTime;
            }
            else
            {
                xMagnifier = 1.0;
            }
            return xMagnifier;
        }

        /// <summary>
        /// Multifimport - complexTrace query
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected virtual bool IsComplexTrace(int index)
        {
            // Only indexes 0 and 5 are complex.
            bool isComplex = false;

            switch (index)
            {
                case 0:
                    isComplex = true;
                    break;
                case 1:
                    isComplex = false;
                    break;
                case 2:
                    isComplex = false;
                    break;
                case 3:
                    isComplex = false;
                    break;
                case 4:
                    isComplex = false;
                    break;
                case 5:
                    isComplex = true;
                    break;
                default:
                    isComplex = false;
                    break;
            }

            return isComplex;

        }

        private void InitDependencyResolver()
        {
            // Sets the state lock first. Dependency infos are then registered for triggers, BBIQ
            // range, dither, recall, frequency, IF gain, evaluation, scaling, chips, views,
            // markers, attenuation, preamp, microwave path and mode-specific settings. Init runs
            // last.
            DependencyResolver.StateLock = Keysight.SA.Data.DataObject.SyncRoot;
            //Trigger Dependency resolution
            AddTriggerDependencyInfo();
            // BBIQ Range
            BBIQRangeParamFactory.AddBbiqRangeDepInfos(base.DataDictionary, _dependencyResolver);
            BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(base.DataDictionary, _dependencyResolver, this);

            _dependencyResolver.Add(new QpskEvmAdcDitherStateDepInfo(base.DataDictionary));

            // Recall event DepInfo:
            // Adjust the CF step to 1/10 of CF.  Needed for the CF step to support
            //    having a CF up to 14 GHz.  The previous step size could cause the CF to be
            //   changed slightly.
            base.DependencyResolver.Add(new RecallEventDepInfo(base.DataDictionary));

            // A span parameter keyed "dummySpan", excluded from save/recall, is passed to the
            // center frequency dependency.
            FrequencyParameter spanParam = new FrequencyParameter();
            spanParam.Key = "dummySpan";
            spanParam.SaveRecallType = DataRecallType.None;

            base.DependencyResolver.Add(
                new CenterFreqIqMeasDepInfo(m_CenterFreq, m_CenterFreqStep, spanParam));

            base.DependencyResolver.Add(
                new InfoBwDepInfo(m_InfoBw));

            base.DependencyResolver.Add(new RefOscDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new ExtFreqRefDepInfo(base.DataDictionary));

            // Dependency types passed as optional to the general abort-and-restart info.
            List<Type> commonOptionalList = new List<Type>();
            commonOptionalList.Add(typeof(CenterFreqIqMeasDepInfo));
            commonOptionalList.Add(typeof(TriggerRestartDepInfo));
            commonOptionalList.Add(typeof(MicrowavePathControlDepInfo));

            AmplitudeCorrectionUtilities.AddDepInfos(MeasConfig, this, _dependencyResolver);
            _dependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, commonOptionalList.ToArray()));

            // IF Gain DependencyInfo
            base.DependencyResolver.Add(
                new IfGainAutoManDepInfo(m_IfGainAutoMan));

            base.DependencyResolver.Add(
                new IfGainStateDepInfo(
                m_IfGainOnOff,
                m_IfGainAutoMan,
                base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten"),
                m_InternalPreamp,
                m_CenterFreq,
                m_InfoBw));

            // Evaluation Criteria
            base.DependencyResolver.Add(
                new EvmResultIqOffsetDepInfo(m_QpskEvmResultIqOffsetFp, m_QpskEvmResultIqOffset));
            base.DependencyResolver.Add(
                new EvmResultIqOffsetFpDepInfo(m_QpskEvmResultIqOffsetFp, m_QpskEvmResultIqOffset));
            base.DependencyResolver.Add(new MeasIntervalDepInfo(m_MeasInterval));

            //Scaling Dep Info
            //MapMag
            base.DependencyResolver.Add(new XAutoScalingMagErrorDepInfo(m_xScaleAutoMag));
            base.DependencyResolver.Add(new XScaleDivMagErrorDepInfo(m_xScaleDivMag, m_xScaleAutoMag, m_MeasInterval));
            base.DependencyResolver.Add(new XScaleRefMagErrorDepInfo(m_xScaleRefMag, m_xScaleRefPosMag, m_xScaleAutoMag, m_MeasInterval));
            base.DependencyResolver.Add(new XScaleRefPosMagErrorDepInfo(m_xScaleRefPosMag));
            //MapPhase
            base.DependencyResolver.Add(new XAutoScalingPhaseErrorDepInfo(m_xScaleAutoPhase));
            base.DependencyResolver.Add(new XScaleDivPhaseErrorDepInfo(m_xScaleDivPhase, m_xScaleAutoPhase, m_MeasInterval));
            base.DependencyResolver.Add(new XScaleRefPhaseErrorDepInfo(m_xScaleRefPhase, m_xScaleRefPosPhase, m_xScaleAutoPhase, m_MeasInterval));
            base.DependencyResolver.Add(new XScaleRefPosPhaseErrorDepInfo(m_xScaleRefPosPhase));
            //MapEvm
            base.DependencyResolver.Add(new XAutoScalingEvmDepInfo(m_xScaleAutoEvm));
            base.DependencyResolver.Add(new XScaleDivEvmDepInfo(m_xScaleDivEvm, m_xScaleAutoEvm, m_MeasInterval));
            base.DependencyResolver.Add(new XScaleRefEvmDepInfo(m_xScaleRefEvm, m_xScaleRefPosEvm, m_xScaleAutoEvm, m_MeasInterval));
            base.DependencyResolver.Add(new XScaleRefPosEvmDepInfo(m_xScaleRefPosEvm));
            //IqChips
            base.DependencyResolver.Add(new IqChipsDepInfo(m_MeasInterval, m_IqChips));
            base.DependencyResolver.Add(new ChipOffsetDepInfo(m_ChipOffset, m_IqChips, m_MeasInterval));

            //View Switch
            base.DependencyResolver.Add(new ViewEnumDepInfo(m_ViewSwitch, m_ViewSwitchNum));
            base.DependencyResolver.Add(new ViewNumDepInfo(m_ViewSwitchNum, m_ViewSwitch));

            // Marker
            base.DependencyResolver.Add(new MarkerDepInfos.ResultTraceDepInfo(m_ResultsVectors));
            base.DependencyResolver.Add(new TraceUpdatedDepInfo(this));

            base.DependencyResolver.Add(new YAutoScalingMagErrorDepInfo(m_yScaleAutoMag));
            base.DependencyResolver.Add(new YScaleDivMagErrorDepInfo(m_yScaleDivMag, m_yScaleRefMag, m_yScaleRefPosMag, m_yScaleAutoMag, m_MagErrorVector));
            base.DependencyResolver.Add(new YScaleRefMagErrorDepInfo(m_yScaleRefMag, m_yScaleDivMag, m_yScaleRefPosMag, m_yScaleAutoMag));
            base.DependencyResolver.Add(new YScaleRefPosMagErrorDepInfo(m_yScaleRefPosMag));

            base.DependencyResolver.Add(new YAutoScalingPhaseErrorDepInfo(m_yScaleAutoPhase));
            base.DependencyResolver.Add(new YScaleDivPhaseErrorDepInfo(m_yScaleDivPhase, m_yScaleRefPhase, m_yScaleRefPosPhase, m_yScaleAutoPhase, m_PhaseErrorVector));
            base.DependencyResolver.Add(new YScaleRefPhaseErrorDepInfo(m_yScaleRefPhase, m_yScaleDivPhase, m_yScaleRefPosPhase, m_yScaleAutoPhase));
            base.DependencyResolver.Add(new YScaleRefPosPhaseErrorDepInfo(m_yScaleRefPosPhase));

            base.DependencyResolver.Add(new YAutoScalingEvmDepInfo(m_yScaleAutoEvm));
            base.DependencyResolver.Add(new YScaleDivEvmDepInfo(m_yScaleDivEvm, m_yScaleRefEvm, m_yScaleRefPosEvm, m_yScaleAutoEvm, m_EvmVector));
            base.DependencyResolver.Add(new YScaleRefEvmDepInfo(m_yScaleRefEvm, m_yScaleDivEvm, m_yScaleRefPosEvm, m_yScaleAutoEvm));
            base.DependencyResolver.Add(new YScaleRefPosEvmDepInfo(m_yScaleRefPosEvm));

            _dependencyResolver.Add(
                new IsBandZeroDepInfo(
                    base.DataDictionary,
                    m_InfoBw,
                    typeof(CenterFreqIqMeasDepInfo),
                    typeof(InfoBwDepInfo)
                ));

            base.DependencyResolver.Add(
                new InfoBwFilterTypeDepInfo(m_FilterType));

            base.DependencyResolver.Add(new SignalInputPortDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new BbiqSignalInputDepInfo(base.DataDictionary));
            base.DependencyResolver.Add(new IfbwMaxAndStepDepInfo(base.DataDictionary));
            //New internal preamp param:
            base.DependencyResolver.Add(new InternalPreampOnOffDepInfo(base.DataDictionary));
            // New FegainFactory
            if (IoUtils.FeGainAvailable())
            {
                FeGainStateFactory.AddFeGainDepInfo(base.DataDictionary, base.DependencyResolver);
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(base.DataDictionary,
                    base.DependencyResolver, this);
            }

            //InternalPreampBandParam
            base.DependencyResolver.Add(new InternalPreampBandDepInfo(base.DataDictionary));

            // Attenuation dependencies get two type lists that differ only in their last entry.
            AttenParamFactory.AddAttenDepInfos(
                base.DataDictionary,
                base.DependencyResolver,
                m_InfoBw,
                new Type[]
                {     // No Auto-couple if mch
                    typeof(CenterFreqIqMeasDepInfo),
                    typeof(InfoBwDepInfo),
                    typeof(InternalPreampOnOffDepInfo)
                },
                new Type[]
                {     // No Auto-couple if mch
                    typeof(CenterFreqIqMeasDepInfo),
                    typeof(InfoBwDepInfo),
                    typeof(ElecAttenOnDepInfo)
                });

            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(
                base.DataDictionary,
                base.DependencyResolver,
                m_InfoBw);

            AttenParamFactory.AddAttenAbortAndRestartDepInfos(
                base.DataDictionary,
                base.DependencyResolver,
                this,
                true);

            // Add the LOW Band Switch Bypass - low Band switch bypass
            Type[] depTypesFillLowBandSwitchBypass =
                new Type[]
                {
                    typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo),
                    typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo)
                };

            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true,
                new LowBandSwitchBypassDepInfo(base.DataDictionary, depTypesFillLowBandSwitchBypass));

            // In C2K mode, the Radio Device is a setting
            // that must be specified to know the filter type
            if (m_MeasMode == MeasMode.CDMA2K)
            {
                // CDMA2K adds radio device and filter type dependencies. CDMA1XEVDO adds its mode,
                // interval, trigger, restart and offset/interval infos.
                base.DependencyResolver.Add(new RadioDeviceDepInfo(m_RadioDevice));
                base.DependencyResolver.Add(new C2KFilterTypeDepInfo(this));
            }
            //CDMA1XEVDO Mode Dependency Info
            else if (m_MeasMode == MeasMode.CDMA1XEVDO)
            {
                CDMA1XEVDO_Mode_DepInfo_Helper.AddModeDependencyInfo(
                base.DependencyResolver, DataDictionary,
                 this, false);
                base.DependencyResolver.Add(new CDMA1XEVDOMeasIntervalDepInfo(base.DataDictionary));
                base.DependencyResolver.Add(new CDMA1xEVDOTriggerDepInfo(base.DataDictionary));
                base.DependencyResolver.Add(new StateFactory_CDMA1XEVDO_QpskEvmRestartDepInfo(this));
                base.DependencyResolver.Add(
                new CDMA1XEVDO_Meas_OI_Offset_DepInfo(base.DataDictionary));
                base.DependencyResolver.Add(
                    new CDMA1XEVDO_Meas_OI_Interval_DepInfo(base.DataDictionary));
                // TriggerSource for QPSK EVM CDMA1XEVDO
                base.DependencyResolver.Add(
                    new CDMA1XEVDO_QPSKEVM_TriggerSourceDepInfo(base.DataDictionary));
                base.DependencyResolver.Add(
                    new CDMA1XEVDO_QPSKEVM_Mode_PresetOI_ValueDepInfo(base.DataDictionary));
            }
            // ----------------------- View Setting --------------------------
            // --- For WpfViewSwitchDepInfo ---
            DependencyResolver.Add( //setup enum/value(ScpiViewSwitch) enabled state dependency
                new ScpiViewSwitchDepInfo(
                    DataDictionary.SafeGet<IParameter>("ViewSwitch"),
                    "ScpiViewSwitchDepInfo"));

            // --- For WpfSimpleViewSwitchDepInfo(It should calls createwpfview after above depinfo) ---
            Dictionary<Enum, string> viewNameTable = new Dictionary<Enum, string>();
            // Maps the two view enum values to the display names used by the view switch info.
            viewNameTable.Add(ViewSelect.IQPolar, "IQ Polar Graph");
            viewNameTable.Add(ViewSelect.ErrorVsTime, "IQ Error");
            _dependencyResolver.Add(
                new WpfSimpleViewSwitchDepInfo(
                    DataDictionary,
                    new string[] { "ScpiViewSwitchDepInfo" })
                {
                    Measinfo = MeasurementInfo,          //MUST SET
                    ViewSwitchDataKey = "ViewSwitch",    //MUST SET
                    ViewNameTable = viewNameTable,        //MUST SET
                });

            // Tracing is turned off, and Init runs after every Add above.
            base.DependencyResolver.TracingOff();
            base.DependencyResolver.Init();
        }

        protected virtual void AddTriggerDependencyInfo()
        {
            // Virtual; passes fixed boolean options to the trigger dependency factory.
            TriggerDepFactory.AddDeps(DependencyResolver,
                                      base.DataDictionary, true, false, true, true);
        }
        #endregion

        Keysight.SA.AppCommon.ScpiExtender IEvmMeasurement.ScpiExtender
        {
            // Explicit interface implementation that exposes the base SCPI extender.
            get { return base.ScpiExtender; }
        }
    }
}
