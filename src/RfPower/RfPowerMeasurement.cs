/*
 * Implements an RF power measurement that reports power either from an external power meter or
 * from the peak of a swept trace taken by a measurement-science engine. The constructor builds the
 * power meter controller and pool and then runs Initialize, which creates the parameters through
 * state factories, caches them, wires change events and builds the dependency resolver, in that
 * order. ConstructRelationWithMac creates the engine, and PrepareResources, OnSetup, OnAcquisition
 * and OnProcessResults all use it, so it must run before a measurement cycle. In each cycle,
 * OnSetup copies parameter values into the engine and OnAcquisition starts it. The engine's
 * Completed event signals that results are available, and OnProcessResults then writes the power
 * result, adding external attenuation. MeasSetupStateFactory creates the power-meter-use and
 * resolution bandwidth parameters that the measurement later looks up by key.
 */
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Application;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using BriroDor.Hooks;
using BriroDor.Instrument.Shared;
using BriroDor.Types;
using BriroDor.StateMachine;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements.RfPower
{
    public class RfPowerMeasurement : MeasurementBase
    {
        #region Member vars
        /// <summary>
        /// Registered in InterfaceDictionary by the constructor; its InitializeDataObjects and
        /// ConnectEvents run during Initialize, so it must exist before Initialize is called.
        /// </summary>
        IPowerMeterController _pwrMtrController;
        IPowerMeterPool _pwrMtrPool;
        /// <summary>
        /// Continuous mode as it was before the last zero or cal operation, saved by
        /// PreMeterOperation and read back by PostMeterOperation; the two must run as a pair around
        /// each meter operation.
        /// </summary>
        bool _prevContMode = false;


        /// <summary>
        /// Created and replaced only by ConstructRelationWithMac; stays null until then, so the
        /// setup, acquisition, result and resource overrides depend on that call having run.
        /// </summary>
        protected BriroDor.MAC.RfPower _macMeas = null;

        IFrequencyParameter _centFreq;
        IEnumParameter<InputCoupling> _inputCoupling;
        IBooleanParameter _usePowerMeter;
        IFrequencyParameter _rbw;
        IRelativeAmplitudeParameter _externalAtt;
        IRelativeAmplitudeParameter _inputAtten;
        IBooleanParameter _rfInputRangingMode;
        IAmplitudeParameter _rfPower;
        /// <summary>
        /// Set after a failed meter read; while set, reads are skipped as long as the meter reports
        /// it is not connected. Cleared by a successful read and at each OnSetup.
        /// </summary>
        bool _supressPowerMeterMessage;
        /// <summary>
        /// True from the start of acquisition until results are processed or the measurement
        /// aborts.
        /// </summary>
        IBooleanParameter _rfPowerMeasuring = null;
        #endregion

        #region Properties
        public IPowerMeterController PwrMtrController { get { return _pwrMtrController; } }
        public IPowerMeterPool PowerMeterPool { get { return _pwrMtrPool; } }
        #endregion

        #region Constructors

        /// <summary>
        /// Uses "RFP" as the base measurement identifier and "RFPower" as the SCPI node, so the
        /// SCPI paths built later read like "[:SENSe]:RFPower:AVERage:COUNt".
        /// </summary>
        public RfPowerMeasurement(IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base("RFP", parent, measConfig)
        {
            this.ScpiName = "RFPower";
            this.DisplayName = "RF Power";

            _pwrMtrController = new PowerMeterController(this);
            InterfaceDictionary.Add(typeof(IPowerMeterController), _pwrMtrController);


            _pwrMtrPool = new PowerMeterPool();
            InterfaceDictionary.Add(typeof(IPowerMeterPool), _pwrMtrPool);

            // Common meas up call...
            Initialize();
        }

        #region IDisposable Members

        /// <summary>
        /// Unsubscribes from the engine's Completed event before disposing it, so a late completion
        /// cannot signal this measurement. _macMeas is cleared whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != _macMeas)
                {
                    ((MacEngineBase)_macMeas).Completed -= new EventHandler(OnMacCompleted);
                    ((DisposableMarshalByRefBase)_macMeas).Dispose();
                }
                
            }
            _macMeas = null;
            base.Dispose(disposing);
        }

        #endregion

        #endregion

        /// <summary>
        /// The order matters: the state factories put the parameters into DataDictionary, and only
        /// after that can InitializeDataObject fetch them, InitializeEvents subscribe to them and
        /// InitializeDR register dependencies on their keys.
        /// </summary>
        protected override void Initialize()
        {
            //
            // Now do the base class initialization.
            //
            base.Initialize();


            // Create State Factories
            CreateStateFactories();

            // Create all of the immediate actions.
            CreateImmediateActions();

            // Runs after the state factories and before the dependency resolver is built, so the
            // averaging parameters have their defaults and SCPI bindings in place when
            // dependencies are resolved.
            InitAverageSCPI();

            // Next setup all of the data objects
            InitializeDataObject();

            //
            // Add listeners...
            //
            InitializeEvents();

            // Every key named here must already be in DataDictionary.
            InitializeDR();

            // Serializers
            SetSerializer();

            // Prepare list readfetch
            _measReadFetch = new MeasReadFetch(ScpiName, 1, true, UpdateMeasReadFetchData);
        }

        private void CreateStateFactories()
        {
            // The platform database must hold a boolean under "RF Preselector Avail"; the value is
            // unboxed directly into the frequency factory configuration.
            using (StateFactoryManager stateFactoryMgr = new StateFactoryManager(this.DataDictionary, this.ScpiExtender))
            {
                // Create state factories
                Hashtable ht = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

                SharedFreqStateFactory.ConfigurationTable fREFConfig = new SharedFreqStateFactory.ConfigurationTable()
                {
                    SupportExternalMixing = MeasConfig.SupportExternalMixing,
                    RF2PortExists = (bool)ht["RF Preselector Avail"]
                };
                // The keys from BuildExcludeList are passed to the shared frequency factory, and
                // ":CENTer" is the SCPI suffix it uses for center frequency.
                stateFactoryMgr.Add(new SharedFreqStateFactory(DataDictionary, _parentApp, BuildExcludeList(), fREFConfig, ":CENTer"), true);

                // mmr common
                stateFactoryMgr.Add(new MmrAmptdStateFactory(DataDictionary, ScpiName, true), true);

                // platform lpp specific ones
                stateFactoryMgr.Add(new MeasSetupStateFactory(this.ScpiName), true);

                // Power meter
                stateFactoryMgr.Add(new PowerMeterStateFactory(), true);

                //PM config instrument.xml
                stateFactoryMgr.Add(new PowerSensorStateFactory(), true);

                //Result
                stateFactoryMgr.Add(new ResultStateFactory(DataDictionary, ScpiName), true);

                //
                // Microwave Path MUST be the last one in this class!!!
                // Reason:
                //      MicrowavePathStateFactory.GetDependantKey relies on the other factory objects to
                //      setup _myActiveKeys.  When this method is called, all the other factories have
                //      already been setup and are part of the system (i.e.. every factory has been set in
                //      the IMeasurement.FactoryDictionary object).
                //
                // Microwave path
                stateFactoryMgr.Add(new MicrowavePathStateFactory(this.DataDictionary), true);

            }
        }

        /// <summary>
        /// Each action is stored in DataDictionary under a fixed key, and its callback runs the
        /// matching public method. The zero and cal callbacks drop the status result that the Get
        /// variants return.
        /// </summary>
        private void CreateImmediateActions()
        {
            ImmediateAction immActionZeroPowerMeter = new ImmediateAction();
            immActionZeroPowerMeter.CallbackDelegate = new Action(ZeroPowerMeter);
            this.DataDictionary.Add("ZeroPowerMeter", immActionZeroPowerMeter);

            ImmediateAction immActionCalPowerMeter = new ImmediateAction();
            immActionCalPowerMeter.CallbackDelegate = new Action(CalPowerMeter);
            this.DataDictionary.Add("CalPowerMeter", immActionCalPowerMeter);

            ImmediateAction immActionZeroAndCalPowerMeter = new ImmediateAction();
            immActionZeroAndCalPowerMeter.CallbackDelegate = new Action(ZeroAndCalPowerMeter);
            this.DataDictionary.Add("ZeroAndCalPowerMeter", immActionZeroAndCalPowerMeter);

            ImmediateAction immActionClearPowerSensorData = new ImmediateAction();
            immActionClearPowerSensorData.CallbackDelegate = new Action(ClearPowerSensorData);
            this.DataDictionary.Add("PowerSensorClear", immActionClearPowerSensorData);
        }

        /// <summary>
        /// Sets defaults for averaging parameters held by the base class: repeat type, averaging
        /// off, and a count of 4 within the range 1 to 1024. With ScpiName "RFPower", the count
        /// binds to "[:SENSe]:RFPower:AVERage:COUNt". Each parameter is saved to setup and restarts
        /// the measurement when changed.
        /// </summary>
        protected void InitAverageSCPI()
        {
            

            _averageMode.Value = _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
            _averageMode.SaveRecallType = StateSerializer.SaveToSetup | StateSerializer.UseInRestart | StateSerializer.RestartMeasOnChanged;
            this.ScpiExtender.SetScpiCommand(_averageMode, "[:SENSe]:" + ScpiName + ":AVERage:TYPE");
            this.ScpiExtender.SetScpiQuery(_averageMode, "[:SENSe]:" + ScpiName + ":AVERage:TYPE");

            _averageState.Value = _averageState.DefaultValue = false;
            _averageState.SaveRecallType = StateSerializer.SaveToSetup | StateSerializer.UseInRestart | StateSerializer.RestartMeasOnChanged;
            this.ScpiExtender.SetScpiCommand(_averageState, "[:SENSe]:" + ScpiName + ":AVERage[:STATe]");
            this.ScpiExtender.SetScpiQuery(_averageState, "[:SENSe]:" + ScpiName + ":AVERage[:STATe]");

            _averageNumber.DisplayName = "Avg/Hold Number";
            _averageNumber.FormatString = "{0:G}";
            _averageNumber.MaxValue = 1024;
            _averageNumber.MinValue = 1;
            _averageNumber.DefaultValue = 4;
            _averageNumber.Value = _averageNumber.DefaultValue;
            _averageNumber.SaveRecallType = StateSerializer.SaveToSetup | StateSerializer.UseInRestart | StateSerializer.RestartMeasOnChanged;
            this.ScpiExtender.SetScpiCommand(_averageNumber, "[:SENSe]:" + ScpiName + ":AVERage:COUNt");
            this.ScpiExtender.SetScpiQuery(_averageNumber, "[:SENSe]:" + ScpiName + ":AVERage:COUNt");
        }

        /// <summary>
        /// The controller creates its own data objects first. The SafeGet lookups then depend on
        /// keys created by the state factories, so this must run after CreateStateFactories.
        /// </summary>
        private void InitializeDataObject()
        {
            _pwrMtrController.InitializeDataObjects(this.DataDictionary);

            _centFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            _inputCoupling = DataDictionary.SafeGet<IEnumParameter<InputCoupling>>("Input Coupling");
            _usePowerMeter = DataDictionary.SafeGet<IBooleanParameter>("UsePowerMeter");
            _rbw = DataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
            _rfPower = DataDictionary.SafeGet<IAmplitudeParameter>("RfPower");
            _externalAtt = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExternalAttenuation");
            _inputAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            _rfInputRangingMode = DataDictionary.SafeGet<IBooleanParameter>("MmrRfInputAutoRange");
            _rfPowerMeasuring = DataDictionary.SafeGet<IBooleanParameter>("RfPowerMeasuring");
        }

        /// <summary>
        /// A change of input coupling aborts and restarts the measurement, and a center frequency
        /// change goes to OnACCouplingFrequencyChanged.
        /// </summary>
        private void InitializeEvents()
        {
            _pwrMtrController.ConnectEvents();

            //Event Handlers:
            EventHandler argEv = new EventHandler(DoAbortAndRestart);
            _inputCoupling.ValueChanged += argEv;

            EventHandler abortRestartEV2 = new EventHandler(OnACCouplingFrequencyChanged);
            _centFreq.ValueChanged += abortRestartEV2;
        }

        private void InitializeDR()
        {
            // The resolver locks on the same sync root as the data objects, so resolving is
            // serialized with other parameter access.
            DependencyResolver.StateLock = DataObject.SyncRoot;
            DependencyResolver.TracingOff();

            //independent knobs
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "Center Frequency", false));
            // Pure superiors are independent knobs: other DepInfos may depend on them, but they
            // have no dependencies of their own.
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "UsePowerMeter", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "PowerMeterModelNumber", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "ExternalAttenuation", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "DisplayMode", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "RatioReferenceMode", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "RatioMode", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "DisplayUnit", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "RfPower", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "Impedance", false));

            //dependencies resolvers
            DependencyResolver.Add(new AttenDepInfo(this.DataDictionary, this));
            // These DepInfos derive values from their inputs; for example, the ratio DepInfo
            // derives "RfPowerRatioLog" and "RfPowerRatioLin" from "RfPower".
            DependencyResolver.Add(new MmrAmplitudeUnitDepInfo(this.DataDictionary, "Y Axis Unit"));            
            DependencyResolver.Add(new MmrRatioReferenceDepInfo(this.DataDictionary, "RatioReference", "RfPower"));
            DependencyResolver.Add(new MmrResultRatioDepInfo(this.DataDictionary, "RfPower", "RfPowerRatioLog", "RfPowerRatioLin"));
            DependencyResolver.Add(new PowerMeterAddressDepInfo(this.DataDictionary, this));
            DependencyResolver.Add(new PowerMeterTimeoutDepInfo(this.DataDictionary, this));
            DependencyResolver.Add(new PowerMeterModelNumberDepInfo(this.DataDictionary));
            DependencyResolver.Add(new PowerSensorActiveCalFactorDepInfo(this.DataDictionary));
            DependencyResolver.Add(new PowerSensorCalDateDepInfo(this.DataDictionary));
            DependencyResolver.Add(new PowerSensorCalDateTimeDepInfo(this.DataDictionary));


            //preamp
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(this.DataDictionary));
            DependencyResolver.Add(new InternalPreampBandDepInfo(this.DataDictionary));

            //Microwave path
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, false, true,
                                                             new LowBandSwitchBypassDepInfo(this.DataDictionary));

            // general case for abort restart
            DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, GetAbortAndRestartSuperiorKeys()));


            // Init is called only after every DepInfo has been added, including the general
            // abort-and-restart one.
            DependencyResolver.Init();
        }

        /// <summary>
        /// Superior keys that trigger an abort and restart when they change. The list mixes
        /// parameter keys with DepInfo type names, since a DepInfo's name can also act as a
        /// superior key.
        /// </summary>
        string[] GetAbortAndRestartSuperiorKeys()
        {
            return new string[]
            {
                "Center Frequency UI","UsePowerMeter","ExternalAttenuation",
                typeof(InternalPreampOnOffDepInfo).Name,typeof(InternalPreampBandDepInfo).Name,typeof(MicrowavePathControlDepInfo).Name,

            };
        }
        /// <summary>
        /// Lists the keys handed to SharedFreqStateFactory as exclusions; the values are only
        /// markers set to true.
        /// </summary>
        private Hashtable BuildExcludeList()
        {
            Hashtable ht = new Hashtable();
            ht.Add("Frequency Offset", true);
            ht.Add("Center Frequency UI", true);
            ht.Add("Center Frequency Step State", true);
            return ht;
        }
  
        private void SetSerializer()
        {
            // have to cal factor serializer only
            CalFactorSerializer calSerializer = new CalFactorSerializer(
                this.DisplaySyncRoot,
                this.DataDictionary,
                this.ParentApplication.ApplicationInfo.ScpiName,
                this.ScpiName,
                this);
            // Only the cal factor serializer is registered, under the user-calibratable data
            // container type.
            this.DataSerializers.Add(BriroDor.Serialize.DataContainerType.UserCalibratableItem, calSerializer);
        }
        #region SetupRPGProviders

        /// <summary>
        /// Center frequency gets a custom step provider and an RPG provider built with 1000. The
        /// center frequency step parameter defaults to 1e5 Hz, steps by 1e6 and uses 1000 for the
        /// RPG.
        /// </summary>
        public override void SetupSystemParamsStepRpgProviders()
        {
            base.SetupSystemParamsStepRpgProviders();

            // Sets up step and RPG providers for the external gain that the Y scale per division
            // parameter uses.
            SetupExtGainStepRpgProviders("YScalePerDiv");

            _centFreq.StepProvider = new CFStepProvider(DataDictionary, _parentApp);
            _centFreq.RpgProvider = new CFRpgProvider(DataDictionary, 1000, _parentApp);

            IFrequencyParameter cfStep = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
            cfStep.DefaultValue = 1e5;
            cfStep.StepProvider = new ConstantStepProvider(1e6);
            cfStep.RpgProvider = new ConstantStepProvider(1000);
        }
        #endregion

        /// <summary>
        /// Immediate-action entry point; the controller's status code is discarded.
        /// </summary>
        public void ZeroPowerMeter()
        {
            int success;
            GetZeroPowerMeter(out success);
        }

        public void CalPowerMeter()
        {
            int success;
            GetCalPowerMeter(out success);
        }

        public void ZeroAndCalPowerMeter()
        {
            // The zero-and-cal status comes back as a ListValue rather than an int and is
            // discarded here.
            ListValue success;
            GetZeroAndCalPowerMeter(out success);
        }

        /// <summary>
        /// Stops continuous mode, aborts and waits for the sweep to finish, so the meter is not
        /// read by the measurement while it is being zeroed or calibrated.
        /// </summary>
        void PreMeterOperation()
        {
            _prevContMode = ContinuousMode.Value;
            if (_prevContMode)
            {
                ContinuousMode.Value = false;
            }
            Abort();
            WaitMeasureDone();
        }

        /// <summary>
        /// Restores continuous mode only if it was on before; a measurement that was in single mode
        /// stays in single mode.
        /// </summary>
        void PostMeterOperation()
        {
            if (_prevContMode)
            {
                ContinuousMode.Value = true;
            }
        }

        /// <summary>
        /// Returns the controller's status code through success, with the measurement halted around
        /// the call.
        /// </summary>
        public void GetZeroPowerMeter(out int success)
        {
            PreMeterOperation();
            success = _pwrMtrController.Zero();
            PostMeterOperation();
        }

        public void GetCalPowerMeter(out int success)
        {
            PreMeterOperation();
            success = _pwrMtrController.Cal();
            PostMeterOperation();
        }

        public void GetZeroAndCalPowerMeter(out ListValue success)
        {
            PreMeterOperation();
            success = _pwrMtrController.ZeroAndCal();
            PostMeterOperation();
        }

        /// <summary>
        /// Clears the stored power sensor data in DataDictionary through PowerSensorUtils.
        /// </summary>
        public void ClearPowerSensorData()
        {
            PowerSensorUtils.ClearPowerSensorData(DataDictionary);
        }

        private delegate void PowerMeterListQueryDelegate(out ListValue ListValue);
        private delegate void PowerMeterQueryDelegate(out int val);

        /// <summary>
        /// The cal factor helpers all work on the cal factor table held in DataDictionary: Clear
        /// empties it, Append adds the given list and Replace substitutes it.
        /// </summary>
        public void ClearCalFactor()
        {
            PowerSensorUtils.ClearCalFactor(DataDictionary);
        }

        public void AppendCalFactor(ListValue list)
        {
            PowerSensorUtils.AppendCalFactor(DataDictionary, list);
        }

        public void ReplaceCalFactor(ListValue list)
        {
            PowerSensorUtils.ReplaceCalFactor(DataDictionary, list);
        }

        /// <summary>
        /// The engine is enabled and prepared after the base class has prepared its own resources.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
            _macMeas.Enabled = true;
            _macMeas.PrepareResources();   
        }

        /// <summary>
        /// Releases in the same order as PrepareResources: the base class first, then the engine is
        /// disabled and released.
        /// </summary>
        public override void ReleaseResources()
        {
            base.ReleaseResources();
            _macMeas.Enabled = false;
            _macMeas.ReleaseResources();
        }

        /// <summary>
        /// This function will construct the mac object and then build the
        /// relationship between the main acq and the LPP acq.  This is done after the
        /// measurement is created.  So don't use this function while creating a
        /// new measurement.  Use this function in ResultProcessor.Setup() which is called
        /// every time a NEW measurement is create or when measurement is swapped in.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            // The metafactory creates an engine by its type name, the application name and
            // "MeasScience".
            MacFactory factory = MacMetaFactory.Create();
            if (null != _macMeas)
            {
                ((MacEngineBase)_macMeas).Completed -= new EventHandler(OnMacCompleted);
                ((DisposableMarshalByRefBase)_macMeas).Dispose();
            }
            _macMeas = (BriroDor.MAC.RfPower)factory.CreateMeasurement("BriroDor.MAC.RfPower", appName, "MeasScience");
            // Registers the measurement's array manager observer with the new engine.
            _macMeas.AddParentArrayManagerObserver(ArrayManagerObserver);
            // This handler is removed in Dispose; each call here first unhooks and disposes any
            // previous engine before subscribing to the new one.
            _macMeas.Completed += new EventHandler(OnMacCompleted);

            // The physics server host comes from the instrument's IPhysicsRequestFactories
            // service, which supplies the host for online or offline operation.
            IPhysicsRequestFactories onlineOrOffline = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            _macMeas.PhysicsServerLocation = onlineOrOffline.HostName;
            _macMeas.PlatformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            // Initialize runs last, once the observer, event handler, server location and platform
            // database are all set on the engine.
            _macMeas.Initialize(null);
            
        }

        /// <summary>
        /// Raised by the engine when an execution finishes; it moves the state machine on to result
        /// processing.
        /// </summary>
        private void OnMacCompleted(object sender, System.EventArgs args)
        {
            SignalMeasControlEv(MeasControlEv.ResultsAvailable);
        }

        /// <summary>
        /// Example: a meter reading of -30 dBm with 10 dB of external attenuation gives -20 dBm.
        /// After a failed read the result falls back to the default value, and while the meter
        /// stays disconnected later calls return early and leave that value as it is.
        /// </summary>
        void DoPowerMeterReading()
        {
            if (_supressPowerMeterMessage && !_pwrMtrController.IsConnected())
            {
                return;
            }

            double val;
            bool success = _pwrMtrController.Read(out val);
            if (success)
            {
                _rfPower.Value = val + _externalAtt.Value;
                _supressPowerMeterMessage = false;
            }
            else
            {
                _rfPower.Value = _rfPower.DefaultValue;
                _supressPowerMeterMessage = true;
            }
        }

        protected void DoAbortAndRestart(object sender, System.EventArgs e)
        {
            AbortAndRestart();
        }

        #region Measurement Status Functions

        /// <summary>
        /// Resetting the suppress flag makes sure every new setup tries at least one meter read.
        /// Parameter values are pushed into the engine here, so changes made after setup only take
        /// effect once setup runs again.
        /// </summary>
        protected override void OnSetup()
        {
            _supressPowerMeterMessage = false;
         
            ((MacSweptMeasBase) _macMeas).CenterFrequency = _centFreq.Value;
            _macMeas.UsePowerMeter = _usePowerMeter.Value;
            ((MacSweptMeasBase)_macMeas).ResolutionBW = _rbw.Value;
            ((MacSweptMeasBase)_macMeas).MechanicalAttenuation = _inputAtten.Value;
            _macMeas.RfInputRanging = _rfInputRangingMode.Value;

            // Preamp
            var preamp = DataDictionary.SafeGet<BooleanParameter>("Internal Preamp");
            // The preamp on/off state and band are combined into one engine preamp mode by
            // EnumMappingUtils.
            var preampBand = DataDictionary.SafeGet<EnumParameter<PreampBand>>("Internal Preamp Band");
            ((MacSweptMeasBase)_macMeas).PreAmpMode = EnumMappingUtils.SetPreampMode(preamp.Value, preampBand.Value);

            // Microwave path
            ((MacSweptMeasBase)_macMeas).UsePreselector = MicrowavePathStateUtility.SetupUsePreselector(this.DataDictionary);
            ((MacSweptMeasBase)_macMeas).LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(this.DataDictionary);

            // Setup runs only after every engine property above has been assigned.
            _macMeas.Setup();
        }

        protected override void OnAcquisition()
        {
            // The measuring flag is set before Execute starts the engine; it is cleared in
            // OnProcessResults or OnAbort.
            _rfPowerMeasuring.Value = true;

            _macMeas.Execute();
        }

        protected override void OnProcessResults()
        {
            // The attenuation the engine used is written back while resolving is deferred, so
            // dependents are recomputed once, at Resolve, and not in the middle of the update.
            DependencyResolver.DeferResolve();
            _inputAtten.Value = ((MacSweptMeasBase)_macMeas).MechanicalAttenuation;
            DependencyResolver.Resolve();

            // This checks the value that was given to the engine in OnSetup, not the current
            // parameter value, so the result source matches the acquisition that just ran.
            if (_macMeas.UsePowerMeter)
            {
                DoPowerMeterReading();
            }
            else
            {
                // Example: a trace peak of -12 dBm with 3 dB of external attenuation gives an
                // RfPower of -9 dBm.
                _rfPower.Value = _macMeas.TracePeak + _externalAtt.Value;
            }
            _rfPowerMeasuring.Value = false;
        }

        /// <summary>
        /// The engine is stopped and the measuring flag cleared for every abort, whatever state was
        /// last reached.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            _macMeas.Abort();
            _rfPowerMeasuring.Value = false;
        }

        protected override void SwappedIn()
        {
            //
            // Call the base class implementation
            //
            base.SwappedIn();

            // Update the valid block as app switches. This is the only mechanism to 
            // delegate the updates till the Application is in focus. All other circumstances
            // where bypass state emanates from require the updates to be done as they happen, 
            // which can be any point in time. 
            Hashtable ht = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, ht);
        }
        #endregion

        #region Measurement Utility Functions

        /// <summary>
        /// Supplies the data for each READ/FETCH result index: 0 is the whole engine trace and 1 is
        /// the trace peak. Neither value includes the external attenuation offset that RfPower
        /// carries. Any other index returns null.
        /// </summary>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                case 0:
                    return new ListValue(_macMeas.Trace.ToArray());
                case 1:
                    return new ListValue(_macMeas.TracePeak);
                default:
                    return null;
            }
        }
        #endregion 

    }

    #region Meas Setup

    /// <summary>
    /// Creates the measurement setup parameters that RfPowerMeasurement later looks up by key, with
    /// SCPI paths built under the node name it is given.
    /// </summary>
    public class MeasSetupStateFactory : StateFactoryBase
    {
        IBooleanParameter _usePowerMeter;
        IFrequencyParameter _rbw;

        /// <summary>
        /// Configuration runs in the constructor, so the parameters exist as soon as the factory is
        /// added to the StateFactoryManager.
        /// </summary>
        public MeasSetupStateFactory(string measNode)
            : base("MeasSetupStateFactory")
        {
            ConfigureComponent(measNode);
        }

        public void ConfigureComponent(string measNode)
        {
            _usePowerMeter = new BooleanParameter();
            _usePowerMeter.CustomerVisible = true;
            _usePowerMeter.DisabledErrorMessage = "";
            _usePowerMeter.DisplayName = "";
            _usePowerMeter.DefaultValue = true;
            _usePowerMeter.Value = _usePowerMeter.DefaultValue;
            // The key must match the lookup in RfPowerMeasurement.InitializeDataObject and the
            // "UsePowerMeter" dependency and abort-restart keys.
            _usePowerMeter.Key = "UsePowerMeter";
            _usePowerMeter.SaveRecallType = StateSerializer.SaveToSetup | StateSerializer.UseInRestart |
                                                           StateSerializer.RestartMeasOnChanged;
            // With measNode "RFPower" the command is "[:SENSe]:RFPower:PMETer:USE"; only a command
            // is bound, with no separate query.
            this.SetScpiCommand(_usePowerMeter, "[:SENSe]:" + measNode + ":PMETer:USE");


            _rbw = new FrequencyParameter();
            _rbw.CustomerVisible = true;
            _rbw.DisabledErrorMessage = "";
            _rbw.DisplayName = "";
            // The resolution bandwidth defaults to 1000 Hz and is limited to the range 1 Hz to 3e6
            // Hz.
            _rbw.DefaultValue = 1000;
            _rbw.MaxValue = 3e6;
            _rbw.MinValue = 1;
            _rbw.Value = _rbw.DefaultValue;
            // The key must match the lookup in RfPowerMeasurement, which copies this value into
            // the engine's ResolutionBW in OnSetup.
            _rbw.Key = "Resolution Band Width";
            _rbw.StepProvider = new LinearSequenceProvider(3);
            _rbw.RpgProvider = new LinearSequenceProvider(1);
            _rbw.SaveRecallType = StateSerializer.SaveToSetup | StateSerializer.UseInRestart | StateSerializer.RestartMeasOnChanged;
            this.SetScpiCommand(_rbw, "[:SENSe]:" + measNode + ":RBW");
        }

    }

    #endregion
}
