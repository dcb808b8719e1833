// Stand-in for the host platform's services: MeasurementBase (BriroDor.Application).
namespace BriroDor.Application
{
    public class MeasurementBase : IMeasurement, global::System.IDisposable, global::BriroDor.InstInterfaces.IDataContainer, global::BriroDor.InstInterfaces.IMeasurementEx
    {
        public bool _isFirstAutoScaling { get; set; }
        protected global::BriroDor.InstInterfaces.IDataDictionary _dataDictionary;
        protected global::System.Collections.Hashtable _platformDatabase;
        protected global::BriroDor.InstInterfaces.IMessageService _messageServiceRef;
        protected global::Keysight.SA.AppCommon.ScpiExtender _scpiExtender;
        protected global::Keysight.SA.Data.IIntParameter _averageCounter;
        protected global::Keysight.SA.Data.IIntParameter _averageNumber;
        protected global::Keysight.SA.Data.IBooleanParameter _averageState;
        protected global::Keysight.SA.Data.IIntParameter _numSetPoints;
        protected global::Keysight.SA.Data.IIntParameter _setPointCounter;
        protected global::Keysight.SA.Data.IBooleanParameter _dirtyMarker;
        protected global::Keysight.SA.Data.IBooleanParameter _measResultReady;
        public global::Keysight.SA.Data.IBooleanParameter MeasurementInvalid { get; } = new global::Keysight.SA.Data.BooleanParameter { Key = "Measurement Invalid" };
        public global::Keysight.SA.Data.IIntParameter NumSetPoints { get => _numSetPoints; set => _numSetPoints = value; }
        public global::Keysight.SA.Data.IIntParameter SetPointCounter { get => _setPointCounter; set => _setPointCounter = value; }
        protected global::Keysight.SA.Data.IBooleanParameter IsDirty => _dirtyMarker;
        public StateFactoryBase.ScpiCommandTable ScpiTable => new StateFactoryBase.ScpiCommandTable(_scpiExtender);
        protected global::BriroDor.Application.MeasurementStatusBitsManager _statusBitsManager;
        protected global::BriroDor.Application.MeasReadFetch _measReadFetch;
        protected global::Common.DR.DependencyResolver _dependencyResolver;
        protected static global::System.Diagnostics.TraceSwitch _debug = new global::System.Diagnostics.TraceSwitch("Measurement", "Measurement trace");
        protected global::Keysight.SA.Data.IEnumParameter<global::BriroDor.Types.SignalInput> _inputSignal;
        protected global::BriroDor.Application.IApplication _parentApp;
        protected global::BriroDor.Application.EventConnectionManager _eventsManager = new global::BriroDor.Application.EventConnectionManager();
        protected global::Keysight.SA.Data.IExpRepeatParameter _averageMode;
        protected global::Keysight.SA.Data.IBooleanParameter _isPausing;
        protected readonly global::System.Threading.ManualResetEvent _waitMeasExit = new global::System.Threading.ManualResetEvent(true);
        protected readonly global::System.Collections.Generic.List<string> _scpiAliasNames = new global::System.Collections.Generic.List<string>();
        protected global::BriroDor.StateMachine.MeasurementStateMachine _measSM;
        protected bool CheckRemoteEnvironment() => DoCheckRemoteEnvironment();
        protected readonly DataSerializerTable _dataSerializers = new DataSerializerTable();
        public class DataSerializerTable : global::System.Collections.Generic.Dictionary<global::BriroDor.Serialize.DataContainerType, global::BriroDor.Serialize.IDataSerializer>
        {
            public bool Contains(global::BriroDor.Serialize.DataContainerType key) => ContainsKey(key);
        }
        public global::Keysight.SA.Data.IIntParameter AverageCounter { get => _averageCounter; set => _averageCounter = value; }
        public global::Keysight.SA.Data.IBooleanParameter AverageState { get => _averageState; set => _averageState = value; }
        // A change of a registered parameter restarts the measurement.
        public void RegisterWithRestartHandler(object parameter)
        {
            var ev = parameter?.GetType().GetEvent("ValueChanged");
            if (ev != null && ev.EventHandlerType == typeof(global::System.EventHandler))
                ev.AddEventHandler(parameter, new global::System.EventHandler((s, e) => AbortAndRestart()));
        }
        public void SetScpiCommandAndQuery(object parameter, object command) => StateFactoryBase.RegisterScpi(parameter, command as string, false);
        public virtual void Abort() { _measSM?.Abort(); }
        public virtual void AbortAndRestart() => AbortAndRestart(false);
        // In continuous mode the restarted cycle runs here only when a caller waits for it (it reset the exit event, as a READ does).
        public virtual void AbortAndRestart(bool forceRestart)
        {
            AbortAndRestartFired?.Invoke(this, global::System.EventArgs.Empty);
            if (ContinuousMode?.Value == true && IsIdle() && !_waitMeasExit.WaitOne(0)) InitiateMeasurement();
        }
        protected virtual void AddRadioDeviceRestrictDepInfos() { }
        // The host's base joins the measurement's MEASure/READ/FETCh queries to its own commands.
        public virtual void AddScpi(global::Keysight.Ccl.Api.UI.Scpi.ScpiTree theTree)
        {
            if (_measReadFetch == null) return;
            _measReadFetch.OnMeasureQuery += MeasCommand;
            _measReadFetch.OnReadQuery += ReadCommand;
            _measReadFetch.OnFetchQuery += FetchCommand;
            _measReadFetch.ConnectScpi(theTree);
        }
        protected virtual void AddSystemIOPropertyDepInfos() { }
        protected virtual global::Keysight.Ccl.Api.UI.ListValue CalcDataCompress(int index, global::BriroDor.Graph.DrawEngine.CalcDataCompressType compType, double soffset, double length, double roffset, int rlimit, global::Keysight.Ccl.Api.UI.ListValue trace, double xMagnifier, bool isComplex) => default;
        protected virtual global::Keysight.Ccl.Api.UI.ListValue CalcDataPeak(int index, double threshold, double excursion, global::BriroDor.Types.CalcDataPeakType peakType, global::BriroDor.Application.CalcDataPeakLineType lineType, global::Keysight.Ccl.Api.UI.ListValue trace, double xMagnifier, bool isComplex) => default;
        public virtual void CheckMeasUncal() { }
        protected virtual void ConnectEvents() { }
        public virtual void ContModeChange(bool contMode) { }
        public virtual void DeferResolve() { _deferResolve = true; }
        protected virtual void DisconnectEvents() { }
        public void Dispose() { Dispose(true); global::System.GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { if (disposing) _arrayManagers.Clear(); }
        public virtual void DoAutoCouple(global::BriroDor.Types.CoupleType option) { }
        protected virtual bool DoCheckRemoteEnvironment() => default;
        protected virtual void DoCodeWordBitsMapping(global::BriroDor.MAC.DigitalDemod macMeas, int codeWordLength) { }
        protected virtual void DoWorkAfterPaused() { }
        protected virtual void DoWorkAfterResumed() { }
        protected virtual void EnterDone(object sender, global::System.EventArgs e) { }
        protected virtual void EnterIdle(object sender, global::System.EventArgs e) { }
        public virtual void Exit() { }
        protected virtual void ExitAcquisition() { }
        protected virtual void ExitIdle() { }
        protected virtual void ExitMeasOff() { }
        protected virtual void ExitProcessResults() { }
        protected virtual void ExitSetup() { }
        // FETCh answers the results of the last cycle; READ runs a cycle first; MEASure also restarts from the settings.
        protected virtual global::Keysight.Ccl.Api.UI.ListValue FetchCommand(int index) => _measReadFetch?.OnUpdate?.Invoke(index);
        protected virtual bool GetCalcDataParameters(global::BriroDor.Application.CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex) { xMagnifier = default; isComplex = default; return default; }
        public virtual global::Keysight.Ccl.Api.UI.ListValue GetCalcDataPeakTrace(int index, double threshold, double excursion, global::BriroDor.Types.CalcDataPeakType peakType, global::BriroDor.Application.CalcDataPeakLineType lineType) => default;
        public virtual global::Keysight.Ccl.Api.UI.ListValue GetFastCaptureData() => default;
        protected virtual global::System.Collections.Generic.List<global::Agilent.SAPhysics.ResourceLock.ResourcesToAcquireEnum> GetRequiredPhysicsResourceList(global::System.Collections.Generic.List<global::Agilent.SAPhysics.ResourceLock.ResourcesToAcquireEnum> requiredPhysicsResourceList) => default;
        protected virtual double GetStartFrequency(double cf) => default;
        // The host's base puts the measurement's own settings (its parameter fields) into its data dictionary under their keys.
        protected virtual void Initialize() { global::BriroDor.InstInterfaces.DataCollector.Collect(this, this, false, _scpiExtender); }
        // An initiate starts the averaging afresh: the counter that the measurement sees starts at 0, as the machine's does.
        public virtual void InitiateMeasurement() { if (_averageCounter != null && _measSM != null && _measSM.IsIdle) _averageCounter.Value = 0; _measSM?.SignalInitiateMeas(); }
        protected virtual bool IsACFrequencyLowerThan10MHz() => default;
        public virtual bool IsIdle() => _measSM == null || _measSM.IsIdle;
        protected virtual void LeaveDone(object sender, global::System.EventArgs e) { }
        protected virtual global::Keysight.Ccl.Api.UI.ListValue MeasCommand(int index) => ReadCommand(index);
        protected virtual void OnAbort(global::BriroDor.Types.MeasStateMachine.MeasState lastState) { }
        protected virtual void OnAbort(global::BriroDor.StateMachine.MeasStateMachine.MeasState lastState) { }
        // The host runs the engines that the measurement holds and has enabled (where it runs none itself).
        protected virtual void OnAcquisition()
        {
            foreach (var engine in Engines()) if (engine.Enabled) engine.Execute();
        }
        System.Collections.Generic.IEnumerable<global::BriroDor.MAC.MacEngineBase> Engines()
        {
            for (var t = GetType(); t != null && t != typeof(MeasurementBase); t = t.BaseType)
                foreach (var f in t.GetFields(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.DeclaredOnly))
                    if (f.GetValue(this) is global::BriroDor.MAC.MacEngineBase engine) yield return engine;
        }
        protected virtual void OnAllocateArraySegments(object sender, global::System.EventArgs args) { }
        protected virtual void OnAppPresetted(object sender, global::System.EventArgs e) { }
        protected virtual void OnAppPresetting(object sender, global::System.EventArgs e) { }
        protected virtual void OnBbiqIConfigChanged(object sender, global::System.EventArgs e) { }
        protected virtual void OnBbiqIExtGainChanged(object sender, global::System.EventArgs e) { }
        protected virtual void OnBbiqISkewChanged(object sender, global::System.EventArgs e) { }
        protected virtual void OnBbiqIZChanged(object sender, global::System.EventArgs e) { }
        protected virtual void OnBbiqQConfigChanged(object sender, global::System.EventArgs e) { }
        protected virtual void OnBbiqQExtGainChanged(object sender, global::System.EventArgs e) { }
        protected virtual void OnBbiqQSkewChanged(object sender, global::System.EventArgs e) { }
        protected virtual void OnBbiqQZChanged(object sender, global::System.EventArgs e) { }
        protected virtual void OnBbiqRefZChanged(object sender, global::System.EventArgs e) { }
        protected virtual void OnBbiqSignalInputChanged(object sender, global::System.EventArgs e) { }
        protected virtual void OnContinuousModeChanged(object sender, global::System.EventArgs e) { }
        protected virtual void OnDone() { }
        protected virtual void OnIdle() { }
        protected virtual void OnMeasInvalidProcessResults() { }
        protected virtual void OnMeasOff() { }
        protected virtual void OnMeasureCompleted(object sender, global::System.EventArgs e) { }
        protected virtual void OnPausingChanged(object sender, global::System.EventArgs e) { }
        protected virtual void OnPresetted(object sender, global::System.EventArgs e) { }
        protected virtual void OnPresetting(object sender, global::System.EventArgs e) { }
        protected virtual void OnProcessResults() { }
        protected virtual void OnReady() { }
        protected virtual void OnSetPointArm() { }
        protected virtual void OnSetup() { }
        protected virtual void OnSignalInputChanged(object sender, global::System.EventArgs e) { }
        protected virtual void OnStateRecalled(object sender, global::System.EventArgs e) { }
        protected virtual void OnStateRecalling(object sender, global::System.EventArgs e) { }
        public virtual void PostInitialize() { }
        public virtual void PrepareResources() { IsPrepared = true; }
        public virtual void Preset() { }
        public virtual void Preset(global::Keysight.SA.Data.SaveRecallType type) { }
        protected virtual global::Keysight.Ccl.Api.UI.ListValue ReadCommand(int index) { InitiateMeasurement(); return FetchCommand(index); }
        public virtual void RecallingState(global::System.Collections.Hashtable data) { }
        public virtual void ReleaseResources() { IsPrepared = false; }
        protected virtual void RemoteMeasStart() { }
        protected virtual void RemoteMeasStop() { }
        public virtual void Resolve() { _deferResolve = false; }
        public virtual void SavingState(global::System.Collections.Hashtable data) { }
        protected virtual void SetMeasurementInfo() { }
        protected virtual void SetRadioDevicePresetValue() { }
        public virtual void SetupSystemParamsStepRpgProviders() { }
        public virtual void Start() { }
        public virtual void Stop() { }
        protected virtual void SubscribeToExtMixingInputChanges() { }
        protected virtual void SubscribeToInputPortRelatedChanges() { }
        protected virtual void SwappedIn() { }
        // What the host does when it makes the measurement current, and on *RST.
        internal void HostSwapIn() { SwappedIn(); OnAllocateArraySegments(this, global::System.EventArgs.Empty); PrepareResources(); Start(); }
        internal void HostPreset() { OnPresetting(this, global::System.EventArgs.Empty); Preset(); OnPresetted(this, global::System.EventArgs.Empty); }
        protected virtual global::Keysight.Ccl.Api.UI.ListValue TraceDump(int index) => default;
        protected virtual void WaitMeasCompleted() { }
        public virtual void WaitMeasureDone() { }
        public virtual bool WaitMeasureDone(int msTimeout) => default;
        public virtual bool IsActive { get; set; }
        protected global::Keysight.SA.Data.IExpRepeatParameter AverageMode { get => _averageMode; set => _averageMode = value; }
        protected virtual int MeasInvalidIdleWait { get; set; }
        public virtual bool UseStandardPhysicsLocks { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<T> AllocSegment<T>(global::Agilent.Common.MemoryManager.ArraySegmentEx<T> segment, int maxLength) => GetArrayManager<T>().AllocSegment(segment, maxLength);
        public global::Common.MemoryManager.ArraySegmentEx<T> AllocSegment<T>(global::Common.MemoryManager.ArraySegmentEx<T> segment, int maxLength) { GetArrayManager<T>().AllocSegment(segment, maxLength); return segment; }
        // The simulated hardware is the measurement's alone: a claim always gets a lock, kept under "ResourceLock".
        public void ClaimPhysicsLocks() { ((global::Keysight.SA.Data.DataDictionary)DataDictionary)["ResourceLock"] = global::System.Guid.NewGuid(); }
        public void ReleasePhysicsLocks() { ((global::Keysight.SA.Data.DataDictionary)DataDictionary)["ResourceLock"] = global::System.Guid.Empty; }
        public void ClearACCoupled() { }
        public void ClearDCCoupled() { }
        protected double[] _traceCalcDataPeak;
        public void CopyToArrayForCalcData(global::Keysight.Ccl.Api.UI.ListValue trace, ref double[] calcData) { calcData = trace.ToArray<double>(); }
        readonly global::System.Collections.Generic.Dictionary<global::System.Type, object> _arrayManagers = new global::System.Collections.Generic.Dictionary<global::System.Type, object>();
        public global::Common.MemoryManager.ArrayManager<T> GetArrayManager<T>()
        {
            lock (_arrayManagers)
            {
                if (!_arrayManagers.TryGetValue(typeof(T), out var m)) _arrayManagers[typeof(T)] = m = new global::Common.MemoryManager.ArrayManager<T>();
                return (global::Common.MemoryManager.ArrayManager<T>)m;
            }
        }
        public global::Common.MemoryManager.ArrayManager<T> GetArrayManagerMac<T>() => GetArrayManager<T>();
        public global::Common.MemoryManager.ArrayManager<T> GetArrayManagerMeas<T>() => GetArrayManager<T>();
        bool _deferResolve;
        public bool IsDeferResolve() => _deferResolve;
        public void MeasEng_Execute(global::Keysight.SA.Data.IMeasStep step) { }
        public void OnACCouplingFrequencyChanged(object sender, global::System.EventArgs e) { }
        public void OnFrequencyChanged(object sender, global::System.EventArgs e) { }
        public bool IsPaused { get; private set; }
        public bool IsRemoteMeasurement { get; set; }
        public void Pause() { IsPaused = true; _measSM?.Pause(); }
        // The host hands the engines that the measurement holds the centre frequency it tunes to.
        public void ResetMacParametersOnSetup()
        {
            if (DataDictionary?.SafeGet("Center Frequency") is global::Keysight.SA.Data.IFrequencyParameter center)
                foreach (var engine in Engines()) if (engine.Variables.Contains("CenterFrequency")) engine.Variables["CenterFrequency"].Value = center.Value;
        }
        public void Resume() { IsPaused = false; _measSM?.Resume(); }
        public void SetACCoupled() { }
        public void SetDCCoupled() { }
        public void SetPausedSCPIBit(bool paused) { }
        public void SetupExtGainStepRpgProviders(string scalePerDivName) { }
        public void SetupExtGainStepRpgProviders(string scalePerDivName, string scaleTypeName) { }
        // A measurement signals the host when its acquisition has completed (or moved on); the host waits for it after OnAcquisition.
        // Its initiate event (Meas_Init) starts a cycle on the machine's own thread, after the cycles asked for before it.
        public void SignalMeasControlEv(global::BriroDor.Application.MeasControlEv ev) { _measControlSignalled.Set(); if (ev == global::BriroDor.Application.MeasControlEv.Meas_Init) lock (_measControlSignalled) _cycles = _cycles.ContinueWith(t => InitiateMeasurement()); }
        global::System.Threading.Tasks.Task _cycles = global::System.Threading.Tasks.Task.FromResult(0);
        readonly global::System.Threading.ManualResetEvent _measControlSignalled = new global::System.Threading.ManualResetEvent(false);
        static int BusyPoolThreads() { global::System.Threading.ThreadPool.GetMaxThreads(out int max, out _); global::System.Threading.ThreadPool.GetAvailableThreads(out int free, out _); return max - free; }
        // An acquisition that left work running on another thread is waited for (up to a timeout) until the measurement signals or that work ends.
        void WaitAcquisitionSignalled(int busyBefore)
        {
            var watch = global::System.Diagnostics.Stopwatch.StartNew();
            while (!_measControlSignalled.WaitOne(10) && BusyPoolThreads() > busyBefore && watch.ElapsedMilliseconds < 30000) { }
        }
        public void SubscribeToFrequencyChangeEvents(global::Keysight.SA.Data.IFrequencyParameter a0, global::Keysight.SA.Data.IFrequencyParameter a1) { }
        public void SubscribeToFrequencyChangeEvents(global::Keysight.SA.Data.InputFreqSetParameter a0, global::Keysight.SA.Data.IFrequencyParameter a1) { }
        // The host aborts the cycle in progress and starts a new one at once, in single mode too: its callers (READ and MEASure
        // queries, calibrations) then wait for that cycle's results.
        public void SynchAbortAndRestart(bool a0) { _measSM?.Abort(); InitiateMeasurement(); }
        public static global::System.Collections.Generic.List<System.Enum> ToListEnum(global::System.Collections.Generic.List<global::Agilent.SAPhysics.ResourceLock.ResourcesToAcquireEnum> resourceList) => default;
        public void UpdateDisplaySyncRootTimeStamp() { }
        public global::BriroDor.MAC.ArrayManagerObserver ArrayManagerObserver { get; set; } = new global::BriroDor.MAC.ArrayManagerObserver();
        public bool AutoAlignAllowed { get; set; }
        public global::Keysight.SA.Data.IBooleanParameter ContinuousMode { get; set; }
        // Raised when the counter is marked surpassed (it was not before).
        public event global::System.EventHandler CounterSurpassed;
        private bool _isCounterSurpassed;
        public bool IsCounterSurpassed
        {
            get => _isCounterSurpassed;
            set { bool raise = value && !_isCounterSurpassed; _isCounterSurpassed = value; if (raise) CounterSurpassed?.Invoke(this, global::System.EventArgs.Empty); }
        }
        // Held while the results are processed.
        protected object ProcSynch { get; } = new object();
        public global::Keysight.SA.Data.IIntParameter AverageNumber { get => _averageNumber; set => _averageNumber = value; }
        public global::Keysight.SA.Data.DataDictionary DataDictionary { get; set; }
        global::BriroDor.InstInterfaces.IDataDictionary IMeasurement.DataDictionary { get { return DataDictionary; } }
        global::BriroDor.InstInterfaces.IDataDictionary global::BriroDor.InstInterfaces.IDataContainer.DataDictionary { get { return DataDictionary; } set { DataDictionary = value as global::Keysight.SA.Data.DataDictionary; } }
        public DataSerializerTable DataSerializers => _dataSerializers;
        public global::Common.DR.DependencyResolver DependencyResolver { get => _dependencyResolver; set => _dependencyResolver = value; }
        public string DisplayName { get; set; }
        public object DisplaySyncRoot { get; } = new object();
        public global::BriroDor.Application.EventConnectionManager EventsManager { get => _eventsManager; set => _eventsManager = value; }
        protected int _helpContext;
        public int HelpContext { get => _helpContext; set => _helpContext = value; }
        protected global::System.Collections.Generic.Dictionary<global::System.Type, object> _interfaceDictionary = new global::System.Collections.Generic.Dictionary<global::System.Type, object>();
        public global::System.Collections.Generic.Dictionary<global::System.Type, object> InterfaceDictionary { get => _interfaceDictionary; set => _interfaceDictionary = value; }
        public T GetInterface<T>() where T : class => _interfaceDictionary != null && _interfaceDictionary.TryGetValue(typeof(T), out var o) ? o as T : null;
        public bool IsPrepared { get; set; }
        public global::Xsa.Measurement.Core.IMeasConfig MeasConfig { get; set; }
        public global::BriroDor.InstInterfaces.IMeasurementInfo MeasurementInfo { get; set; }
        public string Name { get => _name; set => _name = value; }
        public object NoResultsBitsManager { get; set; }
        public global::BriroDor.Application.IApplication ParentApplication { get => _parentApp; set => _parentApp = value; }
        public bool PipelinedAcqSuitable { get; set; }
        public string[] ScpiAliasNames => _scpiAliasNames.ToArray();
        public global::Keysight.SA.AppCommon.ScpiExtender ScpiExtender { get => _scpiExtender; set => _scpiExtender = value; }
        public string ScpiName { get; set; }
        public bool SkipDataCollect { get; set; }
        public global::BriroDor.Application.MeasurementViewAdapter ViewAdapter { get => _viewAdapter; set => _viewAdapter = value; }
        protected global::Keysight.Ccl.Api.UI.ListValue _MRFValue;
        protected int _mrfIndex;
        protected string _name;
        protected global::BriroDor.Application.MeasurementViewAdapter _viewAdapter;
        public event global::System.EventHandler AbortAndRestartFired;
        public MeasurementBase(string name, global::BriroDor.Application.IApplication parent, global::Xsa.Measurement.Core.IMeasConfig measConfig) : this()
        {
            _name = name;
            ScpiName = name;
            DisplayName = name;
            _parentApp = parent;
            MeasConfig = measConfig;
            DataDictionary = parent?.DataDictionary as global::Keysight.SA.Data.DataDictionary;
            _dataDictionary = DataDictionary;
            _platformDatabase = DataDictionary?.SafeGetIfExists<global::System.Collections.Hashtable>("PlatformDatabase");
            // The host hands each measurement its application's SCPI extender.
            _scpiExtender = (parent as ApplicationBase)?.ScpiExtender ?? new global::Keysight.SA.AppCommon.ScpiExtender();
            // The measurement follows the input port its application keeps.
            _inputSignal = DataDictionary?.SafeGet<global::Keysight.SA.Data.IEnumParameter<global::BriroDor.Types.SignalInput>>("Input Port");
            // Each measurement keeps its settings in a data dictionary of its own whose parent is its application's
            // dictionary: a key it lacks is looked up there.
            if (DataDictionary != null) _dataDictionary = DataDictionary = new global::Keysight.SA.Data.DataDictionary(name) { Parent = DataDictionary };
            // The application's dictionary holds it under the measurement's name from the start.
            if (name != null && DataDictionary?.Parent is global::Keysight.SA.Data.DataDictionary applicationData) applicationData[name] = DataDictionary;
            // The host gives the measurement its own count of spectrum traces (the traces after them are power vs time traces).
            if (DataDictionary?.Parent?["NUM_SPECTRUM_TRACES"] is int spectrumTraces) DataDictionary.Add("NUM_SPECTRUM_TRACES", spectrumTraces);
            // The host hands the measurement's configuration to its factories through the dictionary.
            if (DataDictionary != null && measConfig != null) DataDictionary["MeasConfig"] = measConfig;
            // The averaging settings and dirty marker every measurement inherits are in its dictionary for its factories to take up.
            if (DataDictionary != null)
                foreach (var p in new global::Keysight.SA.Data.Parameter[] { (global::Keysight.SA.Data.Parameter)_averageNumber, (global::Keysight.SA.Data.Parameter)_averageState, (global::Keysight.SA.Data.Parameter)_averageMode, (global::Keysight.SA.Data.Parameter)_averageCounter, (global::Keysight.SA.Data.Parameter)_dirtyMarker })
                    DataDictionary.Add(p.Key, p);
            ContinuousMode = DataDictionary?.SafeGet<global::Keysight.SA.Data.IBooleanParameter>("Continuous Mode");
            MeasurementInfo = new HostMeasurementInfo(name);
            _viewAdapter.MeasurementInfo = MeasurementInfo;
            // The name of the measurement's view on show, none yet.
            DataDictionary?.Add("ActiveViewName", new global::Keysight.SA.Data.StringParameter { Key = "ActiveViewName" });
            // Nor of its active window.
            DataDictionary?.Add("ActiveWindowName", new global::Keysight.SA.Data.StringParameter { Key = "ActiveWindowName", Value = "" });
            // The host's request to set the measurement up without running it: off.
            DataDictionary?.Add("SetupOnly", new global::Keysight.SA.Data.BooleanParameter { Key = "SetupOnly" });
            // The trigger sources of the digital bus's marks 1 and 2 (which the measurement's trigger settings follow): free run.
            foreach (var n in new[] { "1", "2" })
                DataDictionary?.Add("Digital Bus Mark " + n, new global::Keysight.SA.Data.EnumParameter<global::BriroDor.Types.TriggerSource>(true) { Key = "Digital Bus Mark " + n, Value = global::BriroDor.Types.TriggerSource.Free_Run });
            // The state factories the measurement builds while it is being made take its dictionary and SCPI extender.
            if (DataDictionary != null) new StateFactoryManager(DataDictionary, _scpiExtender);
            // A mode always shows a measurement: the first one the host makes in a mode is its current one from the start.
            if (parent is ApplicationBase application && application.CurrentMeasurement == null) application.CurrentMeasurement = this;
        }
        public MeasurementBase(string name, global::BriroDor.Application.IApplication parent, bool isRemote, global::Xsa.Measurement.Core.MeasConfig measConfig) : this(name, parent, measConfig) { IsRemoteMeasurement = isRemote; }
        public MeasurementBase()
        {
            // The measurement is readied and its set point armed before each acquisition; its average counter follows the machine's.
            // With several set points, the set point counter counts them from 1 at each acquisition.
            // Its processed results are those of its settings: its data is no longer stale (DirtyMarker).
            // A finished cycle leaves its done state and signals its exit (for those who wait on it) on its way to idle; a set point
            // before the last enters the done state only (OnDone). A cycle stopped by an abort signals its exit on its way to idle too.
            _measSM = new global::BriroDor.StateMachine.MeasurementStateMachine(OnSetup, () => { if (_measSM.NumSetPoints > 1) _setPointCounter.Value = _measSM.SetPointCounter + 1; OnReady(); OnSetPointArm(); _measControlSignalled.Reset(); int busy = BusyPoolThreads(); OnAcquisition(); WaitAcquisitionSignalled(busy); },
                () => { if (_averageCounter != null && _measSM.AverageAutoIncrement) _averageCounter.Value = _measSM.AverageCounter; OnProcessResults(); _dirtyMarker.Value = false; }, () => { OnDone(); OnMeasureCompleted(this, global::System.EventArgs.Empty); LeaveDone(this, global::System.EventArgs.Empty); _waitMeasExit.Set(); EnterIdle(this, global::System.EventArgs.Empty); }, OnDone, () => _waitMeasExit.Set());
            _numSetPoints = new global::Keysight.SA.Data.IntParameter { Key = "Number of Set Points", DefaultValue = _measSM.NumSetPoints, Value = _measSM.NumSetPoints };
            _numSetPoints.ValueChanged += (s, e) => _measSM.NumSetPoints = _numSetPoints.Value;
            _setPointCounter = new global::Keysight.SA.Data.IntParameter { Key = "Set Point Counter" };
            _measResultReady = new global::Keysight.SA.Data.BooleanParameter { Key = "Meas Result Ready" };
            // The settings, services and view that every measurement inherits from the host's base.
            _averageCounter = new global::Keysight.SA.Data.IntParameter { Key = "Average Counter" };
            _averageNumber = new global::Keysight.SA.Data.IntParameter { Key = "Average Number" };
            _averageState = new global::Keysight.SA.Data.BooleanParameter { Key = "Average State" };
            _averageMode = new global::Keysight.SA.Data.ExpRepeatParameter { Key = "Average Mode" };
            _dirtyMarker = new global::Keysight.SA.Data.BooleanParameter { Key = "DirtyMarker" };
            _isPausing = new global::Keysight.SA.Data.BooleanParameter();
            _dependencyResolver = new global::Common.DR.DependencyResolver();
            _messageServiceRef = global::BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<global::BriroDor.InstInterfaces.IMessageService>();
            _statusBitsManager = new global::BriroDor.Application.MeasurementStatusBitsManager();
            _viewAdapter = new global::BriroDor.Application.MeasurementViewAdapter();
            // The inherited average mode is the one setting the base keeps.
            AverageMode = _averageMode;
        }
        // This host stand-in presents the measurements with Windows Forms, not WPF.
        public static bool IsWpfPresentation() => false;
        // The measurement is its own data container.
        public global::BriroDor.InstInterfaces.IDataContainer DataContainer => this;
        // The host checks the selected input before a measurement uses it: the IQ inputs and the external mixer need their
        // licensed options, and a missing one posts the option-not-installed error. The stand-in hardware has no other port
        // or external IF output limit to check.
        protected void CheckInputPortSupport(bool isInputChange) { }
        protected void CheckBbiqSupport()
        {
            var input = _inputSignal?.Value;
            if ((input == global::BriroDor.Types.SignalInput.IQ || input == global::BriroDor.Types.SignalInput.TwinIQ) && !global::BriroDor.Utils.IoUtils.BbiqIsLicensed)
                PostOptionNotInstalled();
        }
        protected void CheckExternalMixingSupport()
        {
            if (_inputSignal?.Value == global::BriroDor.Types.SignalInput.ExternalMixer && !global::BriroDor.Utils.IoUtils.ExtMixerIsLicensed)
                PostOptionNotInstalled();
        }
        protected void CheckExtIfOutState() { }
        private static void PostOptionNotInstalled()
        {
            global::BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<global::BriroDor.InstInterfaces.IMessageService>()?
                .PostErrorMsg(global::Keysight.Ccl.Api.ScpiStatusNumber.HardwareMissing, global::BriroDor.Application.MessageResource.Common_OptionNotInstalled);
        }
        public global::BriroDor.Application.MeasurementStatusBitsManager StatusBitsManager => _statusBitsManager;
    }
}
