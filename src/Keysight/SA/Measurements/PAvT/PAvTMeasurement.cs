/*
 * Runs a phase-and-amplitude-versus-time measurement by caching state parameters from the shared
 * data dictionary, pushing them into a MAC measurement object, and copying the MAC's time, phase
 * and amplitude arrays back into result parameters. Construction calls Initialize, which creates
 * the data objects, looks them up by name, and registers dependency infos;
 * ConstructRelationWithMac must then be called to build the MAC measurement, the setup assistant
 * and the two IQ acquisition engines behind auto ranging and frequency-error estimation. Each
 * cycle goes through OnSetup (optional auto attenuation, RF power ranging or FE gain, then
 * SetupMacParameters under SyncRoot), OnAcquisition and OnProcessResults, which skips result
 * copying after an abort. While resources are prepared, completion of the MAC measurement signals
 * an immediate re-initiate.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.Measurements.Misc;
using BriroDor.PlatformDatabase;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using System;
using BriroDor.Instrument.Shared.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Xsa.Measurement.Core;
using BriroDor.Measurements.VSA;
using CoupleType = BriroDor.Types.CoupleType;
using InputCouplingDepInfo = BriroDor.Measurements.InputCouplingDepInfo;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace Keysight.SA.Measurements.PAvT
{
    using MeasurementOperation = BriroDor.Measurements.MeasurementOperation;
    /// <summary>
    /// Abstract because CreateMacMeas has to supply _macMeas; it implements IPAvTSetupActions so
    /// callers can reach MeasureFrequencyError through the interface dictionary entry the
    /// constructor registers.
    /// </summary>
    public abstract class PAvTMeasurement : MeasurementBase, IPAvTSetupActions
    {
        /// <summary>
        /// Held only around SetupMacParameters in OnSetup; results use DisplaySyncRoot and
        /// parameter reads use DataObject.SyncRoot, so these three locks protect different things.
        /// </summary>
        public object SyncRoot { get; } = new object();

        private IMessageService _messageService;
        protected System.Collections.Hashtable _platformDB;
        private DiagAcqParamEventHandlers _diagDataAcqEventHandlers;
        protected MeasMode _measMode;
        /// <summary>
        /// Volatile because OnAbort and OnSetup write it while OnProcessResults reads it; the
        /// constructor starts it true so results are ignored until the first setup clears it.
        /// </summary>
        private volatile bool _isAborted;
        protected TriggerParamEvents _triggerParamEvents;
        /// <summary>
        /// ConstructRelationWithMac reads this right after calling CreateMacMeas, so that override
        /// has to leave it non-null; almost every lifecycle method dereferences it without a check.
        /// </summary>
        protected BriroDor.MAC.PAvT _macMeas;
        protected IFrequencyParameter _centerFreq;
        protected IFrequencyParameter _centerFreqStep;
        protected IBooleanParameter _centerFreqStepAuto;
        protected IFrequencyParameter _infoBw;
        protected IBooleanParameter _ifGain;
        protected IBooleanParameter _ifGainAuto;
        /// <summary>
        /// Value sent to the MAC as FreqOffset through GetFrequencyError; _autoCalcFreqError below
        /// receives the estimator's result instead.
        /// </summary>
        protected IFrequencyParameter _freqError;
        protected IFrequencyParameter _autoCalcFreqError;
        protected IIntParameter _measPoints;
        protected ITimeParameter _measTime;
        protected IEnumParameter<PAvTMeasType> _measType;
        /// <summary>
        /// Its callback is bound to DoMeasFreqError in GetDataReferences.
        /// </summary>
        protected ImmediateAction _doMeasFreqErrorAction;
 
        private SetupAssistant _setupAssistant;
        /// <summary>
        /// Holds the detected peak power from whichever auto-range operation ran last and is passed
        /// to TriggerUtils.SetMacParameters during setup.
        /// </summary>
        private IDoubleParameter _peakPowerHolder;

        /// <summary>
        /// Initialize runs inside this constructor, so derived overrides such as CreateDataObjects,
        /// ResetDefaultValues and InitMeasReadFetch execute before any derived constructor body has
        /// run.
        /// </summary>
        public PAvTMeasurement(string name, string scpiName, IApplication parent, MeasConfig measConfig, MeasMode measMode)
            : base(name, parent, measConfig)
        {
            _messageService = InstrumentServiceProvider.GetService<IMessageService>();
            // Fetched before Initialize because CreateDataObjects hands this hashtable to
            // MeasLocalStateFactory and the auto-range checks read it.
            _platformDatabase = DataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            _measMode = measMode;
            _isAborted = true;
            ScpiName = scpiName;
            DisplayName = "Phase and Amplitude vs Time";
            // Registration in the interface dictionary follows Initialize, so the interface is
            // only exposed once the data objects and dependency infos exist.
            Initialize();
            //Add the IPAvtSetupActions interface to the interface dictionary
            InterfaceDictionary.Add(typeof(IPAvTSetupActions), this);
        }

        /// <summary>
        /// Must create the MAC measurement through the given factory; ConstructRelationWithMac
        /// wires the setup assistant to it immediately afterwards.
        /// </summary>
        protected abstract void CreateMacMeas(string appName, MacFactory macFactory);

        // Object Members
        #region Members
        private IRelativeAmplitudeParameter _mechanicalAtten;
        private IDoubleParameter _autoCalcMechAtten;
        private IBooleanParameter _enableElectricalAtten;
        private IRelativeAmplitudeParameter _electricalAtten;
        private IDoubleParameter _autoCalcElecAtten;
        private IBooleanParameter _elecAttBypass;
        private IBooleanParameter _internalPreampOnOff;
        private IEnumParameter _internalPreampBand;
        private IEnumParameter _preAdjustAtten;
        private IEnumParameter _optAttenMinClip;
        private IBooleanParameter _enforceAutoAtten;
        private IRelativeAmplitudeParameter _peakToMeanRatio;
        private IBooleanParameter _elecAttenAvailable;
        /// <summary>
        /// IQ engine shared by the auto attenuator, power ranging and FE gain operations; when the
        /// factory returns null none of them are created.
        /// </summary>
        private IMacSyncEngine _commonIqAcq;
        private BriroDor.Measurements.MeasurementOperation.AutoAttenuator _autoAtten;
        private BriroDor.Measurements.MeasurementOperation.AutoAttenuator.AttenAndMaxPowerValueResult _attenAndMaxPower;

        private IRelativeAmplitudeParameter _feGain;
        private IEnumParameter _feGainMode;
        /// <summary>
        /// GetDataReferences clears this during construction when the peak-to-mean or
        /// optimize-range parameters are missing, but ConstructRelationWithMac runs later and sets
        /// it again whenever the IQ engine is created.
        /// </summary>
        private bool _isAutoRangingEnabled;
        private BriroDor.Measurements.MeasurementOperation.AutoPowerRanging _autoPowerRangingMop;

        private MeasurementOperation.AutoFeGain.AutoRangeResults _autoRangeResults;
        private MeasurementOperation.AutoFeGain _autoFeGainMop;
        /// <summary>
        /// Range minus external gain; with RangeInDbm at 0 dBm and 10 dB of external gain it is -10
        /// dBm, the level AutoFeGain asks the FE gain operation to handle.
        /// </summary>
        private double _estiPeakPower;
        private double _rfPowerRange;
        private IBooleanParameter _mpaPreamp;

        /// <summary>
        /// A second, separate IQ engine so frequency-error estimation does not share acquisition
        /// state with the auto-range operations.
        /// </summary>
        protected IMacSyncEngine _commonEstFreqErrAcq;
        protected bool _isFreqErrorEstimationEnabled;
        protected MeasurementOperation.FreqErrorEstimator _freqErrorEstimatorMop;

        private IRelativeAmplitudeParameter _extGainPreamp;
        private IRelativeAmplitudeParameter _extGainMS;
        private IRelativeAmplitudeParameter _extGainBTS;
        private IEnumParameter _extGainValueSelection;

        /// <summary>
        /// Result parameters filled from the MAC arrays in GetMeasResults and emptied in
        /// ResetResultBuffer; read/fetch indexes 2 to 4 return them.
        /// </summary>
        private NativeSingleListParameter _resTimeArray;
        private NativeSingleListParameter _resPhaseArray;
        private NativeSingleListParameter _resAmplitudeArray;

        private INumericParameter<double> _initPhase;
        private IAmplitudeParameter _initAmplitude;
        #endregion


        // Class of member functions(public/internal)
        #region 
        public void ConstructRelationWithMac(string appName)
        {
            // The name hostName holds the physics request factories service; only its HostName is
            // used, when creating both IQ engines.
            var hostName = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            var macFactory = MacMetaFactory.Create();
            // Has to come first: the setup assistant and amplitude-correction setup below read
            // _macMeas and its AmpcorHandler.
            CreateMacMeas(appName, macFactory);

            // The assistant collects operations here and is run at the end of every
            // SetupMacParameters call.
            _setupAssistant = new SetupAssistant(this, _macMeas);
            AmplitudeCorrectionUtilities.InitSetupAssistant(_setupAssistant, _macMeas.AmpcorHandler, MeasConfig);
            AmplitudeCorrectionUtilities.SetApplyCorrectionState(_macMeas.AmpcorHandler, MeasConfig);
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                // Added only when RF input power ranging is available, matching the condition
                // under which OnSetup calls AutoPowerRanging.
                _setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }

            // Created by type name and cast; a null result disables all auto-range operations
            // through the else branch.
            _commonIqAcq = (BriroDor.MAC.IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", hostName.HostName);
            if (_commonIqAcq != null)
            {
                _commonIqAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
                if (IoUtils.AutoFeGainAvailable())
                {
                    // FE gain and power-ranging operations are created only when the instrument
                    // reports support, and OnSetup repeats the same availability checks before
                    // using them.
                    _autoFeGainMop = new MeasurementOperation.AutoFeGain(_commonIqAcq, DataDictionary);
                    _isAutoRangingEnabled = true;
                }
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    _autoPowerRangingMop = new BriroDor.Measurements.MeasurementOperation.AutoPowerRanging(_commonIqAcq, DataDictionary);
                    _isAutoRangingEnabled = true;
                }
                {
                    // Created whenever the IQ engine exists, independent of the availability
                    // checks above, because AutoAtten may use it whenever FE gain mode is OFF.
                    _autoAtten = new BriroDor.Measurements.MeasurementOperation.AutoAttenuator(_commonIqAcq, DataDictionary);
                    _isAutoRangingEnabled = true;
                }
            }
            else
            {
                // With no IQ engine every auto-range flag path stays off, so AutoAttenRequired and
                // AutoPowerRangingRequired receive false.
                _isAutoRangingEnabled = false;
            }

            // Same factory call as above, giving an independent engine; failure here only disables
            // frequency-error estimation.
            _commonEstFreqErrAcq = (BriroDor.MAC.IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", hostName.HostName);
            if (_commonEstFreqErrAcq != null)
            {
                _commonEstFreqErrAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
                _freqErrorEstimatorMop = new MeasurementOperation.FreqErrorEstimator(_commonEstFreqErrAcq, DataDictionary);
                _isFreqErrorEstimationEnabled = true;
            }
            else
            {
                _isFreqErrorEstimationEnabled = false;
            }
        }
        #endregion


        // Class of virtual functions
        public MeasMode MeasurementMode { get { return _measMode; } }

        #region Functions - Protected

        /// <summary>
        /// Order matters: data objects must exist before GetDataReferences looks them up by name,
        /// and InitializeDR uses the cached references such as _centerFreq and _infoBw.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            ViewAdapter.InitializeDisplayTitle("Phase and Amplitude vs Time", MeasurementViewAdapter.DisplayTitleScpi.Mode);

            using (var factoryManager = new StateFactoryManager(DataDictionary, ScpiExtender))
            {
                CreateDataObjects(factoryManager);
            }
            GetDataReferences();
            ResetDefaultValues();

            InitializeDR();
            InitializeEvents();
            InitMeasReadFetch();
        }

        /// <summary>
        /// Subscribing and enabling here, and the reverse in ReleaseResources, limits MAC
        /// completion callbacks to the time resources are held.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
            _macMeas.Completed += OnMacCompleted;
            _macMeas.Enabled = true;
            _triggerParamEvents.PrepareResources();
        }

        public override void ReleaseResources()
        {
            base.ReleaseResources();
            _macMeas.Enabled = false;
            _macMeas.Completed -= OnMacCompleted;
        }

        /// <summary>
        /// Acquisition is delegated entirely to the MAC object configured in OnSetup.
        /// </summary>
        protected override void OnAcquisition()
        {
            _macMeas.Execute();
        }

        /// <summary>
        /// Result parameters and status bits are updated under DisplaySyncRoot so they change
        /// together.
        /// </summary>
        protected override void OnProcessResults()
        {
            lock (DisplaySyncRoot)
            {
                // Returning here also skips clearing _dirtyMarker below, so an aborted run leaves
                // it set.
                if (_isAborted)
                {
                    return;
                }
                GetMeasResults();
                _statusBitsManager.SetStatusBitsWithCustomMessage(_macMeas.StatusBits);
            }
            _dirtyMarker.Value = false;   // souce param changed event can look at this to determine if "new parameter(s)" should be set in the dependency classs.
        }

        /// <summary>
        /// The flag is set before aborting the MAC so a result pass that runs during the abort
        /// already sees it.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            _isAborted = true;
            _macMeas.Abort();
        }

        /// <summary>
        /// Clears the abort flag and empties the result arrays first, so a run that fails before
        /// results are copied leaves empty arrays rather than stale ones.
        /// </summary>
        protected override void OnSetup()
        {
            _isAborted = false;
            ResetResultBuffer();
			// FE gain mode chooses the ranging path: OFF runs auto attenuation, MANUAL runs
			// nothing, and any other value (auto) runs RF power ranging if available, else auto FE
			// gain.
			if ((ManualAutoOff)_feGainMode.Value == ManualAutoOff.OFF)
			{
				AutoAtten();
			}
            else if ((ManualAutoOff)_feGainMode.Value != ManualAutoOff.MANUAL)
            {
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    AutoPowerRanging();
                }
                else if (IoUtils.AutoFeGainAvailable())
                {
                    AutoFeGain();
                    // Only this branch copies FE gain and its mode into the MAC; the other paths
                    // leave the MAC's FE gain as it was.
                    _macMeas.FeGain = _feGain.Value;
                    _macMeas.FeGainMode = (ManualAutoOff)_feGainMode.Value;
                }
            }

            // SyncRoot keeps other users of this lock out while the MAC fields are being written.
            lock (SyncRoot)
            {
                SetupMacParameters();
            }

            // MAC setup runs after all parameters, including the setup assistant's operations,
            // have been applied.
            _macMeas.Setup();
        }

        /// <summary>
        /// Derived measurements can extend this list; the two dependent parameter names are passed
        /// to the frequency factory for center frequency and information bandwidth.
        /// </summary>
        protected virtual void CreateDataObjects(StateFactoryManager factoryManager)
        {
            factoryManager.Add(new DiagAcqParamFactory(DataDictionary, ScpiName));
            _diagDataAcqEventHandlers = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);
            var dependentParams = new System.Collections.Hashtable();
            dependentParams.Add("Center Frequency UI", true);
            dependentParams.Add("InfoBandwidth", true);
            factoryManager.Add(new FrequencyStateFactory(DataDictionary, ScpiName, ParentApplication, dependentParams, false, true));
            factoryManager.Add(new AttenParamFactory(DataDictionary));
            factoryManager.Add(new FeGainStateFactory(DataDictionary));
            CreateTriggerParams(factoryManager);
			// Uses the platform database fetched in the constructor, which is why that fetch
			// precedes Initialize.
			factoryManager.Add(new MeasLocalStateFactory(_platformDatabase));
			factoryManager.Add(new MicrowavePathStateFactory(DataDictionary));
			factoryManager.Add(new MeasSetupStateFactory(DataDictionary));
            factoryManager.Add(new ResultsStateFactory(DataDictionary, ScpiName));

        }

        /// <summary>
        /// Empty hook called once from Initialize after data references are cached.
        /// </summary>
        protected virtual void ResetDefaultValues()
        {

        }

        /// <summary>
        /// Each MAC array is wrapped in a new list value and assigned, replacing the previous
        /// results rather than editing them.
        /// </summary>
        protected virtual void GetMeasResults()
        {
            _resAmplitudeArray.Value = new NativeSingleListValue(_macMeas.AmplitudeArray);
            _resPhaseArray.Value = new NativeSingleListValue(_macMeas.PhaseArray);
            _resTimeArray.Value = new NativeSingleListValue(_macMeas.TimeArray);
            _initPhase.Value = _macMeas.InitPhase;
            _initAmplitude.Value = _macMeas.InitAmplitude;
        }

        /// <summary>
        /// Zero-length arrays mark "no results yet" for the read/fetch callbacks at indexes 2 to 4.
        /// </summary>
        protected virtual void ResetResultBuffer()
        {
            _resTimeArray.Value = new NativeSingleListValue(new float[0]);
            _resPhaseArray.Value = new NativeSingleListValue(new float[0]);
            _resAmplitudeArray.Value = new NativeSingleListValue(new float[0]);
        }

        protected virtual void SetupMacParameters()
        {
            // set parameters for main parameters
            _macMeas.StepCount = _measPoints.Value;
            // Virtual so derived measurements can supply a different offset; the base returns the
            // user frequency error.
            _macMeas.FreqOffset = GetFrequencyError();
            _macMeas.DataSourceLocation = _diagDataAcqEventHandlers.PhysicsSourceLocation;
            _macMeas.DataSourceLocationType = _diagDataAcqEventHandlers.PhysicsSourceLocationType;
            _macMeas.DataSourceSimulationType = _diagDataAcqEventHandlers.SimulationType;

            // set data outputs and result formats
            InputOutputUtility.SetOutputValues(_dataDictionary, _macMeas);

            // parmeters for Atten and Preamp
            if (_internalPreampOnOff.Value)
            {
                // Preamp on with band B0below3G selects the lower option, any other band selects
                // the upper option, and preamp off leaves the mode at AUTO.
                _macMeas.PreAmpMode =
                _internalPreampBand.Value.Equals(PreampBand.B0below3G) ? PhysicsEnums.PreAmpMode.PA_LOWER_OPTION : PhysicsEnums.PreAmpMode.PA_UPPER_OPTION;
            }
            else
            {
                _macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.AUTO;
            }

            _macMeas.ElecAttenuation = _electricalAtten.Value;
            _macMeas.ElecAttBypass = _elecAttBypass.Value;
            _macMeas.MechAttenuation = _mechanicalAtten.Value;

            // paramter for Center frequency in freq post selector
            AssignOperationUtility.SetupCenterFrequency(_macMeas, DataDictionary["Center Frequency"] as IFrequencyParameter);

            // parmeters for bandwidth settings
            _macMeas.IFType = global::Agilent.Physics.IFTypes.IF_AUTO;
            // The IF type is forced to automatic, then the automation type is taken from the IF
            // path helper.
            _macMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(DataDictionary, false);
            _macMeas.IFBW = _infoBw.Value;
            // Filter shape is fixed here, independent of any parameter.
            _macMeas.FilterShape = PhysicsEnums.RBWType.GAUSS_3_4MHZ;

            // parameters for acquisitionTime
            _macMeas.AcquisitionPoints = 0;
            // Virtual so a derived measurement can change the acquisition time; the base uses the
            // measurement time parameter.
            _macMeas.AcquisitionTime = GetAcquisitionTime();

            // parameters for IFPathState
            _macMeas.ArbitrarySampleRate = IFPathStateHelpers.IsArbitrarySampleRateAvailable;

			// parameters for MicrowaveMeasurementPath
			_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
			// Microwave path switches come from the data dictionary on every setup, and the
			// preselector offset is always zero.
			_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);
			_macMeas.MechanicalAttenuationBypass = MicrowavePathStateUtility.SetupMechAttenBypass(DataDictionary);
			_macMeas.PreSelectorOffset = 0.0;

            // parameter for result format
            _macMeas.DataFormat = global::Agilent.SAPhysics.SweptBuckets.DataFormat.FourBytes;

            // parameter for external gain
            var lomap = _platformDatabase["LOMapping"] as ILoMapping;
            // Checked only in debug builds; the value is not used further in this method.
            AssertUtil.DebugAssert("LO Map", lomap != null);

            // External gain is sent as negative attenuation: 10 dB of external gain becomes an
            // ExternalAtten of -10.
            _macMeas.ExternalAtten =  -InputOutputUtility.GetExtGainValue(_dataDictionary, false);

			// parameters for triggers
			TriggerUtils.SetMacParameters(_macMeas, DataDictionary, _peakPowerHolder.Value);

            // Runs the collected operations after the MAC fields above are assigned and before
            // IFGain is written.
            _setupAssistant.Run();

            // IF gain is a two-state value here: on gives 10.0, off gives 0.0.
            _macMeas.IFGain = _ifGain.Value ? 10.0 : 0.0;
        }

        /// <summary>
        /// Overridable so derived measurements can change trigger support; the event helper built
        /// here is prepared again in PrepareResources.
        /// </summary>
        protected virtual void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            factoryManager.Add(new TriggerParamFactory(DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ));
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }

        /// <summary>
        /// Registers six read/fetch results served by UpdateMeasReadFetchData.
        /// </summary>
        protected virtual void InitMeasReadFetch()
        {
            _measReadFetch = new MeasReadFetch(this.ScpiName, 6, true, UpdateMeasReadFetchData);
        }

        /// <summary>
        /// Base value is the center frequency parameter; used by the auto-range operations and the
        /// frequency-error estimator.
        /// </summary>
        protected virtual double GetCenterFrequency()
        {
            return _centerFreq.Value;
        }

        protected virtual double GetAcquisitionTime()
        {
            return _measTime.Value;
        }

        /// <summary>
        /// Overridable source of the frequency offset sent to the MAC in SetupMacParameters.
        /// </summary>
        protected virtual double GetFrequencyError()
        {
            return _freqError.Value;
        }

        /// <summary>
        /// Lets a derived measurement edit the instigator names before the abort-and-restart
        /// dependency info is built from them in InitializeDR.
        /// </summary>
        protected virtual void AdjustDependencyInfosForDerivedMeas(System.Collections.Generic.List<string> instigators)
        {
        }

        /// <summary>
        /// Only called when FE gain mode is OFF; AutoAttenRequired decides from the atten flags,
        /// preamp state and whether auto ranging is enabled.
        /// </summary>
        private void AutoAtten()
        {
            var doAutoAttenation = AttenParamFactory.AutoAttenRequired(_platformDatabase, _elecAttenAvailable.Value, _enableElectricalAtten.Value, _enforceAutoAtten.Value, (PreAdjustAttenMethod)_preAdjustAtten.Value, _internalPreampOnOff.Value, _isAutoRangingEnabled);
            if (doAutoAttenation)
            {
                var combType = AttenParamFactory.GetAttenCombinationType(_elecAttenAvailable.Value, _enableElectricalAtten.Value, _enforceAutoAtten.Value, (PreAdjustAttenMethod)_preAdjustAtten.Value);
                // The enforce flag is cleared only after DoAutoAttenation, which still reads it
                // when deciding whether to store the computed attenuations.
                DoAutoAttenation(combType);
                _enforceAutoAtten.Value = false;
                // Stores the peak power measured by the attenuator for the trigger setup in
                // SetupMacParameters.
                _peakPowerHolder.Value = _attenAndMaxPower.PeakPower;
            }
        }

        /// <summary>
        /// Inputs are copied under DataObject.SyncRoot, the operation runs outside the lock, and
        /// results are written back under the lock again.
        /// </summary>
        private void DoAutoAttenation(MeasurementOperation.AttenCombinationType attCombType)
        {
            var infoBandWidth = DataDictionary.SafeGet<IFrequencyParameter>("InfoBandwidth");
            lock (DataObject.SyncRoot)
            {
                // Both the IF and information bandwidth take the same InfoBandwidth value, and the
                // mechanical attenuation starts from the current setting.
                _autoAtten.CentFreq               = GetCenterFrequency();
                _autoAtten.IfBw                   = infoBandWidth.Value;
                _autoAtten.MAttenInitValue        = _mechanicalAtten.Value;
                _autoAtten.IfGainHigh             = _ifGain.Value;
                _autoAtten.InfoBw                 = infoBandWidth.Value;
                _autoAtten.PeakToMeanRatio        = _peakToMeanRatio.Value;
                _autoAtten.AmplitudeAdjustment    = InputOutputUtility.GetExtGainValue(_dataDictionary, false);
                _autoAtten.AcqDataType            = BriroDor.Measurements.MeasurementOperation.AcquisitionDataType.IQPairs;
                _autoAtten.PowerSearchMode        = MeasurementOperation.PowerSearchModeType.modePEAK;
                _autoAtten.IqAcqTime              = 5e-3;       // no need to get anything as we're just trying to get the peak power, so do a standard size data acq.
                _autoAtten.AttenCombination       = attCombType;
                _autoAtten.IsDitherOn             = false;      // for normal, have this off, this is the normal measurement
                _autoAtten.ExtAttenValue          = 0;
                _autoAtten.IsPartialCalc          = false;
                _autoAtten.PeakToMeanMode         = MeasurementOperation.PeakToMeanType.Measured;
                _autoAtten.RangeType              = MeasurementOperation.AttenRangeType.TOI;
                _autoAtten.MixerInputLevel        = -10;        //dBm, this is a parameter for internal processing
            }

            // Runs without holding DataObject.SyncRoot, so parameter changes are not blocked
            // during the acquisition.
            _attenAndMaxPower = _autoAtten.Operate();

            lock (DataObject.SyncRoot)
            {
                // Computed attenuations are stored only when pre-adjust is not None or auto atten
                // is enforced; GetDataReferences sets pre-adjust to None, so by default this
                // depends on the enforce flag.
                if (!((PreAdjustAttenMethod)_preAdjustAtten.Value).Equals(PreAdjustAttenMethod.None) || _enforceAutoAtten.Value)
                {
                    _autoCalcElecAtten.Value = _attenAndMaxPower.EAttenValue;
                    _autoCalcMechAtten.Value = _attenAndMaxPower.MAttenValue;
                }
            }
        }

        /// <summary>
        /// Looks its parameters up by name on every call instead of using the cached fields.
        /// </summary>
        private void AutoPowerRanging()
        {
            var platformDatabase = DataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

            var adjustAttenMethod = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            var enforceAttenAuto = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            var doAutoRanging = AttenParamFactory.AutoPowerRangingRequired(platformDatabase, enforceAttenAuto.Value, (PreAdjustAttenMethod)adjustAttenMethod.Value, _isAutoRangingEnabled);
            if (doAutoRanging)
            {
                // The ranged peak power feeds trigger setup, and clearing the enforce flag
                // afterwards stops a forced re-range on the next setup.
                _peakPowerHolder.Value = DoPowerRanging();
                enforceAttenAuto.Value = false;
            }
        }

        /// <summary>
        /// Sets up a 1 ms acquisition seeded with the current RangeInDbm as peak power, then stores
        /// the measured peak power in AutoCalcRFInputPowerRange and returns it.
        /// </summary>
        private double DoPowerRanging()
        {
            lock (DataObject.SyncRoot)
            {
                _autoPowerRangingMop.GeneralSetup(_measMode, GetCenterFrequency(), _ifGain.Value, _infoBw.Value);
                _autoPowerRangingMop.AcquisitionTime = 0.001;
                _autoPowerRangingMop.PeakPower = DataDictionary.SafeGetValue<double>("RangeInDbm");
            }
           
            var result = _autoPowerRangingMop.Operate();
            var autoRangingParam = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            autoRangingParam.Value = result.PeakPower;
            return result.PeakPower;
        }

        /// <summary>
        /// Estimates the peak power at the input from the RF range and external gain, then asks the
        /// FE gain operation for gain, multiport preamp state and peak power.
        /// </summary>
        private void AutoFeGain()
        {
            _rfPowerRange = DataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm").Value;
            var extGain = GetExtGainValue();
            _estiPeakPower = _rfPowerRange - extGain;
            // Without the operation it returns before changing anything, and OnSetup still copies
            // the unchanged _feGain to the MAC.
            if (_autoFeGainMop == null)
            {
                AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop in the Digital Demod Meas.", _autoFeGainMop != null);
                return;
            }

            lock (DataObject.SyncRoot)
            {
                _autoFeGainMop.CentFreq = GetCenterFrequency();
                // Center frequency and calculation share one lock so the frequency cannot change
                // between them.
                _autoRangeResults = _autoFeGainMop.CalcFeGain(_estiPeakPower);
            }

            _feGain.Value = _autoRangeResults.FeGain;
            _mpaPreamp.Value = _autoRangeResults.MpaPreAmpState;
            _peakPowerHolder.Value = _autoRangeResults.PeakPower;
        }

		/// <summary>
		/// Get current external gain setting
		/// </summary>
		private double GetExtGainValue()
		{
			// No selection parameter gives 0.0; GainPreamp and GainBTS read their own values, and
			// any other selection falls back to the MS value, each giving 0.0 when its parameter
			// is missing.
			if (_extGainValueSelection != null)
			{
				if ((BriroDor.Types.ExtGain)_extGainValueSelection.Value == BriroDor.Types.ExtGain.GainPreamp)
				{
					return (_extGainPreamp == null) ? 0.0 : Convert.ToDouble(_extGainPreamp.Value);
				}
				if ((BriroDor.Types.ExtGain)_extGainValueSelection.Value == BriroDor.Types.ExtGain.GainBTS)
				{
					return (_extGainBTS == null) ? 0.0 : Convert.ToDouble(_extGainBTS.Value);
				}
				return (_extGainMS == null) ? 0.0 : Convert.ToDouble(_extGainMS.Value);
			}
			return 0.0;
		}



		/// <summary>
		/// Pauses and restarts the measurement around a one-off estimation on the separate IQ
		/// engine, then resumes; nothing happens when that engine was not created.
		/// </summary>
		protected virtual void DoMeasFreqError()
        {
            if (_isFreqErrorEstimationEnabled)
            {
                Pause();
                AbortAndRestart();
                lock (DataObject.SyncRoot)
                {
                    // Uses the same center frequency, information bandwidth and acquisition time
                    // as the main measurement, seeded with RangeInDbm as peak power.
                    _freqErrorEstimatorMop.GeneralSetup(_measMode, GetCenterFrequency(), _infoBw.Value, GetAcquisitionTime());
                    _freqErrorEstimatorMop.PeakPower = DataDictionary.SafeGetValue<double>("RangeInDbm");
                }
                var freqOffsetResults = _freqErrorEstimatorMop.Operate();
                // A failed estimate leaves the previous auto-calculated frequency error in place.
                if (freqOffsetResults.Success)
                {
                    _autoCalcFreqError.Value = freqOffsetResults.EstFreqOffset;
                }
                Resume();
            }
        }

        /// <summary>
        /// Index 1 is the results list, 2 to 4 are time, phase and amplitude arrays, 6 is initial
        /// phase and amplitude, and 5 or any other index gives a single NaN.
        /// </summary>
        protected virtual ListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                case 1:
                    return PAvTResultUtils.GetPAvTResultsList(DataDictionary);
                case 2:
                    return _resTimeArray.Value; // NativeSingleListValue
                case 3:
                    return _resPhaseArray.Value; // NativeSingleListValue
                case 4:
                    return _resAmplitudeArray.Value; // NativeSingleListValue
                case 6:
                    return PAvTResultUtils.GetInitialPhaseAndAmplitude(DataDictionary);
                default:
                case 5:
                    return new SAListValue<float>(new float[] { float.NaN });
            }
        }

        #endregion

        #region Functions - Private
        /// <summary>
        /// Runs during Initialize after the data objects exist; every later method depends on the
        /// references cached here.
        /// </summary>
        private void GetDataReferences()
        {
#region Get external amplifier value settings          
            _extGainValueSelection = DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection");
            _extGainPreamp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            _extGainMS = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainMsDb");
            _extGainBTS = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainBtsDb");
            #endregion

#region Set Electrical/Mechanical Attenuators
            // Mechanical Attenuator  
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            // Mechanical auto attenuation is turned off in both default and current value for this
            // measurement.
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;

            // Electrical Attenuator
            _electricalAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            _autoCalcElecAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            _enableElectricalAtten = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            _elecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
            _mechanicalAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            _autoCalcMechAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
            _enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            _elecAttenAvailable = DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            // If the dictionary has no pre-adjust parameter a standalone one is used, so later
            // code can read it without null checks; either way it is forced to None.
            _preAdjustAtten = DataDictionary["Pre-Adjust Atten"] as IEnumParameter;
            if (_preAdjustAtten == null)
            {
                _preAdjustAtten = new EnumParameter<PreAdjustAttenMethod>();
            }
            _preAdjustAtten.DefaultValue = PreAdjustAttenMethod.None;
            _preAdjustAtten.Value = PreAdjustAttenMethod.None;

            // Auto Atten Control
            _peakToMeanRatio = DataDictionary["Peak To Mean Ratio For Standard"] as IRelativeAmplitudeParameter;
            _optAttenMinClip = DataDictionary["Optimize Mechanical Atten Range"] as IEnumParameter;
            // Either parameter missing turns auto ranging off at this point in construction.
            if (_peakToMeanRatio == null || _optAttenMinClip == null)
            {
                _isAutoRangingEnabled = false;
            }
            #endregion

            #region Preamp Data Objects
            _internalPreampOnOff = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            _internalPreampBand = DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
            #endregion

            #region Frequency GUI 
            _centerFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            _centerFreqStep = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
            _centerFreqStepAuto = DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
            _infoBw = DataDictionary.SafeGet<IFrequencyParameter>("InfoBandwidth");
			// End region
			#endregion

			#region GUI "FE Gain"
			_feGain = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            _feGainMode = DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");

            _mpaPreamp = DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");

            _peakPowerHolder = DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");

            _ifGain = DataDictionary.SafeGet<IBooleanParameter>("IFGain");
            _ifGainAuto = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");

            // FreqError
            _freqError = DataDictionary.SafeGet<IFrequencyParameter>("PAvTFrequencyError");
            _autoCalcFreqError = DataDictionary.SafeGet<IFrequencyParameter>("PAvTAutoCalcFrequencyError");


			// End region
			#endregion

			// Part of SetupBox and TriggerBox
			_measPoints = DataDictionary.SafeGet<IIntParameter>("PAvTPoints");
			_measTime = DataDictionary.SafeGet<ITimeParameter>(BriroDor.Names.MeasTime);
			_measType = DataDictionary.SafeGet<IEnumParameter<PAvTMeasType>>("PAvTMeasType");
			
            _doMeasFreqErrorAction = DataDictionary.SafeGet<ImmediateAction>("DoMeasFreqErrorAction");
            // Binds the immediate action to DoMeasFreqError, the same path MeasureFrequencyError
            // uses.
            _doMeasFreqErrorAction.CallbackDelegate = new HppCclUtil.Delegate(DoMeasFreqError);

            _resTimeArray = DataDictionary.SafeGet<NativeSingleListParameter>("TimeResults");
            _resPhaseArray = DataDictionary.SafeGet<NativeSingleListParameter>("PhaseResults");
            _resAmplitudeArray = DataDictionary.SafeGet<NativeSingleListParameter>("AmplitudeResults");
            _initPhase = DataDictionary.SafeGet<IDoubleParameter>("InitPhase");
            _initAmplitude = DataDictionary.SafeGet<IAmplitudeParameter>("InitAmplitude");
        }

        // Dependent resolver
        private void InitializeDR()
        {
            // Dependency resolution shares DataObject.SyncRoot with the auto-range and estimator
            // code that reads parameters under that lock.
            _dependencyResolver.StateLock = DataObject.SyncRoot;
            _dependencyResolver.TracingOff();

            // Extra center-frequency restrictions are registered only when IF input is used as RF
            // input.
            if (IoUtils.IsIfioAsRfio)
            {
                CenterFrequencyRestrictDepFactory.AddCfRelatedDependInfo(_dependencyResolver, DataDictionary);
            }

            // A local zero-valued frequency is shared by the center frequency and step dependency
            // infos as their superior center frequency.
            var superiorCenterFrequency = new FrequencyParameter {Value = 0.0};
            _dependencyResolver.Add(new CenterFreqIqMeasDepInfo(_centerFreq, _centerFreqStep, superiorCenterFrequency));
            _dependencyResolver.Add(new CFStepDepInfo(DataDictionary, superiorCenterFrequency, _infoBw));
            _dependencyResolver.Add(new CFStepAutoDepInfo(DataDictionary));

            // internal preamplifier on/off -  
            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));

            // internal preamplifier band
            _dependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));

            // These type arrays name the dependency infos that trigger the attenuation-related
            // dependency infos added next.
            var instigators01 = new System.Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(InternalPreampOnOffDepInfo) };
            var instigators02 = new System.Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(ElecAttenOnDepInfo) };
            AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver, DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"), DataDictionary.SafeGet<IFrequencyParameter>("InfoBandwidth"), DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"), instigators01, instigators02, null);

            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, DataDictionary.SafeGet<IFrequencyParameter>("InfoBandwidth"));

			AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

			System.Type[] lbInstigators = new System.Type[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFreqIqMeasDepInfo) };
			MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true,
				new LowBandSwitchBypassDepInfo(DataDictionary, lbInstigators));
			AmplitudeCorrectionUtilities.AddDepInfos(MeasConfig, this, _dependencyResolver);

            // Each named parameter becomes a pure superior so its changes can instigate the
            // abort-and-restart info below.
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "Center Frequency", false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "InfoBandwidth", false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, BriroDor.Names.MeasTime, false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "PAvTMeasType", false));
            _dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "PAvTPoints", false));

            _dependencyResolver.Add(new FrequencyErrorDepInfo(_dataDictionary));
            _dependencyResolver.Add(new FrequencyErrorSubstitudeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RefOscDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ExtFreqRefDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SignalInputDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ExtGainPreampDepInfo(_dataDictionary));
            _dependencyResolver.Add(new InputCouplingDepInfo(_dataDictionary));

            // Changes to any of these parameters or dependency infos restart the measurement
            // through PAvTAbortAndRestartDepInfo.
            var instigators = new System.Collections.Generic.List<string> {"Center Frequency", "InfoBandwidth", BriroDor.Names.MeasTime, "PAvTMeasType", "PAvTPoints",
                                                        typeof(FrequencyErrorDepInfo).Name, typeof(FrequencyErrorSubstitudeDepInfo).Name, typeof(InternalPreampOnOffDepInfo).Name, 
                                                        typeof(InternalPreampBandDepInfo).Name, typeof(RefOscDepInfo).Name, typeof(ExtFreqRefDepInfo).Name, 
                                                        typeof(SignalInputDepInfo).Name, typeof(ExtGainPreampDepInfo).Name, typeof(InputCouplingDepInfo).Name, typeof(MicrowavePathControlDepInfo).Name};

            AdjustDependencyInfosForDerivedMeas(instigators);
            _dependencyResolver.Add(new PAvTAbortAndRestartDepInfo(this, DataDictionary, instigators.ToArray()));

            // Init is called after every Add, including anything a derived measurement added in
            // AdjustDependencyInfosForDerivedMeas.
            _dependencyResolver.Init();

        }

        private void InitializeEvents()
        {
        }

        /// <summary>
        /// Each MAC completion immediately asks the state machine to initiate again, but only while
        /// PrepareResources has this handler attached.
        /// </summary>
        private void OnMacCompleted(object sender, EventArgs e)
        {
            SignalMeasControlEv(MeasControlEv.InitiateImmediate);
        }
        #endregion

        /// <summary>
        /// Resolution is deferred while both auto flags change, so dependencies resolve once with
        /// the final values.
        /// </summary>
        public override void DoAutoCouple(CoupleType option)
        {
            bool autoCoupleOn = (option == CoupleType.AutoCoupleAll);
            DependencyResolver.DeferResolve();
            var centerFreqStepAuto = DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
            // Each parameter is optional; a missing one is skipped without error.
            if (centerFreqStepAuto != null)
            {
                centerFreqStepAuto.Value = autoCoupleOn;
            }

            var ifGainAuto = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            if (ifGainAuto != null)
            {
                ifGainAuto.Value = autoCoupleOn;
            }

            DependencyResolver.Resolve();
            // Turning auto couple on posts an advisory message; turning it off clears the message
            // line.
            if (_messageService != null)
            {
                if (autoCoupleOn)
                {
                    _messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources._9));
                }
                else
                {
                    _messageService.ClearMsgLine();
                }
            }
        }

        #region IPAvtSetupActions

        /// <summary>
        /// Interface entry point that runs the same estimation as the frequency-error immediate
        /// action.
        /// </summary>
        public void MeasureFrequencyError()
        {
            //From PAvTMeasurement.IPAvtSetupActions
            DoMeasFreqError();
        }

        #endregion


    }
}
