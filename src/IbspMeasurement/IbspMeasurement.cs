/*
 * Runs a band-power measurement with limit testing in one of two ways, chosen by the MeasMethod
 * parameter: a zero-span sweep engine that steps through set points, or an FFT engine whose IQ
 * capture covers 1 MHz-spaced bands. Construction builds the parameter dictionary through state
 * factories, caches references, registers dependency rules and hooks events.
 * ConstructRelationWithMac must then create both engines, their results managers and the shared IQ
 * engine. Each cycle runs PrepareResources, OnSetup (optional auto-ranging, then copying
 * parameters to the active engine), OnAcquisition, then OnProcessResults once an engine's
 * Completed event flags new data.
 */
#region Head
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;

using BriroDor.SystemInternal;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.BluetoothEnums;
using BriroDor.Measurements.IbspMeasurement;
using Physics = Agilent.Physics;
using PhysicyEnums = BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;
using Xsa.Measurement.Core;
using BriroDor.MAC;
using BriroDor.MAC.Ibsp;
using Agilent.SAPhysics;
using MMath = System.Math;
using BriroDor.Utils;
using BriroDor.Measurements.Misc;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.MAC.MiscEnums;
using BriroDor.Measurements.MeasurementOperation;
using AttenRangeType = BriroDor.Measurements.MeasurementOperation.AttenRangeType;
using AutoRangeResults = BriroDor.Measurements.MeasurementOperation.AutoAttenuator.AttenAndMaxPowerValueResult;
using Agilent.SAPhysics.Interfaces;
using BriroDor.Graph.DrawEngine;
using BriroDor.GPSA.Rules;
using Agilent.Common.MemoryManager;
#endregion

namespace BriroDor.Measurements.IbspMeasurement
{
    /// <summary>
    /// Two locks are in play: m_lock, exposed as SyncRoot and handed to the result serializer, and
    /// the global DataObject.SyncRoot, which guards parameter reads and engine setup. Operations
    /// that acquire data themselves (auto attenuation, power ranging and FeGain ranging) run their
    /// Operate call outside the global lock. Only their input reads and result writes happen inside
    /// it.
    /// </summary>
    public class IbspMeasurement : MeasurementBase
    {

        //----------------------------------------------------------
        // Private members

        // Database
        private Hashtable m_platformDB;
        /// <summary>
        /// Turns a completed sweep engine's output into dictionary results. It is built in
        /// ConstructRelationWithMac from the measurement-level array managers, while the FFT
        /// manager below uses the MAC-level ones. Both managers are prepared and released together
        /// with the engines.
        /// </summary>
        private IbspSweepResultsManager m_IbspSweepResultsManager;
        private IbspFftResultsManager m_IbspFftResultsManager;

        // Mac
        private IbspSweep m_sweepMacMeas;
        /// <summary>
        /// Both engines exist side by side once ConstructRelationWithMac has run. MeasMethod only
        /// decides which one OnSetup, OnAcquisition, OnProcessResults, DoAverage and LimitTest
        /// consult, while OnAbort and the resource methods always touch both.
        /// </summary>
        private IbspFFT m_fftMacMeas;
        private IEnumParameter m_measMethod;
        private SetupAssistant m_setupAssistantSweepMac;
        private SetupAssistant m_setupAssistantFftMac;
        /// <summary>
        /// Boxed bool that an engine's Completed handler sets to true and OnProcessResults clears.
        /// OnProcessResults fetches new engine results only while it is true. A processing pass
        /// that runs without a fresh acquisition therefore redoes just the limit test and the
        /// DirtyMarker reset.
        /// </summary>
        private object m_JustDidAcq = false;

        // other support
        private IbspMarkerDataHandler m_markerDataHandler;
        private IMessageService m_messageService;
        private IDoubleParameter m_SampleRate;
        private bool m_resultsUpdated;
        private DiagAcqParamEventHandlers m_diagDataAcqEventHandlers;
        /// <summary>
        /// Reused between gate-view updates: the time axis and the trace copy are reallocated only
        /// when the engine's zero-span point count changes. Both are set to null in
        /// PrepareResources and ReleaseResources, so the first gate view of a cycle allocates new
        /// arrays.
        /// </summary>
        private double[] m_gateViewXPos;
        private double[] m_ZeroSpanTrace;
        private PreselectorParamEvents _preselectorEvents;
        private TriggerParamEvents _triggerParamEvents;
        protected GateParamEvents m_gateParamEvents;
        /// <summary>
        /// Exposed through InterfaceDictionary as IZeroSpanTraceHolder. GateViewCompleted fills it
        /// with the sweep engine's zero-span trace and its time axis.
        /// </summary>
        private ZeroSpanTraceHolder m_gateViewTraceHolder = new ZeroSpanTraceHolder();
        /// <summary>
        /// Starts false and becomes true as soon as ConstructRelationWithMac creates any
        /// auto-ranging operation, which happens whenever the shared IQ engine exists. AutoAtten
        /// and AutoPowerRanging pass the flag to the attenuation factory checks that decide whether
        /// ranging runs.
        /// </summary>
        private bool m_isAutoRangingEnabled = false;
        public bool IsAutoRangingEnabled
        {
            get
            {
                return m_isAutoRangingEnabled;
            }
        }
        public ZeroSpanTraceHolder GateViewTraceHolder
        {
            get { return m_gateViewTraceHolder; }
        }
        /// <summary>
        /// OnProcessResults sets this to true at the end of every call. Nothing in this class sets
        /// it back to false, so clearing it is left to whoever reads it.
        /// </summary>
        public bool ResultsUpdated
        {
            get { return m_resultsUpdated; }
            set { m_resultsUpdated = value; }
        }
        public IbspMarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }
        /// <summary>
        /// Returns m_lock, the per-measurement lock given to the result serializer. It is a
        /// different object from the global DataObject.SyncRoot used during setup and results
        /// processing.
        /// </summary>
        public object SyncRoot
        {
            get { return m_lock; }
        }

        private IAmplitudeParameter m_MaxTxRefPower;
        private IRelativeAmplitudeParameter m_MaxPos500kHzTxPower;
        private IRelativeAmplitudeParameter m_MaxNeg500kHzTxPower;
        private IIntParameter m_MaxNumOfExceptions;
        private SAListParameter<double> m_BandPowers;
        private IAmplitudeParameter m_TxRefPower;
        private IRelativeAmplitudeParameter m_Pos500kHzTxPower;
        private IRelativeAmplitudeParameter m_Neg500kHzTxPower;

        private IFrequencyParameter m_span;
        private IFrequencyParameter m_infoBw;
        private IFrequencyParameter m_centerFreq;
        private IFrequencyParameter m_StartFrequency;
        private IBooleanParameter m_internalPreampState;
        private IFrequencyParameter m_preselAdjust;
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
        private object m_lock = new object();

        /// <summary>
        /// Auto-ranging operations, each of which acquires through m_commonIQAcq. They stay null
        /// until ConstructRelationWithMac runs. The FeGain and power ranging operations are created
        /// only when the platform supports them, while the attenuator is created whenever the IQ
        /// engine exists.
        /// </summary>
        private AutoAttenuator m_autoAttenMop;
        private IMacSyncEngine m_commonIQAcq;

        private IBooleanParameter m_calcClimitsFailResult;
        private IBooleanParameter m_LimitTestState;
        private IAmplitudeParameter m_FarLimit;
        private IAmplitudeParameter m_NearLimit;
        private IRelativeAmplitudeParameter m_relativeLimit;
        private SAListParameter<float> m_LimitBandPowers;
        private IIntParameter m_TxRefIndex;
        private IEnumParameter m_Pos500kHzLimitTest;
        private IEnumParameter m_Neg500kHzLimitTest;
        private SAListParameter<float> m_BandPowerLimitTest;

        private IEnumParameter m_sweepType;
        private IIntParameter m_sweepNum;

        //for gate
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

        private IRelativeAmplitudeParameter m_FeGain;
        private IEnumParameter m_FeGainMode;

        private AutoFeGain m_AutoFeGainMop;
        private IBooleanParameter m_MPAdapterPreamp;

        private AutoPowerRanging m_autoPowerRangingMop;

        // Make the status bits safe for concurrent access.

        private Hashtable _statusBits = new Hashtable();

        //Array Manager Save to preserve the history.
        private ArraySegmentEx<float> m_LimitBandPowers_Copy = new ArraySegmentEx<float>();
        /// <summary>
        /// Working buffers for the limit mask and the per-band pass flags. PrepareResources
        /// reserves 79 elements in each and empties them, LimitTest resizes them to the band count
        /// and fills them, and at its end their contents are copied into the published list
        /// parameters.
        /// </summary>
        private ArraySegmentEx<float> m_BandPowerLimitTest_Copy = new ArraySegmentEx<float>();

        //----------------------------------------------------------
        #region Construct
        /// <summary>
        /// Constructor for the IbspMeasurement class.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parent"></param>
        /// <param name="measConfig"></param>
        [MethodImpl( MethodImplOptions.Synchronized)]
        public IbspMeasurement(string name, IApplication parent,IMeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            ScpiName = "IBSPurious";
            DisplayName = IbspResources.MeasurementName;
            HelpContext = 42338;

            // Database
            m_platformDB = (Hashtable)base.DataDictionary.SafeGet("PlatformDatabase");

            m_JustDidAcq = false;
            // Initialize runs first because it creates the dictionary parameters and caches
            // _averageState, m_measMethod and m_span, which InitializeComponent then configures.
            // The serializer is built last because it takes SyncRoot and the dictionary that the
            // earlier steps have filled.
            Initialize();
            IPhysicsRequestFactories factories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            InitializeComponent();
            InitializeMeasResultSerializer();

        }

        // Creates and initializes the measurement's views
        // If additional views are needed they should be created here (and in the MeasurementFactory to allow the application to decide how and when to create the views)
        protected override void Initialize()
        {
            base.Initialize();
            _viewAdapter.InitializeDisplayTitle(Name, MeasurementViewAdapter.DisplayTitleScpi.None);
            // For backwards SCPI compatibility, set the default to be the path independent IF.
            _dataDictionary["ActiveIFDB"] = new BriroDor.Utils.ActiveIFDatabase(_dataDictionary, Types.IFPathSelection.PathIndependant, false);
            // The fetch helper is created for three result indexes, which UpdateMeasReadFetchData
            // serves as 0, 1 and 2.
            _measReadFetch = new MeasReadFetch(ScpiName, 3, true, UpdateMeasReadFetchData);

            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            _statusBitsManager = new MeasurementStatusBitsManager(_name, m_messageService, this.NoResultsBitsManager);

            // The marker handler must exist before CreateDataObjects, because the marker parameter
            // factory registered there is built from it. Its own Initialize is deferred until
            // every data object, dependency rule and event is in place.
            m_markerDataHandler = new IbspMarkerDataHandler(12, _dataDictionary);
            // Order matters here: the factories create the parameters, GetObjectReference caches
            // them in fields, InitializeDR registers rules built from those fields, and
            // InitializeEvents subscribes to their events.
            CreateDataObjects();
            GetObjectReference();
            InitializeDR();
            InitializeEvents();
            // It's best to create all data objects and then initialize them.
            m_markerDataHandler.Initialize();

            // Views that look up these interface types get the gate trace holder and the marker
            // handler registered here.
            InterfaceDictionary.Add(typeof(IZeroSpanTraceHolder), m_gateViewTraceHolder);
            InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), m_markerDataHandler);
        }

        // clean up everything
        protected override void Dispose(bool disposing)
        {
            // Engines are disposed only on an explicit dispose, but their references are cleared
            // in both paths before base.Dispose runs last.
            if (disposing)
            {
                if (m_sweepMacMeas != null)
                    m_sweepMacMeas.Dispose();
                if (m_fftMacMeas != null)
                    m_fftMacMeas.Dispose();
                if (m_commonIQAcq != null)
                    m_commonIQAcq.Dispose();
            }

            // set references to null
            m_sweepMacMeas = null;
            m_fftMacMeas = null;
            m_commonIQAcq = null;

            //This must be last method called
            base.Dispose(disposing);
        }

        /// <summary>
        /// Registers every state factory that fills the dictionary and adjusts a few defaults. Some
        /// parameters are read back right after the factory that creates them, such as FeGain,
        /// Detector and Trace Type, so factory order here cannot be changed freely.
        /// </summary>
        private void CreateDataObjects()
        {
            StateFactoryManager factoryManager = new StateFactoryManager(_dataDictionary, ScpiExtender);

            // Create remaining data objects for the application
            factoryManager.Add(new DiagAcqParamFactory(_dataDictionary, ScpiName), true);
            // This handler group raises UpdateDiagAcqData, which InitializeEvents routes to both
            // the dirty-marker flag and an abort and restart.
            m_diagDataAcqEventHandlers = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);

            //Trigger UI need IBSP private meas to provide two bool value to decide whether to set bit for RFBurst or Periodic Timer
            Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Both flags are unboxed directly from the platform database. The keys must therefore
            // be present with bool values, or the casts throw.
            bool burstTrigAvaliable = (bool)platformDatabase["RFBurst Trigger Available"];
            bool periodTrigAvaliable = (bool)platformDatabase["Periodic Timer Available"];
            TriggerSource[] triggerSources = null;
            // Only one trigger source is passed to the trigger factory: RFBurst when the platform
            // has it, Video otherwise.
            if (burstTrigAvaliable)
            {
                triggerSources = new TriggerSource[] { TriggerSource.RFBurst };
            }
            else
            {
                triggerSources = new TriggerSource[] { TriggerSource.Video };
            }

            Types.PeriodTrigSyncSource periodTrigSource;
            // The periodic timer syncs to RFBurst only when both the periodic timer and the RF
            // burst trigger exist. Otherwise its sync source is Off.
            if (periodTrigAvaliable && burstTrigAvaliable)
            {
                periodTrigSource = Types.PeriodTrigSyncSource.RFBurst;
            }
            else
            {
                periodTrigSource = Types.PeriodTrigSyncSource.Off;
            }
            factoryManager.Add(
                new TriggerParamFactory(
                    DataDictionary,
                    ScpiName,
                    true,
                    true,
                    base.MeasConfig.SupportBBIQ,
                    triggerSources,
                    periodTrigSource,
                    false,
                    true,
                    false,
                    true),
                true);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.RFBurst, burstTrigAvaliable);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.PeriodicTimer, periodTrigAvaliable);
            // The trigger events object gets its PrepareResources call from this measurement's
            // PrepareResources on every cycle.
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, base.EventsManager);
            factoryManager.Add(new StateFactoryIF(DataDictionary, this), true);
            factoryManager.Add(new SenseStateFactory(_dataDictionary, (ApplicationBase)ParentApplication, ScpiName), true);
            factoryManager.Add(new ParameterStateFactory(_dataDictionary, (ApplicationBase)ParentApplication, ScpiName), true);
            factoryManager.Add(new AttenParamFactory(DataDictionary), true);
            factoryManager.Add(new FeGainStateFactory(DataDictionary), true);
            // FeGain references are read right after the FeGain factory adds them.
            // SetupSweepAttenParameters, SetFftAcqHandlerParameters and AutoFeGain read these
            // fields, and AutoFeGain writes both the gain and the adapter preamp.
            m_FeGain = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            m_FeGainMode = DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
            m_MPAdapterPreamp = DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");

            //For IBSP Measurement disable the "Mechanical Atten Auto" parameter
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;

            factoryManager.Add(new PreselectorParamStateFactory(DataDictionary), true);
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, base.EventsManager);
            factoryManager.Add(new MicrowavePathStateFactory(DataDictionary), true);
            factoryManager.Add(new DetectorParamFactory(ScpiName), true);
            factoryManager.Add(new BtTraceTypeSOAppsStateFactory(DataDictionary, ScpiName), true);
            // The detector defaults to SampleRMS. InitializeDR adds DetectorSOAppsDepInfo with the
            // same default, and SetupSweepMacParameters maps SampleRMS to the engine's Average
            // detector mode.
            m_DetectorType = DataDictionary["Detector"] as IEnumParameter;
            m_DetectorType.DefaultValue = Detector.SampleRMS;
            m_DetectorType.Value = Detector.SampleRMS;
            m_DetectorTypeAutoMan = DataDictionary["Detector Auto"] as IBooleanParameter;
            m_TraceType = DataDictionary["Trace Type"] as IEnumParameter;

            // Trace Type must exist here, because both engine setup paths read m_TraceType without
            // a null check.
            AssertUtil.DebugAssert("", m_TraceType != null);
            //908 IFGain for Channel filter sweep
            factoryManager.Add(new BtCFStateFactory(_dataDictionary, (ApplicationBase)ParentApplication, base.MeasConfig.SupportBBIQ), true);
            factoryManager.Add(new ResultStateFactory(_dataDictionary), true);
            factoryManager.Add(new IbspMarkerParamsStateFactory(IbspMarkerDataHandler.MARKER_NUM, m_markerDataHandler), true);
            // save gate events

            factoryManager.Add(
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
            m_gateParamEvents = new GateParamEvents(DataDictionary, base.EventsManager);
            // The FFT branch of OnSetup writes this sample rate from the engine's sample interval,
            // and MemoryLimitCheck reads it back right after.
            m_SampleRate = _dataDictionary.SafeGet<IDoubleParameter>("SampleRate");

            // The IF path selection factory is added only when the parent dictionary does not
            // already hold IFPathMode, so that parameter is created at most once.
            if (!_dataDictionary.Parent.Contains("IFPathMode"))
                factoryManager.Add(new IFPathSelectionStateFactory(_dataDictionary, false), true);
            // For each marker, the X value gets an Hz suffix plus step and knob providers based on
            // Span. The band span, right and left widths get width providers built from Span and
            // FftPoints. Span and FftPoints are fetched on every pass, but each pass gets the same
            // dictionary objects.
            for (int i = 0; i < IbspMarkerDataHandler.MARKER_NUM; i++)
            {
                IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
                IIntParameter FftPoints = _dataDictionary.SafeGet<IIntParameter>("FftPoints");

                ((INumericParameter)((IDoubleParameterArray)DataDictionary.SafeGet("MarkerXValue"))[i]).FormattedValueSuffix = "Hz";
                ((INumericParameter)((IDoubleParameterArray)DataDictionary.SafeGet("MarkerXValue"))[i]).StepProvider = new MarkerDepInfos.MarkerXStepProvider(span);
                ((INumericParameter)((IDoubleParameterArray)DataDictionary.SafeGet("MarkerXValue"))[i]).RpgProvider = new MarkerDepInfos.MarkerXRpgProvider(span, FftPoints);

                ((INumericParameter)((IDoubleParameterArray)DataDictionary.SafeGet(IBSpuriousNames.MarkerBandSpan))[i]).StepProvider = new MarkerWidthStepProvider(span, FftPoints);
                ((INumericParameter)((IDoubleParameterArray)DataDictionary.SafeGet(IBSpuriousNames.MarkerBandSpan))[i]).RpgProvider = new MarkerWidthRpgProvider(span, FftPoints);

                ((INumericParameter)((IDoubleParameterArray)DataDictionary.SafeGet(IBSpuriousNames.MarkerBandRight))[i]).StepProvider = new MarkerWidthStepProvider(span, FftPoints);
                ((INumericParameter)((IDoubleParameterArray)DataDictionary.SafeGet(IBSpuriousNames.MarkerBandRight))[i]).RpgProvider = new MarkerWidthRpgProvider(span, FftPoints);

                ((INumericParameter)((IDoubleParameterArray)DataDictionary.SafeGet(IBSpuriousNames.MarkerBandLeft))[i]).StepProvider = new MarkerWidthStepProvider(span, FftPoints);
                ((INumericParameter)((IDoubleParameterArray)DataDictionary.SafeGet(IBSpuriousNames.MarkerBandLeft))[i]).RpgProvider = new MarkerWidthRpgProvider(span, FftPoints);

            }
        }

        /// <summary>
        /// Caches dictionary parameters in fields and adjusts a few defaults. It must follow
        /// CreateDataObjects, because every key read here belongs to a parameter those factories
        /// create.
        /// </summary>
        private void GetObjectReference()
        {
            _averageState = base.DataDictionary.SafeGet<IBooleanParameter>("Average State");
            _averageNumber = base.DataDictionary.SafeGet<IIntParameter>("Average Number");
            _averageCounter = base.DataDictionary.SafeGet<IIntParameter>("Average Counter");

            // The average number is limited to 1 to 10000 with a default of 10. The counter's
            // maximum is tied to the same 10000, so the counter can reach any allowed average
            // count.
            _averageNumber.DisplayName = "Avg/Hold Number";
            _averageNumber.MaxValue = 10000;
            _averageNumber.MinValue = 1;
            _averageNumber.DefaultValue = 10;
            _averageCounter.MaxValue = _averageNumber.MaxValue;

            // MeasMethod is the single switch between the sweep and FFT paths throughout the
            // measurement. It is cast to MeasureMethod and compared with Sweep; every other value
            // takes the FFT path.
            m_measMethod = (Keysight.SA.Data.IEnumParameter)DataDictionary.SafeGet("MeasMethod");
            m_sweepType = DataDictionary["MeasSweepTypeUI"] as IEnumParameter;
            m_calcClimitsFailResult = DataDictionary["Calculate Climits Fail"] as IBooleanParameter;
            m_LimitTestState = DataDictionary.SafeGet<IBooleanParameter>("LimitTestState");
            m_FarLimit = DataDictionary.SafeGet<IAmplitudeParameter>("FarLimit");
            m_NearLimit = DataDictionary.SafeGet<IAmplitudeParameter>("NearLimit");
            m_relativeLimit = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RelativeLimit");
            m_TxRefIndex = DataDictionary.SafeGet<IIntParameter>("TxRefIndex");
            m_Pos500kHzLimitTest = DataDictionary.SafeGet<IEnumParameter>("Pos500kHzLimitTest");
            m_Neg500kHzLimitTest = DataDictionary.SafeGet<IEnumParameter>("Neg500kHzLimitTest");
            m_BandPowerLimitTest = DataDictionary.SafeGet<SAListParameter<float>>("BandPowersLimitTest");
            m_LimitBandPowers = DataDictionary.SafeGet<SAListParameter<float>>("LimitBandPowers");

            m_MaxTxRefPower = _dataDictionary.SafeGet<IAmplitudeParameter>("MaxTxRefPower");
            m_MaxPos500kHzTxPower = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("MaxPos500kHzTxPower");
            m_MaxNeg500kHzTxPower = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("MaxNeg500kHzTxPower");
            m_MaxNumOfExceptions = _dataDictionary.SafeGet<IIntParameter>("MaxNumOfExceptions");
            m_BandPowers = _dataDictionary.SafeGet<SAListParameter<double>>("BandPowers");

            m_TxRefPower = _dataDictionary.SafeGet<IAmplitudeParameter>("TxRefPower");
            m_Pos500kHzTxPower = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Pos500kHzTxPower");
            m_Neg500kHzTxPower = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Neg500kHzTxPower");
            m_gateState = (Keysight.SA.Data.IBooleanParameter)DataDictionary.SafeGet("GateState");
            m_gateView = (Keysight.SA.Data.IBooleanParameter)DataDictionary.SafeGet("GateView");
            m_gateSweepTime = (Keysight.SA.Data.ITimeParameter)DataDictionary.SafeGet("GateViewSweepTime");
            m_gateDelay = (Keysight.SA.Data.ITimeParameter)DataDictionary.SafeGet("GateDelay");
            m_gateLength = (Keysight.SA.Data.ITimeParameter)DataDictionary.SafeGet("GateLength");
            m_gateSource = (Keysight.SA.Data.IEnumParameter)DataDictionary.SafeGet("GateSource");
            m_gateControl = (Keysight.SA.Data.IEnumParameter)DataDictionary.SafeGet("GateControl");
            m_gatePolarity = (Keysight.SA.Data.IEnumParameter)DataDictionary.SafeGet("GatePolarity");

            // Gate delay compensation is forced to Off, both as its default and as its current
            // value. SetupSweepMacGateParams later maps whatever value it holds to the engine's
            // compensation setting.
            IEnumParameter gateDelayCompensation = DataDictionary.SafeGet("GateDelayCompensation") as IEnumParameter;

            gateDelayCompensation.DefaultValue = Types.GateDelayCompensation.Off;
            gateDelayCompensation.Value = gateDelayCompensation.DefaultValue;

            // m_span is shared by several steps: it sizes the FFT set point count in
            // InitializeComponent, bounds the IF bandwidth and power-ranging bandwidth, gets
            // trimmed by SetupFftIFBwParameters, and sets the length of ScpiIndex3Results.
            m_span = (IFrequencyParameter)DataDictionary.SafeGet("Span");
            m_infoBw = _dataDictionary.SafeGet<IFrequencyParameter>("InfoBw");
            m_centerFreq = (IFrequencyParameter)DataDictionary.SafeGet("Center Frequency");
            m_StartFrequency = (IFrequencyParameter)DataDictionary.SafeGet("StartFrequency");
            
            m_totalAttenuation = (IRelativeAmplitudeParameter)DataDictionary.SafeGet("TotalAtten");
            m_optAttenMinClip = (IEnumParameter)DataDictionary.SafeGet("Optimize Mechanical Atten Range");
            // Falls back to a separately built enum parameter when the dictionary has none. That
            // instance is not added to the dictionary, so the DataTouched subscription in
            // InitializeEvents, which looks the key up again, happens only when the dictionary
            // holds the parameter.
            if (m_optAttenMinClip == null)
                m_optAttenMinClip = CreatePowRagneOptCommand();
            m_internalPreampState = (IBooleanParameter)DataDictionary.SafeGet("Internal Preamp");
            m_preselAdjust = (IFrequencyParameter)DataDictionary.SafeGet("Preselector Adjust");
            m_signalInput = (IEnumParameter)DataDictionary.SafeGet("RF Signal Input");
            m_inputCoupling = (IEnumParameter)DataDictionary.SafeGet("Input Coupling");
            m_ifGainState = (IBooleanParameter)DataDictionary.SafeGet("IFGain");
            m_ifGainAutoState = (IBooleanParameter)DataDictionary.SafeGet("IFGainAuto");

            m_DoYAutoScale_RF = (IBooleanParameter)DataDictionary.SafeGet("DoYAutoScale_RF");
            m_DoYAutoScale_FFT = (IBooleanParameter)DataDictionary.SafeGet("DoYAutoScale_FFT");
            m_ViewSelect = DataDictionary.SafeGet<IEnumParameter>("ViewSelect");
            m_ViewSelectNum = DataDictionary.SafeGet<IIntParameter>("ViewSelectNum");
        }

        /// <summary>
        /// Registers the dependency rules that keep parameters consistent with each other. The
        /// resolver's lock is set to the global DataObject.SyncRoot first. Several rules receive
        /// lists of other rule types or type names, so renaming a rule class changes what those
        /// lists refer to.
        /// </summary>
        private void InitializeDR()
        {
            DependencyResolver.StateLock = Keysight.SA.Data.DataObject.SyncRoot;

            // Centralized TriggerParam Dependencies
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, true, true, true);

            DependencyResolver.Add(new ViewEnumDepInfo(m_ViewSelect, m_ViewSelectNum));
            DependencyResolver.Add(new ViewNumDepInfo(m_ViewSelectNum, m_ViewSelect));
            DependencyResolver.Add(new ViewDisplayDepInfo(DataDictionary));
            _dependencyResolver.Add(new IfGainAutoManDepInfo(m_ifGainAutoState));
            _dependencyResolver.Add(new IfGainStateDepInfo(m_ifGainState, m_ifGainAutoState, m_totalAttenuation, m_internalPreampState, m_centerFreq, m_infoBw));
            _dependencyResolver.Add(new InfoBWDepInfo(DataDictionary));
            _dependencyResolver.Add(new InfoBWTypeDepInfo(DataDictionary));
            _dependencyResolver.Add(new PreAdcFilterBwDepInfo(DataDictionary));
            _dependencyResolver.Add(new PreAdcFilterOnOffDepInfo(DataDictionary));
            _dependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            _dependencyResolver.Add(new SignalInputDepInfo(DataDictionary));
            _dependencyResolver.Add(new InputCouplingDepInfo(DataDictionary));
            this.DependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));
            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            _dependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));

            AttenParamFactory.AddAttenDepInfos(
                DataDictionary,
                this.DependencyResolver,
                m_span,
                new Type[] { typeof(BTCenterFrequencyDepInfo), typeof(SpanDepInfo), typeof(InternalPreampOnOffDepInfo) },
                new Type[] { typeof(BTCenterFrequencyDepInfo), typeof(SpanDepInfo), typeof(ElecAttenOnDepInfo) }
                );
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, m_span);            

            // Need to apply the Atten Abort and Restart DepInfos
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this,true);

            // FeGain rules, including the one that aborts and restarts the measurement, are added
            // only on platforms that report FeGain support.
            if (IoUtils.FeGainAvailable())
            {
                FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, DependencyResolver, this);
            }

            _dependencyResolver.Add(new CommonPreselectorAdjustDepInfo(DataDictionary, m_infoBw, new Type[] { typeof(BTCenterFrequencyDepInfo) }));
            
            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, m_span, new Type[] { typeof(BTCenterFrequencyDepInfo), typeof(SpanDepInfo) }));

            //908 Add MACSpecificDepInfos for all MeasMethods
            Type[] depInfos = new Type[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(BTCenterFrequencyDepInfo), typeof(SpanDepInfo) };
            // The low band switch bypass rule is given the same preamp, center frequency and span
            // rule types that were collected in depInfos.
            MicrowavePathStateUtility.AddMACSpecificDepInfos(
                DependencyResolver,
                this,
                null,
                true,
                true,
                new LowBandSwitchBypassCFSpanDepInfo(DataDictionary, depInfos));

            m_preselAdjust = (IFrequencyParameter)DataDictionary.SafeGet("Preselector Adjust");
            _dependencyResolver.Add(new PreSelectDepInfo(DataDictionary));

            _dependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            _dependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));

            BluetoothModeDepFactory.AddDependencyInfo(_dependencyResolver, DataDictionary, this);

            _dependencyResolver.Add(new DetectorAutoDepInfo( m_DetectorTypeAutoMan));
            _dependencyResolver.Add(new DetectorSOAppsDepInfo(m_DetectorType, m_DetectorTypeAutoMan, Detector.SampleRMS));//There might be a case setting detector to default SampleRMS for a period of time before BT mode is actually set.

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
            _dependencyResolver.Add(new TimeGuardDelayDepInfo(_dataDictionary));

            _dependencyResolver.Add(new SweepTimeRestartDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RbwFilterShapeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new DetectTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new FftOverlapDepInfo(_dataDictionary));
            _dependencyResolver.Add(new DetectorRestartDepInfo(_dataDictionary));
            _dependencyResolver.Add(new DetectorAutoRestartDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TraceTypeDepInfo(_dataDictionary));
            string[] others = new string[] { 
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
            // The gate holdoff rule receives the names gathered in others: span, center frequency,
            // sweep points and time, detector, video and resolution bandwidth, and the gate
            // method, control, delay, length and holdoff-auto rules.
            _dependencyResolver.Add(new GateHoldoffDepInfo(DataDictionary, others));
            _dependencyResolver.Add(new GateHoldoffAutoDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateDelayCompensationDepInfo(_dataDictionary));
            // Gate reference and compensated gate delay share the same list of gate and RBW rule
            // types. The compensated gate length rule also lists GateStateDepInfo, and Start looks
            // it up by its type name before each run.
            _dependencyResolver.Add(new GateReferenceDepInfo(DataDictionary, new Type[]{
                typeof(GateDelayDepInfo),
                typeof(GateLengthDepInfo),
                typeof(GateDelayCompensationDepInfo),
                typeof(RbwRestartDepInfo),
                typeof(RbwFilterShapeDepInfo) }));
            _dependencyResolver.Add(new CompensatedGateDelayDepInfo(DataDictionary, new Type[]{
                typeof(GateDelayDepInfo),
                typeof(GateLengthDepInfo),
                typeof(GateDelayCompensationDepInfo),
                typeof(RbwRestartDepInfo),
                typeof(RbwFilterShapeDepInfo) }));
            _dependencyResolver.Add(new CompensatedGateLengthDepInfo(this, new Type[]{
                typeof(GateStateDepInfo),
                typeof(GateDelayDepInfo),
                typeof(GateLengthDepInfo),
                typeof(GateDelayCompensationDepInfo),
                typeof(RbwRestartDepInfo),
                typeof(RbwFilterShapeDepInfo) }));

            _dependencyResolver.Add(new MeasMethodDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SweepTypeMeasMethodDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RbwRestartDepInfo(_dataDictionary)); //908 for Channel filter sweep
            _dependencyResolver.Add(new VbwRestartDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SweepNumDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SyncStepDepInfo(_dataDictionary));
            _dependencyResolver.Add(new External1TriggerZeroSpanDelayCompDepInfo(_dataDictionary));
            _dependencyResolver.Add(new External2TriggerZeroSpanDelayCompDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RFBurstTriggerZeroSpanDelayCompDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RestartDepInfo(this, _dataDictionary));

            AmplitudeCorrectionUtilities.AddDepInfos(base.MeasConfig, this, DependencyResolver);
            AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(base.MeasConfig, this, DependencyResolver);
            //905: Fix Web UI issue where the measurement doesn't switch views based on measmethod by adding
            // ScpiViewSwitchDepInfo

            DependencyResolver.Add(new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>("ViewSelect"), "ScpiViewSwitchDepInfo"));

            // Maps the two ViewSelect values to the display names used by the gate view switch
            // rule. That rule reads ViewSelect and is given the SCPI view switch rule and
            // GateViewDepInfo by name.
            Dictionary<Enum, string> viewsNames = new Dictionary<Enum, string>();
            viewsNames.Add(ViewSelect.RfSpectrum, "RF Spectrum");
            viewsNames.Add(ViewSelect.RfEnvelope, "RF Envelope");

            DependencyResolver.Add(new WpfGateViewSwitchDepInfo(DataDictionary,
                                                                new string[] { "ScpiViewSwitchDepInfo", typeof(GateViewDepInfo).Name })
                                                                            {
                                                                              Measinfo = MeasurementInfo,
                                                                              GateViewName = "Gate",
                                                                              ViewSwitchDataKey = "ViewSelect",
                                                                              ViewNameTable = viewsNames
                                                                            });
            
           // Called after every Add, so all rules are registered before initialization.
           _dependencyResolver.Init();
           
        }

        /// <summary>
        /// Wires parameter events to restart, redraw and post-process actions. Attenuation and
        /// diagnostic acquisition changes mark markers dirty and then abort and restart, frequency
        /// changes update the results display, and limit changes request post-processing.
        /// </summary>
        private void InitializeEvents()
        {
            EventHandler restart = new EventHandler(DoAbortAndRestart);
            EventHandler dirty = new EventHandler(DirtyMarker_Update);

            // Events for values that may require forcing acquisition and layout
            AttenParamFactory.RestartAttenParameterValueChanged += dirty;
            // Delegates run in subscription order, so the dirty-marker flag is set before the
            // abort and restart starts.
            AttenParamFactory.RestartAttenParameterValueChanged += restart;
            AttenParamFactory.InitializeEvents(this);
            m_diagDataAcqEventHandlers.UpdateDiagAcqData += dirty;
            m_diagDataAcqEventHandlers.UpdateDiagAcqData += restart;


#region ResultHandling

            IFrequencyParameter frequency = _dataDictionary["Center Frequency"] as IFrequencyParameter;
            IFrequencyParameter infoBw = _dataDictionary["InfoBw"] as IFrequencyParameter;
                    
            // Subscribe to changes affecting results display
            SubscribeToFrequencyChangeEvents(frequency, infoBw);
            // "Optimize Mechanical Atten Range" is not a customer-visible knob
            // (it's all SCPI) so there's no customer-visible change to trigger
            // DoYAutoScale in this meas.
            // Hook up to dataTouched instead.
            IEnumParameter powRange = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            if (powRange != null)
            {
                powRange.DataTouched += this.optAttenMinClip_DataTouched;
            }
#endregion



            InitializePostProcessEvents();
        }
       
        /// <summary>
        /// After the base preset, Electrical Atten State is enabled again.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);
            IBooleanParameter elecAttenuationPresence = base.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            elecAttenuationPresence.Enabled = true;
        }

        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            IBooleanParameter elecAttenuationPresence = base.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
        }

        #endregion
        private void DoAbortAndRestart(object sender, EventArgs e)
        {
            base.AbortAndRestart();
        }

        private void MeasMethodAbortAndRestart(object sender, EventArgs e)
        {
            m_fftMacMeas.Abort();
            m_sweepMacMeas.Abort();
            base.AbortAndRestart(true);
        }

        /// <summary>
        /// Sets the DirtyMarker flag, which OnProcessResults clears again after the limit test.
        /// </summary>
        private void DirtyMarker_Update(object sender, EventArgs e)
        {
            _dirtyMarker.Value = true;
        }

        /// <summary>
        /// Changes to the limit state, the far, near and relative limits all signal PostProcess
        /// rather than an abort and restart, so limits can change without aborting the measurement.
        /// </summary>
        private void InitializePostProcessEvents()
        {
            EventHandler onLimitValueChanged = new EventHandler(OnLimit_ValueChanged);
            m_LimitTestState.ValueChanged += onLimitValueChanged;
            m_FarLimit.ValueChanged += onLimitValueChanged;
            m_NearLimit.ValueChanged += onLimitValueChanged;
            m_relativeLimit.ValueChanged += onLimitValueChanged;

        }


        private void OnLimit_ValueChanged(object sender, EventArgs e)
        {
            SignalMeasControlEv(BriroDor.Application.MeasControlEv.PostProcess);
        }

        /// <summary>
        /// Touching the SCPI-only range optimization command sets _EnforceAutoAtten and restarts.
        /// AutoAtten and AutoPowerRanging read that flag to run ranging once and then clear it.
        /// </summary>
        private void optAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            IBooleanParameter enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            enforceAutoAtten.Value = true;
            this.AbortAndRestart(true);
        }

        /// <summary>
        /// Applies average defaults that depend on the measure method as it stands at construction.
        /// In Sweep, averaging starts on, the average number follows SweepNum and there is a single
        /// set point. Otherwise averaging stays off and the set point count is the span in whole
        /// MHz, so a 79 MHz span gives 79 and a 0.5 MHz span gives 0.
        /// </summary>
        private void InitializeComponent()
        {
            // add additional measurement object initialization below

            // average state
            _averageState.SaveRecallType = 22; //08.21
            _averageState.DefaultValue = false;
            _averageState.Value = false;

            // average number
            _averageNumber.SaveRecallType = 22; //08.21

            // average counter: set as read only
            _averageCounter.SaveRecallType = 2;
            ScpiExtender.SetScpiCommand(_averageCounter, null);
            ScpiExtender.SetScpiQuery(_averageCounter, null);

            if ((BriroDor.Measurements.BluetoothEnums.MeasureMethod)m_measMethod.Value == BriroDor.Measurements.BluetoothEnums.MeasureMethod.Sweep)
            {
                m_sweepNum = _dataDictionary["SweepNum"] as IIntParameter;
                _averageState.DefaultValue = true;
                _averageState.Value = true;
                _averageNumber.Value = m_sweepNum.Value;
                _numSetPoints.DefaultValue = 1;
                _numSetPoints.Value = _numSetPoints.DefaultValue;
            }
            else
            {
                _numSetPoints.DefaultValue = (int)(m_span.Value / 1000000.0);
                _numSetPoints.Value = _numSetPoints.DefaultValue;
            }
        }

        /// <summary>
        /// Builds the analysis serializer from a fixed list of parameter keys covering frequency,
        /// bandwidth, attenuation, preamp, trigger, sweep, IF gain and limit settings. It shares
        /// SyncRoot with this measurement and is registered under the Analysis container type.
        /// </summary>
        private void InitializeMeasResultSerializer()
        {
            string[] strings = new string[]
                {
                    "Center Frequency", "Span",
                    "Resolution Band Width", "Video Bandwidth",
                    "TotalAtten", "Electrical Atten Bypass", "Electrical Atten",
                    "Electrical Atten Auto", "Electrical Atten State", "Mechanical Atten",
                    "Mechanical Atten Auto", "Internal Preamp", "Internal Preamp Band",
                    "Internal Preamp Mode", "PreampHighBandGainDb",
                    "PreampLowBandGainDb", "TriggerSource",
                    "Video Trigger Delay", "Video Trigger Delay State",
                    "Video Trigger Level", "Video Trigger Slope",
                    "Line Trigger Delay", "Line Trigger Delay State",
                    "Line Trigger Level", "Line Trigger Slope",
                    "External1 Trigger Delay", "External1 Trigger Delay State",
                    "External1 Trigger Level", "External1 Trigger Slope",
                    "External2 Trigger Delay", "External2 Trigger Delay State",
                    "External2 Trigger Level", "External2 Trigger Slope",
                    "RFBurst Trigger Delay", "RFBurst Trigger Delay State",
                    "RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel",
                    "RFBurst Trigger Level Type", "RFBurst Trigger Slope",
                    "Periodic Timer Offset", "Periodic Timer Period",
                    "Periodic Timer Sync Source", "Periodic Timer Trigger Delay",
                    "Periodic Timer Trigger Delay State", "Automatic Trigger Time",
                    "Automatic Trigger Time State", "Trigger Holdoff",
                    "Trigger Holdoff State", "Trigger Holdoff Type",
                    "External1 Trigger Zero Span Delay Comp", "External2 Trigger Zero Span Delay Comp",
                    "RFBurst Trigger Zero Span Delay Comp",
                    "SweepNum", "Sweep Time",
                    "BTModeAcqTime", 
                    "IFGain", "IFGainAuto",
                    "InfoBw", "Resolution Bandwidth Shape",
                    "SyncStep", 
                    "TimeGuardDelay",
                    "Sweep Points",
                    /* Limit Test */
                     "LimitTestState",
                     "FarLimit",
                     "NearLimit",
                     "RelativeLimit",
                };

            IbspMeasResultSerializer ser = new IbspMeasResultSerializer(SyncRoot, strings,
                                                                        (Keysight.SA.Data.DataDictionary)DataDictionary,
                                                                        ParentApplication.ApplicationInfo.ScpiName,
                                                                        ScpiName,
                                                                        this);
            DataSerializers.Add(BriroDor.Serialize.DataContainerType.Analysis, ser);
        }

        /// <summary>
        /// Builds a separate enum parameter that defaults to None, carries the same key as the
        /// dictionary entry and has save/recall type 0. GetObjectReference uses it only when the
        /// dictionary has no such entry.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter CreatePowRagneOptCommand()
        {
            IEnumParameter optAttenMinClip = new EnumParameter<BriroDor.Types.PowRfRangeOptCommandType>(true, null);
            // Set defaults and initial values
            optAttenMinClip.DefaultValue = PowRfRangeOptCommandType.None;
            optAttenMinClip.Key = "Optimize Mechanical Atten Range";
            optAttenMinClip.Value = optAttenMinClip.DefaultValue;
            optAttenMinClip.SaveRecallType = 0;
            return optAttenMinClip;
        }


        // This method is used in sweep mode to set up the MAC to run ibsp sweep mode
        public  void ConstructRelationWithMac(string appName, Assembly assembly)
        {
            // Must run before the first PrepareResources. It creates both engines by type name
            // through the MAC factory, their results managers and the shared IQ sync engine. It
            // then initializes each engine with the host name and the platform database, and
            // builds one setup assistant per engine. Later methods use all these fields without
            // null checks.
            IPhysicsRequestFactories factories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            MacFactory pureFactory = MacMetaFactory.Create();
            m_sweepMacMeas = (IbspSweep)pureFactory.CreateMeasurement("BriroDor.MAC.Ibsp.IbspSweep", appName, assembly);
            m_fftMacMeas = (IbspFFT)pureFactory.CreateMeasurement("BriroDor.MAC.IbspFFT", appName, assembly);

            // Both engines report to the measurement's array manager observer, and so does the IQ
            // engine below.
            m_sweepMacMeas.AddParentArrayManagerObserver(base.ArrayManagerObserver);
            m_fftMacMeas.AddParentArrayManagerObserver(base.ArrayManagerObserver);
            m_IbspSweepResultsManager = new IbspSweepResultsManager(_dataDictionary, m_sweepMacMeas, _messageServiceRef, GetArrayManagerMeas<float>(), GetArrayManagerMeas<double>());
            m_IbspFftResultsManager = new IbspFftResultsManager(_dataDictionary, m_fftMacMeas, _messageServiceRef, GetArrayManagerMac<float>(), GetArrayManagerMac<double>());

            MacFactory syncMacFactory = MacMetaFactory.Create();
            m_commonIQAcq = (IMacSyncEngine)syncMacFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName , "MeasScience", new object[] { factories.HostName });
            // Auto-ranging operations are created only if the sync engine was created. Each one
            // created sets m_isAutoRangingEnabled, and inside this branch the attenuator is
            // created unconditionally.
            if (m_commonIQAcq != null)
            {
                m_commonIQAcq.AddParentArrayManagerObserver(base.ArrayManagerObserver);

                if (IoUtils.AutoFeGainAvailable())
                {
                    m_AutoFeGainMop = new AutoFeGain(m_commonIQAcq, this.DataDictionary);
                    m_isAutoRangingEnabled = true;
                }
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    m_autoPowerRangingMop = new AutoPowerRanging(m_commonIQAcq, this.DataDictionary);
                    m_isAutoRangingEnabled = true;
                }
                {
                    m_autoAttenMop = new AutoAttenuator(m_commonIQAcq, this.DataDictionary);
                    m_isAutoRangingEnabled = true;
                }
            }


            // Each engine gets its data source and platform database before its Initialize call.
            m_sweepMacMeas.DataSourceLocation = factories.HostName;
            m_sweepMacMeas.PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            m_sweepMacMeas.Initialize();

            m_fftMacMeas.DataSourceLocation = factories.HostName;
            m_fftMacMeas.PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            m_fftMacMeas.Initialize();
            // OnSetup runs each setup assistant just before that engine's Setup. Amplitude
            // correction, multiport adapter correction and RF input power range operations are
            // added to both assistants only when the configuration or platform supports them.
            m_setupAssistantSweepMac = new SetupAssistant(this, m_sweepMacMeas);
            m_setupAssistantFftMac = new SetupAssistant(this, m_fftMacMeas);
            if (base.MeasConfig.SupportAmpcor)
            {
                m_setupAssistantSweepMac.AddOperation(new AmpcorAssignOperation(this.m_setupAssistantSweepMac, m_sweepMacMeas.AmpcorHandler));
                m_setupAssistantFftMac.AddOperation(new AmpcorAssignOperation(this.m_setupAssistantFftMac, m_fftMacMeas.AmpcorHandler));
            }

            if (base.MeasConfig.SupportMPAdapterAmpcor)
            {
                m_setupAssistantSweepMac.AddOperation(new
                    MPAdapterAmpcorAssignOperation(m_setupAssistantSweepMac, m_sweepMacMeas.MPAdapterAmpcorHandler));
                m_setupAssistantFftMac.AddOperation(new
                    MPAdapterAmpcorAssignOperation(m_setupAssistantFftMac, m_fftMacMeas.MPAdapterAmpcorHandler));
            }

            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistantFftMac.AddOperation(new RFInputPowerRangeAssignOperation());
                m_setupAssistantSweepMac.AddOperation(new RFInputPowerRangeAssignOperation());
            }
        }

        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

        public override void PrepareResources()
        {
            // Gate state and gate view are used only by the sweep method, so they are cleared here
            // whenever another method is selected.
            if ((BriroDor.Measurements.BluetoothEnums.MeasureMethod)m_measMethod.Value != BriroDor.Measurements.BluetoothEnums.MeasureMethod.Sweep)
            {
                m_gateState.Value = false;
                m_gateView.Value = false;
            }
            base.PrepareResources();
            // The published limit lists hold a single NaN until LimitTest next writes them.
            m_BandPowerLimitTest.Value = new SAListValue<float>(new float[] { float.NaN });
            m_LimitBandPowers.Value = new SAListValue<float>(new float[] { float.NaN });
            // Reserves 79 elements for each copy buffer and then resizes both to zero. LimitTest
            // therefore starts from empty buffers and grows them to the band count.
            base.AllocSegment<float>(m_BandPowerLimitTest_Copy, 79);
            base.AllocSegment<float>(m_LimitBandPowers_Copy, 79);
            m_BandPowerLimitTest_Copy.Resize(0);
            m_LimitBandPowers_Copy.Resize(0);
            // Clear out the zero-span trace.
            m_gateViewXPos = null;
            m_ZeroSpanTrace = null;

            m_IbspSweepResultsManager.PrepareResources();
            m_IbspFftResultsManager.PrepareResources();
            m_fftMacMeas.PrepareResources();
            m_fftMacMeas.Enabled = true;
            // Each prepare adds OnMacCompleted to both engines, and ReleaseResources removes it.
            // The two calls must stay paired.
            m_fftMacMeas.Completed += OnMacCompleted;
            m_sweepMacMeas.PrepareResources();
            m_sweepMacMeas.Enabled = true;
            m_sweepMacMeas.Completed += OnMacCompleted;
            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Recomputes the compensated gate length from the current gate settings before the base
        /// start begins the cycle. The rule is looked up by its registered name and cast, so it
        /// must have been registered in InitializeDR.
        /// </summary>
        public override void Start()
        {
            CompensatedGateLengthDepInfo g;
            g = (CompensatedGateLengthDepInfo)DependencyResolver.GetDependencyInfo("CompensatedGateLengthDepInfo");
            g.CalculateCompensatedGateLength();
            base.Start();
        }

        /// <summary>
        /// Mirrors PrepareResources. It resets the limit lists to NaN, drops the gate buffers, then
        /// releases, disables and unsubscribes both engines. It clears any advisory popup and
        /// releases the results managers, and the base release comes last.
        /// </summary>
        public override void ReleaseResources()
        {
            m_BandPowerLimitTest.Value = new SAListValue<float>(new float[] { float.NaN });
            m_LimitBandPowers.Value = new SAListValue<float>(new float[] { float.NaN });
            // Clear out the zero-span trace.
            m_gateViewXPos = null;
            m_ZeroSpanTrace = null;

            m_sweepMacMeas.ReleaseResources();
            m_sweepMacMeas.Enabled = false;
            m_sweepMacMeas.Completed -= OnMacCompleted;
            m_fftMacMeas.ReleaseResources();
            m_fftMacMeas.Enabled = false;
            m_fftMacMeas.Completed -= OnMacCompleted;
            if (m_messageService != null)
            {
                m_messageService.ClearPopupAdvisoryMsg();
            }
            m_IbspSweepResultsManager.ReleaseResources();
            m_IbspFftResultsManager.ReleaseResources();
            base.ReleaseResources();
        }

        /// <summary>
        /// Sweep path: the engine index resets to 0 and its channel count becomes the set point
        /// count. Parameters are copied under the global lock, except auto-ranging, which acquires
        /// data and runs unlocked between the two locked blocks. FFT path: parameters are pushed
        /// first, then setup. The sample rate is then derived from the engine's sample interval,
        /// and MemoryLimitCheck relies on that rate, so this order must hold.
        /// </summary>
        protected override void OnSetup()
        {
            if ((BriroDor.Measurements.BluetoothEnums.MeasureMethod)m_measMethod.Value == BriroDor.Measurements.BluetoothEnums.MeasureMethod.Sweep)
            {
                lock (Keysight.SA.Data.DataObject.SyncRoot)
                {
                    m_sweepMacMeas.IndexToExecute = 0;
                    m_sweepMacMeas.TotalChannel = _numSetPoints.Value;
                    SetupSweepMacParameters();
                    SetupSweepIFBwParameters();
                    SetupSweepIFGain();
                }
                SetupSweepAutoAttenAndTriggerParams();

                lock (Keysight.SA.Data.DataObject.SyncRoot)
                {
                    SetupSweepAttenParameters();
                    SetupSweepMacGateParams();
                    SetupSweepDiagAcqParams();
                    m_setupAssistantSweepMac.Run();
                    m_sweepMacMeas.Setup();
                    m_gateViewTraceHolder.EnableUnseenTrace = false;
                }
            }
            else
            {
                SetFftParametersToMac();
                lock (Keysight.SA.Data.DataObject.SyncRoot)
                {
                    m_setupAssistantFftMac.Run();
                    m_fftMacMeas.Setup();
                    m_SampleRate.Value = IFBwUtilities.GetSampleRate(m_fftMacMeas.SampleInterval);
                    this.MemoryLimitCheck();
                }
            }
            // Y auto-scale requests for both views are cleared on every setup, whichever method
            // ran.
            m_DoYAutoScale_RF.Value = false;
            m_DoYAutoScale_FFT.Value = false;
        }



        /// <summary>
        /// With one set point the counter value itself is the engine index. With several, the
        /// counter is treated as 1-based, so counter 3 of 5 executes index 2. The engine's average
        /// count is the base counter plus one, so the first acquisition passes 1.
        /// </summary>
        protected override void OnAcquisition()
        {
            if ((BriroDor.Measurements.BluetoothEnums.MeasureMethod)m_measMethod.Value == BriroDor.Measurements.BluetoothEnums.MeasureMethod.Sweep)
            {
                if (_numSetPoints.Value == 1)
                {
                    m_sweepMacMeas.IndexToExecute = _setPointCounter.Value;
                }
                else
                {
                    m_sweepMacMeas.IndexToExecute = _setPointCounter.Value - 1;
                }
                m_sweepMacMeas.AverageCount = _averageCounter.Value + 1;
                m_sweepMacMeas.AverageNumber = _averageNumber.Value;
                // Only the Log and LinearVoltage modes change the engine's average mode. Any other
                // mode leaves the engine's previous setting in place.
                if (_averageMode.Value == ExpRepeatParameter.ExpRepeat.Log)
                {
                    m_sweepMacMeas.AverageMode = IbspEnums.AverageModeSelection.Log_Vs_Log;
                }
                if (_averageMode.Value == ExpRepeatParameter.ExpRepeat.LinearVoltage)
                {
                    m_sweepMacMeas.AverageMode = IbspEnums.AverageModeSelection.Linear_Volt;
                }
                m_sweepMacMeas.Execute();
            }
            else
            {
                // The FFT path passes the same average number and one-based count but no set point
                // index, because one FFT capture covers all bands.
                m_fftMacMeas.AverageNumber = _averageNumber.Value;
                m_fftMacMeas.AverageCount = _averageCounter.Value + 1;
                m_fftMacMeas.Execute();
            }
        }

        /// <summary>
        /// Shared Completed handler for both engines. It flags new data and then asks for results
        /// processing.
        /// </summary>
        private void OnMacCompleted(object sender, EventArgs e)
        {
            m_JustDidAcq = true;
            SignalMeasControlEv(BriroDor.Application.MeasControlEv.ProcessRes);
        }

        private void SweepCompleted(object sender, EventArgs e)
        {
            SignalMeasControlEv(BriroDor.Application.MeasControlEv.ProcessRes);
        }

        /// <summary>
        /// Synchronized on this instance and then on the global lock. The advisory popup is cleared
        /// only on the first set point, when the counter is 0 or 1. New engine results are fetched
        /// only after an acquisition. Sweep status bits come straight from the engine, while FFT
        /// bits go through CopyStatusBits and carry custom messages.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        protected override void OnProcessResults()
        {
            if (_setPointCounter.Value == 1 || _setPointCounter.Value == 0)
            {
                if(m_messageService!=null)
                {
                    m_messageService.ClearPopupAdvisoryMsg();
                }
            }

            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                // Cleared before processing, so a later call with no new Completed event does not
                // fetch the same engine results again.
                if ((bool)m_JustDidAcq)
                {
                    m_JustDidAcq = false;
                    if ((BriroDor.Measurements.BluetoothEnums.MeasureMethod)m_measMethod.Value == BriroDor.Measurements.BluetoothEnums.MeasureMethod.Sweep)
                    {
                        // When gate view is on, the gate trace is copied before the results
                        // manager reads the sweep results.
                        if (m_gateView.Value)
                            GateViewCompleted();
                        m_IbspSweepResultsManager.GetResultsOnMacComplete();
                        _statusBitsManager.SetStatusBits(m_sweepMacMeas.StatusBits);

                    }
                    else
                    {
                        m_IbspFftResultsManager.GetResultsOnMacComplete();
                        CopyStatusBits();
                        _statusBitsManager.SetStatusBitsWithCustomMessage(_statusBits);
                        
                    }

                    // DoAverage runs only after fresh results. LimitTest below runs on every pass,
                    // using the current band powers and limits.
                    DoAverage();
                }
                LimitTest();
                IBooleanParameter dirtyMarker = _dataDictionary["DirtyMarker"] as IBooleanParameter;
                dirtyMarker.Value = false;
            }
            ResultsUpdated = true;
        }

        /// <summary>
        /// Rebuilds _statusBits from the FFT engine's current bits. It then adds at most one extra
        /// entry, with a message chosen from the engine's error status. NoErr, the header-bypass
        /// status and any status not listed add nothing.
        /// </summary>
        private void CopyStatusBits()
        {
            _statusBits.Clear();
            foreach (StatusBit statusBit in ((MacIQMeasBase)m_fftMacMeas).StatusBits.Keys)
            {
                _statusBits.Add(statusBit, ((MacIQMeasBase)m_fftMacMeas).StatusBits[statusBit]);
            }
           
            IbspEnums.ErrorStatus tagErrorStatus = m_fftMacMeas.BluetoothResult_ErrorStatus;
            switch (tagErrorStatus)
            {
                case IbspEnums.ErrorStatus.NoErr:
                    break;
                
                case IbspEnums.ErrorStatus.ErrContinueSearchPreambleIfOffsetSynchExist://SRSpec6.20.14
                    _statusBits.Add(StatusQuestionableIntegritySignal.SyncError, "EDR sync not found");
                    break;
                case IbspEnums.ErrorStatus.ErrContinueSearchPreambleIfEDRUnsupported:
                case IbspEnums.ErrorStatus.ErrEdrUnsupport:
                    _statusBits.Add(StatusQuestionableIntegritySignal.DemodError, "Invalid Packet Type");
                    break;
                case IbspEnums.ErrorStatus.ErrFreqOutOfRange:
                    _statusBits.Add(StatusQuestionableIntegritySignal.FreqOutOfRange, "CF outof range IFBW");
                    break;
                case IbspEnums.ErrorStatus.ErrCfCantDividedByMHz:
                    _statusBits.Add(StatusQuestionableIntegrity.SettingsAlert, "CF Can't be devided by 1MHz");
                    break;
                case IbspEnums.ErrorStatus.ErrPayloadTooShort:
                case IbspEnums.ErrorStatus.ErrCodewordTooShort:
                case IbspEnums.ErrorStatus.ErrHeaderTooShort:
                case IbspEnums.ErrorStatus.ErrPreambleTooShort:
                case IbspEnums.ErrorStatus.ErrPreambleSweepOutput://SRSpec6.7.3
                    _statusBits.Add(StatusQuestionableIntegritySignal.DemodError, "Acq time too short");
                    break;
                case IbspEnums.ErrorStatus.ErrTxBurstNotFound:
                case IbspEnums.ErrorStatus.ErrPreambleNotFond:
                    // Missing bursts and missing preambles share the BurstNotFound bit, which is
                    // posted with an empty message.
                    _statusBits.Add(StatusQuestionableIntegritySignal.BurstNotFound, string.Empty);
                    break;
                case IbspEnums.ErrorStatus.ErrPreambleHoramSyncwordNotDetected:
                    _statusBits.Add(StatusQuestionableIntegritySignal.SyncError, "Preamble not found");
                    break;
                case IbspEnums.ErrorStatus.ErrPayloadDataPatternUnexpected:
                    _statusBits.Add(StatusQuestionableIntegritySignal.DemodError, "Unexpected Payload Data Pattern");
                    break;
                case IbspEnums.ErrorStatus.ErrHeaderByPassHecFailP_OR_Len3Or4or27:
                    break;
            }
        }

        /// <summary>
        /// Copies the sweep engine's zero-span trace into the gate view holder with an evenly
        /// spaced time axis. Point i sits at i × GateViewSweepTime / (count − 1), so 5 points over
        /// 1 ms land at 0, 0.25, 0.5, 0.75 and 1 ms. The axis uses the parameter's sweep time,
        /// while the holder's SweepTime comes from the engine.
        /// </summary>
        private void GateViewCompleted()
        {
            m_gateViewTraceHolder.DataAmount = m_sweepMacMeas.ZeroSpanTrace.Count;
            m_gateViewTraceHolder.NumberOfValidPoints = m_sweepMacMeas.ZeroSpanTrace.Count;
            int pointCount = m_sweepMacMeas.ZeroSpanTrace.Count;
            if (m_gateViewXPos == null || m_gateViewXPos.Length != pointCount)
            {
                m_gateViewXPos = new double[pointCount];
            }

            for (int i = 0; i < pointCount; i++)
            {
                m_gateViewXPos[i] = ((double)i) * (((IDoubleParameter)m_gateSweepTime).Value / (((double)pointCount - 1)));
            }
            m_gateViewTraceHolder.TraceIndex = m_gateViewXPos;
            if (m_ZeroSpanTrace == null || m_ZeroSpanTrace.Length != m_sweepMacMeas.ZeroSpanTrace.Count)
            {
                m_ZeroSpanTrace = new double[m_sweepMacMeas.ZeroSpanTrace.Count];
            }

            for (int i = 0; i < m_sweepMacMeas.ZeroSpanTrace.Count; i++)
            {
                m_ZeroSpanTrace[i] = m_sweepMacMeas.ZeroSpanTrace[i];
            }
            m_gateViewTraceHolder.Trace = m_ZeroSpanTrace;
            m_gateViewTraceHolder.SweepTime = m_sweepMacMeas.GateViewSweepTime;
        }

        protected override void OnMeasInvalidProcessResults()
        {
        }

        /// <summary>
        /// Aborts both engines, whichever method is selected.
        /// </summary>
        protected override void OnAbort(BriroDor.StateMachine.MeasStateMachine.MeasState lastState)
        {
            if ((BriroDor.Measurements.BluetoothEnums.MeasureMethod)m_measMethod.Value == BriroDor.Measurements.BluetoothEnums.MeasureMethod.Sweep)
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

        /// <summary>
        /// Copies frequency, timing, bandwidth, detector and trace settings into the sweep engine,
        /// with the engine's span set to 0. The sweep type chosen here is written back to
        /// MeasSweepTypeUI.
        /// </summary>
        private void SetupSweepMacParameters()
        {
            m_sweepMacMeas.TxFrequency = ((IDoubleParameter)_dataDictionary.SafeGet<IFrequencyParameter>("TxFrequency")).Value;
            m_sweepMacMeas.StartFrequency = ((IDoubleParameter)_dataDictionary.SafeGet<IFrequencyParameter>("StartFrequency")).Value;
            m_sweepMacMeas.Span = 0;
            m_sweepMacMeas.SweepTime = ((IDoubleParameter)_dataDictionary.SafeGet<ITimeParameter>("Sweep Time")).Value;
            m_sweepMacMeas.DataAmount = _dataDictionary.SafeGet<IIntParameter>("Sweep Points").Value;
            IEnumParameter detector = (IEnumParameter)_dataDictionary.SafeGet("Detector");
            // When gate view is on and the platform LO cannot sweep, RBW is the smaller of span
            // and MaxIFBW, with a flattop shape and Normal detection, whatever detector and RBW
            // are selected. For example, a 10 MHz span with a 40 MHz MaxIFBW gives 10 MHz.
            if (m_gateView.Value && !PlatformUtils.LOCanSweep(m_platformDB))
            {
                m_sweepMacMeas.ResolutionBW = MMath.Min(_dataDictionary.SafeGet<IFrequencyParameter>("Span").Value, m_platformDB.SafeGet<double>("MaxIFBW"));
                m_sweepMacMeas.ResolutionBWType = "Flattop";
                m_sweepMacMeas.DetectorMode = PhysicyEnums.DetectorMode.Normal;
            }
            else
            {
                // SamplePeak maps to the engine's Sample mode. SampleRMS, like any detector not
                // listed, maps to Average.
                switch ((Detector)detector.Value)
                {
                    case Detector.SamplePeak:
                        m_sweepMacMeas.DetectorMode = DetectorMode.Sample;
                        break;
                    case Detector.Negative:
                        m_sweepMacMeas.DetectorMode = DetectorMode.Negative;
                        break;
                    case Detector.Normal:
                        m_sweepMacMeas.DetectorMode = DetectorMode.Normal;
                        break;
                    case Detector.RMS:
                        m_sweepMacMeas.DetectorMode = DetectorMode.RMS;
                        break;
                    case Detector.SampleRMS:
                        m_sweepMacMeas.DetectorMode = DetectorMode.Average;
                        break;
                    default:
                        m_sweepMacMeas.DetectorMode = DetectorMode.Average;
                        break;
                }
                m_sweepMacMeas.ResolutionBW = ((IDoubleParameter)(IFrequencyParameter)_dataDictionary.SafeGet("Resolution Band Width")).Value;

                if ((RBWType)((IEnumParameter)_dataDictionary.SafeGet("Resolution Bandwidth Shape")).Value == RBWType.Gauss)
                {
                    m_sweepMacMeas.ResolutionBWType = "Gaussian";

                }
                else
                {
                    m_sweepMacMeas.ResolutionBWType = "Flattop";
                }
            }
            m_sweepMacMeas.VideoBW = ((IDoubleParameter)(IFrequencyParameter)_dataDictionary.SafeGet("Video Bandwidth")).Value;
            m_sweepMacMeas.MaxHoldNum = ((IIntParameter)_dataDictionary.SafeGet("SweepNum")).Value;
            // Trace types other than these four leave the engine's previous AverageType unchanged.
            // The FFT path uses the same mapping.
            if (m_TraceType.Value.Equals(BriroDor.Types.TraceType.Normal))
            {
                m_sweepMacMeas.AverageType = IbspEnums.AverageTypeSelection.Normal;
            }
           else if   (m_TraceType.Value.Equals(BriroDor.Types.TraceType.Maximum))
            {
                m_sweepMacMeas.AverageType = IbspEnums.AverageTypeSelection.Max;
            }
            else if (m_TraceType.Value.Equals(BriroDor.Types.TraceType.Minimum))
            {
                m_sweepMacMeas.AverageType = IbspEnums.AverageTypeSelection.Min;
            }
            else if ( m_TraceType.Value.Equals(BriroDor.Types.TraceType.Average))
            {
                m_sweepMacMeas.AverageType = IbspEnums.AverageTypeSelection.Average;
            }

            IEnumParameter gaussianMethod = (IEnumParameter)_dataDictionary.SafeGet("Resolution Bandwidth Shape");
            // Gating forces a swept acquisition. Otherwise the sweep type rule picks one from the
            // zero span, sweep time, RBW, RBW shape and detector. The chosen type also feeds the
            // LO mode mapping below.
            if (m_gateState.Value)
            {
                this.m_sweepType.Value = AcquisitionTech.Swept;
            }
            else
            {
                this.m_sweepType.Value = SweepTypeRule.OptimalSweepType(m_sweepMacMeas.Span, m_sweepMacMeas.SweepTime, m_sweepMacMeas.ResolutionBW, (GPSA.RbwShape)gaussianMethod.Value, (BriroDor.Types.Detector)detector.Value, GPSA.SwpTypeAutoRule.SweptWhenNonEMIDetAndInCmprsMeasSync, false);
            }

            Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            IIntParameter phaseNoiseOpt = base.DataDictionary["Phase Noise Opt"] as IIntParameter;
            // The LO mode is set only when a Phase Noise Opt parameter exists. The mapping uses
            // that option, the chosen sweep type and the span, with NaN as its fourth argument.
            if (phaseNoiseOpt != null)
            {
                BriroDor.PlatformDatabase.ILoMapping loMapping = (BriroDor.PlatformDatabase.ILoMapping)platformDatabase["LOMapping"];
                Agilent.Physics.LOMode loMode = loMapping.Mapping(phaseNoiseOpt.Value, (BriroDor.Types.AcquisitionTech)m_sweepType.Value, this.m_span.Value, double.NaN, PNOMappingTable.GausRBWSwp);
                m_sweepMacMeas.LOMode = MacEnumConverter.ToMacEnum(loMode);
            }
        }


        private void SetupSweepIFBwParameters()
        {
        }

        /// <summary>
        /// Derives the preamp mode: Off whenever the internal preamp is off, otherwise the selected
        /// band, with any band value other than Low or High treated as Off. Attenuation,
        /// preselector offset, FeGain, FeGain mode and external gain then go to the sweep engine as
        /// they are.
        /// </summary>
        private void SetupSweepAttenParameters()
        {
            IBooleanParameter internalPreamp = (IBooleanParameter)_dataDictionary.SafeGet("Internal Preamp");
            IEnumParameter band = (IEnumParameter)_dataDictionary.SafeGet("Internal Preamp Band");
            PreAmpMode PreampMode;
            if (internalPreamp.Value)
            {
                switch ((PreampBand)band.Value)
                {
                    case PreampBand.Low:
                        PreampMode = PhysicyEnums.PreAmpMode.LowBand;
                        break;
                    case PreampBand.High:
                        PreampMode = PhysicyEnums.PreAmpMode.HighBand;
                        break;
                    default:
                        PreampMode = PhysicyEnums.PreAmpMode.Off;
                        break;
                }
            }
            else
            {
                PreampMode = PhysicyEnums.PreAmpMode.Off;
            }

            m_sweepMacMeas.PreSelectorOffset = DDUtil.ExtractDoubleVal(_dataDictionary, "Preselector Adjust");
            m_sweepMacMeas.MechanicalAttenuation = DDUtil.ExtractDoubleVal(_dataDictionary, "Mechanical Atten");
            m_sweepMacMeas.ElectricalAttenuationBypass = DDUtil.ExtractBoolVal(_dataDictionary, "Electrical Atten Bypass");
            m_sweepMacMeas.ElectricalAttenuation = DDUtil.ExtractDoubleVal(_dataDictionary, "Electrical Atten");
            m_sweepMacMeas.FeGain = m_FeGain.Value;
            m_sweepMacMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;
            m_sweepMacMeas.PreAmpMode = PreampMode;
            m_sweepMacMeas.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(_dataDictionary, false);
            m_sweepMacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(_dataDictionary);
        }

        /// <summary>
        /// The sweep engine takes IF gain as an on/off flag. SetupFftIFGain instead gives the FFT
        /// engine 10 or 0.
        /// </summary>
        private void SetupSweepIFGain()
        {
            if (DDUtil.ExtractBoolVal(_dataDictionary, "IFGain"))
            {
                m_sweepMacMeas.IFGain = true;
            }
            else
            {
                m_sweepMacMeas.IFGain = false;
            }

        }

        /// <summary>
        /// Uses the stored RF burst peak power for trigger setup only when the parameter exists and
        /// its value lies between -900 and 30 inclusive. Otherwise it calls the overload without a
        /// peak value, so -950 falls back, as does 31.
        /// </summary>
        private void SetupSweepMacTriggerParams()
        {
            IMacEngine mac = m_sweepMacMeas;
            IDoubleParameter detectedPeakPower = _dataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
            if (detectedPeakPower == null || detectedPeakPower.Value < -900 || detectedPeakPower.Value > 30)
                TriggerUtils.SetMacParameters(mac, _dataDictionary);
            else
                TriggerUtils.SetMacParameters(mac, _dataDictionary, detectedPeakPower.Value);
        }

        /// <summary>
        /// Copies gate timing, holdoff and compensation to the sweep engine. Holdoff, holdoff auto
        /// and compensation are copied only when their parameters exist. The gate level comes from
        /// whichever trigger source drives the gate; External2 reads element 1 and External1
        /// element 0 of the external level array.
        /// </summary>
        private void SetupSweepMacGateParams()
        {
            m_sweepMacMeas.GateView = m_gateView.Value;
            m_sweepMacMeas.GateViewSweepTime = m_gateSweepTime.Value;
            m_sweepMacMeas.GateState = m_gateState.Value;
            m_sweepMacMeas.GateDelay = m_gateDelay.Value;
            m_sweepMacMeas.GateLength = m_gateLength.Value;

            ITimeParameter gateHoldoffTimeParam = DataDictionary.SafeGet("GateHoldoff") as ITimeParameter;
            if (gateHoldoffTimeParam != null)
                m_sweepMacMeas.GateHoldoff = gateHoldoffTimeParam.Value;

            IBooleanParameter gateHoldoffAutoParam = DataDictionary.SafeGet("GateHoldoffAuto") as IBooleanParameter;
            if (gateHoldoffAutoParam != null)
                m_sweepMacMeas.GateHoldoffAuto = gateHoldoffAutoParam.Value;

            IEnumParameter gateDelayCompensation = DataDictionary.SafeGet("GateDelayCompensation") as IEnumParameter;
            if (gateDelayCompensation != null)
            {
                switch ((BriroDor.Types.GateDelayCompensation)gateDelayCompensation.Value)
                {
                    case BriroDor.Types.GateDelayCompensation.Off:
                        m_sweepMacMeas.GateDelayCompensation = PhysicsGateDelayCompensation.Off;
                        break;
                    case BriroDor.Types.GateDelayCompensation.PartialCompensation:
                        m_sweepMacMeas.GateDelayCompensation = PhysicsGateDelayCompensation.PartialCompensation;
                        break;
                    case BriroDor.Types.GateDelayCompensation.FullCompensation:
                        m_sweepMacMeas.GateDelayCompensation = PhysicsGateDelayCompensation.FullCompensation;
                        break;
                }
            }

            // Gate sources not listed here leave the engine's gate source and level unchanged.
            // Free sets the source without a level.
            switch ((TriggerSource)m_gateSource.Value)
            {
                case TriggerSource.External2:
                    m_sweepMacMeas.GateSource = PhysicyEnums.GateSource.External2;
                    m_sweepMacMeas.GateLevel = ((IAmplitudeParameter)_dataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[1]).Value;
                    break;
                case TriggerSource.External1:
                    m_sweepMacMeas.GateSource = PhysicyEnums.GateSource.External1;
                    m_sweepMacMeas.GateLevel = ((IAmplitudeParameter)_dataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[0]).Value;
                    break;
                case TriggerSource.Free:
                    m_sweepMacMeas.GateSource = PhysicyEnums.GateSource.Free;
                    break;
                case TriggerSource.PeriodicTimer:
                    m_sweepMacMeas.GateSource = PhysicyEnums.GateSource.PeriodicTimer;
                    IEnumParameter perdTrigSrc = _dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
                    switch ((Types.PeriodTrigSyncSource)perdTrigSrc.Value)
                    {
                        case Types.PeriodTrigSyncSource.Off:
                            m_sweepMacMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.Default;
                            break;
                        case Types.PeriodTrigSyncSource.Ext1:
                            m_sweepMacMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.Ext1;
                            m_sweepMacMeas.GateLevel = _dataDictionary.SafeGet<IDoubleParameter>("External1 Trigger Level").Value;
                            break;
                        case Types.PeriodTrigSyncSource.Ext2:
                            m_sweepMacMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.Ext2;
                            m_sweepMacMeas.GateLevel = _dataDictionary.SafeGet<IDoubleParameter>("External2 Trigger Level").Value;
                            break;
                        case Types.PeriodTrigSyncSource.RFBurst:
                            m_sweepMacMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.RFBurst;
                            m_sweepMacMeas.GateLevel = _dataDictionary.SafeGet<IDoubleParameter>("RFBurst Trigger Level Abs").Value;
                            break;
                        default:
                            m_sweepMacMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.Default;
                            break;
                    }
                    // Periodic timer gating also sets the period and a one-time offset equal to
                    // the sum of the MUI and MUI Save offsets, so 1 µs plus 2 µs gives 3 µs. A
                    // sync source of Off is sent to the engine as Default.
                    m_sweepMacMeas.FrameTriggerPeriod = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value;
                    ITimeParameter MuiSaveValue = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI Save");
                    ITimeParameter MuiValue = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Offset MUI");
                    m_sweepMacMeas.FrameTriggerOffsetOnce = MuiValue.Value + MuiSaveValue.Value;
                    break;
                case TriggerSource.RFBurst:
                    m_sweepMacMeas.GateSource = PhysicyEnums.GateSource.RFBurst;
                    m_sweepMacMeas.GateLevel = _dataDictionary.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs").Value;
                    break;
                case TriggerSource.Video:
                    m_sweepMacMeas.GateSource = PhysicyEnums.GateSource.Video;
                    m_sweepMacMeas.GateLevel = _dataDictionary.SafeGet<IAmplitudeParameter>("Video Trigger Level").Value;
                    break;

            }
            // Gate control and polarity are translated only for Edge/Level and Positive/Negative.
            // Any other value keeps the engine's previous setting.
            switch ((Types.GateControl)m_gateControl.Value)
            {
                case Types.GateControl.Edge:
                    m_sweepMacMeas.GateControl = Types.GateControl.Edge;
                    break;
                case Types.GateControl.Level:
                    m_sweepMacMeas.GateControl = Types.GateControl.Level;
                    break;
                default:
                    break;
            }
            switch ((Types.Slope)m_gatePolarity.Value)
            {
                case Types.Slope.Positive:
                    m_sweepMacMeas.GatePolarity = PhysicyEnums.GatePolarity.Positive;
                    break;
                case Types.Slope.Negative:
                    m_sweepMacMeas.GatePolarity = PhysicyEnums.GatePolarity.Negative;
                    break;
                default:
                    break;
            }
        }



        /// <summary>
        /// Sends the diagnostic data source simulation type, location and location type to the
        /// sweep engine. When the shared IQ engine exists, it gets them too, and the auto-ranging
        /// operations acquire through that engine.
        /// </summary>
        private void SetupSweepDiagAcqParams()
        {
            PhysicyEnums.SimulationType simulationType = (PhysicyEnums.SimulationType)DDUtil.ExtractEnumVal(_dataDictionary, "DiagAcq_PhysicsSourceSimulationType");
            string dataSourceLocation = _dataDictionary.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
            PhysicyEnums.LocationType dataSourceLocationType = (PhysicyEnums.LocationType)DDUtil.ExtractEnumVal(_dataDictionary, "DiagAcq_PhysicsSourceLocationType");
            m_sweepMacMeas.DataSourceSimulationType = simulationType;
            m_sweepMacMeas.DataSourceLocation = dataSourceLocation;
            m_sweepMacMeas.DataSourceLocationType = dataSourceLocationType;
            if (m_commonIQAcq != null)
            {
                m_commonIQAcq.Variables["DataSourceSimulationType"].Value = simulationType;
                m_commonIQAcq.Variables["DataSourceLocation"].Value = dataSourceLocation;
                m_commonIQAcq.Variables["DataSourceLocationType"].Value = dataSourceLocationType;
            }
        }

        /// <summary>
        /// Picks the peak power for trigger setup by FeGain mode. Off runs AutoAtten. Any mode
        /// other than Off and Manual runs power ranging and then FeGain ranging, each only where
        /// available, and the later result replaces the earlier one. Manual keeps the stored RF
        /// burst peak. Zero-span trigger delay compensation is turned on only when the trigger
        /// source is RFBurst, External1 or External2 and that source's own compensation flag is
        /// set.
        /// </summary>
        private void SetupSweepAutoAttenAndTriggerParams()
        {
            double detectedPeakPower = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            if ((ManualAutoOff)this.m_FeGainMode.Value == ManualAutoOff.Off)
            {
                detectedPeakPower = this.AutoAtten();
            }
            else if ((ManualAutoOff)this.m_FeGainMode.Value != ManualAutoOff.Manual)
            {
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    detectedPeakPower = this.AutoPowerRanging();
                }
                if (IoUtils.AutoFeGainAvailable())
                {
                    detectedPeakPower = this.AutoFeGain();
                }
            } 
            TriggerUtils.SetMacParameters(this.m_sweepMacMeas, base.DataDictionary, detectedPeakPower);
            TriggerSource triggerSource = (TriggerSource)_dataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value;
            if ((triggerSource == TriggerSource.RFBurst && _dataDictionary.SafeGet<IBooleanParameter>("RFBurst Trigger Zero Span Delay Comp").Value) || (triggerSource == TriggerSource.External1 && _dataDictionary.SafeGet<IBooleanParameter>("External1 Trigger Zero Span Delay Comp").Value) || (triggerSource == TriggerSource.External2 && _dataDictionary.SafeGet<IBooleanParameter>("External2 Trigger Zero Span Delay Comp").Value))
            {
                this.m_sweepMacMeas.ZeroSpanTrigDelayCompensation = true;
            }
            else
            {
                this.m_sweepMacMeas.ZeroSpanTrigDelayCompensation = false;
            }
        }


        /// <summary>
        /// Pushes FFT settings in three stages: bandwidth and analysis settings under the global
        /// lock, auto-ranging outside it, then acquisition, diagnostic and IF gain settings under
        /// the lock again. IF bandwidth setup comes first because it adjusts span, StartFrequency
        /// and InfoBw, and the later stages read Center Frequency, InfoBw and the adjusted
        /// bandwidth.
        /// </summary>
        private void SetFftParametersToMac()
        {
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                SetupFftIFBwParameters();
                m_fftMacMeas.MeasMethod = (IbspEnums.MeasureMethod)m_measMethod.Value;
                // SyncStep is passed in whole MHz, truncated, so 2.5 MHz becomes 2. TimeGuardDelay
                // is multiplied by 1e6, so 20e-6 becomes 20. The overlap factor is scaled by 0.01,
                // so 50 becomes 0.5.
                m_fftMacMeas.SyncStep = (int)(_dataDictionary.SafeGet<IFrequencyParameter>("SyncStep").Value / 1E6);
                m_fftMacMeas.TxFrequency = ((IDoubleParameter)_dataDictionary.SafeGet<IFrequencyParameter>("TxFrequency")).Value;
                m_fftMacMeas.TimeGuardDelay = ((IDoubleParameter)_dataDictionary.SafeGet<ITimeParameter>("TimeGuardDelay")).Value * 1E6;
                m_fftMacMeas.DetectType = (IbspEnums.DetectType)_dataDictionary.SafeGet<IEnumParameter>("DetectType").Value;
                m_fftMacMeas.FftOverlapFactor = 0.01 * _dataDictionary.SafeGet<IDoubleParameter>("FftOverlapFactor").Value;

                if (m_TraceType.Value.Equals(BriroDor.Types.TraceType.Normal))
                {
                    m_fftMacMeas.AverageType = IbspEnums.AverageTypeSelection.Normal;
                }
                else if (m_TraceType.Value.Equals(BriroDor.Types.TraceType.Maximum))
                {
                    m_fftMacMeas.AverageType = IbspEnums.AverageTypeSelection.Max;
                }
                else if (m_TraceType.Value.Equals(BriroDor.Types.TraceType.Minimum))
                {
                    m_fftMacMeas.AverageType = IbspEnums.AverageTypeSelection.Min;
                }
                else if (m_TraceType.Value.Equals(BriroDor.Types.TraceType.Average))
                {
                    m_fftMacMeas.AverageType = IbspEnums.AverageTypeSelection.Average;
                }
            }

            // An exception from auto-ranging or trigger setup is logged, and setup continues. If
            // it was thrown before the trigger update, the FFT engine keeps its earlier trigger
            // parameters.
            try
            {
                SetupFftAutoAttenAndTriggerParams();
            }
            catch (Exception ex)
            {
                MessageLogger.Instance.Publish("IbspMeasurement.SetFftParametersToMac", EventLogEntryType.Error, ex.Message);
            }

            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                SetFftAcqHandlerParameters();
                SetupFftDiagAcqParams();
                SetupFftIFGain();
            }


        }

        /// <summary>
        /// Makes the same mode-driven choice of peak power as the sweep version and applies it to
        /// the FFT engine's trigger settings, without the zero-span delay compensation step.
        /// </summary>
        private void SetupFftAutoAttenAndTriggerParams()
        {
            double detectedPeakPower = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            if ((ManualAutoOff)this.m_FeGainMode.Value == ManualAutoOff.Off)
            {
                detectedPeakPower = this.AutoAtten();
            }
            else if ((ManualAutoOff)this.m_FeGainMode.Value != ManualAutoOff.Manual)
            {
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    detectedPeakPower = this.AutoPowerRanging();
                }
                if (IoUtils.AutoFeGainAvailable())
                {
                    detectedPeakPower = this.AutoFeGain();
                }
            }
            TriggerUtils.SetMacParameters(this.m_fftMacMeas, base.DataDictionary, detectedPeakPower);
        }

        /// <summary>
        /// Asks the attenuation factory whether auto attenuation is needed. The inputs are platform
        /// data, electrical attenuator availability and state, the enforce flag, the pre-adjust
        /// method, the preamp state and whether auto-ranging is enabled. If it is needed,
        /// DoAutoAttenuation runs with the matching combination type; otherwise the stored RF burst
        /// peak power is returned.
        /// </summary>
        private double AutoAtten()
        {
            Hashtable db = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            IBooleanParameter elecAttenuationAvailable = base.DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            IBooleanParameter elecAttenuationOn = base.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            IBooleanParameter internalPreampState = base.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter preAdjustAtten = base.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            IBooleanParameter enforceAutoAtten = base.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

            bool autoAttenRequired = AttenParamFactory.AutoAttenRequired(
                            db,
                            elecAttenuationAvailable.Value,
                            elecAttenuationOn.Value,
                            enforceAutoAtten.Value,
                            (PreAdjustAttenMethod)preAdjustAtten.Value,
                            internalPreampState.Value, m_isAutoRangingEnabled);
            double peakPower;
            if (autoAttenRequired)
            {
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(
                                                                        elecAttenuationAvailable.Value,
                                                                        elecAttenuationOn.Value,
                                                                        enforceAutoAtten.Value,
                                                                        (PreAdjustAttenMethod)preAdjustAtten.Value);
                peakPower = DoAutoAttenuation(attCombType);
                //Make sure that we only auto atten once (until the next Restart())
                enforceAutoAtten.Value = false;
            }
            else
            {
                peakPower = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            }
            return peakPower;
        }



        /// <summary>
        /// Do an SOAA+ like autoattenuation for positive atten adjustments
        /// so that the AdcOffset value is legal.
        /// </summary>
        /// <returns>The measured peak power.</returns>
        private double DoAutoAttenuation(AttenCombinationType attCombType)
        {
            // Inputs are read under the global lock, and Operate, which acquires data, runs
            // outside it.
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                m_autoAttenMop.CentFreq = base.DataDictionary.SafeGetValue<double>("TxFrequency");
                m_autoAttenMop.MAttenInitValue = base.DataDictionary.SafeGetValue<double>("Mechanical Atten");
                m_autoAttenMop.IfGainHigh = base.DataDictionary.SafeGetValue<bool>("IFGain");
                m_autoAttenMop.IfBw = (double)(m_platformDB["MaxIFBW"]);
                m_autoAttenMop.InfoBw = base.DataDictionary.SafeGetValue<double>("InfoBw");
                m_autoAttenMop.PeakToMeanRatio = base.DataDictionary.SafeGetValue<double>("Peak To Mean Ratio For Standard");
                m_autoAttenMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(DataDictionary, false);
            }

            m_autoAttenMop.AcqDataType = AcquisitionDataType.IQPairs;
            // Fixed acquisition settings: 5 ms of IQ pairs, no dither, full calculation, measured
            // peak-to-mean ratio, and peak search against ADC clipping.
            m_autoAttenMop.IqAcqTime = 5e-3;
            m_autoAttenMop.AttenCombination = attCombType;
            m_autoAttenMop.IsDitherOn = false;
            m_autoAttenMop.IsPartialCalc = false;
            m_autoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;
            m_autoAttenMop.PowerSearchMode = PowerSearchModeType.modePEAK;
            m_autoAttenMop.RangeType = AttenRangeType.ADCClip;

            AutoAttenuator.AttenAndMaxPowerValueResult result = m_autoAttenMop.Operate();
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                PreAdjustAttenMethod preAdjustReq = base.DataDictionary.SafeGetValue<PreAdjustAttenMethod>("Pre-Adjust Atten");
                bool enforce = base.DataDictionary.SafeGetValue<bool>("_EnforceAutoAtten");
                // The computed attenuations are stored only when pre-adjust is not OFF or
                // enforcement is still set. AutoAtten clears the enforce flag only after this
                // method returns, so an enforced run always stores them.
                if (preAdjustReq != PreAdjustAttenMethod.OFF || enforce)
                {
                    base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue").Value = result.EAttenValue;
                    base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue").Value = result.MAttenValue;
                }
            }
            return result.PeakPower;
        }



        /// <summary>
        /// Follows the same pattern as AutoAtten for RF input power ranging. It runs DoPowerRanging
        /// when the factory says ranging is needed and returns the stored RF burst peak otherwise.
        /// </summary>
        private double AutoPowerRanging()
        {
            Hashtable db = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            IEnumParameter preAdjustAtten = base.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            IBooleanParameter enforceAutoAtten = base.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            bool autoPowerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(db, enforceAutoAtten.Value, (PreAdjustAttenMethod)preAdjustAtten.Value, m_isAutoRangingEnabled);
            double peakPower;
            if (autoPowerRangingRequired)
            {
                peakPower = DoPowerRanging();

                //Make sure that we only auto atten once (until the next Restart())
                enforceAutoAtten.Value = false;
            }
            else
            {
                peakPower = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            }
            return peakPower;
        }

        /// <summary>
        /// Sets up power ranging with the center frequency, IF gain and an IF bandwidth bounded by
        /// both MaxIFBW and span; 40 MHz and 20 MHz give 20 MHz. It seeds the operation with
        /// RangeInDbm and, outside the lock, stores the resulting peak in AutoCalcRFInputPowerRange
        /// before returning it.
        /// </summary>
        private double DoPowerRanging()
        {
            MeasurementOperation.AutoPowerRanging.AutoRangeResults result;
            IDoubleParameter param;
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                double ifBw = Math.Min((double)m_platformDB["MaxIFBW"], m_span.Value);
                m_autoPowerRangingMop.GeneralSetup(MeasMode.BLUETOOTH, base.DataDictionary.SafeGetValue<double>("Center Frequency"),
                                                     base.DataDictionary.SafeGetValue<bool>("IFGain"), ifBw);

                m_autoPowerRangingMop.PeakPower = base.DataDictionary.SafeGetValue<double>("RangeInDbm");
            }
            result = m_autoPowerRangingMop.Operate();

            param = base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            param.Value = result.PeakPower;

            return result.PeakPower;
        }

        /// <summary>
        /// Ranges front-end gain from a 5 ms IQ capture set up with TxFrequency, MaxIFBW, IF gain,
        /// InfoBw and external gain. It then writes the chosen FeGain and multiport adapter preamp
        /// state back to the dictionary and returns the measured peak power.
        /// </summary>
        private double AutoFeGain()
        {
            AssertUtil.DebugAssert("AutoFeGain", this.m_AutoFeGainMop != null, "m_AutoFeGainMop is null", "", null);
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                m_AutoFeGainMop.CentFreq = base.DataDictionary.SafeGetValue<double>("TxFrequency");
                m_AutoFeGainMop.IfBw = (double)m_platformDB["MaxIFBW"];
                m_AutoFeGainMop.IfGainHigh = base.DataDictionary.SafeGetValue<bool>("IFGain");
                m_AutoFeGainMop.InfoBw = base.DataDictionary.SafeGetValue<double>("InfoBw");
                m_AutoFeGainMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(DataDictionary, false);
            }

            m_AutoFeGainMop.AcqDataType = AcquisitionDataType.IQPairs;
            m_AutoFeGainMop.IqAcqTime = 5e-3;
            bool rangeSuccess;
            double peakPower;
            MeasurementOperation.AutoFeGain.AutoRangeResults result = m_AutoFeGainMop.Operate();


            rangeSuccess = result.RangeSuccess;
            m_FeGain.Value = result.FeGain;
            this.m_MPAdapterPreamp.Value = result.MpaPreAmpState;

            peakPower = result.PeakPower;
            return peakPower;
        }


        /// <summary>
        /// Copies acquisition settings to the FFT engine, with manual video decimation and the
        /// pre-filter off. Unlike the sweep path, any preamp band other than High maps to LowBand
        /// when the preamp is on. External attenuation is the negated external gain, so a gain of
        /// 10 becomes -10.
        /// </summary>
        private void SetFftAcqHandlerParameters()
        {
            m_fftMacMeas.Impedance = (double)((IDoubleParameter)_dataDictionary.SafeGet<IImpedanceParameter>("Impedance")).Value;
            m_fftMacMeas.AcquisitionTime = ((IDoubleParameter)_dataDictionary.SafeGet<ITimeParameter>("BTModeAcqTime")).Value;
            m_fftMacMeas.VideoDecimationMode = PhysicyEnums.AutoManual.Manual;

            m_fftMacMeas.VideoDecimation = _dataDictionary.SafeGet<IIntParameter>("DecimationRate").Value;
            m_fftMacMeas.RFCenterFrequency = ((IDoubleParameter)_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency")).Value;
            m_fftMacMeas.PreFilterEnable = PhysicyEnums.PreFilterEnable.Off;
            m_fftMacMeas.ElecAttenuation = DDUtil.ExtractDoubleVal(_dataDictionary, "Electrical Atten");
            m_fftMacMeas.ElecAttBypass = DDUtil.ExtractBoolVal(_dataDictionary, "Electrical Atten Bypass");
            m_fftMacMeas.MechAttenuation = DDUtil.ExtractDoubleVal(_dataDictionary, "Mechanical Atten");
            m_fftMacMeas.FeGain = m_FeGain.Value;
            m_fftMacMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;


            if (((IBooleanParameter)_dataDictionary.SafeGet("Internal Preamp")).Value)
            {
                if ((PreampBand)((IEnumParameter)_dataDictionary.SafeGet("Internal Preamp Band")).Value == PreampBand.High)
                {
                    m_fftMacMeas.PreAmpMode = PhysicyEnums.PreAmpMode.HighBand;
                }
                else
                {
                    m_fftMacMeas.PreAmpMode = PhysicyEnums.PreAmpMode.LowBand;
                }
            }
            else
            {
                m_fftMacMeas.PreAmpMode = PhysicyEnums.PreAmpMode.Off;
            }

            m_fftMacMeas.PreSelectorOffset = DDUtil.ExtractDoubleVal(_dataDictionary, "Preselector Adjust");
            m_fftMacMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(DataDictionary, false);
        }

        /// <summary>
        /// Uses the same data source routing as the sweep version. It also sets the FFT engine's
        /// preselector use and low band switch bypass from the microwave path settings.
        /// </summary>
        private void SetupFftDiagAcqParams()
        {
            PhysicyEnums.SimulationType simulationType = (PhysicyEnums.SimulationType)DDUtil.ExtractEnumVal(_dataDictionary, "DiagAcq_PhysicsSourceSimulationType");
            string dataSourceLocation = _dataDictionary.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
            PhysicyEnums.LocationType dataSourceLocationType = (PhysicyEnums.LocationType)DDUtil.ExtractEnumVal(_dataDictionary, "DiagAcq_PhysicsSourceLocationType");
            m_fftMacMeas.DataSourceSimulationType = simulationType;
            m_fftMacMeas.DataSourceLocation = dataSourceLocation;
            m_fftMacMeas.DataSourceLocationType = dataSourceLocationType;
            if (m_commonIQAcq != null)
            {
                m_commonIQAcq.Variables["DataSourceSimulationType"].Value = simulationType;
                m_commonIQAcq.Variables["DataSourceLocation"].Value = dataSourceLocation;
                m_commonIQAcq.Variables["DataSourceLocationType"].Value = dataSourceLocationType;
            }
            m_fftMacMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(_dataDictionary);
            m_fftMacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(_dataDictionary);
        }

        /// <summary>
        /// Sets the IF bandwidth to the smaller of InfoBw's maximum and span, then rounds it down
        /// to an odd number of MHz. The channel count is (IFBW − 1 MHz) / 2 MHz truncated, IFBW
        /// becomes channel × 2 MHz + 1 MHz, and TotalChannel is 2 × channel + 1. For a 40 MHz span
        /// under a 50 MHz maximum, that gives channel 19, IFBW 39 MHz and 39 channels. InfoBw is
        /// overwritten with the rounded value.
        /// </summary>
        private void SetupFftIFBwParameters()
        {
            m_fftMacMeas.RFEnvelopeRbw = MMath.Min(((IFrequencyParameter)DataDictionary.SafeGet("InfoBw")).MaxValue,
                                            ((IFrequencyParameter)DataDictionary.SafeGet("Span")).Value);
            m_fftMacMeas.IFBW = MMath.Min(((IFrequencyParameter)DataDictionary.SafeGet("InfoBw")).MaxValue,
                                            ((IFrequencyParameter)DataDictionary.SafeGet("Span")).Value);
            int channel = (int)((m_fftMacMeas.IFBW - 1.0e6) / 2.0e6);
            double pointIntervalFreq = (double)channel * 2.0e6 + 1.0e6;
            m_fftMacMeas.IFBW = pointIntervalFreq;

            m_infoBw.Value = m_fftMacMeas.IFBW;

            // So, the single-sided BW is  m_gprOfft*m_fftPoints - that is (sampleRate*m_fftPoints/2),
            // or (half the wide/sample-rate bw (125 MHz / 160 MHz)
            // So the total IFBW is fftPoints*125 MHz/fftPoints (rounded down to a multiple of .1 MHz)

            m_fftMacMeas.TotalChannel = 2 * channel + 1;
            // Span shrinks to the rounded bandwidth when it is wider, so the 40 MHz span in the
            // example becomes 39 MHz.
            if (m_fftMacMeas.IFBW < m_span.Value)
            {
                m_span.Value = m_fftMacMeas.IFBW;
            }
            // The start frequency is half a span below center plus 50 kHz; center 2441 MHz with a
            // 39 MHz span gives 2421.55 MHz. It is written back to StartFrequency, which
            // ScpiIndex3Results reads.
            m_fftMacMeas.StartFrequency = ((DoubleParameter)m_centerFreq).Value - ((DoubleParameter)m_span).Value / 2.0 + 50000.0;
            m_StartFrequency.Value = m_fftMacMeas.StartFrequency;
            // Above 25 MHz, arbitrary sample rate is turned on when the IF path offers it and
            // otherwise left unchanged. At or below 25 MHz it is turned off.
            if (m_fftMacMeas.IFBW > 2.5e7)
            {
                if (IFPathStateHelpers.IsArbitrarySampleRateAvailable)
                {
                    m_fftMacMeas.ArbitrarySampleRate = true;
                }
            }
            else
            {
                m_fftMacMeas.ArbitrarySampleRate = false;
            }
            m_fftMacMeas.IFTypeAuto = IFAutomationType.ManualControl;
            m_fftMacMeas.TimeCorrections = (MAC.MiscEnums.OnOff)_dataDictionary.SafeGet<IEnumParameter>("IFFlatnessOnOff").Value;
            // IF type selection: with WBDIF, the wide 50 MHz IF is used above 25 MHz and direct IF
            // otherwise. Without WBDIF, the 40 MHz IF is used when present, else direct. Wide IF
            // types get a channel filter shape and direct IF a filter shape, both mapped from the
            // breakpoint table type.
            ChannelFilterType ifType = ChannelFilterType.break_point_table;
            bool wbdifAvailable = (bool)m_platformDB["WBDIFAvailable"];
            if (wbdifAvailable)
            {
                if (m_fftMacMeas.IFBW > 2.5e7) //WBDIF50
                {
                    m_fftMacMeas.IFType = Agilent.Physics.IFTypes.Wide50M;
                    m_fftMacMeas.ChannelFilterShape = EnumMappingUtils.MapChannelFilterTypeToMacChannelFilterShape(ifType);
                }
                else
                {
                    m_fftMacMeas.IFType = Agilent.Physics.IFTypes.Direct;
                    m_fftMacMeas.FilterShape = EnumMappingUtils.MapChannelFilterTypeToMacRBWType(ifType);
                }
            }
            else //d508 WBDIF50 is not availiable, use DIF40
            {
                bool diFB40MAvailable = (bool)m_platformDB["DIFB40MAvailable"];
                if (diFB40MAvailable)
                {
                    m_fftMacMeas.IFType = Agilent.Physics.IFTypes.DifB40M;
                    m_fftMacMeas.ChannelFilterShape = EnumMappingUtils.MapChannelFilterTypeToMacChannelFilterShape(ifType);
                }
                else
                {
                    m_fftMacMeas.IFType = Agilent.Physics.IFTypes.Direct;
                    m_fftMacMeas.FilterShape = EnumMappingUtils.MapChannelFilterTypeToMacRBWType(ifType);
                }

            }
        }

        /// <summary>
        /// The FFT engine takes IF gain as a number: 10 when IFGain is on, 0 when it is off.
        /// </summary>
        private void SetupFftIFGain()
        {
            if (DDUtil.ExtractBoolVal(_dataDictionary, "IFGain"))
            {
                m_fftMacMeas.IFGain = (double)10.00;
            }
            else
            {
                m_fftMacMeas.IFGain = (double)0.00;
            }

        }



        /// <summary>
        /// Checks how many IQ points the acquisition time needs at the current sample rate. If that
        /// exceeds the engine maximum, it posts an out-of-memory error and shortens BTModeAcqTime
        /// and the engine's acquisition time to (MaxIQPoints − 2) × sample interval × 0.5. For
        /// example, 1 ms at 100e6 samples per second needs 100000 points; with a 50000 limit and a
        /// 10 ns interval, the time becomes 249.99 µs.
        /// </summary>
        private void MemoryLimitCheck()
        {
            ITimeParameter btmodeAcqtimeparam = _dataDictionary.SafeGet<ITimeParameter>("BTModeAcqTime");
            double IQSampleInterval = (double)m_fftMacMeas.SampleInterval;
            double sampleRate = m_SampleRate.Value;
            double checkIqPoints = btmodeAcqtimeparam.Value * sampleRate;
            if (checkIqPoints > m_fftMacMeas.MaxIQPoints)
            {
                _messageServiceRef.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.OutOfMemory, "Memory limit caused Data Acquisition to be truncated");
                double maxIQacqTime = (m_fftMacMeas.MaxIQPoints - 2) * IQSampleInterval * 0.5;
                btmodeAcqtimeparam.Value = maxIQacqTime;
                m_fftMacMeas.AcquisitionTime = maxIQacqTime;
            }
        }

        /// <summary>
        /// Serves the three fetch results by index. Index 0 is the raw IQ trace when the FFT engine
        /// holds raw data, else a single NaN. Index 1 is the band powers. Index 2 is a five-value
        /// summary: channel number, Tx reference power, the two ±500 kHz maxima and the exception
        /// count. Powers not above -998 are reported as NaN, and any other index returns null.
        /// </summary>
        public Keysight.SA.Data.SAListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                case 0:
                    if (((MacIQMeasBase)m_fftMacMeas).IqRawData != null)
                    {
                        SAListParameter<float> iqRawDataTrace = _dataDictionary.SafeGet<SAListParameter<float>>("IqRawDataTrace");
                        return iqRawDataTrace.Value;
                    }
                    else
                    {
                        return new SAListValue(double.NaN);
                    }
                case 1:
                    return m_BandPowers.Value;

                case 2:
                    return new SAListValue(new double[] {
                                           base.DataDictionary.SafeGet<IDoubleParameter>("ChannelNum").Value,
                                           ((IDoubleParameter)m_TxRefPower).Value > -998.0 ? ((IDoubleParameter)m_TxRefPower).Value : double.NaN,
                                           ((IDoubleParameter)m_MaxPos500kHzTxPower).Value > -998.0 ? ((IDoubleParameter)m_MaxPos500kHzTxPower).Value : double.NaN,
                                           ((IDoubleParameter)m_MaxNeg500kHzTxPower).Value > -998.0 ? ((IDoubleParameter)m_MaxNeg500kHzTxPower).Value : double.NaN,
                                           m_MaxNumOfExceptions.Value });

                default:
                    return null;
            }
        }

        // setting up the Y axis: for the zero span, z axis, for the read fetch fetch, this
        // only shows up for the :FETCh? query. there is an attribute to exclude this trace
        // from being in a default read fetch
        internal double[] ScpiIndex3Results()
        {
            // Produces one number per whole MHz of span. The count starts at the truncated MHz
            // distance from 2401.45 MHz to StartFrequency and goes up by one each step; a start of
            // 2421.55 MHz and a 39 MHz span give 20, 21, … 58. A span under 1 MHz returns a single
            // NaN.
            IFrequencyParameter startfreq = base.DataDictionary.SafeGet<IFrequencyParameter>("StartFrequency");
            int startNum = (int)((startfreq.Value - 2.40145E+9) / 1E+6);
            int endNum = (int)(m_span.Value / 1E+6);
            if (endNum > 0)
            {
                double[] channelNum = new double[endNum];

                for (int i = 0; i < endNum; i++)
                {
                    channelNum[i] = startNum++;
                }
                return channelNum;

            }
            else
            {
                return new double[1] { double.NaN };
            }
        }

        /// <summary>
        /// Hands the current average state to the state machine.
        /// </summary>
        protected override void OnReady()
        {
            _measSM.AverageState = _averageState.Value;
        }

        /// <summary>
        /// Copies the current Tx reference and ±500 kHz powers into the Max parameters whenever the
        /// active engine has band powers. No accumulation happens here; the values are overwritten
        /// on each fresh result.
        /// </summary>
        protected void DoAverage()
        {
            if ((BriroDor.Measurements.BluetoothEnums.MeasureMethod)m_measMethod.Value == BriroDor.Measurements.BluetoothEnums.MeasureMethod.Sweep)
            {
                if (m_sweepMacMeas.BandPowers != null)
                {
                    m_MaxTxRefPower.Value = m_TxRefPower.Value;
                    m_MaxPos500kHzTxPower.Value = m_Pos500kHzTxPower.Value;
                    m_MaxNeg500kHzTxPower.Value = m_Neg500kHzTxPower.Value;
                }
            }
            else
            {
                if (m_fftMacMeas.BandPowers != null)
                {
                    m_MaxTxRefPower.Value = m_TxRefPower.Value;
                    m_MaxPos500kHzTxPower.Value = m_Pos500kHzTxPower.Value;
                    m_MaxNeg500kHzTxPower.Value = m_Neg500kHzTxPower.Value;
                }
            }

        }

        /// <summary>
        /// Builds a per-band limit mask around the Tx reference band and evaluates it. Every band
        /// starts at FarLimit with pass flag 1, and the reference band's limit is its own power.
        /// Bands one away get the reference power plus RelativeLimit, bands two away get NearLimit,
        /// and each of these four adds to errCnt when over its limit. When the active engine has no
        /// band powers, the method returns early and leaves the published lists unchanged.
        /// </summary>
        protected void LimitTest()
        {
            // Both ±500 kHz verdicts reset to Pass on every call, including the early returns
            // below.
            m_Pos500kHzLimitTest.Value = LimitTestResult.Pass;
            m_Neg500kHzLimitTest.Value = LimitTestResult.Pass;
            int dataPointCnt = 0;
            if ((BriroDor.Measurements.BluetoothEnums.MeasureMethod)m_measMethod.Value == BriroDor.Measurements.BluetoothEnums.MeasureMethod.Sweep)
            {
                if (m_sweepMacMeas.BandPowers == null)
                {
                    return;
                }
                dataPointCnt = m_sweepMacMeas.BandPowers.Length;
            }
            else
            {
                if (m_fftMacMeas.BandPowers == null)
                {
                    return;
                }
                dataPointCnt = m_fftMacMeas.BandPowers.Length;
            }
            int errCnt = 0;
            int result = 0;

            m_MaxNumOfExceptions.Value = 0;
            m_calcClimitsFailResult = DataDictionary["Calculate Climits Fail"] as IBooleanParameter;
            m_calcClimitsFailResult.Value = false;

            m_BandPowerLimitTest_Copy.Resize(dataPointCnt);
            m_LimitBandPowers_Copy.Resize(dataPointCnt);

            if (m_BandPowers != null)
            {
                for (int i = 0; i < dataPointCnt; i++)
                {
                    m_LimitBandPowers_Copy[i] = (float)m_FarLimit.Value;
                    m_BandPowerLimitTest_Copy[i] = 1;
                }
                // Each mask write is guarded by an index range check. A reference index near
                // either end, or outside the band range, simply skips the neighbors that fall
                // outside.
                if (m_TxRefIndex.Value >= 0 && m_TxRefIndex.Value < dataPointCnt)
                    m_LimitBandPowers_Copy[m_TxRefIndex.Value] = (float)m_BandPowers.Value[m_TxRefIndex.Value];
                if (m_TxRefIndex.Value >= 0)
                {
                    if (m_TxRefIndex.Value - 1 >= 0 && m_TxRefIndex.Value - 1 < dataPointCnt)
                    {
                        // Example: a reference power of -10 with a RelativeLimit of -20 gives -30
                        // for both neighbors. A lower neighbor at -25 exceeds it, adds one error
                        // and fails the negative test.
                        m_LimitBandPowers_Copy[m_TxRefIndex.Value - 1] = (float)(m_BandPowers.Value[m_TxRefIndex.Value] + m_relativeLimit.Value);
                        if (m_BandPowers.Value[m_TxRefIndex.Value - 1] > m_LimitBandPowers_Copy[m_TxRefIndex.Value - 1]) //OOT
                        {
                            errCnt = errCnt + 1;
                            m_Neg500kHzLimitTest.Value = LimitTestResult.Fail;
                        }
                    }
                    if (m_TxRefIndex.Value + 1 >= 0 && m_TxRefIndex.Value + 1 < dataPointCnt)
                    {
                        m_LimitBandPowers_Copy[m_TxRefIndex.Value + 1] = (float)(m_BandPowers.Value[m_TxRefIndex.Value] + m_relativeLimit.Value);
                        if (m_BandPowers.Value[m_TxRefIndex.Value + 1] > m_LimitBandPowers_Copy[m_TxRefIndex.Value + 1])
                        {
                            errCnt = errCnt + 1;
                            m_Pos500kHzLimitTest.Value = LimitTestResult.Fail;
                        }
                    }
                }
                // Bands two away are set after the one-away bands. For reference index 5, the
                // limits are FarLimit elsewhere, NearLimit at 3 and 7, relative at 4 and 6, and
                // the reference's own power at 5.
                if (m_TxRefIndex.Value - 2 >= 0 && m_TxRefIndex.Value - 2 < dataPointCnt)
                {
                    m_LimitBandPowers_Copy[m_TxRefIndex.Value - 2] = (float)m_NearLimit.Value;
                    if (m_BandPowers.Value[m_TxRefIndex.Value - 2] > m_LimitBandPowers_Copy[m_TxRefIndex.Value - 2])
                    {
                        errCnt = errCnt + 1;
                    }
                }

                if (m_TxRefIndex.Value + 2 >= 0 && m_TxRefIndex.Value + 2 < dataPointCnt)
                {
                    m_LimitBandPowers_Copy[m_TxRefIndex.Value + 2] = (float)m_NearLimit.Value;
                    if (m_BandPowers.Value[m_TxRefIndex.Value + 2] > m_LimitBandPowers_Copy[m_TxRefIndex.Value + 2])
                    {
                        errCnt = errCnt + 1;
                    }
                }

                
                // With limit testing on, every band above its mask gets flag 0 and counts as an
                // exception. Bands three or more away from the reference also get flag 0, and set
                // the outside flag, when above -20, even if they are under their mask.
                if (m_LimitTestState.Value)
                {
                    bool flag = false;
                    for (int i = 0; i < dataPointCnt; i++)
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
                        if (!(i > m_TxRefIndex.Value - 3 && i < m_TxRefIndex.Value + 3))
                        {
                            if (m_BandPowers.Value[i] > -20)
                            {
                                m_BandPowerLimitTest_Copy[i] = 0;
                                flag = true;
                            }
                        }
                    }
                    // Extra exceptions are the total minus the neighbor errors. Calculate Climits
                    // Fail is set when extras exceed 3, any neighbor error exists, or any far band
                    // is above -20. Five exceptions with one neighbor error fail on the neighbor
                    // error; three exceptions with no neighbor errors and no far band above -20
                    // pass.
                    result = m_MaxNumOfExceptions.Value - errCnt;
                    if (result > 3 || errCnt >= 1) // Subtitude the dada exception( if two measured band power on both sides of tx ref were out of limit, this data exception is considered as most related dada exception, deleting this)
                    {
                        m_calcClimitsFailResult.Value = true;
                    }
                    else if (flag == true) //FFKK is failed outside +/- 1 MHz)
                    {
                        m_calcClimitsFailResult.Value = true;
                    }
                    else //Layer1 PhysicalLimit
                    {
                        m_calcClimitsFailResult.Value = false;
                    }
                }

            }
            // Unless the method returned early, the mask and flags are published here even with
            // limit testing off, in which case every flag stays 1.
            m_BandPowerLimitTest.Value = ListValueUtil.GetSAListValue<float>(m_BandPowerLimitTest_Copy);
            m_LimitBandPowers.Value = ListValueUtil.GetSAListValue<float>(m_LimitBandPowers_Copy);
        }

        #region ScpiPublicResults
        public double[] ScpiChannelNum
        {
            get
            {
                return this.ScpiIndex3Results();
            }
        }
        #endregion

        /// <summary>
        /// After the base swap-in, the valid microwave path settings are recomputed from the
        /// platform's implemented paths.
        /// </summary>
        protected override void SwappedIn()
        {
            base.SwappedIn();
            Hashtable paths = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, paths);
        }
    }
}
