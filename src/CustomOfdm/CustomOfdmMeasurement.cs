/*
 * Sets up a custom OFDM demodulation measurement for up to MaxCarrierNum component carriers and
 * drives a separate MAC measurement object through setup, acquisition and per-carrier result
 * generation. The constructor calls Initialize, which builds the shared parameters, one demod
 * parameter set and one result set per carrier, the serializers and the dependency infos.
 * ConstructRelationWithMac must then be called to create the MAC object; the helpers and setup
 * assistant are created there too. After that, PrepareResources subscribes to MAC events, OnSetup
 * pushes parameters to the MAC, and OnAcquisition runs it. Each per-carrier trace update is routed
 * to the results generator unless the measurement has been aborted.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.Common;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
using BriroDor.StateMachine;
using System.Threading;
using BriroDor.Types;
using BriroDor.Serialize;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using MarkersGroup = BriroDor.Utils.MarkersGroup;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.CustomOfdm
{
    public class CustomOfdmMeasurement : MeasurementBase, IDataProviders, ICustomOfdmResourceMappingGetter
    {
        // Custom OFDM measurement limit
        public const int MaxCarrierNum = 8;
        public const int MaxUserNum = 7;
        public const int MaxAllocNum = 50;
        public const int MaxNumberOfAcqPoints = 4000000;

        private MAC.CustomOfdm _macMeas;
        private MccMeasMacSetupHelper _macSetupHelper;
        private SetupAssistant _setupAssistant;
        private CustomOfdmDemodSettings _demodSettings;
        private CustomOfdmComponentCarrierSettings _ccSettings;
        private CustomOfdmResourceMapping[] _resourceMappings;
        private CustomOfdmUserMapping[] _userMappings;
        private CustomOfmdResultsGenerator _resultsGenerator;
        private CustomOfdmPresetToStd _presetToStd;

        // Events Management
        private TriggerParamEvents _triggerParamEvents;
        private DiagAcqParamEventHandlers _diagAcqParamsEvents;
        private IUiDataProvider<IDataDictionary> _activeCcDataProvider;
        /// <summary>
        /// Starts as true, so trace updates that arrive before the first OnSetup are ignored by
        /// DoUpdateTraceOnChanged.
        /// </summary>
        private bool _isAborted = true;
		public CustomOfdmMeasurement(string scpiName, IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig) : base(scpiName, parent, measConfig)
        {
            ScpiName = scpiName;
            DisplayName = scpiName;
            Initialize();

            // MeasReadFetch
            _measReadFetch = new MeasReadFetch(ScpiName, 799, true, UpdateMeasReadFetchData);
        }

        // Use this function to get what is really being displayed so FetchPlus can use it
        private ListValue UpdateMeasReadFetchData(int index)
        {
            // The fetch index packs the carrier into the hundreds and the result kind into the
            // last two digits. For example, 301 gives carrier 3 and kind 1, which returns the
            // error summary for carrier 3. 1234 gives carrier 12, which is clamped to 7, and kind
            // 34, which returns a single NaN.
            int ccIndex = index / 100;

            if (ccIndex > MaxCarrierNum - 1)
            {
                ccIndex = MaxCarrierNum - 1;
            }
            index %= 100;

            switch (index)
            {
                case 1:
                    return _resultsGenerator.GetErrorSummaryResults(ccIndex);
                default:
                    return new SAListValue<float>(new float[] { float.NaN });
            }
        }

        protected override void Initialize()
        {
            // InitializeDataObjects must run before the settings, mapping and dependency objects
            // are built. Those objects look up the "DemodFlexOfdmParamSet" + n dictionaries that
            // it creates.
            base.Initialize();
            InitializeDataObjects();
            InitializeSerializers();
            _demodSettings = new CustomOfdmDemodSettings((IDataDictionary)DataDictionary["DemodFlexOfdmParamSet" + 0]);
            _ccSettings = new CustomOfdmComponentCarrierSettings(DataDictionary, 0);
            _resultsGenerator = new CustomOfmdResultsGenerator(DataDictionary, ArrayManagerObserver);
            _presetToStd = new CustomOfdmPresetToStd(this);

            // One resource mapping and one user mapping are built per carrier, each bound to that
            // carrier's own parameter set. GetResourceMapping and GetUserMapping pick from these
            // arrays by the selected carrier.
            _resourceMappings = new CustomOfdmResourceMapping[MaxCarrierNum];
            _userMappings = new CustomOfdmUserMapping[MaxCarrierNum];
            for (int ccIndex = 0; ccIndex < MaxCarrierNum; ccIndex++)
            {
                _resourceMappings[ccIndex] = new CustomOfdmResourceMapping((IDataDictionary)DataDictionary["DemodFlexOfdmParamSet" + ccIndex]);
                _userMappings[ccIndex] = new CustomOfdmUserMapping((IDataDictionary)DataDictionary["DemodFlexOfdmParamSet" + ccIndex]);
            }

            AddDependencyInfos();

            // Physics data source location
            _diagAcqParamsEvents.PhysicsSourceLocationType = PhysicsEnums.LocationType.Frontend;
            _diagAcqParamsEvents.SignalInput = Types.SignalInput.RfIn;

            _diagAcqParamsEvents.UpdateDiagAcqData += DiagDataAcqParamGroup_UpdateDiagAcqData;

            // Registers this object under both interfaces so other components can look it up
            // through the interface dictionary.
            InterfaceDictionary.Add(typeof(IDataProviders), this);
            InterfaceDictionary.Add(typeof(ICustomOfdmResourceMappingGetter), this);
        }

        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
        }

        private void InitializeDataObjects()
        {
            DataDictionary["ActiveIFDB"] = new ActiveIFDatabase(DataDictionary, IFPathSelection.Mmic, MeasConfig.SupportAuxWB);

            // Create all data factories
            using (StateFactoryManager mgr = new StateFactoryManager(DataDictionary, ScpiExtender))
            {
                mgr.Add(new AmplitudeStateFactory(), true);
                mgr.Add(new AttenParamFactory(DataDictionary), true);
                mgr.Add(new FeGainStateFactory(DataDictionary), true);

                // UseMechAttenAuto set to false
                DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
                DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;
                mgr.Add(new MeasSetupStateFactory(), true);
                mgr.Add(new ComponentCarrierStateFactory(DataDictionary, MaxCarrierNum), true);
                mgr.Add(new CustomOfdmFreqStateFactory(this), true);
                mgr.Add(new PreselectorParamStateFactory(DataDictionary), true);
                mgr.Add(new MicrowavePathStateFactory(DataDictionary, true, true, true), true);

                // Same pattern as above: a fixed option value, with Auto turned off so the fixed
                // value is not replaced automatically.
                mgr.Add(new PhaseNoiseOptionStateFactory(DataDictionary, ScpiName, false), true);
                IIntParameter phaseNoise = DataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
                phaseNoise.DefaultValue = 2;
                phaseNoise.Value = 2;
                IBooleanParameter phaseNoiseAuto = DataDictionary.SafeGet<IBooleanParameter>("Phase Noise Opt Auto");
                phaseNoiseAuto.DefaultValue = false;
                phaseNoiseAuto.Value = false;

                CreateTriggerParams(mgr);
                mgr.Add(new BBIQRangeParamFactory(DataDictionary, false, ScpiName), true);

                // The diag-acquisition event handler reads parameters that this factory adds, so
                // it is created after the factory.
                mgr.Add(new DiagAcqParamFactory(DataDictionary, ScpiName, null), true);
                _diagAcqParamsEvents = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);
            }

            CreateDemodParameters();
            CreateResultFactories();
        }

        private void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            factoryManager.Add(new TriggerParamFactory(
                DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ, new TriggerSource[1], 
                PeriodTrigSyncSource.Freerun, false, true, false), true);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }

        private void CreateDemodParameters()
        {
            BooleanParameterArray invertSpectrum = DataDictionary.SafeGet<BooleanParameterArray>("ComponentCarrierInvertSpectrumArray");
            // Each carrier gets a child dictionary whose Parent is the measurement dictionary. The
            // demod setup and resource mapping factories collect their parameters into it, and the
            // factories are disposed once collection is done.
            for (int instIndex = 0; instIndex < MaxCarrierNum; ++instIndex)
            {
                DataDictionary paramSet = new DataDictionary("DemodFlexOfdmParamSet" + instIndex) { Parent = DataDictionary };
                StateFactoryBase factory1 = new DemodSetupStateFactory();
                DataCollector.Collect(factory1, paramSet, false, ScpiExtender);
                StateFactoryBase factory2 = new ResourceMappingStateFactory();
                DataCollector.Collect(factory2, paramSet, false, ScpiExtender);
                DataDictionary.Add(paramSet.Name, paramSet);
                factory1.Dispose();
                factory2.Dispose();
                // Element n of the shared invert-spectrum array is added to carrier n's set under
                // its own key. That carrier's parameters can then reach its flag without indexing
                // the array.
                paramSet.Add(invertSpectrum[instIndex].Key, invertSpectrum[instIndex]);
            }
        }

        private void CreateResultFactories()
        {
            // Builds "MccMeasResultSet" + n for every carrier in the same way as the demod sets.
            for (int instIndex = 0; instIndex < MaxCarrierNum; ++instIndex)
            {
                DataDictionary resultSet = new DataDictionary("MccMeasResultSet" + instIndex) { Parent = DataDictionary };
                StateFactoryBase factory1 = new ResultsStateFactory(DataDictionary, ScpiName);
                DataCollector.Collect(factory1, resultSet, false, ScpiExtender);
                DataDictionary.Add(resultSet.Name, resultSet);
                factory1.Dispose();
            }
        }

        private void InitializeSerializers()
        {
            CustomOfdmCarrierSetupSerializer serializerCarrierSetup = new CustomOfdmCarrierSetupSerializer(this);
            CustomOfdmIqValuesSerializer serializerUserIqValues = new CustomOfdmIqValuesSerializer(this);
            CustomOfdmFilterCoefSerializer serializerUserFilterCoef = new CustomOfdmFilterCoefSerializer(this);

            // CustomOfdmCarrierSetup is the container type that LoadCCSetupParams and
            // CustomOfdmPresetToStd ask the save/recall service to import.
            DataSerializers.Add(DataContainerType.CustomOfdmCarrierSetup, serializerCarrierSetup);
            DataSerializers.Add(DataContainerType.CustomOfdmUserIqValues, serializerUserIqValues);
            DataSerializers.Add(DataContainerType.CustomOfdmUserFilterCoefficients, serializerUserFilterCoef);
        }

        // construct relation between gui and mac
        // should be called after constructor of CustomOfdmMeasurement
        public void ConstructRelationWithMac(string appName)
        {
            // Creates the MAC measurement by type name through the MAC factory and casts it. Its
            // observer, server location, server and platform database are set before
            // Initialize(null) runs.
            var physicsFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            MacFactory factory = MacMetaFactory.Create();
            _macMeas = (MAC.CustomOfdm)factory.CreateMeasurement("BriroDor.MAC.CustomOfdm", appName, "MeasScience");
            _macMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);
            _macMeas.PhysicsServerLocation = physicsFactories.HostName;
            _macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            _macMeas.PlatformDatabase = _dataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            _macMeas.Initialize(null);

            // The setup helper and setup assistant both take _macMeas, so they can only be built
            // after it exists. This is why this method follows the constructor.
            _macSetupHelper = new MccMeasMacSetupHelper(this, _macMeas,
                new CustomOfdmCarrierSetupHelper(DataDictionary, _macMeas, _demodSettings, _ccSettings));

            _setupAssistant = new SetupAssistant(this, _macMeas);
            // The RF input power range operation is added only when ranging is available on this
            // hardware.
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                _setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }
        }

        private void AddDependencyInfos()
        {
            TriggerDepFactory.AddDeps(this.DependencyResolver, this.DataDictionary, true, false, true, true);

            // The RF input port and carrier reference frequency dependencies are added only when
            // IFIO is used as RFIO.
            if (IoUtils.IsIfioAsRfio)
            {
                this.DependencyResolver.Add(new RFInputPortDepInfo(DataDictionary));
                this.DependencyResolver.Add(new CarrierRefFrequencyOfdmDepInfo(DataDictionary));
            }

            // Each carrier's multiple-access and DFT-spread dependencies are bound to its own
            // parameter set and index.
            for (int ccIndex = 0; ccIndex < MaxCarrierNum; ccIndex++)
            {
                var dict = this.DataDictionary.SafeGet<IDataDictionary>("DemodFlexOfdmParamSet" + ccIndex);
                this.DependencyResolver.Add(new MultipleAccessSchemeDepInfo(dict, ccIndex));
                this.DependencyResolver.Add(new DftSpreadDepInfo(dict, ccIndex));
            }

            // Init runs once, after every dependency info has been added.
            this.DependencyResolver.Init();
        }

        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                // Registers MMEMory:LOAD:OFDM:SETup with a carrier enum and a file name, routed to
                // LoadCCSetupParams.
                AddRecallScpi(theTree, "MMEMory:LOAD", "SETup", LoadCCSetupParams);
            }
        }

        private void AddRecallScpi(ScpiTree theTree, string parent_mnemonic, string mnemonic, Action<CustomOfdmComponentCarrier, string> action)
        {
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                ScpiNode parentNode = theTree.FindNode(parent_mnemonic);
                parentNode = parentNode.AddChild(new ScpiNode("OFDM"));

                // The data elements hold the parsed arguments, carrier (default CC0) and file name
                // (default empty), that CommandUIAction passes to the action in the same order.
                var e2 = new StringDataElement(string.Empty);
                var e1 = new EnumDataElement(CustomOfdmComponentCarrier.CC0);
                var cmdAction = new CommandUIAction(action, null, e1, e2);
                var p2 = new StringParameter(e2);
                var p1 = new EnumParameter(e1);
                var cmd = new ScpiCommand(new ScpiParameter[] { p1, p2 }, cmdAction);
                parentNode.AddChild(new ScpiNode(mnemonic, cmd, null));
            }
        }

        private void LoadCCSetupParams(CustomOfdmComponentCarrier ccSetupParamsIndex, string fileName)
        {
            // The measurement is stopped around the import so carrier settings do not change while
            // a measurement runs. Start is called even when the service is unavailable and nothing
            // is imported.
            Stop();
            ISaveRecallService softInstService =
                InstrumentServiceProvider.GetService<ISaveRecallService>();
            if (softInstService != null)
            {
                softInstService.DoImportDataFromFile(fileName, DataContainerType.CustomOfdmCarrierSetup, (int)ccSetupParamsIndex);
            }
            Start();
        }

        public override void PrepareResources()
        {
            base.PrepareResources();
            // Array segments are allocated before the MAC is enabled, so the results generator has
            // storage when trace updates begin.
            this.AllocArraySegments();

            _macMeas.Completed += OnMacCompleted;
            _macMeas.DoTraceUpdateOnChanged += DoUpdateTraceOnChanged;
            _macMeas.Enabled = true;
            _triggerParamEvents.PrepareResources();
        }

        public override void ReleaseResources()
        {
            base.ReleaseResources();
            // Completed and DoTraceUpdateOnChanged are unsubscribed here, so each
            // PrepareResources adds them once again.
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

        protected override void OnAbort(StateMachine.MeasStateMachine.MeasState lastState)
        {
            // The flag is set before the MAC is aborted, so trace callbacks still arriving are
            // dropped by DoUpdateTraceOnChanged.
            _isAborted = true;
            _macMeas.Abort();
        }

        protected override void OnSetup()
        {
            // Clearing the flag here re-enables trace updates for the new run.
            _isAborted = false;
            SetupMacParameters();
        }

        protected void SetupMacParameters()
        {
            // Order matters: the data source, then the output values, then the carrier setup
            // through the helper, and only then Setup, which takes in everything set before it.
            _macMeas.DataSourceLocation = _diagAcqParamsEvents.PhysicsSourceLocation;
            _macMeas.DataSourceLocationType = _diagAcqParamsEvents.PhysicsSourceLocationType;
            _macMeas.DataSourceSimulationType = _diagAcqParamsEvents.SimulationType;

            InputOutputUtility.SetOutputValues(DataDictionary, _macMeas);
            _macSetupHelper.Execute();

            _macMeas.Setup();
        }

        protected override void OnAcquisition()
        {
            _macMeas.Execute();
        }

        private void OnMacCompleted(object sender, EventArgs e)
        {
            // MAC completion only advances the state machine. The results themselves are produced
            // per carrier in DoUpdateTraceOnChanged, which is why OnProcessResults is empty.
            this.SignalMeasControlEv(MeasControlEv.ProcessResults);
        }

        private void DoUpdateTraceOnChanged(int ccIndex)
        {
            if (_isAborted)
            {
                return;
            }

            // Builds results for just the carrier whose trace changed, reading from the MAC
            // measurement.
            _resultsGenerator.Go(_macMeas, ccIndex);
        }

        protected override void OnProcessResults()
        {
        }

        public IUiDataProvider<IDataDictionary> ActiveCcDataProvider
        {
            get
            {
                // Created once on first access; LazyInitializer keeps concurrent first calls from
                // building two providers. The provider maps the selected carrier index to its
                // "DemodFlexOfdmParamSet" + n dictionary.
                return LazyInitializer.EnsureInitialized(ref _activeCcDataProvider, () => SelectedCcDataProvider.NewProvider(
                    DataDictionary, "SelectedComponentCarrier", MaxCarrierNum, ccIndex => "DemodFlexOfdmParamSet" + ccIndex));
            }
        }

        public IMapping GetResourceMapping()
        {
            IEnumParameter selectedCC = DataDictionary.SafeGet<IEnumParameter>("SelectedComponentCarrier");
            // The selected carrier's integer enum value is used directly as the index into the
            // per-carrier mapping arrays.
            int ccIndex = (int)selectedCC.Value;
            return _resourceMappings[ccIndex];
        }

        public IMapping GetUserMapping()
        {
            IEnumParameter selectedCC = DataDictionary.SafeGet<IEnumParameter>("SelectedComponentCarrier");
            int ccIndex = (int)selectedCC.Value;
            return _userMappings[ccIndex];
        }
    }

}
