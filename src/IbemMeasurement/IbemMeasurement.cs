/*
 * Measures band powers with one of two acquisition engines, a zero-span sweep engine and an FFT
 * engine, chosen on every call by the MeasMethod parameter. Construction builds the measurement's
 * parameters through state factories, registers them with the dependency resolver and hooks
 * restart and limit events. ConstructRelationWithMac must then create the engines, their result
 * managers and setup assistants before PrepareResources subscribes to engine completion. Each
 * cycle, OnSetup copies dictionary parameters into the chosen engine, running auto attenuation,
 * power ranging or FeGain ranging first; OnAcquisition executes it, OnMacCompleted flags the
 * finished acquisition, and OnProcessResults pulls band powers through the result manager and
 * applies the limit mask. Setup and processing share parameters guarded by DataObject.SyncRoot,
 * and results leave through UpdateMeasReadFetchData and the CHAN? query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;

using Keysight.SA.InstConfInterfaces;
using BriroDor.Dsp;


using Keysight.SA.Hooks;
using BriroDor.Measurements.Interfaces;
using BriroDor.Utils;
using BriroDor.PlatformDatabase;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;

using BriroDor.Application;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.BTAcpEnums;
using BriroDor.Types;
using Common;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using MeasureMethod = BriroDor.Measurements.BluetoothEnums.MeasureMethod;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.Misc;
using BTAcpEnums = BriroDor.MAC.BTAcpEnums;

namespace BriroDor.Measurements.IbemMeasurement
{
    using TraceType = BriroDor.Types.TraceType;
    /// <summary>
    /// Derives from MeasurementBase, whose state machine drives the overridden OnSetup,
    /// OnAcquisition, OnProcessResults, OnAbort and OnReady hooks in that cycle.
    /// </summary>
    public class IbemMeasurement : MeasurementBase
    {
        /// <summary>
        /// Platform capability table read at construction; the sweep setup, power ranging and
        /// FeGain ranging read MaxIFBW and the LO sweep capability from it.
        /// </summary>
        private Hashtable m_platformDB;
        /// <summary>
        /// Both result managers are null until ConstructRelationWithMac runs, so PrepareResources,
        /// ReleaseResources and OnProcessResults depend on that call having been made.
        /// </summary>
        private IbemSweepResultsManager m_IbemSweepResultsManager;
        private IbemFftResultsManager m_IbemFftResultsManager;
        private IbemSweep m_sweepMacMeas;
        private IbemFFT m_fftMacMeas;
        /// <summary>
        /// Nearly every call-chain method branches on this value cast to MeasureMethod; only Sweep
        /// is tested explicitly, so any other value takes the FFT path.
        /// </summary>
        private IEnumParameter m_measMethod;
        private SetupAssistant m_setupAssistantSweepMac;
        private SetupAssistant m_setupAssistantFftMac;
        private IbemMarkerDataHandler m_markerDataHandler;
        private IMessageService m_messageService;
        /// <summary>
        /// Holds a boxed bool rather than a plain bool. OnMacCompleted sets it to true, and
        /// OnProcessResults reads and clears it under DataObject.SyncRoot, so each finished
        /// acquisition is turned into results once.
        /// </summary>
        private Object m_JustDidAcq = false;
        /// <summary>
        /// Registered in Initialize as the IZeroSpanTraceHolder interface; GateViewCompleted fills
        /// its trace, X positions and sweep time after each gate-view sweep.
        /// </summary>
        private ZeroSpanTraceHolder m_gateViewTraceHolder = new ZeroSpanTraceHolder();
        private IDoubleParameter m_SampleRate;
        /// <summary>
        /// OnProcessResults sets this to true at the end of every pass; this class never clears it,
        /// so resetting it is left to whoever reads it.
        /// </summary>
        private bool m_resultsUpdated;
        private DiagAcqParamEventHandlers m_diagDataAcqEventHandlers;
        /// <summary>
        /// Reused X-axis buffer for the gate view; GateViewCompleted reallocates it only when the
        /// zero-span trace length changes, and Prepare/ReleaseResources drop it to null.
        /// </summary>
        private double[] m_gateViewXPos;
        /// <summary>
        /// Reused copy of the engine's zero-span trace converted to double; sized and reset
        /// together with m_gateViewXPos.
        /// </summary>
        private double[] m_ZeroSpanTrace;

        #region Measurement Monitor Level Unification
        private PreselectorParamEvents _preselectorEvents;
        private TriggerParamEvents _triggerParamEvents;

        protected GateParamEvents m_gateParamEvents;
        #endregion

        public bool IsAutoRangingEnabled
        {
            get { return m_isAutoRangingEnabled; }
        }

        public ZeroSpanTraceHolder GateViewTraceHolder
        {
            get { return m_gateViewTraceHolder; }
        }

        public bool ResultsUpdated
        {
            get { return m_resultsUpdated; }
            set { m_resultsUpdated = value; }
        }

        public IbemMarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        private IAmplitudeParameter m_MaxTxRefPower;
        private IAmplitudeParameter m_MaxPos1MHzTxPower;
        private IAmplitudeParameter m_MaxNeg1MHzTxPower;
        private IIntParameter m_MaxNumOfExceptions;
        private SAListParameter<double> m_BandPowers;

        private IAmplitudeParameter m_TxRefPower;
        private IRelativeAmplitudeParameter m_Pos1MHzTxPower;
        private IRelativeAmplitudeParameter m_Neg1MHzTxPower;
        private IFrequencyParameter m_span;
        private IFrequencyParameter m_infoBw;
        private IFrequencyParameter m_centerFreq;
        private IFrequencyParameter m_centerFreqStep;
        private IBooleanParameter m_internalPreampState;

        private IFrequencyParameter m_preselAdjust;
        private IFrequencyParameter m_StartFrequency;
        private IRelativeAmplitudeParameter m_totalAttenuation;
        private IEnumParameter m_optAttenMinClip;
        private IBooleanParameter m_ifGainState;
        private IBooleanParameter m_ifGainAutoState;
        private IEnumParameter m_signalInput;
        private IEnumParameter m_inputCoupling;
        private IBooleanParameter m_DoYAutoScale_RF;
        private IBooleanParameter m_DoYAutoScale_FFT;
        private IEnumParameter m_ViewSelect;
        private IIntParameter m_ViewSelectNum;
        /// <summary>
        /// Passed to the auto-attenuation and power-ranging requirement checks and exposed
        /// read-only through IsAutoRangingEnabled; no method here assigns it.
        /// </summary>
        private bool m_isAutoRangingEnabled;

        private IMacSyncEngine m_commonSweepAcq;
        private IMacSyncEngine m_commonIQAcq;
        private BriroDor.Measurements.MeasurementOperation.AutoAttenuator m_autoAttenMop;
        private BriroDor.Measurements.MeasurementOperation.AutoPowerRanging m_autoPowerRangingMop;
        private BriroDor.Measurements.MeasurementOperation.AutoFeGain m_AutoFeGainMop;

        // FeGain and MPAdapterPreamp
        private IBooleanParameter m_MPAdapterPreamp;
        private IRelativeAmplitudeParameter m_FeGain;
        private IEnumParameter m_FeGainMode;

        // Limit Test Parameter
        private IBooleanParameter m_LimitTestState;
        private IAmplitudeParameter m_FarLimit;
        private IAmplitudeParameter m_NearLimit;
        private IAmplitudeParameter m_NearLimit4M;
        private IAmplitudeParameter m_NearLimit5M;
        private SAListParameter<float> m_LimitBandPowers;       
        private IIntParameter m_TxRefIndex;
        private IEnumParameter _lePhy;
        private SAListParameter<float> m_BandPowerLimitTest;

        protected IBooleanParameter m_gateState;
        protected IBooleanParameter m_gateView;
        protected ITimeParameter m_gateSweepTime;
        protected ITimeParameter m_gateDelay;
        protected ITimeParameter m_gateLength;
        protected IEnumParameter m_gateSource;
        protected IEnumParameter m_gateControl;
        protected IEnumParameter m_gatePolarity;
        protected IEnumParameter m_DetectorType;
        protected IBooleanParameter m_DetectorTypeAutoMan;
        protected IEnumParameter m_TraceType;

        /// <summary>
        /// Exposed as SyncRoot and handed to the result serializer; setup and processing lock
        /// DataObject.SyncRoot instead, so this lock does not guard them.
        /// </summary>
        private object m_lock = new object();

        /// <summary>
        /// Working buffers for LimitTest: PrepareResources allocates 81 elements each, LimitTest
        /// resizes them to the band count, fills them, and converts them into the LimitBandPowers
        /// and BandPowersLimitTest list values.
        /// </summary>
        private ArraySegmentEx<float> m_LimitBandPowers_Copy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_BandPowerLimitTest_Copy = new ArraySegmentEx<float>();

        #region Method

        public object SyncRoot
        {
            get { return m_lock; }
        }
        public IbemMeasurement(string name, IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            // ScpiName must be set before Initialize runs, because Initialize passes it to
            // MeasReadFetch, the status bits manager and the parameter factories.
            ScpiName = "IBEMissions";

            // get the DisplayName from resource manager
            DisplayName = IbemResources.MeasurementName;

            HelpContext = 42638;

            // Fetched before Initialize so the platform table is ready for later setup calls;
            // CreateDataObjects fetches the same table again through _dataDictionary.
            m_platformDB = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            m_JustDidAcq = false;
            // Initialize must run before InitializeComponent, which reads m_measMethod, m_span and
            // the averaging parameters that GetObjectReference fetches during Initialize.
            Initialize();

            IPhysicsRequestFactories physicsRequestFactories =
                InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            InitializeComponent();
            // Registered last, after all parameters named in its save list have been created by
            // the factories.
            InitializeMeasResultSerializer();
        }

        protected override void Initialize()
        {
            base.Initialize();

            // Initialize creates the IF database and read/fetch result slots, then runs
            // CreateDataObjects, GetObjectReference, InitializeDR and InitializeEvents in an order
            // where each step reads what the previous one created.
            _viewAdapter.InitializeDisplayTitle(Name, MeasurementViewAdapter.DisplayTitleScpi.Ibem);

            // Create IF Database From Measurement

            _dataDictionary["ActiveIFDB"] = new ActiveIFDatabase
            (
            _dataDictionary,
            IFPathSelection.StandardIF,
            false);

            // Create ResultsData for MeasReadFetch
            _measReadFetch = new MeasReadFetch
                (ScpiName,
                3, true, UpdateMeasReadFetchData);

             // The message service must be fetched before the status bits manager that receives it
             // is built.
             m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            _statusBitsManager = new MeasurementStatusBitsManager(_name, m_messageService, NoResultsBitsManager);


            // The marker handler is created before CreateDataObjects because
            // AcpMarkerParamsStateFactory receives it, and it is initialized only after
            // InitializeEvents.
            m_markerDataHandler = new IbemMarkerDataHandler(Constants.NUM_MARKERS, _dataDictionary);

            CreateDataObjects();

            // Runs after CreateDataObjects because every reference it caches comes from a
            // parameter those factories created.
            GetObjectReference();

            // Runs after GetObjectReference because many dependency infos take the cached
            // parameter fields as constructor arguments.
            InitializeDR();

            InitializeEvents();
            m_markerDataHandler.Initialize();

            // Publishes the gate view trace holder and marker handler under their interface types
            // so other components can look them up through InterfaceDictionary.
            InterfaceDictionary.Add(typeof(IZeroSpanTraceHolder), m_gateViewTraceHolder);

            InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), m_markerDataHandler);
        }

        /// <summary>
        /// Engines and common acquisitions are disposed only when disposing is true, but the
        /// references are cleared on both paths before the base class disposes, so no later call
        /// reaches a disposed engine through these fields.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_sweepMacMeas != null)
                {
                    m_sweepMacMeas.Dispose();
                }
                if (m_fftMacMeas != null)
                {
                    m_fftMacMeas.Dispose();

                }
                if (m_commonIQAcq != null)
                {
                    m_commonIQAcq.Dispose();
                }
                if (m_commonSweepAcq != null)
                {
                    m_commonSweepAcq.Dispose();
                }
            }
            m_sweepMacMeas = null;
            m_fftMacMeas = null;
            m_commonIQAcq = null;
            m_commonSweepAcq = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each factory added to the StateFactoryManager creates its group of parameters in the
        /// data dictionary; where a parameter needs a measurement-specific default, it is read and
        /// adjusted right after its factory is added.
        /// </summary>
        private void CreateDataObjects()
        {
            StateFactoryManager stateFactoryManager =
                new StateFactoryManager(_dataDictionary, ScpiExtender);

            // Diagnostics
            stateFactoryManager.Add(new DiagAcqParamFactory(_dataDictionary, ScpiName), true);
            // Its UpdateDiagAcqData event is subscribed in InitializeEvents so diagnostic
            // acquisition changes dirty the markers and restart the sweep.
            m_diagDataAcqEventHandlers = new DiagAcqParamEventHandlers(
                DataDictionary, ScpiName);

            // Trigger
            Hashtable mPlatformDB = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Both flags are unboxed directly, so the platform table must contain these keys with
            // bool values or the cast throws.
            bool rfBurstTriggerAvailable = (bool)mPlatformDB["RFBurst Trigger Available"];
            bool periodicTimerAvailable = (bool)mPlatformDB["Periodic Timer Available"];

            stateFactoryManager.Add(
                new TriggerParamFactory(DataDictionary,
                                        ScpiName,
                                        true,
                                        true,
                                        MeasConfig.SupportBBIQ,
                                        new TriggerSource[1],
                                        PeriodTrigSyncSource.TriggerSystem,
                                        false,
                                        true,
                                        false,
                                        true),
                                        true);

            // After the trigger factory has built its parameters, RF burst and periodic timer
            // trigger sources are marked supported only when the platform table says they are
            // available.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.RfBurst, rfBurstTriggerAvailable);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.PeriodicTimer, periodicTimerAvailable);

            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);

            // Detector
            stateFactoryManager.Add(new DetectorParamFactory(ScpiName), true);

            // Trace Type
            stateFactoryManager.Add(new BtTraceTypeSOAppsStateFactory(DataDictionary, ScpiName), true);
            // Detector defaults to and starts at Sample; DetectorSOAppsDepInfo in InitializeDR is
            // also given Sample as its reference detector.
            m_DetectorType = DataDictionary["Detector"] as IEnumParameter;
            m_DetectorType.DefaultValue = Detector.Sample;
            m_DetectorType.Value = Detector.Sample;
            m_DetectorTypeAutoMan = DataDictionary["Detector Auto"] as IBooleanParameter;
            m_TraceType = DataDictionary["Trace Type"] as IEnumParameter;
            // Both setup paths read m_TraceType to choose the engine's averaging type, so a
            // missing Trace Type parameter is caught here in debug builds.
            AssertUtil.DebugAssert("", m_TraceType != null);

            // Setup Frontend for Measurement
            stateFactoryManager.Add(new StateFactoryIF(_dataDictionary, this), true);
            stateFactoryManager.Add(new SenseStateFactory(_dataDictionary, ParentApplication, ScpiName), true);
            stateFactoryManager.Add(new ParameterStateFactory(_dataDictionary, ParentApplication, ScpiName), true);

            // Atten
            stateFactoryManager.Add(new AttenParamFactory(DataDictionary), true);

            // Fe Gain
            stateFactoryManager.Add(new FeGainStateFactory(DataDictionary), true);
            // FeGain, its mode and the multiport adapter preamp are cached because setup writes
            // FeGain into both engines and AutoFeGain writes the ranging results back into two of
            // them.
            m_FeGain = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            m_FeGainMode = _dataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
            m_MPAdapterPreamp = _dataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");

            // Both the default and the current value are set to false, so presets and the initial
            // state agree.
            _dataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            _dataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;

            //Preselector
            stateFactoryManager.Add(new PreselectorParamStateFactory(DataDictionary), true);
            // Holds the preselector parameter event wiring; like the trigger and gate event
            // objects it is kept in a field.
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);


            // LO
            stateFactoryManager.Add(new MicrowavePathStateFactory(DataDictionary), true);

            stateFactoryManager.Add(new BtCFStateFactory
                                        (_dataDictionary,
                                         ParentApplication,
                                         MeasConfig.SupportBBIQ), true);

            // Result
            stateFactoryManager.Add(new ResultStateFactory(_dataDictionary), true);

            //Marker Params
            stateFactoryManager.Add
                (new AcpMarkerParamsStateFactory(IbemMarkerDataHandler.MARKER_NUM,
                m_markerDataHandler), true);

            //Gate params
            stateFactoryManager.Add(
               new GateParamFactory(
               DataDictionary,
               ScpiName,
               false,
               DataDictionary.SafeGet("Sweep Points") as IIntParameter,
               true,
               true,
               false,
               true),
            true);
            // Gate parameters were just created with Sweep Points as the point-count source; their
            // event wiring is kept alongside the trigger and preselector events.
            m_gateParamEvents = new GateParamEvents(DataDictionary, EventsManager);
            m_SampleRate = _dataDictionary.SafeGet<IDoubleParameter>("SampleRate");

            // The IF path selection factory is added only when the parent dictionary has no
            // IFPathMode entry.
            if (!_dataDictionary.Parent.Contains("IFPathMode"))
            {
                stateFactoryManager.Add(new IFPathSelectionStateFactory(_dataDictionary, false), true);
            }

            // For each of the MARKER_NUM markers, the X value is shown in Hz and the X value and
            // band span, right and left widths get step and knob providers built from the Span and
            // FftPoints parameters.
            for (int i = 0; i < IbemMarkerDataHandler.MARKER_NUM; i++)
            {
                IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
                IIntParameter fftPoints = _dataDictionary.SafeGet<IIntParameter>("FftPoints");

                ((INumericParameter)DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i]).FormattedValueSuffix = "Hz";

                ((INumericParameter)DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i]).StepProvider = new MarkerDepInfos.MarkerXStepProvider(span);
                ((INumericParameter)DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i]).RpgProvider = new MarkerDepInfos.MarkerXRpgProvider(span, fftPoints);
                ((INumericParameter)DataDictionary.SafeGet<IDoubleParameterArray>(IbemNames.MarkerBandSpan)[i]).StepProvider = new MarkerWidthStepProvider(span, fftPoints);
                ((INumericParameter)DataDictionary.SafeGet<IDoubleParameterArray>(IbemNames.MarkerBandSpan)[i]).RpgProvider = new MarkerWidthRpgProvider(span, fftPoints);
                ((INumericParameter)DataDictionary.SafeGet<IDoubleParameterArray>(IbemNames.MarkerBandRight)[i]).StepProvider = new MarkerWidthStepProvider(span, fftPoints);
                ((INumericParameter)DataDictionary.SafeGet<IDoubleParameterArray>(IbemNames.MarkerBandRight)[i]).RpgProvider = new MarkerWidthRpgProvider(span, fftPoints);

                ((INumericParameter)DataDictionary.SafeGet<IDoubleParameterArray>(IbemNames.MarkerBandLeft)[i]).StepProvider = new MarkerWidthStepProvider(span, fftPoints);
                ((INumericParameter)DataDictionary.SafeGet<IDoubleParameterArray>(IbemNames.MarkerBandLeft)[i]).RpgProvider = new MarkerWidthRpgProvider(span, fftPoints);
            }

            // The manager is disposed only after every factory has been added.
            stateFactoryManager.Dispose(); 
        }
        /// <summary>
        /// Caches references to parameters created by CreateDataObjects and the base class,
        /// adjusting a few limits and defaults on the way.
        /// </summary>
        private void GetObjectReference()
        {

            _averageMode = _dataDictionary.SafeGet<IExpRepeatParameter>("Average Mode");
            _averageState = _dataDictionary.SafeGet<IBooleanParameter>("Average State");
            _averageNumber = _dataDictionary.SafeGet<IIntParameter>("Average Number");
            _averageCounter = _dataDictionary.SafeGet<IIntParameter>("Average Counter");
            // Averaging count runs from 1 to 10000 with default 1; the counter's maximum is copied
            // from it so the counter range matches.
            _averageNumber.DisplayName = "Avg/Hold Number";
            _averageNumber.MaxValue = 10000;
            _averageNumber.MinValue = 1;
            _averageNumber.DefaultValue = 1;
            _averageCounter.MaxValue = _averageNumber.MaxValue;
            // MeasMethod is fetched here, before InitializeComponent reads it in the constructor.
            m_measMethod = _dataDictionary.SafeGet("MeasMethod")  as IEnumParameter;
            m_LimitTestState = _dataDictionary.SafeGet<IBooleanParameter>("LimitTestState");
            m_FarLimit = _dataDictionary.SafeGet<IAmplitudeParameter>("FarLimit");
            m_NearLimit = _dataDictionary.SafeGet<IAmplitudeParameter>("NearLimit");
            m_NearLimit5M = _dataDictionary.SafeGet<IAmplitudeParameter>("NearLimit5M");
            m_NearLimit4M = _dataDictionary.SafeGet<IAmplitudeParameter>("NearLimit4M");
            m_LimitBandPowers = _dataDictionary.SafeGet<SAListParameter<float>>("LimitBandPowers");
            m_TxRefIndex = _dataDictionary.SafeGet<IIntParameter>("TxRefIndex");
            m_BandPowerLimitTest = _dataDictionary.SafeGet<SAListParameter<float>>("BandPowersLimitTest");

            m_MaxTxRefPower = _dataDictionary.SafeGet<IAmplitudeParameter>("MaxTxRefPower");
            m_MaxPos1MHzTxPower = _dataDictionary.SafeGet<IAmplitudeParameter>("MaxPos1MHzTxPower");
            m_MaxNeg1MHzTxPower = _dataDictionary.SafeGet<IAmplitudeParameter>("MaxNeg1MHzTxPower");
            m_MaxNumOfExceptions = _dataDictionary.SafeGet<IIntParameter>("MaxNumOfExceptions");
            m_BandPowers = _dataDictionary.SafeGet<SAListParameter<double>>("BandPowers");

            m_TxRefPower = _dataDictionary.SafeGet<IAmplitudeParameter>("TxRefPower");
            m_Pos1MHzTxPower = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Pos1MHzTxPower");
            m_Neg1MHzTxPower = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Neg1MHzTxPower");

            m_gateState = _dataDictionary.SafeGet("GateState") as IBooleanParameter;
            m_gateView = _dataDictionary.SafeGet("GateView") as IBooleanParameter;
            m_gateSweepTime = _dataDictionary.SafeGet("GateViewSweepTime") as ITimeParameter;
            m_gateDelay = _dataDictionary.SafeGet("GateDelay") as ITimeParameter;
            m_gateLength = _dataDictionary.SafeGet("GateLength") as ITimeParameter;
            m_gateSource = _dataDictionary.SafeGet("GateSource") as IEnumParameter;
            m_gateControl = _dataDictionary.SafeGet("GateControl") as IEnumParameter;
            m_gatePolarity = _dataDictionary.SafeGet("GatePolarity") as IEnumParameter;
            // Gate delay compensation defaults to and starts at Disabled; SetupSweepMacGateParams
            // maps the current value into the sweep engine.
            IEnumParameter gateDelayCompensation = _dataDictionary.SafeGet("GateDelayCompensation") as IEnumParameter;
            gateDelayCompensation.DefaultValue = GateDelayCompensation.Disabled;
            gateDelayCompensation.Value = gateDelayCompensation.DefaultValue;

            m_span = _dataDictionary.SafeGet("Span") as IFrequencyParameter;
            m_infoBw = _dataDictionary.SafeGet<IFrequencyParameter>("InfoBw");
            m_centerFreq = _dataDictionary.SafeGet("Center Frequency") as IFrequencyParameter;
            m_StartFrequency = _dataDictionary.SafeGet("StartFrequency") as IFrequencyParameter;
            
            m_totalAttenuation = _dataDictionary.SafeGet("TotalAtten") as IRelativeAmplitudeParameter;
            m_optAttenMinClip = _dataDictionary.SafeGet("Optimize Mechanical Atten Range") as IEnumParameter;
            // When the dictionary has no Optimize Mechanical Atten Range parameter, the field is
            // filled from CreatePowRagneOptCommand instead, so it is not null afterwards.
            if (m_optAttenMinClip == null)
            {
                m_optAttenMinClip = CreatePowRagneOptCommand();
            }
            m_internalPreampState = _dataDictionary.SafeGet("Internal Preamp") as IBooleanParameter;
            m_preselAdjust = _dataDictionary.SafeGet("Preselector Adjust") as IFrequencyParameter;
            m_signalInput = _dataDictionary.SafeGet("RF Signal Input") as IEnumParameter;
            m_inputCoupling = _dataDictionary.SafeGet("Input Coupling") as IEnumParameter;

            m_ifGainState = _dataDictionary.SafeGet("IFGain") as IBooleanParameter;
            m_ifGainAutoState = _dataDictionary.SafeGet("IFGainAuto") as IBooleanParameter;

            m_DoYAutoScale_RF = _dataDictionary.SafeGet("DoYAutoScale_RF") as IBooleanParameter;
            m_DoYAutoScale_FFT = _dataDictionary.SafeGet("DoYAutoScale_FFT") as IBooleanParameter;
            m_ViewSelect = _dataDictionary.SafeGet<IEnumParameter>("ViewSelect");
            m_ViewSelectNum = _dataDictionary.SafeGet<IIntParameter>("ViewSelectNum");
            // LEPhy selects the band gap and near limit used by LimitTest, and its changes
            // re-trigger limit evaluation through InitializePostProcessEvents.
            _lePhy = _dataDictionary.SafeGet<IEnumParameter>("LEPhy");

        }

        private void InitializeDR()
        {

            // The resolver's state lock is set to DataObject.SyncRoot before any dependency info
            // is added, so the resolver and setup code share one lock.
            DependencyResolver.StateLock = DataObject.SyncRoot;
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, true, true, true);
            DependencyResolver.Add(new ViewEnumDepInfo(m_ViewSelect, m_ViewSelectNum));
            DependencyResolver.Add(new ViewNumDepInfo(m_ViewSelectNum, m_ViewSelect));
            _dependencyResolver.Add(new IfGainAutoManDepInfo(m_ifGainAutoState));
            // IF gain state depends on its auto flag and on attenuation, preamp, center frequency
            // and information bandwidth, all passed in as cached fields.
            _dependencyResolver.Add(new IfGainStateDepInfo(
                m_ifGainState,
                m_ifGainAutoState,
                m_totalAttenuation,
                m_internalPreampState,
                m_centerFreq,
                m_infoBw));

            // pre-adc depinfos
            _dependencyResolver.Add(new PreAdcFilterBwDepInfo(DataDictionary));
            _dependencyResolver.Add(new PreAdcFilterOnOffDepInfo(DataDictionary));
            _dependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            _dependencyResolver.Add(new SignalInputDepInfo(DataDictionary));
            _dependencyResolver.Add(new InputCouplingDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));

            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            _dependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));

            // The two type arrays list the dependency infos the attenuation dependencies are
            // registered against; SpanDepInfo and BTCenterFrequencyDepInfo appear in both.
            AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver,
                m_span,
                new Type[] { typeof(BTCenterFrequencyDepInfo), typeof(SpanDepInfo), typeof(InternalPreampOnOffDepInfo) },
                new Type[] { typeof(BTCenterFrequencyDepInfo), typeof(SpanDepInfo), typeof(ElecAttenOnDepInfo) });
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, m_span);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

            // FeGain dependencies and the FeGain abort-and-restart dependency are registered only
            // when the hardware reports FeGain as available.
            if (IoUtils.FeGainAvailable())
            {
                FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, 
                    DependencyResolver, this);
            }

            Type[] cFdeptypes = { typeof(BTCenterFrequencyDepInfo) };
            _dependencyResolver.Add(new CommonPreselectorAdjustDepInfo(
                DataDictionary,
                m_infoBw,
                cFdeptypes));

            DependencyResolver.Add(new IsBandZeroDepInfo(
                DataDictionary,
                m_span,
                new Type[]
                    {
                        typeof(BTCenterFrequencyDepInfo), typeof(SpanDepInfo)
                    }));

            // These types are passed to LowBandSwitchBypassCFSpanDepInfo so low-band switch bypass
            // is registered against preamp and frequency/span settings.
            Type[] lbDepTypes = 
                { 
                    typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), 
                    typeof(BTCenterFrequencyDepInfo), typeof(SpanDepInfo)
                };

            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver,
                                                             this, 
                                                             null,
                                                             true, 
                                                             true,
                                                             new LowBandSwitchBypassCFSpanDepInfo(
                                                                 DataDictionary, 
                                                                 lbDepTypes));

            // The preselector adjust reference is fetched again here, just before PreSelectDepInfo
            // is added.
            m_preselAdjust = _dataDictionary.SafeGet("Preselector Adjust") as IFrequencyParameter;
            _dependencyResolver.Add(new PreSelectDepInfo(DataDictionary));

            _dependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            _dependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));
	
            BluetoothModeDepFactory.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
            _dependencyResolver.Add(new DetectorAutoDepInfo(
                m_DetectorTypeAutoMan));
            _dependencyResolver.Add(new DetectorSOAppsDepInfo(m_DetectorType,
                m_DetectorTypeAutoMan,
                Detector.Sample));

            _dependencyResolver.Add(new TraceTypeSOAppsDepInfo(
                m_TraceType));
            _dependencyResolver.Add(new TxFrequencyDepInfo(_dataDictionary));
            _dependencyResolver.Add(new StartFrequencyDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcquisitionTimeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new CenterOfAcquisitionTimeDefInfo(_dataDictionary));

            _dependencyResolver.Add(new SpanDepInfo(_dataDictionary, _messageServiceRef));
            _dependencyResolver.Add(new NumSetPointDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SweepTimeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SweepPointsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SweepPointsAutoDepInfo(_dataDictionary));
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
            _dependencyResolver.Add(new AverageNumberDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RbwFilterShapeDepInfo(_dataDictionary));

            // Names of the sweep, detector, bandwidth and gate dependency infos handed to
            // GateHoldoffDepInfo, so gate holdoff is registered against each of them.
            string[] sweepGateDep = {
                                        typeof(SpanDepInfo).Name,
                                        typeof(BTCenterFrequencyDepInfo).Name,
                                        typeof(SweepPointsDepInfo).Name,
                                        typeof(SweepTimeDepInfo).Name,
                                        typeof(DetectorDepInfo).Name,
                                        typeof(VbwRestartDepInfo).Name,
                                        typeof(RbwFilterShapeDepInfo).Name,
                                        typeof(RbwRestartDepInfo).Name,
                                        typeof(GateMethodDepInfo).Name,
                                        typeof(GateControlDepInfo).Name,
                                        typeof(GateDelayDepInfo).Name,
                                        typeof(GateLengthDepInfo).Name,
                                        typeof(GateHoldoffAutoDepInfo).Name
                                    };
            // IbemGateStateDepInfo is also listed as a superior of CompensatedGateLengthDepInfo
            // below, and Start later looks that compensated gate length info up by name.
            _dependencyResolver.Add(new IbemGateStateDepInfo(_dataDictionary));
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
            _dependencyResolver.Add(new GateHoldoffDepInfo(DataDictionary, sweepGateDep));
            _dependencyResolver.Add(new GateHoldoffAutoDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateDelayCompensationDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateReferenceDepInfo(DataDictionary,
                new Type[]
                    {
                        typeof(GateDelayDepInfo), 
                        typeof(GateLengthDepInfo), 
                        typeof(GateDelayCompensationDepInfo),
                        typeof(RbwRestartDepInfo),
                        typeof(RbwFilterShapeDepInfo)
                    }));



            // Compensated gate delay and length are both registered against gate delay, gate
            // length, delay compensation and the RBW dependency infos; the length also depends on
            // the gate state.
            _dependencyResolver.Add(new CompensatedGateDelayDepInfo(DataDictionary, new Type[] { 
                typeof(GateDelayDepInfo), 
                typeof(GateLengthDepInfo), 
                typeof(GateDelayCompensationDepInfo), 
                typeof(RbwRestartDepInfo), 
                typeof(RbwFilterShapeDepInfo) }));
            _dependencyResolver.Add(new CompensatedGateLengthDepInfo(this, new Type[] { 
                typeof(IbemGateStateDepInfo), 
                typeof(GateDelayDepInfo),
                typeof(GateLengthDepInfo),
                typeof(GateDelayCompensationDepInfo),
                typeof(RbwRestartDepInfo),
                typeof(RbwFilterShapeDepInfo) }
                ));

            _dependencyResolver.Add(new MeasMethodDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RbwRestartDepInfo(_dataDictionary));
            _dependencyResolver.Add(new VbwRestartDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SweepNumDepInfo(_dataDictionary));

            _dependencyResolver.Add(new External1TriggerZeroSpanDelayCompDepInfo(_dataDictionary));
            _dependencyResolver.Add(new External2TriggerZeroSpanDelayCompDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RFBurstTriggerZeroSpanDelayCompDepInfo(_dataDictionary));

            _dependencyResolver.Add(new NearLimitDepInfo(_dataDictionary));
            // RestartDepInfo receives this measurement so parameter changes it tracks can restart
            // the measurement.
            _dependencyResolver.Add(new RestartDepInfo(this, _dataDictionary));

            AmplitudeCorrectionUtilities.AddDepInfos(
                MeasConfig, 
                this, 
                DependencyResolver);
            AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(
                MeasConfig, 
                this, 
                DependencyResolver);

            DependencyResolver.Add(new ScpiViewSwitchDepInfo(
                DataDictionary.SafeGet<IParameter>("ViewSelect"), 
                "ScpiViewSwitchDepInfo"));
            // Maps the RF Spectrum and RF Envelope views to display names for the gate view
            // switch, which depends on the SCPI view switch by the name given in the line above.
            Dictionary<Enum, string> gateviewNameTable = new Dictionary<Enum, string>();
            gateviewNameTable.Add(ViewSelect.RfSpectrum, "RF Spectrum");
            gateviewNameTable.Add(ViewSelect.RfEnvelope, "RF Envelope");
            DependencyResolver.Add(new WpfGateViewSwitchDepInfo(
                DataDictionary,
                new string[]{"ScpiViewSwitchDepInfo", typeof(GateViewDepInfo).Name}){
                    Measinfo = MeasurementInfo,
                    GateViewName = "Gate",
                    ViewSwitchDataKey = "ViewSelect",
                    ViewNameTable = gateviewNameTable
                });


            // Init runs once, after every dependency info has been added.
            _dependencyResolver.Init();
        }

        private void InitializeEvents()
        {
            // Attenuation restarts and diagnostic updates each get two handlers; multicast
            // delegates run in subscription order, so the dirty-marker flag is set before the
            // sweep is aborted and restarted.
            EventHandler sweepRestart = new EventHandler(DoAbortAndRestart);
	        EventHandler dirtyMarkerAndRestart = new EventHandler(DirtyMarker_Update);
            AttenParamFactory.RestartAttenParameterValueChanged += dirtyMarkerAndRestart;
            AttenParamFactory.RestartAttenParameterValueChanged += sweepRestart;

            AttenParamFactory.InitializeEvents(this);

            m_diagDataAcqEventHandlers.UpdateDiagAcqData += dirtyMarkerAndRestart;
            m_diagDataAcqEventHandlers.UpdateDiagAcqData += sweepRestart;

            IFrequencyParameter centerFreqParam = _dataDictionary["Center Frequency"] as IFrequencyParameter;
	        IFrequencyParameter infoBwParam = _dataDictionary["InfoBw"] as IFrequencyParameter;

            // Center frequency and information bandwidth are both handed to
            // SubscribeToFrequencyChangeEvents.
            SubscribeToFrequencyChangeEvents(centerFreqParam, infoBwParam);

            // The handler is attached only when the dictionary holds the parameter; touching it
            // forces auto attenuation on the next setup.
            IEnumParameter optAttenMinClip = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            if (optAttenMinClip != null)
            {
                optAttenMinClip.DataTouched += OptAttenMinClip_DataTouched;
            }

            InitializePostProcessEvents();
        }

        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);
            IBooleanParameter electricalAttenState = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            // Electrical attenuation state is re-enabled after the base preset work has run.
            electricalAttenState.Enabled = true;
        }

        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            IBooleanParameter electricalAttenState = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
        }


        /// <summary>
        /// Adapter that lets AbortAndRestart be used as an EventHandler for attenuation and
        /// diagnostic events.
        /// </summary>
        private void DoAbortAndRestart(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

        /// <summary>
        /// Aborts both engines before requesting the restart, so neither is still running when the
        /// next setup picks an engine.
        /// </summary>
        private void MeasMethodAbortAndRestart(object sender, EventArgs e)
        {
            m_fftMacMeas.Abort();
            m_sweepMacMeas.Abort();
            AbortAndRestart(true);
        }


        /// <summary>
        /// Any change to limit test state, far, near, 4M or 5M near limits or LEPhy signals
        /// BasebandProcessingComplete, so the limit mask can be re-evaluated without a new
        /// acquisition.
        /// </summary>
        private void InitializePostProcessEvents()
        {
            EventHandler onLimitValueChange = new EventHandler(OnLimit_ValueChanged);
            m_LimitTestState.ValueChanged += onLimitValueChange;
            m_FarLimit.ValueChanged += onLimitValueChange;
            m_NearLimit.ValueChanged += onLimitValueChange;
            m_NearLimit5M.ValueChanged += onLimitValueChange;
            m_NearLimit4M.ValueChanged += onLimitValueChange;
            _lePhy.ValueChanged += onLimitValueChange;
        }

        private void OnLimit_ValueChanged(object sender, EventArgs e)
        {
             SignalMeasControlEv(MeasControlEv.BasebandProcessingComplete);
        }

        /// <summary>
        /// Touching the attenuation range option sets _EnforceAutoAtten, which AutoAtten and
        /// AutoPowerRanging pass to their requirement checks and clear after running, then restarts
        /// the measurement.
        /// </summary>
        private void OptAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            IBooleanParameter enforceAutoAttenParam =
                DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

            enforceAutoAttenParam.Value = true;
            AbortAndRestart(true);
        }

        private void DirtyMarker_Update(object sender, EventArgs e)
        {
            // DirtyMarker stays true until the next OnProcessResults clears it under the data
            // lock.
            _dirtyMarker.Value = true;
        }
        private void InitializeComponent()
        {
            _averageMode.SaveRecallType = 22;
            _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
            _averageMode.Value = ExpRepeatParameter.ExpRepeat.Repeat;

            _averageState.SaveRecallType = 22;
            _averageState.DefaultValue = false;
            _averageState.Value = false;

            _averageNumber.SaveRecallType = 22;
            _averageCounter.SaveRecallType = 2;
            ScpiExtender.SetScpiCommand(_averageCounter, null);
            ScpiExtender.SetScpiQuery(_averageCounter, null);
            if ((MeasureMethod)m_measMethod.Value == MeasureMethod.Sweep)
            {
                IIntParameter sweepNum = _dataDictionary["SweepNum"] as IIntParameter;
                _averageState.DefaultValue = true;
                _averageState.Value = true;
                _averageNumber.Value = sweepNum.Value;
                _numSetPoints.DefaultValue = 1;
                _numSetPoints.Value = _numSetPoints.DefaultValue;

            }
            else
            {
                _numSetPoints.DefaultValue = (int)(m_span.Value / 1e6);
                _numSetPoints.Value = _numSetPoints.DefaultValue;
            }

           	m_centerFreqStep = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");

           
        }
        private void InitializeMeasResultSerializer()
        {
            // Parameter names saved and recalled with measurement results; each must exist in the
            // data dictionary.
            string[] saveNames = new string[]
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
                "Sweep Points",
                "LimitTestState",
                "FarLimit",
                "NearLimit",
                "NearLimit4M",
                "NearLimit5M"

                };

            // The serializer receives this measurement's SyncRoot lock, not DataObject.SyncRoot,
            // and is registered for the Result container type.
            IbemMeasResultSerializer ibemSerializer = new IbemMeasResultSerializer
                (
                SyncRoot,
                saveNames,
                DataDictionary,
                ParentApplication.ApplicationInfo.ScpiName,
                this.ScpiName,
                this);

            DataSerializers.Add(BriroDor.Serialize.DataContainerType.Result, ibemSerializer);
        }

        private IEnumParameter CreatePowRagneOptCommand()
        {
            // Builds a standalone enum parameter defaulting to Norange with recall type 0; its key
            // matches the dictionary key that GetObjectReference looked up.
            IEnumParameter enumParam = new EnumParameter<PowRfRangeOptCommandType>(true, null);
            enumParam.DefaultValue = PowRfRangeOptCommandType.Norange;
            enumParam.Key = "Optimize Mechanical Atten Range";
            enumParam.Value = enumParam.DefaultValue;
            enumParam.SaveRecallType = 0;
            return enumParam;
        }

        // The host calls this once it has made the measurement: the two engines, their results managers and set-up assistants.
        public void ConstructRelationWithMac(string appName, System.Reflection.Assembly assembly)
        {
            // Engines are created by type name through the factory and cast directly, so the
            // factory must return IbemSweep and IbemFFT instances or the cast throws.
            MacFactory pureFactory = MacMetaFactory.Create();
            m_sweepMacMeas = (IbemSweep)pureFactory.CreateMeasurement("BriroDor.MAC.IbemSweep", appName, assembly);
            m_fftMacMeas = (IbemFFT)pureFactory.CreateMeasurement("BriroDor.MAC.IbemFFT", appName, assembly);
            // The sweep result manager uses the measurement's array managers, while the FFT result
            // manager uses the engine-side ones.
            m_IbemSweepResultsManager = new IbemSweepResultsManager(_dataDictionary, m_sweepMacMeas, _messageServiceRef, GetArrayManagerMeas<float>(), GetArrayManagerMeas<double>());
            m_IbemFftResultsManager = new IbemFftResultsManager(_dataDictionary, m_fftMacMeas, _messageServiceRef, GetArrayManagerMac<float>(), GetArrayManagerMac<double>());
            // Each setup assistant is bound to one engine and is run in OnSetup just before that
            // engine's Setup.
            m_setupAssistantSweepMac = new SetupAssistant(this, m_sweepMacMeas);
            m_setupAssistantFftMac = new SetupAssistant(this, m_fftMacMeas);
        }

        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            AbortAndRestart();
        }
        #endregion
        public override void PrepareResources()
        {
            // Requires ConstructRelationWithMac to have run, since the result managers and engines
            // it prepares are created there.
            base.PrepareResources();
            // Limit result lists start as a single NaN so readers see no stale verdict before the
            // first LimitTest.
            m_BandPowerLimitTest.Value = new SAListValue<float>(new float[] { float.NaN });
            m_LimitBandPowers.Value = new SAListValue<float>(new float[] { float.NaN });

            // The copies are allocated once at 81 elements and then resized to zero, so LimitTest
            // only resizes them to the current band count.
            AllocSegment<float>(m_BandPowerLimitTest_Copy, 81);
            AllocSegment<float>(m_LimitBandPowers_Copy, 81);
            m_BandPowerLimitTest_Copy.Resize(0);
            m_LimitBandPowers_Copy.Resize(0);

            m_gateViewXPos = null;
            m_ZeroSpanTrace = null;

            m_IbemSweepResultsManager.PrepareResources();
            m_IbemFftResultsManager.PrepareResources();

            m_fftMacMeas.PrepareResources();
            m_fftMacMeas.Enabled = true;
            // Both engines report completion to the same handler; ReleaseResources removes these
            // subscriptions so repeated prepare/release cycles do not stack handlers.
            m_fftMacMeas.Completed += new EventHandler(OnMacCompleted);

            m_sweepMacMeas.PrepareResources();
            m_sweepMacMeas.Enabled = true;
            m_sweepMacMeas.Completed += new EventHandler(OnMacCompleted);

            _triggerParamEvents.PrepareResources();
        }

        public override void Start()
        {
            // Compensated gate length is recalculated from current gate settings before the base
            // class starts the measurement cycle.
            CompensatedGateLengthDepInfo compGateLengthDep = (CompensatedGateLengthDepInfo)DependencyResolver.GetDependencyInfo("CompensatedGateLengthDepInfo");
            compGateLengthDep.CalculateCompensatedGateLength();
            base.Start();
        }

        public override void ReleaseResources()
        {
            m_BandPowerLimitTest.Value = new SAListValue<float>(new float[] { float.NaN });
            m_LimitBandPowers.Value = new SAListValue<float>(new float[] { float.NaN });
            m_IbemSweepResultsManager.ReleaseResources();
            m_IbemFftResultsManager.ReleaseResources();

            m_gateViewXPos = null;
            m_ZeroSpanTrace = null;

            m_sweepMacMeas.ReleaseResources();
            m_sweepMacMeas.Enabled = false;
            // Removing a newly built delegate works because C# delegate removal matches on target
            // and method, so this removes the handler added in PrepareResources.
            m_sweepMacMeas.Completed -= new EventHandler(OnMacCompleted);
            // The compensated gate length dependency's setting alert and any popup advisory
            // message are cleared when resources are released.
            DependencyInfo compGateLengthDep = DependencyResolver.GetDependencyInfo(typeof(CompensatedGateLengthDepInfo));
            ((CompensatedGateLengthDepInfo)compGateLengthDep).ClearSettingAlert();

            if (m_messageService != null)
            {
                m_messageService.ClearPopupAdvisoryMsg();
            }
            m_fftMacMeas.ReleaseResources();
            m_fftMacMeas.Enabled = false;
            m_fftMacMeas.Completed -= new EventHandler(OnMacCompleted);
            // Base resources are released after both engines have been disabled and unsubscribed.
            base.ReleaseResources();
        }

        #region CCL - Call Chain
        protected override void OnSetup()
        {
	    	// The sweep path locks the data only around parameter copying; auto ranging in the
	    	// middle runs unlocked, and its helpers lock only while reading parameters, so the
	    	// operation itself does not hold the data lock.
	    	if ((MeasureMethod)m_measMethod.Value == MeasureMethod.Sweep)
            {
                lock (DataObject.SyncRoot)
                {
                    // Execution restarts at channel 0, and the channel count comes from the number
                    // of set points chosen in InitializeComponent.
                    m_sweepMacMeas.IndexToExecute = 0;
                    m_sweepMacMeas.TotalChannel = _numSetPoints.Value;
                    SetupSweepMacParameters();
                    SetupSweepIFBwParameters();
                    SetupSweepIFGain();
                }
                

                SetupSweepAutoAttenAndTriggerParams();
                
                lock(DataObject.SyncRoot)
                {
                    SetupSweepAttenParameters();
                    SetupSweepMacGateParams();
                    SetupSweepDiagAcqParams();

                    // The setup assistant runs before Setup on the same engine, and gate view's
                    // unseen trace is turned off after the engine is configured.
                    m_setupAssistantSweepMac.Run();
                    m_sweepMacMeas.Setup();

                    m_gateViewTraceHolder.EnableUnseenTrace = false;
                }
            }
            else
            {
                // SetFftParametersToMac takes the lock itself for its own phases, so it is called
                // outside it.
                SetFftParametersToMac();
                
                lock (DataObject.SyncRoot)
                {
                    m_setupAssistantFftMac.Run();
                    m_fftMacMeas.Setup();
                    // The sample rate must be derived from the engine's sample interval after
                    // Setup and before MemoryLimitCheck, which reads it back.
                    m_SampleRate.Value = IFBwUtilities.GetSampleRate(m_fftMacMeas.SampleInterval);
                    MemoryLimitCheck();
                }   
            }
            // Both Y auto-scale requests are cleared after every setup, whichever engine was used.
            m_DoYAutoScale_RF.Value = false;
            m_DoYAutoScale_FFT.Value = false;
        }

        protected override void OnAcquisition()
        {
            if ((MeasureMethod)m_measMethod.Value == MeasureMethod.Sweep)
            {             
                // With one set point the set-point counter is used as the engine index; with
                // several it is reduced by one, so a counter of 3 executes index 2.
                if (_numSetPoints.Value == 1)
                {
                    m_sweepMacMeas.IndexToExecute = _setPointCounter.Value;
                }
                else
                {
                    m_sweepMacMeas.IndexToExecute = _setPointCounter.Value-1;
                }             
                m_sweepMacMeas.Execute();
            }

            else
            {
		        // The FFT engine receives the target count and a one-based running count: counter
		        // 0 gives AverageCount 1.
		        m_fftMacMeas.AverageNumber = _averageNumber.Value;
        		m_fftMacMeas.AverageCount = _averageCounter.Value + 1;
                m_fftMacMeas.Execute();
            }
    	}
        
        // MACEngineBase Completed
        private void OnMacCompleted(object sender, EventArgs e)
        {
            // The flag is set before the end-of-acquisition event so OnProcessResults sees it when
            // it runs.
            m_JustDidAcq = true;
            // Signal measurement layer that acquisition completed
            SignalMeasControlEv(MeasControlEv.EndOfAcquisition);
        }

        private void SweepCompleted(object sender, EventArgs e)
        {
            m_JustDidAcq = true;
            SignalMeasControlEv(MeasControlEv.EndOfAcquisition);
        }

        protected override void OnProcessResults()
        {
            // The whole pass runs under DataObject.SyncRoot. When no new acquisition is flagged,
            // only LimitTest reruns on the band powers already held and the dirty-marker flag is
            // cleared.
            lock (DataObject.SyncRoot)
            {
                if ((bool)m_JustDidAcq)
                {
                    m_JustDidAcq = false;

                    if ((MeasureMethod)m_measMethod.Value == MeasureMethod.Sweep)
                    {
                        // In gate view the zero-span trace is copied to the gate view holder
                        // before the result manager reads the same engine's results.
                        if (m_gateView.Value)
                        {
                            GateViewCompleted();
                        }
                        m_IbemSweepResultsManager.GetResultsOnMacComplete();
                        // Status bits come from whichever engine produced the results.
                        _statusBitsManager.SetStatusBits(m_sweepMacMeas.StatusBits);
                    }
                    else
                    {
                        m_IbemFftResultsManager.GetResultsOnMacComplete();
                        _statusBitsManager.SetStatusBits(m_fftMacMeas.StatusBits);
                    }

                    // DoAverage runs only after a new acquisition, while LimitTest runs on every
                    // pass so limit changes take effect immediately.
                    DoAverage();
                }
                LimitTest();

                // DirtyMarker, set by attenuation and diagnostic events, is cleared once the
                // results have been processed.
                IBooleanParameter dirtyMarkerParam = _dataDictionary["DirtyMarker"] as IBooleanParameter;
                dirtyMarkerParam.Value = false;
            }

            ResultsUpdated = true;
        }
        /// <summary>
        /// Copies the engine's zero-span trace into the gate view holder and spaces X positions
        /// evenly over GateViewSweepTime: with 5 points and 1 ms, positions are 0, 0.25, 0.5, 0.75
        /// and 1 ms, so the last point lands on the full sweep time.
        /// </summary>
        private void GateViewCompleted()
        {
            m_gateViewTraceHolder.DataAmount = m_sweepMacMeas.ZeroSpanTrace.Count;
            m_gateViewTraceHolder.NumberOfValidPoints = m_sweepMacMeas.ZeroSpanTrace.Count;
            int discreteTraceNumBuckets = m_sweepMacMeas.ZeroSpanTrace.Count;

            // The X buffer is reused while the point count stays the same and reallocated only
            // when it changes.
            if ((m_gateViewXPos == null) || (m_gateViewXPos.Length != discreteTraceNumBuckets))
            {
                m_gateViewXPos = new double[discreteTraceNumBuckets];
            }

            for (int i = 0; i < discreteTraceNumBuckets; i++)
            {
                m_gateViewXPos[i] = i * (m_gateSweepTime.Value / (discreteTraceNumBuckets - 1));
            }

            m_gateViewTraceHolder.TraceIndex = m_gateViewXPos;

            if ((m_ZeroSpanTrace == null) || (m_ZeroSpanTrace.Length != m_sweepMacMeas.ZeroSpanTrace.Count))
            {
                m_ZeroSpanTrace = new double[m_sweepMacMeas.ZeroSpanTrace.Count];
            }

            for (int i = 0; i < m_sweepMacMeas.ZeroSpanTrace.Count; i++)
            {
                m_ZeroSpanTrace[i] = (double)m_sweepMacMeas.ZeroSpanTrace[i];
            }
            m_gateViewTraceHolder.Trace = m_ZeroSpanTrace;
            // The holder's sweep time comes from the engine rather than the parameter used to
            // space the X positions.
            m_gateViewTraceHolder.SweepTime = m_sweepMacMeas.GateViewSweepTime;
        }
        protected override void OnMeasInvalidProcessResults()
        {
        }
        protected override void OnAbort(StateMachine.MeasStateMachine.MeasState lastState)
        {
            // Both engines are aborted whichever method is selected, so switching methods cannot
            // leave the other engine running.
            if ((MeasureMethod)m_measMethod.Value == MeasureMethod.Sweep)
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
        #endregion
        #region Get & Set Data
        private void SetupSweepMacParameters()
        {
            // Frequencies, sweep time and point count are copied from the dictionary into the
            // sweep engine before the detector and bandwidth choices.
            m_sweepMacMeas.TxFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("TxFrequency").Value;
            m_sweepMacMeas.StartFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("StartFrequency").Value;
            // The sweep engine always runs at zero span, and receives one tenth of the Sweep Time
            // parameter: 100 ms becomes 10 ms.
            m_sweepMacMeas.Span = 0;
            m_sweepMacMeas.SweepTime = _dataDictionary.SafeGet<ITimeParameter>("Sweep Time").Value / 10;
            m_sweepMacMeas.DataAmount = _dataDictionary.SafeGet<IIntParameter>("Sweep Points").Value;

            IEnumParameter detIwParam = _dataDictionary.SafeGet("Detector") as IEnumParameter;
	        // When gate view is on and the LO cannot sweep, RBW is forced to the smaller of Span
	        // and the platform MaxIFBW with a flattop shape and peak detection; the detector
	        // parameter is ignored.
	        if (m_gateView.Value == true && BriroDor.Utils.PlatformUtils.LOCanSweep(m_platformDB) == false)
	        {
		        m_sweepMacMeas.ResolutionBW = 
			        Math.Min(
			        _dataDictionary.SafeGet<IFrequencyParameter>("Span").Value,
			        m_platformDB.SafeGet<double>("MaxIFBW"));
		        m_sweepMacMeas.ResolutionBWType = "Flattop";
                m_sweepMacMeas.DetectorMode = BriroDor.MAC.PhysicsEnums.DetectorMode.peak ;
	        }
	        else
	        {
			    // Detector values map one to one onto engine modes; any unlisted detector falls
			    // back to sample.
			    switch((Detector)detIwParam.Value)
			    {
				    case Detector.Positive: 
					    m_sweepMacMeas.DetectorMode = PhysicsEnums.DetectorMode.max;
					    break;
				    case Detector.Negative: 
					    m_sweepMacMeas.DetectorMode = PhysicsEnums.DetectorMode.min;
					    break;
				    case Detector.Peak: 
					    m_sweepMacMeas.DetectorMode = PhysicsEnums.DetectorMode.peak;
					    break;
				    case Detector.Sample: 
					    m_sweepMacMeas.DetectorMode = PhysicsEnums.DetectorMode.sample;
					    break;
				    case Detector.Average: 
					    m_sweepMacMeas.DetectorMode = PhysicsEnums.DetectorMode.average;
					    break;
				    default:
					    m_sweepMacMeas.DetectorMode = PhysicsEnums.DetectorMode.sample;
					    break;
			    }	

			    m_sweepMacMeas.ResolutionBW = _dataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").Value;

			    // Only a Gaussian RBW shape is passed as Gaussian; every other shape becomes
			    // Flattop.
			    if ((PhysicsEnums.RBWType)_dataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Shape").Value ==
					    PhysicsEnums.RBWType.Gaussian)
			    {
				    m_sweepMacMeas.ResolutionBWType = "Gaussian";
			    }
			    else
			    {
				    m_sweepMacMeas.ResolutionBWType = "Flattop";
			    }
	        }

	        m_sweepMacMeas.VideoBW = _dataDictionary.SafeGet<IFrequencyParameter>("Video Bandwidth").Value;
            // SweepNum sets the max-hold count on the engine, the same value InitializeComponent
            // copies into the average number.
            m_sweepMacMeas.MaxHoldNum = _dataDictionary.SafeGet<IIntParameter>("SweepNum").Value;

            // Normal, Average, Power and MaxHold trace types map to the engine's Normal, Average,
            // RMS and MaxHold; any other trace type leaves the engine's previous averaging type in
            // place.
            if (m_TraceType.Value.Equals(TraceType.Normal))
            {
                m_sweepMacMeas.AverageType = IbemEnums.AverageTypeSelection.Normal;
            }
            else if (m_TraceType.Value.Equals(TraceType.Average))
            {
                m_sweepMacMeas.AverageType = IbemEnums.AverageTypeSelection.Average;
            }
            else if (m_TraceType.Value.Equals(TraceType.Power))
            {
                m_sweepMacMeas.AverageType = IbemEnums.AverageTypeSelection.RMS;
            }
            else if (m_TraceType.Value.Equals(TraceType.MaxHold))
            { 
            	m_sweepMacMeas.AverageType = IbemEnums.AverageTypeSelection.MaxHold;
            }

	        IEnumParameter rbwShape = _dataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            Hashtable platformDB = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
	        IIntParameter phaseNoiseParam = base.DataDictionary["Phase Noise Opt"] as IIntParameter;
            // LO mode is set only when the Phase Noise Opt parameter exists; it is looked up from
            // the platform LO mapping for a scalar acquisition at the current span.
            if ( phaseNoiseParam != null)
            {
                ILoMapping loMapping = (ILoMapping)platformDB["LOMapping"];
                Agilent.Physics.LOMode loMode = loMapping.Mapping(
                    phaseNoiseParam.Value,
                    AcquisitionTech.Scalar,
                    m_span.Value,
                    double.NaN,
                    PNOMappingTable.BAndFetch);
                m_sweepMacMeas.LOMode = BriroDor.MAC.MacEnumConverter.ToMacEnum(loMode);
            }
        }
        private void SetupSweepIFBwParameters()
        {
        }
        
        private void SetupSweepAttenParameters()
        {
            IBooleanParameter intPreampParam = _dataDictionary.SafeGet("Internal Preamp") as IBooleanParameter;
            IEnumParameter intPreampBandParam = _dataDictionary.SafeGet("Internal Preamp Band") as IEnumParameter;

            // Preamp mode stays off unless the internal preamp is on and its band is High or Full;
            // any other band also maps to off.
            PhysicsEnums.PreAmpMode preAmpMode = PhysicsEnums.PreAmpMode.off;

            if (intPreampParam.Value)
            {
                switch ((PreampBand)intPreampBandParam.Value)
                {
                    case PreampBand.High:
                        preAmpMode = PhysicsEnums.PreAmpMode.highBand;
                        break;
                    case PreampBand.Full:
                        preAmpMode = PhysicsEnums.PreAmpMode.fullBand;
                        break;
                    default:
                        preAmpMode = PhysicsEnums.PreAmpMode.off;
                        break;
                }
            }
            else
            {
                preAmpMode = PhysicsEnums.PreAmpMode.off;
            }

            // Preselector offset, mechanical and electrical attenuation and the electrical bypass
            // flag are read straight from the dictionary by name.
            m_sweepMacMeas.PreSelectorOffset = DDUtil.ExtractDoubleVal(_dataDictionary, "Preselector Adjust");
            m_sweepMacMeas.MechanicalAttenuation = DDUtil.ExtractDoubleVal(_dataDictionary, "Mechanical Atten");
            m_sweepMacMeas.ElectricalAttenuationBypass = DDUtil.ExtractBoolVal(_dataDictionary, "Electrical Atten Bypass");
            m_sweepMacMeas.ElectricalAttenuation = DDUtil.ExtractDoubleVal(_dataDictionary, "Electrical Atten");

            m_sweepMacMeas.FeGain = m_FeGain.Value;
            m_sweepMacMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;

            m_sweepMacMeas.PreAmpMode = preAmpMode;
            // The external gain is passed as a positive amplitude adjustment here, while the FFT
            // path passes the same value negated as ExternalAtten.
            m_sweepMacMeas.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(_dataDictionary, false);

            m_sweepMacMeas.LowBandSwitchBypass = 
                MicrowavePathStateUtility.SetupLowBandSwitchBypass(_dataDictionary);
        }

        private void SetupSweepIFGain()
        {

            // The IF gain parameter is passed through as an on/off flag; the FFT engine instead
            // receives 10 or 0.
            if (DDUtil.ExtractBoolVal(_dataDictionary, "IFGain"))
                m_sweepMacMeas.IFGain = true;
            else
                m_sweepMacMeas.IFGain = false;
        }

        private void SetupSweepMacTriggerParams()
        {
            // The detected relative burst level is forwarded only when the parameter exists and
            // lies between -900 and 30 inclusive; otherwise the overload without a level is used.
            IMacEngine sweepMacMeasAsMacEngine = m_sweepMacMeas;
            IDoubleParameter detectedPeakPowerLevelRFBurstRelParam = _dataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
            if (detectedPeakPowerLevelRFBurstRelParam == null ||
                detectedPeakPowerLevelRFBurstRelParam.Value < -900 ||
                detectedPeakPowerLevelRFBurstRelParam.Value > 30)
            {
                TriggerUtils.SetMacParameters(sweepMacMeasAsMacEngine, _dataDictionary);
            }
            else
            {
                TriggerUtils.SetMacParameters(sweepMacMeasAsMacEngine, _dataDictionary,
                    detectedPeakPowerLevelRFBurstRelParam.Value);
            }
        }

        private void SetupSweepMacGateParams()
        {
            // Gate view, gate state, delay and length are copied every setup; the optional
            // holdoff, holdoff auto and delay compensation parameters are copied only when
            // present.
            m_sweepMacMeas.GateView = m_gateView.Value;
    m_sweepMacMeas.GateViewSweepTime = m_gateSweepTime.Value;
    m_sweepMacMeas.GateState = m_gateState.Value;
    m_sweepMacMeas.GateDelay = m_gateDelay.Value;
    m_sweepMacMeas.GateLength = m_gateLength.Value;
            
    ITimeParameter gateHoldoffParam = DataDictionary.SafeGet("GateHoldoff") as ITimeParameter;
    if (gateHoldoffParam != null)
    {
        m_sweepMacMeas.GateHoldoff = gateHoldoffParam.Value;
    }

    IBooleanParameter gateHoldoffAutoParam = DataDictionary.SafeGet("GateHoldoffAuto") as IBooleanParameter;
    if (gateHoldoffAutoParam != null)
    {
        m_sweepMacMeas.GateHoldoffAuto = gateHoldoffAutoParam.Value;
    }

    IEnumParameter gateDelayComParam = DataDictionary.SafeGet("GateDelayCompensation") as IEnumParameter;
    if (gateDelayComParam != null)
    {
        // Disabled, Linear and RfFrontEnd compensation map to the engine's three modes; any other
        // value leaves the engine's previous setting.
        switch ((GateDelayCompensation)gateDelayComParam.Value)
        {
            case GateDelayCompensation.Disabled:
                m_sweepMacMeas.GateDelayCompensation = PhysicsEnums.PhysicsGateDelayCompensation.disabled;
                break;
            case GateDelayCompensation.Linear:
                m_sweepMacMeas.GateDelayCompensation = PhysicsEnums.PhysicsGateDelayCompensation.linearDelay;
                break;
            case GateDelayCompensation.RfFrontEnd:
                m_sweepMacMeas.GateDelayCompensation = PhysicsEnums.PhysicsGateDelayCompensation.rfFrontEndDelay;
                break;
        }
    }
                
    // Each gate source sets its own level: External1 and External2 read elements 0 and 1 of the
    // external level array, RF burst and video read their own levels, and Immediate sets none;
    // unlisted sources leave the engine unchanged.
    switch ((TriggerSource)m_gateSource.Value)
    {
        case TriggerSource.External1:
            m_sweepMacMeas.GateSource = PhysicsEnums.GateSource.external1;
            m_sweepMacMeas.GateLevel = 
                _dataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[0].Value;
            break;
        case TriggerSource.External2:
            m_sweepMacMeas.GateSource = PhysicsEnums.GateSource.external2;
            m_sweepMacMeas.GateLevel = 
                _dataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[1].Value;
            break;
        case TriggerSource.Immediate:
            m_sweepMacMeas.GateSource = PhysicsEnums.GateSource.free;
            break;
        case TriggerSource.PeriodicTimer:
            m_sweepMacMeas.GateSource = PhysicsEnums.GateSource.framePeriodic;
            // For the periodic timer, the sync source picks which trigger level becomes the gate
            // level; the trigger-system sync source and any unlisted source set no level.
            switch ((PeriodTrigSyncSource)_dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source").Value)
            {
                case PeriodTrigSyncSource.TriggerSystem:
                    m_sweepMacMeas.FrameTriggerSyncSource = 
                        Types.PeriodTrigSyncSource.triggerSystem;
                    break;
                case PeriodTrigSyncSource.External1:
                    m_sweepMacMeas.FrameTriggerSyncSource =
                        Types.PeriodTrigSyncSource.external1;
                    m_sweepMacMeas.GateLevel =
                        _dataDictionary.SafeGet<IDoubleParameter>("External1 Trigger Level").Value;
                    break;
                case PeriodTrigSyncSource.External2:
                    m_sweepMacMeas.FrameTriggerSyncSource =
                        Types.PeriodTrigSyncSource.external2;
                    m_sweepMacMeas.GateLevel =
                        _dataDictionary.SafeGet<IDoubleParameter>("External2 Trigger Level").Value;
                    break;
                case PeriodTrigSyncSource.RfBurst:
                    m_sweepMacMeas.FrameTriggerSyncSource =
                        Types.PeriodTrigSyncSource.RfBurst;
                    m_sweepMacMeas.GateLevel =
                        _dataDictionary.SafeGet<IDoubleParameter>("RFBurst Trigger Level Abs").Value;
                    break;
                default:
                    m_sweepMacMeas.FrameTriggerSyncSource =
                        Types.PeriodTrigSyncSource.triggerSystem;
                    break;
            }
            m_sweepMacMeas.FrameTriggerPeriod = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value;
            ITimeParameter muiSaveValue = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI Save");
            ITimeParameter muiBaseValue = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI");
            // The one-time frame offset is the sum of the two offset parameters: 2 µs plus 3 µs
            // gives 5 µs.
            m_sweepMacMeas.FrameTriggerOffsetOnce = muiBaseValue.Value + muiSaveValue.Value;
            break;
        case TriggerSource.RfBurst:
            m_sweepMacMeas.GateSource = PhysicsEnums.GateSource.rfBurst;
            m_sweepMacMeas.GateLevel = 
                _dataDictionary.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs").Value;
            break;
        case TriggerSource.Video:
            m_sweepMacMeas.GateSource = PhysicsEnums.GateSource.video;
            m_sweepMacMeas.GateLevel = 
                _dataDictionary.SafeGet<IAmplitudeParameter>("Video Trigger Level").Value;
            break;
    }

    // Edge and Level gate control, and negative and positive polarity, map directly; other values
    // leave the engine settings as they were.
    switch ((GateControl)m_gateControl.Value)
    {
        case GateControl.Edge:
            m_sweepMacMeas.GateControl = Types.GateControl.edge;
            break;
        case GateControl.Level:
            m_sweepMacMeas.GateControl = Types.GateControl.level;
            break;
    }

    switch ((Slope)m_gatePolarity.Value)
    {
        case Slope.Negative:
            m_sweepMacMeas.GatePolarity = PhysicsEnums.GatePolarity.negative;
            break;
        case Slope.Positive:
            m_sweepMacMeas.GatePolarity = PhysicsEnums.GatePolarity.positive;
            break;
    }
}

    private void SetupSweepDiagAcqParams()
    {
        // Diagnostic acquisition source type, location and location type go to the sweep engine,
        // and also to the common sweep acquisition when one exists.
        PhysicsEnums.SimulationType simulationType = (PhysicsEnums.SimulationType)DDUtil.ExtractEnumVal(_dataDictionary, "DiagAcq_PhysicsSourceSimulationType");
        string physicsSourceLocation = _dataDictionary.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
        PhysicsEnums.LocationType locationType = (PhysicsEnums.LocationType)DDUtil.ExtractEnumVal(_dataDictionary, "DiagAcq_PhysicsSourceLocationType");

        m_sweepMacMeas.DataSourceSimulationType = simulationType;
        m_sweepMacMeas.DataSourceLocation = physicsSourceLocation;
        m_sweepMacMeas.DataSourceLocationType = locationType;

        if (m_commonSweepAcq != null)
        {
            m_commonSweepAcq.Variables["DataSourceSimulationType"].Value = 
                simulationType;
            m_commonSweepAcq.Variables["DataSourceLocation"].Value = 
                physicsSourceLocation;
            m_commonSweepAcq.Variables["DataSourceLocationType"].Value = 
                locationType;
        }
    }

    private void SetupSweepAutoAttenAndTriggerParams()
    {
        // Starts from the stored detected peak level, which is used unchanged when FeGain mode is
        // Manual.
        double parameterCurrentAutoAttenAndTrigLevel = 
            DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");

        // With FeGain mode Off, auto attenuation supplies the level; with any mode other than Off
        // or Manual, power ranging runs first and FeGain ranging, when available, replaces its
        // result.
        if (((ManualAutoOff)m_FeGainMode.Value) == ManualAutoOff.Off)
        {
            parameterCurrentAutoAttenAndTrigLevel = AutoAtten();
        }
        else if (((ManualAutoOff)m_FeGainMode.Value) != ManualAutoOff.Manual)
        {
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                parameterCurrentAutoAttenAndTrigLevel = AutoPowerRanging();
            }
            if (IoUtils.AutoFeGainAvailable())
            {
                parameterCurrentAutoAttenAndTrigLevel = AutoFeGain();
            }
        }

        IMacEngine sweepMacMeasAsMacEngine = m_sweepMacMeas;
        // The chosen level is passed to the trigger setup so trigger levels follow the level just
        // measured.
        TriggerUtils.SetMacParameters(sweepMacMeasAsMacEngine, DataDictionary, parameterCurrentAutoAttenAndTrigLevel);

        TriggerSource triggerSource = (TriggerSource)_dataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value;
        // Zero-span delay compensation is on only when the selected trigger source is RF burst,
        // External1 or External2 and that same source's compensation flag is set.
        if ((triggerSource == TriggerSource.RfBurst &&
             _dataDictionary.SafeGet<IBooleanParameter>("RFBurst Trigger Zero Span Delay Comp").Value) ||
            (triggerSource == TriggerSource.External1 &&
             _dataDictionary.SafeGet<IBooleanParameter>("External1 Trigger Zero Span Delay Comp").Value) ||
            (triggerSource == TriggerSource.External2 &&
             _dataDictionary.SafeGet<IBooleanParameter>("External2 Trigger Zero Span Delay Comp").Value))
        {
            m_sweepMacMeas.ZeroSpanTrigDelayCompensation = true;
        }
        else
        {
            m_sweepMacMeas.ZeroSpanTrigDelayCompensation = false;
        }
    }

    private double AutoAtten()
    {
        Hashtable platformDB = 
            DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
        IBooleanParameter elecAttenAvailParam = 
            DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
        IBooleanParameter elecAttenStateParam = 
            DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
        IBooleanParameter internalPreampParam = 
            DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
        IEnumParameter preAdjAttenParam = 
            DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
        IBooleanParameter enforceAutoAttenParam = 
            DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

        // Whether auto attenuation runs depends on platform data, electrical attenuation
        // availability and state, the enforce flag, the pre-adjust method, the internal preamp and
        // auto-ranging.
        bool autoAttenRequired = AttenParamFactory.AutoAttenRequired(
            platformDB, 
            elecAttenAvailParam.Value, 
            elecAttenStateParam.Value,
            enforceAutoAttenParam.Value,
            (PreAdjustAttenMethod)preAdjAttenParam.Value,
            internalPreampParam.Value, 
            m_isAutoRangingEnabled);

        double peakPowerValue;
        if (autoAttenRequired)
        {
            BriroDor.Measurements.MeasurementOperation.AttenCombinationType attCombType =
                AttenParamFactory.GetAttenCombinationType(elecAttenAvailParam.Value, elecAttenStateParam.Value,
                enforceAutoAttenParam.Value, (PreAdjustAttenMethod)preAdjAttenParam.Value);
            // The enforce flag is cleared after a run so a forced auto attenuation happens once;
            // when not required, the stored detected peak level is returned instead.
            peakPowerValue = DoAutoAttenuation(attCombType);
            enforceAutoAttenParam.Value = false;
        }
        else
        {
            peakPowerValue = 
                DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
        }

        return peakPowerValue;
    }

    private double DoAutoAttenuation(BriroDor.Measurements.MeasurementOperation.AttenCombinationType attCombType)
    {
        // Only the parameter reads are locked; the attenuation operation itself runs outside the
        // lock.
        lock (DataObject.SyncRoot)
        {
            m_autoAttenMop.CentFreq = DataDictionary.SafeGetValue<double>("TxFrequency");
            m_autoAttenMop.MAttenInitValue = DataDictionary.SafeGetValue<double>("Mechanical Atten");
            m_autoAttenMop.IfGainHigh = DataDictionary.SafeGetValue<bool>("IFGain");
            m_autoAttenMop.PeakToMeanRatio = DataDictionary.SafeGetValue<double>("Peak To Mean Ratio For Standard");
            m_autoAttenMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(DataDictionary);
        }
        // The search uses a fixed zero-span swept acquisition: 8 MHz RBW, 50 MHz VBW, 10 ms sweep,
        // peak detection, no dither and ADC-clip ranging.
        m_autoAttenMop.AcqDataType = BriroDor.Measurements.MeasurementOperation.AcquisitionDataType.SweptBuckets;
        m_autoAttenMop.Rbw = 8e6;
        m_autoAttenMop.Vbw = 50e6;
        m_autoAttenMop.SweepTime = 0.01;
        m_autoAttenMop.Span = 0;
        m_autoAttenMop.DetectorMode = BriroDor.MAC.PhysicsEnums.DetectorMode.peak;
        m_autoAttenMop.AttenCombination = attCombType;
        m_autoAttenMop.IsDitherOn = false;
        m_autoAttenMop.IsPartialCalc = false;
        m_autoAttenMop.PowerSearchMode = BriroDor.Measurements.MeasurementOperation.PowerSearchModeType.modePEAK;
        m_autoAttenMop.RangeType = BriroDor.Measurements.MeasurementOperation.AttenRangeType.ADCClip;

        BriroDor.Measurements.MeasurementOperation.AutoAttenuator.AttenAndMaxPowerValueResult results =
            m_autoAttenMop.Operate();
        lock (DataObject.SyncRoot)
        {
            
            PreAdjustAttenMethod attChoice = 
                DataDictionary.SafeGetValue<PreAdjustAttenMethod>("Pre-Adjust Atten");
            bool enforeceAutoAtten = DataDictionary.SafeGetValue<bool>("_EnforceAutoAtten");
            // The computed electrical and mechanical attenuation values are stored only when
            // pre-adjust is not Off or auto attenuation is enforced; this runs before AutoAtten
            // clears the enforce flag.
            if (attChoice != PreAdjustAttenMethod.Off || enforeceAutoAtten)
            {
                ((IDoubleParameter)DataDictionary.SafeGet("AutoCalcElecAttenValue")).Value = results.EAttenValue;
                ((IDoubleParameter)DataDictionary.SafeGet("AutoCalcMechAttenValue")).Value = results.MAttenValue;
            }
        }

        // The measured peak power is returned to the caller for the trigger level setup.
        return results.PeakPower;
    }

    private double AutoPowerRanging()
    {
        Hashtable platformDB = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
        IEnumParameter preAdjAttenParam = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
        IBooleanParameter enforceAutoAttenParam = 
            DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
        // Ranging runs only when AutoPowerRangingRequired agrees; after a run the enforce flag is
        // cleared, otherwise the stored detected peak level is returned.
        bool autoRangingRequired = AttenParamFactory.AutoPowerRangingRequired(
            platformDB, 
            enforceAutoAttenParam.Value, 
            (PreAdjustAttenMethod)preAdjAttenParam.Value,
            m_isAutoRangingEnabled);

        double peakPowerValue;
        if (autoRangingRequired)
        {
            peakPowerValue = DoPowerRanging();
            enforceAutoAttenParam.Value = false;
        }
        else
        {
            peakPowerValue =
                DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
        }

        return peakPowerValue;
    }

    private double DoPowerRanging()
    {
        BriroDor.Measurements.MeasurementOperation.AutoPowerRanging.AutoRangeResults rangeResult;

        lock (DataObject.SyncRoot)
        {
            // IF bandwidth starts as the smaller of platform MaxIFBW and span, and is changed only
            // on analyzers whose IQ bandwidth limit is below the span.
            double maxIFBW = Math.Min((double)m_platformDB["MaxIFBW"], m_span.Value);
            double maxBWForIQMeas = (double)m_platformDB["MaxInfoBWForIQMeas"];
            if (LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.Analyzer && maxBWForIQMeas < m_span.Value)
            {
                // When two IQ widths cover span plus 1 MHz, the width is half the span in whole
                // MHz, forced odd: with a 6 MHz limit and 10 MHz span, 12 > 11, so 10/2 = 5,
                // already odd, gives 5 MHz.
                if (maxBWForIQMeas * 2 > m_span.Value + 1e6)
                {
                    int mulNum = (int)((m_span.Value / 1e6) / 2);
                    if (mulNum % 2 == 0)
                    {
                        mulNum++;
                    }
                    maxIFBW = mulNum * 1e6;
                }
                else if (maxBWForIQMeas * 3 > m_span.Value)
                {
                    // When three widths cover the span, a third of it in whole MHz is forced odd
                    // and raised by 2 if three widths still fall short: a 4 MHz limit and 9 MHz
                    // span give 3, and 9 is not below 9, so 3 MHz.
                    int mulNum = (int)((m_span.Value / 1e6) / 3);
                    if (mulNum % 2 == 0)
                    {
                        mulNum++;
                    }
                    if (3 * mulNum * 1e6 < m_span.Value)
                    {
                        mulNum += 2;
                    }
                    maxIFBW = mulNum * 1e6;
                }
                // This branch centres ranging on TxFrequency, while the other branch uses Center
                // Frequency.
                IFrequencyParameter centerFreqParam = DataDictionary.SafeGet<IFrequencyParameter>("TxFrequency");
                m_autoPowerRangingMop.GeneralSetup(
                    MeasMode.BLUETOOTH,
                    centerFreqParam.Value,
                    DataDictionary.SafeGetValue<bool>("IFGain"),
                    maxIFBW);
            }
            else
            {
                m_autoPowerRangingMop.GeneralSetup(
                    MeasMode.BLUETOOTH,
                    DataDictionary.SafeGetValue<double>("Center Frequency"),
                    DataDictionary.SafeGetValue<bool>("IFGain"),
                    maxIFBW);
            }
            
            // The power range setting is supplied as the operation's starting peak power.
            m_autoPowerRangingMop.PeakPower = DataDictionary.SafeGetValue<double>("RangeInDbm");
        }
        rangeResult = m_autoPowerRangingMop.Operate();
        IDoubleParameter autoCalcRFInputPowerRangeParam =
            DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
        // The ranged peak power is stored for display and also returned as the trigger level.
        autoCalcRFInputPowerRangeParam.Value = rangeResult.PeakPower;

        return rangeResult.PeakPower;
    }

    private double AutoFeGain()
    {
        // FeGain ranging uses a 5 ms IQ acquisition at the platform's maximum IF bandwidth around
        // TxFrequency.
        AssertUtil.DebugAssert("AutoFeGain", m_AutoFeGainMop != null,
            "m_AutoFeGainMop is null");
        lock (DataObject.SyncRoot)
        {
            m_AutoFeGainMop.CentFreq = DataDictionary.SafeGetValue<double>("TxFrequency");
            m_AutoFeGainMop.IfBw = (double)m_platformDB["MaxIFBW"];
            m_AutoFeGainMop.IfGainHigh = DataDictionary.SafeGetValue<bool>("IFGain");
            m_AutoFeGainMop.InfoBw = DataDictionary.SafeGetValue<double>("InfoBw");
            m_AutoFeGainMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(DataDictionary, false);
        }
        m_AutoFeGainMop.AcqDataType = BriroDor.Measurements.MeasurementOperation.AcquisitionDataType.IQPairs;

        m_AutoFeGainMop.IqAcqTime = 0.005; //5ms
        BriroDor.Measurements.MeasurementOperation.AutoFeGain.AutoRangeResults rangeResult = m_AutoFeGainMop.Operate();
        // The ranging result is applied even if the success assertion fails: FeGain and the
        // multiport adapter preamp are written back to the dictionary.
        AssertUtil.Assert(rangeResult.RangeSuccess, false);

        m_FeGain.Value = rangeResult.FeGain;
        m_MPAdapterPreamp.Value = rangeResult.MpaPreAmpState;

        return rangeResult.PeakPower;
    }

        /// <summary>
        /// Sets the FFT engine's IF bandwidth from the span, held at the widest information
        /// bandwidth and rounded down to an odd whole number of MHz, so the span splits into 1 MHz
        /// channels centred on the carrier. The rounded bandwidth is written back to InfoBw, and
        /// the span only shrinks to it.
        /// </summary>
        private void SetupFftIFBwParameters()
        {
            // Arbitrary sample rate is only turned on here, never off, when the IF path reports it
            // available.
            if (IFPathStateHelpers.IsArbitrarySampleRateAvailable)
            {
                m_fftMacMeas.ArbitrarySampleRate = true;
            }
            m_fftMacMeas.IFTypeAuto = BriroDor.MAC.MiscEnums.IFAutomationType.Auto;
            m_fftMacMeas.ChannelFilterShape = PhysicsEnums.ChannelFilterShapeEnum.Normal;

            m_fftMacMeas.IFBW = System.Math.Min(m_span.Value, m_infoBw.MaxValue);
            // Worked example: span 10 MHz below the InfoBw maximum gives IFBW 10 MHz, bandNum
            // (int)(9/2) = 4, IFBW 9 MHz, 9 channels, and the span is then reduced to 9 MHz.
            int bandNum = (int)((m_fftMacMeas.IFBW - 1E6) / 2E6);
            m_fftMacMeas.IFBW = bandNum * 2E6 + 1E6;
            m_infoBw.Value = m_fftMacMeas.IFBW;
            m_fftMacMeas.TotalChannel = 2 * bandNum + 1;

            if (m_fftMacMeas.IFBW < m_span.Value)
            {
                m_span.Value = m_fftMacMeas.IFBW;
            }
            // The engine's start frequency is copied back to the StartFrequency parameter, which
            // SetFftParametersToMac then sends to the engine.
            m_StartFrequency.Value = m_fftMacMeas.StartFrequency;
        }

        private void SetFftParametersToMac()
    {
        // Setup runs in three phases: bandwidth and method under the lock, ranging without it,
        // then acquisition, diagnostic and IF gain settings under the lock again.
        lock (DataObject.SyncRoot)
        {
            SetupFftIFBwParameters();

            m_fftMacMeas.TxFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("TxFrequency").Value;
            m_fftMacMeas.StartFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("StartFrequency").Value;
            m_fftMacMeas.FftMeasMethod = 
                (BriroDor.MAC.BTAcpEnums.FftMeasureMethod)_dataDictionary.SafeGet<IEnumParameter>("FftMeasMethod").Value;
            m_fftMacMeas.DetectType = BTAcpEnums.DetectType.Sample;
            // The overlap parameter is a percentage converted to a fraction: 50 becomes 0.5.
            m_fftMacMeas.FftOverlapFactor = 0.01 * _dataDictionary.SafeGet<IDoubleParameter>("FftOverlapFactor").Value;

            // Trace types map as in the sweep path; unmatched trace types leave the engine's
            // previous averaging type.
            if (m_TraceType.Value.Equals(TraceType.Normal))
            {
                m_fftMacMeas.AverageType = BTAcpEnums.AverageTypeSelection.Normal;
            }
            else if (m_TraceType.Value.Equals(TraceType.Average))
            {
                m_fftMacMeas.AverageType = BTAcpEnums.AverageTypeSelection.Average;
            }
            else if (m_TraceType.Value.Equals(TraceType.Power))
            {
                m_fftMacMeas.AverageType = BTAcpEnums.AverageTypeSelection.RMS;
            }
            else if (m_TraceType.Value.Equals(TraceType.MaxHold))
            {
                m_fftMacMeas.AverageType = BTAcpEnums.AverageTypeSelection.MaxHold;
            }
        }

        // A failure in auto ranging or trigger setup is logged and setup continues with the
        // remaining phases.
        try
        {
            SetupFftAutoAttenAndTriggerParams();
        }
        catch (Exception ex)
        {
            BriroDor.SystemInternal.MessageLogger.Instance.Publish("TDMarkerYArrayDepInfo.AdjustMarkerY",
                System.Diagnostics.EventLogEntryType.Error, new string[] { ex.Message.ToString() });
        }


        lock (DataObject.SyncRoot)
        {
            SetFftAcqHandlerParameters();
            SetupFftDiagAcqParams();
            SetupFftIFGain();
        }
    }

    private void SetupFftAutoAttenAndTriggerParams()
    {
        // Same level selection as the sweep path, except that no zero-span delay compensation is
        // set afterwards.
        double parameterCurrentAutoAttenAndTrigLevel =
            DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");

        if (((ManualAutoOff)m_FeGainMode.Value) == ManualAutoOff.Off)
        {
            parameterCurrentAutoAttenAndTrigLevel = AutoAtten();
        }
        else if (((ManualAutoOff)m_FeGainMode.Value) != ManualAutoOff.Manual)
        {
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                parameterCurrentAutoAttenAndTrigLevel = AutoPowerRanging();
            }
            if (IoUtils.AutoFeGainAvailable())
            {
                parameterCurrentAutoAttenAndTrigLevel = AutoFeGain();
            }
        }

        TriggerUtils.SetMacParameters(m_fftMacMeas, DataDictionary, parameterCurrentAutoAttenAndTrigLevel);
    }

    private void SetFftAcqHandlerParameters()
    {
        m_fftMacMeas.Impedance = 
            (double)_dataDictionary.SafeGet<IImpedanceParameter>("Impedance").Value ;
        m_fftMacMeas.AcquisitionTime = _dataDictionary.SafeGet<ITimeParameter>("BTModeAcqTime").Value;
        // Video decimation is manual, taken from the DecimationRate parameter, and the pre-filter
        // is left to user control.
        m_fftMacMeas.VideoDecimationMode = PhysicsEnums.AutoManual.manual;
        m_fftMacMeas.VideoDecimation = _dataDictionary.SafeGet<IIntParameter>("DecimationRate").Value;
        m_fftMacMeas.PreFilterEnable = PhysicsEnums.PreFilterEnable.userControlled;
        m_fftMacMeas.ElecAttenuation = DDUtil.ExtractDoubleVal(_dataDictionary, "Electrical Atten");
        m_fftMacMeas.ElecAttBypass = DDUtil.ExtractBoolVal(_dataDictionary, "Electrical Atten Bypass");
        m_fftMacMeas.MechAttenuation = DDUtil.ExtractDoubleVal(_dataDictionary, "Mechanical Atten");
        m_fftMacMeas.FeGain = m_FeGain.Value;
        m_fftMacMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;

        IBooleanParameter intPreampParam = 
            _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
        // With the preamp on, only the Full band maps to full band; every other band, unlike in
        // the sweep path, maps to high band.
        if (intPreampParam.Value)
        {
            IEnumParameter intPreampBandParam = 
                _dataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
            if ((PreampBand)intPreampBandParam.Value == PreampBand.Full)
                m_fftMacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.fullBand;
            else
                m_fftMacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.highBand;
        }
        else
        {
            m_fftMacMeas.PreAmpMode = PhysicsEnums.PreAmpMode.off;
        }
        m_fftMacMeas.PreSelectorOffset = DDUtil.ExtractDoubleVal(_dataDictionary, "Preselector Adjust");

        // The external gain is passed negated as an external attenuation.
        m_fftMacMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(_dataDictionary, false);
    }

    private void SetupFftDiagAcqParams()
    {
        PhysicsEnums.SimulationType simulationType = 
            (PhysicsEnums.SimulationType)DDUtil.ExtractEnumVal(_dataDictionary, "DiagAcq_PhysicsSourceSimulationType");
        string physicsSourceLocation = 
            _dataDictionary.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
        PhysicsEnums.LocationType locationType = (PhysicsEnums.LocationType)
            DDUtil.ExtractEnumVal(_dataDictionary, "DiagAcq_PhysicsSourceLocationType");

        m_fftMacMeas.DataSourceSimulationType = simulationType;
        m_fftMacMeas.DataSourceLocation = physicsSourceLocation;
        m_fftMacMeas.DataSourceLocationType = locationType;

        // Diagnostic source settings are also mirrored into the common sweep acquisition when one
        // exists, as in the sweep path.
        if (m_commonSweepAcq != null)
        {
            m_commonSweepAcq.Variables["DataSourceSimulationType"].Value =
                simulationType;
            m_commonSweepAcq.Variables["DataSourceLocation"].Value =
                physicsSourceLocation;
            m_commonSweepAcq.Variables["DataSourceLocationType"].Value =
                locationType;
        }
    }

    private void SetupFftIFGain()
    {

        // IF gain on sends 10 to the FFT engine and off sends 0.
        if (DDUtil.ExtractBoolVal(_dataDictionary, "IFGain"))
            m_fftMacMeas.IFGain = 10;
        else
            m_fftMacMeas.IFGain = 0;
    }

    /// <summary>
    /// Truncates the acquisition when time times sample rate exceeds MaxIQPoints: with 1002 points
    /// and a 1 µs sample interval, the new time is (1002 - 2) × 1 µs × 0.5 = 0.5 ms, written to
    /// both parameter and engine after an error message is posted.
    /// </summary>
    private void MemoryLimitCheck()
    {
        ITimeParameter acqTimeParam = _dataDictionary.SafeGet<ITimeParameter>("BTModeAcqTime");
        double iqRate = m_fftMacMeas.SampleInterval;
        double sampleRate = m_SampleRate.Value;

        double maxSampleNumber = acqTimeParam.Value * sampleRate;
        if (maxSampleNumber > m_fftMacMeas.MaxIQPoints)
        {
            _messageServiceRef.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.InsufficientMemory,
                "Memory limit caused Data Acquisition to be truncated");
            double correctedAcqTime = (double)(m_fftMacMeas.MaxIQPoints - 2) * iqRate * 0.5;

            acqTimeParam.Value = correctedAcqTime;
            m_fftMacMeas.AcquisitionTime = correctedAcqTime;
        }
    }

    /// <summary>
    /// Supplies the three read/fetch result slots registered in Initialize: 0 is the raw IQ trace,
    /// or a single NaN when the FFT engine holds no IQ data, 1 the band powers, and 2 a summary;
    /// any other index returns null.
    /// </summary>
    public SAListValue UpdateMeasReadFetchData(int index)
    {
        switch (index)
        {
            case 0:
                if (m_fftMacMeas.IqRawData != null)
                {
                    SAListParameter<float> iqRawDataTrace = _dataDictionary.SafeGet<SAListParameter<float>>("IqRawDataTrace");
                    return iqRawDataTrace.Value;
                }
                return new SAListValue(double.NaN);
            case 1:
                return m_BandPowers.Value;
            case 2:
                // The summary holds channel number, reference power, the two adjacent maxima and
                // the exception count; any power at or below -998 is reported as NaN.
                return new SAListValue(new double[]{
                    ((IDoubleParameter)base.DataDictionary.SafeGet("ChannelNum")).Value,
                    (m_TxRefPower.Value > -998)? m_TxRefPower.Value : double.NaN, 
                    (m_MaxPos1MHzTxPower.Value > -998 )? m_MaxPos1MHzTxPower.Value : double.NaN,
                    (m_MaxNeg1MHzTxPower.Value > -998)? m_MaxNeg1MHzTxPower.Value : double.NaN,
                    m_MaxNumOfExceptions.Value
                });
            default:
                return null;
        }

    }

    /// <summary>
    /// Lists channel numbers for the span: one per whole MHz, starting at the start frequency's
    /// whole-MHz offset from a fixed base; a start 3 MHz above the base with a 5 MHz span gives 3,
    /// 4, 5, 6, 7.
    /// </summary>
    internal double[] ScpiIndex3Results()
    {
        IFrequencyParameter startFreqParam = base.DataDictionary.SafeGet<IFrequencyParameter>("StartFrequency");
        int tmpStart = (int)((startFreqParam.Value - 2400450000.0) / 1000000);
        int tmpN = (int)(m_span.Value / 1e6);

        // A span under 1 MHz gives no channels, and the result is a single NaN.
        if (tmpN > 0)
        {
            double[] channelNum = new double[tmpN];
            for (int i = 0; i < tmpN; i++, tmpStart++)
            {
                channelNum[i] = tmpStart;
            }
            return channelNum;
        }
        return new double[] { double.NaN };
    }
    /// <summary>
    /// The CHAN? query returns the channel list computed from the current start frequency and span.
    /// </summary>
    [ScpiQuery("CHAN?")]
    public double[] ScpiChannelNum
    {
        get { return ScpiIndex3Results(); }
    }
        #endregion
        protected override void OnReady()
        {
            // The state machine's average state is refreshed from the Average State parameter each
            // time the measurement becomes ready.
            _measSM.AverageState = _averageState.Value;
        }
        protected void DoAverage()
        {
    	    // When the active engine has band powers, the reference and adjacent powers are copied
    	    // unchanged into their Max parameters; nothing is copied when it has none.
    	    if ((MeasureMethod)m_measMethod.Value == MeasureMethod.Sweep)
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
        protected void LimitTest()
        {
            // Builds a per-band limit mask around the reference band TxRefIndex and marks each
            // band pass (1) or fail (0); no band powers from the active engine means an early
            // return with earlier results kept.
            int siBandPowers;
            bool exceptCheck = false;

            if ((MeasureMethod)m_measMethod.Value == MeasureMethod.Sweep)
            {
                if (m_sweepMacMeas.BandPowers == null)
                {
                    return;
                }
                siBandPowers = m_sweepMacMeas.BandPowers.Length;
            }
            else
            {
                if (m_fftMacMeas.BandPowers == null)
                {
                    return;
                }
                siBandPowers = m_fftMacMeas.BandPowers.Length;
            }

            // The exception count is reset before each evaluation, and both working buffers are
            // resized to the engine's band count.
            m_MaxNumOfExceptions.Value = 0;

            m_BandPowerLimitTest_Copy.Resize(siBandPowers);
            m_LimitBandPowers_Copy.Resize(siBandPowers);
            // LE2M uses a gap of 4 bands and the 4M near limit; other PHYs use a gap of 2 and
            // NearLimit.
            int gap = ((BtModeStateFactory.LEPhyEnum)_lePhy.Value == BtModeStateFactory.LEPhyEnum.LE2M) ? 4 : 2;
            float nearLimit = ((BtModeStateFactory.LEPhyEnum)_lePhy.Value == BtModeStateFactory.LEPhyEnum.LE2M) ? (float)m_NearLimit4M.Value : (float)m_NearLimit.Value;

            if (m_BandPowers != null)
            {
                // The loops index the BandPowers parameter with the engine array's length, so the
                // two must have the same length. Every band first gets the far limit and a pass
                // mark.
                for (int i = 0; i < siBandPowers; i++)
                {
                    m_LimitBandPowers_Copy[i] = (float)m_FarLimit.Value;
                    m_BandPowerLimitTest_Copy[i] = 1;

                }

                // Bands within gap - 1 of the reference take their own measured power as limit, so
                // they pass unless the power is NaN: with gap 2 and reference 10, bands 9, 10 and
                // 11.
                for (int i = -gap + 1; i < gap; i++)
                {
                    if (m_TxRefIndex.Value + i >= 0 && m_TxRefIndex.Value + i < siBandPowers)
                    {
                        m_LimitBandPowers_Copy[m_TxRefIndex.Value + i] = (float)m_BandPowers.Value[m_TxRefIndex.Value + i];
                    }
                }

                // The bands exactly one gap away get the near limit: 8 and 12 for gap 2, or 6 and
                // 14 for gap 4 with the 4M limit.
                if (m_TxRefIndex.Value - gap >= 0 && m_TxRefIndex.Value - gap < siBandPowers)
                {
                    m_LimitBandPowers_Copy[m_TxRefIndex.Value - gap] = nearLimit;
                }

                if (m_TxRefIndex.Value + gap >= 0 && m_TxRefIndex.Value + gap < siBandPowers)
                {
                    m_LimitBandPowers_Copy[m_TxRefIndex.Value + gap] = nearLimit;
                }

                // With gap 4 the next bands outward, 5 and 15 for reference 10, get NearLimit5M.
                if(gap == 4)
                {
                if (m_TxRefIndex.Value - gap - 1 >= 0 && m_TxRefIndex.Value - gap - 1 < siBandPowers)
                {
                    m_LimitBandPowers_Copy[m_TxRefIndex.Value - gap - 1] = (float)m_NearLimit5M.Value;
                }

                if (m_TxRefIndex.Value + gap + 1 >= 0 && m_TxRefIndex.Value + gap + 1 < siBandPowers)
                {
                    m_LimitBandPowers_Copy[m_TxRefIndex.Value + gap + 1] = (float)m_NearLimit5M.Value;
                }
                }

                // Limits are always built, but bands are compared and failures counted only when
                // the limit test is on; otherwise every mark stays 1 and the verdict stays pass.
                if (m_LimitTestState.Value == true)
                {

                    bool largePower = false;
                    for (int i = 0; i < siBandPowers; i++)
                    {
                        if (m_BandPowers.Value[i] <= m_LimitBandPowers_Copy[i])
                        {
                            m_BandPowerLimitTest_Copy[i] = 1;
                        }
                        else
                        {
                            m_BandPowerLimitTest_Copy[i] = 0;
                            m_MaxNumOfExceptions.Value = m_MaxNumOfExceptions.Value + 1;
                        }

                        // Outside the reference and two bands either side, any band above -20 is
                        // also marked failed and sets largePower without adding to the exception
                        // count; with gap 4 this applies to the near bands too.
                        if ((i > m_TxRefIndex.Value - 3) && (i < m_TxRefIndex.Value + 3))
                        {
                            continue;
                        }
                        else
                        {
                            if (m_BandPowers.Value[i] > -20)
                            {
                                m_BandPowerLimitTest_Copy[i] = 0;
                                largePower = true;
                            }
                        }

                    }

                    // The test fails when more than three bands exceed their limits, or when any
                    // outer band exceeds -20.
                    if (m_MaxNumOfExceptions.Value > 3)
                    {
                        exceptCheck = true;
                    }
                    else if (largePower == true)
                    {
                        exceptCheck = true;
                    }
                    else 
                    {
                        exceptCheck = false;
                    }
                }
            }

            // The buffers are published as list values and the verdict stored in Calculate Climits
            // Fail, even when limits are off or BandPowers is null.
            m_BandPowerLimitTest.Value = ListValueUtil.GetSAListValue(m_BandPowerLimitTest_Copy);
            m_LimitBandPowers.Value = ListValueUtil.GetSAListValue(m_LimitBandPowers_Copy);

            _dataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value = exceptCheck;
        }

        protected override void SwappedIn()
        {
            // The base MeasurementBase SwappedIn();
            base.SwappedIn();

            // After the base swap-in, valid microwave path settings are refreshed from the
            // Microwave Path Implemented table.
            Hashtable implemented =
               _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, implemented);
        }


    }

}
