/*
 * Runs a frequency counter measurement by copying parameters from the shared data dictionary into
 * a measurement-science object (_macMeas) and running that object through the base class state
 * machine hooks. The constructor registers state factories, averaging SCPI commands and dependency
 * infos, then caches parameter handles. ConstructRelationWithMac must run before any hook that
 * touches _macMeas, because those hooks dereference it without checks. OnSetup pushes current
 * settings, OnAcquisition executes, the MAC Completed event signals MeasCompleted, and
 * OnProcessResults copies the counted frequency and error back. OnProcessResults also retunes
 * center frequency unless the signal was flagged low.
 */
using System;
using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.StateMachine;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Xsa.Measurement.Core;
using BriroDor.MAC;
using Common.DR;
using BriroDor.Types;
using BriroDor.Measurements.VSA;

namespace BriroDor.Measurements.FreqCounter
{
	/// <summary>
	/// A class to manage an Frequency Counter Measurement.
	/// </summary>
	public class FreqCounterMeasurement : MeasurementBase
    {
        /// <summary>
        /// Null until ConstructRelationWithMac runs, and null again after Dispose; OnSetup,
        /// OnAcquisition, OnAbort, the resource methods and UpdateMeasReadFetchData all use it
        /// without a null check.
        /// </summary>
        private BriroDor.MAC.FreqCounter _macMeas;

        /// <summary>
        /// Handles filled by InitCommonDataObjects; _freqCounter and _freqCounterError receive
        /// results, _centFreq is written back after a count, and the rest feed OnSetup.
        /// </summary>
        private IFrequencyParameter _centFreq;
        private IFrequencyParameter _freqCounter;
        private IFrequencyParameter _freqCounterError;
        private IFrequencyParameter _tuningFreq;
        private IBooleanParameter _tuningMode;
        private IFrequencyParameter _span;
        private IFrequencyParameter _rbw;
        private ITimeParameter _gateTime;
        private IBooleanParameter _gateTimeMode;
        private IAmplitudeParameter _threshold;
        private IBooleanParameter _thresholdMode;
        private IRelativeAmplitudeParameter _mechanicalAtten;
        private IBooleanParameter _mechAttenAuto;

		public FreqCounterMeasurement(IApplication parent, IMeasConfig measConfig)
            : base("FCO", parent, measConfig)
		{
            // ScpiName must be set before Initialize, since CreateStateFactories and
            // InitAverageSCPI build their SCPI paths and factories from it.
            this.ScpiName = "FCOunter";
            this.DisplayName = "Frequency Counter";
            Initialize();
		}

		#region Methods overriding MeasurementBase
		/// <summary>
		/// Unsubscribes Completed before disposing the MAC object so it can no longer call
		/// OnMacCompleted; the field is cleared whether or not disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (disposing)
            {
                if (_macMeas != null)
                {
                    _macMeas.Completed -= OnMacCompleted;
                    _macMeas.Dispose();
                }
            }
			_macMeas = null;
			base.Dispose(disposing);
		}

		protected override void Initialize()
		{
			base.Initialize();

			// Order matters: factories are registered first, then SCPI and dependency setup, then
			// the dictionary lookups, and the read/fetch handler is built last around
			// UpdateMeasReadFetchData.
			CreateStateFactories();

			InitAverageSCPI();

			InitializeDR();
			InitCommonDataObjects();
			_measReadFetch = new MeasReadFetch(ScpiName, 1, false, UpdateMeasReadFetchData);
		}

        /// <summary>
        /// The Hashtable serves as a set of keys for SharedFreqStateFactory to exclude, each mapped
        /// to true; adding the same key twice would throw ArgumentException.
        /// </summary>
        private System.Collections.Hashtable BuildExcludeList()
        {
            System.Collections.Hashtable excludeList = new System.Collections.Hashtable();
            excludeList.Add("Frequency Offset", true);
            excludeList.Add("Center Frequency UI", true);
            excludeList.Add("Center Frequency Step", true);
            excludeList.Add("Center Frequency Step State", true);

            return excludeList;
        }

		private void CreateStateFactories()
		{
			// The using block disposes the manager once all five factories have been added.
			using (StateFactoryManager sfManager = new StateFactoryManager(_dataDictionary, this.ScpiExtender))
			{
                // The "RF Preselector Avail" entry is unboxed to bool, so a missing key (null from
                // the Hashtable indexer) or a non-bool value throws during construction.
                var platform = DataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
                SharedFreqStateFactory.ConfigurationTable configTable = new SharedFreqStateFactory.ConfigurationTable
                {
                    SupportExternalMixing = this.MeasConfig.SupportExternalMixing,
                    RF2PortExists = (bool)(platform["RF Preselector Avail"]),
                };

				var freqSetupStateFactory = new SharedFreqStateFactory(DataDictionary, _parentApp, BuildExcludeList(), configTable, ":CENTer");
				sfManager.Add(freqSetupStateFactory, true);

				var amptdSetupStateFactory = new MmrFreqAmptdStateFactory(DataDictionary, ScpiName);
				sfManager.Add(amptdSetupStateFactory, true);

				var measSetupStateFactory = new MeasSetupStateFactory(DataDictionary, ScpiName);
				sfManager.Add(measSetupStateFactory, true);

				var resultStateFactory = new ResultStateFactory(DataDictionary, ScpiName);
				sfManager.Add(resultStateFactory, true);

                var PathStateFactory = new MicrowavePathStateFactory(DataDictionary);
                sfManager.Add(PathStateFactory, true);
			}
		}

		private void InitAverageSCPI()
		{
            // Averaging defaults to repeat averaging, off, with count 25 limited to 1..8192; with
            // ScpiName "FCOunter" the count path becomes "[:SENSe]:FCOunter:AVERage:COUNt",
            // registered for both command and query.
            _averageMode.Value = _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.RepeatAvg;
            _averageMode.SaveRecallType = 22;
            this.ScpiExtender.SetScpiCommand(_averageMode, "[:SENSe]:" + this.ScpiName + ":AVERage:TYPE");
            this.ScpiExtender.SetScpiQuery(_averageMode, "[:SENSe]:" + this.ScpiName + ":AVERage:TYPE");

            _averageState.Value = _averageState.DefaultValue = false;
            _averageState.SaveRecallType = 22;
            this.ScpiExtender.SetScpiCommand(_averageState, "[:SENSe]:" + this.ScpiName + ":AVERage[:STATe]");
            this.ScpiExtender.SetScpiQuery(_averageState, "[:SENSe]:" + this.ScpiName + ":AVERage[:STATe]");

            _averageNumber.DisplayName = "Avg/Hold Number";
            _averageNumber.FormatString = "{0:G}";
            _averageNumber.MaxValue = 8192;
            _averageNumber.MinValue = 1;
            _averageNumber.DefaultValue = 25;
            // Value is assigned after DefaultValue so the count starts at 25.
            _averageNumber.Value = _averageNumber.DefaultValue;
            _averageNumber.SaveRecallType = 22;
            this.ScpiExtender.SetScpiCommand(_averageNumber, "[:SENSe]:" + this.ScpiName + ":AVERage:COUNt");
            this.ScpiExtender.SetScpiQuery(_averageNumber, "[:SENSe]:" + this.ScpiName + ":AVERage:COUNt");
		}

		private void InitializeDR()
		{
			// The resolver shares DataObject.SyncRoot as its lock; every dependency info must be
			// added before Init below.
			DependencyResolver.StateLock = DataObject.SyncRoot;
			DependencyResolver.TracingOff();

			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "ExternalAttenuation", false));
            DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            // The abort-and-restart info is keyed to the superiors listed by
            // GetAbortAndRestartSuperiorKeys.
            DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, GetAbortAndRestartSuperiorKeys()));

            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, false, true, new LowBandSwitchBypassDepInfo(DataDictionary));

            DependencyResolver.Init();
		}

		private string[] GetAbortAndRestartSuperiorKeys()
		{
			// Keys come from typeof(...).Name, so renaming one of these classes changes its key;
			// "ExternalAttenuation" is a literal matching the key given to PureSuperiorDepInfo
			// above.
			return new String[]
			{
                typeof(RefOscDepInfo).Name,
                typeof(ExtFreqRefDepInfo).Name,
                typeof(MicrowavePathControlDepInfo).Name,
                typeof(InternalPreampOnOffDepInfo).Name,
                typeof(InternalPreampBandDepInfo).Name,
                "ExternalAttenuation",
			};
		}

		private void InitCommonDataObjects()
		{
			// Lookups go by string key and requested type, so each key and type must match what
			// was registered in the dictionary.
			_centFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            _freqCounter = DataDictionary.SafeGet<IFrequencyParameter>("FreqCounter");
            _freqCounterError = DataDictionary.SafeGet<IFrequencyParameter>("FreqCounterError");
            _tuningFreq = DataDictionary.SafeGet<IFrequencyParameter>("TuningFreq");
            _tuningMode = DataDictionary.SafeGet<IBooleanParameter>("TuningFreqMode");
            _span = DataDictionary.SafeGet<IFrequencyParameter>("Span");
            _gateTime = DataDictionary.SafeGet<ITimeParameter>("GateTime");
            _gateTimeMode = DataDictionary.SafeGet<IBooleanParameter>("GateTimeMode");
            _rbw = DataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
            _threshold = DataDictionary.SafeGet<IAmplitudeParameter>("Threshold");
            _thresholdMode = DataDictionary.SafeGet<IBooleanParameter>("ThresholdMode");
            _mechanicalAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            _mechAttenAuto = DataDictionary.SafeGet<IBooleanParameter>("MmrRfInputAutoRange");
		}

        /// <summary>
        /// Index 1 yields five doubles: counted frequency, counted error, two INVALID_RESULT
        /// placeholders and the MAC maximum power; any other index returns null.
        /// </summary>
        public Keysight.Ccl.Api.UI.ListValue UpdateMeasReadFetchData(int index)
        {
            if (index == 1)
            {
                return new Keysight.Ccl.Api.UI.ListValue(new Double[] 
                {
                    _freqCounter.Value, 
                    _freqCounterError.Value,
                    ResultStateFactory.INVALID_RESULT,
                    ResultStateFactory.INVALID_RESULT,
                    _macMeas.MaxPower
                } );
            }

            return null;
        }
		#endregion

		#region Methods overriding MeasurementBase
        /// <summary>
		/// Processes the abort command.
		/// </summary>
		/// <param name="lastState">The current state.</param>
		protected override void OnAbort(MeasStateMachine.MeasState lastState)
		{
			// Abort is forwarded to the MAC object whatever the last state was.
			_macMeas.Abort();
		}

        protected override void OnAcquisition()
        {
            // The low-signal flag is reset before each run so that OnProcessResults reads only
            // this acquisition's flag.
            _macMeas.ResetSigLow();
            _macMeas.Execute();
        }

        /// <summary>
        /// Center frequency follows the count only when SigLow is false; for example, a count of
        /// 1.000002 GHz without low signal sets center to 1.000002 GHz, while a low-signal count
        /// leaves center unchanged.
        /// </summary>
        protected override void OnProcessResults()
        {
            _freqCounter.Value = _macMeas.CounterResult;
            _freqCounterError.Value = _macMeas.TuningFreqError;

            if (!_macMeas.SigLow)
            {
                _centFreq.Value = _freqCounter.Value;
            }
        }

		protected override void OnSetup()
		{
            // All settings are re-copied on every setup, and _macMeas.Setup runs only after every
            // property has been assigned.
            _macMeas.ResolutionBW = _rbw.Value;
            _macMeas.AutoThreshold = _thresholdMode.Value;
            _macMeas.Threshold = _threshold.Value;
            _macMeas.GateTime = _gateTime.Value;
            _macMeas.TuningMode = _tuningMode.Value;
            _macMeas.TuningFreq = _tuningFreq.Value;
            _macMeas.MechanicalAttenuation = _mechanicalAtten.Value;
            _macMeas.RfInputRanging = _mechAttenAuto.Value;

            // Preamp state and band are read fresh each setup rather than cached, then combined
            // into one MAC preamp mode.
            BooleanParameter _preampState = DataDictionary.SafeGet<BooleanParameter>("Internal Preamp");
            EnumParameter<PreampBand> _preampBand = DataDictionary.SafeGet<EnumParameter<PreampBand>>("Internal Preamp Band");
            _macMeas.PreAmpMode = EnumMappingUtils.SetPreampMode(_preampState.Value, _preampBand.Value);
            _macMeas.UsePreselector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
            _macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);

            _macMeas.Setup();
		}

        public void ConstructRelationWithMac(string appName)
        {
            // The MAC object is created by type-name string and cast, so a factory returning
            // another type throws InvalidCastException.
            MacFactory macFactory = MacMetaFactory.Create();

            _macMeas = (BriroDor.MAC.FreqCounter)macFactory.CreateMeasurement(
                "BriroDor.MAC.FreqCounter",
                appName,
                "MeasScience");

            _macMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);
            // Completed is wired here and removed in Dispose; Initialize(null) runs last, after
            // observer, physics host and platform database are set.
            _macMeas.Completed += this.OnMacCompleted;

            IPhysicsRequestFactories physicsFactory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            _macMeas.PhysicsServerLocation = physicsFactory.HostName;
            _macMeas.PlatformDatabase = this.DataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

            _macMeas.Initialize(null);
        }

        /// <summary>
        /// After the base swap-in, valid microwave path settings are refreshed from the "Microwave
        /// Path Implemented" table.
        /// </summary>
        protected override void SwappedIn()
        {
            base.SwappedIn();

            var msfImpl = _dataDictionary.SafeGet<System.Collections.Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, msfImpl);
        }

        void OnMacCompleted(object sender, EventArgs args)
        {
            // MAC completion is turned into the state machine's MeasCompleted event, which leads
            // to result processing.
            this.SignalMeasControlEv(MeasControlEv.MeasCompleted);
        }

        public override void PrepareResources()
        {
            // Base resources come first and the MAC is enabled before preparing; ReleaseResources
            // runs the reverse order.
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
		#endregion
    }
}
