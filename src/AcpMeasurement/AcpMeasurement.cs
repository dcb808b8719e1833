/*
 * Runs an adjacent channel power measurement through two acquisition engines, swept and FFT,
 * chosen per run by the MeasMethod parameter. The constructor builds parameters via state
 * factories, caches references, registers dependency rules and events and sets averaging defaults.
 * ConstructRelationWithMac must then create the engines, results managers and auto-ranging helpers
 * before PrepareResources or setup, which use them without null checks. OnSetup copies dictionary
 * values onto the selected engine after optional auto attenuation, power ranging or front-end
 * gain, and OnAcquisition runs it. Its Completed event leads to OnProcessResults, which pulls
 * results and applies the band limit test under DataObject.SyncRoot.
 */
using Agilent.Physics;
using BTAcpEnums = BriroDor.MAC.BTAcpEnums;
namespace BriroDor.Measurements.AcpMeasurement
{
    #region Usings

    using System;
    using System.Diagnostics;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using BriroDor.Instrument;
    using BriroDor.Instrument.Shared;
    using BriroDor.InternalSource;
    using BriroDor.Licensing;
    using BriroDor.Serialize;
    using BriroDor.MAC;
    using Agilent.SAPhysics;
    using BriroDor.PlatformDatabase;
    using BriroDor.StateMachine;
    using BriroDor.Types;
    using BriroDor.SystemInternal;
    using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.SA.Data;
    using BriroDor.Utils;
    using FactoryObserver = BriroDor.MAC.IArrayManagerObserver;
    using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
    using MiscEnums = BriroDor.MAC.MiscEnums;
    using BriroDor.Vsa.LTE.UI.ObjectModel;
    using BriroDor.Measurements;
    using TraceType = BriroDor.Types.TraceType;
    using BriroDor.Measurements.MeasurementOperation;
    using BriroDor.Measurements.Misc;
    using BriroDor.Measurements.BluetoothEnums;

    using global::Common.DR;

    using DataAccessor = System.Collections.Hashtable;
    using Agilent.Common.MemoryManager;
    using Keysight.SA.Hooks;


    #endregion // Usings

    /// <summary>
    /// The AcpMeasurement class does the Adjacent Channel Leak Ratio (ACPR) measurement
    /// for the Bluetooth EDR measurement mode.
    /// </summary>
    public class AcpMeasurement : MeasurementBase
    {
        #region Attributes

        /// <summary>
        /// Platform database table, read once in the constructor. DoPowerRanging unboxes its
        /// "MaxIFBW" entry as a double, so that entry must be present and hold a double.
        /// </summary>
        private DataAccessor m_platformDB;
        #region measObjects
        /// <summary>
        /// Boxed flag meaning a fresh engine result is waiting. OnMacCompleted sets it and
        /// OnProcessResults consumes and clears it under the data lock. Results are therefore
        /// pulled once per completion. A reprocess request, such as a limit change, finds it false
        /// and only reruns LimitTest on the existing band powers.
        /// </summary>
        private object m_JustDidAcq = (object)false;
        /// <summary>
        /// AcpSweepResultsManager which will manage acp:sweep result when measurement mode is Sweep
        /// </summary>
        private  AcpSweepResultsManager m_acpSweepResultsManager;
        /// <summary>
        /// AcpFftResultsManager which will manage acp result when measurement mode is FFT
        /// </summary>
        private AcpFftResultsManager m_acpFftResultsManager;
        /// <summary>
        /// Holds the zero-span gate view trace. GateViewCompleted fills it after a sweep-mode run
        /// with gate view on. Initialize publishes it as IZeroSpanTraceHolder so other components
        /// can read it.
        /// </summary>
        private ZeroSpanTraceHolder m_gateViewTraceHolder = new ZeroSpanTraceHolder();
        /// <summary>
        /// Macw Engine for Sweep Mode
        /// </summary>
        private BTAcpSweep m_sweepMacMeas;
        /// <summary>
        ///  Macw Engine for Fft Mode
        /// </summary>
        private BTAcpFFT m_fftMacMeas;
        /// <summary>
        /// Selects the engine in every path: OnSetup, OnAcquisition, OnProcessResults, DoAverage
        /// and LimitTest compare its value with BluetoothEnums.MeasureMethod.Sweep and treat
        /// anything else as FFT.
        /// </summary>
        private IEnumParameter m_measMethod;
        /// <summary>
        /// Setup assistants are built in ConstructRelationWithMac, one per engine. Each is given
        /// optional amplitude correction and input power range operations. OnSetup runs the
        /// matching one just before that engine's Setup call.
        /// </summary>
        private SetupAssistant m_setupAssistantSweepMac;
        private SetupAssistant m_setupAssistantFftMac;
        /// <summary>
        /// Created in Initialize for 12 markers, the same count used by the marker factory and the
        /// provider loop in CreateDataObjects.
        /// </summary>
        private AcpMarkerDataHandler m_markerDataHandler;
        private IMessageService m_messageService;

        /// <summary>
        /// Written in the FFT branch of OnSetup from the engine's sample interval. MemoryLimitCheck
        /// reads it, so the write must come first.
        /// </summary>
        private IDoubleParameter m_SampleRate;

        /// <summary>
        /// This class only ever sets the flag to true, at the end of OnProcessResults; the public
        /// setter is the only other writer.
        /// </summary>
        private bool m_resultsUpdated = false;
        
        /// <summary>
        /// Its UpdateDiagAcqData event is wired in InitializeEvents to mark markers dirty and then
        /// abort and restart the measurement.
        /// </summary>
        private DiagAcqParamEventHandlers m_diagDataAcqEventHandlers;


        // Zero Span Gate View
        private double[] m_gateViewXPos;
        /// <summary>
        /// Reusable buffers for the gate view X positions and trace values. GateViewCompleted
        /// reallocates them only when the point count changes. PrepareResources and
        /// ReleaseResources drop them so a new run starts with fresh arrays.
        /// </summary>
        private double[] m_ZeroSpanTrace;

        // Trigger Events
        private PreselectorParamEvents _preselectorEvents;
        /// <summary>
        /// Created in CreateDataObjects. PrepareResources calls its PrepareResources on every run.
        /// </summary>
        private TriggerParamEvents _triggerParamEvents;

        /// <summary>
        /// The Max values are filled by DoAverage from the current reference and plus/minus 1 MHz
        /// powers. They feed query index 2 of UpdateMeasReadFetchData, where values not above -998
        /// are reported as NaN.
        /// </summary>
        private IAmplitudeParameter m_MaxTxRefPower;
        private IAmplitudeParameter m_MaxPos1MHzTxPower;
        private IAmplitudeParameter m_MaxNeg1MHzTxPower;
        /// <summary>
        /// Count of bands that failed the limit comparison in the last LimitTest pass. LimitTest
        /// resets it to 0 on every pass that has band powers.
        /// </summary>
        private IIntParameter m_MaxNumOfExceptions;
        /// <summary>
        /// Measured band powers as doubles. LimitTest compares them against the float limit array,
        /// and query index 1 returns them unchanged.
        /// </summary>
        private SAListParameter<double> m_BandPowers;
        private IAmplitudeParameter m_TxRefPower;
        private IRelativeAmplitudeParameter m_Pos1MHzTxPower;
        private IRelativeAmplitudeParameter m_Neg1MHzTxPower;

        #endregion
        private IFrequencyParameter m_span;
        private IFrequencyParameter m_infoBw;
        private IFrequencyParameter m_centerFreq;
        private IBooleanParameter m_internalPreampState;
        private IFrequencyParameter m_preselAdjust;
        private IFrequencyParameter m_StartFrequency;

        /// <summary>
        /// Set in ConstructRelationWithMac when both shared acquisition engines exist. It is passed
        /// to AutoAttenRequired and AutoPowerRangingRequired.
        /// </summary>
        private bool m_isAutoRangingEnabled;

        /// <summary>
        /// Shared synchronous acquisition engines created in ConstructRelationWithMac. The IQ one
        /// drives the power ranging helper, and the sweep one drives the auto attenuator and
        /// front-end gain helper. The diag setup methods check them for null before copying data
        /// source settings onto them.
        /// </summary>
        private IMacSyncEngine m_commonIQAcq;
        private IMacSyncEngine m_commonSweepAcq;

        /// <summary>
        /// Auto-ranging helpers. They are created only when the shared engines exist, so the
        /// methods that call Operate on them depend on those creation conditions.
        /// </summary>
        private AutoAttenuator m_autoAttenMop;
        private AutoPowerRanging m_autoPowerRangingMop;

        private AutoFeGain m_AutoFeGainMop;

        /// <summary>
        /// Scratch float arrays that LimitTest resizes to the band count, fills and then converts
        /// into the list parameters. PrepareResources allocates them and both resource methods
        /// resize them to zero length.
        /// </summary>
        private ArraySegmentEx<float> m_LimitBandPowers_Copy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_BandPowerLimitTest_Copy = new ArraySegmentEx<float>();
        /// <summary>
        /// Exposed as SyncRoot and handed to the result serializer. Setup and processing in this
        /// class lock DataObject.SyncRoot instead.
        /// </summary>
        private object m_lock = new object();


        #region parameters
        IRelativeAmplitudeParameter m_totalAttenuation;
        IEnumParameter m_optAttenMinClip;
        IBooleanParameter m_ifGainState;
        IBooleanParameter m_ifGainAutoState;
        IEnumParameter m_signalInput;
        IEnumParameter m_inputCoupling;
        IBooleanParameter m_DoYAutoScale_RF;
        IBooleanParameter m_DoYAutoScale_FFT;
        IEnumParameter m_ViewSelect;
        IIntParameter m_ViewSelectNum;
        IBooleanParameter m_MPAdapterPreamp;
		IRelativeAmplitudeParameter m_FeGain;
        IEnumParameter m_FeGainMode;
        /// <summary>
        /// Pass/fail result of the limit test. LimitTest refetches it from the dictionary on each
        /// pass before writing it.
        /// </summary>
        IBooleanParameter m_calcClimitsFailResult;
        IBooleanParameter m_LimitTestState;
        IAmplitudeParameter m_FarLimit;
        IAmplitudeParameter m_NearLimit;
        /// <summary>
        /// Per-band limits and per-band pass flags, with 1 meaning pass and 0 meaning fail. They
        /// are published by LimitTest and reset to a single NaN element by PrepareResources and
        /// ReleaseResources.
        /// </summary>
        SAListParameter<float> m_LimitBandPowers;
        /// <summary>
        /// Index of the reference band inside the band power list. LimitTest places near and far
        /// limits around it.
        /// </summary>
        IIntParameter m_TxRefIndex;
        SAListParameter<float> m_BandPowerLimitTest;

        private ArrayManager<float> m_ArrayManagerFloat;

        /// <summary>
        /// UI sweep type. SetupSweepMacParameters overwrites it on every sweep setup: Analog when
        /// the gate is on, otherwise the computed optimal type.
        /// </summary>
        private IEnumParameter m_sweepType;

        #region GateViewTrace
        /// <summary>
        /// Gate state on/off.
        /// </summary>
        protected IBooleanParameter m_gateState;

        /// <summary>
        /// Gate view on/off.
        /// </summary>
        protected IBooleanParameter m_gateView;

        /// <summary>
        /// Gate view sweep time.
        /// </summary>
        protected ITimeParameter m_gateSweepTime;

        /// <summary>
        /// Gate delay.
        /// </summary>
        protected ITimeParameter m_gateDelay;

        /// <summary>
        /// Gate length.
        /// </summary>
        protected ITimeParameter m_gateLength;

        /// <summary>
        /// Gate source enum
        /// </summary>
        protected IEnumParameter m_gateSource;

        /// <summary>
        /// Gate Contrl enum
        /// </summary>
        protected IEnumParameter m_gateControl;

        /// <summary>
        /// Gate Polarity enum
        /// </summary>
        protected IEnumParameter m_gatePolarity;

        /// <summary>
        /// Detector parameters fetched in CreateDataObjects. The detector defaults to Normal there,
        /// and the same Normal value is handed to DetectorSOAppsDepInfo.
        /// </summary>
        protected IEnumParameter m_DetectorType;
        protected IBooleanParameter m_DetectorTypeAutoMan;
        /// <summary>
        /// Trace type selects the engine AverageType in both sweep and FFT setup. A value other
        /// than Normal, MaxHold, MinHold or Average leaves the engine's previous AverageType in
        /// place.
        /// </summary>
        protected IEnumParameter m_TraceType;
        #endregion

        #endregion

        #endregion // Attributes

        #region Public Methods

        /// <summary>
        /// True after ConstructRelationWithMac found both shared acquisition engines, false when
        /// either is missing or before that call.
        /// </summary>
        public bool IsAutoRangingEnabled { get { return m_isAutoRangingEnabled; } }

        public ZeroSpanTraceHolder GateViewTraceHolder
        {
            get { return m_gateViewTraceHolder; }
        }
        /// <summary>
        /// Returns if the results are updated.
        /// </summary>
        public bool ResultsUpdated
        {
            get
            {
                return m_resultsUpdated;
            }
            set
            {
                m_resultsUpdated = value;
            }
        }
        /// <summary>
        /// Returns the handler for the marker data.
        /// </summary>
        public AcpMarkerDataHandler  MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }


        /// <summary>
        /// gets the lock that must be taken when accessing measurement data from outside the measurement.
        /// </summary>
        public object SyncRoot
        {
            // Callers outside the measurement lock this object around reads of measurement data.
            // The serializer receives the same object.
            get { return m_lock; }
        }
        #endregion // Public Methods

        #region Construction

        /// <summary>
        /// Creates the measurement.
        /// </summary>
        /// <param name="name">The measurement name.</param>
        /// <param name="parent">The Application instance that owns this measurment instance.</param>
        /// <param name="measConfig">MeasConfiguration Object</param>
        public AcpMeasurement(string name, IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            // The SCPI name is set before Initialize because Initialize passes it to MeasReadFetch
            // and the state factories. The constructor order matters: Initialize creates and
            // caches the parameters that InitializeComponent then reads, and the serializer is
            // built last over those keys.
            ScpiName = "ACPower";
            DisplayName = BtAcprResources.MeasurementName;
            HelpContext = 42181;
            m_platformDB = DataDictionary.SafeGet<DataAccessor>("PlatformDatabase");
            // Clears the pending-result flag so the first processing pass does not pull engine
            // results before any acquisition.
            m_JustDidAcq = false;
            Initialize();
            InitializeComponent();
            InitializeMeasResultSerializer();
        }

        /// <summary>
        /// Initializes the measurement objects, dependencies and events.
        /// </summary>
        protected override void Initialize()
        {
            // Base initialization runs first so the data dictionary, dependency resolver and
            // events manager used below already exist.
            base.Initialize();
            _viewAdapter.InitializeDisplayTitle(Name, MeasurementViewAdapter.DisplayTitleScpi.Default);
            // Stores an IF database configured for the arbitrary IF path in this measurement's
            // dictionary.
            _dataDictionary["ActiveIFDB"] = new ActiveIFDatabase(_dataDictionary, IFPathSelection.Arbitrary, false);
            // Registers three query subcommands, 0 to 2, which match the cases handled in
            // UpdateMeasReadFetchData. Any other index returns null there.
            _measReadFetch = new MeasReadFetch(ScpiName, 3, true, new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            _statusBitsManager = new MeasurementStatusBitsManager(_name, m_messageService, NoResultsBitsManager, (StatusBit[])null);
            // The marker handler must exist before CreateDataObjects, because
            // AcpMarkerParamsStateFactory is constructed with it. Its own Initialize waits until
            // the dependency rules and events are in place.
            m_markerDataHandler = new AcpMarkerDataHandler(12, _dataDictionary);
            CreateDataObjects();
            // Step order matters: parameters are created, then their references cached, then the
            // dependency rules that use those references are registered, then events are
            // subscribed to the cached parameters.
            GetObjectReference();
            InitializeDR();
            InitializeEvents();
            m_markerDataHandler.Initialize();
            // Lets other components find the gate view trace and marker handler through their
            // interfaces.
            InterfaceDictionary.Add(typeof(IZeroSpanTraceHolder), m_gateViewTraceHolder);
            InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), m_markerDataHandler);
        }

        /// <summary>
        /// Disposes the MAC engines.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Engines are disposed only on an explicit dispose. The fields are nulled either way,
            // so later code sees null engines.
            if (disposing)
            {
                if (m_sweepMacMeas != null)
                {
                    ((DisposableMarshalByRefBase)m_sweepMacMeas).Dispose();
                }
                if (m_fftMacMeas != null)
                {
                    ((DisposableMarshalByRefBase)m_fftMacMeas).Dispose();
                }
                if (m_commonIQAcq != null)
                {
                    ((IDisposable)m_commonIQAcq).Dispose();
                }
                if (m_commonSweepAcq != null)
                {
                    ((IDisposable)m_commonSweepAcq).Dispose();
                }
            }
            m_sweepMacMeas = null;
            m_fftMacMeas = null;
            m_commonIQAcq = null;
            m_commonSweepAcq = null;
            base.Dispose(disposing);
        }

        #endregion // Construction

        #region Private Methods


        #region CreateDataObjects

        /// <summary>
        /// Create the needed DataObjects.
        /// </summary>
        private void CreateDataObjects()
        {
            // Collects every state factory added below and creates their parameters in this
            // measurement's dictionary. It is disposed at the end of the method.
            StateFactoryManager factoryManager = new StateFactoryManager(_dataDictionary, ScpiExtender);

            //Bluetooth Setup: DiagAcq
            factoryManager.Add(new DiagAcqParamFactory(DataDictionary, ScpiName), true);
            m_diagDataAcqEventHandlers = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);

            // The hashtable indexer returns null for a missing key, and unboxing null to bool
            // throws, so both platform flags must be present.
            DataAccessor dataAccessorPlatFormDB = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool useBbPowerAvailable = (bool)dataAccessorPlatFormDB["RFBurst Trigger Available"];
            bool useFramePeriodAvailable = (bool)dataAccessorPlatFormDB["Periodic Timer Available"];
            factoryManager.Add(new TriggerParamFactory(DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ,
                                                       new BriroDor.Types.TriggerSource[1]), true);

            // Enables or disables the RF burst and periodic timer trigger sources according to the
            // platform flags read above.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.RFBurst, useBbPowerAvailable);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.FramePeriod, useFramePeriodAvailable);

            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);

            //Bluetooth Setup: measurement method pull down

            factoryManager.Add(new DetectorParamFactory(ScpiName), true);
            factoryManager.Add(new BtTraceTypeSOAppsStateFactory(DataDictionary, ScpiName), true);
            // The "as" cast yields null when the key is missing or of another type, so the next
            // line would then throw. Setting both default and value to Normal keeps the current
            // value in step with what a preset restores.
            m_DetectorType = DataDictionary["Detector"] as IEnumParameter;
            m_DetectorType.DefaultValue = Detector.Normal;
            m_DetectorType.Value = Detector.Normal;
            m_DetectorTypeAutoMan = DataDictionary["Detector Auto"] as IBooleanParameter;       

            m_TraceType = DataDictionary["Trace Type"] as IEnumParameter;
            AssertUtil.DebugAssert("", m_TraceType != null);

            // IF Setup


            factoryManager.Add(new StateFactoryIF(DataDictionary, this), true);

            factoryManager.Add(new SenseStateFactory(_dataDictionary, (ApplicationBase)ParentApplication, ScpiName), true);

            // Parameters Setup
            factoryManager.Add(new ParameterStateFactory(_dataDictionary, (ApplicationBase)ParentApplication, ScpiName), true);

            factoryManager.Add(new AttenParamFactory(DataDictionary), true);
            factoryManager.Add(new FeGainStateFactory(DataDictionary), true);

            m_FeGain = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            m_FeGainMode = DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
            m_MPAdapterPreamp = DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");

			// Mechanical attenuation auto mode defaults to off here, again by setting both the
			// default and the current value.
			DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
			DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;

            factoryManager.Add(new PreselectorParamStateFactory(DataDictionary), true);
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

            factoryManager.Add(new MicrowavePathStateFactory(DataDictionary), true);
            factoryManager.Add(new BtCFStateFactory(_dataDictionary, (ApplicationBase)ParentApplication, MeasConfig.SupportBBIQ), true);
            factoryManager.Add(new ResultStateFactory(_dataDictionary), true);
            factoryManager.Add(new AcpMarkerParamsStateFactory(12, m_markerDataHandler), true);
            // The gate parameters receive the shared "Sweep Points" parameter, so gate settings
            // follow the sweep point count.
            factoryManager.Add(new GateParamFactory(DataDictionary, ScpiName, false, DataDictionary.SafeGet<IIntParameter>("Sweep Points"), true, true, false), true);

            // Bluetooth ScpiSetting
            m_SampleRate = (IDoubleParameter)_dataDictionary["SampleRate"];

            // The IF path selection factory is added only when the parent dictionary does not
            // already provide "IFPathMode".
            if (!_dataDictionary.Parent.Contains("IFPathMode"))
            {
                factoryManager.Add(new IFPathSelectionStateFactory(_dataDictionary, false), true);
            }

            // Attaches step and knob providers to each of the 12 markers. Each marker gets one for
            // its X value and one each for its band span, right edge and left edge. All of them
            // are built from the current "Span" and "FftPoints" parameters, so marker increments
            // follow those values.
            for (int iii = 0; iii < 12; iii++)
            {
                IFrequencyParameter SPAN = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
                IIntParameter wfmRecLength = _dataDictionary.SafeGet<IIntParameter>("FftPoints");
                DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[iii].FormattedValueSuffix = "Hz";

                DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[iii].StepProvider
                    = new BriroDor.Measurements.MarkerDepInfos.MarkerXStepProvider(SPAN);
                DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[iii].RpgProvider
                    = new BriroDor.Measurements.MarkerDepInfos.MarkerXRpgProvider(SPAN, wfmRecLength);

                DataDictionary.SafeGet<IDoubleParameterArray>(AcpNames.MarkerBandSpan)[iii].StepProvider
                    = new MarkerWidthStepProvider(SPAN, wfmRecLength);
                DataDictionary.SafeGet<IDoubleParameterArray>(AcpNames.MarkerBandSpan)[iii].RpgProvider
                    = new MarkerWidthRpgProvider(SPAN, wfmRecLength);

                DataDictionary.SafeGet<IDoubleParameterArray>(AcpNames.MarkerBandRight)[iii].StepProvider
                    = new MarkerWidthStepProvider(SPAN, wfmRecLength);
                DataDictionary.SafeGet<IDoubleParameterArray>(AcpNames.MarkerBandRight)[iii].RpgProvider
                    = new MarkerWidthRpgProvider(SPAN, wfmRecLength);

                DataDictionary.SafeGet<IDoubleParameterArray>(AcpNames.MarkerBandLeft)[iii].StepProvider
                    = new MarkerWidthStepProvider(SPAN, wfmRecLength);
                DataDictionary.SafeGet<IDoubleParameterArray>(AcpNames.MarkerBandLeft)[iii].RpgProvider
                    = new MarkerWidthRpgProvider(SPAN, wfmRecLength);

            }

            // Disposing the manager ends factory registration; every factory had to be added
            // before this point.
            factoryManager.Dispose();
        }

        /// <summary>
        /// Gets Object refrences
        /// </summary>
        private void GetObjectReference()
        {
            // DiagAcq Group
            _averageState = DataDictionary.SafeGet<IBooleanParameter>("Average State");
            // Averaging limits: the number ranges from 1 to 10000 with default 1. The counter's
            // maximum is set equal to the number's maximum so the counter can reach any allowed
            // average count.
            _averageNumber = DataDictionary.SafeGet<IIntParameter>("Average Number");
            _averageCounter = DataDictionary.SafeGet<IIntParameter>("Average Counter");
            _averageNumber.DisplayName = "Avg/Hold Number";
            _averageNumber.MaxValue = 10000;
            _averageNumber.MinValue = 1;
            _averageNumber.DefaultValue = 1;
            _averageCounter.MaxValue = _averageNumber.MaxValue;

            // Unchecked cast: a missing or differently typed "MeasMethod" would throw here rather
            // than later.
            this.m_measMethod = (IEnumParameter)DataDictionary.SafeGet("MeasMethod");
            this.m_sweepType = DataDictionary["MeasSweepTypeUI"] as IEnumParameter;

            m_calcClimitsFailResult = DataDictionary["Calculate Climits Fail"] as IBooleanParameter;
            m_LimitTestState = DataDictionary.SafeGet<IBooleanParameter>("LimitTestState");
            m_FarLimit = DataDictionary.SafeGet<IAmplitudeParameter>("FarLimit");
            m_NearLimit = DataDictionary.SafeGet<IAmplitudeParameter>("NearLimit");
            m_LimitBandPowers = DataDictionary.SafeGet<SAListParameter<float>>("LimitBandPowers");
            m_TxRefIndex = DataDictionary.SafeGet<IIntParameter>("TxRefIndex");
            m_BandPowerLimitTest = DataDictionary.SafeGet<SAListParameter<float>>("BandPowersLimitTest");

            m_ArrayManagerFloat = this.GetArrayManagerMac<float>();


            m_MaxTxRefPower = _dataDictionary.SafeGet<IAmplitudeParameter>("MaxTxRefPower");
            m_MaxPos1MHzTxPower = _dataDictionary.SafeGet<IAmplitudeParameter>("MaxPos1MHzTxPower");
            m_MaxNeg1MHzTxPower = _dataDictionary.SafeGet<IAmplitudeParameter>("MaxNeg1MHzTxPower");
            m_MaxNumOfExceptions = _dataDictionary.SafeGet<IIntParameter>("MaxNumOfExceptions");
            m_BandPowers = _dataDictionary.SafeGet<SAListParameter<double>>("BandPowers");
            m_TxRefPower = _dataDictionary.SafeGet<IAmplitudeParameter>("TxRefPower");
            m_Pos1MHzTxPower = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Pos1MHzTxPower");
            m_Neg1MHzTxPower = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Neg1MHzTxPower");

            #region GateView
            m_gateState = (IBooleanParameter)DataDictionary.SafeGet("GateState");
            m_gateView = (IBooleanParameter)DataDictionary.SafeGet("GateView");
            m_gateSweepTime = (ITimeParameter)DataDictionary.SafeGet("GateViewSweepTime");
            m_gateDelay = (ITimeParameter)DataDictionary.SafeGet("GateDelay");
            m_gateLength = (ITimeParameter)DataDictionary.SafeGet("GateLength");
            m_gateSource = (IEnumParameter)DataDictionary.SafeGet("GateSource");
            m_gateControl = (IEnumParameter)DataDictionary.SafeGet("GateControl");
            m_gatePolarity = (IEnumParameter)DataDictionary.SafeGet("GatePolarity");
            // Gate delay compensation defaults to off, and the current value is forced to that
            // default at construction.
            IEnumParameter param = DataDictionary.SafeGet("GateDelayCompensation") as IEnumParameter;
            param.DefaultValue = BriroDor.Types.GateDelayCompensation.CompensationOff;
            param.Value = param.DefaultValue;
            #endregion    
          
            //  Span Group
            m_span = (IFrequencyParameter)DataDictionary.SafeGet("Span");
            m_infoBw = _dataDictionary.SafeGet<IFrequencyParameter>("InfoBw");
            m_centerFreq = (IFrequencyParameter)DataDictionary.SafeGet("Center Frequency");
            m_StartFrequency = (IFrequencyParameter)DataDictionary.SafeGet("StartFrequency");
			

			//  Amplitude
            m_totalAttenuation = (IRelativeAmplitudeParameter)DataDictionary.SafeGet("TotalAtten");

            m_optAttenMinClip = (IEnumParameter)DataDictionary.SafeGet("Optimize Mechanical Atten Range");
            // When the dictionary has no atten-range optimisation parameter, a local one is
            // created. It lives only in this field, and InitializeEvents subscribes DataTouched
            // only on a dictionary entry, so the local one gets no handler.
            if (m_optAttenMinClip == null)
            {
                m_optAttenMinClip = CreatePowRagneOptCommand();
            }

            m_internalPreampState = (IBooleanParameter)DataDictionary.SafeGet("Internal Preamp");
            // Preselector
            m_preselAdjust = (IFrequencyParameter)DataDictionary.SafeGet("Preselector Adjust");

			//  RF Signal Input         
            m_signalInput = (IEnumParameter)DataDictionary.SafeGet("RF Signal Input");

			//  Input Coupling
            m_inputCoupling = (IEnumParameter)DataDictionary.SafeGet("Input Coupling");

            m_ifGainState = (IBooleanParameter)DataDictionary.SafeGet("IFGain");
            m_ifGainAutoState = (IBooleanParameter)DataDictionary.SafeGet("IFGainAuto");

            m_DoYAutoScale_RF = (IBooleanParameter)DataDictionary.SafeGet("DoYAutoScale_RF");
            m_DoYAutoScale_FFT = (IBooleanParameter)DataDictionary.SafeGet("DoYAutoScale_FFT");

			//  Result Display
            m_ViewSelect = _dataDictionary.SafeGet<IEnumParameter>("ViewSelect");
            m_ViewSelectNum = _dataDictionary.SafeGet<IIntParameter>("ViewSelectNum");


        }

        /// <summary>
        /// Initialize Dependency Resolver.
        /// </summary>
        private void InitializeDR()
        {
            // The resolver shares DataObject.SyncRoot, the same object that setup and processing
            // lock, so rule evaluation and engine setup do not interleave on the parameters.
            DependencyResolver.StateLock = DataObject.SyncRoot;

            // triggering 
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, true, true, true);

            // Result Display
            DependencyResolver.Add(new ViewEnumDepInfo(m_ViewSelect, m_ViewSelectNum));
            DependencyResolver.Add(new ViewNumDepInfo(m_ViewSelectNum, m_ViewSelect));
            DependencyResolver.Add(new ViewDisplayDepInfo(DataDictionary));

            // High Accuracy IF Bandiwdth Cal
            _dependencyResolver.Add(new IfGainAutoManDepInfo(m_ifGainAutoState));


            // IF gain state is resolved from its auto flag, total attenuation, internal preamp,
            // center frequency and information bandwidth.
            _dependencyResolver.Add(new IfGainStateDepInfo(
                m_ifGainState,
                m_ifGainAutoState,
                m_totalAttenuation,
                m_internalPreampState,
                m_centerFreq,
                m_infoBw));

            _dependencyResolver.Add(new InfoBWDepInfo(DataDictionary));
            _dependencyResolver.Add(new InfoBWTypeDepInfo(DataDictionary));
            _dependencyResolver.Add(new PreAdcFilterBwDepInfo(DataDictionary));
            _dependencyResolver.Add(new PreAdcFilterOnOffDepInfo(DataDictionary));

            _dependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            _dependencyResolver.Add(new SignalInputDepInfo(DataDictionary));

            _dependencyResolver.Add(new InputCouplingDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));
            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            _dependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
			// Attenuation rules are added with two lists of rule types they must follow, and both
			// lists include center frequency and span.
			AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver,
                m_span,
                new Type[] 
            {
                typeof(BTCenterFrequencyDepInfo),
                typeof(SpanDepInfo),
                typeof(InternalPreampOnOffDepInfo),
            },
                new Type[] 
            {
                typeof(BTCenterFrequencyDepInfo),
                typeof(SpanDepInfo),
                typeof(ElecAttenOnDepInfo),
            }
                );
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver,
                m_span);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

            // Front End Gain
            if (IoUtils.FeGainAvailable())
            {
                // Front-end gain rules, including its abort-and-restart rule, are registered only
                // when the hardware reports front-end gain.
                FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, DependencyResolver, this);
            }

            // Preselector adjustment waits on the center frequency rule, which the inline note
            // ties to the IF bandwidth.
            Type[] commonSuperiors = new Type[]
            {
                typeof(BTCenterFrequencyDepInfo), // needed depending on ifbw            
            };

            _dependencyResolver.Add(new CommonPreselectorAdjustDepInfo(DataDictionary,
                                                                       m_infoBw, 
                                                                       commonSuperiors));

            
           

            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary,
                                                                m_span, 
                                                                new Type[] 
            {
                typeof(BTCenterFrequencyDepInfo),
                typeof(SpanDepInfo),
            }));

            Type[] commonSuperiors3 = new Type[]
            {
                typeof(InternalPreampOnOffDepInfo),
                typeof(InternalPreampBandDepInfo),
                typeof(BTCenterFrequencyDepInfo),
                typeof(SpanDepInfo),
            };

            // The low band switch bypass rule follows preamp on/off, preamp band, center frequency
            // and span. It is passed into the microwave path rules below.
            LowBandSwitchBypassDepInfo locationInstruction = new LowBandSwitchBypassCFSpanDepInfo(DataDictionary, 
                                                                                 commonSuperiors3);
            
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, locationInstruction);
            m_preselAdjust = (IFrequencyParameter)DataDictionary.SafeGet("Preselector Adjust");

            _dependencyResolver.Add(new PreSelectDepInfo(DataDictionary));
            _dependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            _dependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));

            // Bluetooth
            BluetoothModeDepFactory.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
            _dependencyResolver.Add(new DetectorAutoDepInfo(m_DetectorTypeAutoMan));

            _dependencyResolver.Add(new DetectorSOAppsDepInfo(m_DetectorType, m_DetectorTypeAutoMan, Detector.Normal));

            _dependencyResolver.Add(new TraceTypeSOAppsDepInfo(m_TraceType));

            _dependencyResolver.Add(new TxFrequencyDepInfo(_dataDictionary));
            _dependencyResolver.Add(new StartFrequencyDepInfo(_dataDictionary));

            _dependencyResolver.Add(new AcquisitionTimeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new CenterOfAcquisitionTimeDefInfo(_dataDictionary));
            _dependencyResolver.Add(new SampleRateDepInfo(_dataDictionary));

            _dependencyResolver.Add(new SpanDepInfo(_dataDictionary, _messageServiceRef));
            _dependencyResolver.Add(new NumSetPointDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SweepTimeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SweepPointsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SweepPointsAutoDepInfo(_dataDictionary));
            _dependencyResolver.Add(new DecimationRateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new DemodPointsDepInfo(_dataDictionary));

            _dependencyResolver.Add(new XScaleRefLevelRfEnvDepInfo(_dataDictionary));
            _dependencyResolver.Add(new XScaleDivRfEnvDepInfo(_dataDictionary));
            _dependencyResolver.Add(new XScaleRefPosRfEnvDepInfo(_dataDictionary));
            _dependencyResolver.Add(new XAutoScalingRfEnvDepInfo(_dataDictionary));

            _dependencyResolver.Add(new DisplayTimeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new YScaleRefLevelRfEnvDepInfo(_dataDictionary));
            _dependencyResolver.Add(new YScaleDivRfEnvDepInfo(_dataDictionary));
            _dependencyResolver.Add(new YScaleRefPosRfEnvDepInfo(_dataDictionary));
            _dependencyResolver.Add(new YAutoScalingRfEnvDepInfo(_dataDictionary));
            _dependencyResolver.Add(new DoYAutoScaleDepInfo(_dataDictionary));

            _dependencyResolver.Add(new YScaleRefLevelRfFFTDepInfo(_dataDictionary));
            _dependencyResolver.Add(new YScaleDivRfFFTDepInfo(_dataDictionary));
            _dependencyResolver.Add(new YScaleRefPosRfFFTDepInfo(_dataDictionary));
            _dependencyResolver.Add(new YAutoScalingRfFFTDepInfo(_dataDictionary));
            _dependencyResolver.Add(new DoYAutoScaleRfFFTDepInfo(_dataDictionary));


            _dependencyResolver.Add(new AverageStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AverageNumberDepInfo(_dataDictionary));

            _dependencyResolver.Add(new SweepTimeRestartDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RbwFilterShapeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new DetectTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new FftOverlapDepInfo(_dataDictionary));
            _dependencyResolver.Add(new DetectorRestartDepInfo(_dataDictionary));
            _dependencyResolver.Add(new DetectorAutoRestartDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TraceTypeDepInfo(_dataDictionary));

            #region GateView Dependency

            // Gate holdoff superiors are listed by type name; the other gate rules below take type
            // arrays instead.
            string[] superiors = new string[]
                {
                    typeof(SpanDepInfo).Name,
                    typeof(BTCenterFrequencyDepInfo).Name,
                    typeof(SweepPointsDepInfo).Name,
                    typeof(SweepTimeRestartDepInfo).Name,
                    typeof(DetectorDepInfo).Name,
                    typeof(VbwRestartDepInfo).Name,
                    typeof(RbwFilterShapeDepInfo).Name,
                    typeof(RbwRestartDepInfo).Name,
                    typeof(GateMethodDepInfo).Name,
                    typeof(GateControlDepInfo).Name,
                    typeof(GateDelayDepInfo).Name,
                    typeof(GateLengthDepInfo).Name,
                    typeof(GateHoldoffAutoDepInfo).Name,
                };

            _dependencyResolver.Add(new GateStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateViewDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateViewSweepTimeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateDelayDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateLengthDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateSourceDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SOAppsGateControlDepInfo(_dataDictionary));
           _dependencyResolver.Add(new GatePolarityDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateLevelDepInfo(_dataDictionary));
            DependencyResolver.Add(new GateMinFastDepInfo(DataDictionary, GateMinFastDepInfo.CommonSuperiors));
            _dependencyResolver.Add(new GateMethodDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateHoldoffDepInfo(DataDictionary, superiors));
            _dependencyResolver.Add(new GateHoldoffAutoDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateDelayCompensationDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateReferenceDepInfo(DataDictionary,
                                                            new Type[]{
                typeof(GateDelayDepInfo),
                typeof(GateLengthDepInfo),
                typeof(GateDelayCompensationDepInfo),
                typeof(RbwRestartDepInfo), 
                typeof(RbwFilterShapeDepInfo),
            }));
            _dependencyResolver.Add(new CompensatedGateDelayDepInfo(DataDictionary,
                                                            new Type[]{
                typeof(GateDelayDepInfo),
                typeof(GateLengthDepInfo),
                typeof(GateDelayCompensationDepInfo),
                typeof(RbwRestartDepInfo), 
                typeof(RbwFilterShapeDepInfo),
            }));
            // This rule receives the measurement itself. Start later fetches it by name to compute
            // the compensated gate length, and ReleaseResources fetches it by type to clear its
            // alert.
            _dependencyResolver.Add(new CompensatedGateLengthDepInfo(this,
                                                            new Type[]{
                                                                typeof(GateStateDepInfo),
                typeof(GateDelayDepInfo),
                typeof(GateLengthDepInfo),
                typeof(GateDelayCompensationDepInfo),
                typeof(RbwRestartDepInfo), 
                typeof(RbwFilterShapeDepInfo),
            }));

            //add measmethod depinfo
            _dependencyResolver.Add(new MeasMethodDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SweepTypeMeasMethodDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RbwRestartDepInfo(_dataDictionary));
            _dependencyResolver.Add(new VbwRestartDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SweepNumDepInfo(_dataDictionary));
            #endregion

            _dependencyResolver.Add(new External1TriggerZeroSpanDelayCompDepInfo(_dataDictionary));
            _dependencyResolver.Add(new External2TriggerZeroSpanDelayCompDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RFBurstTriggerZeroSpanDelayCompDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RestartDepInfo(this, _dataDictionary));

            // Amplitude Correction
            AmplitudeCorrectionUtilities.AddDepInfos(this.MeasConfig, this, DependencyResolver);
            AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(this.MeasConfig, this, DependencyResolver);
            DependencyResolver.Add(new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>("ViewSelect"),
                "ScpiViewSwitchDepInfo"));
            // Maps the two view enum values to display names for the gate view switch rule. That
            // rule follows the SCPI view switch and gate view rules named below.
            Dictionary<Enum, string> viewNames =
                   new Dictionary<Enum, string>();
            viewNames.Add(ViewSelect.RfSpectrum, "RF Spectrum");
            viewNames.Add(ViewSelect.RfEnvelope, "RF Envelope");

            DependencyResolver.Add(new WpfGateViewSwitchDepInfo(DataDictionary,
                                                            new string[]{
                typeof(ScpiViewSwitchDepInfo).Name,
                typeof(GateViewDepInfo).Name})
            {
                Measinfo = MeasurementInfo,
                GateViewName = "Gate",
                ViewSwitchDataKey = "ViewSelect",
                ViewNameTable = viewNames,
            });

            // Init runs once, after every dependency rule above has been added.
            _dependencyResolver.Init();
        }

        /// <summary>
        /// Initialize Events.
        /// </summary>
		private void InitializeEvents()
		{

			// Attenuation restarts and diag acquisition updates share the same two handlers.
			// Multicast delegates run in subscription order, so markers are flagged dirty before
			// the abort and restart.
			EventHandler abortAndRestartDelegate = new EventHandler(DoAbortAndRestart);

			EventHandler dirtyMarkerDelegate = new EventHandler(DirtyMarker_Update);
            AttenParamFactory.RestartAttenParameterValueChanged +=
                          dirtyMarkerDelegate;
            AttenParamFactory.RestartAttenParameterValueChanged +=
                          abortAndRestartDelegate;
            AttenParamFactory.InitializeEvents(this);

            // Diag Aq 
            m_diagDataAcqEventHandlers.UpdateDiagAcqData += dirtyMarkerDelegate;
            m_diagDataAcqEventHandlers.UpdateDiagAcqData += abortAndRestartDelegate;

            // Center Frequency, Start Frequency, and/or Span Update Related.
            IFrequencyParameter cenFreq = _dataDictionary["Center Frequency"] as IFrequencyParameter;
            IFrequencyParameter infoBw = _dataDictionary["InfoBw"] as IFrequencyParameter;
            SubscribeToFrequencyChangeEvents(cenFreq, infoBw);

            // Touching the atten-range optimisation setting, even without a value change, forces
            // auto attenuation on the next setup and restarts.
            IEnumParameter optMaDataObj = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            if (optMaDataObj != null)
            {
                optMaDataObj.DataTouched += new EventHandler(optAttenMinClip_DataTouched);
            }

            // Limit parameter subscriptions depend on m_LimitTestState, m_FarLimit and
            // m_NearLimit, which GetObjectReference has already cached.
            InitializePostProcessEvents();
        }

        protected override void OnPresetting(object sender, EventArgs e)
        {
            // Electrical attenuation state is marked Enabled after the base presetting handler
            // runs.
            base.OnPresetting(sender, e);
			IBooleanParameter dataParamEAttenState = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            dataParamEAttenState.Enabled = true;
        }

        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            IBooleanParameter dataParamEAttenState = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
        }
        #region Event Handlers
        /// <summary>
        /// Event Handler to abort current measurement and restart.
        /// </summary>
        /// <param name="sender">An instance of the measurement.</param>
        /// <param name="e">Empty to enforce event handler format.</param>
        private void DoAbortAndRestart(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

        private void MeasMethodAbortAndRestart(object sender, EventArgs e)
        {
            m_fftMacMeas.Abort();
            m_sweepMacMeas.Abort();
            base.AbortAndRestart();
        }



        /// <summary>
        /// Initialize the events that occur during post processing.
        /// </summary>
        private void InitializePostProcessEvents()
        {
            // Limit changes request reprocessing rather than a new acquisition. OnProcessResults
            // then skips the engine pull and reruns LimitTest on the stored band powers.
            EventHandler onLimitChangedDelegate = new EventHandler(OnLimit_ValueChanged);

            
            m_LimitTestState.ValueChanged += onLimitChangedDelegate;
            m_FarLimit.ValueChanged += onLimitChangedDelegate;
            m_NearLimit.ValueChanged += onLimitChangedDelegate;
        }

        /// <summary>
        /// Performs the OnLimitTest Changed event.
        /// </summary>
        /// <param name="sender">The event calling the function.</param>
        /// <param name="e">Arguments passed to this event.</param>
        private void OnLimit_ValueChanged(object sender, EventArgs e)
        {
            // Ensure that the results are reprocessed
            SignalMeasControlEv(MeasControlEv.MeasReprocess);
                  
        }

        private void optAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            // Sets the force flag that AutoAtten and AutoPowerRanging read. Each of them clears
            // the flag after it actually runs. The restart passes true to the base restart
            // overload.
            IBooleanParameter enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            enforceAutoAtten.Value = true;
            AbortAndRestart(true);
        }

		/// <summary>
		/// Event to invalidate the markers
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DirtyMarker_Update(object sender, EventArgs e)
		{
            // OnProcessResults clears the dictionary's "DirtyMarker" entry at the end of each
            // processing pass.
            _dirtyMarker.Value = true;
		}

        #endregion // Event Handlers

        #endregion // CreateDataObjects

		/// <summary>
		/// Sets averaging defaults that depend on the measurement method at construction. Sweep
		/// turns averaging on with the average number taken from SweepNum and uses a single set
		/// point. FFT uses one set point per MHz of span, truncated: a 79 MHz span gives 79 and 5.5
		/// MHz gives 5.
		/// </summary>
		private void InitializeComponent()
		{
			// Averaging Control DataObjects
            _averageState.SaveRecallType = 22;
            _averageState.DefaultValue = false;
            _averageState.Value = false;

            _averageNumber.SaveRecallType = 22;
            _averageCounter.SaveRecallType = 2;

            ScpiExtender.SetScpiCommand(_averageCounter, null);
            ScpiExtender.SetScpiQuery(_averageCounter, null);

            //Set default value for acp measurement mode
            if ((BluetoothEnums.MeasureMethod)this.m_measMethod.Value == BluetoothEnums.MeasureMethod.Sweep)
            {
                IIntParameter measSweepNum = _dataDictionary["SweepNum"] as IIntParameter;
                _averageState.DefaultValue = true;
                _averageState.Value = true;
                _averageNumber.Value = measSweepNum.Value;
                _numSetPoints.DefaultValue = 1;
                _numSetPoints.Value = _numSetPoints.DefaultValue;
                
            }
            else
            {
                _numSetPoints.DefaultValue = (int)(m_span.Value / 1E6);
                _numSetPoints.Value = _numSetPoints.DefaultValue;

            }

           
		}
        
        /// <summary>
        /// Builds the serializer for the MeasConfig container over the listed dictionary keys. It
        /// uses SyncRoot as its lock and "ACPower" as the measurement name.
        /// </summary>
        private void InitializeMeasResultSerializer()
        {
            // These are the settings that this measurement wishes to have serialized
            // in MeasConfig.
            string[] serializeableDataObjectKeys =
            {
                "Center Frequency",
                "Span",
                "Resolution Band Width",
                "Video Bandwidth",
                "TotalAtten",
                "Electrical Atten Bypass",
                "Electrical Atten",
                "Electrical Atten Auto",
                "Electrical Atten State",
                "Mechanical Atten",
                "Mechanical Atten Auto",
                "Internal Preamp",
                "Internal Preamp Band",
                "Internal Preamp Mode",

                "PreampHighBandGainDb",
                "PreampLowBandGainDb",

                "TriggerSource",
                "Video Trigger Delay",
                "Video Trigger Delay State",
                "Video Trigger Level",
                "Video Trigger Slope",
                "Line Trigger Delay",
                "Line Trigger Delay State",
                "Line Trigger Level",
                "Line Trigger Slope",
                "External1 Trigger Delay",
                "External1 Trigger Delay State",
                "External1 Trigger Level",
                "External1 Trigger Slope",
                "External2 Trigger Delay",
                "External2 Trigger Delay State",
                "External2 Trigger Level",
                "External2 Trigger Slope",
                "RFBurst Trigger Delay",
                "RFBurst Trigger Delay State",
                "RFBurst Trigger Level Abs",
                "RFBurst Trigger Level Rel",
                "RFBurst Trigger Level Type",
                "RFBurst Trigger Slope",
                "Periodic Timer Offset",
                "Periodic Timer Period",
                "Periodic Timer Sync Source",
                "Periodic Timer Trigger Delay",
                "Periodic Timer Trigger Delay State",
                "Automatic Trigger Time",
                "Automatic Trigger Time State",
                "Trigger Holdoff",
                "Trigger Holdoff State",
                "Trigger Holdoff Type",

                "External1 Trigger Zero Span Delay Comp",
                "External2 Trigger Zero Span Delay Comp",
                "RFBurst Trigger Zero Span Delay Comp",

                "SweepNum",
                "Sweep Time",
                "BTModeAcqTime",

                "IFGain",
                "IFGainAuto",
                "InfoBw",
                "Resolution Bandwidth Shape",

                "SweepNum",
                "Sweep Points",
                "LimitTestState",
                "FarLimit",
                "NearLimit",
            };
            AcpMeasResultSerializer serializer = new AcpMeasResultSerializer(
                SyncRoot,
                serializeableDataObjectKeys,
                DataDictionary,
                ParentApplication.ApplicationInfo.ScpiName,
                "ACPower",
                this);
            // Registers the serializer so the MeasConfig data container is written and read
            // through it.
            DataSerializers.Add(DataContainerType.MeasConfig, serializer);
        }
        #region CreatePowRagneOptCommand Method

        /// <summary>
        /// Create the Power Range Optimization Command, if it's not defined in this
        /// measurement's scpi factory.
        /// </summary>
        /// <returns>If doesn't exist, return the Power Range Opt Command datat object.</returns>
        private IEnumParameter CreatePowRagneOptCommand()
        {
            // Fallback parameter with default EchoInputCalc and SaveRecallType 0. It is not added
            // to the dictionary here.
            IEnumParameter optMethod;
            optMethod = new EnumParameter<PowRfRangeOptCommandType>(true, null);
            optMethod.DefaultValue = PowRfRangeOptCommandType.EchoInputCalc;
            optMethod.Key = "Optimize Mechanical Atten Range";
            optMethod.Value = optMethod.DefaultValue;
            optMethod.SaveRecallType = 0;
            return optMethod;
        }
        #endregion // CreatePowRagneOptCommand Method

        public void ConstructRelationWithMac(string appName,Assembly assembly )
        {
            // Must be called before PrepareResources, OnSetup, OnAcquisition or ReleaseResources.
            // All of them use the engines and results managers created here without null checks.
            IPhysicsRequestFactories phyFactories =
                                             InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            //initialize MAC related engine
            MacFactory f = MacMetaFactory.Create();
            // The casts throw if the factory returns another engine type for these names.
            this.m_sweepMacMeas = (BTAcpSweep)f.CreateMeasurement("BriroDor.MAC.BTAcpSweep", appName, assembly);
            this.m_fftMacMeas = (BTAcpFFT)f.CreateMeasurement("BriroDor.MAC.BTAcpFFT", appName, assembly);
            // Both engines report array allocations to this measurement's array manager observer.
            this.m_sweepMacMeas.AddParentArrayManagerObserver((FactoryObserver)base.ArrayManagerObserver);
            this.m_fftMacMeas.AddParentArrayManagerObserver((FactoryObserver)base.ArrayManagerObserver);
            // Each results manager reads from its own engine and shares the measurement's float
            // and double array managers.
            this.m_acpSweepResultsManager = new AcpSweepResultsManager(_dataDictionary,
                                                                       this.m_sweepMacMeas,
                                                                       _messageServiceRef,
                                                                       base.GetArrayManagerMac<float>(),
                                                                       base.GetArrayManagerMac<double>());
            this.m_acpFftResultsManager = new AcpFftResultsManager(_dataDictionary,
                                                                       this.m_fftMacMeas,
                                                                       _messageServiceRef,
                                                                       base.GetArrayManagerMac<float>(),
                                                                       base.GetArrayManagerMac<double>());
            // The shared engines are created by name for the "MeasScience" context on the physics
            // host. A null result from either disables auto ranging below.
            this.m_commonIQAcq = (IMacSyncEngine)f.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", phyFactories.HostName);
            this.m_commonSweepAcq = (IMacSyncEngine)f.CreateSyncMeasurement("BriroDor.MAC.SASweepAcqHandler", appName, "MeasScience", phyFactories.HostName);

            // A front-end gain helper and an RF input power ranging helper are created when the
            // platform offers them, and the auto attenuator is always created. Auto ranging counts
            // as enabled only when both shared acquisition engines exist.
            if (this.m_commonIQAcq != null && this.m_commonSweepAcq != null)
            {
                this.m_commonIQAcq.AddParentArrayManagerObserver((FactoryObserver)this.ArrayManagerObserver);
                this.m_commonSweepAcq.AddParentArrayManagerObserver((FactoryObserver)this.ArrayManagerObserver);

                if (IoUtils.AutoFeGainAvailable())
                {
                    // The front-end gain and attenuation helpers run on the shared sweep engine;
                    // the power ranging helper below runs on the IQ engine.
                    m_AutoFeGainMop = new AutoFeGain(this.m_commonSweepAcq, DataDictionary);
                    m_isAutoRangingEnabled = true;
                }
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    m_autoPowerRangingMop = new AutoPowerRanging(this.m_commonIQAcq,
                                                                 DataDictionary);
                    AssertUtil.DebugAssert("Unable to create m_autoPowerRangingMop in AcpMeasurement.",
                                           m_autoPowerRangingMop != null);
                    m_isAutoRangingEnabled = true;
                }
                {
                    m_autoAttenMop = new AutoAttenuator(this.m_commonSweepAcq, DataDictionary);
                    m_isAutoRangingEnabled = true;
                }
             }
            else
            {
                m_isAutoRangingEnabled = false;
            }

            // Data source location and platform database are set before Initialize(null), so each
            // engine starts with both.
            this.m_sweepMacMeas.DataSourceLocation = phyFactories.HostName;
            this.m_sweepMacMeas.PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            this.m_sweepMacMeas.Initialize(null);

            this.m_fftMacMeas.DataSourceLocation = phyFactories.HostName;
            this.m_fftMacMeas.PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            this.m_fftMacMeas.Initialize(null);

            // One setup assistant per engine. The optional operations are added identically to
            // both, so switching methods keeps the same setup steps.
            m_setupAssistantSweepMac = new SetupAssistant(this, m_sweepMacMeas);
            m_setupAssistantFftMac = new SetupAssistant(this, m_fftMacMeas);

            if (MeasConfig.SupportAmpcor)
            {
                m_setupAssistantSweepMac.AddOperation(new AmpcorAssignOperation(m_setupAssistantSweepMac, this.m_sweepMacMeas.AmpcorHandler));
                m_setupAssistantFftMac.AddOperation(new AmpcorAssignOperation(m_setupAssistantFftMac, this.m_fftMacMeas.AmpcorHandler));
            }

            if (MeasConfig.SupportMPAdapterAmpcor)
            {
                m_setupAssistantSweepMac.AddOperation(new MPAdapterAmpcorAssignOperation(m_setupAssistantSweepMac, this.m_sweepMacMeas.MPAdapterAmpcorHandler));
                m_setupAssistantFftMac.AddOperation(new MPAdapterAmpcorAssignOperation(m_setupAssistantFftMac, this.m_fftMacMeas.MPAdapterAmpcorHandler));            
            }
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistantSweepMac.AddOperation(new RFInputPowerRangeAssignOperation());
                m_setupAssistantFftMac.AddOperation(new RFInputPowerRangeAssignOperation());
            }
        }
        /// <summary>
        /// Handles the UpdateDiagAcqData event to restart the measurment as required.
        /// </summary>
        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            // Casting to IDiagAcq is just for debug.
            IDiagAcq diagAcq = e as IDiagAcq;
            if (diagAcq == null)
            {
                Trace.WriteLine("Invalid event in DIAG:ACQ handler");
                return;
            }

            AbortAndRestart();
        }


        #region Resource handling

        /// <summary>
        /// Prepare the resources for measurement.
        /// </summary>
        public override void PrepareResources()
        {
            // Limit outputs start as a single NaN so queries report no result until the first
            // LimitTest pass fills them.
            base.PrepareResources();

            // limit testing

            m_BandPowerLimitTest.Value = new SAListValue<float>(new float[] { float.NaN });
            m_LimitBandPowers.Value = new SAListValue<float>(new float[] { float.NaN });

            // Scratch arrays are allocated for 79 elements and then resized to zero length;
            // LimitTest resizes them to the actual band count.
            AllocSegment<float>(m_BandPowerLimitTest_Copy, 79);
            AllocSegment<float>(m_LimitBandPowers_Copy, 79);
            m_BandPowerLimitTest_Copy.Resize(0);
            m_LimitBandPowers_Copy.Resize(0);

            m_gateViewXPos = null;
            m_ZeroSpanTrace = null;


            // Both results managers and both engines are prepared whatever the selected method, so
            // a method change needs no new preparation.
            m_acpSweepResultsManager.PrepareResources();
            m_acpFftResultsManager.PrepareResources();

            m_fftMacMeas.PrepareResources();
            m_fftMacMeas.Enabled = true;
            // Completed is subscribed on both engines here and unsubscribed in ReleaseResources.
            // The two must stay paired, or a second subscription would process each completion
            // twice.
            m_fftMacMeas.Completed += OnMacCompleted;

            m_sweepMacMeas.PrepareResources();
            m_sweepMacMeas.Enabled = true;
            m_sweepMacMeas.Completed += OnMacCompleted;           

            _triggerParamEvents.PrepareResources();
        }
        public override void Start()
        {
            // The name lookup returns the rule registered in InitializeDR. The compensated gate
            // length is computed before base.Start, so the following setup sees the current value.
            CompensatedGateLengthDepInfo compDep =
                                             (CompensatedGateLengthDepInfo)DependencyResolver.GetDependencyInfo("CompensatedGateLengthDepInfo");
            compDep.CalculateCompensatedGateLength();
            base.Start();
        }
        /// <summary>
        /// Release Resources.
        /// </summary>
        public override void ReleaseResources()
        {

            // Mirrors PrepareResources: the limit outputs return to a single NaN and the scratch
            // arrays to zero length.
            m_BandPowerLimitTest.Value = new SAListValue<float>(new float[] { float.NaN });
            m_LimitBandPowers.Value = new SAListValue<float>(new float[] { float.NaN });
            m_BandPowerLimitTest_Copy.Resize(0);
            m_LimitBandPowers_Copy.Resize(0);
            
            m_sweepMacMeas.ReleaseResources();
            m_sweepMacMeas.Enabled = false;
            m_sweepMacMeas.Completed -= OnMacCompleted;

            m_fftMacMeas.ReleaseResources();
            m_fftMacMeas.Enabled = false;
            m_fftMacMeas.Completed -= OnMacCompleted;

            
            
            // ZeroSpanTrace
            m_gateViewXPos = null;
            m_ZeroSpanTrace = null;
            // Clears any setting alert raised by the compensated gate length rule and any popup
            // advisory before base cleanup.
            global::Common.DR.DependencyInfo compens =
                                          DependencyResolver.GetDependencyInfo(typeof(CompensatedGateLengthDepInfo));
            ((CompensatedGateLengthDepInfo)compens).ClearSettingAlert();
            if (m_messageService != null)
            {
                m_messageService.ClearPopupAdvisoryMsg();

            }
            m_acpSweepResultsManager.ReleaseResources();
            m_acpFftResultsManager.ReleaseResources();
            
            base.ReleaseResources();
        }

        #endregion // Resource Handling

        #region  Measurement MAC related

       
        /// <summary>
        /// Sets up the MAC engine for the selected measurement method.
        /// </summary>
        protected override void OnSetup()
        {
            // Sweep setup runs in three phases. Engine parameters are set under the data lock,
            // then auto attenuation and triggers with the lock released, then attenuation, gate
            // and diag settings under the lock before the assistant and engine Setup.
            if ((BluetoothEnums.MeasureMethod)this.m_measMethod.Value == BluetoothEnums.MeasureMethod.Sweep)
            {  
                lock (Keysight.SA.Data.DataObject.SyncRoot)
                {
                    // Starts from set point 0, with the channel count taken from the number of set
                    // points.
                    m_sweepMacMeas.IndexToExecute = 0;
                    m_sweepMacMeas.TotalChannel = _numSetPoints.Value;
                    
                    // Set Up Parameters
                    this.SetupSweepMacParameters();
                    this.SetupSweepIFBwParameters();

                    this.SetupSweepIFGain();
                }

                // Runs between the two locked blocks. The helper acquisition inside it executes
                // without the data lock held, and DoAutoAttenation takes the lock only around its
                // own parameter reads and writes.
                this.SetupSweepAutoAttenAndTriggerParams();
                
                lock (Keysight.SA.Data.DataObject.SyncRoot)
                {
                    this.SetupSweepAttenParameters();
                    this.SetupSweepMacGateParams();

                    // Communicate to Physics engine.
                    this.SetupSweepDiagAcqParams();

                    m_setupAssistantSweepMac.Run();

                    m_sweepMacMeas.Setup();
                    // After sweep setup the gate view trace holder has EnableUnseenTrace turned
                    // off.
                    m_gateViewTraceHolder.EnableUnseenTrace = false;

                }
            }
            else
            {
                // Sets FFT parameters, including auto ranging and triggers, with its own locking.
                // Engine Setup must come before the sample rate is read, and the sample rate
                // before MemoryLimitCheck.
                this.SetFftParametersToMac();
                lock (Keysight.SA.Data.DataObject.SyncRoot)
                {
                    m_setupAssistantFftMac.Run();

                    m_fftMacMeas.Setup();
                    m_SampleRate.Value = IFBwUtilities.GetSampleRate(m_fftMacMeas.SampleInterval);

                    this.MemoryLimitCheck();
                }


            }
            // Both autoscale requests are cleared after every setup, whichever method ran.
            m_DoYAutoScale_RF.Value = false;
            m_DoYAutoScale_FFT.Value = false;
        }

        /// <summary>
        /// Executes the MAC engine.
        /// </summary>
        protected override void OnAcquisition()
        {
            if ((BluetoothEnums.MeasureMethod)this.m_measMethod.Value == BluetoothEnums.MeasureMethod.Sweep)
            {
                // With a single set point the counter value is passed as the engine index
                // unchanged. With several set points it is shifted down by one, so counter 3
                // selects index 2.
                if (_numSetPoints.Value == 1)
                {
                    m_sweepMacMeas.IndexToExecute = _setPointCounter.Value; // default measurements configuration
                }
                else
                {
                    m_sweepMacMeas.IndexToExecute = _setPointCounter.Value - 1;
                }
                m_sweepMacMeas.Execute();

            }
            else
            {
                // The engine receives a 1-based average count: counter 0 becomes count 1.
                m_fftMacMeas.AverageNumber = _averageNumber.Value;
                m_fftMacMeas.AverageCount = _averageCounter.Value + 1;
                m_fftMacMeas.Execute();
            }
        }

        private void OnMacCompleted(object sender, EventArgs e)
        {
            // Runs for whichever engine completed. It only marks a fresh result and requests
            // processing; the result pull happens in OnProcessResults.
            m_JustDidAcq = true;
            SignalMeasControlEv(MeasControlEv.MeasProcessResult);
        }

        private void SweepCompleted(object sender, EventArgs e)
        {
            m_JustDidAcq = true;
            this.SignalMeasControlEv(MeasControlEv.MeasProcessResult);
        }

        /// <summary>
        /// Called to process the results.
        /// </summary>
        protected override void OnProcessResults()
        {
            // The whole pass runs under the data lock so results, limits and the dirty marker
            // change together.
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                // Only a fresh acquisition pulls engine status bits and results. A reprocess
                // request goes straight to the limit test on the existing powers.
                if ((bool)m_JustDidAcq)
                {
                    m_JustDidAcq = false;
                    if ((BluetoothEnums.MeasureMethod)this.m_measMethod.Value == BluetoothEnums.MeasureMethod.Sweep)
                    {
                        this._statusBitsManager.SetStatusBits(m_sweepMacMeas.StatusBits);
                        // The gate view trace is copied before the results manager pulls the sweep
                        // results.
                        if (m_gateView.Value)
                        {
                            GateViewCompleted();
                        }
                        m_acpSweepResultsManager.GetResultsOnMacComplete();
                    }
                    else
                    {
                        _statusBitsManager.SetStatusBits(m_fftMacMeas.StatusBits);
                        m_acpFftResultsManager.GetResultsOnMacComplete();
                    }
                    // Do temporary average.
                    DoAverage();
                }

                // Do Limit Test.
                LimitTest();
                                
                // Cleared after every pass, so markers flagged dirty by restarts are treated as
                // current once results are processed.
                IBooleanParameter dirtyMarker = _dataDictionary["DirtyMarker"] as IBooleanParameter;
                dirtyMarker.Value = false;
                ResultsUpdated = true;

            }
        }
        /// <summary>
        /// Copies the engine's zero-span trace into the gate view holder. X positions are evenly
        /// spaced from 0 to the gate sweep time: 5 points over 1 ms give 0, 0.25, 0.5, 0.75 and 1
        /// ms.
        /// </summary>
        private void GateViewCompleted()
        {
            // Trace Drawing
            m_gateViewTraceHolder.DataAmount = m_sweepMacMeas.ZeroSpanTrace.Count;
            m_gateViewTraceHolder.NumberOfValidPoints = m_sweepMacMeas.ZeroSpanTrace.Count;

            // Update X Axis
            int dataLength = m_sweepMacMeas.ZeroSpanTrace.Count;
            // Arrays are reused when the point count is unchanged, so the holder keeps the same
            // array objects between passes.
            if (m_gateViewXPos == null || m_gateViewXPos.Length != dataLength)
                m_gateViewXPos = new double[dataLength];

            for (int i = 0; i < dataLength; i++)
            {
                m_gateViewXPos[i] = i * (m_gateSweepTime.Value / (dataLength - 1));
            }
            m_gateViewTraceHolder.TraceIndex = m_gateViewXPos;

            // Update Trace Y Axis
            if (m_ZeroSpanTrace == null || m_ZeroSpanTrace.Length != m_sweepMacMeas.ZeroSpanTrace.Count)
                m_ZeroSpanTrace = new double[m_sweepMacMeas.ZeroSpanTrace.Count];
            for (int i = 0; i < m_sweepMacMeas.ZeroSpanTrace.Count; i++)
            {
                m_ZeroSpanTrace[i] = m_sweepMacMeas.ZeroSpanTrace[i];         
            }
            m_gateViewTraceHolder.Trace = m_ZeroSpanTrace;
            m_gateViewTraceHolder.SweepTime = m_sweepMacMeas.GateViewSweepTime;

        }

        /// <summary>
        /// Called when the processing results are invalid.
        /// </summary>
        protected override void OnMeasInvalidProcessResults()
        {

        }

        /// <summary>
        /// Executes when the measurement is stopped.
        /// </summary>
        /// <param name="lastState">The current state of the measurement before it is stopped.</param>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // Both engines are aborted whichever method is selected.
            if ((BluetoothEnums.MeasureMethod)this.m_measMethod.Value == BluetoothEnums.MeasureMethod.Sweep)
            {
                m_sweepMacMeas.Abort();
                m_fftMacMeas.Abort();
            }
            else
            {
                m_sweepMacMeas.Abort();
                m_fftMacMeas.Abort();
            }
        }


        private void SetupSweepMacParameters()
        {
            // The engine span is fixed at 0, and that same 0 is the span passed to
            // OptimalSweepType below.
            m_sweepMacMeas.TxFrequency = (_dataDictionary.SafeGet<IFrequencyParameter>("TxFrequency")).Value;
            m_sweepMacMeas.StartFrequency = (_dataDictionary.SafeGet<IFrequencyParameter>("StartFrequency")).Value;
            m_sweepMacMeas.Span = 0;
            
            m_sweepMacMeas.SweepTime = (_dataDictionary.SafeGet<ITimeParameter>("Sweep Time")).Value;
            m_sweepMacMeas.DataAmount = (_dataDictionary.SafeGet<IIntParameter>("Sweep Points")).Value;



            IEnumParameter dataParamDetType = (IEnumParameter)_dataDictionary.SafeGet("Detector");
            // Maps the UI detector to the engine detector; any unlisted value falls back to
            // Normal.
            switch ((Detector)dataParamDetType.Value)
            {
                case Detector.Average:
                    m_sweepMacMeas.DetectorMode = PhysicsEnums.DetectorMode.Average;
                    break;
                case Detector.Peak:
                    m_sweepMacMeas.DetectorMode = PhysicsEnums.DetectorMode.Peak;
                    break;
                case Detector.Sample:
                    m_sweepMacMeas.DetectorMode = PhysicsEnums.DetectorMode.Sample;
                    break;
                case Detector.Normal:
                    m_sweepMacMeas.DetectorMode = PhysicsEnums.DetectorMode.Normal;
                    break;
                case Detector.Negative:
                    m_sweepMacMeas.DetectorMode = PhysicsEnums.DetectorMode.Negative;
                    break;
                default:
                    m_sweepMacMeas.DetectorMode = PhysicsEnums.DetectorMode.Normal;
                    break;
            }


            m_sweepMacMeas.MaxHoldNum = ((IParameter<int>)
                (IIntParameter)_dataDictionary.SafeGet("SweepNum")).Value;
            m_sweepMacMeas.ResolutionBW = ((IParameter<double>)
                (IFrequencyParameter)_dataDictionary.SafeGet("Resolution Band Width")).Value;

            // Gaussian shape sends "Gaussian"; every other shape sends "Flattop".
            if ((PhysicsEnums.RBWType)((IDataObject)
                ((IEnumParameter)_dataDictionary.SafeGet("Resolution BW Shape"))).Value == PhysicsEnums.RBWType.Gaussian)
            {
                m_sweepMacMeas.ResolutionBWType = "Gaussian";
            }
            else
            {
                m_sweepMacMeas.ResolutionBWType = "Flattop";
            }
            m_sweepMacMeas.VideoBW = (_dataDictionary.SafeGet<IFrequencyParameter>("Video Bandwidth")).Value;
            // Trace type selects the average type
            if (m_TraceType.Value.Equals(TraceType.Normal))
            {
                m_sweepMacMeas.AverageType = MAC.AverageTypeSelection.None;

            }
            else if (m_TraceType.Value.Equals(TraceType.MaxHold))
            {
                m_sweepMacMeas.AverageType = MAC.AverageTypeSelection.MaxHold;
            }
            else if (m_TraceType.Value.Equals(TraceType.MinHold))
            {
                m_sweepMacMeas.AverageType = MAC.AverageTypeSelection.MinHold;

            }
            else if (m_TraceType.Value.Equals(TraceType.Average))
            {
                m_sweepMacMeas.AverageType = MAC.AverageTypeSelection.Power;
            }
            m_sweepMacMeas.Average_State = _averageState.Value;
           

            // call common functions to set bw-dependent params based on sweepType decision
            IEnumParameter rbwShape = (IEnumParameter)_dataDictionary.SafeGet("Resolution BW Shape");
            // Acquisition Method
            // Force "Normal" if gate state is ON (can't use FFT Sweep with gate)
            if (m_gateState.Value)
            {
                // With the gate on, the sweep type is forced to Analog. Otherwise the rule picks
                // the type from span, sweep time, RBW, filter shape and detector.
                m_sweepType.Value = BriroDor.Types.AcquisitionTech.Analog;
            }
            else
            {
                m_sweepType.Value = BriroDor.GPSA.Rules.SweepTypeRule.OptimalSweepType(
                                           m_sweepMacMeas.Span,
                                           m_sweepMacMeas.SweepTime,
                                           m_sweepMacMeas.ResolutionBW,
                                           (BriroDor.GPSA.RbwShape)rbwShape.Value,
                                           (BriroDor.Types.Detector)dataParamDetType.Value,
                                           BriroDor.GPSA.SwpTypeAutoRule.AutoB,
                                           false);

            }

           

            DataAccessor platformDB = _dataDictionary.SafeGet<DataAccessor>("PlatformDatabase");
            IIntParameter phNosPoints = DataDictionary["Phase Noise Opt"] as IIntParameter;
            // The LO mode is set only when a "Phase Noise Opt" parameter exists. The mapping uses
            // the sweep type chosen just above, so this step must follow it.
            if (phNosPoints != null)
            {
                ILoMapping SiteLoMappingTable = (ILoMapping)platformDB["LOMapping"];
                LOMode inputLoMode = SiteLoMappingTable.Mapping(
                                                phNosPoints.Value,
                                                (AcquisitionTech)m_sweepType.Value,
                                                m_span.Value,
                                                double.NaN,
                                                PNOMappingTable.Normal);
                
                m_sweepMacMeas.LOMode = BriroDor.MAC.MacEnumConverter.ToMacEnum(inputLoMode);

            }  
            
        }

        #region Setup MAC Parameters
        private void SetupSweepIFBwParameters()
        {
            IFPathSelection ifPath = (IFPathSelection)_dataDictionary.SafeGet<IEnumParameter>("IFPathSelection").Value;
            // Arbitrary sample rate is requested on the engine only when the IF path selection is
            // Arbitrary.
            if (ifPath == IFPathSelection.Arbitrary)
            {
                m_sweepMacMeas.ArbitrarySampleRate = true;
            }
        }
       
        private void SetupSweepAttenParameters()
        {
            IBooleanParameter dataParamIntPre = (IBooleanParameter)DataDictionary.SafeGet("Internal Preamp");
            IEnumParameter dataParamIntPreBand = (IEnumParameter)DataDictionary.SafeGet("Internal Preamp Band");

            PhysicsEnums.PreAmpMode preAmpMode;
            // Preamp on maps the band to low or high band mode. An unknown band asserts in debug
            // builds and falls back to Off.
            if (dataParamIntPre.Value)
            {
                PreampBand band = (PreampBand)(dataParamIntPreBand.Value);
                switch (band)
                {
                    case PreampBand.Low:
                        preAmpMode = PhysicsEnums.PreAmpMode.OnLowBand;
                        break;
                    case PreampBand.High:
                        preAmpMode = PhysicsEnums.PreAmpMode.OnHighBand;
                        break;
                    default:
                        Debug.Assert(false, "Unknown type of PreampBand received in AcpMeasurement.");
                        preAmpMode = PhysicsEnums.PreAmpMode.Off;
                        break;
                }
            }
            else
            {
                preAmpMode = PhysicsEnums.PreAmpMode.Off;
            }

            // Attenuation values are read after SetupSweepAutoAttenAndTriggerParams, so they
            // include any values the auto attenuation rules produced.
            m_sweepMacMeas.PreSelectorOffset = DDUtil.ExtractDoubleVal(DataDictionary, "Preselector Adjust");
            m_sweepMacMeas.MechanicalAttenuation = DDUtil.ExtractDoubleVal(DataDictionary, "Mechanical Atten");
            m_sweepMacMeas.ElectricalAttenuationBypass = DDUtil.ExtractBoolVal(_dataDictionary, "Electrical Atten Bypass");
            m_sweepMacMeas.ElectricalAttenuation = DDUtil.ExtractDoubleVal(DataDictionary, "Electrical Atten");

            m_sweepMacMeas.PreAmpMode = preAmpMode;
            m_sweepMacMeas.AmplitudeAdjustment =
                           InputOutputUtility.GetExtGainValue(DataDictionary, false);
            m_sweepMacMeas.FeGain = m_FeGain.Value;
			m_sweepMacMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;
			m_sweepMacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);
        }
        private void SetupSweepIFGain()
        {
            IBooleanParameter dataParamIfGain = (IBooleanParameter)DataDictionary.SafeGet("IFGain");
            if (dataParamIfGain.Value)
            {
                m_sweepMacMeas.IFGain = true;
            }
            else
            {
                m_sweepMacMeas.IFGain = false;
            }
        }
        #region GateView -7/29/09-
        private void SetupSweepMacTriggerParams()
        {

            IMacEngine phyIQMeas = m_sweepMacMeas;
            IDoubleParameter rfBurstPowerLevel = _dataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
            if (null == rfBurstPowerLevel || rfBurstPowerLevel.Value < -900.0 || rfBurstPowerLevel.Value > 30.0)
                BriroDor.Measurements.Misc.TriggerUtils.SetMacParameters(phyIQMeas, _dataDictionary);
            else
                BriroDor.Measurements.Misc.TriggerUtils.SetMacParameters(phyIQMeas, _dataDictionary, rfBurstPowerLevel.Value);

            if (((m_sweepMacMeas.TriggerSource == Types.TriggerSource.RFBurst)
                && _dataDictionary.SafeGet<IBooleanParameter>("RFBurst Trigger Zero Span Delay Comp").Value)
                || ((m_sweepMacMeas.TriggerSource == Types.TriggerSource.External1)
                && _dataDictionary.SafeGet<IBooleanParameter>("External1 Trigger Zero Span Delay Comp").Value)
                || ((m_sweepMacMeas.TriggerSource == Types.TriggerSource.External2)
                && _dataDictionary.SafeGet<IBooleanParameter>("External2 Trigger Zero Span Delay Comp").Value))
            {
                m_sweepMacMeas.ZeroSpanTrigDelayCompensation = true;
            }
            else
            {
                m_sweepMacMeas.ZeroSpanTrigDelayCompensation = false;
            }
        }
        #endregion -7/29/09-
        /// <summary>
        /// Setups the Gate parameters to the MAC.
        /// </summary>
        private void SetupSweepMacGateParams()
        {
            // Copies gate settings to the sweep engine. Holdoff, holdoff auto and delay
            // compensation are copied only when present in the dictionary.
            m_sweepMacMeas.GateView = m_gateView.Value;
            m_sweepMacMeas.GateViewSweepTime = m_gateSweepTime.Value;

            m_sweepMacMeas.GateState = m_gateState.Value;
            m_sweepMacMeas.GateDelay = m_gateDelay.Value;
            m_sweepMacMeas.GateLength = m_gateLength.Value;

            ITimeParameter gateHoldoff = DataDictionary.SafeGet("GateHoldoff") as ITimeParameter;
            if (gateHoldoff != null)
            {
                m_sweepMacMeas.GateHoldoff = gateHoldoff.Value;
            }
            IBooleanParameter gateHoldoffAuto = DataDictionary.SafeGet("GateHoldoffAuto") as IBooleanParameter;
            if (gateHoldoffAuto != null)
            {
                m_sweepMacMeas.GateHoldoffAuto = gateHoldoffAuto.Value;
            }
            IEnumParameter gateDelayComp = DataDictionary.SafeGet("GateDelayCompensation") as IEnumParameter;
            if (gateDelayComp != null)
            {
                switch ((BriroDor.Types.GateDelayCompensation)gateDelayComp.Value)
                {
                    case BriroDor.Types.GateDelayCompensation.CompensationOff:
                        m_sweepMacMeas.GateDelayCompensation = PhysicsEnums.PhysicsGateDelayCompensation.Off;
                        break;
                    case BriroDor.Types.GateDelayCompensation.CompensationCenter:
                        m_sweepMacMeas.GateDelayCompensation = PhysicsEnums.PhysicsGateDelayCompensation.Center;
                        break;
                    case BriroDor.Types.GateDelayCompensation.CompensationEdge:
                        m_sweepMacMeas.GateDelayCompensation = PhysicsEnums.PhysicsGateDelayCompensation.Edge;
                        break;
                }
            }

            // Maps the gate source. External 2 reads element 1 and External 1 reads element 0 of
            // the external trigger level array. A source not listed leaves the engine's gate
            // source and level unchanged.
            switch ((BriroDor.Types.TriggerSource)m_gateSource.Value)
            {
                case BriroDor.Types.TriggerSource.External2:
                    m_sweepMacMeas.GateSource = PhysicsEnums.GateSource.Trigger2;
                    // Level
                    m_sweepMacMeas.GateLevel = (_dataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level"))[1].Value;
                    break;
                case BriroDor.Types.TriggerSource.External1:
                    m_sweepMacMeas.GateSource = PhysicsEnums.GateSource.Trigger1;
                    // Level
                    m_sweepMacMeas.GateLevel = (_dataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level"))[0].Value;
                    break;
                case BriroDor.Types.TriggerSource.Line:
                    m_sweepMacMeas.GateSource = PhysicsEnums.GateSource.Line;
                    break;
                case BriroDor.Types.TriggerSource.FramePeriod:
                    m_sweepMacMeas.GateSource = PhysicsEnums.GateSource.PeriodicTimer;
                    // Periodic Timer data.
                    IEnumParameter syncSource = _dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
                    // For the periodic timer, the sync source decides which trigger level becomes
                    // the gate level. Off leaves the gate level untouched.
                    switch ((BriroDor.Types.PeriodTrigSyncSource)syncSource.Value)
                    {
                        case BriroDor.Types.PeriodTrigSyncSource.Off:
                            m_sweepMacMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.Off;
                            break;
                        case BriroDor.Types.PeriodTrigSyncSource.External1:
                            m_sweepMacMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.External1;
                            m_sweepMacMeas.GateLevel = _dataDictionary.SafeGet<IDoubleParameter>("External1 Trigger Level").Value;
                            break;
                        case BriroDor.Types.PeriodTrigSyncSource.External2:
                            m_sweepMacMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.External2;
                            m_sweepMacMeas.GateLevel = _dataDictionary.SafeGet<IDoubleParameter>("External2 Trigger Level").Value;
                            break;
                        case BriroDor.Types.PeriodTrigSyncSource.RFBurst:
                            m_sweepMacMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.RFBurst;
                            m_sweepMacMeas.GateLevel = _dataDictionary.SafeGet<IDoubleParameter>("RFBurst Trigger Level Abs").Value;
                            break;
                        default:
                            m_sweepMacMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.Off;
                            break;
                    }
                    m_sweepMacMeas.FrameTriggerPeriod = (_dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period")).Value;
                    ITimeParameter offsetSave = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI Save");
                    ITimeParameter offset = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI");
                    // The one-time frame offset is the sum of the offset and its saved value: 10
                    // µs plus 5 µs gives 15 µs.
                    m_sweepMacMeas.FrameTriggerOffsetOnce = offset.Value + offsetSave.Value;
                    break;
                case BriroDor.Types.TriggerSource.RFBurst:
                    m_sweepMacMeas.GateSource = PhysicsEnums.GateSource.RFBurst;
                    // Level
                    m_sweepMacMeas.GateLevel = (_dataDictionary.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs")).Value;
                    break;
                case BriroDor.Types.TriggerSource.Video:
                    m_sweepMacMeas.GateSource = PhysicsEnums.GateSource.Video;
                    // Level
                    m_sweepMacMeas.GateLevel = (_dataDictionary.SafeGet<IAmplitudeParameter>("Video Trigger Level")).Value;
                    break;
            }
            // Unlisted gate control or polarity values leave the engine's previous setting.
            switch ((BriroDor.Types.GateControl)m_gateControl.Value)
            {
                case BriroDor.Types.GateControl.Edge:
                    m_sweepMacMeas.GateControl = Types.GateControl.Edge;
                    break;
                case BriroDor.Types.GateControl.Level:
                    m_sweepMacMeas.GateControl = Types.GateControl.Level;
                    break;
            }
            switch ((BriroDor.Types.Slope)m_gatePolarity.Value)
            {
                case BriroDor.Types.Slope.Positive:
                    m_sweepMacMeas.GatePolarity = PhysicsEnums.GatePolarity.Positive;
                    break;
                case BriroDor.Types.Slope.Negative:
                    m_sweepMacMeas.GatePolarity = PhysicsEnums.GatePolarity.Negative;
                    break;
            }
        }


        /// <summary>
        /// Setups the Physics engine's DiagAcq Paramters.
        /// </summary>
        private void SetupSweepDiagAcqParams()
        {

            // Copies the diag acquisition data source to the sweep engine and mirrors it onto the
            // shared sweep engine when that exists.
            BriroDor.MAC.PhysicsEnums.SimulationType dataType =
                (BriroDor.MAC.PhysicsEnums.SimulationType)DDUtil.ExtractEnumVal(DataDictionary, "DiagAcq_PhysicsSourceSimulationType");
            string dataString = (_dataDictionary.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation)).Value;
            BriroDor.MAC.PhysicsEnums.LocationType locType =
                (BriroDor.MAC.PhysicsEnums.LocationType)DDUtil.ExtractEnumVal(DataDictionary, "DiagAcq_PhysicsSourceLocationType");

            m_sweepMacMeas.DataSourceSimulationType = dataType;
            m_sweepMacMeas.DataSourceLocation = dataString;
            m_sweepMacMeas.DataSourceLocationType = locType;

            if (m_commonSweepAcq != null)
            {
                m_commonSweepAcq.Variables["DataSourceSimulationType"].Value = dataType;
                m_commonSweepAcq.Variables["DataSourceLocation"].Value = dataString;
                m_commonSweepAcq.Variables["DataSourceLocationType"].Value = locType;
            }
        }

        /// <summary>
        /// Handle setup related to auto attenuation and triggering.
        /// </summary>
        private void SetupSweepAutoAttenAndTriggerParams()
        {
            // Starts from the stored detected peak level. Front-end gain mode Off runs auto
            // attenuation. Any mode other than Off or Manual runs power ranging and then front-end
            // gain when available, so the front-end gain result wins when both run. Manual keeps
            // the stored level.
            double presetDetectedPowerLevelInRFBurstRel = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");


            if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Off)
            {
                presetDetectedPowerLevelInRFBurstRel = AutoAtten();
            }
            else if ((ManualAutoOff)m_FeGainMode.Value != ManualAutoOff.Manual)
            {
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    presetDetectedPowerLevelInRFBurstRel = AutoPowerRanging();
                }
                if (IoUtils.AutoFeGainAvailable())
                {
                    presetDetectedPowerLevelInRFBurstRel = AutoFeGain(); 
                }

            }              

           
            // The peak level chosen above is passed into the trigger setup, so trigger levels
            // track the latest ranging result.
            TriggerUtils.SetMacParameters(m_sweepMacMeas, this.DataDictionary,
                                          presetDetectedPowerLevelInRFBurstRel);
            
            TriggerSource triggerSource = (TriggerSource)_dataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value;


            // Zero-span delay compensation is on only when the active trigger source is RF burst,
            // External 1 or External 2 and that source's compensation flag is set.
            if ((triggerSource == TriggerSource.RFBurst)
                && _dataDictionary.SafeGet<IBooleanParameter>("RFBurst Trigger Zero Span Delay Comp").Value
                                            || ((triggerSource == TriggerSource.External1)
                && _dataDictionary.SafeGet<IBooleanParameter>("External1 Trigger Zero Span Delay Comp").Value)
                                            || ((triggerSource == TriggerSource.External2)
                && _dataDictionary.SafeGet<IBooleanParameter>("External2 Trigger Zero Span Delay Comp").Value))
            {
                m_sweepMacMeas.ZeroSpanTrigDelayCompensation = true;
            }
            else
            {
                m_sweepMacMeas.ZeroSpanTrigDelayCompensation = false;
            }

        }

        /// <summary>
        /// Do auto attenuation maintenance, and return the attenuation value
        /// from the operation.
        /// </summary>
        /// <returns></returns>
        protected double AutoAtten()
        {
            DataAccessor dv = base.DataDictionary.SafeGet<DataAccessor>("PlatformDatabase");

            IBooleanParameter ElecAttenAvailable = base.DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            IBooleanParameter ElecAttenAutoManual = base.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            IBooleanParameter IntPreamp = base.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter PreAdjustAtten = base.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            IBooleanParameter AlwaysDoAutoAtten = base.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

            // Whether to run is decided from the platform table, electrical attenuation
            // availability and state, the force flag, the pre-adjust method, the preamp and the
            // auto ranging flag.
            bool doAutoAtten = AttenParamFactory.AutoAttenRequired(dv,
                ElecAttenAvailable.Value,  ElecAttenAutoManual.Value, AlwaysDoAutoAtten.Value, (PreAdjustAttenMethod)PreAdjustAtten.Value, IntPreamp.Value, m_isAutoRangingEnabled);


            double peakPower;
            if (doAutoAtten)
            {
                AttenCombinationType combType = AttenParamFactory.GetAttenCombinationType(ElecAttenAvailable.Value, ElecAttenAutoManual.Value, AlwaysDoAutoAtten.Value, (PreAdjustAttenMethod)PreAdjustAtten.Value);
                peakPower = DoAutoAttenation(combType);
                // The force flag is cleared only after an actual run, so a forced request stays
                // pending until auto attenuation executes.
                AlwaysDoAutoAtten.Value = false;
            }
            else
            {
                // Get the Peak Power level from the trigger level
                peakPower = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            }
            return peakPower;
        }

        /// <summary>
        /// Loads frequency, starting mechanical attenuation, IF gain, peak-to-mean ratio and
        /// external gain under the lock. It then runs a fixed zero-span sample-detector acquisition
        /// with 8 MHz RBW, 50 MHz VBW and 100 ms sweep time, and returns the measured peak power.
        /// </summary>
        private double DoAutoAttenation(AttenCombinationType attCombType)
        {
            lock (DataObject.SyncRoot)
            {
                m_autoAttenMop.CentFreq = DDUtil.ExtractDoubleVal(_dataDictionary, "TxFrequency");
                m_autoAttenMop.MAttenInitValue = DDUtil.ExtractDoubleVal(_dataDictionary, "Mechanical Atten");
                m_autoAttenMop.IfGainHigh = DDUtil.ExtractBoolVal(DataDictionary, "IFGain");
                m_autoAttenMop.PeakToMeanRatio = DDUtil.ExtractDoubleVal(_dataDictionary, "Peak To Mean Ratio For Standard");

                m_autoAttenMop.AmplitudeAdjustment =
                    InputOutputUtility.GetExtGainValue(_dataDictionary, false);
            }
            // Now run the atten calibration
            m_autoAttenMop.AcqDataType = AcquisitionDataType.SweptBuckets;
            m_autoAttenMop.Rbw = 8 * 1000000; // 8 MHz
            m_autoAttenMop.Vbw = 50 * 1000000; // 50 MHz
            m_autoAttenMop.SweepTime = 100 * 0.001;  // 100ms
            m_autoAttenMop.Span = 0;
            m_autoAttenMop.DetectorMode = PhysicsEnums.DetectorMode.Sample;
            m_autoAttenMop.AttenCombination = attCombType;
            m_autoAttenMop.IsDitherOn = false;
            m_autoAttenMop.IsPartialCalc = false;
            m_autoAttenMop.PowerSearchMode = PowerSearchModeType.modePEAK;
            m_autoAttenMop.RangeType = AttenRangeType.ADCClip;

            AutoAttenuator.AttenAndMaxPowerValueResult result = m_autoAttenMop.Operate();
            lock (DataObject.SyncRoot)
            {
                IEnumParameter PreAdjustAtten = base.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
                IBooleanParameter AlwaysDoAutoAtten = base.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

                // Calculated attenuation values are stored only when the pre-adjust method is not
                // NoAttenAdjust or the force flag is set.
                if (!PreAdjustAtten.Value.Equals(PreAdjustAttenMethod.NoAttenAdjust) || AlwaysDoAutoAtten.Value)
                {
                    base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue").Value = result.EAttenValue;
                    base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue").Value = result.MAttenValue;
                }

                return result.PeakPower;
            }

        }
        private double AutoPowerRanging()
        {
            // get a copy of the platformDb
            DataAccessor dv = base.DataDictionary.SafeGet<DataAccessor>("PlatformDatabase");

            IEnumParameter PreAdjustAtten = base.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            IBooleanParameter AlwaysDoAutoAtten = base.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

            // Decides from the platform table, the force flag, the pre-adjust method and the auto
            // ranging flag. Otherwise it mirrors AutoAtten: it clears the flag after running and
            // falls back to the stored detected level.
            bool doAutoRanging = AttenParamFactory.AutoPowerRangingRequired(dv,
               AlwaysDoAutoAtten.Value, (PreAdjustAttenMethod)PreAdjustAtten.Value, m_isAutoRangingEnabled);

            double peakPower;
            if (doAutoRanging)
            {
                peakPower = DoPowerRanging();
                AlwaysDoAutoAtten.Value = false;
            }
            else
            {
                // Get the Peak Power level from the trigger level
                peakPower = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            }
            return peakPower;
        }
        private double DoPowerRanging()
        {
            // calculate power ranging values.
            AutoPowerRanging.AutoRangeResults results;
            lock (DataObject.SyncRoot)
            {
                // Execute auto-ranging
                double ifbw = Math.Min((double)m_platformDB["MaxIFBW"], m_span.Value);
                m_autoPowerRangingMop.GeneralSetup(MeasMode.BLUETOOTH,
                                               base.DataDictionary.SafeGetValue<double>("Center Frequency"),
                                               base.DataDictionary.SafeGetValue<bool>("IFGain"),
                                               ifbw);
                // Now run the atten calibration
                m_autoPowerRangingMop.AcquisitionTime = 5E-3; // 5ms
                m_autoPowerRangingMop.PeakPower = base.DataDictionary.SafeGetValue<double>("RangeInDbm");
            }

            // Operate runs outside the lock. The resulting peak power is stored as the calculated
            // input power range and also returned.
            results = m_autoPowerRangingMop.Operate();
            DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange").Value = results.PeakPower;
            return results.PeakPower;
        }

        protected double AutoFeGain()
        {
            // Debug-only check; release builds would fail at the GeneralSetup call when the helper
            // was never created.
            AssertUtil.DebugAssert("AutoFeGain", m_AutoFeGainMop != null, "m_AutoFeGainMop is null");

            double peakPower;

            lock (DataObject.SyncRoot)
            {
                m_AutoFeGainMop.GeneralSetup(
                    MeasMode.BLUETOOTH,
                    DDUtil.ExtractDoubleVal(_dataDictionary, "TxFrequency"),
                    DDUtil.ExtractBoolVal(_dataDictionary, "IFGain"),
                    InputOutputUtility.GetExtGainValue(_dataDictionary, false),
                    106000);

            }

          
            // Operate runs outside the data lock. The resulting gain and adapter preamp state are
            // then written straight to their parameters.
            AutoFeGain.AutoRangeResults result = m_AutoFeGainMop.Operate();
           
            bool success = result.RangeSuccess;
            m_FeGain.Value = result.FeGain;
            m_MPAdapterPreamp.Value = result.MpaPreAmpState;
            peakPower = result.PeakPower;      
            return peakPower;
        }
        #endregion // Setup MAC Parameters


        /// <summary>
        ///The fft measurement parameters config
        /// </summary>
        private void SetFftParametersToMac()
        {
            // IF bandwidth setup runs first, because it sets the IF bandwidth, channel count and
            // span that the rest of the FFT setup uses.
            lock (DataObject.SyncRoot)
            {
                SetupFftIFBwParameters();
                m_fftMacMeas.TxFrequency = (_dataDictionary.SafeGet<IFrequencyParameter>("TxFrequency")).Value;
                m_fftMacMeas.StartFrequency = (_dataDictionary.SafeGet<IFrequencyParameter>("StartFrequency")).Value;
                //FFT Measurement method
                m_fftMacMeas.FftMeasMethod = (BTAcpEnums.FftMeasureMethod)(_dataDictionary.SafeGet<IEnumParameter>("FftMeasMethod")).Value;
                //Detect Type
                m_fftMacMeas.DetectType = (BTAcpEnums.DetectType)(_dataDictionary.SafeGet<IEnumParameter>("DetectType")).Value;
                //Fft Overlap
                m_fftMacMeas.FftOverlapFactor = 0.01 * (_dataDictionary.SafeGet<IDoubleParameter>("FftOverlapFactor")).Value;
                

                //average types
                if (m_TraceType.Value.Equals(TraceType.Normal))
                {
                    m_fftMacMeas.AverageType = MAC.AverageTypeSelection.None;

                }
                else if (m_TraceType.Value.Equals(TraceType.MaxHold))
                {
                    m_fftMacMeas.AverageType = MAC.AverageTypeSelection.MaxHold;
                }
                else if (m_TraceType.Value.Equals(TraceType.MinHold))
                {
                    m_fftMacMeas.AverageType = MAC.AverageTypeSelection.MinHold;

                }
                else if (m_TraceType.Value.Equals(TraceType.Average))
                {
                    m_fftMacMeas.AverageType = MAC.AverageTypeSelection.Power;
                }


            }
            // An exception from auto ranging or trigger setup is logged and swallowed, and FFT
            // setup continues with the current attenuation values.
            try
            {
                this.SetupFftAutoAttenAndTriggerParams();
            }
            catch (Exception ex)
            {
              MessageLogger.Instance.Publish("TDMarkerYArrayDepInfo.AdjustMarkerY", EventLogEntryType.Error, ex.Message.ToString());
            }
            lock (DataObject.SyncRoot)
            {
                this.SetFftAcqHandlerParameters();
                this.SetupFftDiagAcqParams();
                this.SetupFftIFGain();
            }


        }
        /// <summary>
		/// Setup the auto attenuator to be used. Use the Auto atten mode to calculate IF gain value.
		/// </summary>
        private void SetupFftAutoAttenAndTriggerParams()
        {
            double presetDetectedPowerLevelInRFBurstRel = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");


            if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Off)
            {
                presetDetectedPowerLevelInRFBurstRel = AutoAtten();
            }
            else if ((ManualAutoOff)m_FeGainMode.Value != ManualAutoOff.Manual)
            {
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    presetDetectedPowerLevelInRFBurstRel = AutoPowerRanging();
                }
                if (IoUtils.AutoFeGainAvailable())
                {
                    presetDetectedPowerLevelInRFBurstRel = AutoFeGain();
                }

            }

            TriggerUtils.SetMacParameters(m_fftMacMeas, this.DataDictionary,
                                          presetDetectedPowerLevelInRFBurstRel);
        }
		/// <summary>
		/// Configures the AcqHandler's parameters.
		/// </summary>
        private void SetFftAcqHandlerParameters()
        {

            // Decimation is fixed to manual, with the rate taken from "DecimationRate".
            m_fftMacMeas.Impedance = _dataDictionary.SafeGet<IImpedanceParameter>("Impedance").Value;
            // DiagAcq Params
            m_fftMacMeas.AcquisitionTime = _dataDictionary.SafeGet<ITimeParameter>("BTModeAcqTime").Value;

            m_fftMacMeas.VideoDecimationMode = PhysicsEnums.AutoManual.Manual;
            m_fftMacMeas.VideoDecimation = _dataDictionary.SafeGet<IIntParameter>("DecimationRate").Value;

            m_fftMacMeas.RFCenterFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;


            m_fftMacMeas.PreFilterEnable = PhysicsEnums.PreFilterEnable.Normal;

            m_fftMacMeas.ElecAttenuation = DDUtil.ExtractDoubleVal(DataDictionary, "Electrical Atten");
            m_fftMacMeas.ElecAttBypass = DDUtil.ExtractBoolVal(DataDictionary, "Electrical Atten Bypass");
            m_fftMacMeas.MechAttenuation = DDUtil.ExtractDoubleVal(DataDictionary, "Mechanical Atten");
            m_fftMacMeas.FeGain = m_FeGain.Value;
			m_fftMacMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;

            

            IBooleanParameter dataParamIntPreOn = (IBooleanParameter)DataDictionary.SafeGet("Internal Preamp");
            // Preamp on uses high band mode only for the High band; every other band maps to low
            // band mode.
            if (dataParamIntPreOn.Value == true)
            {
                IEnumParameter dataParamIntPreBand = (IEnumParameter)DataDictionary.SafeGet("Internal Preamp Band");
                PreampBand prBand = (PreampBand)dataParamIntPreBand.Value;
                if (prBand == PreampBand.High)
                {
                    m_fftMacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.OnHighBand;
                }
                else
                {
                    m_fftMacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.OnLowBand;
                }
            }
            else
            {
                m_fftMacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Off;
            }
  
            m_fftMacMeas.PreSelectorOffset = DDUtil.ExtractDoubleVal(DataDictionary, "Preselector Adjust");
            // External gain enters as negative external attenuation: 10 dB of gain becomes -10 dB
            // of attenuation.
            m_fftMacMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(DataDictionary, false);  
        }

        /// <summary>
        /// MAC Diag.
        /// </summary>
        private void SetupFftDiagAcqParams()
        {
            IEnumParameter dataParamType1 = DataDictionary.SafeGet<IEnumParameter>("DiagAcq_PhysicsSourceSimulationType");
            PhysicsEnums.SimulationType dataType = (PhysicsEnums.SimulationType)dataParamType1.Value;
            IStringParameter dataParamString = _dataDictionary.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation);
            string dataString = dataParamString.Value;
            IEnumParameter dataParamType2 = DataDictionary.SafeGet<IEnumParameter>("DiagAcq_PhysicsSourceLocationType");
            PhysicsEnums.LocationType locType = (PhysicsEnums.LocationType)dataParamType2.Value;
            m_fftMacMeas.DataSourceSimulationType = dataType;
            m_fftMacMeas.DataSourceLocation = dataString;
            m_fftMacMeas.DataSourceLocationType = locType;

            if (m_commonSweepAcq != null)
            {
                m_commonSweepAcq.Variables["DataSourceSimulationType"].Value = dataType;
                m_commonSweepAcq.Variables["DataSourceLocation"].Value = dataString;
                m_commonSweepAcq.Variables["DataSourceLocationType"].Value = locType;
            }
        }
        /// <summary>
        /// SUpport methods for Config MAC setups.
        /// </summary>
        private void SetupFftIFBwParameters()
        {
            if (IFPathStateHelpers.IsArbitrarySampleRateAvailable)
            {
                m_fftMacMeas.ArbitrarySampleRate = true;
            }
            m_fftMacMeas.IFTypeAuto = MiscEnums.IFAutomationType.Auto;

            m_fftMacMeas.ChannelFilterShape = PhysicsEnums.ChannelFilterShapeEnum.Normal;

            // The IF bandwidth starts as the smaller of the span and the InfoBw maximum, then is
            // truncated down to an odd number of MHz. With 79 MHz span and a 40 MHz maximum: 40
            // MHz gives bandNum 19, IFBW 39 MHz and 39 channels. A 5 MHz span gives bandNum 2, 5
            // MHz and 5 channels.
            m_fftMacMeas.IFBW = System.Math.Min((_dataDictionary.SafeGet<IFrequencyParameter>("Span")).Value, (_dataDictionary.SafeGet<IFrequencyParameter>("InfoBw")).MaxValue);
            int  bandNum = (int)((m_fftMacMeas.IFBW - 1E6) / 2E6);
            double ifbw = (double)(bandNum * 2E6 + 1E6);
            m_fftMacMeas.IFBW = ifbw;
            m_infoBw.Value = m_fftMacMeas.IFBW;
            m_fftMacMeas.TotalChannel = 2*bandNum+1;
            
            // The span shrinks to the IF bandwidth when wider, so 79 MHz becomes 39 MHz in that
            // example. A span under 1 MHz truncates bandNum to 0, giving a 1 MHz IF bandwidth, one
            // channel and no span change.
            if (m_fftMacMeas.IFBW < m_span.Value)
            {
                m_span.Value = m_fftMacMeas.IFBW;
            }
            m_StartFrequency.Value = m_fftMacMeas.StartFrequency;
            
        }
        #region FFT Mode Setup

        /// <summary>
        /// Setups the IF Gain for setup scenario
        /// </summary>
        private void SetupFftIFGain()
        {
            IBooleanParameter dataParamIfGain = (IBooleanParameter)DataDictionary.SafeGet("IFGain");
            if (dataParamIfGain.Value)
            {
                // The FFT engine takes IF gain as a number, 10 when on and 0 when off, unlike the
                // boolean on the sweep engine.
                m_fftMacMeas.IFGain = 10;
            }
            else
            {
                m_fftMacMeas.IFGain = 0;
            }
        }


        /// <summary>
        /// Memory limit check
        /// </summary>
         private  void MemoryLimitCheck()
        {
            // Required samples are acquisition time times sample rate. Above MaxIQPoints, an
            // out-of-memory error is posted and the time is reduced to (MaxIQPoints - 2) × sample
            // interval × 0.5. For example, 1,000,002 points at 0.1 µs gives 0.05 s, written to
            // both the parameter and the engine.
            ITimeParameter dataParamAcqTime = (ITimeParameter)_dataDictionary["BTModeAcqTime"];
            double newtonsTimeIntervalRatio = m_fftMacMeas.SampleInterval;
            double newAcqSampleRate = m_SampleRate.Value;
            double ret = dataParamAcqTime.Value * newAcqSampleRate;
            if (ret > m_fftMacMeas.MaxIQPoints)
            {
                _messageServiceRef.PostErrorMsg(
                    Keysight.Ccl.Api.ScpiStatusNumber.OutOfMemory,
                    "Memory limit caused Data Acquisition to be truncated");
                double decValue = (double)((m_fftMacMeas.MaxIQPoints - 2) * newtonsTimeIntervalRatio * .5);
                dataParamAcqTime.Value = decValue;
                m_fftMacMeas.AcquisitionTime = decValue;
            }
        }
        #endregion //End FFT Setup Method

        /// <summary>
        /// Delegate returns the data array for various query commands
        /// </summary>
        /// <param name="index">The index of the query subcommand.
        ///                     Zero represents the first query subcommand.
        ///                     Maximum value for index is controlled by 
        ///                     the 'numSubcommands' parameter in MeasReadFetch.</param>
        ///<returns>data for the given subcommand index</returns>

        public SAListValue UpdateMeasReadFetchData(int index)
        {
            // Index 0 returns the raw IQ trace, or a single NaN when the FFT engine has no raw
            // data. Index 1 returns the band powers. Index 2 returns the channel number, the
            // reference power, the plus and minus 1 MHz maxima (NaN when not above -998) and the
            // exception count.
            switch (index)
            {
                // Meas:read?
                case 0:
                    if (m_fftMacMeas.IqRawData != null)
                    {
                        SAListParameter<float> param = _dataDictionary.SafeGet<SAListParameter<float>>("IqRawDataTrace");
                        return param.Value;
                    }
                    else
                    {
                        return new SAListValue(
                            double.NaN);
                    }

                // measure results
                case 1:
                    return m_BandPowers.Value; 

                // measure results
                case 2:
                    return new SAListValue(new double[] {
                             DataDictionary.SafeGet<IDoubleParameter>("ChannelNum").Value,
                             m_TxRefPower.Value > -998.0 ? m_TxRefPower.Value : Double.NaN,
                             m_MaxPos1MHzTxPower.Value > -998.0 ? m_MaxPos1MHzTxPower.Value : Double.NaN,
                             m_MaxNeg1MHzTxPower.Value > -998.0 ? m_MaxNeg1MHzTxPower.Value : Double.NaN,
                             m_MaxNumOfExceptions.Value});
            }
            return null;
        }

        /// <summary>
        /// Return the ChannelNum array.
        /// Called by scpi parser
        /// </summary>
        /// <returns>ChannelNum array</returns>
        internal double[] ScpiIndex3Results()
        {
            // Builds one channel number per MHz of span, starting from the start frequency's
            // offset from 2401450000 Hz in whole MHz. A 2403450000 Hz start with a 5 MHz span
            // gives 2, 3, 4, 5, 6. A span under 1 MHz returns a single NaN.
            IFrequencyParameter start = base.DataDictionary.SafeGet<IFrequencyParameter>("StartFrequency");
            int ChannelNumber = (int)((start.Value - 2401450000) / (1E6));
            int SpanIndex = (int)((m_span.Value) / (1E6));
            double[] indexArray;
            if (SpanIndex > 0)
            {
                indexArray = new double[SpanIndex];
                for (int i = 0; i < SpanIndex; i++)
                {
                    indexArray[i] = (double)ChannelNumber;
                    ChannelNumber++;
                }
                return indexArray;
            }
            else
            {
                double[] returnval = new double[1];
                returnval[0] = double.NaN;
                return returnval;
            }

        }

        #endregion // MAC related

        #region State changed

        protected override void OnReady()
        {
            // Hands the current averaging state to the state machine whenever the measurement
            // becomes ready.
            _measSM.AverageState = _averageState.Value;
        }

        #endregion  
        #region ScpiMethods
        /// <summary>
        /// Returns the ChannelNum array
        /// </summary>
        public double[] ScpiChannelNum
        {
            get { return ScpiIndex3Results(); }
        }
        #endregion

        /// <summary>
        /// Each pass replaces the Max values with the current reference and ±1 MHz powers when the
        /// active engine has band powers; nothing accumulates across passes.
        /// </summary>
        protected void DoAverage()
        {
            // Temporary solution for average here.
            if ((BluetoothEnums.MeasureMethod)this.m_measMethod.Value == BluetoothEnums.MeasureMethod.Sweep)
            {
                if (m_sweepMacMeas.BandPowers != null)
                {
                    m_MaxTxRefPower.Value = m_TxRefPower.Value;    
                    m_MaxPos1MHzTxPower.Value = m_Pos1MHzTxPower.Value;                   
                    m_MaxNeg1MHzTxPower.Value = m_Neg1MHzTxPower.Value; 
                    
                }
            }
            else
            {
                if (m_fftMacMeas.BandPowers != null)
                {
                    m_MaxTxRefPower.Value = m_TxRefPower.Value;          
                    m_MaxPos1MHzTxPower.Value = m_Pos1MHzTxPower.Value;
                    m_MaxNeg1MHzTxPower.Value = m_Neg1MHzTxPower.Value; 
                }
            }
        }
    #endregion // Private Methods

        /// <summary>
        /// Builds per-band limits around the reference band. The reference and its ±1 neighbours
        /// get their own measured power as limit, so they always pass. Bands at ±2 get the near
        /// limit and count as near exceptions when above it. All other bands get the far limit. It
        /// returns early when the active engine has no band powers.
        /// </summary>
        protected void LimitTest()
        {
            int bandCount;
            int maxNumOfExSweepBands = 0;
            int maxNumOfExAmbleBands = 0;


            if ((BluetoothEnums.MeasureMethod)this.m_measMethod.Value == BluetoothEnums.MeasureMethod.Sweep)
            {
                if (m_sweepMacMeas.BandPowers == null)
                {
                    return;
                }
                bandCount = m_sweepMacMeas.BandPowers.Length;


            }
            else
            {
                if (m_fftMacMeas.BandPowers == null)
                {
                    return;
                }
                bandCount = m_fftMacMeas.BandPowers.Length;

            }

            // reset the result
            
             m_MaxNumOfExceptions.Value = 0; 
            m_calcClimitsFailResult = DataDictionary["Calculate Climits Fail"] as IBooleanParameter;
            m_calcClimitsFailResult.Value = false;                  

            // The scratch arrays take the engine's band count, while comparisons read
            // m_BandPowers. The dictionary list must hold at least that many values.
            m_BandPowerLimitTest_Copy.Resize(bandCount);
            m_LimitBandPowers_Copy.Resize(bandCount);

            if (m_BandPowers != null)
            {
                // Init the Limit arrays
                for (int iii = 0; iii < bandCount; iii++)
                {
                    m_LimitBandPowers_Copy[iii] = (float)m_FarLimit.Value;
                    m_BandPowerLimitTest_Copy[iii] = 1;
                }
                int txrefIndex = m_TxRefIndex.Value;
                // Each neighbour is written only when its index lies inside the band range. With a
                // reference out of range, every band keeps the far limit.
                if (txrefIndex >= 0 && txrefIndex < bandCount)
                {
                    m_LimitBandPowers_Copy[txrefIndex] = (float)(m_BandPowers.Value)[txrefIndex];
                }
                if (txrefIndex - 1 >= 0 && txrefIndex - 1 < bandCount)
                {
                    m_LimitBandPowers_Copy[txrefIndex - 1] = (float)(m_BandPowers.Value)[txrefIndex - 1];
                }
                if (txrefIndex + 1 >= 0 && txrefIndex + 1 < bandCount)
                {
                    m_LimitBandPowers_Copy[txrefIndex + 1] = (float)(m_BandPowers.Value)[txrefIndex + 1];
                }
                if (txrefIndex - 2 >= 0 && txrefIndex - 2 < bandCount)
                {
                    m_LimitBandPowers_Copy[txrefIndex - 2] = (float)m_NearLimit.Value;
                    if ((m_BandPowers.Value)[txrefIndex - 2] > m_LimitBandPowers_Copy[txrefIndex - 2])
                    {
                        maxNumOfExSweepBands++;
                    }
                }
                if (txrefIndex + 2 >= 0 && txrefIndex + 2 < bandCount)
                {
                    m_LimitBandPowers_Copy[txrefIndex + 2] = (float)m_NearLimit.Value;
                    if ((m_BandPowers.Value)[txrefIndex + 2] > m_LimitBandPowers_Copy[txrefIndex + 2])
                    {
                        maxNumOfExSweepBands++;
                    }
                }

                // With the test off, every flag stays 1 and the fail result stays false, though
                // the limit array is still published.
                if (m_LimitTestState.Value)
                {
                    bool flag = false;

                    for (int iii = 0;iii < bandCount; iii++)
                    {
                        if ((m_BandPowers.Value)[iii] <= m_LimitBandPowers_Copy[iii])
                        {
                            m_BandPowerLimitTest_Copy[iii] = 1;
                        }
                        else
                        {
                            m_BandPowerLimitTest_Copy[iii] = 0;
                             m_MaxNumOfExceptions.Value = m_MaxNumOfExceptions.Value + 1; 
                        }
                        // Bands three or more away from the reference also fail when their power
                        // exceeds -20, whatever their far limit.
                        if (iii <= (txrefIndex - 3) || iii >= (txrefIndex + 3))
                        {
                            if ((m_BandPowers.Value)[iii] > -20)
                            {
                                m_BandPowerLimitTest_Copy[iii] = 0;
                                flag = true;
                            }
                        }
                    }
                    // Exceptions outside the ±2 bands are the total minus the near exceptions. The
                    // test fails on more than 3 of those, on any near exception, or on any band
                    // three or more away above -20. For example, 4 far bands over limit with clean
                    // near bands gives 4 and fails.
                    maxNumOfExAmbleBands = m_MaxNumOfExceptions.Value - maxNumOfExSweepBands; 
                    if (maxNumOfExAmbleBands > 3 || maxNumOfExSweepBands >= 1)
                    {
                        m_calcClimitsFailResult.Value = true;
                    }
                    else if (flag == true)
                    {
                        m_calcClimitsFailResult.Value = true;
                    }
                    else
                    {
                        m_calcClimitsFailResult.Value = false;
                    }
                }
            }


            // Scratch arrays are converted to list values on every pass that has band powers,
            // including passes where the limit test is off.
            m_BandPowerLimitTest.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_BandPowerLimitTest_Copy);
            m_LimitBandPowers.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(m_LimitBandPowers_Copy);           

        }



		#region Protected members
        protected override void SwappedIn()
        {
            // After the base swap-in, valid settings are refreshed against the microwave path
            // hardware table.
            base.SwappedIn();

            // Update valid data sets based upon what Hardware options are valid.
            DataAccessor hardwareConfigurationTable = _dataDictionary.SafeGet<DataAccessor>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, hardwareConfigurationTable);
        }

        #endregion
    }
}
