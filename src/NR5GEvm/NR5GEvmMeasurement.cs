/*
 * Runs an NR EVM measurement over up to 16 component carriers by driving a MAC NR5GEvm measurement
 * object. Construction registers parameter factories, then builds per-carrier demod dictionaries
 * (MccMeasParamSet{i}) and result dictionaries (MccMeasResultSet{i}) that the settings and results
 * generator read. ConstructRelationWithMac must run before PrepareResources or any state-machine
 * callback, because those use the MAC object and setup helper it creates. On each run, OnSetup
 * clears the abort flag and pushes source and carrier settings to the MAC, and OnAcquisition
 * executes it. The MAC's Completed event signals DataRdy, and its per-carrier trace event forwards
 * the carrier index to the results generator unless an abort came first.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa.Measurement;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Keysight.SA.InstConfInterfaces;
using Xsa.Measurement.Core;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.NR5GEvm
{
    /// <summary>
    /// Also acts as the IDataProviders service, registered in InterfaceDictionary at the end of
    /// Initialize.
    /// </summary>
    public class NR5GEvmMeasurement : MeasurementBase, BriroDor.Measurements.Common.IDataProviders
    {
        /// <summary>
        /// Bounds the per-carrier parameter and result dictionaries and the selected-carrier
        /// provider; MaxNumberOfAcqPoints sizes the results' reusable buffers.
        /// </summary>
        public const int MaxCarrierNum = 16;
        public const int MaxNumberOfAcqPoints = 4000000;
        BriroDor.MAC.NR5GEvm _macMeas;
        Common.MccMeasMacSetupHelper _macSetupHelper;
        private SetupAssistant _setupAssistant;

        private NR5GEvmDemodSettings _demodSettings;
        private NR5GEvmComponentCarrierSettings _ccSettings;
        private NR5GEvmResultsGenerator _resultsGenerator;

        private TriggerParamEvents _triggerParamEvents = null;
        private DiagAcqParamEventHandlers _diagAcqParamsEvents = null;
        private IUiDataProvider<IDataDictionary> _activeCcDataProvider = null;

        /// <summary>
        /// Starts true so that trace updates are ignored until the first OnSetup clears it.
        /// </summary>
        private bool _isAborted = true;

        public NR5GEvmMeasurement(String displayName, String scpiName, IApplication parent,IMeasConfig measConfig)
            : base(displayName, parent, measConfig)
        {
            this.ScpiName = scpiName;
            this.DisplayName = displayName;

            // Initialize runs before _measReadFetch is created; the 8 passed below matches the
            // modulus that UpdateMeasReadFetchData uses to split an index.
            Initialize();

            _measReadFetch = new MeasReadFetch(this.ScpiName, 8, true, UpdateMeasReadFetchData);
        }

        protected override void Initialize()
        {
            // InitializeDataObjects must run first: it creates MccMeasParamSet0, read by the demod
            // settings, and _diagAcqParamsEvents, configured below.
            base.Initialize();
            InitializeDataObjects();
            InitializeSerializers();

            // Demod and component-carrier settings are bound to carrier 0's dictionaries.
            _demodSettings = new NR5GEvmDemodSettings((IDataDictionary)DataDictionary["MccMeasParamSet0"]);
            _ccSettings = new NR5GEvmComponentCarrierSettings(DataDictionary, 0);
            _resultsGenerator = new NR5GEvmResultsGenerator(DataDictionary, ArrayManagerObserver);

            _diagAcqParamsEvents.PhysicsSourceLocationType = PhysicsEnums.LocationType.Local;
            _diagAcqParamsEvents.SignalInput = global::BriroDor.Types.SignalInput.MainRF;
            _diagAcqParamsEvents.UpdateDiagAcqData += DiagDataAcqParamGroup_UpdateDiagAcqData;

            InterfaceDictionary.Add(typeof(BriroDor.Measurements.Common.IDataProviders), this);
        }

        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
        }

        private void InitializeDataObjects()
        {
            // The active IF database is stored before any factory is added.
            DataDictionary["ActiveIFDB"] = new ActiveIFDatabase(DataDictionary, IFPathSelection.WidebandIF, MeasConfig.SupportAuxWB);

            using (var factoryManager = new StateFactoryManager(this.DataDictionary, ScpiExtender))
            {
                factoryManager.Add(new SenseStateFactory(), true);
                factoryManager.Add(new AmplitudeStateFactory(), true);
                factoryManager.Add(new AttenParamFactory(DataDictionary), true);
                factoryManager.Add(new FeGainStateFactory(DataDictionary), true);

                // These defaults are set only after the preceding factories have been added,
                // overriding what they set up; the auto flag is turned off as well as the value.
                var useMechAttenAuto = DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto");
                useMechAttenAuto.DefaultValue = false;
                useMechAttenAuto.Value = false;

                factoryManager.Add(new MeasSetupStateFactory(), true);
                factoryManager.Add(new NR5GCommon.NR5GSharedCarrierParamsStateFactory(this , supportBBIQ: true , supportExtMixing: true), true);
                factoryManager.Add(new NR5GCenterFreqParamFactory(DataDictionary), true);
                factoryManager.Add(new PreselectorParamStateFactory(DataDictionary), true);
                factoryManager.Add(new MicrowavePathStateFactory(DataDictionary), true);
                factoryManager.Add(new PhaseNoiseOptionStateFactory(DataDictionary, ScpiName, false), true);
                // The phase noise option is pinned to 2 with auto disabled.
                var pnOpt = DataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
                pnOpt.DefaultValue = 2;
                pnOpt.Value = 2;
                var pnOptAuto = DataDictionary.SafeGet<IBooleanParameter>("Phase Noise Opt Auto");
                pnOptAuto.DefaultValue = false;
                pnOptAuto.Value = false;
                CreateTriggerParams(factoryManager);
                factoryManager.Add(new BBIQRangeParamFactory(DataDictionary, false, ScpiName), true);
                factoryManager.Add(new DiagAcqParamFactory(DataDictionary, ScpiName), true);
                // Created after DiagAcqParamFactory has been added, inside the same factory
                // manager scope.
                this._diagAcqParamsEvents = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);                
            }


            // Per-carrier dictionaries are built after the factory manager has been disposed.
            CreateDemodParameters();
            CreateResultFactories();
        }

        private void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            // Immediate is the only default trigger source offered here.
            factoryManager.Add(new TriggerParamFactory(
                DataDictionary,
                ScpiName,
                useVideoTrigger: true,
                useRfBurstLevelRelative: true,
                supportsBBIQ: MeasConfig.SupportBBIQ,
                defaultTrigSource: new TriggerSource[] { TriggerSource.Immediate }, //MCC Meas doesn't support other trigger sources yet
                defaultTimerSyncSource: PeriodTrigSyncSource.Immediate,
                defaultAutoTrigState: false,
                supportTriggerHoldoffType: true,
                supportTvTrigger: false),
                true);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }

        private void CreateDemodParameters()
        {
            // Entry i of the mirror-spectrum array is added under its own key to carrier i's
            // parameter set, so the array must hold at least MaxCarrierNum entries.
            var ccIndicesHolder = DataDictionary.SafeGet<BooleanParameterArray>("ModeDemodMirrorSpectrumArray");
            for (var i = 0; i < MaxCarrierNum; i++)
            {
                DataDictionary data = new DataDictionary($"MccMeasParamSet{i}")
                {
                    Parent = this.DataDictionary
                };
                var factory = new DemodSetupStateFactory();
                // The factory fills the new dictionary, which is then attached to the parent under
                // its name before the factory is disposed.
                DataCollector.Collect(factory,data, false,ScpiExtender);
                DataDictionary.Add(data.Name,data);
                factory.Dispose();

                data.Add(ccIndicesHolder[i].Key,ccIndicesHolder[i]);
            }
        }

        private void CreateResultFactories()
        {
            for (var ccIndex = 0; ccIndex < MaxCarrierNum;  ccIndex++)
            {
                DataDictionary data = new DataDictionary($"MccMeasResultSet{ccIndex}")
                {
                    Parent = this.DataDictionary
                };
                // Unlike the demod factory, the results factory is built with the parent
                // dictionary and SCPI name.
                var factory = new ResultsStateFactory(DataDictionary, ScpiName);
                DataCollector.Collect(factory, data, false, ScpiExtender);
                DataDictionary.Add(data.Name, data);
                factory.Dispose();
            }
        }

        private void InitializeSerializers()
        {
            // Registered under MccMeasCarrierSetup, the same container type that LoadCCSetupParams
            // imports through the save/recall service.
            var carrierSetupSerializer = new NR5GEvmCarrierSetupSerializer(this);
            this.DataSerializers.Add(DataContainerType.MccMeasCarrierSetup, carrierSetupSerializer);
        }

        /// <summary>
        /// Must be called before PrepareResources and OnSetup, which use _macMeas and
        /// _macSetupHelper; the setup helper also needs the settings created in Initialize.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            IPhysicsRequestFactories requestFactory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            var meas = MacMetaFactory.Create();
            // The MAC object is created by type name and cast, so the factory must return an
            // NR5GEvm instance.
            _macMeas = (BriroDor.MAC.NR5GEvm)meas.CreateMeasurement("BriroDor.MAC.NR5GEvm", appName, "MeasScience");
            _macMeas.AddParentArrayManagerObserver(ArrayManagerObserver);
            _macMeas.PhysicsServerLocation = requestFactory.HostName;
            _macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            _macMeas.PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            _macMeas.Initialize();
            _macSetupHelper = new Common.MccMeasMacSetupHelper(this, this._macMeas, new NR5GEvmCarrierSetupHelper(DataDictionary, _macMeas, _demodSettings, _ccSettings));

            _setupAssistant = new SetupAssistant(this, this._macMeas);

            // RF input power ranging is added to the setup assistant only when the instrument
            // reports it available.
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                _setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }
        }

        #region SCPI

        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                AddRecallScpi(theTree, "MMEMory:LOAD", "SETup", LoadCCSetupParams);
            }
        }

        /// <summary>
        /// Adds a child node under parent_mnemonic that takes a carrier enum (default CC0) then a
        /// file name (default empty) and passes both to action in that order.
        /// </summary>
        private void AddRecallScpi(ScpiTree theTree, string parent_mnemonic, string mnemonic, Action<MccMeasComponentCarrier,string> action)
        {
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                var node = theTree.FindNode(parent_mnemonic);
                var fileName = new StringDataElement(string.Empty);
                var index = new EnumDataElement(MccMeasComponentCarrier.CC0);
                var action_commandUIAction_mdata = new CommandUIAction(action, null, index, fileName);
                var parameter_fileName = new StringParameter(fileName);
                var parameter_index = new EnumParameter(index);
                var command = new ScpiCommand(new ScpiParameter[] { parameter_index, parameter_fileName}, action_commandUIAction_mdata);
                node.AddChild(new ScpiNode(mnemonic, command, null));
            }
        }

        #endregion SCPI

        /// <summary>
        /// Stops the measurement, imports the carrier setup for the chosen carrier from the file,
        /// then restarts; Start runs even when no save/recall service is found.
        /// </summary>
        private void LoadCCSetupParams(BriroDor.Types.MccMeasComponentCarrier ccSetupParamsIndex, String fileName)
        {
            this.Stop();

            ISaveRecallService saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();
            if (null != saveRecallService)
            {
                saveRecallService.DoImportDataFromFile(fileName, DataContainerType.MccMeasCarrierSetup, (int)ccSetupParamsIndex);
            }

            this.Start();
        }

        public override void PrepareResources()
        {
            base.PrepareResources();
            // Segments are allocated before handlers are attached and the MAC is enabled, so the
            // first trace update has buffers to write into.
            AllocArraySegments();
            // Handlers are attached here and detached in ReleaseResources.
            _macMeas.Completed += OnMacCompleted;
            _macMeas.DoTraceUpdateOnChanged += DoUpdateTraceOnChanged;
            _macMeas.Enabled = true;
            _triggerParamEvents.PrepareResources();
        }

        public override void ReleaseResources()
        {
            base.ReleaseResources();
            // Teardown clears trace references, disables the MAC, and then detaches the handlers
            // attached in PrepareResources.
            ClearArraySegmentReference();
            _macMeas.Enabled = false;
            _macMeas.Completed -= OnMacCompleted;
            _macMeas.DoTraceUpdateOnChanged -= DoUpdateTraceOnChanged;
        }

        private void AllocArraySegments()
        {
            _resultsGenerator.AllocArraySegments();
        }

        private void ClearArraySegmentReference()
        {
            _resultsGenerator.ClearArraySegmentReference();
        }

        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // The flag is set before the MAC abort so that trace updates arriving after it are
            // dropped by DoUpdateTraceOnChanged.
            _isAborted = true;
            _macMeas.Abort();
        }

        protected override void OnSetup()
        {
            // Cleared before setup so that trace updates from this run are accepted.
            _isAborted = false;
            SetupMacParameters();
        }

        protected void SetupMacParameters()
        {
            // The MAC data source comes from the diagnostic acquisition settings.
            _macMeas.DataSourceLocation = _diagAcqParamsEvents.PhysicsSourceLocation;
            _macMeas.DataSourceLocationType = _diagAcqParamsEvents.PhysicsSourceLocationType;
            _macMeas.DataSourceSimulationType = _diagAcqParamsEvents.SimulationType;

            InputOutputUtility.SetOutputValues(_dataDictionary, _macMeas);

            //Execute all scheduled setters and applier for NR component carrier
            _macSetupHelper.Execute();
            _macMeas.Setup();
        }

        protected override void OnAcquisition()
        {
            _macMeas.Execute();
        }

        private void OnMacCompleted(object sender, EventArgs e)
        {
            // Completion only signals DataRdy; per-carrier results are produced in
            // DoUpdateTraceOnChanged as each carrier's trace changes.
            SignalMeasControlEv(MeasControlEv.DataRdy);
        }

        private void DoUpdateTraceOnChanged(int ccIndex)
        {
            //Catch if we are getting stale MAC data after an Abort has been sent.
            //This will keep the traces and demod data from looking odd
            if (_isAborted)
                return;

            _resultsGenerator.Go(_macMeas, ccIndex);
        }

        protected override void OnProcessResults()
        {
        }

        /// <summary>
        /// Index 0 returns NaN. Otherwise (index-1)%8 picks the result type and (index-1)/8 picks
        /// the block, and only block 0 returns data: index 3 gives type 2 in block 0, while index 9
        /// gives block 1 and returns NaN.
        /// </summary>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            if (index == 0)
                return new SAListValue<float>(float.NaN);

            var resultType = (index - 1) % 8;
            if (resultType == -1) resultType = 7;
            index = (index - 1) / 8;
            if (index == 0)
            {
                return _resultsGenerator.GetErrorSummaryResults(resultType);
            }

            return new SAListValue<float>(float.NaN);
        }

        public IUiDataProvider<IDataDictionary> ActiveCcDataProvider
        {
            get 
            {
                return LazyInitializer.EnsureInitialized(ref _activeCcDataProvider, () =>
                {
                    // Built once on first access; it maps a carrier index to its parameter set
                    // name, so index 3 selects "MccMeasParamSet3".
                    return SelectedCcDataProvider.NewProvider(DataDictionary, "SelectedComponentCarrier", MaxCarrierNum, (ccIndex) => $"MccMeasParamSet{ccIndex}");
                });
            }
        }
    }
}
