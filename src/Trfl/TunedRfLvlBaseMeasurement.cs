/*
 * Runs a tuned RF level measurement that pairs an analyzer acquisition engine with an external
 * power meter, and exposes its settings, calibration factors and results through dictionary
 * parameters and SCPI. The constructor creates the power meter controller and pool, then
 * Initialize builds the parameters, resolves them into fields, wires events and dependency rules,
 * and registers serializers. ConstructRelationWithMac must then create the engine object that all
 * later steps drive. Each cycle SetupCommonMac copies settings into the engine, OnAcquisition runs
 * it, and engine events write range, switching levels, cal factors and status back into
 * parameters. OnProcessResults turns the engine's average power into the shown level through
 * Compensate, and CalibrateTrfl blocks on an event that OnProcessResults or Stop releases.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Measurements;
using Xsa.Measurement.Core;
using Common.DR;



using BriroDor.Application;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.Utils;
using BriroDor.Vsa;
using BriroDor.Types;

using MAC = BriroDor.MAC;
using BriroDor.MAC;
using BriroDor.Measurements.VSA;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
using Keysight.Ccl.Api;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.Trfl
{
	/// <summary>
	/// Subclasses extend it through the virtual hooks AddStateFactories, AddDependencyInfos,
	/// GetAbortAndRestartSuperiorKeys and OnTunedFreqNeeded; everything else about the engine cycle
	/// is handled here.
	/// </summary>
	public abstract class TunedRfLvlBaseMeasurement : MeasurementBase
	{
		#region Members
		/// <summary>
		/// Sentinel for a value that is NaN or does not apply in the current mode; it equals the
		/// -999 lower bound of the CALCulate query elements, so it stays inside their allowed
		/// range.
		/// </summary>
		protected const float INVALID_RESULT = -999f;

		public IPowerMeterController PwrMtrController { get { return this._pwrMtrController; } }
        public IPowerMeterPool PowerMeterPool { get { return this._pwrMtrPool; } }
		private PowerMeterController _pwrMtrController;
		private IPowerMeterPool _pwrMtrPool;
		/// <summary>
		/// SetSerializer registers the cal factor serializer under this container type; the
		/// PSCFactor MMEM commands export and import MeasurementSpecificData, the value it starts
		/// with.
		/// </summary>
		public static DataContainerType CalFactorDataContainerType = DataContainerType.MeasurementSpecificData;
        /// <summary>
        /// Delegate shapes handed to the SCPI actions: GetDoubleDelegate backs the CALCulate
        /// queries, and the two path delegates back the MMEM store and load commands.
        /// </summary>
        private delegate double GetDoubleDelegate();
        private delegate void MmemStoreDelegate(string path);
        private delegate void MmemLoadDelegate(string path);
		/// <summary>
		/// Continuous mode as it was before a power meter zero or cal; PostMeterOperation turns
		/// continuous mode back on only if this is true.
		/// </summary>
		private bool _prevContMode;
		/// <summary>
		/// True from CalibrateTrfl until the next OnProcessResults; while set, manual range
		/// switching makes SetupCommonMac pick a calibration mode and lets OnCalFactor1Needed take
		/// a new CF1.
		/// </summary>
		private bool _isCalibrateTrfl;
		/// <summary>
		/// Set when OnCalFactor1Needed sees an in-window meter reading during manual switching
		/// outside calibration; cleared by an out-of-window reading, by a manual calibration that
		/// uses it, or by AbandonCf1Cal after a switch to range 2 or 3.
		/// </summary>
		private bool _pendingCf1Recal;
		/// <summary>
		/// Reset by CalibrateTrfl before it restarts the measurement, then set by OnProcessResults
		/// at the end of the calibration cycle or by Stop, which releases the waiting caller.
		/// </summary>
		private AutoResetEvent _calTrflComplete = new AutoResetEvent(false);

		/// <summary>
		/// Engine object created by ConstructRelationWithMac; null before that call and after
		/// Dispose.
		/// </summary>
		protected MAC.TunedRfLvl _macMeas;

		/// <summary>
		/// Set by OnAbort; most engine event handlers and OnProcessResults return at once while it
		/// is true, so events from an aborted run leave the parameters as they were.
		/// </summary>
		protected bool _aborted;
		protected object _stateLock = DataObject.SyncRoot;

		/// pure input from "Setting"
		protected IFrequencyParameter _centFreq;
		protected IEnumParameter<InputCoupling> _inputCoupling;
		protected IBooleanParameter _rfInputRangingMode;
		protected IRelativeAmplitudeParameter _inputAtten;
		protected IBooleanParameter _range1RfInputRanging;
		protected IRelativeAmplitudeParameter _range1InputAtten;
		protected IBooleanParameter _internalPreamp;
		protected IEnumParameter<PreampBand> _internalPreampBand;
		protected IRelativeAmplitudeParameter _snrThreshold;
		protected IRelativeAmplitudeParameter _range2Att;
		protected IRelativeAmplitudeParameter _externalAtt;
		protected IRelativeAmplitudeParameter _windowMargin;
		protected IRelativeAmplitudeParameter _sensorInsertionLoss;
		protected IEnumParameter<FmtAmplitudeType> _measMode;
		protected IEnumParameter<NormalHigh> _accuracyMode;
		protected IEnumParameter<ManualAuto> _rangeSwitchingMode;
        protected IStringParameter _pwrSensorModel;
		protected IRelativeAmplitudeParameter _extGainPreampDb;
		protected IBooleanParameter _pendingSetReference;
		protected IAmplitudeParameter _relativeReference;
		protected IIntParameter _relativeReferenceRange;
		protected IAmplitudeUnitParameter _yAxisUnit;
		protected IImpedanceParameter _impedance;
		protected IEnumParameter<DisplayMode> _displayMode;
		protected IRelativeAmplitudeParameter _calFactor1;
		protected IRelativeAmplitudeParameter _calFactor2;
        protected IRelativeAmplitudeParameter _calFactor3;
        protected IAmplitudeParameter _switchingLevel1;
		protected IAmplitudeParameter _switchingLevel2;
		protected IAmplitudeParameter _saRangeLevel;
		protected IAmplitudeParameter _rfTunedLevel;
		protected IAmplitudeParameter _range3Noise;
		protected IIntParameter _tunedRange;
		protected ITimeParameter _remainingTime;
		protected ITimeParameter _totalTime;
		protected PreselectorParamEvents _preselectorEvents;
		protected ParamGroupDiagAcq _diagAcqParamGroup;
		protected IAmplitudeParameter _trflResult;
		protected IRelativeAmplitudeParameter _snr;
		/// <summary>
		/// Result keys given to the constructor and handed on to TrflMeasResultSerializer.
		/// </summary>
		protected string[] _measResultkeys;

		// unlockable status parameters
		private IBooleanParameter _measUncal;
		private IBooleanParameter _measRecal;
		private IBooleanParameter _sigHi;
		private IBooleanParameter _calibrating;
		private IBooleanParameter _pmError;
		private IBooleanParameter _pmNotReady;
		private IMessageService _messageService;

		/// <summary>
		/// Extra offset used by GetNoiseFreqOffsetValue when the center frequency is at or below
		/// 295e3; this class reads it but does not assign it.
		/// </summary>
		protected double noiseFreqOffset2;
		#endregion Members

		#region Properties
		/// <summary>
		/// Hands out DisplaySyncRoot, which SetSerializer gives to both serializers as their lock
		/// object.
		/// </summary>
		public object SyncRoot { get { return DisplaySyncRoot; } }

		public MAC.TunedRfLvl MacMeas { get { return _macMeas; } }
		#endregion Properties

		#region Methods

		/// <summary>
		/// The controller and pool are created and placed in InterfaceDictionary before Initialize,
		/// because InitializeDataObject and InitializeEvents call into the controller.
		/// </summary>
		public TunedRfLvlBaseMeasurement(string name, IApplication parent, IMeasConfig measConfig, string scpiName, string displayName, string[] measResultKeys)
			: base(name, parent, measConfig)
		{
			ScpiName = scpiName;
			DisplayName = displayName;
			_measResultkeys = measResultKeys;
            _messageService = InstrumentServiceProvider.GetService<IMessageService>();

            _pwrMtrController = new PowerMeterController(this);
            InterfaceDictionary.Add(typeof(IPowerMeterController), _pwrMtrController);
            // The connect handler lets a reconnect drop the engine's pending meter result after a
            // failed read; see OnPowerMeterConnected.
            _pwrMtrController.ConnectCompleted += OnPowerMeterConnected;
            _pwrMtrPool = new PowerMeterPool();
            InterfaceDictionary.Add(typeof(IPowerMeterPool), _pwrMtrPool);

            Initialize();
		}

		/// <summary>
		/// Detaches the same twelve engine handlers that ConstructRelationWithMac attaches before
		/// disposing the engine, and detaches the meter connect handler; the engine reference is
		/// dropped whether or not disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_macMeas != null)
				{
					_macMeas.Completed -= OnMacCompleted;
					_macMeas.SaRangeLevelReady -= OnSaRangeLevelReady;
					_macMeas.SwitchingLevelReady -= OnSwitchingLevelReady;
					_macMeas.RangeSwitched -= OnRangeSwitched;
					_macMeas.AutoRangeCal -= OnAutoRangeCalStarted;
					_macMeas.CalFactorChanged -= OnCalFactorChanged;
					_macMeas.SignalHighChanged -= OnSignalHighChanged;
					_macMeas.CalFactor1Needed -= OnCalFactor1Needed;
					_macMeas.RemainingTimeChanged -= OnRemainingTimeChanged;
					_macMeas.SignalUnstable -= OnUnstableSignalDetected;
					_macMeas.TunedFreqNeeded -= OnTunedFreqNeeded;
					_macMeas.PreampChanged -= OnPreampChanged;

					_macMeas.Dispose();
				}

                // PowerMeter Callback
                if (_pwrMtrController != null)
                {
                    _pwrMtrController.ConnectCompleted -= OnPowerMeterConnected;
                }
			}

			_macMeas = null;

			base.Dispose(disposing);
		}

		/// <summary>
		/// Order matters: state factories create the parameters that InitializeDataObject looks up,
		/// event wiring needs those fields, and the dependency resolver, serializers, read/fetch
		/// and diagnostic command come after all parameters exist.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			CreateStateFactories();
			CreateImmediateActions();

			InitializeDataObject();
			InitializeEvents();

			// Dependency Resolver
			InitDependencyResolver();

			// Create Serializers
			SetSerializer();

			// Read/Fetch
			_measReadFetch = new MeasReadFetch(ScpiName, 1, true, UpdateMeasReadFetchData);

			CreateDiagAcqCommand();
		}

		/// <summary>
		/// Builds all parameter groups in DataDictionary inside one manager scope, with subclass
		/// factories added last through AddStateFactories. The "RF Preselector Avail" entry must
		/// hold a boxed bool, because a missing entry yields null and unboxing null throws.
		/// </summary>
		protected void CreateStateFactories()
		{
			using (StateFactoryManager stateManager = new StateFactoryManager(DataDictionary, ScpiExtender))
			{
				Hashtable platformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

                SharedFreqStateFactory.ConfigurationTable configTable=new SharedFreqStateFactory.ConfigurationTable
                {
                    SupportExternalMixing = MeasConfig.SupportExternalMixing,
                    RF2PortExists = (bool)(platformDatabase["RF Preselector Avail"])
                };
				stateManager.Add(new SharedFreqStateFactory(DataDictionary, _parentApp, BuildExcludeList(),configTable,":CENTer"), true); 

				stateManager.Add(new MmrAmptdStateFactory(DataDictionary, ScpiName, false));
                stateManager.Add(new PowerMeterStateFactory());
                stateManager.Add(new PowerSensorStateFactory());

				stateManager.Add(new MeasControlStateFactory(DataDictionary, ScpiName));
				stateManager.Add(new ResultStateFactory(DataDictionary, ScpiName));
				stateManager.Add(new DiagnosticsStateFactory(DataDictionary, ScpiName));
				stateManager.Add(new PreselectorParamStateFactory(DataDictionary));
				// Preselector events are hooked up right after the preselector factory, using the
				// same dictionary and the base EventsManager.
				_preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);
				stateManager.Add(new MicrowavePathStateFactory(DataDictionary));

				AddStateFactories(stateManager);
			}
		}


		/// <summary>
		/// Empty hook, called while the manager is still open so that added factories share its
		/// scope.
		/// </summary>
		protected virtual void AddStateFactories(StateFactoryManager manager)
		{
		}

		/// <summary>
		/// Registers four immediate actions in DataDictionary by key; each callback is a
		/// parameterless method, so the zero and cal wrappers drop the success code their Get
		/// counterparts return.
		/// </summary>
		private void CreateImmediateActions()
		{
			ImmediateAction pwrMtrZeroImmAct = new ImmediateAction();
			pwrMtrZeroImmAct.CallbackDelegate = new Action(ZeroPowerMeter);
			DataDictionary.Add("ZeroPowerMeter", pwrMtrZeroImmAct);

            ImmediateAction pwrMtrCalImmAct = new ImmediateAction();
			pwrMtrCalImmAct.CallbackDelegate = new Action(CalPowerMeter);
			DataDictionary.Add("CalPowerMeter", pwrMtrCalImmAct);

            ImmediateAction pwrMtrZeroCalImmAct = new ImmediateAction();
			pwrMtrZeroCalImmAct.CallbackDelegate = new Action(ZeroAndCalPowerMeter);
			DataDictionary.Add("ZeroAndCalPowerMeter", pwrMtrZeroCalImmAct);

			ImmediateAction clearPowerSensorImmAct = new ImmediateAction();
			clearPowerSensorImmAct.CallbackDelegate = new Action(ClearPowerSensorData);
			DataDictionary.Add("PowerSensorClear", clearPowerSensorImmAct);
		}

		/// <summary>
		/// Each field is fetched by dictionary key, so each key must already exist from a factory
		/// in CreateStateFactories; the controller resolves its own parameters first.
		/// </summary>
		private void InitializeDataObject()
		{
            _pwrMtrController.InitializeDataObjects(DataDictionary);

			_centFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
			_inputCoupling = DataDictionary.SafeGet<IEnumParameter<InputCoupling>>("Input Coupling");
			_rfInputRangingMode = DataDictionary.SafeGet<IBooleanParameter>("MmrRfInputAutoRange");
			_inputAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
			_measMode = DataDictionary.SafeGet<IEnumParameter<FmtAmplitudeType>>("MeasurementMode");
			_accuracyMode = DataDictionary.SafeGet<IEnumParameter<NormalHigh>>("AccuracyMode");
			_rangeSwitchingMode = DataDictionary.SafeGet<IEnumParameter<ManualAuto>>("RangeSwitchingMode");
			_displayMode=DataDictionary.SafeGet<IEnumParameter<DisplayMode>>("DisplayMode");
			_pendingSetReference=DataDictionary.SafeGet<IBooleanParameter>("PendingSetReference");
			_relativeReference=DataDictionary.SafeGet<IAmplitudeParameter>("RelativeReference");
			_relativeReferenceRange=DataDictionary.SafeGet<IIntParameter>("RelativeReferenceRange");
			_yAxisUnit = DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
			_impedance = DataDictionary.SafeGet<IImpedanceParameter>("Impedance");

			_range1RfInputRanging = DataDictionary.SafeGet<IBooleanParameter>("Range1RfInputRanging");
			_range1InputAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Range1Attenuation");
			_saRangeLevel = DataDictionary.SafeGet<IAmplitudeParameter>("SaRangeLevel");
			_rfTunedLevel = DataDictionary.SafeGet<IAmplitudeParameter>("RfTunedLevel");
			_range3Noise = DataDictionary.SafeGet<IAmplitudeParameter>("Range3Noise");
			_tunedRange = DataDictionary.SafeGet<IIntParameter>("TunedRange");
			_remainingTime = DataDictionary.SafeGet<ITimeParameter>("RemainingTime");
			_totalTime = DataDictionary.SafeGet<ITimeParameter>("TotalTime");
			_snrThreshold = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("SnrThreshold");
			_range2Att = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Range2Attenuation");
			_externalAtt = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExternalAttenuation");
			_windowMargin = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("WindowMargin");
			_sensorInsertionLoss = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("SensorInsertionLoss");
			_internalPreamp = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
			_internalPreampBand = DataDictionary.SafeGet<IEnumParameter<PreampBand>>("Internal Preamp Band");

            _pwrSensorModel = DataDictionary.SafeGet<IStringParameter>("PowerSensorModelNumber");
            _extGainPreampDb = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");

			_trflResult = DataDictionary.SafeGet<IAmplitudeParameter>("TunedRFLevel");
			_snr = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("SignalToNoiseRatio");
			_calFactor1 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("CalFactor1");
			_calFactor2 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("CalFactor2");
            _calFactor3 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("CalFactor3");
			// The fields _switchingLevel1 and _switchingLevel2 hold the keys SwitchingLevel2 and
			// SwitchingLevel3; OnSwitchingLevelReady and the SPO1int and SPO2int queries reach
			// those keys only through these fields.
			_switchingLevel1 = DataDictionary.SafeGet<IAmplitudeParameter>("SwitchingLevel2");
			_switchingLevel2 = DataDictionary.SafeGet<IAmplitudeParameter>("SwitchingLevel3");

			_measUncal = DataDictionary.SafeGet<IBooleanParameter>("MeasUncal");
			_measRecal = DataDictionary.SafeGet<IBooleanParameter>("MeasRecal");
			_sigHi = DataDictionary.SafeGet<IBooleanParameter>("SigHigh");
			_calibrating = DataDictionary.SafeGet<IBooleanParameter>("Calibrating");
            _pmError = DataDictionary.SafeGet<IBooleanParameter>("PmError");
            _pmNotReady = DataDictionary.SafeGet<IBooleanParameter>("PmNotReady");
		}

		/// <summary>
		/// A change of input coupling forces an abort and restart through DoAbortAndRestart, while
		/// center frequency changes go to the base OnACCouplingFrequencyChanged.
		/// </summary>
		private void InitializeEvents()
		{
            _pwrMtrController.ConnectEvents();

			EventHandler setupAndAbortDelegate = new EventHandler(DoAbortAndRestart);
			_inputCoupling.ValueChanged += setupAndAbortDelegate;
			
			EventHandler coupledChangedEH = new EventHandler(OnACCouplingFrequencyChanged);
			_centFreq.ValueChanged += coupledChangedEH;
		}

		/// <summary>
		/// The resolver locks on DataObject.SyncRoot, the same object as _stateLock. Pure superior
		/// entries register keys other rules depend on, and Init runs only after
		/// AddDependencyInfos, so subclass rules are part of the resolved set.
		/// </summary>
		private void InitDependencyResolver()
		{
			DependencyResolver.StateLock = DataObject.SyncRoot;
			DependencyResolver.TracingOff();

			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "Center Frequency", false));

			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "PowerMeterModelNumber", false));

			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "AccuracyMode", false));
			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "RangeSwitchingMode", false));
			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "RangeHoldState", false));
			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "MmrRfInputAutoRange", false));
			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "Mechanical Atten", false));
			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "ExternalAttenuation", false));
			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "TunedRange", false));
			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "Range1Attenuation", false));

            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "PowerSensorCfFreq", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "PowerSensorCfData", false));
            DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "PowerSensorCalTime", false));

			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "MeasurementMode", false));
			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "DisplayMode", false));
			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "TunedRFLevel", false));
			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "DisplayUnit", false));
			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "RatioMode", false));
			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "RatioReferenceMode", false));
			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "RelativeReference", false));

			DependencyResolver.Add(new PowerMeterAddressDepInfo(DataDictionary, this));
			DependencyResolver.Add(new PowerMeterTimeoutDepInfo(DataDictionary, this));

			DependencyResolver.Add(new PowerMeterModelNumberDepInfo(DataDictionary));

			DependencyResolver.Add(new PowerSensorActiveCalFactorDepInfo(DataDictionary));
            DependencyResolver.Add(new PowerSensorCalDateDepInfo(DataDictionary));
            DependencyResolver.Add(new PowerSensorCalDateTimeDepInfo(DataDictionary));

			DependencyResolver.Add(new TrflInputAttDepInfo(DataDictionary));
			DependencyResolver.Add(new TrflRfInputRangingDepInfo(DataDictionary));

			DependencyResolver.Add(new DisplayControlDepInfo(DataDictionary));
			DependencyResolver.Add(new MmrRatioReferenceDepInfo(DataDictionary, "RatioReference", "TunedRFLevel"));
			DependencyResolver.Add(new TrflResultRatioDepInfo(DataDictionary));

			DependencyResolver.Add(new PendingSetReferenceDepInfo(DataDictionary));
			DependencyResolver.Add(new RelativeReferenceDepInfo(DataDictionary));

			DependencyResolver.Add(new RelativeTunedRFLevelDepInfo(DataDictionary));
			DependencyResolver.Add(new MmrAmplitudeUnitDepInfo(DataDictionary, "Y Axis Unit"));

			DependencyResolver.Add(new MacMeasDepInfo(this));
			// Microwave path rules come from the shared utility, with a low band bypass rule
			// passed in as its extra rule.
			MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, false, true, new LowBandSwitchBypassDepInfo(DataDictionary));
			AddDependencyInfos();

			DependencyResolver.Init();
		}

		/// <summary>
		/// Default hook adds the IfBandwidth key and an abort-and-restart rule over
		/// GetAbortAndRestartSuperiorKeys; an override that skips base loses both.
		/// </summary>
		protected virtual void AddDependencyInfos()
		{
			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "IfBandwidth", false));
			DependencyResolver.Add(new TrflAbortAndRestartDepInfo(this, GetAbortAndRestartSuperiorKeys()));
		}

		/// <summary>
		/// Cal factors are serialized under MeasurementSpecificData and results under
		/// CommonMeasurementSpecificData, the same two container types the MMEM commands in
		/// AddMmemScpi export and import.
		/// </summary>
		private void SetSerializer()
		{
            CalFactorSerializer calFactorSerializer = new CalFactorSerializer(SyncRoot, DataDictionary,
				base.ParentApplication.ApplicationInfo.ScpiName, "TRFL", this);
			base.DataSerializers.Add(CalFactorDataContainerType, calFactorSerializer);

			TrflMeasResultSerializer trflMeasResultSerializer = new TrflMeasResultSerializer(
				SyncRoot, _measResultkeys, 
				DataDictionary,
				base.ParentApplication.ApplicationInfo.ScpiName, _name, 
				this);
			base.DataSerializers.Add(DataContainerType.CommonMeasurementSpecificData, trflMeasResultSerializer);
		}

		/// <summary>
		/// Keys handed to TrflAbortAndRestartDepInfo by AddDependencyInfos; the last entry is the
		/// type name of MicrowavePathControlDepInfo rather than a parameter key.
		/// </summary>
		protected virtual string[] GetAbortAndRestartSuperiorKeys()
		{
			return new string[] { "Center Frequency", "AccuracyMode",
				"IfBandwidth", "MmrRfInputAutoRange",
				"Mechanical Atten", "PowerSensorActiveCf",
				"ExternalAttenuation", typeof(MicrowavePathControlDepInfo).Name };
		}

		/// <summary>
		/// Passed to SharedFreqStateFactory as its exclude table; only the keys carry meaning, each
		/// mapped to true.
		/// </summary>
		private Hashtable BuildExcludeList()
		{
			Hashtable excludeList = new Hashtable();
			excludeList.Add("Frequency Offset", true);
			excludeList.Add("Center Frequency UI", true);
			excludeList.Add("Center Frequency Step State", true);
			return excludeList;
		}

		/// <summary>
		/// Creates the diagnostic acquisition group, connects it to SCPI, and routes its event to
		/// UpdateDiagAcqData.
		/// </summary>
		private void CreateDiagAcqCommand()
		{
			_diagAcqParamGroup = new ParamGroupDiagAcq(ScpiName);
			_diagAcqParamGroup.ConnectScpi(ScpiExtender);
			EventsManager.Add(_diagAcqParamGroup, UpdateDiagAcqData, "UpdateDiagAcqData");
		}

		/// <summary>
		/// Copies the data source location, its type and the simulation type from the event into
		/// the engine, then restarts so the next acquisition uses them.
		/// </summary>
		private void UpdateDiagAcqData(object sender, EventArgs e)
		{
			DiagAcqEventArgs arg = e as DiagAcqEventArgs;

			_macMeas.DataSourceLocationType = arg.PhysicsSourceLocationType;
			_macMeas.DataSourceLocation = arg.PhysicsSourceLocation;
			_macMeas.DataSourceSimulationType = arg.SimulationType;

			AbortAndRestart();
		}

		/// <summary>
		/// Center frequency gets step and RPG providers that read the dictionary and application;
		/// the center frequency step parameter defaults to 100e3, steps by 1e6 and moves by 1000
		/// per RPG step.
		/// </summary>
		public override void SetupSystemParamsStepRpgProviders()
		{
			base.SetupSystemParamsStepRpgProviders();
			base.SetupExtGainStepRpgProviders("YScalePerDiv");

			_centFreq.StepProvider = new CFStepProvider(DataDictionary, _parentApp);
			_centFreq.RpgProvider = new CFRpgProvider(DataDictionary, 1e3, _parentApp);

			IFrequencyParameter centerFrequencyStep = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
			centerFrequencyStep.DefaultValue = 100e3;
			centerFrequencyStep.StepProvider = new ConstantStepProvider(1000000);
			centerFrequencyStep.RpgProvider = new ConstantStepProvider(1000);
		}

		/// <summary>
		/// Adds the MMEM, CALCulate and SENSe commands of this measurement after the base tree is
		/// built.
		/// </summary>
		public override void AddScpi(ScpiTree theTree)
		{
			base.AddScpi(theTree);
			AddMmemScpi(theTree);
			AddCfSwitchLevelScpi(theTree);
			AddPreampBwccScpi(theTree);
		}
		
		/// <summary>
		/// These commands exist only when disk access is licensed. The two store commands and the
		/// load command share one path element, which carries the string argument to whichever
		/// delegate runs.
		/// </summary>
		private void AddMmemScpi(ScpiTree theTree)
		{
			if (LicenseUtil.IsDiskAccessAllowed)
			{
				ScpiNode storeNode = theTree.FindNode("MMEMory:STORe");

				var path = new StringDataElement("");
				var pathParam = new StringParameter(path);
				UIAction stoAction = new CommandUIAction(new MmemStoreDelegate(DoMmemStorCalFactor), parameters: path);
				ScpiCommand stoCmd = new ScpiCommand(pathParam, stoAction);
				storeNode.AddChild(new ScpiNode("PSCFactor", stoCmd));

				stoAction = new CommandUIAction(new MmemStoreDelegate(DoMmemStorMeasResult), parameters: path);
				stoCmd = new ScpiCommand(pathParam, stoAction);
				storeNode.AddChild(new ScpiNode("MRESult", stoCmd));

				ScpiNode recallNode = theTree.FindNode("MMEMory:LOAD");

				UIAction loadAction = new CommandUIAction(new MmemLoadDelegate(DoMmemLoadCalFactor), parameters: path);
				ScpiCommand loadCmd = new ScpiCommand(pathParam, loadAction);
				recallNode.AddChild(new ScpiNode("PSCFactor", loadCmd));
			}
		}

		/// <summary>
		/// A relative path is joined to the default directory for the container type; Path.Combine
		/// returns the given path unchanged when it is rooted. The full path is passed by ref, so
		/// the service can change it during export.
		/// </summary>
		private static void DoMmemStorCalFactor(string path)
		{
            ISaveRecallService srSvc = InstrumentServiceProvider.GetService<ISaveRecallService>();
            string fullPath = Path.Combine(srSvc.GetDataDefaultDirectory(DataContainerType.MeasurementSpecificData), path);
            srSvc.DoExportDataToFile(ref fullPath, DataContainerType.MeasurementSpecificData, 0);
		}

        /// <summary>
        /// Same path rule as the store command, but it imports a file into the cal factor
        /// container.
        /// </summary>
        private static void DoMmemLoadCalFactor(string path)
        {
            ISaveRecallService srSvc = InstrumentServiceProvider.GetService<ISaveRecallService>();
            string fullPath = Path.Combine(srSvc.GetDataDefaultDirectory(DataContainerType.MeasurementSpecificData), path);
            srSvc.DoImportDataFromFile(fullPath, DataContainerType.MeasurementSpecificData, 0);
        }

		/// <summary>
		/// Same path rule, exporting the measurement result container that TrflMeasResultSerializer
		/// handles.
		/// </summary>
		private static void DoMmemStorMeasResult(string path)
		{
            ISaveRecallService srSvc = InstrumentServiceProvider.GetService<ISaveRecallService>();
            string fullPath = Path.Combine(srSvc.GetDataDefaultDirectory(DataContainerType.CommonMeasurementSpecificData), path);
            srSvc.DoExportDataToFile(ref fullPath, DataContainerType.CommonMeasurementSpecificData, 0);
		}

        /// <summary>
        /// Each query gets its own output element bounded to [-999, 999] with fixed accuracy 10,
        /// because its action writes the getter's result into that element.
        /// </summary>
        private void AddCfSwitchLevelScpi(ScpiTree theTree)
        {
            double minValue = -999;
            double maxValue = 999;

            ScpiNode calScpiNode = theTree.FindNode(":CALCulate:" + ScpiName);
			UIAction getAction;
            ScpiQuery theQuery;

            var caf1Output = new DoubleDataElement(0, AccuracyFactory.Fixed(10),
                numericConstraint: minValue, numericConstraint2: maxValue);
            var caf1Value = new DecimalNumericParameter(caf1Output);
            getAction = new QueryUIAction(new GetDoubleDelegate(GetCalFactor1), output: caf1Output);
			theQuery = new ScpiQuery(null, getAction, caf1Value);
            calScpiNode.AddChild("CAF1", null, theQuery);

            var caf2Output = new DoubleDataElement(0, AccuracyFactory.Fixed(10),
                numericConstraint: minValue, numericConstraint2: maxValue);
            var caf2Value = new DecimalNumericParameter(caf2Output);
            getAction = new QueryUIAction(new GetDoubleDelegate(GetCalFactor2), output: caf2Output);
			theQuery = new ScpiQuery(null, getAction, caf2Value);
            calScpiNode.AddChild("CAF2", null, theQuery);

            var caf3Output = new DoubleDataElement(0, AccuracyFactory.Fixed(10),
                numericConstraint: minValue, numericConstraint2: maxValue);
            var caf3Value = new DecimalNumericParameter(caf3Output);
            getAction = new QueryUIAction(new GetDoubleDelegate(GetCalFactor3), output: caf3Output);
			theQuery = new ScpiQuery(null, getAction, caf3Value);
            calScpiNode.AddChild("CAF3", null, theQuery);

            var splevel1Output = new DoubleDataElement(0, AccuracyFactory.Fixed(10),
                numericConstraint: minValue, numericConstraint2: maxValue);
            var splevel1Value = new DecimalNumericParameter(splevel1Output);
            getAction = new QueryUIAction(new GetDoubleDelegate(GetSwitchingLevel1), output: splevel1Output);
			theQuery = new ScpiQuery(null, getAction, splevel1Value);
            calScpiNode.AddChild("SPO1int", null, theQuery);

            var splevel2Output = new DoubleDataElement(0, AccuracyFactory.Fixed(10),
                numericConstraint: minValue, numericConstraint2: maxValue);
            var splevel2Value = new DecimalNumericParameter(splevel2Output);
            getAction = new QueryUIAction(new GetDoubleDelegate(GetSwitchingLevel2), output: splevel2Output);
			theQuery = new ScpiQuery(null, getAction, splevel2Value);
            calScpiNode.AddChild("SPO2int", null, theQuery);
        }

        /// <summary>
        /// NaN means no factor has been set, so it is reported as INVALID_RESULT; for example, with
        /// no CF1 set, CAF1 answers -999.
        /// </summary>
        private double GetCalFactor1()
        {
            if (!double.IsNaN(_calFactor1.Value)) return _calFactor1.Value;
            return INVALID_RESULT;
        }

        private double GetCalFactor2()
        {
            if (!double.IsNaN(_calFactor2.Value)) return _calFactor2.Value;
            return INVALID_RESULT;
        }

        private double GetCalFactor3()
        {
            if (!double.IsNaN(_calFactor3.Value)) return _calFactor3.Value;
            return INVALID_RESULT;
        }

        private double GetSwitchingLevel1()
        {
            if (!double.IsNaN(_switchingLevel1.Value)) return _switchingLevel1.Value;
            return INVALID_RESULT;
        }

        private double GetSwitchingLevel2()
        {
            if (!double.IsNaN(_switchingLevel2.Value)) return _switchingLevel2.Value;
            return INVALID_RESULT;
        }

		/// <summary>
		/// The RPAS query under SENSe reports the internal preamp state, which
		/// UpdateIntPreampParams sets from the engine.
		/// </summary>
		private void AddPreampBwccScpi(ScpiTree theTree)
		{
			var boolValue = new BooleanDataElement(false);
			var scpiBool = new BoolParameter(boolValue);

			ScpiNode senseScpiNode = theTree.FindNode("[:SENSe]" + ":" + ScpiName);
            var getAction = new QueryUIAction(new Func<bool>(GetInternalPreampState), output: boolValue);
			var theQuery = new ScpiQuery(null, getAction, scpiBool);
			senseScpiNode.AddChild("RPAS", null, theQuery);
		}

		private bool GetInternalPreampState()
		{
			return _internalPreamp.Value;
		}

		/// <summary>
		/// Must run before PrepareResources, SetupCommonMac or any engine event, since the
		/// constructor leaves _macMeas null. Server location and platform database are set before
		/// the engine's Initialize; the name TRFL selects a CW measurement, TTRF a chirp one, and
		/// any other name keeps the engine's own setting.
		/// </summary>
		public void ConstructRelationWithMac(string appName)
		{
			MacFactory macFactory = MacMetaFactory.Create();
			_macMeas = (MAC.TunedRfLvl)macFactory.CreateMeasurement("BriroDor.MAC.TunedRfLvl", appName, "MeasScience");
			_macMeas.AddParentArrayManagerObserver(base.ArrayManagerObserver);

			_macMeas.Completed += OnMacCompleted;
			_macMeas.SaRangeLevelReady += OnSaRangeLevelReady;
			_macMeas.SwitchingLevelReady += OnSwitchingLevelReady;
			_macMeas.RangeSwitched += OnRangeSwitched;
			_macMeas.AutoRangeCal += OnAutoRangeCalStarted;
			_macMeas.CalFactorChanged += OnCalFactorChanged;
			_macMeas.SignalHighChanged += OnSignalHighChanged;
			_macMeas.CalFactor1Needed += OnCalFactor1Needed;
			_macMeas.RemainingTimeChanged += OnRemainingTimeChanged;
			_macMeas.SignalUnstable += OnUnstableSignalDetected;
			_macMeas.TunedFreqNeeded += OnTunedFreqNeeded;
			_macMeas.PreampChanged += OnPreampChanged;

			IPhysicsRequestFactories physicsRequestFact = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
			_macMeas.PhysicsServerLocation = physicsRequestFact.HostName;
			_macMeas.PlatformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			_macMeas.Initialize();

			switch (this._name)
			{
				case "TRFL":
					_macMeas.CurrentMeasurement = TunedRfLvlMeas.Cw;
					break;
				case "TTRF":
					_macMeas.CurrentMeasurement = TunedRfLvlMeas.Chirp;
					break;
			}
		}

		/// <summary>
		/// Acts only when the last meter read failed, so a normal connect leaves the engine's read
		/// state as it is.
		/// </summary>
		protected void OnPowerMeterConnected(object sender, EventArgs args)
		{
			//Cancel the measure retry which automatically triggered when power sensor reading timeout
			if (_pmError.Value)
                _macMeas.PwrMtrReadDone = false;
		}

		/// <summary>
		/// Stores the level the engine found for the analyzer range; with RF input auto ranging it
		/// also marks range 1 as ranged and records its attenuation, and the preamp parameters are
		/// refreshed last.
		/// </summary>
		protected void OnSaRangeLevelReady(object sender, EventArgs args)
		{
			if (_aborted)
			{
				return;
			}

			_saRangeLevel.Value = _macMeas.SaRangeLevel;
			if (_rfInputRangingMode.Value)
			{
				_range1RfInputRanging.Value = true;
				_range1InputAtten.Value = _macMeas.Range1Attenuation;
			}
			UpdateIntPreampParams();
		}

		/// <summary>
		/// Turns engine switching levels into shown levels. When IsN5532 accepts the sensor model,
		/// the sensor insertion loss is added and the sum rounded up; external attenuation is added
		/// in every case. Example: -30.4 with 0.5 loss gives ceiling(-29.9) = -29, and 10 external
		/// gives -19.
		/// </summary>
		protected void OnSwitchingLevelReady(object sender, EventArgs args)
		{
			if (_aborted)
			{
				return;
			}

			double level1 = _macMeas.SwitchingLevel1;
			double level2 = _macMeas.SwitchingLevel2;

            if (IsN5532(_pwrSensorModel.Value))
            {
                level1 = Math.Ceiling(level1 + _sensorInsertionLoss.Value);
                level2 = Math.Ceiling(level2 + _sensorInsertionLoss.Value);
            }

            level1 += _externalAtt.Value;
            level2 += _externalAtt.Value;

			_switchingLevel1.Value = level1;
			_switchingLevel2.Value = level2;
		}

		/// <summary>
		/// In range 1 with auto ranging, the ranging attenuation is recorded as in
		/// OnSaRangeLevelReady. Ranges 2 and 3 write the input attenuation, from the engine for
		/// range 2 and fixed at 4.0 for range 3, and drop any pending CF1 recalibration.
		/// </summary>
		protected void OnRangeSwitched(object sender, EventArgs args)
		{
			if (_aborted)
			{
				return;
			}

			_tunedRange.Value = _macMeas.TunedRange;

			if (_tunedRange.Value == 1)
			{
				if (_rfInputRangingMode.Value)
				{
					_range1RfInputRanging.Value = true;
					_range1InputAtten.Value = _macMeas.Range1Attenuation;
				}
			}
			else if (_tunedRange.Value == 2)
			{
				// Enabled is raised only around the write and lowered again, so the attenuation
				// parameter is left disabled after the engine's value is stored.
				_inputAtten.Enabled = true;
				_inputAtten.Value = _macMeas.Range2Attenuation;
				_inputAtten.Enabled = false;
				AbandonCf1Cal();
			}
			else if (_tunedRange.Value == 3)
			{
				_inputAtten.Enabled = true;
				_inputAtten.Value = 4.0;
				_inputAtten.Enabled = false;
				AbandonCf1Cal();
			}
		}

		protected void OnPreampChanged(object sender, EventArgs args)
		{
			UpdateIntPreampParams();
		}

		/// <summary>
		/// Reads the power meter and derives CF1 as the meter reading minus the engine's average
		/// power. Unless an abort check returns early, the handler ends by marking the meter read
		/// done and putting the engine in MacMtLevel mode, whatever the read gave.
		/// </summary>
		protected void OnCalFactor1Needed(object sender, EventArgs args)
		{
			if (_aborted)
			{
				return;
			}

			double value;
			if (ReadPowerMeter(out value))
			{
				if (_aborted)
				{
					return;
				}
				_pmError.Value = false;

				// A new CF1 is taken in auto switching, or in manual switching only during
				// CalibrateTrfl with a CF1 recalibration pending.
				if (_rangeSwitchingMode.Value == ManualAuto.Auto || (_rangeSwitchingMode.Value == ManualAuto.Manual && _isCalibrateTrfl && _pendingCf1Recal))
				{
					// Accepted only when the reading lies strictly inside (-20, 30) and the factor
					// is under 20. Example: meter 5 and average -10 give 15, stored in both engine
					// and parameter; average -20 gives 25 and sets PmNotReady instead.
					if (value > -20 && value < 30)
					{
						double calFactor1 = value - _macMeas.AveragePower;
						if (calFactor1 < 20)
						{
							_pmNotReady.Value = false;
							_macMeas.CalFactor1 = calFactor1;
							_calFactor1.Value = calFactor1;
						}
						else
						{
							_pmNotReady.Value = true;
						}
					}
					else
					{
						_pmNotReady.Value = true;
					}

					// A manual calibration uses up the pending recalibration and ends the engine's
					// manual calibrate state.
					if (_rangeSwitchingMode.Value == ManualAuto.Manual && _isCalibrateTrfl && _pendingCf1Recal)
					{
						_macMeas.ManualCalibrate = false;
						_pendingCf1Recal = false;
					}
				}
				else if (!_isCalibrateTrfl)
				{
					// In manual switching outside calibration, an in-window reading only marks CF1
					// as due for recalibration, which OnProcessResults then reports through
					// MeasRecal.
					_pmNotReady.Value = false;
					if (value > -20 && value < 30)
					{
						_pendingCf1Recal = true;
					}
					else
					{
						_pendingCf1Recal = false;
					}
				}
			}
			else
			{
				// A failed read sets PmError, which OnPowerMeterConnected checks on the next
				// connect.
				_pmError.Value = true;
			}

            _macMeas.PwrMtrReadDone = true;
			_macMeas.MeasMode = TunedRfLvlMeasMode.MacMtLevel;
		}

		protected void OnRemainingTimeChanged(object sender, EventArgs args)
		{
			if (_aborted)
			{
				return;
			}

			// Total time comes from the engine's averaging time and remaining time from its
			// countdown.
			_totalTime.Value = _macMeas.AverageTime;
			_remainingTime.Value = _macMeas.RemainingTime;
		}

		protected void OnAutoRangeCalStarted(object sender, EventArgs args)
		{
			if (_aborted)
			{
				return;
			}

			// Marks the calibrating status when the engine starts an auto range calibration;
			// OnCalFactorChanged clears it.
			_calibrating.Value = true;
		}

		protected void OnCalFactorChanged(object sender, EventArgs args)
		{
			if (_aborted)
			{
				return;
			}

			// The engine finished new cal factors, so the calibrating and recalibration flags are
			// cleared and all three factors are copied back into the parameters.
			_calibrating.Value = false;
			_measRecal.Value = false;
			
			_calFactor1.Value = _macMeas.CalFactor1;
			_calFactor2.Value = _macMeas.CalFactor2;
            _calFactor3.Value = _macMeas.CalFactor3;
		}

		protected void OnSignalHighChanged(object sender, EventArgs args)
		{
			if (_aborted)
			{
				return;
			}

			_sigHi.Value = _macMeas.SignalHigh;
		}

		protected void OnUnstableSignalDetected(object sender, EventArgs args)
		{
			if (_aborted)
			{
				return;
			}

			// An unstable signal blanks the result to NaN instead of leaving the previous level.
			_trflResult.Value = double.NaN;
		}

		/// <summary>
		/// Empty hook for subclasses that act on the engine's request for a tuned frequency.
		/// </summary>
		protected virtual void OnTunedFreqNeeded(object sender, EventArgs args)
		{
		}

		/// <summary>
		/// Engine completion sends the data ready event to the measurement state machine; this
		/// handler has no abort check.
		/// </summary>
		protected void OnMacCompleted(object sender, EventArgs args)
		{
			SignalMeasControlEv(MeasControlEv.Dataready);
		}

		protected void DoAbortAndRestart(object sender, EventArgs e)
		{
			AbortAndRestart();
		}

		/// <summary>
		/// Base resources are prepared first and the engine is enabled before its own preparation;
		/// release runs in the reverse order.
		/// </summary>
		public override void PrepareResources()
		{
			base.PrepareResources();
			_macMeas.Enabled = true;
			_macMeas.PrepareResources();
		}

		public override void ReleaseResources()
		{
			_macMeas.Enabled = false;
			_macMeas.ReleaseResources();
			base.ReleaseResources();
		}

		/// <summary>
		/// Copies all settings into the engine before acquisition, including the three cal factors
		/// as they stand and a fixed acquisition time of 0.1; the noise offsets are worked out from
		/// the center frequency below.
		/// </summary>
		protected void SetupCommonMac()
		{
			_macMeas.ADCDither = MAC.PhysicsEnums.AdcDither.Auto;
			_macMeas.CenterFrequency = _centFreq.Value;
			_macMeas.NoiseOffsetFreq = GetNoiseFreqOffsetValue(_centFreq.Value);
			_macMeas.MultipleAcqNoiseOffsetFreq = GetMultipleAcqNoiseOffsetFreq(_centFreq.Value);
			_macMeas.AcquisitionTime = 0.1; //100ms
			_macMeas.MechAttenuation = _inputAtten.Value;
			_macMeas.PreFilterEnable = MAC.PhysicsEnums.PreFilterEnable.Force;
			_macMeas.VideoDecimationMode = MAC.PhysicsEnums.AutoManual.Auto;
			_macMeas.RfInputRanging = _rfInputRangingMode.Value;
			_macMeas.SnrThreshold = _snrThreshold.Value;
			_macMeas.Range1Attenuation = _range1InputAtten.Value;
			_macMeas.Range2Attenuation = _range2Att.Value;
			_macMeas.WindowMargin = _windowMargin.Value;
            _macMeas.SensorInsertionLoss = _sensorInsertionLoss.Value;
            _macMeas.AccuracyMode = _accuracyMode.Value;
            _macMeas.AutoRangeSwitching = _rangeSwitchingMode.Value == ManualAuto.Auto;
			_macMeas.CalFactor1 = _calFactor1.Value;
			_macMeas.CalFactor2 = _calFactor2.Value;
            _macMeas.CalFactor3 = _calFactor3.Value;

			// In manual switching during CalibrateTrfl, a pending CF1 recalibration means a level
			// measurement, otherwise the engine calibrates. With all three factors NaN, the engine
			// first finds the analyzer range level while that is NaN, then the switching levels;
			// in all other cases it measures level.
			if (_rangeSwitchingMode.Value == ManualAuto.Manual && _isCalibrateTrfl)
			{
				_macMeas.MeasMode = _pendingCf1Recal ? TunedRfLvlMeasMode.MacMtLevel : TunedRfLvlMeasMode.MacCalibrate;
			}
			else if (IsNoCalFactor())
			{
				//in order to run measurement smoothly even if the power meter has gone wrong,
				//we should keep running TRFL with CF all NAN when there is no cf available
				//MGOLF-7888
				if (double.IsNaN(_saRangeLevel.Value))
				{
					_macMeas.MeasMode = TunedRfLvlMeasMode.MacSaRangeLevel;
				}
				else
				{
					_macMeas.MeasMode = TunedRfLvlMeasMode.MacSwitchingLevel;
				}
			}
			else
			{
				_macMeas.MeasMode = TunedRfLvlMeasMode.MacMtLevel;
			}

			// Preselector use and low band bypass are read from the microwave path state in the
			// dictionary.
			_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
            _macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);
		}

		protected override void OnAcquisition()
		{
			_macMeas.Execute();
		}

		/// <summary>
		/// MeasRecal is true if the engine has CF2 or CF3 pending or CF1 is pending here; the
		/// result is the compensated average power. When a calibration was requested, the flag
		/// clears and the waiting CalibrateTrfl is released.
		/// </summary>
		protected override void OnProcessResults()
		{
			if (_aborted)
				return;

			_measRecal.Value = _macMeas.PendingCf2AndCf3Recal || _pendingCf1Recal;
			_trflResult.Value = Compensate(_macMeas.AveragePower);
			_snr.Value = _macMeas.SnrMeasured;
            _rfTunedLevel.Value = _macMeas.RfTunedLevel;

			if (_isCalibrateTrfl)
			{
				_isCalibrateTrfl = false;
				_calTrflComplete.Set();
				_calibrating.Value = false;
			}
		}

		/// <summary>
		/// _aborted is set before the engine abort, so handlers that check it ignore events raised
		/// while the engine stops.
		/// </summary>
		protected override void OnAbort(MeasStateMachine.MeasState lastState)
		{
			_aborted = true;

			_macMeas.CfOffsetFreqPendingAdjust = true;
			_macMeas.Abort();
		}

		/// <summary>
		/// Also releases any CalibrateTrfl caller, so stopping does not leave it blocked.
		/// </summary>
		public override void Stop()
		{
			base.Stop();
			_calTrflComplete.Set();
		}

		/// <summary>
		/// Refreshes the valid microwave path settings from the map of implemented paths each time
		/// the measurement is swapped in.
		/// </summary>
		protected override void SwappedIn()
		{
			base.SwappedIn();

			Hashtable microwavePathIdMap = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
			MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, microwavePathIdMap);
		}

		/// <summary>
		/// Manual calibration that blocks its caller. It posts an error and returns in auto
		/// switching or when MeasRecal is false. Otherwise it sets the calibrating state, resets
		/// the event, restarts synchronously and, with CF1 pending, clears the meter read and sets
		/// manual calibrate so OnCalFactor1Needed can take a new CF1; it then waits for
		/// OnProcessResults or Stop.
		/// </summary>
		public void CalibrateTrfl()
		{
			IEnumParameter<ManualAuto> rangeSwitching = DataDictionary.SafeGet<IEnumParameter<ManualAuto>>("RangeSwitchingMode");
            IBooleanParameter measRecal = DataDictionary.SafeGet<IBooleanParameter>("MeasRecal");
            if (rangeSwitching.Value == ManualAuto.Auto || !measRecal.Value)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.MacNoRecoveryNoContinue, 
                    ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.measureOutOfDate));
                return;
            }

			_calibrating.Value = true;
			_isCalibrateTrfl = true;
			_calTrflComplete.Reset();
			base.SynchAbortAndRestart(true);
			if (_pendingCf1Recal)
			{
                _macMeas.PwrMtrReadDone = false;
				_macMeas.ManualCalibrate = true;
			}

			_calTrflComplete.WaitOne();
		}

		/// <summary>
		/// Switches to relative mode, sets the pending flag and clears the reference to NaN;
		/// PendingSetReference and RelativeReference both have dependency rules registered in
		/// InitDependencyResolver.
		/// </summary>
		public void SetRef()
		{
			_measMode.Value = FmtAmplitudeType.Relative;
			_pendingSetReference.Value = true;
			_relativeReference.Value = double.NaN;
		}

        /// <summary>
        /// Parameterless wrappers used as immediate action callbacks; each drops the success value.
        /// </summary>
        public void ZeroPowerMeter()
        {
            Int32 success;
            GetZeroPowerMeter(out success);
        }

        public void CalPowerMeter()
        {
            Int32 success;
            GetCalPowerMeter(out success);
        }

        public void ZeroAndCalPowerMeter()
        {
            ListValue success;
            GetZeroAndCalPowerMeter(out success);
        }

		/// <summary>
		/// The advisory stays up for the whole operation; PreMeterOperation stops the measurement
		/// before the meter is used and PostMeterOperation restores continuous mode afterwards.
		/// </summary>
		public void GetZeroPowerMeter(out Int32 success)
		{
			_messageService.PostPopupAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.PmZeroing));

            PreMeterOperation();
            success = _pwrMtrController.Zero();
            PostMeterOperation();

			_messageService.ClearPopupAdvisoryMsg();
		}

		public void GetCalPowerMeter(out Int32 success)
		{
			_messageService.PostPopupAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.PmCalibrating));

			PreMeterOperation();
            success = _pwrMtrController.Cal();
            PostMeterOperation();

			_messageService.ClearPopupAdvisoryMsg();
		}

		public void GetZeroAndCalPowerMeter(out ListValue success)
		{
			_messageService.PostPopupAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.PmZeroingAndCalibrating));

			PreMeterOperation();
            success = _pwrMtrController.ZeroAndCal();
			PostMeterOperation();

			_messageService.ClearPopupAdvisoryMsg();
		}

		/// <summary>
		/// These forward to PowerSensorUtils with this measurement's DataDictionary.
		/// </summary>
		public void ClearPowerSensorData()
		{
            PowerSensorUtils.ClearPowerSensorData(this.DataDictionary);
        }

        public void ClearCalFactor()
        {
            PowerSensorUtils.ClearCalFactor(this.DataDictionary);
        }

        public void AppendCalFactor(ListValue list)
        {
            PowerSensorUtils.AppendCalFactor(this.DataDictionary, list);
        }

        public void ReplaceCalFactor(ListValue list)
        {
            PowerSensorUtils.ReplaceCalFactor(this.DataDictionary, list);
        }

		/// <summary>
		/// Called by OnRangeSwitched on a switch to range 2 or 3, so a CF1 recalibration noted
		/// earlier in range 1 is no longer pending.
		/// </summary>
		public void AbandonCf1Cal()
		{
			_pendingCf1Recal = false;
		}

        /// <summary>
        /// Matches any model string that contains 5532; calling Contains on a null model throws.
        /// </summary>
        public static bool IsN5532(string model)
        {
            return model.Contains("5532");
        }

		/// <summary>
		/// Enabled is raised only for the writes. Off clears the preamp but keeps its band, C
		/// selects Mid and Lf selects Low; modes not listed leave both values as they were.
		/// </summary>
		private void UpdateIntPreampParams()
		{
			_internalPreamp.Enabled = true;
			_internalPreampBand.Enabled = true;

			switch (_macMeas.PreampMode)
			{
				case PhysicsEnums.PreAmpMode.Off:
					_internalPreamp.Value = false;
					break;
				case PhysicsEnums.PreAmpMode.C:
					_internalPreamp.Value = true;
					_internalPreampBand.Value = PreampBand.Mid;
					break;
				case PhysicsEnums.PreAmpMode.Lf:
					_internalPreamp.Value = true;
					_internalPreampBand.Value = PreampBand.Low;
					break;
			}

			_internalPreamp.Enabled = false;
			_internalPreampBand.Enabled = false;
		}

        /// <summary>
        /// True only when all three factors are NaN; one set factor makes it false.
        /// </summary>
        private bool IsNoCalFactor()
        {
            return double.IsNaN(_calFactor1.Value) && double.IsNaN(_calFactor2.Value) && double.IsNaN(_calFactor3.Value);
        }

		/// <summary>
		/// Adds the cal factor correction for the current tuned range and the external attenuation,
		/// and sets MeasUncal when a needed factor is missing; a missing factor counts as 0.
		/// </summary>
		private double Compensate(double level)
		{
			bool isUncalResult = false;
			double compensation = 0;
            PhysicsEnums.TunedRange tunedRange;
			// Absolute mode sums the factors from range 1 up to the current range, and any NaN
			// among them marks the result uncal.
			if (_measMode.Value == FmtAmplitudeType.Absolute)
			{
                tunedRange = (PhysicsEnums.TunedRange)_tunedRange.Value;
                switch (tunedRange)
                {
                    case PhysicsEnums.TunedRange.Range1:
					isUncalResult = double.IsNaN(_calFactor1.Value);
					compensation = double.IsNaN(_calFactor1.Value) ? 0 : _calFactor1.Value;
					break;
                    case PhysicsEnums.TunedRange.Range2:
					isUncalResult = double.IsNaN(_calFactor1.Value) || double.IsNaN(_calFactor2.Value);
					compensation = (double.IsNaN(_calFactor1.Value) ? 0 : _calFactor1.Value) + (double.IsNaN(_calFactor2.Value) ? 0 : _calFactor2.Value);
					break;
                    case PhysicsEnums.TunedRange.Range3:
					isUncalResult = double.IsNaN(_calFactor1.Value) || double.IsNaN(_calFactor2.Value) || double.IsNaN(_calFactor3.Value);
					compensation = (double.IsNaN(_calFactor1.Value) ? 0 : _calFactor1.Value) +
						(double.IsNaN(_calFactor2.Value) ? 0 : _calFactor2.Value) + 
						(double.IsNaN(_calFactor3.Value) ? 0 : _calFactor3.Value);
					break;
			}
			}
			else
			{
                // Relative mode compares the reference range with the current range. A range 1
                // reference keeps CF1 plus the factors up to the current range; a range 2 or 3
                // reference adds the factors between the two ranges going up, subtracts them going
                // down and uses 0 for the same range. Only a NaN factor between the two ranges
                // marks uncal.
                tunedRange = (PhysicsEnums.TunedRange)_relativeReferenceRange.Value;
                switch (tunedRange)
                {
                    case PhysicsEnums.TunedRange.Range1:
                        switch ((PhysicsEnums.TunedRange)_tunedRange.Value)
					{
                            case PhysicsEnums.TunedRange.Range1:
							isUncalResult = false;
							compensation = double.IsNaN(_calFactor1.Value) ? 0 : _calFactor1.Value;
							break;
                            case PhysicsEnums.TunedRange.Range2:
							isUncalResult = double.IsNaN(_calFactor2.Value);
							compensation = (double.IsNaN(_calFactor1.Value) ? 0 : _calFactor1.Value) + (double.IsNaN(_calFactor2.Value) ? 0 : _calFactor2.Value);
							break;
                            case PhysicsEnums.TunedRange.Range3:
							isUncalResult = double.IsNaN(_calFactor2.Value) || double.IsNaN(_calFactor3.Value);
							compensation = (double.IsNaN(_calFactor1.Value) ? 0 : _calFactor1.Value) + (double.IsNaN(_calFactor2.Value) ? 0 : _calFactor2.Value) + (double.IsNaN(_calFactor3.Value) ? 0 : _calFactor3.Value);
							break;
					}
					break;
                    case PhysicsEnums.TunedRange.Range2:
                        switch ((PhysicsEnums.TunedRange)_tunedRange.Value)
					{
                            case PhysicsEnums.TunedRange.Range1:
							isUncalResult = double.IsNaN(_calFactor2.Value);
							compensation = -1 * (double.IsNaN(_calFactor2.Value) ? 0 : _calFactor2.Value);
							break;
                            case PhysicsEnums.TunedRange.Range2:
							isUncalResult = false;
							compensation = 0;
							break;
                            case PhysicsEnums.TunedRange.Range3:
							isUncalResult = double.IsNaN(_calFactor3.Value);
							compensation = double.IsNaN(_calFactor3.Value) ? 0 : _calFactor3.Value;
							break;
					}
					break;
                    case PhysicsEnums.TunedRange.Range3:
                        switch ((PhysicsEnums.TunedRange)_tunedRange.Value)
					{
                            case PhysicsEnums.TunedRange.Range1:
							isUncalResult = double.IsNaN(_calFactor2.Value) || double.IsNaN(_calFactor3.Value);
							compensation = -1 * ((double.IsNaN(_calFactor2.Value) ? 0 : _calFactor2.Value) + (double.IsNaN(_calFactor3.Value) ? 0 : _calFactor3.Value));
							break;
                            case PhysicsEnums.TunedRange.Range2:
							isUncalResult = double.IsNaN(_calFactor3.Value);
							compensation = -1 * (double.IsNaN(_calFactor3.Value) ? 0 : _calFactor3.Value);
							break;
                            case PhysicsEnums.TunedRange.Range3:
							isUncalResult = false;
							compensation = 0;
							break;
					}
					break;
			}
			}

			// Example: absolute, range 2, CF1 0.3, CF2 1.2, external 10, level -50 gives -50 + 1.5
			// + 10 = -38.5 with MeasUncal false.
			_measUncal.Value = isUncalResult;
			return (level + compensation) + _externalAtt.Value;
		}

		/// <summary>
		/// Picks a noise measurement frequency 590e3 away from the center. If both sides share a
		/// band it takes the high side; if only the low side shares the center's band it takes the
		/// low side; if only the high side does, the high side; otherwise it stays low. Example:
		/// 1e9 with all in one band gives 1.00059e9.
		/// </summary>
		private double GetNoiseFreqOffsetValue(double freq)
		{
			double offset = 590e3;
			double freqLow = freq - offset;
			double freqHigh = freq + offset;
			double result = freqLow;
			double negPos = 1;

			if (TrflAbortAndRestartDepInfo.InSameBand(freqLow, freqHigh))
			{
				result = freqHigh;
				negPos = 1;
			}
			else if (TrflAbortAndRestartDepInfo.InSameBand(freqLow, freq))
			{
				result = freqLow;
				negPos = -1;
			}
			else if (TrflAbortAndRestartDepInfo.InSameBand(freqHigh, freq))
			{
                result = freqHigh;
                negPos = 1;
			}

			// At or below 295e3 the result becomes the center plus noiseFreqOffset2, signed
			// negative only when the low-side branch was chosen.
			if (freq <= 0.5 * offset)
			{
				result = freq + (negPos * noiseFreqOffset2);
			}

			return result;
		}

        /// <summary>
        /// Offset is 1 for rbw under 20, else 7. The low side is chosen when both sides share a
        /// band or the low side shares the center's band, the high side only when just it shares
        /// the center's band, and otherwise the center itself; for example 1e9 with rbw 10 in one
        /// band gives 1e9 - 1.
        /// </summary>
        protected double GetCentFreqOffsetValue(double freq, double rbw)
        {
            double offset = rbw < 20 ? 1 : 7;

            double freqLow = freq - offset;
            double freqHigh = freq + offset;
            double result = freq; //center freq

            if (TrflAbortAndRestartDepInfo.InSameBand(freqLow, freqHigh))
            {
                result = freqLow;
            }
            else if (TrflAbortAndRestartDepInfo.InSameBand(freqLow, freq))
            {
                result = freqLow;
            }
            else if (TrflAbortAndRestartDepInfo.InSameBand(freqHigh, freq))
            {
                result = freqHigh;
            }

            return result;
        }

        /// <summary>
        /// Same band test with a 3e3 offset, preferring the high side and keeping the center when
        /// neither side shares a band; for example 1e9 in one band gives 1.000003e9.
        /// </summary>
        private double GetMultipleAcqNoiseOffsetFreq(double freq)
		{
			double offset = 3e3;
			double freqLow = freq - offset;
			double freqHigh = freq + offset;
			double result = freq;

			if(TrflAbortAndRestartDepInfo.InSameBand(freqLow, freqHigh))
			{
				result = freqHigh;
			}
			else if(TrflAbortAndRestartDepInfo.InSameBand(freqLow, freq))
			{
				result = freqLow;
			}
			else if(TrflAbortAndRestartDepInfo.InSameBand(freqHigh, freq))
			{
				result = freqHigh;
			}

			return result;
		}

		/// <summary>
		/// Maps each IF bandwidth mode to a value; modes not listed fall back to 10, the same as
		/// VeryNarrow.
		/// </summary>
		public double GetIfBwValue(TunedRfLvlIfBwMode ifBwMode)
		{
			switch (ifBwMode)
			{
				case  TunedRfLvlIfBwMode.VeryNarrow :
					return 10;
                case TunedRfLvlIfBwMode.Narrow:
					return 75;
                case TunedRfLvlIfBwMode.Wideband_1:
					return 30e3;
                case TunedRfLvlIfBwMode.Wideband_2:
					return 200e3;
				default:
					return 10;
			}
		}

		private bool ReadPowerMeter(out double value)
		{
			return _pwrMtrController.Read(out value);
		}

		/// <summary>
		/// Remembers continuous mode and turns it off before aborting, then waits for the
		/// measurement to finish, so the meter is not in use by a running cycle.
		/// </summary>
		private void PreMeterOperation()
		{
			_prevContMode = ContinuousMode.Value;
			if (_prevContMode)
			{
				ContinuousMode.Value = false;
			}
			Abort();
			WaitMeasureDone();
		}

		private void PostMeterOperation()
		{
			if (_prevContMode)
			{
				ContinuousMode.Value = true;
			}
		}

		/// <summary>
		/// Index 0 returns the engine's IQ data and index 1 six values; other indexes return null.
		/// Entries that do not apply to the current mode hold -999, so absolute mode without ratio
		/// display gives [level, -999, -999, -999, -999, center frequency].
		/// </summary>
		public ListValue UpdateMeasReadFetchData(Int32 index)
		{
			switch (index)
			{
				case 0:
					return new ListValue(_macMeas.IqAcqData.ToArray());
				case 1:
					Single[] data = new Single[6];
					data[0] = GetAbsoluteTrflResult();
					data[1] = GetAbsoluteRatioTrflResult();
					data[2] = GetAbsoluteRatioTrflRefResult();
					data[3] = GetRelativeTrflResult();
					data[4] = GetRelativeReference();
					data[5] = (Single)_centFreq.Value;
					return new ListValue(data);
				default:
					return null;
			}
		}

		/// <summary>
		/// Converts the dBm result to the Y axis unit using the impedance; outside absolute mode it
		/// returns -999.
		/// </summary>
		private Single GetAbsoluteTrflResult()
		{
			if (_measMode.Value != FmtAmplitudeType.Absolute)
			{
				return TunedRfLvlBaseMeasurement.INVALID_RESULT;
			}

			return (Single)YAxisConversion.ConvertFromDbm(_trflResult.Value, _yAxisUnit, _impedance);
		}

		/// <summary>
		/// Valid only in absolute mode with ratio display; the linear ratio is returned for any
		/// ratio mode other than Log.
		/// </summary>
		private Single GetAbsoluteRatioTrflResult()
		{
			IEnumParameter<DisplayMode> displayControl = DataDictionary.SafeGet<IEnumParameter<DisplayMode>>("DisplayMode");
			IEnumParameter<EnumLogLin> ratioMode = DataDictionary.SafeGet<IEnumParameter<EnumLogLin>>("RatioMode");
			IRelativeAmplitudeParameter ratioResultLog = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RatioTunedRfLevelLog");
			IDoubleParameter ratioResultLin = DataDictionary.SafeGet<IDoubleParameter>("RatioTunedRfLevelLin");

			if (_measMode.Value != FmtAmplitudeType.Absolute || _displayMode.Value != DisplayMode.Ratio)
			{
				return TunedRfLvlBaseMeasurement.INVALID_RESULT;
			}

			return (ratioMode.Value != EnumLogLin.Log) ? (Single)ratioResultLin.Value : (Single)ratioResultLog.Value;
		}

		/// <summary>
		/// The ratio reference is converted from dBm like the absolute result, under the same mode
		/// and display check.
		/// </summary>
		private Single GetAbsoluteRatioTrflRefResult()
		{
			IAmplitudeParameter ratioRef = DataDictionary.SafeGet<IAmplitudeParameter>("RatioReference");

			if (_measMode.Value != FmtAmplitudeType.Absolute || _displayMode.Value != DisplayMode.Ratio)
			{
				return TunedRfLvlBaseMeasurement.INVALID_RESULT;
			}

			return (Single)YAxisConversion.ConvertFromDbm(ratioRef.Value, _yAxisUnit, _impedance);
		}

		/// <summary>
		/// Relative results and the relative reference are read from their dictionary keys and are
		/// valid only in relative mode.
		/// </summary>
		private Single GetRelativeTrflResult()
		{
            IRelativeAmplitudeParameter relaTrflResult = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RelativeTunedRfLevel");
			if (_measMode.Value != FmtAmplitudeType.Relative)
			{
				return TunedRfLvlBaseMeasurement.INVALID_RESULT;
			}

			return (Single)relaTrflResult.Value;
		}

		private Single GetRelativeReference()
		{
			IAmplitudeParameter relativeReference = DataDictionary.SafeGet<IAmplitudeParameter>("RelativeReference");
			if (_measMode.Value != FmtAmplitudeType.Relative)
			{
				return TunedRfLvlBaseMeasurement.INVALID_RESULT;
			}

			return (Single)relativeReference.Value;
		}
		#endregion Methods
	}
}
