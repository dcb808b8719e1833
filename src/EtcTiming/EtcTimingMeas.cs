/*
 * Runs the timing analysis measurement. It wires instrument parameters, dependency rules and
 * events into the measurement base, then drives a MAC measurement engine through setup,
 * acquisition, completion and result processing. The constructor calls Initialize, which builds
 * the state factories, then the dependency resolver, then the event handlers.
 * ConstructRelationWithMac must then be called to create the engine, results generator and
 * serializer, because the setup, acquisition, abort, results and resource overrides use those
 * fields directly. Completion is signalled back to the state machine, and OnProcessResults
 * publishes results into data dictionary parameters while holding the lock exposed as SyncRoot.
 */
using System;
using BriroDor.Application;
using System.Diagnostics;
using Trace = System.Diagnostics.Trace;
using BriroDor.GpsaEngine;
using BriroDor.MAC;
using BriroDor.StateMachine;
using BriroDor.Vsa;
using BriroDor.Common ;
using System.Threading ;
using Keysight.SA.Data;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using BriroDor.SystemInternal;
using BriroDor.Measurements.EtcTiming.DepInfos;
using BriroDor.Measurements.EtcTiming.StateFactories;
using BriroDor.Instrument.Shared;
using Keysight.SA.Hooks;
using BriroDor.Types;

namespace BriroDor.Measurements.EtcTiming
{
    /// <summary>
    /// Most measurement state lives in data dictionary parameters that are fetched by string key,
    /// so a key renamed in a factory must also be renamed here.
    /// </summary>
    public class EtcTimingMeas : MeasurementBase
    {
        #region Constructor & Initialization

        /// <summary>
        /// The lock object, reset event and message service are assigned before Initialize runs, so
        /// they already exist while the overridable steps it reaches execute.
        /// </summary>
        public EtcTimingMeas(string name, IApplication app, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base(name, app, measConfig)
        {
            _lockValue = new object();
            _MacResetEvent = new AutoResetEvent(false);
            _MessageService = InstrumentServiceProvider.GetService<IMessageService>();
            this.ScpiName = "TIMing";
            this.DisplayName = "Timing Analysis";
            this.HelpContext = 9500;

            Initialize();

        }

        /// <summary>
        /// State factories are added before the resolver and the events are set up, because both of
        /// those steps fetch parameters by name from the data dictionary.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _viewAdapter.InitializeDisplayTitle("Timing Analysis", MeasurementViewAdapter.DisplayTitleScpi.NoScpiName);
            CreateStateFactories(new StateFactoryManager(this.DataDictionary, this.ScpiExtender));

            InitializeOtherDataObjects();
            InitializeDR();
            InitializeEvents();
        }

        /// <summary>
        /// Registers each parameter factory with the manager and then adjusts several defaults. The
        /// adjustments come after registration because the parameters are fetched by name and must
        /// already be present.
        /// </summary>
        protected virtual void CreateStateFactories(StateFactoryManager factoryManager)
        {
            // The read/fetch callback serves results by index: 0 is the timing trace and 1 is the
            // metrics array.
            _measReadFetch = new MeasReadFetch(ScpiName, 1, true, UpdateMeasReadFetchData);

            factoryManager.Add(new DiagAcqParamFactory(_dataDictionary, this.ScpiName), true);
            m_diagAcqParamsEvents = new DiagAcqParamEventHandlers(this.DataDictionary, this.ScpiName);

            factoryManager.Add(new BriroDor.Measurements.EtcTiming.StateFactories.StateFactoryBuffer(this.DataDictionary, this.ScpiName), true);
            factoryManager.Add(new BriroDor.Measurements.EtcTiming.StateFactories.StateFactoryDataAcq(_dataDictionary), true);
            factoryManager.Add(new BriroDor.Measurements.EtcTiming.StateFactories.StateFactoryIF(_dataDictionary), true);
            factoryManager.Add(new BriroDor.Measurements.EtcTiming.StateFactories.StateFactoryTrace(), true);
            factoryManager.Add(new BriroDor.Measurements.EtcTiming.StateFactories.StateFactoryTimeFreq(_dataDictionary), true);
            factoryManager.Add(new BriroDor.Measurements.EtcTiming.StateFactories.StateFactoryDisplay(_dataDictionary), true);
            factoryManager.Add(new PreselectorParamStateFactory(this.DataDictionary), true); //must be before TriggerParamFactory
            // Preselector event handling is hooked up right after its factory has been registered.
            _preselectorEvents = new PreselectorParamEvents(this.DataDictionary, this.EventsManager);
            factoryManager.Add(new TriggerParamFactory(this.DataDictionary, this.ScpiName, true, false, this.MeasConfig.SupportBBIQ), true);
            factoryManager.Add(new AttenParamFactory(_dataDictionary), true);
            factoryManager.Add(new MicrowavePathStateFactory(_dataDictionary), true);

            // Unlike the attenuation settings below, only the defaults are changed for the trigger
            // level and delay, so the current values stay as the factory left them.
            IAmplitudeParameter triggerLevel = _dataDictionary.SafeGet<IAmplitudeParameter>("Video Trigger Level");
            triggerLevel.DefaultValue = -40;

            ITimeParameter triggerDelay = _dataDictionary.SafeGet<ITimeParameter>("Video Trigger Delay");
            triggerDelay.DefaultValue = -4.4E-6;

            // Set mech atten to manual by default
            this.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            // The current value is also forced, so manual mechanical attenuation applies now and
            // not only after a preset.
            this.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;

            IBooleanParameter elecAttenAvailable = _dataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            // Electrical attenuation is switched on, both as the default and as the current value,
            // only when the hardware reports it available; otherwise the parameter is left
            // untouched.
            if (elecAttenAvailable.Value)
            {
                //make sure it is enabled on presets
                ((IBooleanParameter)_dataDictionary["Electrical Atten State"]).DefaultValue = true;
                ((IBooleanParameter)_dataDictionary["Electrical Atten State"]).Value = true;
            }
        }

        /// <summary>
        /// Initialize Other DataObjects
        /// </summary>
        private void InitializeOtherDataObjects()
        {
            // Cleared so that the first results pass reads results from the engine instead of
            // republishing old values.
            _RestartPendingState = false;
        }

        /// <summary>
        /// Initialize Dependency Resolver
        /// </summary>
        private void InitializeDR()
        {
            _dependencyResolver.TracingOff();
            _dependencyResolver.StateLock = Keysight.SA.Data.DataObject.SyncRoot;
            // Dependency infos are added after the state lock is set and before Init, so Init sees
            // the complete set.
            AddDependencyInfos();
            _dependencyResolver.Init();                   // Must call after _dependencyResolver.StateLock is set
        }

        /// <summary>
        /// Registers the rules that update dependent parameters when others change. The
        /// preselector, electrical and mechanical attenuation type arrays each list the
        /// center-frequency info as a prerequisite. TIM_InfoBw is passed as the bandwidth to the
        /// preselector, band-zero and attenuation rules.
        /// </summary>
        protected virtual void AddDependencyInfos()
        {
            // -- Create [variables] to make code below more readable --
            IDataDictionary DD = _dataDictionary;
            TriggerDepFactory.AddDeps(_dependencyResolver, _dataDictionary, true, false, true, true);
            System.Type[] PreselectDeps = new System.Type[] { typeof(BriroDor.Measurements.EtcTiming.DepInfos.CenterFrequencyDepInfo), typeof(InternalPreampOnOffDepInfo) };
            System.Type[] ElecAttenDeps = new System.Type[] { typeof(BriroDor.Measurements.EtcTiming.DepInfos.CenterFrequencyDepInfo), typeof(ElecAttenOnDepInfo) };
            IFrequencyParameter bw = DD.SafeGet<IFrequencyParameter>("TIM_InfoBw");            
            System.Type[] mechAttenDeps = new System.Type[] { typeof(BriroDor.Measurements.EtcTiming.DepInfos.CenterFrequencyDepInfo) };
             
            _dependencyResolver.Add(new RecallEventDepInfo(DD));
            _dependencyResolver.Add(new BriroDor.Measurements.EtcTiming.DepInfos.CenterFrequencyDepInfo(DD));
            _dependencyResolver.Add(new BriroDor.Measurements.EtcTiming.DepInfos.AvgModeDepInfo(DD));
            _dependencyResolver.Add(new BriroDor.Measurements.EtcTiming.DepInfos.AvgStateDepInfo(DD));
            _dependencyResolver.Add(new BriroDor.Measurements.EtcTiming.DepInfos.AvgNumberDepInfo(DD));
            _dependencyResolver.Add(new RefOscDepInfo(DD));
            _dependencyResolver.Add(new ExtFreqRefDepInfo(DD));
            _dependencyResolver.Add(new SignalInputDepInfo(DD));
            _dependencyResolver.Add(new InputCouplingDepInfo(_dataDictionary));
            _dependencyResolver.Add(new CommonPreselectorAdjustDepInfo(DD, bw, mechAttenDeps));
            _dependencyResolver.Add(new IsBandZeroDepInfo(DD, bw, mechAttenDeps));
            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(DD));
            _dependencyResolver.Add(new InternalPreampBandDepInfo(DD));
            AttenParamFactory.AddAttenDepInfos(DD, _dependencyResolver, bw, PreselectDeps, ElecAttenDeps);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DD, _dependencyResolver, this, false);
            _dependencyResolver.Add(new ExtGainPreampDepInfo(this.DataDictionary));
            _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, false, new System.Type[] { typeof(ExtGainPreampDepInfo) }));

            // Timing-specific rules follow; the dirty-marker and restart rules receive this
            // measurement instance.
            _dependencyResolver.Add(new BriroDor.Measurements.EtcTiming.DepInfos.ResultLengthDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BriroDor.Measurements.EtcTiming.DepInfos.PointsPerSymbolDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BriroDor.Measurements.EtcTiming.DepInfos.SymbolRateDepInfo(_dataDictionary)); ;
            _dependencyResolver.Add(new BriroDor.Measurements.EtcTiming.DepInfos.DirtyMarkerDepInfo(_dataDictionary, this));
            _dependencyResolver.Add(new BriroDor.Measurements.EtcTiming.DepInfos.EtcTimingRestartDepInfo(this));
            _dependencyResolver.Add(new BriroDor.Measurements.EtcTiming.DepInfos.ViewTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BriroDor.Measurements.EtcTiming.DepInfos.ViewTypeNumDepInfo(_dataDictionary));
        }

        /// <summary>
        /// The attenuation restart event and the diagnostic acquisition update are each wired to
        /// the same pair of handlers. Because multicast handlers run in subscription order,
        /// TIM_DirtyMarker is set before the abort-and-restart begins.
        /// </summary>
        private void InitializeEvents()
        {
            EventHandler DirtyMarkerUpdate = new EventHandler(this.DirtyMarker_Update);
            EventHandler DoAbortAndRestart = new EventHandler(this.DoAbortAndRestart);

            AttenParamFactory.RestartAttenParameterValueChanged += DirtyMarkerUpdate;
            AttenParamFactory.RestartAttenParameterValueChanged += DoAbortAndRestart;
            AttenParamFactory.InitializeEvents(this);

            // Update DiagAcq data
            m_diagAcqParamsEvents.UpdateDiagAcqData += DirtyMarkerUpdate;
            m_diagAcqParamsEvents.UpdateDiagAcqData += DoAbortAndRestart;

            // Restart mechatten and yigfilter when AC coupling crosses the 10 MHz boundary
            EventHandler OnAcCouplingFreqChanged = (OnACCouplingFrequencyChanged);
            // Center frequency and TIM_InfoBw both feed the band-edge check in
            // IsACFrequencyLowerThan10MHz, so a change to either must reach the handler.
            IFrequencyParameter CenterFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            CenterFrequency.ValueChanged += OnAcCouplingFreqChanged;
            IFrequencyParameter infoBw = _dataDictionary.SafeGet<IFrequencyParameter>("TIM_InfoBw");
            infoBw.ValueChanged += OnAcCouplingFreqChanged;
        }

        #endregion

        #region MAC interface
        /// <summary>
        /// Construct relation with Mac engine. 
        /// </summary>
        /// <param name="appName"></param>
        public void ConstructRelationWithMac(string appName)
        {
            // The engine is created by type name and used by everything built below. The results
            // generator, serializer and MAC setup all share this one engine instance and the data
            // dictionary.
            MacFactory factory = MacMetaFactory.Create();
            _MacMeas = (BriroDor.MAC.EtcTiming)factory.CreateMeasurement("BriroDor.MAC.EtcTiming", appName, "MeasScience");
            _MacMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);
            // 4 * 1024 * 1024 = 4,194,304 points, the same limit the results generator uses to
            // size its trace copy.
            _MacMeas.MaxAcqPoints = ACQ_POINTS_MEM_LIMIT;
            // The completion handler only signals the state machine; results are read later, in
            // OnProcessResults.
            _MacMeas.Completed += new EventHandler(OnMacCompleted);
            IPhysicsRequestFactories sv = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            ((MacIQMeasBase)_MacMeas).PhysicsServerLocation = sv.HostName;
            _MacMeas.Initialize();
            _ErrorsAndWarningsTable = factory.GetErrorsAndWarnignsTable();
            _SetupMac = new SetupMac(_MacMeas, _dataDictionary);
            _ResultsGenerator = new ResultsGenerator(_MacMeas, _dataDictionary, _statusBitsManager, ACQ_POINTS_MEM_LIMIT, this.GetArrayManagerMeas<double>(), this.GetArrayManagerMeas<float>());
            // The serializer is given SyncRoot, the same lock that OnProcessResults holds while it
            // publishes results.
            string[] serializerKeys = { "Center Frequency", "TIM_InfoBw" }; 
            _xsb = new EtcTimingMeasResultSerializer(SyncRoot, serializerKeys, _dataDictionary as Keysight.SA.Data.DataDictionary, 
                                                     ParentApplication.ApplicationInfo.ScpiName, "TIM");
            _xsb.Initialize(_ResultsGenerator);
            // The serializer is registered under the ETC_Timing container type.
            this.DataSerializers.Add(BriroDor.Serialize.DataContainerType.ETC_Timing, _xsb);
        }

		/// <summary>
		///Update MeasRead/Fetch data.
		/// </summary>
		private Keysight.Ccl.Api.UI.ListValue UpdateMeasReadFetchData(int index)
		{
			// Index 0 returns the list stored in TIM_TimingTrace, index 1 wraps a freshly built
			// nine-value metrics array, and any other index yields null.
			switch (index)
			{
				case 0:					//Trace
                return _dataDictionary.SafeGet<Keysight.SA.Data.SAListParameter<double>>("TIM_TimingTrace").Value;
				case 1:					//Metrics
                    return new Keysight.Ccl.Api.UI.ListValue(_ResultsGenerator.Metrics);
				default:
					return null;
			}
		}
        #endregion

        #region MAC/Mmeas Event Handlers

        /// <summary>
        /// Occurs when results are ready to process
        /// </summary>
        private void OnMacCompleted(object source, EventArgs args)
        {
            // Runs on the engine's completion event and only signals Done; no results are touched
            // here.
            Trace.WriteLineIf(_debug.TraceInfo, "OnMacCompleted", _name);
            // Signal to the state machine that the Mac is completed
            this.SignalMeasControlEv(BriroDor.Application.MeasControlEv.Done);
        }

        /// <summary>
        /// Abort 
        /// </summary>
        /// <param name="lastState"></param>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // Only the engine is aborted; the previous state is not consulted and no parameters
            // change.
            _MacMeas.Abort();         
        }

        /// <summary>
        /// call Mac for acquisition
        /// </summary>
        protected override void OnAcquisition()
        {
            // The buffer count is one more than the average counter, e.g. counter 0 gives 1 buffer
            // and counter 9 gives 10.
            _MacMeas.BufferCount = _dataDictionary.SafeGet<IIntParameter>("Average Counter").Value + 1;
            // Cleared before executing, so the following results pass reads fresh engine results.
            _RestartPendingState = false;

            _MacMeas.Execute();
        }

        /// <summary>
        /// Compares the lower edge of the analysis band with 10 MHz. For example, center 12 MHz
        /// with TIM_InfoBw 6 MHz gives 12 - 3 = 9 MHz, so the method returns true; an edge of
        /// exactly 10 MHz returns false.
        /// </summary>
        protected override bool IsACFrequencyLowerThan10MHz()
        {
            IFrequencyParameter centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter infoBw = _dataDictionary.SafeGet<IFrequencyParameter>("TIM_InfoBw");
            double minFreq = centerFreq.Value - infoBw.Value / 2;

            if (minFreq < 10000000.0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handle Measstate.process_results
        /// go thru all the streams get the result and updates the UI
        /// </summary>
        protected override void OnProcessResults()
        {            
            // Status bits are copied from the engine before the lock is taken.
            _statusBitsManager.SetStatusBits(((MacIQMeasBase)_MacMeas).StatusBits);
            lock (_lockValue)
            {
                // When a restart is pending, engine results are skipped, and Go republishes the
                // previously copied trace; the metric parameters keep their earlier values.
                if (_RestartPendingState)
                {
                    _RestartPendingState = false;
                }
                else
                {
                    _ResultsGenerator.GetMacResults();
                }
                _ResultsGenerator.Go();
                
                // set TIM_ResultsUpdated to publish results and clear the dirty marker
                IBooleanParameter results = _dataDictionary.SafeGet<IBooleanParameter>("TIM_ResultsUpdated");
                results.Value = true;
                IBooleanParameter dirtyMarker = _dataDictionary.SafeGet<IBooleanParameter>("TIM_DirtyMarker");
                dirtyMarker.Value = false;
            }
        }

        /// <summary>
        /// A failure to push parameters into the engine is logged and not rethrown, so engine Setup
        /// still runs with whatever values the engine already holds.
        /// </summary>
        protected override void OnSetup()
        {
            try
            {
                _SetupMac.SetMacOnSetup();
            }
            catch(Exception ex)
            {
                MessageLogger.Instance.Publish("ETCMeas.ResetMacParametersOnSetup", System.Diagnostics.EventLogEntryType.Error, new string[] { ex.Message });
            }
            _MacMeas.Setup();
        }
        #endregion
        #region Resource Management
        /// <summary>
        /// Base resources are prepared first, then the trace buffer, and the engine is enabled
        /// last; ReleaseResources undoes these steps in reverse order.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
            _ResultsGenerator.PrepareResources();

            _MacMeas.Enabled = true;
        }

        public override void ReleaseResources()
        {
            _MacMeas.Enabled = false;
            _ResultsGenerator.ReleaseResources();
            base.ReleaseResources();
        }


        /// <summary>
        /// Clean up allocated resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The engine is disposed only on explicit disposal, but the reference is cleared on
            // both paths before the base class disposes.
            if (disposing && _MacMeas != null)
            {
                _MacMeas.Dispose();   //releases the Semaphores, X & Y traces, and others
            }
            _MacMeas = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Marks results as stale; OnProcessResults clears the marker once new results are
        /// published.
        /// </summary>
        private void DirtyMarker_Update(object sender, EventArgs e)
        {
            IBooleanParameter dirtyMarker = _dataDictionary.SafeGet<IBooleanParameter>("TIM_DirtyMarker");
            dirtyMarker.Value = true;
        }

        /// <summary>
        /// Adapts the event handler signature to AbortAndRestart.
        /// </summary>
        private void DoAbortAndRestart(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

        /// <summary>
        /// After the base preset runs, the electrical attenuation state parameter is enabled again.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);

            IBooleanParameter isPresent = this.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            isPresent.Enabled = true;
        }


        #endregion

        /// <summary>
        /// Returns the generator created in ConstructRelationWithMac; this is null until that call.
        /// </summary>
        public ResultsGenerator ResultsGen
        {
            get { return _ResultsGenerator; }
        }

        /// <summary>
        /// The lock held by OnProcessResults, which is also handed to the result serializer.
        /// </summary>
        public object SyncRoot
        {
            get { return _lockValue; }
        }
        #region Members
        /// <summary>
        /// 4,194,304 points, used both as the engine's acquisition cap and as the size of the trace
        /// copy allocation.
        /// </summary>
        public const int ACQ_POINTS_MEM_LIMIT = 4 * 1024 * 1024;
        protected BriroDor.MAC.EtcTiming _MacMeas;
        protected SetupMac _SetupMac;
        protected ResultsGenerator _ResultsGenerator;
        EtcTimingMeasResultSerializer _xsb;
        object _lockValue;
        AutoResetEvent _MacResetEvent;   // used to wait outside the worker thread for the worker completion.
        DiagAcqParamEventHandlers m_diagAcqParamsEvents;
        ErrorsAndWarningsTable _ErrorsAndWarningsTable;
        private IMessageService _MessageService;
        /// <summary>
        /// When true, OnProcessResults republishes without reading the engine. It is cleared at
        /// initialization, at acquisition and in every results pass.
        /// </summary>
        private bool _RestartPendingState;
        PreselectorParamEvents _preselectorEvents;
		#endregion
    }
}
