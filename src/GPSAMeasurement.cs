/*
 * Sets up the swept spectrum-analyzer measurement and wires its engine, parameter groups and
 * helper objects together through the shared DataDictionary. The constructor only records the
 * platform configuration, SCPI and x-scale flags and basic identity before calling Initialize;
 * Init must run afterwards, because it builds the engine and everything that depends on it. Init
 * keeps a strict order: engine, shared state lock, parameter groups, dependencies,
 * dependency-resolver initialization, engine adapters, then helpers whose callbacks are attached
 * to ImmediateAction parameters. Parameter-change and engine events are then subscribed, and the
 * result serializer is registered once the engine adapters exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using Agilent.Physics;
using BriroDor.Application;
using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.GPSA.Deps;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using Keysight.SA.Hooks;
using BriroDor.InternalSource;
using BriroDor.Measurements.StateFactories;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Vsa.UI;
using Agilent.SAPhysics;
using Microsoft.Win32;
using Xsa.Measurement.Core;
using Keysight.SA.AppCommon;
using Agilent.SAPhysics.Interfaces17;
using Agilent.SAPhysics.Interfaces1;

using Agilent.SAPhysics.Interfaces;
using System.Collections.Generic;
using BriroDor.Vsa.UI;


using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using System.Collections.Generic;
using System.Diagnostics;



namespace BriroDor.Measurements
{
    /// <summary>
    /// Spectrum Analyzer GPSA measurement.
    /// </summary>
    public partial class GPSAMeasurement : MeasurementBase, IGpsaEngineSource, IGpsaMarkerHandler
    {
        #region private variables

        // Parameter Groups Collection
        Hashtable _paramGroups = new Hashtable();

        // Parameter Groups
        protected ParamGroupDiagAcq _diagAcqUI;
        protected AmplitudeParamFactory _amplitudeUI = null;
        protected AmplitudeFunctionality _amplitudeFunctionality = null;
        protected AverageGroup _averageGroup = null;
        protected BandGroup _bandGroup = null;
        protected DetectorParamGroup _detectorGroup = null;
        protected FrequencyGroup _freqGroup = null;
        protected SpanGroup _spanUI = null;
        protected MarkerGroup _markerGroup = null;
        protected MarkerFuncGroup _markerFuncUI = null;
        protected MaMarkerGroup _maMarkerUI;
        protected MarkerToGroup _markerToUI = null;
        protected MeasSetupParamGroup _measSetupGroup = null;
        protected PeakSearchGroup _peakSearchUI = null;
        protected SweepTimePtsGroup _sweepTimePtsUI = null;
        protected SweepTypeGroup _sweepTypeUI = null;
        protected UserTraceGroup _userTraceUI = null;
        protected GateFunctionality _gateFunc;
        protected GpsaLimitParamFactory _limitUI = null;
        protected LimitUiFunctionality _limitFuncs = null;
        protected ScpiExtender _limitScpiExtender = null;
        protected ViewDisplayGroup _viewDisplayUI;
        protected BriroDor.Measurements.StateFactories.ADemodUiFunctionality _ademodUiFunctions;
        private PhysicsRequestFactory _phys;
        private IBooleanParameter _aDemodExists;
        protected ZoneSpanDataAdapter _zoneSpanDataAdapter = null;

        protected List<string> _zoneSpanViewInstigators = null;
        private WideZSpanCalc _wzCalc;
        bool _active = true;
        bool _xScaleEnabled = true;

        protected BriroDor.GPSA.GpsaEngine _engine = null;
        protected CreateEngineAdapters _engineAdapters = null;

        // Simultaneous trace controller
        protected SimultaneousTraceConfig _smdConfig;

        private PreselectorCenter _preselCenter;
        private AutoTune _autoTune;
        private bool _initialStatusDone = false;
        private IAutoLevel _autoLevel;
        bool _secondSweep = false;

        // Hardware platform
        protected Hashtable _platform;
        private IMessageService _messageService;

        protected StatusBits _statusBits = null;

        IBooleanParameter _snsAttached;
        IBooleanParameter _isSnsChanged;
        IBooleanParameter _threadSnsAttached;
        private AutoCoupleAction _autoCoupleAction;
        private MAMarker _measureAtMarker;
        private TrackingPeak _trackingPeak;
        IBooleanParameter _spectrogramOn;
        IBooleanParameter _clearTraceHistory;

        private int _sweepPoints;

        private bool _disposing = false;
        /// <summary>
        /// Stays null until Init sets it to DataObject.SyncRoot; the same object is then handed to
        /// the dependency resolver and to the result serializer, so both lock on one root.
        /// </summary>
        private Object _stateLock = null;
        bool _forceSetup = false;

        // Average information
        protected bool _hwAveraging = false;
        protected bool _externalNfe = false;
        private bool _prepped = false;

        // Debug - trace switches
        protected TraceSwitch _physicsErrorSwitch = new TraceSwitch("GPSAPhysicsErrors", "HWControl rrror reporting");

        // Noise source variables
        IBooleanParameter _skip;

        IEnumParameter _noiseSourceType;
        IOnOffParameter _noiseSourceState;
        // signal identification variables
        private IBooleanParameter _sigId;
        private IEnumParameter _sigIdMode;
        protected IBooleanParameter _sigIdSupported;
        // Whether this measurement lets the hardware hint at image-protect filter switching; a
        // measurement that must not be hinted clears it.
        protected bool _titanHintMeasEnabled = true;
        // Aborts that came while the data was invalid.
        private int _acquisitionsAborted;

        // Amplitude Correction Group variables
        private IIntParameter _acgRangeNum;
        private IBooleanParameter _isAcgBreak;
        private ArrayList _acgParams;
        private int _acgParamsLength;
        private bool _contModeChanged;
        int _acgChunkCounter = 0;
        bool _isAcgPaused = false;  // when App Mode changes to spect or power meas
        // controls incrementing of ACG break range number
        private IBooleanParameter _escCalculatingOpenShort;

        // for emc selection monitor
        private bool _allScpi;

        string _sweepNode;

        private Hashtable _rlbcOpersHT;
        protected bool _configureSweep = true;
        /// <summary>
        /// Starts empty rather than null, so CurrentMeasurementName never returns null unless a
        /// caller assigns null.
        /// </summary>
        private string _strCurMeasName = "";

        public event EventHandler SweepStartEvent;
        public event EventHandler ProcessResultsEvent;
        /// <summary>
        /// Raised in Init after CreateDependencies and before _dependencyResolver.Init, so a
        /// handler can still alter dependencies before they are resolved.
        /// </summary>
        public event EventHandler CustomizeDepsEvent;
        // param group classes to separate introduction of parameter groups from measurement class
        protected PreselectorParamEvents _preselectorEvents = null;
        protected TriggerParamEvents _triggerParamEvents = null;
        protected EscMeasLocalParamEvents _escMeasLocalParamEvents = null;
        protected GateParamEvents _gateParamEvents = null;
        protected LimitParamEvents _limitParamEvents = null;
        protected TrackingPeakParamEvents _trackingPeakParamEvents = null;

        protected DetectorFunctionality _detectorActions = null;
        protected InternalDiagFunctionality _diagFunctionality = null;
        protected ServiceParamFunctionality _serviceFunctionality = null;
        protected SourceMathFunctionality _sourceMathFunctionality = null;

        public BriroDor.GPSA.GpsaEngine GpsaEngine
        {
            get { return _engine; }
        }

        public bool SNSAttachedState
        {
            // Reads straight from _engine, which Init creates, so reading this before Init throws
            // a NullReferenceException.
            get { return _engine.SNSConnectedState; }
        }

        public string CurrentMeasurementName
        {
            get { return _strCurMeasName; }
            set { _strCurMeasName = value; }
        }

        public bool ConfigureSweep
        {
            get { return _configureSweep; }
            set { _configureSweep = value; }
        }

        /// <summary>
        /// With supportsExternalMixing false nothing is added; otherwise all nine frequency keys
        /// join the same NonClippingList that the constructor fills with "Sweep Time".
        /// </summary>
        public void AddNonClippingParameters(bool supportsExternalMixing)
        {
            if (!supportsExternalMixing)
                return;

            string[] frequencyKeys =
            {
                "Center Frequency UI", "Start Frequency UI", "Stop Frequency UI",
                "Start Frequency", "Stop Frequency", "Span",
                "Center Frequency Step", "ZoneCenter", "TraceZoomCF"
            };
            foreach (string key in frequencyKeys)
                ((ISaveRecallable)DataDictionary).NonClippingList.Add(key);
        }

        /// <summary>
        /// Starts at 6, set in the constructor.
        /// </summary>
        public double MinAtten
        {
            get;
            set;
        }

        public UserTraceGroup UserTraceGroupInstrance
        {
            get { return _userTraceUI; }
        }

        public Hashtable RLBCOperHT
        {
            get { return _rlbcOpersHT; }
            set { _rlbcOpersHT = value; }
        }
        #endregion

        #region public constructors
        /// <summary>
        /// The optional arguments default to the "SWEep" sweep node with SCPI and x-scale enabled;
        /// only Init, not this constructor, creates the engine.
        /// </summary>
        public GPSAMeasurement(PhysicsRequestFactory phys, IApplication parentApp, Hashtable platformConfig, IMessageService msgService, IMeasConfig measConfig,
            string sweepNode = "SWEep", bool scpi = true, bool xScaleEnabled = true)
            : base("GPSA", parentApp, measConfig)
        {
            _allScpi = scpi;
            _sweepNode = sweepNode;
            _xScaleEnabled = xScaleEnabled;
            ScpiName = "SA";
            DisplayName = "Swept SA";

            // help context Open_Meas_Swept
            HelpContext = 3201;

            // for derived classes
            if (GetType() == typeof(GPSAMeasurement))
                SkipDataCollect = true;

            MinAtten = 6;
            // Debug - trace switches
            _debug = new TraceSwitch(_name, "GPSA Measurement trace switch");
            // Raises the switch to at least Error: a configured Off becomes Error, while Warning,
            // Info or Verbose are left as they are.
            if (_debug.Level < TraceLevel.Error)
                _debug.Level = TraceLevel.Error;

            _platform = platformConfig;

            this.Initialize();

            _messageService = msgService;

            _acgParams = new ArrayList();
            _phys = phys;
            DataDictionary.KeyConversionTable = Translation;

            ((ISaveRecallable)DataDictionary).NonClippingList.Add("Sweep Time");
        }
        #endregion


        #region overriden functions
        protected virtual void SetResultSerializer()
        {
            // Needs _stateLock, _engine and _engineAdapters to be set, which is why Init calls it
            // only after creating the engine adapters; the serializer is filed under the
            // UpdateTrace container id.
            GpsaMeasResultSerializer dataSerializer = new GpsaMeasResultSerializer(_stateLock, _dataDictionary, _engine, _engineAdapters.Traces, ParentApplication.ApplicationInfo.ScpiName, "SAN");

            DataSerializers.Add((DataContainerType)(uint)DataContainerId.UpdateTrace, dataSerializer);

        }

        /// <summary>
        /// Overridable factory that Init calls to build the engine, so a subclass can supply its
        /// own GpsaEngine type with the same arguments.
        /// </summary>
        protected virtual BriroDor.GPSA.GpsaEngine CreateUIEngine(PhysicsRequestFactory acqSource, Hashtable platformConfig, BriroDor.MAC.ArrayManagerObserver parentArrManObserver, int numUserTraces)
        {
            return new BriroDor.GPSA.GpsaEngine(acqSource, platformConfig, parentArrManObserver, numUserTraces);
        }
        #endregion


        public void Init()
        {
            // This is an unboxing cast, so the "NUM_TRACES" entry must hold a boxed int; the same
            // count sizes both the engine and the SimultaneousTraceConfig.
            int numUserTraces = (int)DataDictionary["NUM_TRACES"];

            // Store a reference of this IGpsaMarkerHandler interface handler for other UI (Marker popup, marker group) to access.
            this.InterfaceDictionary.Add(typeof(IGpsaMarkerHandler), this);

            // Created first because nearly every later step in Init reads _engine or its members.
            _engine = CreateUIEngine(_phys, _platform, this.ArrayManagerObserver, numUserTraces);
            _externalNfe = true;
            _engine.SupportSteppedBucket = MeasConfig.SupportSteppedBuckets;

            this.InterfaceDictionary.Add(typeof(IGpsaEngineSource), this);

            _stateLock = DataObject.SyncRoot;
            _dependencyResolver.StateLock = _stateLock;

            // Added with a default of false, then given its real value by querying the dictionary
            // for tune-and-listen support.
            _aDemodExists = new BooleanParameter
            {
                Key = "ADemodExists",
                SaveRecallType = 0,
                Value = false
            };

            DataDictionary.Add(_aDemodExists.Key, _aDemodExists);
            _aDemodExists.Value = InputOutputUtility.IsTuneListenAvailable(DataDictionary);

            List<string> instigators = ZoneSpanViewDepInfo.GetZoneSpanViewInstigators();
            DataDictionary["ZoneSpanViewInstigators"] = instigators;
            // Parameter groups are built before the zone-span adapter and the dependencies, and
            // the dependencies are finished before the resolver's Init resolves them.
            CreateParameterGroups();
            InitializeDisplayTitle();
            _zoneSpanDataAdapter = new ZoneSpanDataAdapter(this);
            CreateDependencies();

            if (CustomizeDepsEvent != null)
                CustomizeDepsEvent(this, EventArgs.Empty);

            _dependencyResolver.Init();

            CreateImportExporters();

            // Built after dependency resolution; SetResultSerializer below uses its Traces, so
            // this line must stay ahead of that call.
            _engineAdapters = new CreateEngineAdapters(_engine, (MeasurementBase)this, EventsManager);

            // Three engine traces are paired with the user trace count read from "NUM_TRACES" at
            // the start of Init.
            _smdConfig = new SimultaneousTraceConfig(numEngineTraces: 3, numUserTraces: numUserTraces); //Init and Setup the SimultaneousTraceConfig

            // if you add more add them here
            _preselCenter = new PreselectorCenter(this, _peakSearchUI, _markerGroup);
            // The frequency group's auto-tune action is routed to this AutoTune object, so
            // triggering that action runs AutoTune.Execute against the engine.
            _autoTune = new AutoTune(this, _engine);
            _freqGroup.AutoTune.CallbackDelegate = new AutoTune.DoAutoTuneDelegate(_autoTune.Execute);

            // Auto-level is only constructed for an exact GPSAMeasurement; for a subclass
            // _autoLevel is not built here and "AutoLevelSupported" records false.
            if (GetType() == typeof(GPSAMeasurement))
            {
                _autoLevel = AutoLevelFactory.Construct(_phys, _platform, this.ArrayManagerObserver, _engine.HwData);
            }
            DataDictionary.Add("AutoLevelSupported", _autoLevel != null);
            _detectorActions = new DetectorFunctionality(_dataDictionary);
            _serviceFunctionality = new ServiceParamFunctionality(_dataDictionary, EventsManager, _engine.Sweep);
            _sourceMathFunctionality = new SourceMathFunctionality(_dataDictionary);

            // The "as" cast means a missing or differently typed "m_gatePreset" entry simply
            // leaves the gate preset unwired, without an exception.
            ImmediateAction gatePreset = DataDictionary["m_gatePreset"] as ImmediateAction;
            if (gatePreset != null)
            {
                gatePreset.CallbackDelegate = new Action(delegate { GateParamFactory.GatePreset(DataDictionary); });
            }

            _trackingPeak = new TrackingPeak(this);
            var impAct = _dataDictionary.SafeGet<ImmediateAction>("TrackingPeak");
            impAct.CallbackDelegate = new TrackingPeak.DoTrackingPeakDelegate(_trackingPeak.DoTrackingPeak);

            // One MAMarker serves three actions: both measure-at-marker actions run Execute, while
            // the set-marker action runs SetMarker.
            _measureAtMarker = new MAMarker(this, _engine);
            _maMarkerUI.MeasureAtMarker.CallbackDelegate = new MAMarker.DoMeasureAtMarkerDelegate(_measureAtMarker.Execute);
            _maMarkerUI.MeasureAtMarkerUI.CallbackDelegate = new MAMarker.DoMeasureAtMarkerDelegate(_measureAtMarker.Execute);
            _maMarkerUI.MeasureAtMarkerSetMarker.CallbackDelegate = new MAMarker.DoMeasureAtMarkerDelegate(_measureAtMarker.SetMarker);

            DoDeveloperOverrides();
            // StatusBits is created before the engine's Completed and FatalError events are
            // subscribed, so it already exists when the first completion arrives.
            _statusBits = new StatusBits(_engine, _messageService, _dataDictionary);
            _engine.Completed += new EventHandler(OnEngineComplete);
            _engine.FatalError += new UnhandledExceptionEventHandler(OnEngineException);
            ParentApplication.StateRecalled += new EventHandler(RecalledState);

            _autoCoupleAction = new AutoCoupleAction(_dataDictionary);
            _snsAttached = DataDictionary["SNS Attached"] as IBooleanParameter;
            _isSnsChanged = DataDictionary["IsSNSChanged"] as IBooleanParameter;
            _threadSnsAttached = DataDictionary["Thread SNS Attached"] as IBooleanParameter;

            _noiseSourceType = DataDictionary.SafeGet<IEnumParameter>("NoiseSourceType");
            _noiseSourceState = DataDictionary.SafeGet<IOnOffParameter>("NoiseSourceState");
            _noiseSourceType.ValueChanged += UpdateNoiseSourceType;
            _noiseSourceState.ValueChanged += UpdateNoiseSourceState;

            // SNS Attached watcher
            _isSnsChanged.ValueChanged += new EventHandler(EventHandle_isSNSChanged);

            //// Amplitude Correction Group IntParameter
            _acgRangeNum = DataDictionary.SafeGet<IIntParameter>("AmpcorGroupRangeNum");
            _isAcgBreak = DataDictionary.SafeGet<IBooleanParameter>("IsAmpcorGroupBreak");

            _spectrogramOn = DataDictionary.SafeGet<IBooleanParameter>("SpectrogramResultState");
            _clearTraceHistory = DataDictionary.SafeGet<IBooleanParameter>("ClearTraceHistory");

            // Each time the dependency resolver finishes a pass, the EMC selection monitor handler
            // runs.
            _dependencyResolver.DoneResolvingEvent += EmcSelectionMonitorReset_ValueChanged;
            SetResultSerializer();

            IBooleanParameter traceZoom = DataDictionary.SafeGet<IBooleanParameter>("TraceZoom");
            IBooleanParameter traceZoomState = DataDictionary.SafeGet<IBooleanParameter>("TraceZoomState");
            IBooleanParameter zoneSpanViewState = DataDictionary.SafeGet<IBooleanParameter>("ZoneSpanViewOn");
            // Trace-zoom and trace-zoom-state changes share one handler, and zone-span-view
            // changes go to a separate one; all of these run after the value has changed.
            traceZoom.AfterValueChanged += this._markerToUI.OnTraceZoomChange;
            traceZoomState.AfterValueChanged += this._markerToUI.OnTraceZoomChange;
            zoneSpanViewState.AfterValueChanged += this._markerToUI.OnZoneSpanChange;

            // handle tuning if any of the params that drive external mixer hardware changes
            DataDictionary.SafeGet<IEnumParameter>("ExtMixBand").ValueChanged += DoTune_ValueChanged;
            DataDictionary.SafeGet<IIntParameter>("Harmonic").ValueChanged += DoTune_ValueChanged;
            DataDictionary.SafeGet<IBooleanParameter>("LoDoubler").ValueChanged += DoTune_ValueChanged;
            DataDictionary.SafeGet<IEnumParameter>("HarmonicTableType").ValueChanged += DoTune_ValueChanged;

            // Runs after all the wiring above, so its code can rely on the engine, groups and
            // helpers being in place.
            CustomInit();

            IIntParameterArray displayTrace = DataDictionary.SafeGet<IIntParameterArray>("TraceNumberDisplayTraces");
            // Display trace entry 1 selects the powergram storage trace and entry 0 the
            // spectrogram storage trace.
            this._engine.PowergramStorageTraceIndex = displayTrace[1].Value;
            this._engine.SpectrogramStorageTraceIndex = displayTrace[0].Value;
        }

        public void UpdateMarkerTable()
        {
            // Passes the engine and the dictionary to MarkerTableUtil, which refreshes the marker
            // table's Y values.
            MarkerTableUtil.TableYUpdateMarkerY(this._dataDictionary, Engine);
        }

        private void DoTune_ValueChanged(object sender, EventArgs e)

        {
            IEnumParameter i = DataDictionary.SafeGet<IEnumParameter>("Input Port");
            // The span is preset only outside a state recall and only when the input port is RFC,
            // so a span coming from a recalled state is not overwritten.
            if (ParentApplication.IsStateRecalling == false && 
                i.Value.Equals(SignalInput.RFC) == true)
            {
                 IFrequencyParameter _spanP = DataDictionary.SafeGet<IFrequencyParameter>("Span");
	             _spanP.Preset();
            }
        }

        /// <summary>
        /// Creates the trigger param factory.
        /// </summary>
        /// <param name="manager">The manager.</param>
        protected virtual void CreateTriggerParmFactory(StateFactoryManager manager)
        {
            // An unboxing cast of the platform entry, so the platform configuration must contain
            // this key as a boolean.
            bool _supportsRFBurstTriggerRel = (bool)_platform["RFBurst Trigger Rel Available"];
            // The trigger source array has one element, left at its default value; the second
            // argument to manager.Add is passed as true.
            manager.Add(new TriggerParamFactory(_dataDictionary, "", true, _supportsRFBurstTriggerRel, MeasConfig.SupportBBIQ, new TriggerSource[1]
                , default(PeriodTrigSyncSource), false, false, true, true), true);
        }


        protected virtual void CreateDataInjector()
        {
            GpsaDataInjector injector = new GpsaDataInjector();
            // Uses the indexer rather than Add, so an existing "GpsaDataInjector" entry is
            // replaced by the new injector.
            _dataDictionary["GpsaDataInjector"] = injector;
        }
    }
}
