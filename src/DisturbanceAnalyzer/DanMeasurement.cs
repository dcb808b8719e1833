/*
 * Runs the disturbance analyzer click measurement on a MAC engine. Construction builds state
 * factories, caches dictionary parameters, registers dependency infos and wires events.
 * ConstructRelationWithMac then creates the engine, SetupMac, ResultsGenerator and setup
 * assistant, and must run before any measurement run. The state machine calls OnSetup,
 * OnAcquisition and OnProcessResults, while engine events deliver new data, completion and
 * overloads that drive auto-ranging of attenuation and preamp. Restart, pause, resume and abort
 * paths share the start, resume, pausing and dirty-marker flags, and results leave through fetch
 * indices, a chunked partial-trace query and serializers.
 */
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    #region Namespaces

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;

    using Keysight.Ccl.Api.UI;
    using Agilent.Common.MemoryManager;
    using BriroDor.Application;
    using BriroDor.Application.ResourceCatalog.files.Common;
    using BriroDor.GPSA;
    using BriroDor.Instrument.Shared;
    using BriroDor.Instrument.Shared.Utils;
    using BriroDor.MAC;
    using BriroDor.Measurements;
    using BriroDor.Measurements.Misc;
    using BriroDor.StateMachine;
    using BriroDor.Types;
    using BriroDor.Utils;
    using BriroDor.Vsa.Interfaces;
    using global::Common.DR;

    using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.SA.Data;

    using Xsa.Measurement.Core;

    using AbortEventArgs = BriroDor.Application.AbortEventArgs;
    using AmplitudeUnits = Physics.AmplitudeUnits;
    using DataDictionary = Keysight.SA.Data.DataDictionary;
    using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

    #endregion

    //----------------------------------------------------------------------------------
    public class DanMeasurement : MeasurementBase, IBWCC
    {
        #region Constants

        /// <summary>
        /// Float capacity that OnAllocateArraySegments reserves for each trace segment before
        /// resizing the segment to zero length.
        /// </summary>
        public static readonly int MAX_TRACE_POINT = 14400001;

        /// <summary>
        /// Number of traces looped over when saving, restoring and resetting max hold. Index 0 is
        /// read as the peak trace and index 1 as the QP trace by the fetch and partial-trace code.
        /// </summary>
        public static readonly int TRACE_NUM = 2;
        public static readonly int MARKER_NUM = 12;
        public static readonly int MAX_ZOOM_NUM = 5;

        public const int ACQ_POINTS_MEM_LIMIT = 4194304;

        /// <summary>
        /// Container keys. SetSerializer registers the disturbance list, trace and measurement
        /// result serializers under the three types that follow this one.
        /// </summary>
        public static DataContainerType AmptdCorrDataContainerType =
            DataContainerType.AmplitudeCorrectionDataSerializer;

        public static DataContainerType TraceDataContainerType = DataContainerType.DisturbanceTraceDataSerializer;

        public static DataContainerType DisturbanceListDataContainerType = DataContainerType.DisturbanceListSerializer;
        public static DataContainerType MeasResultDataContainerType = DataContainerType.DisturbanceMeasResultSerializer;

        #endregion

        #region Variables
        /// <summary>
        /// Raised while SyncRoot is held, after each processed result from OnProcessResults or
        /// OnNewDataReady, right after ResultsUpdated is set to true.
        /// </summary>
        public event EventHandler ResultsChanged;

        #endregion

        #region Fields

        /// <summary>
        /// OnSetup locks this shared data-object root, whereas result processing and the partial
        /// trace query lock SyncRoot.
        /// </summary>
        private object m_stateLock = Keysight.SA.Data.DataObject.SyncRoot;

        /// <summary>
        /// Counts the 2 dB attenuation steps OnMacOverload has taken. After 5 steps (10 dB)
        /// overloads switch the preamp off or add 10 dB instead. It is reset to 0 whenever a result
        /// arrives without overload.
        /// </summary>
        private int m_attenCounter;

        /// <summary>
        /// Set by OnMacOverload when auto-range is on and cleared in OnSetup. While it is set,
        /// result processing skips every downward range adjustment.
        /// </summary>
        private bool m_isMacOverload;
        /// <summary>
        /// Counts clean results before auto-range may lower attenuation. OnSetup resets it to 0, so
        /// every new setup waits again.
        /// </summary>
        private int m_noOverloadCounter;
        /// <summary>
        /// Holds the parameter-assign operations added in ConstructRelationWithMac. OnSetup runs
        /// them on every setup.
        /// </summary>
        private SetupAssistant m_setupAssistant;

        /// <summary>
        /// Auto-range controls. With AutoRange on, overloads raise attenuation or drop the preamp,
        /// and quiet results lower attenuation or add the preamp. AutoRangeAttenProtection raises
        /// the attenuation floor from 0 to 10.
        /// </summary>
        private IBooleanParameter m_meterAutoRange;
        private IBooleanParameter m_meterAutoPreamp;
        private IBooleanParameter m_meterMinAtten;
        private IBooleanParameter m_preampState;
        private IEnumParameter m_preampBand;

        #endregion

        #region Instances

        private SetupMac m_SetupMac;
        /// <summary>
        /// Reads engine results into the traces and clears them. It is created in
        /// CreateSetupMacAndResultGenerator, so it stays null until ConstructRelationWithMac has
        /// run.
        /// </summary>
        private ResultsGenerator m_ResultsGenerator;

        // Instances
        private BriroDor.MAC.DisturbanceAnalyzer m_MacMeas;

        // Services
        private bool m_restartPendingState;
        /// <summary>
        /// Message line service. Most uses check it for null before clearing the line or posting an
        /// advisory.
        /// </summary>
        private IMessageService m_messageService;
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;
        /// <summary>
        /// OnSetup uses it to wait for auto alignments before acquisition starts.
        /// </summary>
        private IAlignmentService ias;

        /// <summary>
        /// Element 0 is the current trace window length plus one, so 1 means empty, as
        /// TracesIsEmpty checks. Element 1 is compared with the total segment count to follow
        /// acquisition progress for the partial trace query.
        /// </summary>
        private IIntParameterArray m_currentSegment;
        /// <summary>
        /// Volatile, so a flag set on the result thread is seen by other threads without a lock.
        /// </summary>
        private volatile bool m_resultsUpdated;

        // ademod UI
        private ADemodParamFactory m_ademodUI;

        protected double m_peakPowerHolder;

        #endregion

        #region Fields

        /// <summary>
        /// Created in the constructor, registered as ICommonMarkerDataHandler in
        /// CreateStateFactories and initialized in ConfigureDataObjects.
        /// </summary>
        private DanMarkerDataHandler m_markerDataHandler;
        /// <summary>
        /// Zoom and peak search factories are created in CreateStateFactories rather than in the
        /// constructor, so they stay null until Initialize has run.
        /// </summary>
        private MarkerZoomStateFactory m_markerZoomStateFactory;
        private PeakSearchStateFactory m_peakSearchStateFactory;
        private MarkerToStateFactory m_markerToStateFactory;
        private MarkerStateFactory m_markerStateFactory;
        private TraceStateFactory m_traceStateFactory;

        /// <summary>
        /// Zoom count and x reference level. Every restart path resets both to 0, and
        /// ReleaseResources resets the zoom count.
        /// </summary>
        private IDoubleParameter m_xRefLevel;
        private IIntParameter m_markerZoomNum;
        private IFrequencyParameter m_preSelectorAdjust;
        /// <summary>
        /// DoResetMaxHoldTime and the fetch callback fetch this again from the dictionary before
        /// each use.
        /// </summary>
        private IAmplitudeParameterArray m_maxPower;
        private IAmplitudeUnitParameter m_yUnit;
        private IImpedanceParameter m_impedance;

        /// <summary>
        /// Peak and QP trace parameters. PrepareResources, ReleaseResources and the fetch callback
        /// fetch them again from the dictionary before use.
        /// </summary>
        private SAListParameterArray<float> m_dataTrace;

        /// <summary>
        /// Three reusable float segments, each created empty. OnAllocateArraySegments reserves
        /// MAX_TRACE_POINT floats for each, and PrepareResources copies saved trace data into the
        /// first TRACE_NUM of them.
        /// </summary>
        private ArraySegmentEx<float>[] m_dataTraceArraySegment =
            new ArraySegmentEx<float>[3].Initialize(() => new ArraySegmentEx<float>());

        /// <summary>
        /// Maximum reference level and mechanical attenuation. The first sets the auto-range
        /// thresholds and the second is the value that gets stepped.
        /// </summary>
        private IAmplitudeParameter m_maxRefLevel;
        private IRelativeAmplitudeParameter m_atten;
        /// <summary>
        /// Measurement frequency. It is compared with 10000000 for coupling choices and with 3.6e9
        /// for the preamp band.
        /// </summary>
        private IFrequencyParameter m_frequency;
        private IFrequencyParameter m_centerFrequencyUI;

        #region Diag Acq Params

        /// <summary>
        /// Diagnostic acquisition group. The constructor connects it to SCPI, and it is passed to
        /// the setup assistant so its values are assigned on each setup.
        /// </summary>
        protected ParamGroupDiagAcq m_DiagParamGroup;

        /// <summary>
        /// Input-path parameters. Several of their names also appear in the dirty-marker key list
        /// in InitializeDR, so changing them marks results as old.
        /// </summary>
        protected IEnumParameter m_refOscSrc;
        protected IFrequencyParameter m_refFreq;
        protected IEnumParameter m_rfSignalInput;
        protected IEnumParameter m_inputCoupling;
        protected IRelativeAmplitudeParameter m_extGainPreamp;
        protected IRelativeAmplitudeParameter m_extGainMS;
        protected IRelativeAmplitudeParameter m_extGainBTS;
        protected IEnumParameter m_extGainValueSelection;
        protected IEnumParameter m_rfInputPort;
        protected IBooleanParameter m_rfPresel;
        protected INumericParameter m_iExtGainParameter;
        protected INumericParameter m_qExtGainParameter;

        #endregion

        #endregion

        #region Fields

        /// <summary>
        /// Start sets this true. If OnProcessResults finds it false, it sets it back to true and
        /// restarts once.
        /// </summary>
        private bool m_emiDetInitialSettlingMode;
        /// <summary>
        /// Cleared at the end of every result pass. While it is true, OnNewDataReady does not force
        /// a frequency-mismatch restart.
        /// </summary>
        private bool m_isProcessingRPG;
        private bool m_isRPGInitiated;
        /// <summary>
        /// When false, the next OnNewDataReady outside an RPG change restarts through the base
        /// class and sets this back to true.
        /// </summary>
        private bool m_isPhysicsCFMatchUI = true;
        private double m_physicsCF;
        private bool m_DisturbanceAnalyzerMode;
        /// <summary>
        /// Platform capability table read from the dictionary. It is handed to the engine and
        /// queried for DC coupling support.
        /// </summary>
        private Hashtable m_platformDatabase;
        /// <summary>
        /// Measurement-specific continuous flag. Start and HandleContinuousModeChange only ever
        /// write false to it, because requests for continuous mode are refused.
        /// </summary>
        private IBooleanParameter m_DisturbanceAnalyzerCont;
        /// <summary>
        /// Generic continuous mode parameter. SCPIAbortAndRestart and DoContinuousMode set it true,
        /// and so does Start when IsStop is set.
        /// </summary>
        private IBooleanParameter m_cont;

        /// <summary>
        /// Handles trigger UI events. PrepareResources forwards to it.
        /// </summary>
        private TriggerParamEvents _triggerParamEvents;
        /// <summary>
        /// Lets Dispose run its work only once.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Start checks it and pauses straight after starting when it is set. OnSetup resets it to
        /// false.
        /// </summary>
        public bool IsStop = false;
        /// <summary>
        /// Pause state pair. DoPause sets both true, and DoAbort clears start only. The restart
        /// paths set start true and resume false, and Start clears both.
        /// </summary>
        private IBooleanParameter m_isResume;
        private IBooleanParameter m_isStart;

        #endregion

        #region Disturbance List

        /// <summary>
        /// Disturbance list SCPI factory and the handler that clears the list, resets its selection
        /// and refreshes its formatting after a recall.
        /// </summary>
        DistListStateFactory m_distListFactory;
        DistListDataHandler m_distListDataHandler;

        #endregion

        #region Click Analysis

        /// <summary>
        /// Click analysis counters and results. ConfigureDataObjects creates it, and every restart
        /// path resets it.
        /// </summary>
        DanClickAnalysis m_clickAnalysis;
        DanAnalysisMetaData m_analysisMetadata;

        #endregion

        #region Dependency Resolver Deps

        /// <summary>
        /// Kept in a field so Stop can set its key state to false.
        /// </summary>
        IsStartDepInfo m_isStartDepInfor;

        #endregion

        #region Disturbance list size

        /// <summary>
        /// Number of entries in the disturbance list. A positive value makes ConfirmToProceed ask
        /// before a restart discards the list.
        /// </summary>
        IIntParameter m_numOfDist;

        #endregion

        public bool IsInternalChange = true; //Start alway in Internal mode, Used for State Recal

        /// <summary>
        /// RecallingState sets it so PrepareResources keeps the recalled traces instead of
        /// restoring saved ones. ReleaseResources, SCPIAbortAndRestart and DoRestart clear it.
        /// </summary>
        private bool m_recallFromState;
        /// <summary>
        /// Read from the platform database. When false, the AC/DC coupling logic in Start and the
        /// check in UseValidInputCoupling have no effect.
        /// </summary>
        private bool m_dcCouplingAllowed;


        #region HPF/LISN SCPI control for HPF/LISN State

        /// <summary>
        /// LISN and high-pass filter parameters. InitializeDR gives their keys pure-superior
        /// dependency infos.
        /// </summary>
        private IEnumParameter m_lisnType;
        private IEnumParameter m_userPortLine;
        private IEnumParameter m_lisnPEarth;
        private IBooleanParameter prescan_HighPassFilterMode;

        #endregion

        #region  Partial Trace Scpi Support

        /// <summary>
        /// Response format object for the partial trace query. Its data format and byte order
        /// follow the FormatData and ByteOrder parameters.
        /// </summary>
        private ListParameter _partialTraceResponseP;
        private IEnumParameter<DataFormatType> _formatType;
        private IEnumParameter<ByteOrderType> _byteOrder;

        /// <summary>
        /// Maximum points per partial chunk, and the planned total length of the run.
        /// </summary>
        private IIntParameter _partialTracePoint;
        private IIntParameter _totalSegment;

        /// <summary>
        /// Number of points already sent by partial trace queries. Each query advances it, and the
        /// RESet command and OnSetup set it back to 0.
        /// </summary>
        private int _partialDataReturned;

        #endregion

        /// <summary>
        /// UiAbortAndRestart clears it before restarting.
        /// </summary>
        private IBooleanParameter _showAnalysisGraph;

        #region Constructor

        /// <summary>
        /// Order matters here. The marker handler and the marker, marker-to and trace factories
        /// must exist before Initialize, because Initialize adds those factories to the factory
        /// manager and initializes the marker handler. Serializers are registered after Initialize,
        /// and the engine is attached later by ConstructRelationWithMac.
        /// </summary>
        public DanMeasurement(string name, IApplication parent, IMeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            // Resource manager used to look up localized messages, such as the text for the
            // continuous-mode error.
            m_resources = factory.GetResourceManager("EMIReceiver");

            ias = InstrumentServiceProvider.GetService<IAlignmentService>();

            ScpiName = name;

            DisplayName = "Disturbance|Analyzer|(Click)";

            HelpContext = 47000;

            m_analysisMetadata = new DanAnalysisMetaData();

            m_markerDataHandler = new DanMarkerDataHandler(this, DataDictionary);
            m_markerToStateFactory = new MarkerToStateFactory(this, DataDictionary, ScpiName);
            m_markerStateFactory = new MarkerStateFactory(this, ScpiName, m_markerDataHandler, DataDictionary);

            m_traceStateFactory = new TraceStateFactory(this, DataDictionary, ScpiName);

            Initialize();
            SetSerializer();

            // Diag Acq ParamGroup
            m_DiagParamGroup = new ParamGroupDiagAcq(ScpiName);
            m_DiagParamGroup.ConnectScpi(ScpiExtender);
            // A diagnostic acquisition change points the engine at another data source and
            // restarts; see DiagParamGroup_UpdateDiagAcqData.
            EventsManager.Add(m_DiagParamGroup, DiagParamGroup_UpdateDiagAcqData, "UpdateDiagAcqData");
        }

        /// <summary>
        /// Returns the segment array itself, so callers share the buffers that PrepareResources
        /// fills.
        /// </summary>
        public ArraySegmentEx<float>[] ArraySegmentExFloat
        {
            get { return m_dataTraceArraySegment; }
        }

        /// <summary>
        /// Asks the base class for the array manager on every call; nothing is cached here.
        /// </summary>
        public ArrayManager<double> ArrayManagerDouble
        {
            get { return GetArrayManagerMeas<double>(); }
        }

        public ArrayManager<float> ArrayManagerFloat
        {
            get { return GetArrayManagerMeas<float>(); }
        }

        public MarkerZoomStateFactory MarkZoomStateFactory
        {
            get { return m_markerZoomStateFactory; }
        }

        public PeakSearchStateFactory PeakSearchStateFactory
        {
            get { return m_peakSearchStateFactory; }
        }

        public MarkerToStateFactory MarkerToStateFactory
        {
            get { return m_markerToStateFactory; }
        }

        public MarkerStateFactory MarkerStateFactory
        {
            get { return m_markerStateFactory; }
        }

        public DistListStateFactory DistListStateFactory
        {
            get { return m_distListFactory; }
        }

        /// <summary>
        /// Set true after each processed result. The public setter lets it be cleared from outside
        /// once the new data has been read.
        /// </summary>
        public bool ResultsUpdated
        {
            get { return m_resultsUpdated; }
            set { m_resultsUpdated = value; }
        }

        /// <summary>
        /// Returns the base display lock. Result processing, the partial trace query and all three
        /// serializers use it.
        /// </summary>
        public object SyncRoot
        {
            get { return DisplaySyncRoot; }
        }

        public DanMarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        public ResultsGenerator ResultsGen
        {
            get { return m_ResultsGenerator; }
        }

        public bool EMIDetInitialSettlingMode
        {
            get { return m_emiDetInitialSettlingMode; }
            set { m_emiDetInitialSettlingMode = value; }
        }

        public bool IsProcessingRPG
        {
            get { return m_isProcessingRPG; }
            set { m_isProcessingRPG = value; }
        }

        public bool IsRPGInitiated
        {
            get { return m_isRPGInitiated; }
            set { m_isRPGInitiated = value; }
        }

        /// <summary>
        /// Setting this false makes the next new-data event restart the measurement.
        /// </summary>
        public bool IsPhysicsCFMatchUI
        {
            get { return m_isPhysicsCFMatchUI; }
            set { m_isPhysicsCFMatchUI = value; }
        }

        public double PhysicsCF
        {
            get { return m_physicsCF; }
            set { m_physicsCF = value; }
        }

        public bool DisturbanceAnalyzerMode
        {
            get { return m_DisturbanceAnalyzerMode; }
            set { m_DisturbanceAnalyzerMode = value; }
        }

        public int AttenCounter
        {
            get { return m_attenCounter; }
            set { m_attenCounter = value; }
        }

        public bool IsMacOverload
        {
            get { return m_isMacOverload; }
            set { m_isMacOverload = value; }
        }

        public DistListDataHandler DistListDataHandler
        {
            get { return m_distListDataHandler; }
        }

        public DanAnalysisMetaData AnalysisMetadata
        {
            get { return m_analysisMetadata; }
            set { m_analysisMetadata = value; }
        }

        public DanClickAnalysis DanClickAnalysis
        {
            get { return m_clickAnalysis; }
        }

        public bool RecallFromState
        {
            get { return m_recallFromState; }
            set { m_recallFromState = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads CurrentSegment fresh from the dictionary. Element 0 equal to 1 means no points,
        /// because the fetch code returns element 0 minus 1 points: 1 gives 0 points and 501 gives
        /// 500.
        /// </summary>
        public bool TracesIsEmpty()
        {
            IIntParameterArray currentSegment =
                DataDictionary.SafeGet<IIntParameterArray>(NameStrings.CurrentSegment);
            if (currentSegment[0].Value != 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Marks the results dirty, so results left from before the preset count as old.
        /// </summary>
        public void PostPreset()
        {
            _dirtyMarker.Value = true;
        }

        //---------------------------------------------------------------------------------
        public void ConstructRelationWithMac(string appName)
        {
            // Call once after construction and before Start, OnSetup or PrepareResources. All of
            // those use the engine, SetupMac, ResultsGenerator or setup assistant created here.
            MacFactory factory = MacMetaFactory.Create();

            m_MacMeas = (BriroDor.MAC.DisturbanceAnalyzer) factory.CreateMeasurement("BriroDor.MAC.DisturbanceAnalyzer", appName,
                "MeasScience");
            // Engine arrays are reported to this measurement's array manager observer, the same
            // one the results generator uses.
            m_MacMeas.AddParentArrayManagerObserver(ArrayManagerObserver);
            m_MacMeas.PlatformDatabase = m_platformDatabase;

            // Both overload events below share one handler, so ADC and RF preselector overloads
            // drive the same auto-range steps.
            EventsManager.Add(m_MacMeas, EventHandlerFactory.Create(OnNewDataReady, true), "NewDataReady");
            EventsManager.Add(m_MacMeas, OnMacCompleted, "Completed");
            EventsManager.Add(m_MacMeas, EventHandlerFactory.Create(OnMacOverload, true),
                "ADCOverload");
            EventsManager.Add(m_MacMeas, EventHandlerFactory.Create(OnMacOverload, true),
                "RFPreselOverload");

            // PhysicsServerLocation
            IPhysicsRequestFactories factoryServices =
                InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            // The engine reaches the physics server at the host name reported by the request
            // factory service.
            m_MacMeas.PhysicsServerLocation = factoryServices.HostName;

            // Must create Physics filter before MAC initialization
            m_MacMeas.Initialize(null);

            // Needs the initialized engine. The setup assistant below also wraps the engine and
            // its amplitude correction handlers.
            CreateSetupMacAndResultGenerator();

            // Setup assistant
            m_setupAssistant = new SetupAssistant(this, m_MacMeas);
            // OnSetup executes these registered operations through Run, before SetupMac configures
            // the engine.
            m_setupAssistant.AddOperation(new SystemParameterAssignOperation());
            m_setupAssistant.AddOperation(new DiagAcqParameterAssignOperation(m_DiagParamGroup));
            m_setupAssistant.AddOperation(new DanAssignOperation());
            m_setupAssistant.AddOperation(new AmpcorAssignOperation(
                m_setupAssistant, m_MacMeas.AmpcorHandler, NameStrings.Span));

            m_setupAssistant.AddOperation(new AmpcorGroupAssignOperation(
                m_setupAssistant, m_MacMeas.AmpcorGroupHandler, "Span", EventsManager));

            m_setupAssistant.AddOperation(new PathControlParameterAssignOperation());
            m_setupAssistant.AddOperation(new NfeParameterAssignOperation());
        }

        #region Fast Restart
        /// <summary>
        /// Restart used when an attenuation parameter changes, as wired in InitializeEvents. Unlike
        /// SCPIAbortAndRestart, it marks results dirty and does not call ClearTraces, touch the
        /// pause flag or set continuous mode. It still resets zoom, x reference, markers, click
        /// analysis and the disturbance list.
        /// </summary>
        public void DanAbortAndRestart()
        {
            _dirtyMarker.Value = true;
            AutoAlignAllowed = false;
            AbortAndRestart(true);
            m_markerZoomNum.Value = 0;
            m_xRefLevel.Value = 0;
            MarkerDataHandler.MarkerAllOff();

            // Start/resume pair put into the running state: started and not waiting to resume.
            m_isStart.Value = true;
            m_isResume.Value = false;

            DanClickAnalysis.ResetParameters();
            DanClickAnalysis.DefaultParameters();

            m_distListDataHandler.ClearAllDists();
        }

        /// <summary>
        /// Front-panel restart. The &amp;&amp; short-circuits, so the discard-list dialog only
        /// appears once the coupling check passes. A coupling warning or Cancel leaves the
        /// measurement untouched. Auto-range code also uses this path, so a filled disturbance list
        /// can block an automatic attenuation restart.
        /// </summary>
        public void UiAbortAndRestart()
        {
            // Check Input Coupling setting and DC coupling allowance, and pop dialog warming user for correct setting
            if (UseValidInputCoupling() && ConfirmToProceed())
            {
                _showAnalysisGraph.Value = false;
                SCPIAbortAndRestart();
            }
        }

        /// <summary>
        /// Restart without dialogs. Traces are cleared before the engine restarts, and the pause
        /// flag is dropped. Continuous mode and start are set true with resume false, then markers,
        /// zoom, click analysis and the disturbance list are reset.
        /// </summary>
        public void SCPIAbortAndRestart()
        {
            // A restart means recalled traces no longer apply.
            m_recallFromState = false;
            //Upon UI change parameter, don't have to UpdateResults.
            _dirtyMarker.Value = false;
            // Auto alignment stays off during restart. Start, Stop, DoStop, DoAbort and DoPause
            // turn it back on.
            AutoAlignAllowed = false;
            m_ResultsGenerator.ClearTraces();
            AbortAndRestart(true);
            // Pausing is cleared so the restarted run actually acquires.
            if (_isPausing.Value)
            {
                _isPausing.Value = false;
            }

            m_markerZoomNum.Value = 0;
            m_xRefLevel.Value = 0;
            MarkerDataHandler.MarkerAllOff();

            m_cont.Value = m_isStart.Value = true;
            m_isResume.Value = false;

            DanClickAnalysis.ResetParameters();
            DanClickAnalysis.DefaultParameters();
            m_distListDataHandler.ClearAllDists();

            // Sleep to prevent an odd "Snap/Flip" of the trace
            Thread.Sleep(20);
        }

        public void ClearTraces()
        {
            m_ResultsGenerator.ClearTraces();
        }

        public void ClearTrace(int traceNum)
        {
            m_ResultsGenerator.ClearTrace(traceNum);
        }

        //This method will automatically inject in UiAbortAndRestart
        public bool UseValidInputCoupling()
        {
            //if only < 10MHz in ClickMeasurement, Force the DC coupling;
            if (m_frequency.Value < 10000000
                && m_inputCoupling.Value.Equals(InputCoupling.AC)
                && m_dcCouplingAllowed)
            {
                // Reached only when the frequency is below 10000000, the input is AC coupled and
                // the platform allows DC coupling. For example, 5 MHz on AC shows this warning and
                // returns false, which cancels the restart. At 15 MHz, with DC coupling, or on a
                // platform without DC coupling, it returns true.
                string warningMessage = "The Receiver input must be DC coupled for Click measurements below 10 MHz." +
                                        " The DC coupling control is located under the Input/Output hardkey";
                MessageBox.Show(warningMessage,
                    "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        public bool ConfirmToProceed()
        {
            // Asks only when the list holds entries; an empty list returns true with no dialog.
            // Cancel, including closing the dialog with Esc, returns false, and the caller then
            // leaves the list and the measurement as they are.
            if (m_numOfDist.Value > 0)
            {
                string warningMessage =
                    "Disturbance list will be deleted. Are you sure you want to continue?" +
                    "\n\nPlease press Enter or OK to continue. Press ESC or Cancel to close this dialog";
                DialogResult diaResult = MessageBox.Show(warningMessage,
                    "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                if (diaResult == DialogResult.Cancel)
                {
                    return false;
                }
            }

            return true;
        }

        public bool QueryContinuousModeChange()
        {
            // Reports the measurement-specific continuous flag, not the generic one.
            return m_DisturbanceAnalyzerCont.Value;
        }

        public void DoContinuousMode()
        {
            m_cont.Value = true;
        }

        public void HandleContinuousModeChange(bool state, bool isSCPIAction)
        {
            // Continuous mode is refused: state true posts settings-conflict error 221 and
            // returns. For state false, a differing flag is simply written. If the flag is already
            // false, a paused measurement restarts through the UI or SCPI path according to
            // isSCPIAction, and a running one only gets an advisory.
            if (m_messageService != null)
            {
                m_messageService.ClearMsgLine();
            }

            if (state)
            {
                m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict_221,
                    m_resources.GetMessage("EMIReceiver.ContModeNotSupported"));
                return;
            }

            if (m_DisturbanceAnalyzerCont.Value != state)
            {
                m_DisturbanceAnalyzerCont.Value = state;
            }
            else
            {
                if (!state)
                {
                    if (_isPausing.Value)
                    {
                        if (!isSCPIAction)
                        {
                            // The UI path may show coupling or list dialogs; the SCPI path never
                            // does.
                            UiAbortAndRestart();
                        }
                        else
                        {
                            SCPIAbortAndRestart();
                        }
                    }
                    else
                    {
                        if (m_messageService != null)
                        {
                            m_messageService.PostAdvisoryMsg(
                                "Already in Single, press Restart to initiate a new sweep or sequence");
                        }
                    }
                }
            }
        }

        public void DoResetMaxHoldTime()
        {
            // Writes -1000 into each of the first TRACE_NUM entries. The array is fetched anew on
            // every call, and if the entry is missing nothing is reset.
            m_maxPower = DataDictionary[Names.MaxDetectorPower] as IAmplitudeParameterArray;
            if (m_maxPower != null)
            {
                for (int i = 0; i < TRACE_NUM; i++)
                {
                    m_maxPower[i].Value = -1000;
                }
            }
        }

        public void SavePowerOnPersistents()
        {
            // Saves the parent application's dictionary, not only this measurement's, to the
            // power-on persistent file in the EMI state directory. Without a state manager service
            // nothing is written.
            String filePath = Path.Combine(SaveRecallHelper.GetStateDefaultDirectory("EMI"),
                SaveRecallHelper.PonPersistentFile);
            IStateManager stateManager = InstrumentServiceProvider.GetService<IStateManager>();
            if (stateManager != null)
            {
                stateManager.SavePowerOnPersistents(ParentApplication.DataDictionary, filePath);
            }
        }

        #endregion

        public void DoPreset()
        {
            // Zeroes the click analysis totals and counters only. Traces, markers and the
            // disturbance list are untouched.
            this.DanClickAnalysis.TotalDataLength = 0;
            this.DanClickAnalysis.ClickCounted = 0;
            this.DanClickAnalysis.ContDistTotalTime = 0;
            this.DanClickAnalysis.AnalysisLqClickCounted = 0;
            this.DanClickAnalysis.ContDistCounted = 0;
        }
        #endregion


        //----------------------------------------------------------------------------------
        #region "Private Methods as Serializer" 

        private void SetSerializer()
        {
            // All three serializers share SyncRoot and the measurement dictionary and are keyed by
            // the container types declared at the top. The trace serializer also receives the
            // double array manager.
            DanDisturbanceListSerializer ser = new DanDisturbanceListSerializer(SyncRoot,
                (DataDictionary) DataDictionary, ParentApplication.ApplicationInfo.ScpiName,
                "DANalyzer", this);
            DataSerializers.Add(DisturbanceListDataContainerType, ser);

            DanTraceSerializer ser1 = new DanTraceSerializer(SyncRoot, this,
                (DataDictionary) DataDictionary, ParentApplication.ApplicationInfo.ScpiName,
                "DANalyzer", GetArrayManagerMeas<double>());
            DataSerializers.Add(TraceDataContainerType, ser1);
            DanMeasResultSerializer ser2 = new DanMeasResultSerializer(SyncRoot,
                (DataDictionary) DataDictionary, ParentApplication.ApplicationInfo.ScpiName,
                "DANalyzer", this);
            DataSerializers.Add(MeasResultDataContainerType, ser2);
        }

        #endregion //  "Private Methods as Serializer"


        //----------------------------------------------------------------------------------
        #region "Private Methods as Constructor"

        private void CreateSetupMacAndResultGenerator()
        {
            // Both objects need the engine, so this runs inside ConstructRelationWithMac after the
            // engine is initialized. The generator's arrays go to the same observer as the
            // engine's.
            m_SetupMac = new SetupMac(this, m_MacMeas, _dataDictionary, true);
            m_ResultsGenerator = new ResultsGenerator(this, m_MacMeas, _dataDictionary, EventsManager);
            m_ResultsGenerator.AddParentArrayManagerObserver(ArrayManagerObserver);
        }

        private void CreateStateFactories()
        {
            // Every factory goes into one manager bound to the SCPI extender. The trace, marker
            // and marker-to factories come from the constructor, while the zoom, peak search and
            // disturbance list factories and the list handler are created here.
            StateFactoryManager stateFactManager = new StateFactoryManager(DataDictionary, ScpiExtender);

            stateFactManager.Add(new DisplayStateFactory(DataDictionary, ScpiName), true);

            // Important: This should occur be prior to UIDevice.InitializeDeviceParamEvent being called
            stateFactManager.Add(new AmplitudeStateFactory(DataDictionary, ScpiName), true);

            // MachAtten
            stateFactManager.Add(new AttenParamFactory(DataDictionary), true);

            // Get data
            stateFactManager.Add(new DataStateFactory(ScpiName), true);

            // Create RBW ScpiFactory
            stateFactManager.Add(new EmiCommonBWStateFactory(DataDictionary, "RBW"), true);

            m_markerZoomStateFactory = new MarkerZoomStateFactory(this, DataDictionary, ScpiName);
            m_peakSearchStateFactory = new PeakSearchStateFactory(this, ScpiName);

            stateFactManager.Add(m_traceStateFactory, true);
            stateFactManager.Add(m_markerStateFactory, true);
            stateFactManager.Add(m_markerToStateFactory, true);

            stateFactManager.Add(new TriggerParamFactory(DataDictionary, ScpiName, false), true);

            // Create a handler for Trigger UI events
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);

            // ademod UI
            m_ademodUI = new ADemodParamFactory();
            stateFactManager.Add(m_ademodUI, true);

            // The measurement declares External1, Line and RF burst trigger sources unsupported.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.External1, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Line, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.RfBurst, false);

            stateFactManager.Add(m_peakSearchStateFactory, true);
            stateFactManager.Add(m_markerZoomStateFactory, true);

            stateFactManager.Add(new PreselectorParamStateFactory(DataDictionary), true);

            stateFactManager.Add(new ViewDisplayStateFactory(ScpiName), true);
            stateFactManager.Add(new MeasResultStateFactory(ScpiName), true);
            stateFactManager.Add(new EmiSharedFreqStateFactory(DataDictionary, _parentApp, null), true);
            stateFactManager.Add(new ImportExportDataStateFactory(), true);
            stateFactManager.Add(new SweepControlStateFactory(DataDictionary, this), true);
            stateFactManager.Add(new PhaseNoiseOptionStateFactory(DataDictionary), true);

            //DisturbanceList
            //List
            m_distListFactory = new DistListStateFactory(this, ScpiName);
            stateFactManager.Add(m_distListFactory, true);
            // The restart paths reuse this handler to clear the list, and RecalledState reuses it
            // to refresh formatting.
            m_distListDataHandler = new DistListDataHandler(this, DataDictionary, EventsManager);

            //MeasSetup
            stateFactManager.Add(new MeasSetupStateFactory(DataDictionary, ScpiName, _parentApp), true);

            //IBWCC
            InterfaceDictionary.Add(typeof (ICommonMarkerDataHandler), m_markerDataHandler);
        }

        private void InitializeDR()
        {
            // Registers every dependency info before DependencyResolver.Init, with tracing turned
            // off first. Registration order matters for AddPureSuperiorDepInfo, which only covers
            // keys that have no dependency info yet.
            IIntParameterArray refTo = DataDictionary["ReferenceTo"] as IIntParameterArray;

            DependencyResolver.TracingOff();
            DependencyResolver.Add(new MaxDurationDepInfo(DataDictionary));
            DependencyResolver.Add(new TotalSegmentDepInfo(this, DataDictionary));
            DependencyResolver.Add(new DurationDepInfo(DataDictionary));
            DependencyResolver.Add(new PresetEventDepInfo(this, EventsManager));
            DependencyResolver.Add(new AcqPointsDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefLevelDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleDivDepInfo(DataDictionary));
            DependencyResolver.Add(new XAutoScalingDepInfo(DataDictionary));
            DependencyResolver.Add(new RefLevelDepInfo(DataDictionary));
            DependencyResolver.Add(new RefLevelOffsetDepInfo(DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset"),
                                                             DataDictionary, "ReferenceLevel", true));
            DependencyResolver.Add(new RefLevelOffsetStateDepInfo(DataDictionary));
            DependencyResolver.Add(new DANCurrentCFMinMaxDepInfo(DataDictionary));
            DependencyResolver.Add(new RFInputPortDepInfo(DataDictionary));

            AmplitudeCorrectionUtilities.AddDepInfos(this, _dependencyResolver);
            AmplitudeCorrectionUtilities.AddAmpCorGroupDepInfos(this, _dependencyResolver);
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));

            DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));
            DependencyResolver.Add(new MaxRefLevelDepInfo(DataDictionary));
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, false, true, true);

            
            // Noise correction is optional. Its dependency info and dirty key are added only when
            // the dictionary holds an on/off parameter under that name.
            IOnOffParameter noiseCor = DataDictionary["NoiseCorrections"] as IOnOffParameter;
            if(noiseCor != null)
            {
                _dependencyResolver.Add(new NoiseCorrectionDepInfo(DataDictionary));
            }
            DependencyResolver.Add(new EmcStandardDepInfo(DataDictionary));
            DependencyResolver.Add(new EmcStandardPresetToDepInfo(DataDictionary));

            DependencyResolver.Add(new RbwFilterBWDepInfo(DataDictionary));
            DependencyResolver.Add(new RbwDepInfo(DataDictionary));
            DependencyResolver.Add(new RbwModeDepInfo(DataDictionary));

            // deps Marker dependinfos 
            DependencyResolver.Add(
                new MarkerDepInfos.RelativeToArrayDepInfo(refTo)
                );
            DependencyResolver.Add(
                new MarkerCommonTraceArrayDepInfo(DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum"),
                                                  DataDictionary.SafeGet<IIntParameterArray>(NameStrings.MarkerIntTraceArray))
                );
            DependencyResolver.Add(
                new TraceArrayDepInfo(DataDictionary.SafeGet<IIntParameterArray>(NameStrings.MarkerIntTraceArray),
                                      DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum"))
                );
            
            // Analog OUT
            _dependencyResolver.Add(new AnalogOutDemodTypeDepInfo(DataDictionary, "DemodType"));
            // Analog output dependencies are deferred through OutputDepFactory rather than added
            // directly, with Auto as the starting mode.
            OutputDepFactory.AddDeferredDeps(this, _dependencyResolver,
                new AnalogOutDepInfo(this, AnalogOutMode.Auto,
                    new DisturbanceAnalyzerAnalogOutDepInfo(_dataDictionary),
                    DisturbanceAnalyzerAnalogOutDepInfo.AdditionalSuperiors),
                new AnalogOutConflictDepInfo(this,
                    new DisturbanceAnalyzerAnalogOutConflictDepInfo(_dataDictionary),
                    DisturbanceAnalyzerAnalogOutConflictDepInfo.AdditionalSuperiors));

            _dependencyResolver.Add(new MarkerRefArrayDepInfo(this, DataDictionary));

            // List sorting
            _dependencyResolver.Add(new SortSignalsByDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SortByDetectorAmptdDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SortOrderDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AutoSortDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SortByDepInfo(_dataDictionary));

            // List Limit Line
            _dependencyResolver.Add(new CisprLimitDepInfo(_dataDictionary));
            _dependencyResolver.Add(new FrequencyRangeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TerminalTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new UserLimitDepInfo(_dataDictionary));
            _dependencyResolver.Add(new LimitDepInfo(_dataDictionary));
            _dependencyResolver.Add(new LimitStateDepInfo(_dataDictionary));

            // List Atten
            _dependencyResolver.Add(new AttenuationDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AttenAutoDepInfo(_dataDictionary));


            // Setup DependencyInfotoRun 
            m_isStartDepInfor = new IsStartDepInfo(_dataDictionary);
            // Kept in a field so Stop can clear its key state.
            _dependencyResolver.Add(m_isStartDepInfor);

            DependencyResolver.Add(new FrequencyDepInfo(DataDictionary));
            DependencyResolver.Add(new HoursDepInfo(DataDictionary));
            DependencyResolver.Add(new MinutesDepInfo(DataDictionary));
            DependencyResolver.Add(new SecondsDepInfo(DataDictionary));

            // Click Rate
            DependencyResolver.Add(new ClickRateTypeDepInfo(DataDictionary, this));
            DependencyResolver.Add(new ClickRateStateDepInfo(DataDictionary));



            // Dirty makes results be considered old
            List<string> keyListOfDirtyBecause = new List<string>();
            // A change to any key in this list marks the results as old. Entries are parameter
            // names or dependency info type names, such as MaxDurationDepInfo, so a change
            // resolved by that info counts as well.
            keyListOfDirtyBecause.Add(NameStrings.FrequencyRange);
            keyListOfDirtyBecause.Add(NameStrings.TerminalType);
            keyListOfDirtyBecause.Add(NameStrings.Limit);
            keyListOfDirtyBecause.Add(NameStrings.Attenuation);
            keyListOfDirtyBecause.Add(NameStrings.ClickRateLq);
            keyListOfDirtyBecause.Add(NameStrings.ClickRateLqState);
            keyListOfDirtyBecause.Add(typeof (MaxDurationDepInfo).Name);
            keyListOfDirtyBecause.Add(NameStrings.Correction);
            keyListOfDirtyBecause.Add(NameStrings.ClickLimit);
            keyListOfDirtyBecause.Add(NameStrings.Factorf);
            keyListOfDirtyBecause.Add("Input Coupling"); // Input Coupling
            keyListOfDirtyBecause.Add("RF Input Port"); // RF Input Port   
            keyListOfDirtyBecause.Add("EMIPreselectorState"); // Preselector state  

            keyListOfDirtyBecause.Add(typeof (CorrectionRestartDepInfo).Name);
            keyListOfDirtyBecause.Add("AmpcorApplyCorrections");
            keyListOfDirtyBecause.Add(typeof (RefOscDepInfo).Name);
            keyListOfDirtyBecause.Add(typeof (ExtFreqRefDepInfo).Name);
            keyListOfDirtyBecause.Add(typeof (ExtGainPreampDepInfo).Name);
            keyListOfDirtyBecause.Add(typeof (TriggerRestartDepInfo).Name);
            keyListOfDirtyBecause.Add(typeof (EmcStandardDepInfo).Name);

            keyListOfDirtyBecause.Add("ExtGainMsDb");
            keyListOfDirtyBecause.Add("ExtGainBtsDb");
            keyListOfDirtyBecause.Add("Input Aref");
            keyListOfDirtyBecause.Add("BBIQ ExtIGain");
            keyListOfDirtyBecause.Add("BBIQ ExtQGain");
            if(noiseCor != null)
            {               
                keyListOfDirtyBecause.Add(typeof (NoiseCorrectionDepInfo).Name);
            }
            //Add pureSuperior
            AddPureSuperiorDepInfo(keyListOfDirtyBecause);

            // deps of MaxDepInfo, Fstop/Fstart, Offset, and more
            DependencyResolver.Add(new DirtyMarkerDepInfo(this, keyListOfDirtyBecause.ToArray()));

            //LISN HPF
            List<string> keyListtest = new List<string>() {"LISNType", "LISNPEarth", "UserPortLine", "HighPassFilterMode"};
            // These LISN and filter keys get pure superiors only when present and not yet covered.
            // AddLISNDepInfos then adds the LISN dependency infos.
            AddPureSuperiorDepInfo(keyListtest);
            EmiUtilities.AddLISNDepInfos(this, DependencyResolver);

            DependencyResolver.Add(new SetupOnlyDepInfo(this, DataDictionary));

            DependencyResolver.Add(
                new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>(NameStrings.View),
                                          "ScpiViewSwitchDepInfo"));

            DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.ShowAnalysisGraph, false));

            // Display names for the two views, used by the view switch dependency info.
            Dictionary<Enum, string > textValues= new Dictionary<Enum, string>();
            textValues.Add(View.Normal, "Normal");
            textValues.Add(View.Mresults, "Meas Results");
            DependencyResolver.Add(new DanWpfViewSwitchDepInfo(this)
                                   {
                                       Measinfo = MeasurementInfo,
                                       ViewSwitchDataKey = NameStrings.View,
                                       ViewNameTable = textValues
                                   });

            // This will allow dependency evaluations after the instrument appears to be complete.
            DependencyResolver.Init();
        }

        /// <summary>
        /// Adds a plain superior only for names that are in the dictionary and have no registered
        /// info. Absent names and already-handled names are skipped, so passing the same name twice
        /// adds at most one entry.
        /// </summary>
        private void AddPureSuperiorDepInfo(List<string> list)
        {
            foreach (string name in list)
            {
                if (DataDictionary.Contains(name) && (DependencyResolver.GetDependencyInfo(name, false) == null))
                {
                    base.DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, name, false));
                }
            }
        }

        private void InitializeEvents()
        {
            // Attenuation
            EventHandler eventHandler = new EventHandler(DoAbortAndRestart);
            // An attenuation change that needs a restart goes through DanAbortAndRestart, which
            // marks results dirty.
            AttenParamFactory.RestartAttenParameterValueChanged += eventHandler;
            AttenParamFactory.InitializeEvents(this);
            EventsManager.Add(ParentApplication, RecalledState, ApplicationEvents.StateRecalled);

            // These subscriptions use m_frequency, _formatType and _byteOrder, so InitializeEvents
            // must run after ConfigureDataObjects.
            EventHandler onFrequencyChanged = OnFrequencyChanged;
            EventsManager.Add(m_frequency, onFrequencyChanged);
            EventsManager.Add(_formatType, OnFormatTypeChanged);
            EventsManager.Add(_byteOrder, OnByteOrderChanged);
        }

        private void ConfigureDataObjects()
        {
            // Caches parameters by name. Must run after CreateStateFactories and the constructor's
            // marker handler, and before InitializeEvents, which subscribes to some of these
            // fields.
            m_markerDataHandler.Initialize();


            // Get preselector adjust parameter
            m_preSelectorAdjust = DataDictionary["Preselector Adjust"] as IFrequencyParameter;

            // The fetch callback serves result indices 1 to 5 through UpdateMeasReadFetchData.
            _measReadFetch = new MeasReadFetch("DANalyzer", 5,
                                              false, UpdateMeasReadFetchData);

            // Get Reference Oscillator parameters
            m_refOscSrc = DataDictionary["Reference Oscillator"] as IEnumParameter;
            m_refFreq = DataDictionary["Ext. FreqRef"] as IFrequencyParameter;

            // Ext Gain Widgets
            m_rfSignalInput = DataDictionary["RF Signal Input"] as IEnumParameter;
            m_inputCoupling = DataDictionary["Input Coupling"] as IEnumParameter;
            m_extGainPreamp = DataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
            m_extGainMS = DataDictionary["ExtGainMsDb"] as IRelativeAmplitudeParameter;
            m_extGainBTS = DataDictionary["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
            m_extGainValueSelection = DataDictionary["ExternalGainValueSelection"] as IEnumParameter;
            m_rfPresel = DataDictionary["EMIPreselectorState"] as IBooleanParameter;
            m_rfInputPort = DataDictionary["RF Input Port"] as IEnumParameter;
            m_iExtGainParameter = DataDictionary["BBIQ ExtIGain"] as INumericParameter;
            m_qExtGainParameter = DataDictionary["BBIQ ExtQGain"] as INumericParameter;

            m_meterAutoRange = DataDictionary.SafeGet<IBooleanParameter>(Names.AutoRange);
            m_meterAutoPreamp = DataDictionary.SafeGet<IBooleanParameter>(Names.AutoPreamp);
            m_meterMinAtten = DataDictionary.SafeGet<IBooleanParameter>(Names.AutoRangeAttenProtection);
            m_maxRefLevel = DataDictionary.SafeGet<IAmplitudeParameter>(NameStrings.MaxReferenceLevel);
            m_atten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_preampState = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            m_preampBand = DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");

            m_isResume = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.m_isResume);
            m_isStart = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.m_isStart);

            m_platformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            m_clickAnalysis = new DanClickAnalysis(DataDictionary, this);

            m_frequency = DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.Frequency);
            m_centerFrequencyUI = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");

            m_DisturbanceAnalyzerCont = DataDictionary[NameStrings.DisturbanceAnalyzerCont] as IBooleanParameter;
            m_markerZoomNum = DataDictionary[NameStrings.MarkerZoomNum] as IIntParameter;
            m_xRefLevel = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);

            m_cont = DataDictionary["Continuous Mode"] as IBooleanParameter;
            m_yUnit = DataDictionary[NameStrings.YAxisUnit] as IAmplitudeUnitParameter;

            m_numOfDist = DataDictionary[NameStrings.NumberOfDists] as IIntParameter;

            m_impedance = DataDictionary.SafeGet<IImpedanceParameter>("Impedance");

            m_lisnType = DataDictionary.SafeGet<IEnumParameter>("LISNType");
            m_lisnPEarth = DataDictionary.SafeGet<IEnumParameter>("LISNPEarth");
            m_userPortLine = DataDictionary.SafeGet<IEnumParameter>("UserPortLine");
            prescan_HighPassFilterMode = DataDictionary.SafeGet<IBooleanParameter>("HighPassFilterMode");

            // DC coupling support comes from the platform database fetched above, so that lookup
            // must come first.
            m_dcCouplingAllowed = m_platformDatabase.SafeGet<bool>("RFInputDCCoupling");

            m_currentSegment = DataDictionary.SafeGet<IIntParameterArray>(NameStrings.CurrentSegment);
            _formatType = DataDictionary.SafeGet<IEnumParameter<DataFormatType>>("FormatData");
            _byteOrder = DataDictionary.SafeGet<IEnumParameter<ByteOrderType>>("ByteOrder");
            _totalSegment = DataDictionary.SafeGet<IIntParameter>(NameStrings.TotalSegment);
            _partialTracePoint = DataDictionary.SafeGet<IIntParameter>("PartialTracePoint");
            _showAnalysisGraph = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.ShowAnalysisGraph);
        }

        //---------------------------------------------------------------------------------
        public ListValue UpdateMeasReadFetchData(int index)
        {
            // Builds one result list per index. Index 1 gives running click results and 2 the
            // disturbance list. Index 3 gives the analysis summary, and 4 and 5 give the peak and
            // QP traces as x/y pairs. Any other index returns null, which WaitMeasCompleted
            // reports as stale data.
            float[] data;
            AntennaAmplitudeUnit antennaUnit =
                m_yUnit.Value;

            IFrequencyParameter frequency = DataDictionary[NameStrings.Frequency] as IFrequencyParameter;
            IAmplitudeParameter limit = DataDictionary[NameStrings.Limit] as IAmplitudeParameter;

            m_maxPower = DataDictionary[Names.MaxDetectorPower] as IAmplitudeParameterArray;

            m_yUnit = DataDictionary[NameStrings.YAxisUnit] as IAmplitudeUnitParameter;

            // Detached unit parameter that copies the y-axis unit. The list amplitudes are
            // converted with it.
            IAmplitudeUnitParameter amptdUnitParam = new AmplitudeUnitParameter(null); //For Limit

            amptdUnitParam.Value = m_yUnit.Value;

            m_dataTrace =
                DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace);

            if (index == 1) //values for DISTurbance ... each meas
            {
                // 7 values
                // remaining time
                // counted
                // clickrate
                // lq
                // clickoverLq
                // contcounted
                // conttotaltime

                double[] measresults = new Double[7];
                // Integer and floating values are all stored as doubles, in a fixed order of
                // seven.
                measresults[0] = this.DanClickAnalysis.GetRemainingTimeInInt();
                measresults[1] = this.DanClickAnalysis.ClickCounted;
                measresults[2] = this.DanClickAnalysis.GetClickRate();
                measresults[3] = this.DanClickAnalysis.GetLq();
                measresults[4] = this.DanClickAnalysis.GetClickOverLq();
                measresults[5] = this.DanClickAnalysis.ContDistCounted;
                measresults[6] = this.DanClickAnalysis.ContDistTotalTime;

                return (new ListValue((Array) measresults));
            }

            if (index == 2) //DisturbanceList
            {
                IIntParameter numOfDist = DataDictionary.SafeGet<IIntParameter>(NameStrings.NumberOfDists);

                SAListParameter<double> durationArray =
                    DataDictionary.SafeGet<SAListParameter<double>>(NameStrings.DistDuration);
                SAListParameter<double> pkAmplitude =
                    DataDictionary.SafeGet<SAListParameter<double>>(NameStrings.DistListPkAmptd);
                SAListParameter<double> qpAmptd =
                    DataDictionary.SafeGet<SAListParameter<double>>(NameStrings.DistListQpdAmptd);

                // Layout is a count, then four values per disturbance: 1-based number, duration,
                // peak and QP amplitude. For 2 disturbances the array holds 9 entries, [2, 1, d0,
                // pk0, qp0, 2, d1, pk1, qp1]. For 0 disturbances it is just [0].
                double[] disturbanceList = new double[1 + numOfDist.Value*4];

                disturbanceList[0] = numOfDist.Value;

                for (int i = 0; i < (double) numOfDist.Value; i++)
                {
                    disturbanceList[4*i + 1] = i + 1;
                    disturbanceList[4*i + 2] = durationArray.Value[i];

                    // Amplitudes are stored in dBm and converted to the current y unit using the
                    // measurement impedance.
                    disturbanceList[4*i + 3] = YAxisConversion.ConvertFromDbm(pkAmplitude.Value[i], amptdUnitParam, m_impedance);
                    disturbanceList[4*i + 4] = YAxisConversion.ConvertFromDbm(qpAmptd.Value[i], amptdUnitParam, m_impedance);
                }

                return (new ListValue((Array) disturbanceList));
            }

            if (index == 3)
            {
                // Seventeen summary values. The frequency comes first, and the limit is read in
                // the current y unit.
                double[] measresults = new Double[17];
                measresults[0] = frequency.Value;
                measresults[1] = this.DanClickAnalysis.GetRunningTime();
                measresults[2] = this.DanClickAnalysis.GetAnalysisClickRate();
                measresults[3] = this.DanClickAnalysis.ClickLessThanTenMiliSecond;
                measresults[4] = this.DanClickAnalysis.ClickLessThanOrEqualToTenMiliSecond;
                measresults[5] = this.DanClickAnalysis.ClickMoreThanTenToTwentyMiliSecond;
                measresults[6] = this.DanClickAnalysis.ClickMoveThanTwentyMiliSecond;
                measresults[7] = this.DanClickAnalysis.AnalysisLqClickCounted;
                measresults[8] = this.DanClickAnalysis.GetAnalysisClickOverLqPercentage();
                measresults[9] = limit.GetValue(antennaUnit);
                measresults[10] = this.DanClickAnalysis.GetAnalysisLq();
                measresults[11] = this.DanClickAnalysis.AnalysisContDistCounted;
                measresults[12] = this.DanClickAnalysis.AnalysisDistTotalTime;
                // Each status string maps to 0 for "No" and to 1 for anything else.
                measresults[13] = this.DanClickAnalysis.GetSixHundredMiliSecondRuleUsedStatus().Equals("No") ? 0 : 1;
                measresults[14] = this.DanClickAnalysis.GetFreezerRuleUsedStatus().Equals("No") ? 0 : 1;
                measresults[15] = this.DanClickAnalysis.GetOverloadStatus().Equals("No") ? 0 : 1;
                // Pass flag: a ClickTestResult of 0 or 1 gives 1, and any other value gives 0.
                measresults[16] = this.DanClickAnalysis.ClickTestResult == 0 || this.DanClickAnalysis.ClickTestResult == 1
                                      ? 1
                                      : 0;
                return (new ListValue((Array) measresults));
            }

            if (index == 4)
            {
                int count = 0;
                ListValue measValueArray = m_dataTrace[0].Value;
                // Returns the last (element 0 minus 1) points as x/y pairs. For a trace of length
                // 10 with element 0 equal to 4, i runs 7, 8, 9, giving 6 values with x = 0,
                // 0.0005, 0.001. Element 0 equal to 1 gives an empty array.
                data = new Single[(int)((m_currentSegment[0].Value - 1) * 2)];

                for (int i = (measValueArray.Length - m_currentSegment[0].Value + 1); i < measValueArray.Length; i++)
                {
                    data[2*count] = (Single) (0.0005*count);
                    data[2*count + 1] = (Single) YAxisConversion.ConvertFromDbm
                                                     ((Single) measValueArray[i], m_yUnit, m_impedance);
                    count++;
                }

                return (new ListValue((Array) data));
            }

            if (index == 5)
            {
                int count = 0;
                ListValue measValueArray = m_dataTrace[1].Value;
                // Same as index 4, but reads trace 1.
                data = new Single[(int)((m_currentSegment[0].Value - 1) * 2)];
                for (int i = (measValueArray.Length - m_currentSegment[0].Value + 1); i < measValueArray.Length; i++)
                {
                    data[2*count] = (Single) (0.0005*count);
                    data[2*count + 1] = (Single) YAxisConversion.ConvertFromDbm
                                                     ((Single) measValueArray[i], m_yUnit, m_impedance);
                    count++;
                }

                return (new ListValue((Array) data));
            }

            return null;
        }

        public void MarkerNormalStateUIAction(int intSuffix, bool bState)
        {
            // Marker suffixes are 1-based, so suffix 1 uses element 0. Turning the state off sets
            // the type to Off rather than back to an earlier type.
            IEnumParameterArray enumParameterArray = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");

            if (bState)
            {
                enumParameterArray[intSuffix - 1].Value = MarkerDepInfos.MarkerType.Normal;
            }
            else
            {
                enumParameterArray[intSuffix - 1].Value = MarkerDepInfos.MarkerType.Off;
            }
        }

        public bool MarkerNormalStateQueryUIAction(int intSuffix)
        {
            IEnumParameterArray enumParameterArray =
                               DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            // True only for Normal; Delta and Off both give false.
            if (enumParameterArray[intSuffix - 1].Value.Equals(MarkerDepInfos.MarkerType.Normal))
            {
                return true;
            }

            return false;
        }

        // queries the value of y for the given marker
        //
        public double markerNormalYQueryUIAction(int intSuffix)
        {
            // Querying forces the marker to Normal first, so a read can change the marker type.
            // The y value is returned in the current y-axis unit.
            IAmplitudeUnitParameter amptdUnitParam = DataDictionary.SafeGet<IAmplitudeUnitParameter>(NameStrings.YAxisUnit);
            AntennaAmplitudeUnit antennaUnit =
                amptdUnitParam.Value;

            IAmplitudeParameterArray markerYArray =
                DataDictionary[NameStrings.MarkerYScpi] as IAmplitudeParameterArray;

            if (!DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1].Value.Equals(MarkerDepInfos.MarkerType.Normal))
            {
                DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1].Value =
                    MarkerDepInfos.MarkerType.Normal;
            }
            return markerYArray[intSuffix - 1].GetValue(antennaUnit);
        }

        // set the node for the marker (could be horizontal location or a harmonic)
        //
        public void markerNormalXNodeUIAction(int intSuffix, double value)
        {
            // Setting the x node also forces the Normal type before the value is written.
            if (!DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1].Value.Equals(MarkerDepInfos.MarkerType.Normal))
            {
                DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1].Value =
                    MarkerDepInfos.MarkerType.Normal;
            }

            DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[intSuffix - 1].Value = value;
        }

        // get the node for the marker
        //
        public double markerNormalXQueryUIAction(int intSuffix)
        {
            // Reading x also switches the marker to Normal.
            if (!DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1].Value.Equals(MarkerDepInfos.MarkerType.Normal))
            {
                DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1].Value =
                    MarkerDepInfos.MarkerType.Normal;
            }

            return DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[intSuffix - 1].Value;
        }

        public void MarkerDeltaStateUIAction(int intSuffix, bool bState)
        {
            // Delta counterpart of MarkerNormalStateUIAction; turning it off also means type Off.
            IEnumParameterArray enumParameterArray = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            if (bState)
            {
                enumParameterArray[intSuffix - 1].Value = MarkerDepInfos.MarkerType.Delta;
            }
            else
            {
                enumParameterArray[intSuffix - 1].Value = MarkerDepInfos.MarkerType.Off;
            }
        }

        public bool MarkerDeltaStateQueryUIAction(int intSuffix)
        {
            IEnumParameterArray enumParameterArray = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            if (enumParameterArray[intSuffix - 1].Value.Equals(MarkerDepInfos.MarkerType.Delta))
            {
                return true;
            }

            return false;
        }

        // set the node for the marker (could be horizontal location or a harmonic)
        //
        public void markerDeltaXNodeUIAction(int intSuffix, double value)
        {
            // Forces the Delta type, then writes the MarkerXValue entry that normal markers share.
            if (!DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1].Value.Equals(MarkerDepInfos.MarkerType.Delta))
            {
                DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1].Value =
                    MarkerDepInfos.MarkerType.Delta;
            }
            DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[intSuffix - 1].Value = value;
        }

        // get the node for the marker
        //
        public double markerDeltaXQueryUIAction(int intSuffix)
        {
            if (!DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1].Value.Equals(MarkerDepInfos.MarkerType.Delta))
            {
                DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1].Value =
                    MarkerDepInfos.MarkerType.Delta;
            }

            return DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[intSuffix - 1].Value;
        }

        public double markerDeltaYQueryUIAction(int intSuffix)
        {
            // Delta y is read from MarkerY with no unit conversion, unlike the normal y query.
            IMarkerYParameterArray ayScpiFactObj = DataDictionary["MarkerY"] as IMarkerYParameterArray;
            if (!DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1].Value.Equals(MarkerDepInfos.MarkerType.Delta))
            {
                DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[intSuffix - 1].Value =
                    MarkerDepInfos.MarkerType.Delta;
            }
            return ayScpiFactObj[intSuffix - 1].Value;
        }

        public void DoLoadTrace(EmiWhichTrace traceNum, ListValue traceData)
        {
        }

        public ListValue TraceQueryCallback(EmiWhichTrace traceNum)
        {
            return new ListValue(0);
        }

        private void AddPartialTraceDataScpi(ScpiTree theTree)
        {
            // Adds a [DATA] query and a RESet command under the measurement's TRACe PARTial node.
            // The response starts as ASCII-only, big-endian output, and OnFormatTypeChanged and
            // OnByteOrderChanged update it later.
            ScpiNode node = theTree.FindNode("TRACe:" + ScpiName + ":PARTial");

            //Response
            ListDataElement resp = new ListDataElement(new SAListValue<double>(new double[1]));

            ScpiNumericParameter to = new ScpiNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(10)));
            _partialTraceResponseP = new ListParameter(resp, to);
            _partialTraceResponseP.EnableAsciiListInput = true;
            _partialTraceResponseP.EnableBlockInput = false;
            _partialTraceResponseP.DoLittleEndian = false;
            _partialTraceResponseP.OutputFormat = ListResponseFormat.AcsiiOnly;
            _partialTraceResponseP.BlockElementType = typeof(Byte);

            // The query calls GetPartialTraceData on each request. RESet calls
            // ResetPartialTraceQuery, so the next query starts again from point 0.
            Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction partialTraceData =
                    new Keysight.Ccl.Api.UI.UIAdapters.QueryUIAction(new Func<ListValue>(
                        GetPartialTraceData), resp,
                        new IScpiSetting[] { });

            ScpiQuery partialTraceDataQuery = new ScpiQuery(new ScpiParameter[] { }, partialTraceData, _partialTraceResponseP);

            node.AddChild("[DATA]", null, partialTraceDataQuery);

            Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction resetPartialData =
                    new Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction(new Action(
                        ResetPartialTraceQuery), null,
                        null);
            ScpiCommand resetPartialDataCommand = new ScpiCommand(new ScpiParameter[] { }, resetPartialData);
            node.AddChild("RESet", resetPartialDataCommand, null);
        }

        private ListValue GetPartialTraceData()
        {
            // Blocks in 250 ms sleeps while a run is active and fewer than a chunk of new points
            // exist. It returns at once when paused, when not started, or when the acquired count
            // has reached the total.
            int totalSegment = _totalSegment.Value;

            do
            {
                Thread.Sleep(250);
            }
            while (m_isStart.Value && !_isPausing.Value &&
                   m_currentSegment[1].Value < totalSegment &&
                   m_currentSegment[1].Value - _partialDataReturned < _partialTracePoint.Value);

            lock (SyncRoot)
            {
                // While a run is in progress (m_isStart true and not paused) the whole planned
                // length is the target. Otherwise only the segments actually acquired count, which
                // is currentSegment[1] - 1.
                int dataLeft = m_isStart.Value && !_isPausing.Value ? totalSegment : m_currentSegment[1].Value - 1;

                // Example: total 100, chunk 30, 90 points already returned, run active. dataLeft
                // is 100 and pointLeft 10, so 10 points are returned, and because 90 + 10 is not
                // below 100 the finished flag is 1. Once nothing is left, 0 points return with
                // flag 0.
                int pointLeft = dataLeft - _partialDataReturned;
                int pointTobeReturned = pointLeft < _partialTracePoint.Value
                                            ? pointLeft
                                            : _partialTracePoint.Value;

                // Layout is [finished flag, point count, peak values..., QP values...], so 10
                // points give 22 doubles.
                double[] result = new double[pointTobeReturned * 2 + 2];

                bool isFinished = pointTobeReturned != 0 && !(_partialDataReturned + pointTobeReturned < dataLeft);
                result[0] = isFinished ? 1 : 0;
                result[1] = pointTobeReturned;

                GetPeakAndQpTrace(_partialDataReturned, pointTobeReturned, ref result);

                // If the traces are too short, GetPeakAndQpTrace leaves the values at 0, and the
                // cursor still advances.
                _partialDataReturned += pointTobeReturned;

                return new ListValue(result);
            }
        }

        private void GetPeakAndQpTrace(int startIndex, int length, ref double[] result)
        {
            // Offsets into the stored traces are relative to the current segment window, as in
            // fetch indices 4 and 5.
            ListValue peakTrace = m_dataTrace[0].Value;
            ListValue qpTrace = m_dataTrace[1].Value;

            //Prescan usually gets 14000, but the current segment doesnt, so we need to shift our index
            //this allows us to continue to have 6000
            startIndex = peakTrace.Length - m_currentSegment[0].Value + 1 + startIndex;

            // Example: trace length 1000, element 0 equal to 401 and startIndex 30. The window
            // begins at 1000 - 401 + 1 = 600, so reading starts at 630 and stops before 630 +
            // length.
            int endIndex = startIndex + length;

            // A range past the end of either trace returns without writing, so the caller's array
            // keeps zeros after the two header values.
            if (peakTrace.Length < endIndex || qpTrace.Length < endIndex)
            {
                return;
            }

            // Values start after the two header slots. All peak values come first, then the same
            // range of QP values.
            int j = 2;

            for (int i = startIndex; i < endIndex; i++)
            {
                // For Int32 output the stored value is scaled by 1000 and the y-unit conversion
                // is skipped. Every other format is converted from dBm to the current y unit and
                // impedance.
                if (_formatType.Value == DataFormatType.Int32)
                {
                    result[j] = Convert.ToDouble(peakTrace[i]) * 1000;
                }
                else
                {
                    result[j] = YAxisConversion.ConvertFromDbm(Convert.ToDouble(peakTrace[i]), m_yUnit, m_impedance);
                }

                j++;
            }

            for (int i = startIndex; i < endIndex; i++)
            {
                if (_formatType.Value == DataFormatType.Int32)
                {
                    result[j] = Convert.ToDouble(qpTrace[i]) * 1000;
                }
                else
                {
                    result[j] = YAxisConversion.ConvertFromDbm(Convert.ToDouble(qpTrace[i]), m_yUnit, m_impedance);
                }

                j++;
            }
        }

        private void ResetPartialTraceQuery()
        {
            // The next partial query starts again from the beginning of the current trace window.
            _partialDataReturned = 0;
        }

        #endregion

        //----------------------------------------------------------------------------------

        #region "Protected Methods"

        protected override void OnAllocateArraySegments(object sender, EventArgs args)
        {
            // Recreates any missing segment, then reserves MAX_TRACE_POINT floats for each and
            // resizes it to length 0. Capacity is held while no data is visible.
            base.OnAllocateArraySegments(sender, args);
            for (int i = 0; i < m_dataTraceArraySegment.Length; i++)
            {
                if (m_dataTraceArraySegment[i] == null)
                {
                    m_dataTraceArraySegment[i] = new ArraySegmentEx<float>();
                }

                AllocSegment(m_dataTraceArraySegment[i], MAX_TRACE_POINT).Resize(0);
            }
        }

        protected override bool IsACFrequencyLowerThan10MHz()
        {
            // Strictly below: exactly 10000000 does not count as lower.
            if (m_frequency.Value < 10000000)
            {
                return true;
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            // Repeat calls return early. The engine is disposed only on explicit disposal, but its
            // reference is dropped before the base cleanup either way.
            if (_disposed)
                return;

            if (disposing && null != m_MacMeas)
            {
                // Dispose of instrument
                m_MacMeas.Dispose();
            }
            m_MacMeas = null;

            // Call base class
            base.Dispose(disposing);

            _disposed = true;
        }

        protected override void WaitMeasCompleted()
        {
            // Waits for completion, then reads the current fetch index. A null result, such as
            // from an index outside 1 to 5, raises error 230.
            WaitMeasureDone();
            // Get the measurement data from searcher resut data container
            _MRFValue = _measReadFetch.OnUpdate(_mrfIndex);
            if (_MRFValue == null)
            {
                throw new Keysight.Ccl.Api.InstrumentException(Keysight.Ccl.Api.ScpiStatusNumber.DataCorruptOrStale_230,
                                               default(Keysight.SA.Data.Resources),
                                               " Measurement data not available");
            }
        }
        public override void AddScpi(ScpiTree theTree)
        {
            // Marker and disturbance list SCPI are connected to the tree here, in addition to what
            // the base class adds.
            base.AddScpi(theTree);
            m_markerStateFactory.ConnectScpi(theTree);

            m_distListFactory.ConnectScpi(theTree);

            // Add MMEM SCPI to the extender
            MmemStateFactory.AddScpiMmemdNode(theTree);
            AddPartialTraceDataScpi(theTree);
        }

        //----------------------------------------------------------------------------------
        public override void Start()
        {
            AutoAlignAllowed = true;
            base.Start();

            #region HPF/DC/AC  control . 

            // Applies only when the input is AC and the platform can DC-couple. DC coupling is
            // cleared, then AC coupling is set below 10000000 and cleared at or above it. For
            // example, 5 MHz gets AC coupling and 20 MHz does not.
            if (m_inputCoupling.Value.Equals(InputCoupling.AC) && m_dcCouplingAllowed)
            {
                base.ClearDCCoupled();
                if (m_frequency.Value < 10000000)
                {
                    base.SetACCoupled();
                }
                else
                {
                    base.ClearACCoupled();
                }
            }

            #endregion //HPF/DC/AC control . 

            // Set flag so that the caller of Restart() method does not clear traces after the Restart().
            m_emiDetInitialSettlingMode = true;

            //Set _DisturbanceAnalyzerMode="ON" mode
            m_DisturbanceAnalyzerMode = true;
            // this method don't call abort-restart need to sleep for a while
            //wait RM firmware state update 
            Thread.Sleep(50);

            // IsStop requests an immediate pause: continuous is set, the measurement flag is
            // cleared and Pause is called.
            if (IsStop)
            {
                m_cont.Value = true;
                m_DisturbanceAnalyzerCont.Value = false;
                Pause();
            }

            m_DisturbanceAnalyzerCont.Value = false;


            /// This code is placed prior to start execute the measurement.
            /// This prevent the EMI Rescan from rescanning 
            _isPausing.Value = true;
            // The engine is aborted and start/resume are cleared, leaving the measurement paused
            // with both flags false.
            m_MacMeas.Abort();

            m_isResume.Value = false;
            m_isStart.Value = false;
        }

        //----------------------------------------------------------------------------------
        public override void Stop()
        {
            AutoAlignAllowed = true;
            base.Stop();
    
            // Clears the start dependency key state, then both coupling flags, undoing what Start
            // set.
            m_isStartDepInfor.SetKeyState(false);

            #region HPF/DC/AC  control.

            base.ClearACCoupled();
            base.ClearDCCoupled();

            #endregion //HPF/DC/AC  control.          
        }

        //----------------------------------------------------------------------------------
        protected override void Initialize()
        {
            base.Initialize();

            _viewAdapter.InitializeDisplayTitle("Disturbance Analyzer",
                                                MeasurementViewAdapter.DisplayTitleScpi.MeasStatusPerTrace);

            // ConfigureDataObjects initializes the marker handler the constructor created, and
            // InitializeEvents subscribes to fields that ConfigureDataObjects sets.
            CreateStateFactories();
            ConfigureDataObjects();
            InitializeDR();
            InitializeEvents();
        }

        public override void PrepareResources()
        {
            // The engine is enabled and prepared before the traces are restored. Unless a state
            // was just recalled, trace data saved by ReleaseResources is copied back when the
            // application marks it valid; otherwise the results generator prepares its own. The
            // valid flag is then set true for the next release.
            m_dataTrace =
                DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace);

            IEMIReceiverApp app = ParentApplication as IEMIReceiverApp;

            base.PrepareResources();

            m_MacMeas.Enabled = true;
            m_MacMeas.PrepareResources();

            for (int i = 0; i < m_dataTraceArraySegment.Length; i++)
            {
                m_dataTraceArraySegment[i].Resize(0);
            }

            if (!m_recallFromState)
            {
                if (app.DANTraceDataValid)
                {
                    for (int i = 0; i < TRACE_NUM; i++)
                    {
                        // Copies into the preallocated segment, then points the trace parameter at
                        // that segment's data.
                        app.DanTraceData[i].CopyTo(m_dataTraceArraySegment[i]);
                        m_dataTrace[i].Value = ListValueUtil.GetSAListValue(m_dataTraceArraySegment[i]);
                    }
                }
                else
                {
                    m_ResultsGenerator.PrepareResources();
                }
            }

            _triggerParamEvents.PrepareResources();
            app.DANTraceDataValid = true;
        }

        public override void ReleaseResources()
        {
            // Counterpart of PrepareResources. With valid data, each trace is copied into a new
            // spanned array sized to the trace length and stored on the application; otherwise the
            // results generator releases. Zoom is reset, and the recall flag is cleared so the
            // next prepare restores the saved traces.
            m_dataTrace =
                DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace);

            IEMIReceiverApp app = ParentApplication as IEMIReceiverApp;

            m_MacMeas.Enabled = false;
            m_MacMeas.ReleaseResources();

            if (app.DANTraceDataValid)
            {
                for (int i = 0; i < TRACE_NUM; i++)
                {
                    app.DanTraceData[i] = new SpannedArray<float>(m_dataTrace[i].Value.Length);
                    ListValueUtil.Copy(m_dataTrace[i].Value, ref app.DanTraceData[i]);
                }
            }
            else
            {
                m_ResultsGenerator.ReleaseResources();
            }

            base.ReleaseResources();
            m_markerZoomNum.Value = 0;

            if (m_recallFromState)
            {
                m_recallFromState = false;
            }
        }

        //----------------------------------------------------------------------------------
        public override void AbortAndRestart()
        {
        }
        /// <summary>
        /// Restart without dialogs or list reset. It clears the recall and dirty flags, drops the
        /// pause, restarts, and clears zoom, x reference and markers. Start/resume and click
        /// analysis are left as they are.
        /// </summary>
        public void DoRestart()
        {
            m_recallFromState = false;
            _dirtyMarker.Value = false;
            AutoAlignAllowed = false;
            _isPausing.Value = false;
            AbortAndRestart(true);
            m_markerZoomNum.Value = 0;
            m_xRefLevel.Value = 0;
            MarkerDataHandler.MarkerAllOff();
        }
        /// <summary>
        /// Pauses the engine without touching start, resume or the dirty marker.
        /// </summary>
        public void DoStop()
        {
            AutoAlignAllowed = true;
            _isPausing.Value = true;
            m_MacMeas.Abort();
        }
        /// <summary>
        /// Like DoStop, but also marks results dirty, clears start and moves the list selection
        /// back to the first item.
        /// </summary>
        public void DoAbort()
        {
            AutoAlignAllowed = true;
            _isPausing.Value = true;
            m_MacMeas.Abort();

            _dirtyMarker.Value = true;
            m_isStart.Value = false;

            DistListDataHandler.ResetSelectedDistListToFirstItem();
        }
        /// <summary>
        /// Acts only while the resume parameter is enabled. It restarts through DoRestart and then
        /// clears resume.
        /// </summary>
        public void DoResume()
        {
            if (m_isResume.Enabled)
            {
                DoRestart();
                m_isResume.Value = false;
            }
        }

        /// <summary>
        /// The pause state is start true and resume true, applied only while resume is enabled.
        /// </summary>
        public void DoPause()
        {
            if (m_isResume.Enabled)
            {
                AutoAlignAllowed = true;
                _isPausing.Value = true;
                m_MacMeas.Abort();

                m_isStart.Value = true;
                m_isResume.Value = true;
            }
        }

        //----------------------------------------------------------------------------------
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // Unlike DoStop, an abort from the state machine clears pausing rather than setting
            // it. The engine is then stopped and given 100 ms.
            _isPausing.Value = false;
            // this is the logical place to stop the EMI measurement
            m_MacMeas.Abort();
            Thread.Sleep(100);
        }

        //----------------------------------------------------------------------------------
        protected override void OnSetup()
        {
            // Under m_stateLock, every setup rewinds the partial trace cursor and clears overload
            // state. It then runs the setup assistant, SetupMac and the engine setup in that
            // order, waits for auto alignments and clears SetupOnly.
            lock (m_stateLock)
            {
                _partialDataReturned = 0;
                m_isMacOverload = false;
                m_noOverloadCounter = 0;
                // The assistant assigns parameters before SetupMac and the engine's own Setup run.
                m_setupAssistant.Run();
                m_SetupMac.SetMacOnSetup();
                m_MacMeas.Setup();
                IsRPGInitiated = false;

                IsStop = false;

                ias.WaitForAutoAlignments(false);

                DataDictionary.SafeGet<IBooleanParameter>("SetupOnly").Value = false;
            }
        }

        //----------------------------------------------------------------------------------
        protected override void OnAcquisition()
        {
            // A new acquisition clears any pending-restart skip before the engine executes.
            m_restartPendingState = false;

            m_MacMeas.Execute();
        }

        //----------------------------------------------------------------------------------
        protected override void OnProcessResults()
        {
            // to lock the UI parameter lock for avoiding the datarace in the UI Model Controller
            lock (SyncRoot)
            {
                // With no restart pending, results are pulled from the engine. Without overload
                // and with auto-range on, the first three clean results only raise the counter,
                // and from the fourth on the range may step down. A pending restart skips all of
                // this once and is cleared.
                if (!m_restartPendingState)
                {
                    // -999 stays when GetMacResults sets no amplitude, and the attenuation branch
                    // below checks for it.
                    double dispAmptd = -999;
                    m_ResultsGenerator.GetMacResults(ref dispAmptd);

                    //if not overload, check whether we need to raiase refLevel and try agin. This will be restarted by THUG itself
                    //Otherwise if RefLevel=-110 and Mech=10 after overload it will not retry
                    if (!m_isMacOverload)
                    {
                        m_attenCounter = 0;

                        // Check whether the mech atten and/or preamp need to be adjusted
                        if (m_meterAutoRange.Value)
                        {
                            if (m_noOverloadCounter < 3)
                            {
                                // This code is to reduce the number of setup when there is no overload
                                m_noOverloadCounter++;
                            }
                            else
                            {
                                // only mech atten supported currently in EMI rev A/B
                                double lowestPossibleMechAtten = m_meterMinAtten.Value ? 10 : 0;

                                // Example: max reference 0, displayed -40, attenuation 20, floor
                                // 0. Since -40 < -35 and 20 > 0, attenuation becomes 10 and the
                                // measurement restarts. With attenuation 5, a 10 dB step would go
                                // below the floor, so attenuation is set to 0 instead.
                                if ((dispAmptd != -999) &&
                                    (dispAmptd < m_maxRefLevel.Value - 35) &&
                                    (m_atten.Value > lowestPossibleMechAtten))
                                {
                                    if (m_atten.Value - 10 < lowestPossibleMechAtten)
                                    {
                                        m_atten.Value = lowestPossibleMechAtten;
                                    }
                                    else
                                    {
                                        m_atten.Value -= 10;
                                    }

                                    // Need to restart since amplitude params were being adjusted
                                    UiAbortAndRestart();
                                }
                                else if ((dispAmptd < m_maxRefLevel.Value - 45) &&
                                         (m_meterAutoPreamp.Value) &&
                                         (!m_preampState.Value))
                                {
                                    // Preamp step: the displayed amplitude is more than 45 below
                                    // the max reference, auto preamp is on and the preamp is off,
                                    // for example max 0 and displayed -50. The band is High above
                                    // 3.6e9 and Low otherwise.
                                    m_preampState.Value = true;

                                    if (m_frequency.Value > 3.6e9)
                                    {
                                        m_preampBand.Value = PreampBand.High;
                                    }
                                    else
                                    {
                                        m_preampBand.Value = PreampBand.Low;
                                    }

                                    UiAbortAndRestart();
                                }
                            }
                        }
                    }
                }
                else
                {
                    m_restartPendingState = false;
                }

                // Set and raised while SyncRoot is still held.
                ResultsUpdated = true;
                EventHelper.SafeInvokeEvent(ResultsChanged, this, EventArgs.Empty);


                m_isProcessingRPG = false;
            }

            // Outside the lock. If something cleared the settling flag, one restart is done and
            // the flag is set again so it does not repeat.
            if (!m_emiDetInitialSettlingMode)
            {
                m_emiDetInitialSettlingMode = true;
                // it must be false to avoid the blinking
                AbortAndRestart(true);
            }
        }

        //----------------------------------------------------------------------------------
        public override void SetupSystemParamsStepRpgProviders()
        {
            base.SetupSystemParamsStepRpgProviders();
            // Adds external gain step providers keyed to YScalePerDiv on top of the base system
            // providers.
            base.SetupExtGainStepRpgProviders("YScalePerDiv");
        }


        // Enables the controls that affect measurement behavior.  This allows a trace to be
        // specified on the user interface before it has a valid data.
        //----------------------------------------------------------------------------------
        public override void DoAutoCouple(CoupleType option)
        {
            // Resolution is deferred while five auto flags are written, then resolved once. Auto
            // turns them all on and any other option turns them off. The message line then shows
            // the auto advisory or is cleared.
            bool enable = option == CoupleType.Auto;

            // Bulk deps
            DependencyResolver.DeferResolve();

            IBooleanParameter centerFrequencyStepState =
                _dataDictionary.SafeGet("Center Frequency Step State") as IBooleanParameter;
            IBooleanParameter rbwMode = _dataDictionary.SafeGet("RbwMode") as IBooleanParameter;
            IBooleanParameter mechAttenState = _dataDictionary.SafeGet("Mechanical Atten Auto") as IBooleanParameter;
            IBooleanParameter limitState = _dataDictionary.SafeGet(NameStrings.LimitState) as IBooleanParameter;
            IBooleanParameter attenuationState = _dataDictionary.SafeGet(NameStrings.AttenuationState) as IBooleanParameter;

            // Update parameters
            centerFrequencyStepState.Value = enable;
            rbwMode.Value = enable;
            mechAttenState.Value = enable;
            limitState.Value = enable;
            attenuationState.Value = enable;

            DependencyResolver.Resolve();

            if (m_messageService != null)
            {
                if (enable)
                {
                    m_messageService.PostAdvisoryMsg(
                        ApplicationResourceHelper.GetMessage(CommonResources.AdvisoryAutoSettings));
                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }

        //----------------------------------------------------------------------------------
        protected override void AddSystemIOPropertyDepInfos()
        {
            // Registers the initial output dependency infos together with the no-results status
            // bits manager.
            OutputDepFactory.AddInitialDeps(this, _dependencyResolver, this.NoResultsBitsManager);
        }

        //----------------------------------------------------------------------------------
        // Recalling from an instrument state.
        //----------------------------------------------------------------------------------
        public override void RecallingState(Hashtable data)
        {
            base.RecallingState(data);
            
            // Primarily for EmiSpectrogram, but also used in DistListStateFactory to
            // handle a special Recall case regarding limits
            m_recallFromState = true;

            //This trace swap hack has some problem when DisturbanceAnalyzerMeasurement.PerformRestart() is called after a state recall. 
            //This happens when we are synthesizing T2 commands while state is being recalled. The problem is that because the trace data swap
            // method does not copy data, ResultGenerator.Update() fails because it doesnt know which set of data is the correct one.
            //To handle this, we clear the data trace data in result generator to force DisturbanceAnalyzerMeasurement.PerformRestart() to call Update() instead.
            m_ResultsGenerator.ClearTraces();
            m_ResultsGenerator.ResetRawDataTrace();
        }

        private void OnFormatTypeChanged(object sender, EventArgs ea)
        {
            // Keeps the partial trace response format in step with FormatData.
            CdfScpiUtils.UpdateDataFormat(_partialTraceResponseP, _formatType.Value);
        }

        private void OnByteOrderChanged(object sender, EventArgs e)
        {
            // Keeps the partial trace byte order in step with ByteOrder.
            CdfScpiUtils.ByteOrderChange(_partialTraceResponseP, _byteOrder.Value);
        }

        #region "Event Handlers" 

        //----------------------------------------------------------------------------------
        private void OnNewDataReady(object sender, EventArgs e)
        {
            // Update all status bits from the engine here.
            _statusBitsManager.SetStatusBits(m_MacMeas.StatusBits);

            // Handles engine new-data events under SyncRoot. A frequency mismatch outside an RPG
            // change triggers a base restart, then results are read and auto-range applied as in
            // OnProcessResults, except that the counter check sits inside the attenuation
            // condition. Afterwards it signals _waitMeasExit and raises ResultsChanged.
            lock (SyncRoot)
            {
                if (!m_isProcessingRPG && !m_isPhysicsCFMatchUI)
                {
                    // Calls the base restart directly, because this class's parameterless
                    // AbortAndRestart does nothing.
                    base.AbortAndRestart();
                    m_isPhysicsCFMatchUI = true;
                }

                if (!m_restartPendingState)
                {
                    double dispAmptd = -999;
                    m_ResultsGenerator.GetMacResults(ref dispAmptd);

                    //if not overload, check whether we need to raiase refLevel and try agin. This will be restarted by THUG itself
                    //Otherwise if RefLevel=-110 and Mech=10 after overload it will not retry
                    if (!m_isMacOverload)
                    {
                        m_attenCounter = 0;

                        // Check whether the mech atten and/or preamp need to be adjusted
                        if (m_meterAutoRange.Value)
                        {
                            // only mech atten supported currently in EMI rev A/B
                            double lowestPossibleMechAtten = m_meterMinAtten.Value ? 10 : 0;

                            if ((dispAmptd != -999) &&
                                (dispAmptd < m_maxRefLevel.Value - 35) &&
                                (m_atten.Value > lowestPossibleMechAtten))
                            {
                                m_noOverloadCounter++;

                                // Attenuation is lowered only after the counter passes 3; earlier
                                // qualifying results only raise the counter.
                                if (m_noOverloadCounter > 3)
                                {
                                    if (m_atten.Value - 10 < lowestPossibleMechAtten)
                                    {
                                        m_atten.Value = lowestPossibleMechAtten;
                                    }
                                    else
                                    {
                                        m_atten.Value -= 10;
                                    }

                                    // Need to restart since amplitude params were being adjusted
                                    UiAbortAndRestart();
                                }
                                else
                                {
                                    m_noOverloadCounter++;
                                }
                            }
                            else if ((dispAmptd < m_maxRefLevel.Value - 45) &&
                                     (m_meterAutoPreamp.Value) &&
                                     (!m_preampState.Value))
                            {
                                m_preampState.Value = true;

                                if (m_frequency.Value > 3.6e9)
                                {
                                    m_preampBand.Value = PreampBand.High;
                                }
                                else
                                {
                                    m_preampBand.Value = PreampBand.Low;
                                }

                                UiAbortAndRestart();
                            }
                        }
                    }
                }
                else
                {
                    m_restartPendingState = false;
                }

                // Releases anything waiting on _waitMeasExit once the results are in place.
                _waitMeasExit.Set();

                ResultsUpdated = true;

                EventHelper.SafeInvokeEvent(ResultsChanged, this, EventArgs.Empty);

                m_isProcessingRPG = false;
            }
        }

        //----------------------------------------------------------------------------------
        private void DoAbortAndRestart(object sender, EventArgs e)
        {
            DanAbortAndRestart();
        }

        //---------------------------------------------------------------------------------
        private void OnMacCompleted(object sender, EventArgs e)
        {
            // Tells the state machine that one measurement part has completed.
            SignalMeasControlEv(MeasControlEv.MeasurementPartComplete);
        }

        //---------------------------------------------------------------------------------
        private void DiagParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            // Points the engine at the diagnostic data source from the event, then restarts so the
            // next acquisition uses it.
            DiagAcqEventArgs diagEvent = (DiagAcqEventArgs) e;

            m_MacMeas.DataSourceLocationType = diagEvent.PhysicsSourceLocationType;
            m_MacMeas.DataSourceLocation = diagEvent.PhysicsSourceLocation;
            m_MacMeas.DataSourceSimulationType = diagEvent.SimulationType;

            AbortAndRestart(true);
        }

        //----------------------------------------------------------------------------------
        private void OnMacOverload(object sender, EventArgs e)
        {
            // With auto-range on, each overload raises protection and restarts through the UI
            // path. Five 2 dB steps come first, then the preamp goes off if auto preamp has it on,
            // then 10 dB per overload. With the preamp on, overloads 1 to 5 add 2 dB each, the 6th
            // turns the preamp off and the 7th adds 10 dB. The click overload flag is set whether
            // auto-range is on or not.
            if (m_meterAutoRange.Value == true)
            {
                m_isMacOverload = true;

                // A failure while reporting status bits is swallowed, so the range adjustment
                // still happens.
                try
                {
                    // Report error(s) 
                    _statusBitsManager.SetStatusBits(m_MacMeas.StatusBits);
                }
                catch (Exception)
                {
                }

                // Always increase mech first, maybe up to 10 dB higher

                if (m_attenCounter < 5)
                {
                    m_atten.Value += 2;
                    m_attenCounter++;
                }
                    // Preamp
                else if (m_meterAutoPreamp.Value && m_preampState.Value)
                {
                    m_preampState.Value = false;
                }
                    // And mech atten some more if still overloading
                else
                {
                    m_atten.Value += 10;
                }

                UiAbortAndRestart();
            }
            // Set click overload flag
            DanClickAnalysis.IsOverload = true;
        }

        
        private void RecalledState(object sender, EventArgs e)
        {
            // After a state recall, the list's format strings and amplitude unit are rebuilt from
            // the recalled settings.
            m_distListDataHandler.InitializeFormatString();
            m_distListDataHandler.SynchAmplitudeUnit();
        }

        #endregion //"Event Handlers" 

        #endregion
    }
}
