using BriroDor.Measurements.VSA;
namespace BriroDor.Measurements.StripChart
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using System.Diagnostics.CodeAnalysis;

    using BriroDor.Measurements.MarkerDepInfos;
    using Agilent.TMFramework;
    using BriroDor.Measurements.Common;
    using global::Common.DR;

    using BriroDor.Application;
    using Agilent.Common.MemoryManager;
    using Keysight.SA.Data;
    using DataObject = Keysight.SA.Data.DataObject;
    using BriroDor.Instrument.Shared;
    using BriroDor.InstInterfaces;
    using BriroDor.StateMachine;
    using Keysight.Ccl.Api;
    using Keysight.Ccl.Api.UI;
    using Keysight.Ccl.Api.UI.Scpi;
    using BriroDor.Serialize;
    using BriroDor.Measurements.Misc;
    using BriroDor.GPSA;
    using BriroDor.GPSA.Rules;
    using BriroDor.MAC;
    using BriroDor.Application.ResourceCatalog.files.Common;
    using BriroDor.Vsa;
    using YAxisConversion = Measurements.YAxisConversion;
    using System.Xml.Serialization;
    using System.IO;
    using BriroDor.Types;

    // Ignore variable name spelling error for BWCC
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "bwcc")]

    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "speclevel")]

    /// <summary>
    /// StripChart Measurement
    /// </summary>
    public class StripChartMeasurement : MeasurementBase, IBWCC
    {
        // Define the number of elements in the traces and bargraph lists
        /// <summary>
        /// Number of traces. Keep it as readonly.
        /// </summary>
        public static readonly int TRACE_NUM = 3;
        /// <summary>
        /// Number of bar graphs
        /// </summary>
        public static readonly int BARGRAPH_NUM = 3;
        /// <summary>
        /// Number of markers
        /// </summary>
        public static readonly int MARKER_NUM = 12;
        /// <summary>
        /// Number of zoom levels
        /// </summary>
        public static readonly int MAX_ZOOM_NUM = 5;

        /// <summary>
        /// Do not change its value.
        /// </summary>
        public const int ACQ_POINTS_MEM_LIMIT = 4194304;

        /// <summary>
        /// Donot used this anywhere
        /// </summary>
        public static BriroDor.Serialize.DataContainerType AmptdCorrDataContainerType = BriroDor.Serialize.DataContainerType.AmptdCorr;
        /// <summary>
        /// Donot used this anywhere
        /// </summary>
        public static BriroDor.Serialize.DataContainerType TraceDataContainerType = BriroDor.Serialize.DataContainerType.Meas;
        /// <summary>
        /// Donot used this anywhere
        /// </summary>
        public static BriroDor.Serialize.DataContainerType MeasResultContainerType = BriroDor.Serialize.DataContainerType.MeasResult;

        /// <summary>
        /// Raised when new results are available
        /// </summary>
        public event EventHandler ResultsChanged;

        /// <summary>
        /// Donot Remove This. Required For IsInternalChange Dependency Code
        /// </summary>
        public bool IsInternalChange = true;

        /// <summary>
        /// Donot Remove This. Required For General Lock 
        /// </summary>
        private object m_stateLock = DataObject.SyncRoot;

        // This flag is made True once the UI parameters are all Set Done and MAC shall be traversed to Verify
        /// <summary>
        /// Donot Remove This. Required For IsPhysicsCFMatchUI Feature.
        /// </summary>
        private bool m_isPhysicsCFMatchUI = true;

        // Three private fields to keep track of attentuator stepping
        private int m_attenCounter;
        private bool m_isMacOverload;
        private int m_autorangeCounter;
        private IBooleanParameter m_meterAutoRange;
        private IBooleanParameter m_meterAutoPreamp;
        private IBooleanParameter m_meterMinAtten;
        private IBooleanParameter m_isStop;
        private IBooleanParameter m_preampState;
        private BriroDor.MAC.StripChart m_MacMeas;
        private SetupMac m_SetupMac;
        private SetupAssistant m_setupAssistant;
        private ResultsGenerator m_ResultsGenerator;
        private bool m_restartPendingState;
        private IMessageService m_messageService;
        private ISAResourceManagerFactory factory = null;
        private IAlignmentService ias = null;
        private volatile bool m_resultsUpdated;
        private ADemodParamFactory m_ademodUI; // adding this for adding the UI elements for ademod

        /// <summary>
        /// Donot Remove This. Required for physics only ui change. Internal State of Measureemnt required across difddrent states, Hence using protected member
        /// </summary>
        protected double m_peakPowerHolder; // physics only ui change
        /////////////////////////////////////////////////////////////////////////////
        // Limit line support
        private StripChartLimitHandler m_limitHandler;
        private StripChartLimitAdapter _limitAdapter;
        private LimitLinesStateFactory m_limitFactory;

        // Support for marker pages
        private StripChartMarkerDataHandler m_markerDataHandler;
        private MarkerZoomStateFactory m_markerZoomStateFactory;
        private PeakSearchStateFactory m_peakSearchStateFactory;
        private MarkerToStateFactory m_markerToStateFactory;
        private MarkerStateFactory m_markerStateFactory;

        // Support for trace commands
        private TraceStateFactory m_traceStateFactory;

        private IDoubleParameter m_xRefLevel;

        private MiscStateFactory m_miscStateFactory;

        // Support for the Marker Zoom Ref Level
        private IIntParameter m_markerZoomNum;

        private IFrequencyParameter m_preSelectorAdjust;

        // Meter Detector support
        private IAmplitudeParameterArray m_maxPower;
        private IFrequencyParameterArray m_maxPowerFreq;
        private IAmplitudeParameterArray m_currPower;

        // For Global Readfetch Queries
        private IAmplitudeUnitParameter m_yUnit;

        // For Data Trace Array
        private SAListParameterArray<float> m_dataTrace;

        // For Sweep Time
        private ITimeParameter m_sweepTime;

        // For Attenuation
        private IRelativeAmplitudeParameter m_atten;

        // For ADemod PerMHz
        private IBooleanParameter _perMHzState;

        // This gets the center frequency
        private IFrequencyParameter m_centerFrequencyUI;

        // Clear traces
        private IBooleanParameter m_clearTraces;

        // Diagnostic acquisition parameters
        protected ParamGroupDiagAcq m_DiagParamGroup;

        // System parameters that force a restart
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

        // Global preselector adjust
        private IFrequencyParameter m_preselAdjust;

        private bool m_emiDetInitialSettlingMode;

        // processing rpg async variable
        private bool m_isProcessingRPG;

        // to decide whether the Measurement has been Initiated from RpgNegBool or PosBool
        private bool m_isRPGInitiated;

        private bool m_stripChartMode;

        // For the static front end reference
        private Hashtable m_platformDatabase;

        // For strip chart mode
        private IBooleanParameter m_stripChartCont;

        // For sweep control state
        private IBooleanParameter m_cont;

        private IBooleanParameter m_setupOnly;

        // Trigger Parameters
        private TriggerParamEvents _triggerParamEvents;

        // Disposed flag
        private bool _disposed = false;

        /// <summary>
        /// Donot Remove This. Needed By Lots Of DependencyInfo
        /// </summary>
        public bool IsStop;

        // Flag to defer update for auto-restart case
        private bool m_isPendingSchMeterUpdate;

        private IEnumParameter m_demodType;

        private ApplicationBase _app = null;

        private SignalListDataHandler _signalListDataHandler = null;

        /// <summary>
        /// Constructor for Strip Chart Measurement
        /// </summary>
        /// <param name="name">App Name</param>
        /// <param name="parent">Sa Application</param>
        /// <param name="measConfig">Layout Config</param>
        public StripChartMeasurement(string name, IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            factory = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.ISAResourceManagerFactory>();
            ias = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IAlignmentService>();

            ScpiName = name;
            DisplayName = "Strip Chart";
            HelpContext = 32474;

            _app = parent as ApplicationBase;

            // Create markerDataHandler before we create the MarkerStateFactory.
            m_markerDataHandler = new StripChartMarkerDataHandler(this, _dataDictionary);
            m_markerToStateFactory = new MarkerToStateFactory(this, _dataDictionary, ScpiName, _scpiExtender);
            m_markerStateFactory = new MarkerStateFactory(this, ScpiName, m_markerDataHandler, _dataDictionary, _scpiExtender);
            m_miscStateFactory = new MiscStateFactory(_dataDictionary, ScpiName);

            // Create the Trace State Factory
            m_traceStateFactory = new TraceStateFactory(this, _dataDictionary, ScpiName, _scpiExtender);

            _interfaceDictionary.Add(typeof(ICommonMarkerDataHandler), m_markerDataHandler);

            // Initialize creates the state factories and dictionary entries. The limit handler and
            // trace serializer below rely on them, so they must come after this call.
            Initialize();

            // Create the limit line handler
            m_limitHandler = new StripChartLimitHandler(_dataDictionary, this, 3);

            _limitAdapter = new StripChartLimitAdapter(_dataDictionary, this, _parentApp, SyncRoot, _eventsManager);

            // Trace Serializer
            String[] strArrary = { "Center Frequency UI" };

            StripChartTraceSerializer traceSer = new StripChartTraceSerializer(
                SyncRoot,
                this,
                strArrary,
                _dataDictionary,
                base.ParentApplication.ApplicationInfo.ScpiName,
                "SCHart");

            traceSer.AddParentArrayManagerObserver(ArrayManagerObserver);
            DataSerializers.Add(TraceDataContainerType, traceSer);
            m_DiagParamGroup = new ParamGroupDiagAcq(ScpiName);

            m_DiagParamGroup.ConnectScpi(_scpiExtender);

            _eventsManager.Add(
                        m_DiagParamGroup,
                        new EventHandler(DiagParamGroup_UpdateDiagAcqData),
                        "UpdateDiagAcqData");
        }

        /// <summary>
        /// Property for all BarGraph and Trace Data
        /// </summary>
        public ArrayManager<float> ArrayManagerFloat
        {
            get { return GetArrayManagerMeas<float>(); }
        }

        /// <summary>
        /// Property to strip Chart Marker Zoom State Factory
        /// </summary>
        public MarkerZoomStateFactory MarkZoomStateFactory
        {
            get { return m_markerZoomStateFactory; }
        }

        /// <summary>
        /// Property to Strip Chart Peak Search State Factory
        /// </summary>
        public PeakSearchStateFactory PeakSearchStateFactory
        {
            get { return m_peakSearchStateFactory; }
        }

        /// <summary>
        /// Property to expose Marker To State Factory
        /// </summary>
        public MarkerToStateFactory MarkerToStateFactory
        {
            get { return m_markerToStateFactory; }
        }

        /// <summary>
        /// Property to Expose Marker State Factory
        /// </summary>
        public MarkerStateFactory MarkerStateFactory
        {
            get { return m_markerStateFactory; }
        }

        /// <summary>
        /// Property to Expose Limit Handler
        /// </summary>
        public StripChartLimitHandler LimitHandler
        {
            set
            {
                m_limitHandler = value;
            }

            get
            {
                return m_limitHandler;
            }
        }

        /// <summary>
        /// Flag to Check Is any Limit is Updated
        /// </summary>
        public bool ResultsUpdated
        {
            get { return m_resultsUpdated; }
            set { m_resultsUpdated = value; }
        }

        /// <summary>
        /// Property to Get SyncRoot.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return DisplaySyncRoot;
            }
        }

        /// <summary>
        /// Expose Marker Datahandler
        /// </summary>
        public StripChartMarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        /// <summary>
        /// Exposes this for BWCC since BWCC requires ResultsGenerator And Mac Class
        /// </summary>
        public ResultsGenerator ResultsGen
        {
            get { return m_ResultsGenerator; }
        }

        /// <summary>
        /// This Method Helps Determine In Processing mode or not
        /// </summary>
        public bool EMIDetInitialSettlingMode
        {
            get { return this.m_emiDetInitialSettlingMode; }
            set { this.m_emiDetInitialSettlingMode = value; }
        }

        /// <summary>
        /// This Property helps in identifying when MeasReadFetch has been fired
        /// </summary>
        public bool IsProcessingRPG
        {
            get { return m_isProcessingRPG; }
            set { m_isProcessingRPG = value; }
        }

        /// <summary>
        /// Used to get Setting Initiated From MEAS Pos or Neg
        /// </summary>
        public bool IsRPGInitiated
        {
            get { return m_isRPGInitiated; }
            set { m_isRPGInitiated = value; }
        }

        /// <summary>
        /// Used to Query the isPhysicsCFMatchUI state
        /// </summary>
        public bool IsPhysicsCFMatchUI
        {
            get { return m_isPhysicsCFMatchUI; }
            set { m_isPhysicsCFMatchUI = value; }
        }

        /// <summary>
        /// Used to check if its in StripChart Mode
        /// </summary>
        public bool StripChartMode
        {
            get { return m_stripChartMode; }
            set { m_stripChartMode = value; }
        }

        /// <summary>
        /// Used to Krrp Track of AutoRanging Trips
        /// </summary>
        public int AttenCounter
        {
            get { return m_attenCounter; }
            set { m_attenCounter = value; }
        }

        /// <summary>
        /// Keep track of overload
        /// </summary>
        public bool IsMacOverload
        {
            get { return m_isMacOverload; }
            set { m_isMacOverload = value; }
        }

        /// <summary>
        /// To Track AutoRanging Counter Rest Time after SCHMeter Event
        /// </summary>
        public int AutorangeCounter
        {
            get { return m_autorangeCounter; }
            set { m_autorangeCounter = value; }
        }

        /// <summary>
        /// isPending SchMeterUpdate
        /// </summary>
        public bool IsPendingSchMeterUpdate
        {
            get { return m_isPendingSchMeterUpdate; }
            set { m_isPendingSchMeterUpdate = value; }
        }

        /// <summary>
        /// Get a copy of the signal list data handler
        /// </summary>
        public SignalListDataHandler SignalListDataHandler
        {
            get { return _signalListDataHandler; }
        }

        /// <summary>
        /// PRM wrapper needed so BWCC can access the Mac thru this object
        /// MAC has been moved for this to access MAC. REason Being BWCC will require external hooks to attach theri measscience services via therir own Mac Classes. Having Mc Class available in Measurement and drived is usefull for BWCC scenarios.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            // The MAC measurement is created here rather than in the constructor, so the
            // MAC-dependent members (setup MAC, results generator, signal list, setup assistant)
            // stay null until this runs.
            var factory = MAC.MacMetaFactory.Create();

            m_MacMeas = (StripChart)factory.CreateMeasurement(typeof(StripChart).FullName,
                appName, "MeasScience");

            m_MacMeas.AddParentArrayManagerObserver(ArrayManagerObserver);
            m_MacMeas.PlatformDatabase = m_platformDatabase;

            _eventsManager.Add(
                m_MacMeas,
                EventHandlerFactory.Create(OnNewDataReady, true),
                "NewDataReady");

            _eventsManager.Add(
                m_MacMeas,
                new EventHandler(OnMacCompleted),
                "Completed");

            // ADC and RF preselector overloads share one handler.
            _eventsManager.Add(
                m_MacMeas,
                EventHandlerFactory.Create(OnMacOverload, true),
                "ADCOverload");
            _eventsManager.Add(
                m_MacMeas,
                EventHandlerFactory.Create(OnMacOverload, true),
                "RFPreselOverload");            

            IPhysicsRequestFactories physicsRequestFactories = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            m_MacMeas.PhysicsServerLocation = physicsRequestFactories.HostName;
            m_MacMeas.Initialize(null);

            // Create the Setup Mac Class for StripChart Mode
            CreateSetupMacAndResultGenerator();

            _signalListDataHandler = new SignalListDataHandler(_dataDictionary, _app,
                m_MacMeas.AmpcorHandler, m_MacMeas);
            _signalListDataHandler.SubscribeEvents(_eventsManager);

            // Construct the setup assist and add the assignment operations in the proper order.
            m_setupAssistant = new SetupAssistant(this, m_MacMeas);
            m_setupAssistant.AddOperation(new SystemParameterAssignOperation());
            m_setupAssistant.AddOperation(new DiagAcqParameterAssignOperation(m_DiagParamGroup));
            m_setupAssistant.AddOperation(new StripChartAssignOperation());
            m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, m_MacMeas.AmpcorHandler, NameStrings.Span));
            m_setupAssistant.AddOperation(new AmpcorGroupAssignOperation(m_setupAssistant, m_MacMeas.AmpcorGroupHandler, "Span", _eventsManager));
            m_setupAssistant.AddOperation(new PathControlParameterAssignOperation());
            m_setupAssistant.AddOperation(new NfeParameterAssignOperation());
        }

        /// <summary>
        /// Configure the demod input buffer settings.
        /// </summary>
        private void SetupAnalogDemod()
        {
            DemodType demodType = (DemodType)(m_demodType.Value);
            if (demodType != DemodType.None)
            {
                // Setup the analog demodulation.
                BriroDor.GPSA.AnalogDemodListen analogDemod = m_MacMeas.AnalogDemod;
                analogDemod.Active = true;      // Turn on Analog Demod
                analogDemod.AudioEnable = true;     // Turn on Audio

                double span = _dataDictionary.SafeGet<IFrequencyParameter>("Span").Value;
                // Zero span uses the RBW as the demod channel bandwidth and runs demod
                // continuously. Otherwise the per-type AM/FM/PM channel bandwidth is used.
                if (span == 0)
                {
                    analogDemod.ChannelBandwidth = _dataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").Value;
                }
                else
                {
                    // Types other than AM, FM and PM keep the channel bandwidth already set on the
                    // demod object.
                    switch (demodType)
                    {
                        case DemodType.AM:
                            analogDemod.ChannelBandwidth = _dataDictionary.SafeGet<IFrequencyParameter>("AMChannelBW").Value; break;
                        case DemodType.FM:
                            analogDemod.ChannelBandwidth = _dataDictionary.SafeGet<IFrequencyParameter>("FMChannelBW").Value; break;
                        case DemodType.PM:
                            analogDemod.ChannelBandwidth = _dataDictionary.SafeGet<IFrequencyParameter>("PMChannelBW").Value; break;
                    }
                }

                analogDemod.RbwShape = (RbwShape)(_dataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Shape").Value);
                analogDemod.Continuous = (span == 0);


                var deemphasis = (Deemphasis)(_dataDictionary.SafeGet<IEnumParameter>("Deemphasis").Value);
                analogDemod.DeEmphasisEnable = deemphasis != Deemphasis.Off;
                analogDemod.DeEmphasis = PhysicsTypeRules.DeEmphasisToTime(deemphasis);

                analogDemod.DemodTime = _dataDictionary.SafeGet<ITimeParameter>("DemodTime").Value;
                analogDemod.DemodType = (BriroDor.Types.DemodType)(m_demodType.Value);

                analogDemod.CenterFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            }
            else
            {
                m_MacMeas.AnalogDemod.Active = false;    // Turn it off 
            }
        }

        /// <summary>
        /// Due to BWCC specific change in SCHM Point so Overloading inside BWCC dir. To reduce breakage we are overloading this inside StripChart
        /// </summary>
        public void AttenAbortAndRestart()
        {
            _dirtyMarker.Value = true;
            // Stopped measurements only get a dirty marker. The attenuation floor reset from
            // AbortAndRestart is not applied here.
            if (m_isStop.Value)
            {
                return;
            }
            base.AbortAndRestart(true);
            // 100 ms pause after requesting the restart. Start and UiAbortAndRestart pause the
            // same way.
            Thread.Sleep(100);

            m_markerZoomNum.Value = 0;
            m_xRefLevel.Value = 0.0;
        }
        /// <summary>
        /// Called when some property changed that requires the measurement sweeps to restart.
        /// </summary>
        /// <remarks>
        /// This method is typically used in cases where a measurement is generating erroneous data
        /// due to some property changed, the measurement needs to be notified such that the data 
        /// being displayed is valid.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "StripChart.debug.log")]
        public override void AbortAndRestart()
        {
            _dirtyMarker.Value = true;

            // Marker is dirtied even when stopped, but no restart happens while stopped.
            if (m_isStop.Value)
            {
                return;
            }

            // With auto range on, attenuation is reset to its floor before the restart: 10 dB when
            // min-atten protection is on, otherwise 0 dB. OnMacOverload then steps it up again.
            if (m_meterAutoRange.Value)
            {
                if (m_meterMinAtten.Value)
                {
                    m_atten.Value = 10.0;
                }
                else
                {
                    m_atten.Value = 0.0;
                }
            }

            // Marker zoom and X reference level are reset after the restart request.
            base.AbortAndRestart(true);
            m_markerZoomNum.Value = 0;
            m_xRefLevel.Value = 0.0;
        }

        /// <summary>
        /// Due to removing direct call to AbortAndRestart from UI Events, BWCC will find it more scalable to have a bool variable available. So overloading this method to have this boolean
        /// </summary>
        public void UiAbortAndRestart()
        {
            // Unlike AbortAndRestart, this clears SkipInitiate, leaves the stopped state and
            // forces continuous mode, so a UI restart always starts sweeping.
            _measSM.SkipInitiate = false;
            if (m_meterAutoRange.Value)
            {
                if (m_meterMinAtten.Value)
                {
                    m_atten.Value = 10.0;
                }
                else
                {
                    m_atten.Value = 0.0;
                }
            }

            // Auto alignment is held off while the strip chart runs. Stop and DoStop allow it
            // again.
            AutoAlignAllowed = false;
            base.AbortAndRestart(true);
            if (m_isStop.Value)
            {
                m_isStop.Value = false;
            }
            m_markerZoomNum.Value = 0;
            m_xRefLevel.Value = 0.0;
            m_cont.Value = true;
            Thread.Sleep(100);
        }

        /// <summary>
        /// Clears out the existing trace data
        /// </summary>
        public void ClearTraces()
        {
            m_ResultsGenerator.ClearTraces();
        }

        /// <summary>
        /// Measurement-specific methods (creates the MacClasses)
        /// </summary>
        private void CreateSetupMacAndResultGenerator()
        {
            // Create the Setup Mac Class for StripChart Mode
            m_SetupMac = new SetupMac(this, m_MacMeas, _dataDictionary, true);
            m_ResultsGenerator = new ResultsGenerator(this, m_MacMeas);
            m_ResultsGenerator.AddParentArrayManagerObserver(ArrayManagerObserver);
        }

        /// <summary>
        /// State factory method.  Derived class will call this for the purpose of adding any 
        /// measurement-specific state factories.  Any other configuration of the state factories
        /// is also typically done in this method (for example, call AddMnemonic on any state 
        /// factory).
        /// </summary>
        private void CreateStateFactories()
        {
            StateFactoryManager sfMgr = new StateFactoryManager(_dataDictionary, _scpiExtender);

            sfMgr.Add(new TimeFreqStateFactory(_dataDictionary), true);
            sfMgr.Add(new DisplayStateFactory(_dataDictionary, ScpiName, _scpiExtender), true);
            sfMgr.Add(new AmplitudeStateFactory(_dataDictionary, ScpiName), true);
            sfMgr.Add(new AttenParamFactory(_dataDictionary), true);
            sfMgr.Add(new DataStateFactory(), true);
            sfMgr.Add(new EmiCommonBWStateFactory(_dataDictionary, "RBW"), true);

            // Create the Marker Zoom State Factory
            m_markerZoomStateFactory = new MarkerZoomStateFactory(this, _dataDictionary, ScpiName, _scpiExtender);

            // Create the Peak Search State Factory
            m_peakSearchStateFactory = new PeakSearchStateFactory(this, _dataDictionary, ScpiName);

            // Electrical attenuation defaults to off, and is also forced off now for this
            // measurement.
            _dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State").DefaultValue = false;
            _dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State").Value = false;

            // Add the Trace State Factory
            sfMgr.Add(m_traceStateFactory, true);

            // Add the Marker general state factory.
            sfMgr.Add(m_markerStateFactory, true);

            // Add the Marker To state factory.
            sfMgr.Add(m_markerToStateFactory, true);

            // Add the Misc Factory
            sfMgr.Add(m_miscStateFactory, true);

            // Add the trigger params.
            sfMgr.Add(new TriggerParamFactory(_dataDictionary, ScpiName, false), true);

            _triggerParamEvents = new TriggerParamEvents(_dataDictionary, _eventsManager);

            m_ademodUI = new ADemodParamFactory(this, _dataDictionary, ScpiName);
            m_limitFactory = new LimitLinesStateFactory(ScpiName);

            // Add the ademod params
            sfMgr.Add(m_ademodUI, true);

            // Add the limit Lines params
            sfMgr.Add(m_limitFactory, true);

            // Add the remaining state factories.
            TriggerUtils.SetMeasurementSupportsTriggerSource(
                _dataDictionary, TriggerSource.LineTrigger, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(
                _dataDictionary, TriggerSource.Image, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(
                _dataDictionary, TriggerSource.TV, false);

            sfMgr.Add(m_peakSearchStateFactory, true);
            sfMgr.Add(m_markerZoomStateFactory, true);

            PreselectorParamStateFactory preselectorParamStateFact = new PreselectorParamStateFactory(_dataDictionary);
            sfMgr.Add(preselectorParamStateFact, true);
            EmiSharedFreqStateFactory freqStateFact = new EmiSharedFreqStateFactory(_dataDictionary, _parentApp, null);
            sfMgr.Add(freqStateFact, true);

            ImportExportDataStateFactory importExportDataStateFactory = new ImportExportDataStateFactory(_dataDictionary);
            sfMgr.Add(importExportDataStateFactory, true);


            SweepControlStateFactory sweepControlState = new SweepControlStateFactory(_dataDictionary, ScpiName, this);
            sfMgr.Add(sweepControlState, true);

            PhaseNoiseOptionStateFactory phaseNoiseOptionStateFactory = new PhaseNoiseOptionStateFactory(
                _dataDictionary, string.Empty);
            sfMgr.Add(phaseNoiseOptionStateFactory, true);

            // add the view disp state factory
            ViewDispStateFactory viewDispStateFact = new ViewDispStateFactory(_dataDictionary, ScpiName);
            sfMgr.Add(viewDispStateFact, true);
        }

        /// <summary>
        /// Configure dependency injection
        /// </summary>
        private void InitializeDR()
        {
            //This dependency injection should only be called once if user presses [PRESET] key. 
            //NOTE: The Peak Search dependency injection are in the states
            IIntParameterArray refToArray = _dataDictionary["ReferenceTo"] as IIntParameterArray;
            DependencyResolver.Add(new ESUGainStateDepInfo(_dataDictionary));
            DependencyResolver.TracingOff();

            DependencyResolver.Add(new MaxDurationDepInfo(_dataDictionary));
            DependencyResolver.Add(new MeasTimeDepInfo(_dataDictionary));
            DependencyResolver.Add(new TotalSegmentDepInfo(_dataDictionary));
            DependencyResolver.Add(new PresetEventDepInfo(this, this._eventsManager));
            DependencyResolver.Add(new CFStepAutoDepInfo(_dataDictionary));
            Type[] rbwAndCFStep = new Type[] { typeof(RbwDepInfo), typeof(CFStepAutoDepInfo) };
            DependencyResolver.Add(new EmiCFStepDepInfo(_dataDictionary, rbwAndCFStep));
            DependencyResolver.Add(new EMICenterFrequencyUIDepInfo(_dataDictionary));
            DependencyResolver.Add(new SpanDepInfo(_dataDictionary));
            DependencyResolver.Add(new CaptureTimeDepInfo(_dataDictionary));
            DependencyResolver.Add(new AcqPointsDepInfo(_dataDictionary));
            DependencyResolver.Add(new XScaleRefLevelDepInfo(_dataDictionary));
            DependencyResolver.Add(new XScaleDivDepInfo(_dataDictionary));
            DependencyResolver.Add(new MeterDetectorDepInfo(this));
            DependencyResolver.Add(new BargraphStateDepInfo(this, _dataDictionary));
            DependencyResolver.Add(new MeterUpdateDepInfo(_dataDictionary, this));
            DependencyResolver.Add(new TraceTypeDepInfo(_dataDictionary));
            DependencyResolver.Add(new RefLevelDepInfo(_dataDictionary));
            DependencyResolver.Add(new RefLevelOffsetDepInfo(_dataDictionary.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset"),
                _dataDictionary, "ReferenceLevel", true));
            DependencyResolver.Add(new RefLevelOffsetStateDepInfo(_dataDictionary));
            DependencyResolver.Add(new EMICurrentCFMinMaxDepInfo(_dataDictionary, this));
            DependencyResolver.Add(new EmiInternalPreampWarningDepInfo(_dataDictionary));
            DependencyResolver.Add(new IntPreampDepInfo(_dataDictionary));
            AmplitudeCorrectionUtilities.AddDepInfos(this, _dependencyResolver);
            AmplitudeCorrectionUtilities.AddAmpCorGroupDepInfos(this, _dependencyResolver);

            DependencyResolver.Add(new MecAttenDepInfo(_dataDictionary, this));
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(_dataDictionary));
            DependencyResolver.Add(new InternalPreampBandDepInfo(_dataDictionary));
            DependencyResolver.Add(new RefOscDepInfo(_dataDictionary));
            DependencyResolver.Add(new ExtFreqRefDepInfo(_dataDictionary));
            DependencyResolver.Add(new ExtGainPreampDepInfo(_dataDictionary));
            DependencyResolver.Add(new AutoRangeDepInfo(_dataDictionary));
            DependencyResolver.Add(new AutorangeMinAttenDepInfo(_dataDictionary));
            DependencyResolver.Add(new AutoPreampDepInfo(_dataDictionary));
            DependencyResolver.Add(new MaxRefLevelDepInfo(_dataDictionary));
            TriggerDepFactory.AddDeps(_dependencyResolver, _dataDictionary,
                true,
                false,
                true,
                true
                );
            // Changes on these dependencies or named parameters trigger AbortAndRestartDepInfo.
            // The noise correction dependency is appended only when the parameter exists.
            List<string> restartStates = new List<string>(new string[] {
                    typeof(EMICenterFrequencyUIDepInfo).Name,
                    typeof(AcqPointsDepInfo).Name,
                    typeof(CaptureTimeDepInfo).Name,
                    typeof(InternalPreampOnOffDepInfo).Name,
                    typeof(InternalPreampBandDepInfo).Name,
                    typeof(MeterDetectorDepInfo).Name,
                    typeof(TraceTypeDepInfo).Name,
                    typeof(AnalogDemodTypeDepInfo).Name,
                    typeof(TriggerRestartDepInfo).Name,
                    typeof(RbwDepInfo).Name,
                    typeof(RefLevelOffsetDepInfo).Name,
                    typeof(RefLevelOffsetStateDepInfo).Name,
                    typeof(MecAttenDepInfo).Name,
                    typeof(MaxDurationDepInfo).Name,
                    typeof(AutoRangeDepInfo).Name,
                    typeof(AutorangeMinAttenDepInfo).Name,
                    typeof(AutoPreampDepInfo).Name,
                    "LISNType",
                    "LISNPEarth",
                    "UserPortLine",
                    "HighPassFilterMode",
                    "LISN Data 0",
                    "LISN Data 1",
                    "LISN Data 2",
                    "LISN Data 3",
                    "LISN Data 4",
                    "LISN Data 5",
                    "LISN Data 6",
                    "LISN Data 7",
                });

            IOnOffParameter noiseCorrections = _dataDictionary["NoiseCorrections"] as IOnOffParameter;
            if (noiseCorrections != null)
            {
                _dependencyResolver.Add(new NoiseCorrectionDepInfo(_dataDictionary));
                restartStates.Add(typeof(NoiseCorrectionDepInfo).Name);
            }

            DependencyResolver.Add(new AbortAndRestartDepInfo(this,
                restartStates.ToArray(), _dataDictionary));

            DependencyResolver.Add(new EmcStandardDepInfo(_dataDictionary));
            DependencyResolver.Add(new EmcStandardPresetToDepInfo(_dataDictionary));
            DependencyResolver.Add(new RbwFilterBWDepInfo(_dataDictionary));
            DependencyResolver.Add(new RbwDepInfo(_dataDictionary));
            DependencyResolver.Add(new RbwModeDepInfo(_dataDictionary));

            // Add Reference Trace Array DepInfo
            DependencyResolver.Add(new BriroDor.Measurements.MarkerDepInfos.RelativeToArrayDepInfo(refToArray));

            // Add Trace Array DepInfo
            DependencyResolver.Add(new MarkerCommonTraceArrayDepInfo(_dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum"), _dataDictionary.SafeGet<IIntParameterArray>(NameStrings.MarkerIntTraceArray)));
            DependencyResolver.Add(new TraceArrayDepInfo(_dataDictionary.SafeGet<IIntParameterArray>(NameStrings.MarkerIntTraceArray), _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum")));

            //Add Dependency to be paused and resume measurement if needed
            //now just make sure we are always sitting "GetThere" when PlayState is Pause
            _dependencyResolver.Add(new IsPausingDepInfo(_dataDictionary));

            _dependencyResolver.Add(new AnalogOutDemodTypeDepInfo(_dataDictionary, "DemodType"));

            OutputDepFactory.AddDeferredDeps(this, _dependencyResolver,
                new AnalogOutDepInfo(this, AnalogOutMode.IQMode,
                new StripChartAnalogOutDepInfo(_dataDictionary),
                StripChartAnalogOutDepInfo.AdditionalSuperiors),
                new AnalogOutConflictDepInfo(this,
                new StripChartAnalogOutConflictDepInfo(_dataDictionary),
                StripChartAnalogOutConflictDepInfo.AdditionalSuperiors));

            // dep injection for marker ref value when there's not trace
            _dependencyResolver.Add(new MarkerRefArrayDepInfo(this, _dataDictionary));

            EmiUtilities.AddLISNDepInfos(this, DependencyResolver);

            DependencyResolver.Add(new SetupOnlyDepInfo(this, _dataDictionary));
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, NameStrings.ExpandMeter, false));
            DependencyResolver.Add(new SchWpfViewSwitchDepInfo(_dataDictionary) { Measinfo = MeasurementInfo });

            DependencyResolver.Init();
        }

        /// <summary>
        /// Initialize all the event handlers.
        /// </summary>
        private void InitializeEvents()
        {
            EventHandler restartEventHandler = new EventHandler(DoAbortAndRestart);
            AttenParamFactory.RestartAttenParameterValueChanged += restartEventHandler;
            AttenParamFactory.InitializeEvents(this);

            EventHandler spanEventHandler = new EventHandler(OnFrequencyChanged);

            _eventsManager.Add(m_centerFrequencyUI, spanEventHandler);
        }

        /// <summary>
        /// Configure the data objects with the event handler, and create parameter for 
        /// its own use.   
        /// </summary>
        private void ConfigureDataObjects()
        {
            m_markerDataHandler.Initialize();

            m_preSelectorAdjust = _dataDictionary["Preselector Adjust"] as IFrequencyParameter;

            _measReadFetch = new MeasReadFetch("SCHart", 6, false, new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));

            m_refOscSrc = _dataDictionary["Reference Oscillator"] as IEnumParameter;
            m_refFreq = _dataDictionary["Ext. FreqRef"] as IFrequencyParameter;
            m_rfSignalInput = _dataDictionary["RF Signal Input"] as IEnumParameter;
            m_inputCoupling = _dataDictionary["Input Coupling"] as IEnumParameter;

            m_extGainPreamp = _dataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
            m_extGainMS = _dataDictionary["ExtGainMsDb"] as IRelativeAmplitudeParameter;
            m_extGainBTS = _dataDictionary["ExtGainBtsDb"] as IRelativeAmplitudeParameter;

            m_extGainValueSelection = _dataDictionary["ExternalGainValueSelection"] as IEnumParameter;
            m_rfInputPort = _dataDictionary["RF Input Port"] as IEnumParameter;
            m_rfPresel = _dataDictionary["EMIPreselectorState"] as IBooleanParameter;

            m_meterAutoRange = _dataDictionary.SafeGet<IBooleanParameter>(BriroDor.Names.AutoRange);
            m_meterAutoPreamp = _dataDictionary.SafeGet<IBooleanParameter>(BriroDor.Names.AutoPreamp);
            m_meterMinAtten = _dataDictionary.SafeGet<IBooleanParameter>(BriroDor.Names.AutoRangeAttenProtection);
            m_atten = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_isStop = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsStop);
            m_preampState = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");

            m_maxPower = _dataDictionary.SafeGet<IAmplitudeParameterArray>(BriroDor.Names.MaxDetectorPower);
            m_maxPowerFreq = _dataDictionary.SafeGet<IFrequencyParameterArray>(BriroDor.Names.MaxDetectorPowerFreq);
            m_currPower = _dataDictionary.SafeGet<IAmplitudeParameterArray>(BriroDor.Names.CurrDetectorPower);
            m_yUnit = _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");

            _perMHzState = _dataDictionary.SafeGet<IBooleanParameter>("PerMHzState");
            _eventsManager.Add(m_rfSignalInput, new EventHandler(ForceRestart));
            _eventsManager.Add(m_inputCoupling, new EventHandler(ForceRestart));
            _eventsManager.Add(m_refOscSrc, new EventHandler(ForceRestart));
            _eventsManager.Add(m_refFreq, new EventHandler(ForceRestart));
            _eventsManager.Add(m_rfPresel, new EventHandler(ForceRestart));
            _eventsManager.Add(m_rfInputPort, new EventHandler(ForceRestart));
            _eventsManager.Add(m_preSelectorAdjust, new EventHandler(ForceRestart));

            // Subscribe if PerMHz state changed
            _eventsManager.Add(_perMHzState, new EventHandler(PerMHzStateChanged));

            if (m_extGainValueSelection != null)
            {
                if (m_extGainPreamp != null)
                {
                    _eventsManager.Add(m_extGainPreamp, new EventHandler(ExtGainPreamp_ValueChanged));
                }
                if (m_extGainMS != null)
                {
                    _eventsManager.Add(m_extGainMS, new EventHandler(ExtGainMs_ValueChanged));
                }
                if (m_extGainBTS != null)
                {
                    _eventsManager.Add(m_extGainBTS, new EventHandler(ExtGainBts_ValueChanged));
                }
            }

            // Global preselector Adjust support
            m_preselAdjust = _dataDictionary["Preselector Adjust"] as IFrequencyParameter;
            if (m_preselAdjust != null)
            {
                _eventsManager.Add(m_preselAdjust, new EventHandler(PreselAdjust_ValueChanged));
            }

            m_platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            m_clearTraces = _dataDictionary[NameStrings.ClearTraces] as IBooleanParameter;
            m_centerFrequencyUI = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");
            m_stripChartCont = _dataDictionary[NameStrings.StripChartCont] as IBooleanParameter;
            m_markerZoomNum = _dataDictionary[NameStrings.MarkerZoomNum] as IIntParameter;
            m_xRefLevel = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.XRefLevel);
            m_cont = _dataDictionary["Continuous Mode"] as IBooleanParameter;
            m_setupOnly = _dataDictionary.SafeGet<IBooleanParameter>("SetupOnly");
            m_demodType = _dataDictionary.SafeGet<IEnumParameter>("DemodType");
        }

        /// <summary>
        /// UpdateMeasRead Data Callback to Pass Multiple Result Arrays 
        /// Strip Chart Traces Data lengths is dynamically being filled so need to implement this callback
        /// Caching of Values at this place must be avoided because we are not locking the m_dataTrace[SAListParameterArray]
        /// </summary>
        /// <param name="index">Number of Result Cycles Reuired for MRF</param>
        /// <returns>List Value Containing All Strip Chart Results</returns>
        public ListValue UpdateMeasReadFetchData(int index)
        {
            float[] list;
            double start;

            var impedance = _dataDictionary.SafeGet<IImpedanceParameter>("Impedance");
            m_dataTrace = _dataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace);
            m_sweepTime = _dataDictionary.SafeGet<ITimeParameter>(BriroDor.Names.MeasTime);

            // Query indexes: 1 current power, 2 peak power, 3–5 traces A–C, 6 peak power
            // frequency. Any other index returns null.
            if (index == 1) // CURR
            {
                // Power results are converted from dBm to the current Y axis unit using the
                // current impedance. The frequencies under index 6 are returned unconverted.
                double[] results = new double[3];

                for (int i = 0; i < BARGRAPH_NUM; i++)
                {
                    results[i] = YAxisConversion.ConvertFromDbm(m_currPower[i].Value, m_yUnit, impedance);
                }

                return new ListValue(results);
            }
            if (index == 2) // PEAK
            {
                double[] results = new double[3];

                for (int i = 0; i < BARGRAPH_NUM; i++)
                {
                    results[i] = YAxisConversion.ConvertFromDbm(m_maxPower[i].Value, m_yUnit, impedance);
                }

                return new ListValue(results);
            }
            if (index == 3) // Trace A                
            {
                // Trace data is read without locking, so its length can change between calls.
                // Results are not cached for that reason.
                ListValue val = m_dataTrace[0].Value;
                list = new float[val.Length * 2];

                // The X values are times relative to the newest point, which is at 0; the points
                // are spaced by the measure time. Example: 4 points with a 0.5 s measure time give
                // X = -1.5, -1.0, -0.5, 0.
                start = -m_sweepTime.Value * (val.Length - 1);

                for (int i = 0; i < val.Length; i++)
                {
                    // The output interleaves X and Y as pairs, so the list is twice the trace
                    // length. An empty trace yields an empty list.
                    list[2 * i] = (float)(start + m_sweepTime.Value * i);
                    list[2 * i + 1] = (float)YAxisConversion.ConvertFromDbm((float)val[i], m_yUnit, impedance);
                }

                return new ListValue(list);
            }
            if (index == 4) // Trace B
            {
                ListValue val = m_dataTrace[1].Value;
                list = new float[val.Length * 2];

                start = -m_sweepTime.Value * (val.Length - 1);

                for (int i = 0; i < val.Length; i++)
                {
                    list[2 * i] = (float)(start + m_sweepTime.Value * i);
                    list[2 * i + 1] = (float)YAxisConversion.ConvertFromDbm((float)val[i], m_yUnit, impedance);
                }

                return new ListValue(list);
            }
            if (index == 5) // Trace C
            {
                ListValue val = m_dataTrace[2].Value;
                list = new float[val.Length * 2];

                start = -m_sweepTime.Value * (val.Length - 1);

                for (int i = 0; i < val.Length; i++)
                {
                    list[2 * i] = (float)(start + m_sweepTime.Value * i);
                    list[2 * i + 1] = (float)YAxisConversion.ConvertFromDbm((float)val[i], m_yUnit, impedance);
                }


                return new ListValue(list);
            }
            if (index == 6) // XPEAK
            {
                double[] results = new double[3];

                for (int i = 0; i < BARGRAPH_NUM; i++)
                {
                    results[i] = m_maxPowerFreq[i].Value;
                }

                return new ListValue(results);
            }

            // Unknown index
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public void MarkerNormalStateUIAction(int intSuffix, bool bState)
        {
            IEnumParameterArray markerTypesEnum = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            if (bState)
            {
                // intSuffix is 1-based. A value of 0 or one above the array size goes out of
                // range.
                markerTypesEnum[intSuffix - 1].Value = MarkerType.Normal;
            }
            else
            {
                markerTypesEnum[intSuffix - 1].Value = MarkerType.Off;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public bool MarkerNormalStateQueryUIAction(int intSuffix)
        {
            IEnumParameterArray markerTypesEnum = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");

            if (markerTypesEnum[intSuffix - 1].Value.Equals(MarkerType.Normal))
            {
                return true;
            }

            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public double markerNormalYQueryUIAction(int intSuffix)
        {
            var currYUnits = _dataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            AntennaAmplitudeUnit yUnits = AntennaAmplitudeUnit.dBm;
            yUnits = currYUnits.Value;

            IAmplitudeParameterArray mkrY = _dataDictionary[NameStrings.MarkerYScpi] as IAmplitudeParameterArray;
            IEnumParameterArray mkrType = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");

            // If it was not normal or other conditions, make it normal so that previous value is available for query
            if (!mkrType[intSuffix - 1].Value.Equals(MarkerType.Normal))
            {
                mkrType[intSuffix - 1].Value = MarkerType.Normal;
            }

            return (double)mkrY[intSuffix - 1].GetValue(yUnits);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public void markerNormalXNodeUIAction(int intSuffix, double value)
        {
            IEnumParameterArray mkrType = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");

            // If it was not normal or other conditions, make it normal so that previous value is available for query
            if (!mkrType[intSuffix - 1].Value.Equals(MarkerType.Normal))
            {
                mkrType[intSuffix - 1].Value = MarkerType.Normal;
            }
            IDoubleParameterArray mkrX = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
            mkrX[intSuffix - 1].Value = value;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public double markerNormalXQueryUIAction(int intSuffix)
        {
            IEnumParameterArray mkrType = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");

            // If it was not normal or other conditions, make it normal so that previous value is available for query
            if (!mkrType[intSuffix - 1].Value.Equals(MarkerType.Normal))
            {
                mkrType[intSuffix - 1].Value = MarkerType.Normal;
            }

            IDoubleParameterArray mkrX = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
            return mkrX[intSuffix - 1].Value;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public void MarkerDeltaStateUIAction(int intSuffix, bool bState)
        {
            IEnumParameterArray markerTypesEnum = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            if (bState)
            {
                markerTypesEnum[intSuffix - 1].Value = MarkerType.Delta;
            }
            else
            {
                markerTypesEnum[intSuffix - 1].Value = MarkerType.Off;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public bool MarkerDeltaStateQueryUIAction(int intSuffix)
        {
            IEnumParameterArray markerTypesEnum = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");

            if (markerTypesEnum[intSuffix - 1].Value.Equals(MarkerType.Delta))
            {
                return true;
            }

            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public void markerDeltaXNodeUIAction(int intSuffix, double value)
        {
            IDoubleParameterArray mkrX = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
            IEnumParameterArray mkrType = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");

            // If it was not delta or other conditions, make it delta so that previous value is available for query
            if (!mkrType[intSuffix - 1].Value.Equals(MarkerType.Delta))
            {
                mkrType[intSuffix - 1].Value = MarkerType.Delta;
            }
            mkrX[intSuffix - 1].Value = value;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public double markerDeltaXQueryUIAction(int intSuffix)
        {
            IEnumParameterArray mkrType = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");

            // If it was not delta or other conditions, make it delta so that previous value is available for query
            if (!mkrType[intSuffix - 1].Value.Equals(MarkerType.Delta))
            {
                mkrType[intSuffix - 1].Value = MarkerType.Delta;
            }

            IDoubleParameterArray mkrX = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
            return mkrX[intSuffix - 1].Value;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public double markerDeltaYQueryUIAction(int intSuffix)
        {
            IMarkerYParameterArray mkrY = _dataDictionary["MarkerY"] as IMarkerYParameterArray;

            IEnumParameterArray mkrType = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");

            // If it was not delta or other conditions, make it delta so that previous value is available for query
            if (!mkrType[intSuffix - 1].Value.Equals(MarkerType.Delta))
            {
                mkrType[intSuffix - 1].Value = MarkerType.Delta;
            }

            return (double)mkrY[intSuffix - 1].Value;
        }

        /// <summary>
        /// Required for BWCC. Needed to fill trace data into strip chart
        /// </summary>
        /// <param name="traceNum">which Trace</param>
        /// <param name="traceData">Complete MATLab Array</param>
        public void DoLoadTrace(EmiWhichTrace traceNum, ListValue traceData)
        { }

        /// <summary>
        /// Required for BWCC. Needed to query trace data from strip chart
        /// </summary>
        /// <param name="traceNum">which Trace</param>
        /// <returns>Complete MATLab Array</returns>
        public ListValue TraceQueryCallback(EmiWhichTrace traceNum)
        {
            return new SAListValue<double>(new double[1]);
        }

        /// <summary>
        /// MeasurementBase asks us to get the StartF depending on CF.
        /// </summary>
        /// <param name="cf">Center frequency</param>
        /// <returns>Returns the start frequency</returns>
        protected override double GetStartFrequency(double cf)
        {
            return cf;
        }

        /// <summary>
        /// MeasurementBase allows to us do a simple post-processing after all measurement data is read.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        protected override ListValue ReadCommand(int index)
        {
            // Each read clears SkipInitiate and the stop flag so that a read/fetch always
            // initiates a new measurement.
            DisableSkipInitiate();

            // Added to dynamically create the MRF so that every read fetch is treated as a unique request
            m_isStop.Value = false;

            return base.ReadCommand(index);
        }

        /// <summary>
        /// Dispose this object.  
        /// </summary>
        /// <param name="disposing">Should be true if called by the IDisposable Dispose method.</param>
        /// <remarks>
        /// All Measurement-based implementations of DisposableMarshalByRefBase need to be shut down correctly.
        /// To do this, change the access modifier of their Dispose(bool) method to protected, and make sure 
        /// it cleans up all disposable fields that it holds a reference to.
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        protected override void Dispose(bool disposing)
        {
            // Repeated Dispose calls return early. The MAC reference is dropped even when not
            // disposing managed state.
            if (_disposed)
            {
                return;
            }
            if (disposing)
            {
                if (m_MacMeas != null)
                {
                    m_MacMeas.Dispose();
                }
            }

            m_MacMeas = null;

            //Call Base MeasurementBase Dispose
            base.Dispose(disposing);
            _disposed = true;
        }

        /// <summary>
        /// Need this to override the Base MeasurementBase
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        protected override void WaitMeasCompleted()
        {
            WaitMeasureDone();
            // A null from the read/fetch callback (an index outside 1–6) is reported as data
            // corrupt or stale.
            _MRFValue = _measReadFetch.OnUpdate(_mrfIndex);
            if (_MRFValue == null)
            {
                throw new InstrumentException(ScpiStatusNumber.DataCorruptOrStale, Keysight.SA.Data.Resources.CmdFailed,
                new object[] { " Measurement data not available" });
            }
        }

        protected override void OnSignalInputChanged(object sender, EventArgs e)
        {
            // This will handle this Messaging for all reset cases. 
            DoResetMaxHoldTime();
            base.OnSignalInputChanged(sender, e);
        }
        protected override void OnBbiqSignalInputChanged(object sender, EventArgs e)
        {
            // This will handle this Messaging for all reset cases. 
            DoResetMaxHoldTime();
            base.OnBbiqSignalInputChanged(sender, e);
        }
        protected override void OnBbiqIZChanged(object sender, EventArgs e)
        {
            // This will handle this Messaging for all reset cases. 
            DoResetMaxHoldTime();
            base.OnBbiqIZChanged(sender, e);
        }
        protected override void OnBbiqQZChanged(object sender, EventArgs e)
        {
            // This will handle this Messaging for all reset cases. 
            DoResetMaxHoldTime();
            base.OnBbiqQZChanged(sender, e);
        }
        protected override void OnBbiqIConfigChanged(object sender, EventArgs e)
        {
            // This will handle this Messaging for all reset cases. 
            DoResetMaxHoldTime();
            base.OnBbiqIConfigChanged(sender, e);
        }
        protected override void OnBbiqQConfigChanged(object sender, EventArgs e)
        {
            // This will handle this Messaging for all reset cases. 
            DoResetMaxHoldTime();
            base.OnBbiqQConfigChanged(sender, e);
        }
        protected override void OnBbiqISkewChanged(object sender, EventArgs e)
        {
            // This will handle this Messaging for all reset cases. 
            DoResetMaxHoldTime();
            base.OnBbiqISkewChanged(sender, e);
        }
        protected override void OnBbiqQSkewChanged(object sender, EventArgs e)
        {
            // This will handle this Messaging for all reset cases. 
            DoResetMaxHoldTime();
            base.OnBbiqQSkewChanged(sender, e);
        }
        protected override void OnBbiqIExtGainChanged(object sender, EventArgs e)
        {
            // This will handle this Messaging for all reset cases. 
            DoResetMaxHoldTime();
            base.OnBbiqIExtGainChanged(sender, e);
        }
        protected override void OnBbiqQExtGainChanged(object sender, EventArgs e)
        {
            // This will handle this Messaging for all reset cases. 
            DoResetMaxHoldTime();
            base.OnBbiqQExtGainChanged(sender, e);
        }
        protected override void OnBbiqRefZChanged(object sender, EventArgs e)
        {
            // This will handle this Messaging for all reset cases. 
            DoResetMaxHoldTime();
            base.OnBbiqRefZChanged(sender, e);
        }
        #region Measurement Overrides
        /// <summary>
        /// Add scpi tree.  Measurement is required to implement this method.
        /// </summary>
        /// <param name="theTree">Tree to add</param>
        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);
            m_markerStateFactory.ConnectScpi(theTree);
            m_traceStateFactory.ConnectScpi(theTree);
        }

        /// <summary>
        /// Start the current measurement
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        public override void Start()
        {
            //StripChart is dominant and we should force ContinuousMode to true
            AutoAlignAllowed = false;
            _measSM.SkipInitiate = false;
            m_isStop.Value = false;
            base.Start();
            m_emiDetInitialSettlingMode = true;
            m_stripChartMode = true;

            m_clearTraces.Value = true;

            // If it has already been paused
            if (IsStop)
            {
                m_cont.Value = true;
                m_stripChartCont.Value = false;
                Pause();
            }

            // If Strip Chart Cont is ON, set it to Continouous mode
            if (!m_cont.Value)
            {
                m_stripChartCont.Value = false;
                m_cont.Value = true;
            }
            else
            {
                m_stripChartCont.Value = true;
            }

            m_autorangeCounter = 0;

            // Special SCH-M Mode need to finish its setup from the last state
            if (IsPendingSchMeterUpdate && (DemodType)(m_demodType.Value) != DemodType.None)
            {
                DependencyResolver.GetDependencyInfo(typeof(MeterUpdateDepInfo).Name).Adjust();

                IsPendingSchMeterUpdate = false;
            }

            Thread.Sleep(100);
        }

        /// <summary>
        /// This API will stop the strip chart measurement by making the cont on.
        /// </summary>
        public override void Stop()
        {
            // Restore earlier restart
            m_cont.Value = m_stripChartCont.Value;
            AutoAlignAllowed = true;
            base.Stop();
        }

        /// <summary>
        /// This is called after the measurement has completed some internal states
        /// prior to going to MeasOff on an RF Preset. This is a chance to clear up any internal state 
        /// variables or other static objects in your measurement that may be cluttering up the system 
        /// during MeasOff. NOTE: This does not do SA system preset states.
        /// </summary>
        protected override void OnMeasOff()
        {
            base.OnMeasOff();

            //Clear the indicator for amplifier warning
            IBooleanParameter warningIndicator = _dataDictionary.SafeGet<IBooleanParameter>("InternalPreampWarning");
            if (warningIndicator.Value)
            {
                EmiInternalPreampWarningDepInfo.ClearPreampWarning(warningIndicator, EmiInternalPreampWarningDepInfo.GetPreampMinFreqObj(EmiInternalPreampWarningDepInfo.GetPreampMinFreq(_dataDictionary))); // NO-KLOCWORK
            }
        }

        /// <summary>
        /// Exit Meas off method called by Base, used to set warning State.
        /// </summary>
        protected override void ExitMeasOff()
        {
            // perform the base class behavior
            base.ExitMeasOff();

            ValidateMeasGlobals();

            //check for amplifier warning condition
            if (_dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp").Value)
            {
                double cf = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI").Value;
                double preampMinFreq = EmiInternalPreampWarningDepInfo.GetPreampMinFreq(_dataDictionary);

                if (cf < preampMinFreq)
                {
                    IBooleanParameter warningIndicator
                        = _dataDictionary.SafeGet<IBooleanParameter>("InternalPreampWarning");
                    EmiInternalPreampWarningDepInfo.SetPreampWarning(warningIndicator, EmiInternalPreampWarningDepInfo.GetPreampMinFreqObj(preampMinFreq));
                }
            }
        }

        /// <summary>
        /// Hook for derived measurements to validate measurement globals.
        /// </summary>
        protected virtual void ValidateMeasGlobals()
        {
        }

        /// <summary>
        /// Initializes the strip chart measurement.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "4")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "5")]
        protected override void Initialize()
        {
            base.Initialize();
            _viewAdapter.InitializeDisplayTitle("Strip Chart", MeasurementViewAdapter.DisplayTitleScpi.Scpi);
            _viewAdapter.Add("Normal", new IntParameter()
            {
                Key = "Normal",
                MinValue = 1,
                MaxValue = 1,
                DefaultValue = 1,
                Value = 1,
                SaveRecallType = 0
            });

            _viewAdapter.Add("Expand Meter", new IntParameter()
            {
                Key = "Expand Meter",
                MinValue = 1,
                MaxValue = 2,
                DefaultValue = 1,
                Value = 1,
                SaveRecallType = 0
            });
            // Order matters: factories create the parameters, ConfigureDataObjects caches them,
            // and the dependencies and events use the cached fields.
            CreateStateFactories();
            ConfigureDataObjects();
            InitializeDR();
            InitializeEvents();
        }

        /// <summary>
        /// Called by AppBase when a preset that requests resources has occurred.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        public override void PrepareResources()
        {
            base.PrepareResources();

            // The MAC is enabled before its resources are prepared, and disabled before they are
            // released.
            m_MacMeas.Enabled = true;

            m_MacMeas.PrepareResources();
            m_ResultsGenerator.PrepareResources();

            // setup the trigger events for inquiry
            _triggerParamEvents.PrepareResources();

            // prepare externalsource.
            if (m_ademodUI != null)
            {
                m_ademodUI.PrepareResources(_eventsManager);
            }
        }

        /// <summary>
        ///  This is called when the appliation is about to release it's resources.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "4")]
        public override void ReleaseResources()
        {
            m_MacMeas.Enabled = false;
            m_MacMeas.ReleaseResources();
            m_ResultsGenerator.ReleaseResources();
            // Marker zoom is reset on release so zoom does not survive a resource cycle.
            m_markerZoomNum.Value = 0;

            base.ReleaseResources();
        }
        #endregion //  Measurement Overrides

        /// <summary>
        /// Method written for setupmac to disable skip initiate on peak search or marker search.
        /// BWCC is exttending this measurement hence this method is shared with BWCC.
        /// </summary>
        public void DisableSkipInitiate()
        {
            _measSM.SkipInitiate = false;
        }

        /// <summary>
        /// This method is write for Emi measurements. This makes it a one click process abort and restart from Meas.Neg
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public void DoRestart()
        {
            _measSM.SkipInitiate = false;
            AutoAlignAllowed = false;

            if (m_meterAutoRange.Value)
            {
                if (m_meterMinAtten.Value)
                {
                    m_atten.Value = 10.0;
                }
                else
                {
                    m_atten.Value = 0.0;
                }
            }

            m_isStop.Value = false;
            base.AbortAndRestart(true);
            m_markerZoomNum.Value = 0;
            m_xRefLevel.Value = 0.0;
        }

        /// <summary>
        /// Method for Meas.Neg for Strip Chart
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public void DoStop()
        {
            // Order matters: SkipInitiate is set before Abort so the state machine does not
            // initiate again, then the call blocks until the measurement is done.
            AutoAlignAllowed = true;
            m_isStop.Value = true;
            _measSM.SkipInitiate = true;
            Abort();
            WaitMeasureDone();
        }

        /// <summary>
        /// Called by the MeasStateMachine when a command has requested a sweep abort.  When in Abort
        /// mode the state machine will switch as soon as the elements in the resource manager are
        /// properly terminated.
        /// </summary>
        /// <param name="lastState">This is the last state we were in before going to abort.
        /// This is normally the elements in the resource manager that needs to be cleaned-up.
        /// However, some measurements are self-contained and have its own logic for clean-up.
        /// So, this parameter is provided to their specific needs.  Most measurements can
        /// just ignore this parameter.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // Entering abort always clears the pausing flag.
            _isPausing.Value = false; //if we are in Abort, isPausing must be false already. 
            m_MacMeas.Abort();
        }

        /// <summary>
        /// Called by the MeasStateMachine when in Setup mode.  When in Setup the elements in the
        /// resource manager are allowed to be (re)configured.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        protected override void OnSetup()
        {
            // Setup runs under the DataObject sync root. Traces are kept when the request is
            // setup-only, and the setup-only flag is cleared at the end so it applies to a single
            // setup.
            lock (m_stateLock)
            {
                if (!m_setupOnly.Value)
                {
                    ClearTraces();
                }
                // The overload flag is cleared before each new setup so that a fresh sweep starts
                // its attenuation stepping logic clean.
                m_isMacOverload = false;
                // The setup assistant runs its operations in the order they were added in
                // ConstructRelationWithMac (system, diag, strip chart, ampcor, ampcor group, path
                // control, NFE) before the MAC is configured.
                m_setupAssistant.Run();
                m_SetupMac.SetMacOnSetup();
                m_MacMeas.Setup();
                // Analog demod is configured after m_MacMeas.Setup(), from the current dictionary
                // values.
                SetupAnalogDemod();
                IsRPGInitiated = false;
                IsStop = false;

                // Blocks until pending auto alignments are done before acquisition can begin.
                ias.WaitForAutoAlignments(false);

                m_clearTraces.Value = true;
                m_setupOnly.Value = false;
            }
        }

        /// <summary>
        /// Called by the MeasStateMachine when in Acquisition mode.  When in Acquisition the
        /// resource manager is protected from changing, see also OnSetup.
        /// </summary>
        protected override void OnAcquisition()
        {
            // Cleared before executing, so results from this acquisition are read in
            // OnProcessResults and OnNewDataReady.
            m_restartPendingState = false;
            m_MacMeas.Execute();
        }

        /// <summary>
        /// Called by the MeasStateMachine when in Process Results mode.  When in this state the
        /// derived class grabs its resources from the resource manager.
        /// </summary>
        protected override void OnProcessResults()
        {
            //Update status bits
            EmiUtilities.ProcessStatusBits(m_MacMeas.StatusBits, _statusBitsManager);

            lock (SyncRoot)
            {
                // Results are pulled from the MAC only when no restart is pending. -999 is only
                // the starting value passed by ref and is not read afterwards in this method.
                if (!m_restartPendingState)
                {
                    double CurrentMaxPower = -999;
                    m_ResultsGenerator.GetMacResults(ref CurrentMaxPower);
                }

                // The attenuation step counter is cleared only by a pass without overload, so
                // consecutive overloaded passes keep climbing the 2 dB then 10 dB ladder in
                // OnMacOverload.
                if (!m_isMacOverload)
                {
                    m_attenCounter = 0;
                }
                else
                {
                    m_restartPendingState = false;
                }

                this.ResultsUpdated = true;
                EventHelper.SafeInvokeEvent(this.ResultsChanged, this, EventArgs.Empty);
                m_isProcessingRPG = false;
            }

            // Reached after OnMacOverload cleared the settling flag. The flag is set again before
            // restarting, so one overload causes only one internal restart.
            if (!m_emiDetInitialSettlingMode)
            {
                m_emiDetInitialSettlingMode = true;

                // This also helps reinitial marker reference array. Since
                // at frist sweep (downloader/make setup) this reference 
                // array doesn't exit, so dependency will not count
                base.AbortAndRestart(true);
            }
        }

        /// <summary>
        /// This creates the dependency chain for external gain.
        /// </summary>
        public override void SetupSystemParamsStepRpgProviders()
        {
            base.SetupSystemParamsStepRpgProviders();
            base.SetupExtGainStepRpgProviders("YScalePerDiv");
        }

        /// <summary>
        /// Handler for when the user is doing the AutoCoupling
        /// </summary>
        /// <param name="option">option to say if it is Auto or Manual</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void DoAutoCouple(CoupleType option)
        {
            bool auto = (option == CoupleType.Auto) ? true : false;

            // Both couplings are set with resolution deferred, so dependencies resolve once for
            // the pair.
            DependencyResolver.DeferResolve();
            IBooleanParameter cf = _dataDictionary.SafeGet("Center Frequency Step State")
                as IBooleanParameter;
            cf.Value = auto;
            IBooleanParameter rbw = _dataDictionary.SafeGet("RbwMode")
                as IBooleanParameter;
            rbw.Value = auto;
            DependencyResolver.Resolve();

            if (m_messageService != null)
            {
                if (auto) // Auto
                {
                    m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.Coupling_Auto));
                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }

        /// <summary>
        /// System Props, Freq Step Can cause List To Reset
        /// </summary>
        protected override void AddSystemIOPropertyDepInfos()
        {
            // This will kill Meas and restart meas when there is no 
            // Active resource.
            OutputDepFactory.AddInitialDeps(this, _dependencyResolver, NoResultsBitsManager);
        }

        /// <summary>
        /// Used to clear the traces when recalling state
        /// </summary>
        /// <param name="data">Hashtable container of recalled userstates</param>
        public override void RecallingState(Hashtable data)
        {
            base.RecallingState(data);
            m_ResultsGenerator.ClearTraces();
        }

        /// <summary>
        /// Handler for the PerMHz state change to true;
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">empty event arguments</param>
        private void PerMHzStateChanged(object sender, EventArgs e)
        {
            // Ignored while inactive. Unit adjustments apply only to the running measurement.
            if (!IsActive)
            {
                return;
            }
            this.m_ResultsGenerator.PerMHzStateChanged(sender, e);
            PerMHzUtilities.PerMHzAdjustDetectorCurrentPowerAndMaxPower(_dataDictionary);
        }

        /// <summary>
        /// Handler for Results being ready... baton pass from MAC to Measurement
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">empty event args</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private void OnNewDataReady(object sender, EventArgs e)
        {
            bool restartFlag = false;

            //Update status bits
            EmiUtilities.ProcessStatusBits(m_MacMeas.StatusBits, _statusBitsManager);

            lock (SyncRoot)
            {
                // A physics centre frequency that no longer matches the UI forces a restart. This
                // is skipped while a MEAS read/fetch is being processed, so a pending query is not
                // aborted.
                if ((!m_isProcessingRPG) && (!m_isPhysicsCFMatchUI))
                {
                    base.AbortAndRestart();
                    m_isPhysicsCFMatchUI = true;
                }

                // Get new results even in restart pending state, sometimes the results are still interresting
                if (!m_restartPendingState)
                {
                    double CurrentMaxPower = -999;
                    m_ResultsGenerator.GetMacResults(ref CurrentMaxPower);
                }

                // here we are checking stop flag, need to do this here. It is possible that
                // the results are still not up to date with the previous post restart.
                if (m_isStop.Value)
                {
                    restartFlag = true;
                }
                else
                {
                    if (!m_isMacOverload)
                    {
                        m_attenCounter = 0;
                    }
                    else
                    {
                        m_restartPendingState = false;
                    }
                    // Releases a caller blocked waiting for the measurement to finish. It is only
                    // reached when not stopped.
                    _waitMeasExit.Set();

                    this.ResultsUpdated = true;
                    EventHelper.SafeInvokeEvent(this.ResultsChanged, this, EventArgs.Empty);

                    // We get here after all the results from EMI resources are available.
                    // During internal sweeps invalidate the visual marker
                    if (EMIDetInitialSettlingMode)
                        _dirtyMarker.Value = false;
                    else
                        _dirtyMarker.Value = true;
                    m_isProcessingRPG = false;
                }
            }

            // The restart runs outside the SyncRoot lock. SkipInitiate is set first so that the
            // restart sets up without starting a new acquisition.
            if (restartFlag)
            {
                _measSM.SkipInitiate = true;
                AbortAndRestart(false);
            }
        }

        /// <summary>
        /// Handler for doing an AbortAndRestart since it has traps for taking care of different scenarios
        /// This handler can also be called just internally
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">empty event args</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        private void DoAbortAndRestart(object sender, EventArgs e)
        {
            AbortAndRestart();
            _dirtyMarker.Value = true;
        }

        /// <summary>
        /// Handler for MAC's completed event.  Signal to the StateMachine that it is done.
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">empty event arguments</param>
        private void OnMacCompleted(object sender, EventArgs e)
        {
            SignalMeasControlEv(MeasControlEv.ControlComplete);
        }

        /// <summary>
        /// Force a restart on value changed events.
        /// </summary>
        /// <param name="source">event source</param>
        /// <param name="args">event args used for adding to the event handler</param>
        internal void ForceRestart(object source, EventArgs args)
        {
            AbortAndRestart();
        }

        /// <summary>
        /// Handles the value change event from the ExternalGaiinPreamp
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">empty event arguments</param>
        private void ExtGainPreamp_ValueChanged(object sender, EventArgs e)
        {
            // External gain changes reset max hold and restart only when that gain source is the
            // selected one.
            if ((ExtGain)(m_extGainValueSelection.Value) == ExtGain.Preamp)
            {
                this.DoResetMaxHoldTime();
                this.AbortAndRestart();
            }
        }

        /// <summary>
        /// Handles the value change event from the ExternalGaiinMS
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">empty event arguments</param>
        private void ExtGainMs_ValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)(m_extGainValueSelection.Value) == ExtGain.MS)
            {
                this.DoResetMaxHoldTime();
                this.AbortAndRestart();
            }
        }

        /// <summary>
        /// Handles the value change event from the ExternalGaiinBTS
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">empty event arguments</param>
        private void ExtGainBts_ValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)(m_extGainValueSelection.Value) == ExtGain.BTS)
            {
                this.DoResetMaxHoldTime();
                this.AbortAndRestart();
            }
        }

        /// <summary>
        /// Handles the value change event from the PreselAdjust
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">empty event arguments</param>
        private void PreselAdjust_ValueChanged(object sender, EventArgs e)
        {
            this.DoResetMaxHoldTime();
            this.AbortAndRestart();
        }

        /// <summary>
        /// Update param group, abrt and restart if there is a change
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">empty event arguments</param>
        private void DiagParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            // The cast assumes the diag group always raises this event with DiagAcqEventArgs.
            DiagAcqEventArgs curEventArgs = (DiagAcqEventArgs)e;

            m_MacMeas.DataSourceLocationType = curEventArgs.PhysicsSourceLocationType;
            m_MacMeas.DataSourceLocation = curEventArgs.PhysicsSourceLocation;
            m_MacMeas.DataSourceSimulationType = curEventArgs.SimulationType;

            AbortAndRestart();
        }

        /// <summary>
        /// Handler for the OnMacOverload event
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">event arguments of type EventArgs</param>
        private void OnMacOverload(object sender, EventArgs e)
        {

            // Overloads are acted on only while meter auto range is on. Otherwise the overload
            // flag is left untouched and attenuation never changes here.
            if (this.m_meterAutoRange.Value)
            {
                this.m_isMacOverload = true;

                // A failure to push the status bits is swallowed so that the attenuation step
                // below still runs.
                try
                {
                    ((IStatusBitsManager)_statusBitsManager).SetStatusBits(m_MacMeas.StatusBits);
                }
                catch (Exception)
                {
                    //Don nothing, it is not so importtant to break the flow when autorange
                }
                // Overload stepping: the first five overloads since the counter was last cleared
                // each add 2 dB of attenuation (10 dB in total). After that, an internal preamp
                // that is on under auto preamp is switched off first. Every later overload adds 10
                // dB. Example: starting at 0 dB, five overloads reach 10 dB and the next one, with
                // the preamp already off, reaches 20 dB.
                if (this.m_attenCounter < 5)
                {
                    this.m_atten.Value += 2.0;
                    this.m_attenCounter++;
                }
                else if (this.m_meterAutoPreamp.Value && this.m_preampState.Value == true)
                {
                    this.m_preampState.Value = false;
                }
                else
                {
                    this.m_atten.Value += 10.0;
                }
                // Clearing the settling flag makes the next OnProcessResults pass call
                // base.AbortAndRestart(true) once and set the flag back, so the sweep restarts
                // with the new attenuation.
                this.m_emiDetInitialSettlingMode = false;
            }
        }

        /// <summary>
        /// Used to Query if ContinuousMode Change has been called
        /// </summary>
        /// <returns>Continuos Mode State for Strip Chart</returns>
        public bool QueryContinuousModeChange()
        {
            return m_stripChartCont.Value;
        }

        /// <summary>
        /// Used to set a ContinuousMode change
        /// </summary>
        public void DoContinuousMode()
        {
            m_cont.Value = true;
        }

        /// <summary>
        /// Used to set a ContinuousMode change
        /// </summary>
        public void HandleContinuousModeChange(bool state)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if (messageService != null)
            {
                messageService.ClearMsgLine();
            }

            // A change in the strip chart continuous state is only stored and causes no restart.
            // The same state given again with false restarts when stopped, otherwise it posts an
            // advisory.
            if (m_stripChartCont.Value != state)
            {
                //don't need to restart!!!
                m_stripChartCont.Value = state;

                return;
            }

            if (false == state)    //do not handle true
            {
                if (this.m_isStop.Value)
                {
                    UiAbortAndRestart();
                    return;
                }
                else
                {
                    if (null != messageService)
                    {
                        messageService.PostAdvisoryMsg(
                            "Already in Single, press Restart to initiate a new sweep or sequence");
                    }
                }
            }
        }

        /// <summary>
        /// Used to reset the maxhold values and frequencies
        /// </summary>
        public void DoResetMaxHoldTime()
        {
            // Max hold is reset to -1000 and NaN frequency for each of the BARGRAPH_NUM meters.
            // Nothing is done if either array is missing.
            if (m_maxPower != null && m_maxPowerFreq != null)
            {
                for (int i = 0; i < BARGRAPH_NUM; i++)
                {
                    m_maxPower[i].Value = -1000;
                    m_maxPowerFreq[i].Value = double.NaN;
                }
            }
        }
    }
}
