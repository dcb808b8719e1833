/*
 * Holds the state of the list-sequencer measurement and builds it. The constructor sets its names,
 * services and long-lived buffers, runs Initialize, and then creates the MEASure/FETCh/READ
 * handler. Each query on that handler exposes a three-slot delegate array, and the constructor
 * fills those slots with handlers on this class. Initialize runs the base setup and then a fixed
 * chain of setup steps, the last two being the SCPI marker commands and the phase-noise option.
 * The many parameter fields are shared with the rest of the partial class, which reads and writes
 * them during acquisition and analysis.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Hooks;
using Keysight.SA.Hooks;
using HookManager = Keysight.SA.Hooks.HookManager;
using SACal = BriroDor.Measurements.FlexibleCaptureMeasurement.FlexibleCaptureMeasurement;
using System.Resources;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
    {
        #region Member Declarations
        bool     m_HasCriticalError = false;
        bool     m_HasGeneralError  = false;

        /// <summary>
        /// Holds three integers that all start at -1 and are not changed in this part of the class.
        /// </summary>
        int[] m_FirstFailErrorInfo = { -1, -1, -1 };

        // Sequencer Measurement Type    // Value is defined in SeqFile
        private BriroDor.MAC.Sequencer.SequenceDescriptor m_Sequence;

        /// <summary>
        /// Starts true and is exposed only through a write-only property, so outside code can set
        /// this flag but only code inside the class can read it.
        /// </summary>
        private bool m_SequenceOpModeChanged = true;
        public bool SequenceOpModeChanged
        {
            set { m_SequenceOpModeChanged = value; }
        }

        /// <summary>
        /// Resourse Manager
        /// </summary>
        private ResourceManager m_ResourceManager;

        /// <summary>
        /// Internal Source State Control
        /// </summary>
        IInternalSourceCtrl m_IntSrcCtrl;

        //List Sequencer Measurement      
        /// <summary>
        /// Measurement Object
        /// </summary>
        private BriroDor.MAC.ListSequencerMac m_macMeas;

        /// <summary>
        /// Diag Data Acq Param groups
        /// </summary>
        private ParamGroupDiagAcq m_diagDataAcqParamGroup;

        /// <summary>
        /// Set in the constructor by a direct cast of ParentApplication, so it always refers to the
        /// same object as the parent application.
        /// </summary>
        private BriroDor.Application.ApplicationBaseEx m_AppBaseEx;

        /// <summary>
        /// Pass/Fail Parameter
        /// </summary>
        private IDoubleParameter m_SeqPassFail;

        /// <summary>
        /// Flag for IsSyncupSharingTable
        /// </summary>
        private Boolean m_IsSyncupSharingTable = false;

        /// <summary>
        /// Measurement Mode Object
        /// </summary>
        FlexCapCdma2KMode m_Cdma2KMode;
        /// <summary>
        /// One mode object per radio standard, alongside the CDMA2000 one above; each has its own
        /// matching m_Has...Meas flag further down.
        /// </summary>
        FlexCapWcdmaMode m_WcdmaMode;
        FlexCapEvdoMode m_EvdoMode;
        FlexCapGsmMode m_GsmMode;
        FlexCapLteFddMode m_LteFddMode;
        FlexCapLteTddMode m_LteTddMode;
        FlexCapTdscdmaMode m_TdscdmaMode;
        FlexCapWlanMode m_wlanMode;
        FlexCapBluetoothMode m_BluetoothMode;

        /// <summary>
        /// Configure Entry
        /// </summary>
        Dictionary<string, FlexCapLeasedModeBase> m_ConfigureSets;

        /// <summary>
        /// Active Configure Display Entry
        /// </summary>
        Dictionary<int, string> m_AcqConfigureSelection;

        /// <summary>
        /// new DateTime() gives DateTime.MinValue, so this timer holds no real time until something
        /// assigns it.
        /// </summary>
        DateTime m_DiagTimer = new DateTime();

        /// <summary>
        /// Per-standard flags that all start false.
        /// </summary>
        bool m_HasGsmMeas = false;
        bool m_HasWcdmaMeas = false;
        bool m_HasEvdoMeas = false;
        bool m_HasCdma2kMeas = false;
        bool m_HasLteMeas = false;
        bool m_HasLteTddMeas = false;
        bool m_HasTdscdmaMeas = false;
        bool m_hasWlanMeas = false;
        bool m_HasBluetoothMeas = false;

        // for pull in parameters
        IRelativeAmplitudeParameter m_ActualMechAtten;
        /// <summary>
        /// Together with m_ActualMechAtten, these parameters are grouped under the "pull in"
        /// comment above.
        /// </summary>
        IEnumParameter m_ActualIfGain;
        IEnumParameter m_IncludeSource;
        IEnumParameter m_AutoAlignType;
        
        /// <summary>
        /// Trigger HoldOff Parameters
        /// </summary>
        
        IBooleanParameter m_trigHoldoffState;
        /// <summary>
        /// The holdoff state, type and time are kept as three separate parameters and are not
        /// merged into one object.
        /// </summary>
        IEnumParameter m_trigHoldoffType;
        ITimeParameter m_trigHoldoffTime;


        /// <summary>
        /// Scalar parameters: the acquisition count and the active acquisition. The per-acquisition
        /// settings below are held as parameter arrays.
        /// </summary>
        private IIntParameter m_NumberOfAcq;
        private IIntParameter m_AcqActive;

        #region Analysis Reference
        private IIntParameterArray m_AnalysisStepsReference;
        #endregion

        #region Mod Type

        #region Base Parameters for Sequence
        // Parameter enum 
        private IIntParameterArray m_AcqAvgNumber;
        /// <summary>
        /// Per-acquisition settings, each held as its own parameter array (radio standard, band,
        /// device, channel, frequency, power, attenuation, gain, timing, triggers, ports).
        /// </summary>
        private IEnumParameterArray m_AcqRadioStandard;
        private IEnumParameterArray m_AcqBand;
        private IEnumParameterArray m_AcqDevice;
        private IIntParameterArray m_AcqChannel;
        private IFrequencyParameterArray m_AcqFrequency;
        private IAmplitudeParameterArray m_AcqPeakPower;
        private IRelativeAmplitudeParameterArray m_AcqElectronicAtten;
        private IEnumParameterArray m_AcqInstrumentGainEnum;
        private ITimeParameterArray m_AcqDuration;
        private ITimeParameterArray m_AcqTransitionTime;
        private IEnumParameterArray m_AcqInputTrigger;

        private IAmplitudeParameterArray m_AcqTriggerLevel;
        private ITimeParameterArray m_AcqTriggerDelay;
        private IEnumParameterArray m_AcqOutputTrigger;
        private IEnumParameterArray m_AcqMPAdapterInputport;
        private IBooleanParameterArray m_AcqMPAdapterPreamp;
        private IEnumParameterArray m_AcqCooperationType;
        private IEnumParameterArray m_AcqSignalInputPort;

        /// <summary>
        /// Analysis-step settings, mixing arrays with single parameters for the active step and its
        /// active measurement bitmap.
        /// </summary>
        private IIntParameterArray m_NumberOfAnalysisSteps;
        private IIntParameter m_AnalysisStepActive;
        private ITimeParameterArray m_AnalysisStepOffset;
        private ITimeParameterArray m_AnalysisStepInterval;
        private IIntParameterArray m_AnalysisStepMeasBitMap;
        private IAmplitudeParameterArray m_AnalysisStepExpPower;
        private IIntParameter m_AnalysisStepActiveMeasBitMap;
        #endregion
        #endregion
        #region List Sequencer Part

        #region Var


        /// <summary>
        /// Exposed through a read-only property, so callers can use the manager but cannot replace
        /// it.
        /// </summary>
        private SAMManager m_SAMManager;
        public SAMManager SAMManager { get { return m_SAMManager; } }


        private IBooleanParameter m_UpdateDisplayResult;
        private IBooleanParameter m_DisplayResults;
        /// <summary>
        /// Constant-valued boolean parameters kept as fields.
        /// </summary>
        private IBooleanParameter m_TrueParameter;
        private IBooleanParameter m_FalseParameter;
        private IBooleanParameter m_PassFailResultParamter;


        /// <summary>
        /// To decide whether set HasResultAcq to true or not.
        /// </summary>
        bool m_ExistingFreqPerAcqResult = false;


        private IBooleanParameter m_PreparingStatus;

        //ArraySegment: the result of a data array must be returned from calculate() in the first 
        //time the query has been run. Otherwise, the query result is empty.
        //the first time could mean from start to finish, including calibration.
        //if the result is not ready during this time frame, it is better to return null immediately.

        //online query
        FlexCapArraySegment<float> m_MeasReadFetchAllResults = new FlexCapArraySegment<float>();
        private FlexCapRemoteResultManager m_RemoteResultManager;

        private IIntParameter m_SequenceFetchResult;

        /// <summary>
        /// State of the current MEASure/FETCh/READ request: which acquisition, which step, which
        /// measurement bitmap, and the result text.
        /// </summary>
        private int m_MeasReadFetchAcqNumber;
        private int m_MeasReadFetchStepNumber;
        private ListSequencerMeasBitMap m_MeasReadFetchMeasBitmap;
        private string m_MeasReadFetchResultString;

        /// <summary>
        /// Read-only access to the RF envelope result manager held in the field below.
        /// </summary>
        public FlexCapRFEnvelopeResultManager RFEnvelopeResultManager { get { return m_RFEnvelopeResultManager; } }

        private FlexCapRFEnvelopeResultManager m_RFEnvelopeResultManager;

        /// <summary>
        /// Read-only access to the marker handler; InitializeMarker binds the SCPI marker commands
        /// to its methods.
        /// </summary>
        public FlexCapRFEnvelopeMarkerDataHandler MarkerDataHandler
        {
            get
            {
                return m_markerDataHandler;
            }
        }

        private FlexCapRFEnvelopeMarkerDataHandler m_markerDataHandler;

        private IEnumParameter m_SeqAnalyzerOpMode;

        /// <summary>
        /// RF envelope trace buffers and slow-IQ rate/point buffers, each created once here and
        /// given KeepAlive in the constructor.
        /// </summary>
        Agilent.Common.MemoryManager.ArraySegmentEx<float> m_RFEnvelopeTrace = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        Agilent.Common.MemoryManager.ArraySegmentEx<float> m_RFEnvelopeMaxHoldTrace = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        Agilent.Common.MemoryManager.ArraySegmentEx<float> m_RFEnvelopeMinHoldTrace = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        Agilent.Common.MemoryManager.ArraySegmentEx<double> m_SlowIQActualSampleRate = new Agilent.Common.MemoryManager.ArraySegmentEx<double>();
        Agilent.Common.MemoryManager.ArraySegmentEx<double> m_SlowIQAcqPoints = new Agilent.Common.MemoryManager.ArraySegmentEx<double>();

        /// <summary>
        /// Slow-IQ settings: per-acquisition arrays for IF bandwidth, sample interval and
        /// decimation, plus single parameters for status, acquisition number, storage path and
        /// simulation state.
        /// </summary>
        private IFrequencyParameterArray m_SlowIQAcqIFBW;
        private ITimeParameterArray m_SlowIQAcqSampleInterval;
        private IIntParameterArray m_SlowIQAcqDecimationFactor;
        private IEnumParameter m_SlowIQStatus;
        private IIntParameter m_SlowIQAcqNumber;
        private IStringParameter m_SlowIQStoringPath;
        private IEnumParameter m_SimulationState;
        // LBer pattern length @Flexcapture GSM mod mode
        private SAListParameterArray<bool> m_GsmLBerPatternBits;
        //Edge
        private SAListParameterArray<bool> m_EdgeLBerPatternBits;
        /// <summary>
        /// WCDMA and TD-SCDMA pattern bits are boolean parameter arrays, while the GSM and EDGE
        /// ones above use SAListParameterArray&lt;bool&gt;.
        /// </summary>
        private IBooleanParameterArray m_WcdmaLBerPatternBits;
        private IBooleanParameterArray m_TdscdmaLBerPatternBits;

        private IBooleanParameter m_RestartPendingState;


        #endregion

        #endregion

        #endregion

        /// <summary>
        /// Measurement Constructor
        /// </summary>
        public FlexibleCaptureMeasurement(String name, BriroDor.Application.IApplication parent, IMeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            // ResourceManager(Type) looks up resources named after this type's full name in its
            // own assembly.
            m_ResourceManager = new ResourceManager(typeof(FlexibleCaptureMeasurement));
            m_IntSrcCtrl = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<IInternalSourceCtrl>();
            // ScpiName feeds the marker command strings built in InitializeMarker, for example
            // ":CALCulate:LSEQuencer:MARKer<>:AOFF".
            ScpiName    = "LSEQuencer";
            DisplayName = "List Sequencer";
            HelpContext = 35012;

            // A direct cast, so construction throws InvalidCastException if the parent application
            // is not an ApplicationBaseEx.
            m_AppBaseEx = (BriroDor.Application.ApplicationBaseEx)ParentApplication;

            // KeepAlive is set on every buffer before Initialize runs, so the buffers already
            // carry it while setup takes place.
            m_MeasReadFetchAllResults.KeepAlive = true;
            m_RFEnvelopeTrace.KeepAlive = true;
            m_RFEnvelopeMaxHoldTrace.KeepAlive = true;
            m_RFEnvelopeMinHoldTrace.KeepAlive = true;
            m_SlowIQAcqPoints.KeepAlive = true;
            m_SlowIQActualSampleRate.KeepAlive = true;

            // Initialize runs before _measReadFetch is assigned on the next line, so none of the
            // setup steps it calls can rely on the handler object created here.
            Initialize();

            //--Initialize MeasReadFetch data
            _measReadFetch = new FlexCapMeasReadFetch(this, UpdateMeasReadFetchData);

            // The object was just created as a FlexCapMeasReadFetch, so this "as" cast cannot
            // yield null here.
            FlexCapMeasReadFetch flexCapmeasReadFetch = _measReadFetch as FlexCapMeasReadFetch;

            // Each query array has three slots, and the handler names show the order: slot 0 is
            // MEASure, slot 1 is FETCh, slot 2 is READ.
            flexCapmeasReadFetch.NormalQuery[0] += OnMeasureNormalQuery;
            flexCapmeasReadFetch.NormalQuery[1] += OnFetchNormalQuery;
            flexCapmeasReadFetch.NormalQuery[2] += OnReadNormalQuery;

            // WCDMA ILPC queries get their own three handlers instead of the shared ones.
            flexCapmeasReadFetch.WcdmaIlpcQuery[0] += OnMeasureWcdmaIlpcQuery;
            flexCapmeasReadFetch.WcdmaIlpcQuery[1] += OnFetchWcdmaIlpcQuery;
            flexCapmeasReadFetch.WcdmaIlpcQuery[2] += OnReadWcdmaIlpcQuery;

            // Specified-result queries likewise get dedicated handlers for all three slots.
            flexCapmeasReadFetch.SpecifiedResultQuery[0] += OnMeasSpecifiedResultQuery;
            flexCapmeasReadFetch.SpecifiedResultQuery[1] += OnFetchSpecifiedResultQuery;
            flexCapmeasReadFetch.SpecifiedResultQuery[2] += OnReadSpecifiedResultQuery;

            // All the remaining queries share the acquisition or acquisition-and-step handlers;
            // the overload used depends on each query's delegate array type.
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.AcqQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.AcqAndStepQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.BasicIQIAmpQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.BasicIQQPhaseQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.AcqAndStepAverageNumQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.LteEqFreqQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.LteRippleQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.LtePwrPerRbQuery);            
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.LtePwrMarginPerRbQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.LteDetectedSlotNumQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.LteTddPvtTraceQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.LteTimingOffsetPerAntennaTraceQuery);

            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.EPvtUpperMarginQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.EPvtUpperMarginTimeQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.EPvtLowerMarginQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.EPvtLowerMarginTimeQuery);

            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.EPvtUsefulUpperMarginQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.EPvtUsefulUpperMarginTimeQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.EPvtUsefulLowerMarginQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.EPvtUsefulLowerMarginTimeQuery);

            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.TDPvtTraceQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.TDPvtUpperLimitQuery);

            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.WlanFlatnessTraceQuery);
            SubscribeToMeasReadFetchScpi(flexCapmeasReadFetch.WlanSemTraceQuery);

            // A single & evaluates both availability checks every time, and an error is posted
            // only when auto front-end gain is available but RF auto range is not.
            if(IoUtils.AutoFeGainAvailable()&!IoUtils.AutoRFRangeAvailable())
            {
                // Posts a hardware-error message and does not stop construction.
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.HardwareError, " RF Auto Range not available");
            }
        }

        #region MeasReadFetch
        /// <summary>
        /// Wires the acquisition-and-step handlers to slots 0, 1 and 2 in the measure, fetch, read
        /// order; the array must have at least three elements.
        /// </summary>
        private void SubscribeToMeasReadFetchScpi(MeasReadFetchAcqAndStepDelegate[] measReadFetchEvent)
        {
            measReadFetchEvent[0] += OnMeasureAcqAndStepQuery;
            measReadFetchEvent[1] += OnFetchAcqAndStepQuery;
            measReadFetchEvent[2] += OnReadAcqAndStepQuery;
        }

        /// <summary>
        /// Same pattern for queries keyed only by acquisition number.
        /// </summary>
        private void SubscribeToMeasReadFetchScpi(MeasReadFetchAcqDelegate[] measReadFetchEvent)
        {
            measReadFetchEvent[0] += OnMeasureAcqQuery;
            measReadFetchEvent[1] += OnFetchAcqQuery;
            measReadFetchEvent[2] += OnReadAcqQuery;
        }

        #endregion

        #region initialize

        /// <summary>
        /// Order matters here: base setup and the display title come first, and InitializeMarker
        /// dereferences m_markerDataHandler, so it must run after whichever earlier step assigns
        /// that field.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // The title is built from the measurement Name with the default display-title SCPI.
            _viewAdapter.InitializeDisplayTitle(Name, BriroDor.Application.MeasurementViewAdapter.DisplayTitleScpi.Default);
            // base mode
            CreateStateFactories();
            InitialiseResultDisplay();
            GetObjectReference();
            InitializeDR();
            InitializeEvents();
            InitializeMarker();
            // Runs last, so the phase-noise option is forced after every other setup step in this
            // chain.
            CheckPhaseNoiseOpt();
        }

        /// <summary>
        /// Forces the "Phase Noise Opt" parameter to On by setting both its default and its current
        /// value.
        /// </summary>
        private void CheckPhaseNoiseOpt()
        {
            var phaseOpt = DataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            phaseOpt.DefaultValue = (int)BriroDor.SSA.Preset.PhNoiseOpt.On; //2
            // Copies the new default into Value, so the current setting matches straight away and
            // does not wait for a preset.
            phaseOpt.Value = phaseOpt.DefaultValue;
        }

        private void InitializeMarker()
        {
            m_markerDataHandler.Initialize();

            // "All markers off" is a non-array command, so the SCPI marker suffix is left empty
            // and MarkerAllOff takes no index.
            ImmediateAction mrkAllOffImm = new ImmediateAction();
            mrkAllOffImm.CustomerVisible = true;
            mrkAllOffImm.DisabledErrorMessage = string.Empty;
            mrkAllOffImm.IsArray = false;
            mrkAllOffImm.CallbackDelegate = new FlexCapRFEnvelopeMarkerDataHandler.MarkerImmDel(m_markerDataHandler.MarkerAllOff);
            // With ScpiName "LSEQuencer" this registers ":CALCulate:LSEQuencer:MARKer<>:AOFF".
            ScpiExtender.SetImmediateActionCommand(mrkAllOffImm, string.Format(":CALCulate:{0}:MARKer<>:AOFF", this.ScpiName));

            // "Marker to maximum" is an array command whose callback receives a marker index
            // through the MarkerImmDelIndex delegate.
            ImmediateAction mrkMaxImm = new ImmediateAction();
            mrkMaxImm.CustomerVisible = true;
            mrkMaxImm.DisabledErrorMessage = string.Empty;
            mrkMaxImm.IsArray = true;
            mrkMaxImm.CallbackDelegate = new FlexCapRFEnvelopeMarkerDataHandler.MarkerImmDelIndex(m_markerDataHandler.MarkerMax);
            // 12.ToString() gives "12", so this registers
            // ":CALCulate:LSEQuencer:MARKer<12>:MAXimum".
            ScpiExtender.SetImmediateActionCommand(mrkMaxImm, string.Format(":CALCulate:{0}:MARKer<{1}>:MAXimum", this.ScpiName, 12.ToString()));
        }
        #endregion
    }
}
