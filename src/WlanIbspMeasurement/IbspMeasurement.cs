/*
 * Runs a WLAN adjacent-channel leakage measurement in one of two ways, chosen by the MeasMethod
 * parameter: as a stepped zero-span sweep or as a set of FFT IQ acquisitions, each handled by its
 * own MAC engine. The constructor must do four things in order: create the data-dictionary entries
 * through state factories, cache references to them, register dependency rules, then wire change
 * events. ConstructRelationWithMac must then create the engines, result managers and auto-ranging
 * helpers before PrepareResources runs. On each run, OnSetup copies dictionary values into the
 * active engine, sometimes after an auto-ranging acquisition. OnAcquisition starts that engine,
 * and OnProcessResults pulls, averages and limit-tests its results once the engine's completion
 * event has signalled Finish. Dictionary reads and engine writes hold DataObject.SyncRoot, the
 * same lock the dependency resolver is given, and m_isAborted stops processing until a supported
 * radio standard has been accepted.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Schema;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.StateMachine;
using BriroDor.GpsaEngine;
using BriroDor.GPSA.Rules;
using BriroDor.MAC.MiscEnums;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.Misc;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.SystemInternal;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.MAC.WlanIbsp;
using Keysight.SA.Physics;
using ExpRepeat = Keysight.SA.Data.ExpRepeatParameter.ExpRepeat;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using GateControl = BriroDor.Types.GateControl;
using PeriodTrigSyncSource = BriroDor.Types.PeriodTrigSyncSource;
using Agilent.Physics;

namespace BriroDor.Measurements.WlanIbspMeasurement
{
    using TraceType = BriroDor.Types.TraceType;
    /// <summary>
    /// IBSP measurement class
    /// </summary>
    public class IbspMeasurement : MeasurementBase
    {
        //static constant
        /// <summary>
        /// Max Acq Points
        /// </summary>
        public const int MAX_ACQ_PTS = 4000000;

        #region private member data

        /// <summary>
        /// Holds the zero-span gate-view trace for the display. GateViewCompleted fills it after
        /// each sweep run that has gate view on, and OnSetup switches off its EnableUnseenTrace
        /// before every sweep setup.
        /// </summary>
        private ZeroSpanTraceHolder m_gateViewTraceHolder = new ZeroSpanTraceHolder ();
        /// <summary>
        /// Starts true in the constructor and is set true again by OnAbort and by a rejected radio
        /// standard. Only an accepted standard in PostStandardMessage clears it. Declared volatile
        /// so that event handlers such as OnLimit_ValueChanged read the latest write without taking
        /// a lock.
        /// </summary>
        private volatile bool m_isAborted;
        /// <summary>
        /// Platform capability table, cached once at construction. The setup code reads MaxIFBW,
        /// MaxInfoBWForIQMeas, the IF path availability flags and the LO sweep capability from it,
        /// casting each entry to the type it expects.
        /// </summary>
        private Hashtable m_platformDB;

        /// <summary>
        /// Result managers, one per method. Both are built in ConstructRelationWithMac, and both
        /// are prepared and released together. Only the manager that matches MeasMethod is asked
        /// for results, averaging, limit tests and read/fetch data.
        /// </summary>
        private IbspSweepResultsManager m_IbspSweepResultsManager;
        private IbspFftResultsManager m_IbspFftResultsManager;

        //mac measurements
        private WlanIbspSweep m_sweepMacMeas;
        /// <summary>
        /// Both MAC engines are created together and both are enabled in PrepareResources. On any
        /// run, only the engine that matches MeasMethod is set up, executed and aborted.
        /// </summary>
        private WlanIbspFFT m_fftMacMeas;

        //measurement method & setup assistant
        private IEnumParameter m_measMethod;
        /// <summary>
        /// Each assistant holds operations (amplitude correction, multiport adapter correction, RF
        /// input range assignment) bound to one engine. OnSetup runs the assistant just before
        /// calling that engine's Setup.
        /// </summary>
        private SetupAssistant m_setupAssistantSweepMac;
        private SetupAssistant m_setupAssistantFftMac;

        // Marker Data Handler which stores the marker data
        IbspMarkerDataHandler m_markerDataHandler;

        /// <summary>
        /// Service used for integrity status bits, popup advisories and SCPI error messages. It is
        /// fetched from the instrument service provider in Initialize.
        /// </summary>
        private IMessageService m_messageService;

        /// <summary>
        /// Its UpdateDiagAcqData event is wired in InitializeEvents to mark the markers dirty and
        /// then abort and restart the measurement.
        /// </summary>
        private DiagAcqParamEventHandlers m_diagDataAcqEventHandlers;

        //zero span gate view trace data holder
        private double[] m_gateViewXPos;
        /// <summary>
        /// Reused buffers for gate-view x positions and the copied zero-span trace.
        /// PrepareResources and ReleaseResources set both to null, so the next gate view allocates
        /// them again at the current point count.
        /// </summary>
        private double[] m_ZeroSpanTrace;

        //preselector event
        private PreselectorParamEvents _preselectorEvents;

        //trigger event
        private TriggerParamEvents _triggerParamEvents;

        //gate param event
        protected GateParamEvents m_gateParamEvents;

        //variables in data dictionary
        private IAmplitudeParameter m_MaxTxRefPower;
        private IRelativeAmplitudeParameter m_MaxPos1TxPower;
        private IRelativeAmplitudeParameter m_MaxNeg1TxPower;
        private IRelativeAmplitudeParameter m_MaxPos2TxPower;
        private IRelativeAmplitudeParameter m_MaxNeg2TxPower;
        /// <summary>
        /// Reported as the last element of the array that ScpiIndex2Results builds.
        /// </summary>
        private IIntParameter m_MaxNumOfExceptions;
        private SAListParameter<double> m_BandPowers;
        private SAListParameter<float> m_SpectumTrace;

        /// <summary>
        /// Powers from the current run. ScpiIndex2Results takes the reference power from
        /// m_TxRefPower, and it takes the four offset powers from the Max fields above.
        /// </summary>
        private IAmplitudeParameter m_TxRefPower;
        private IRelativeAmplitudeParameter m_Pos1TxPower;
        private IRelativeAmplitudeParameter m_Neg1TxPower;
        private IRelativeAmplitudeParameter m_Pos2TxPower;
        private IRelativeAmplitudeParameter m_Neg2TxPower;

        private IFrequencyParameter m_span;
        private IFrequencyParameter m_infoBw;
        private IIntParameter m_chanNum;
        private IFrequencyParameter m_txFrequency;
        private IFrequencyParameter m_startFrequency;
        private IFrequencyParameter m_stopFrequency;
        private IFrequencyParameter m_rbw;
        private IFrequencyParameter m_vbw;
        private ITimeParameter m_acquisitionTime;
        private IBooleanParameter m_internalPreampState;
        private IFrequencyParameter m_preselAdjust;
        private IRelativeAmplitudeParameter m_totalAttenuation;
        private IEnumParameter m_optAttenMinClip;

        private IBooleanParameter m_ifGainState;
        private IBooleanParameter m_ifGainAutoState;

        private IBooleanParameter m_DoYAutoScale_RF;
        private IBooleanParameter m_DoYAutoScale_FFT;

        /// <summary>
        /// The auto-ranging helpers all use the shared IQ acquisition engine m_commonIQAcq. None is
        /// created when that engine is null. When the engine exists, the attenuator helper is
        /// always created, and the FE gain and power-ranging helpers are created only if the
        /// platform reports those features.
        /// </summary>
        private AutoAttenuator m_autoAttenMop;
        private IMacSyncEngine m_commonIQAcq;
        private IBooleanParameter m_calcClimitsFailResult;

        //limit test parameters
        private IIntParameter m_PowerClass;
        private IRelativeAmplitudeParameter m_ACLRChan1Limit;
        private IRelativeAmplitudeParameter m_ACLRChan2Limit;
        private IRelativeAmplitudeParameter m_ACLRChan3Limit;
        private SAListParameter<float> m_LimitBandPowers;

        private IIntParameter m_TxRefIndex;
        private IEnumParameter m_Pos1LimitTest;
        private IEnumParameter m_Neg1LimitTest;
        private IEnumParameter m_Pos2LimitTest;
        private IEnumParameter m_Neg2LimitTest;
        private SAListParameter<float> m_BandPowerLimitTest;
        private ArrayManager<float> m_ArrayManagerFloat;

        /// <summary>
        /// Float segments taken from the MAC float array manager. PrepareResources allocates 42
        /// elements for each and then resizes both to length 0, so every run starts with empty
        /// segments that already have room reserved.
        /// </summary>
        private ArraySegmentEx<float> m_LimitBandPowers_Copy = new ArraySegmentEx<float> ();
        private ArraySegmentEx<float> m_BandPowerLimitTest_Copy = new ArraySegmentEx<float> ();

        //graph
        private IEnumParameter m_sweepType;
        private IIntParameter m_sweepNum;
        /// <summary>
        /// Gate settings, copied to the sweep engine by SetupSweepMacGateParams. PrepareResources
        /// forces m_gateState and m_gateView to false whenever the method is not Sweep.
        /// </summary>
        protected IBooleanParameter m_gateState;
        protected IBooleanParameter m_gateView;
        protected ITimeParameter m_gateSweepTime;
        protected ITimeParameter m_gateDelay;
        protected ITimeParameter m_gateLength;
        protected IEnumParameter m_gateSource;
        protected IEnumParameter m_gateControl;
        protected IEnumParameter m_gatePolarity;
        /// <summary>
        /// CreateDataObjects sets RMS as both the default and the current detector.
        /// SetupSweepMacParameters converts the detector value to the sweep engine's mode, while
        /// the FFT engine receives it unchanged.
        /// </summary>
        protected IEnumParameter m_DetectorType;
        protected IBooleanParameter m_DetectorTypeAutoMan;
        protected IEnumParameter m_TraceType;

        //fe gain parameter
        private IRelativeAmplitudeParameter m_FeGain;
        /// <summary>
        /// The front-end gain mode decides which auto-ranging path setup takes. Auto runs the
        /// attenuation search, Manual runs power ranging and FE gain where each is available, and
        /// Off uses the stored detected peak.
        /// </summary>
        private IEnumParameter m_FeGainMode;

        //auto fe gain member
        private AutoFeGain m_AutoFeGainMop;
        /// <summary>
        /// AutoFeGain writes back the multiport adapter preamp state it finds into this parameter.
        /// </summary>
        private IBooleanParameter m_MPAdapterPreamp;

        //auto power ranging member
        private AutoPowerRanging m_autoPowerRangingMop;

        /// <summary>
        /// Set true in ConstructRelationWithMac as soon as any auto-ranging helper is created.
        /// AutoAtten and AutoPowerRanging pass it to the AttenParamFactory decisions.
        /// </summary>
        private Boolean m_isAutoRangingEnabled = false;

        #endregion

        #region public member data

        public object SyncRoot;

        /// <summary>
        /// Ranging calculations are available
        /// True if AutoRangeOperation is enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is auto ranging enabled; otherwise, <c>false</c>.</value>
        public bool IsAutoRangingEnabled
        {
            get
            {
                return m_isAutoRangingEnabled;
            }
        }

        public ZeroSpanTraceHolder GateViewTraceHolder
        {
            get
            {
                return m_gateViewTraceHolder;
            }
        }

        private bool m_resultsUpdated = false;
        /// <summary>
        /// Set true at the end of OnProcessResults, after every result parameter has been written.
        /// This class never sets it back to false.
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

        // marker data Handled Property
        public IbspMarkerDataHandler MarkerDataHandler
        {
            get 
            {
                return m_markerDataHandler; 
            }
        }

        #endregion

        /// <summary>
        /// IBSPMeasurement constructor
        /// </summary>
        /// <param name="name">measurement name</param>
        /// <param name="parent">parent of this measurement</param>
        /// <param name="measConfig">measurement configuration</param>
        public IbspMeasurement(string name, IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            // "ACLRatio" will be the SCPI node name under SENSE and FETCH hierarchy
            this.ScpiName = "ACLRatio";
            DisplayName = "ACLR";
            
            this.HelpContext = 10000;
            // The platform database is cached here because several setup steps read MaxIFBW and IF
            // path capabilities from it on every run.
            m_platformDB = (Hashtable)this.DataDictionary.SafeGet("PlatformDatabase");
            // The measurement starts in the aborted state. Until OnSetup accepts a radio standard,
            // power-class post-processing, acquisition and result processing all return without
            // doing anything.
            m_isAborted = true;
            // Initialize must run first. InitializeComponent reads the average, method and
            // frequency references that GetObjectReference caches during Initialize, and the
            // result serializer is registered last.
            Initialize();
            InitializeComponent();
            InitializeMeasResultSerializer();

        }

        /// <summary>
        /// Initialize measurement data
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _viewAdapter.InitializeDisplayTitle(this.Name, MeasurementViewAdapter.DisplayTitleScpi.STANDARD);
            _dataDictionary["ActiveIFDB"] = new ActiveIFDatabase(_dataDictionary, IFPathSelection.Standard);

            
            // Read and fetch queries call UpdateMeasReadFetchData with a result index, and it
            // returns the matching list from the active results manager.
            _measReadFetch = new MeasReadFetch(this.ScpiName, 2, true, new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));

            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            _statusBitsManager = new MeasurementStatusBitsManager(_name, m_messageService, base.NoResultsBitsManager);
            m_markerDataHandler = new IbspMarkerDataHandler (12, _dataDictionary);

            // Get Data Access Pointers
            CreateDataObjects();
            // The order matters. CreateDataObjects adds the factories that create the dictionary
            // entries looked up here, InitializeDR builds dependency rules on these references,
            // and InitializeEvents subscribes to them.
            GetObjectReference();
            InitializeDR();
            InitializeEvents();
            m_markerDataHandler.Initialize ();
        }

        #region IDisposable Members

        /// <summary>
        /// Implements IDisposable
        /// </summary>
        /// <param name="disposing">dispose flag</param>
        protected override void Dispose(bool disposing)
        {
            // The engines and the IQ acquisition engine are disposed only when disposing is true.
            // The references are set to null in both cases before the base class disposes.
            if (disposing)
            {
                if (m_sweepMacMeas != null){
                    m_sweepMacMeas.Dispose();
                }
                if (m_fftMacMeas != null){
                    m_fftMacMeas.Dispose();
                }
                if (m_commonIQAcq != null){
                    ((IDisposable)m_commonIQAcq).Dispose();
                }
            }
            m_sweepMacMeas = null;
            m_fftMacMeas = null;
            m_commonIQAcq = null;
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Create the dataobjects needed for this measurement
        /// </summary>
        private void CreateDataObjects()
        {
            // State Factory Manager
            StateFactoryManager stateFactoryManager = new StateFactoryManager(_dataDictionary, this.ScpiExtender);

            // Each factory is added to the manager in turn. Later lookups such as FrontEnd Gain
            // and Detector depend on the factory that creates them having already been added here.
            StateFactoryBase f = new DiagAcqParamFactory(_dataDictionary, this.ScpiName);
            stateFactoryManager.Add(f, true);

            m_diagDataAcqEventHandlers = new DiagAcqParamEventHandlers(this.DataDictionary, this.ScpiName);

            // Both capability flags are unboxed directly to bool, so the platform database must
            // hold both keys as booleans.
            Hashtable DB = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool isRfBurst = (bool)DB["RFBurst Trigger Available"];
            bool isPeriodic = (bool)DB["Periodic Timer Available"];

            // there is ranging support for wlan.
            TriggerSource[] suppTrigs;
            // Only one burst-style trigger source is passed to the trigger factory: RF burst when
            // the platform has it, otherwise video.
            if (isRfBurst)
            {
                suppTrigs = new TriggerSource[] { TriggerSource.RFBurst };
            }
            else
            {
                suppTrigs = new TriggerSource[] { TriggerSource.Video };
            }

            PeriodTrigSyncSource periodTrigSyncSource;
            // The periodic timer syncs to RF burst only when both the periodic timer and RF burst
            // exist. For example, a platform with the periodic timer but no RF burst falls back to
            // Periodic.
            if (isPeriodic && isRfBurst)
            {
                periodTrigSyncSource = PeriodTrigSyncSource.RFBurst;
            }
            else
            {
                periodTrigSyncSource = PeriodTrigSyncSource.Periodic;
            }

            stateFactoryManager.Add(new TriggerParamFactory(
                    DataDictionary, this.ScpiName,
                    true, // there is ranging support for wlan.
                    true,
                    this.MeasConfig.SupportBBIQ,
                    suppTrigs,
                    periodTrigSyncSource,
                    false,
                    true,
                    false,
                    true), true);

            //to show the corresponding menus on SOAPP
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, 
                TriggerSource.RFBurst, isRfBurst);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, 
                TriggerSource.Periodic, isPeriodic);

            _triggerParamEvents = new TriggerParamEvents(DataDictionary, this.EventsManager);
            
            stateFactoryManager.Add(new StateFactoryIF(DataDictionary, this), true);

            stateFactoryManager.Add(new SenseStateFactory (_dataDictionary, (ApplicationBase)this.ParentApplication, this.ScpiName), true);

            // ParameterStateFactory, needs to be before AttenuatorStateFactory because of the PreselAdjust dependency.
            stateFactoryManager.Add(new ParameterStateFactory(_dataDictionary, (ApplicationBase)this.ParentApplication, this.ScpiName), true);

            stateFactoryManager.Add(new AttenParamFactory(DataDictionary), true);
            stateFactoryManager.Add(new FeGainStateFactory(DataDictionary), true);
            // Front-end gain references are cached right after FeGainStateFactory has been added,
            // because the auto-ranging and engine setup code reads them on every run.
            m_FeGain = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            m_FeGainMode = DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
            m_MPAdapterPreamp = DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");

            // Setting both DefaultValue and Value to false keeps mechanical auto attenuation off
            // now and after a preset.
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;

            stateFactoryManager.Add(new PreselectorParamStateFactory(DataDictionary), true);

            //preselector event
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);
            stateFactoryManager.Add(new MicrowavePathStateFactory(DataDictionary, false, true, true), true);

            stateFactoryManager.Add(new DetectorParamFactory(this.ScpiName), true);

            //btTrace type parameter factory
            stateFactoryManager.Add(new BtTraceTypeSOAppsStateFactory(DataDictionary, ScpiName), true);

            // The detector, its auto flag and the trace type are cached here rather than in
            // GetObjectReference, because the dependency infos in InitializeDR need them right
            // after their factories run.
            m_DetectorType = DataDictionary["Detector"] as IEnumParameter;
            m_DetectorType.DefaultValue = Detector.RMS;
            m_DetectorType.Value = Detector.RMS;
            m_DetectorTypeAutoMan = DataDictionary["Detector Auto"] as IBooleanParameter;
            
            m_TraceType = DataDictionary["Trace Type"] as IEnumParameter;
            AssertUtil.DebugAssert (string.Empty, m_TraceType != null);

            stateFactoryManager.Add(new ResultStateFactory(DataDictionary), true);
            // BuildExcludeList passes Center Frequency UI and Frequency Offset as the exclusion
            // table for the shared frequency state factory.
            stateFactoryManager.Add(new SharedFreqStateFactory(DataDictionary, _parentApp,
                BuildExcludeList(), true), true);

            stateFactoryManager.Add(new IbspMarkerParamsStateFactory(
                IbspMarkerDataHandler.MARKER_NUM, m_markerDataHandler), true);

            // The gate factory gets the Sweep Points parameter that already exists in the
            // dictionary.
            stateFactoryManager.Add(new GateParamFactory(DataDictionary, ScpiName, false,
                DataDictionary.SafeGet("Sweep Points") as IIntParameter, true, true, false, true), true);
            
            m_gateParamEvents = new GateParamEvents(DataDictionary, EventsManager);

            if (!_dataDictionary.Parent.Contains("IFPathMode"))
            {
                stateFactoryManager.Add(new IFPathSelectionStateFactory(_dataDictionary, false), true);
            }

            // Runs once per marker. It gives the marker X value a Hz suffix and step and knob
            // providers built on the span. It gives band span, band left and band right width
            // providers built on span and the FFT point count.
            for (int i = 0; i < IbspMarkerDataHandler.MARKER_NUM; ++i)
            {
                m_span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
                IIntParameter FftPointsUI_Parameter = _dataDictionary.SafeGet<IIntParameter>("FftPoints");
                DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i].FormattedValueSuffix = "Hz";
                DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i].StepProvider = new BriroDor.Measurements.MarkerDepInfos.MarkerXStepProvider(m_span);
                DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i].RpgProvider = new BriroDor.Measurements.MarkerDepInfos.MarkerXRpgProvider(m_span, FftPointsUI_Parameter );
                DataDictionary.SafeGet<IDoubleParameterArray>(IBSpuriousNames.MarkerBandSpan)[i].StepProvider = new MarkerWidthStepProvider(m_span,FftPointsUI_Parameter);
                DataDictionary.SafeGet<IDoubleParameterArray>(IBSpuriousNames.MarkerBandSpan)[i].RpgProvider = new MarkerWidthRpgProvider(m_span, FftPointsUI_Parameter);
                DataDictionary.SafeGet<IDoubleParameterArray>(IBSpuriousNames.MarkerBandRight)[i].StepProvider = new MarkerWidthStepProvider(m_span, FftPointsUI_Parameter);
                DataDictionary.SafeGet<IDoubleParameterArray>(IBSpuriousNames.MarkerBandRight)[i].RpgProvider = new MarkerWidthRpgProvider(m_span, FftPointsUI_Parameter);
                DataDictionary.SafeGet<IDoubleParameterArray>(IBSpuriousNames.MarkerBandLeft)[i].StepProvider = new MarkerWidthStepProvider(m_span, FftPointsUI_Parameter);
                DataDictionary.SafeGet<IDoubleParameterArray>(IBSpuriousNames.MarkerBandLeft)[i].RpgProvider = new MarkerWidthRpgProvider(m_span, FftPointsUI_Parameter);
            }
        }

        /// <summary>
        /// Get Data Access pointer to the dependent variable
        /// </summary>
        private void GetObjectReference()
        {
            // Averaging through Average Number is effectively fixed, because its minimum, maximum
            // and default are all 1 and the counter's maximum follows it. OnAcquisition passes
            // SweepNum to the engines as their average number instead.
            _averageMode = _dataDictionary.SafeGet<IExpRepeatParameter>("Average Mode");
            _averageState = _dataDictionary.SafeGet<IBooleanParameter>("Average State");
            _averageNumber = _dataDictionary.SafeGet<IIntParameter>("Average Number");
            _averageCounter = _dataDictionary.SafeGet<IIntParameter>("Average Counter");
            _averageNumber.DisplayName = "Avg/Hold Number";
            _averageNumber.MaxValue = 1;
            _averageNumber.MinValue = 1;
            _averageNumber.DefaultValue = 1;
            _averageCounter.MaxValue = _averageNumber.MaxValue;

            // MeasMethod is the switch for the whole measurement. Sweep selects the zero-span
            // engine, and FFT selects the FFT engine.
            m_measMethod = (IEnumParameter)DataDictionary.SafeGet("MeasMethod");
            m_sweepType = DataDictionary["MeasSweepTypeUI"] as IEnumParameter;
            m_sweepNum = DataDictionary["SweepNum"] as IIntParameter;

            this.m_calcClimitsFailResult = DataDictionary["Calculate Climits Fail"] as IBooleanParameter;

            this.m_PowerClass = _dataDictionary.SafeGet<IIntParameter>("PowerClass");
            this.m_ACLRChan1Limit = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel1");
            this.m_ACLRChan2Limit = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel2");
            this.m_ACLRChan3Limit = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("ACLRChannel3");
            this.m_TxRefIndex = _dataDictionary.SafeGet<IIntParameter>("TxRefIndex");
            this.m_Pos1LimitTest = _dataDictionary.SafeGet<IEnumParameter>("Pos1LimitTest");
            this.m_Neg1LimitTest = _dataDictionary.SafeGet<IEnumParameter>("Neg1LimitTest");
            this.m_Pos2LimitTest = _dataDictionary.SafeGet<IEnumParameter>("Pos2LimitTest");
            this.m_Neg2LimitTest = _dataDictionary.SafeGet<IEnumParameter>("Neg2LimitTest");
            this.m_BandPowerLimitTest = _dataDictionary.SafeGet<SAListParameter<float>>("BandPowersLimitTest");

            // The MAC-side float array manager. PrepareResources allocates the two limit-test copy
            // segments from it.
            m_ArrayManagerFloat = this.GetArrayManagerMac<float>();


            this.m_LimitBandPowers = _dataDictionary.SafeGet<SAListParameter<float>>("LimitBandPowers");
            m_MaxTxRefPower = _dataDictionary.SafeGet<IAmplitudeParameter >("MaxTxRefPower");
            m_MaxPos1TxPower = _dataDictionary.SafeGet<IRelativeAmplitudeParameter >("MaxPos1TxPower");
            m_MaxNeg1TxPower = _dataDictionary.SafeGet<IRelativeAmplitudeParameter >("MaxNeg1TxPower");
            m_MaxPos2TxPower = _dataDictionary.SafeGet<IRelativeAmplitudeParameter >("MaxPos2TxPower");
            m_MaxNeg2TxPower = _dataDictionary.SafeGet<IRelativeAmplitudeParameter >("MaxNeg2TxPower");
            m_MaxNumOfExceptions = _dataDictionary.SafeGet<IIntParameter>("MaxNumOfExceptions");

            m_BandPowers = _dataDictionary.SafeGet<SAListParameter<double>>("BandPowers");
            m_TxRefPower = _dataDictionary.SafeGet<IAmplitudeParameter >("TxRefPower");
            m_Pos1TxPower = _dataDictionary.SafeGet<IRelativeAmplitudeParameter >("Pos1TxPower");
            m_Neg1TxPower = _dataDictionary.SafeGet<IRelativeAmplitudeParameter >("Neg1TxPower");
            m_Pos2TxPower = _dataDictionary.SafeGet<IRelativeAmplitudeParameter >("Pos2TxPower");
            m_Neg2TxPower = _dataDictionary.SafeGet<IRelativeAmplitudeParameter >("Neg2TxPower");
            m_SpectumTrace = _dataDictionary.SafeGet<SAListParameter<float>>("SpectrumTrace");

            m_gateState = (IBooleanParameter)DataDictionary.SafeGet("GateState");
            m_gateView = (IBooleanParameter)DataDictionary.SafeGet("GateView");
            m_gateSweepTime = (ITimeParameter)DataDictionary.SafeGet("GateViewSweepTime");
            m_gateDelay = (ITimeParameter)DataDictionary.SafeGet("GateDelay");
            m_gateLength = (ITimeParameter)DataDictionary.SafeGet("GateLength");
            m_gateSource = (IEnumParameter)DataDictionary.SafeGet("GateSource");
            m_gateControl = (IEnumParameter)DataDictionary.SafeGet("GateControl");
            m_gatePolarity = (IEnumParameter)DataDictionary.SafeGet("GatePolarity");

            // Gate delay compensation is given Off as its default and set to that value now.
            // SetupSweepMacGateParams later maps whatever value it holds to the engine's
            // compensation enum.
            IEnumParameter gdComp = DataDictionary.SafeGet("GateDelayCompensation") as IEnumParameter;
            gdComp.DefaultValue = GateDelayCompensation.Off;
            gdComp.Value = gdComp.DefaultValue;

            // parameters
            m_span = (IFrequencyParameter)DataDictionary.SafeGet("Span");
            m_infoBw = _dataDictionary.SafeGet<IFrequencyParameter>("InfoBw");

            m_chanNum = (IIntParameter)DataDictionary.SafeGet("ChannelNum");
            m_txFrequency = (IFrequencyParameter)DataDictionary.SafeGet("TxFrequency");
            m_startFrequency = (IFrequencyParameter)DataDictionary.SafeGet("StartFrequency");
            m_stopFrequency = (IFrequencyParameter)DataDictionary.SafeGet("StopFrequency");
            m_rbw = (IFrequencyParameter)DataDictionary.SafeGet("Resolution Band Width");
            m_vbw = (IFrequencyParameter)DataDictionary.SafeGet("Video Bandwidth");
            // The ACLR acquisition time becomes the FFT engine's AcquisitionTime in
            // SetupFftAcqHandlerParameters.
            m_acquisitionTime = (ITimeParameter)DataDictionary.SafeGet("AclrAcqTime");

            // attenuation
            m_totalAttenuation = (IRelativeAmplitudeParameter)DataDictionary.SafeGet("TotalAtten");
            m_optAttenMinClip = (IEnumParameter)DataDictionary.SafeGet("Optimize Mechanical Atten Range");
            // When the dictionary does not return the optimize-range entry, a standalone enum
            // parameter is created with MinClip as default and value and save/recall type 0.
            if (m_optAttenMinClip == null)
            {
                m_optAttenMinClip = CreatePowRagneOptCommand();
            }
            m_internalPreampState = (IBooleanParameter)DataDictionary.SafeGet("Internal Preamp");
            m_preselAdjust = (IFrequencyParameter)DataDictionary.SafeGet("Preselector Adjust");

            // IF gain
            m_ifGainState = (IBooleanParameter)DataDictionary.SafeGet("IFGain");
            m_ifGainAutoState = (IBooleanParameter)DataDictionary.SafeGet("IFGainAuto");

            // Restart Graph parameters
            m_DoYAutoScale_RF = (IBooleanParameter)DataDictionary.SafeGet("DoYAutoScale_RF");
            m_DoYAutoScale_FFT = (IBooleanParameter)DataDictionary.SafeGet("DoYAutoScale_FFT");
        }

        /// <summary>
        /// Initialize the dependency resolver
        /// </summary>
        private void InitializeDR()
        {
            // The resolver is given the same lock object that OnSetup, OnProcessResults and the
            // auto-ranging helpers take around dictionary reads and engine writes.
            DependencyResolver.StateLock = DataObject.SyncRoot;

            //Trigger
            TriggerDepFactory.AddDeps(
                _dependencyResolver, DataDictionary,
                true, // there is ranging support for wlan.
                true,
                true,
                true);

            // display
            _dependencyResolver.Add(new ViewEnumDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ViewNumDepInfo(_dataDictionary));

            _dependencyResolver.Add(new WlanModeSetupRadioStdDepInfo(_dataDictionary));
            _dependencyResolver.Add(new IfGainAutoManDepInfo(m_ifGainAutoState));
            _dependencyResolver.Add(new IfGainStateDepInfo(m_ifGainState, m_ifGainAutoState, m_totalAttenuation, m_internalPreampState, m_txFrequency, m_infoBw));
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


            AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver,
                m_span, new Type[]{typeof (ACLRCenterFrequencyDepInfo),
                        typeof (InfoBWDepInfo), typeof (InternalPreampOnOffDepInfo)},
                new Type[]{typeof (ACLRCenterFrequencyDepInfo),
                        typeof (InfoBWDepInfo), typeof (ElecAttenOnDepInfo)});
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, m_span);

            // DR for Automical Attenuator Abort and Restart
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

            // FE Gain dependency
            if (IoUtils.FeGainAvailable())
            {
                // Front-end gain rules, including their abort-and-restart rule, are registered
                // only on hardware that reports FE gain.
                FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);

                // DR for Automical GAIN Abort and Restart
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, DependencyResolver, this);
            }
            Type[] commonExcludDeps = new Type[]{typeof (ACLRCenterFrequencyDepInfo)};

            _dependencyResolver.Add(new CommonPreselectorAdjustDepInfo(DataDictionary, m_infoBw, commonExcludDeps));
            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, m_span,
                new Type[]{typeof (ACLRCenterFrequencyDepInfo), typeof (SpanDepInfo)}));
            Type[] excludeListLL = new Type[]{
                    typeof (InternalPreampOnOffDepInfo),
                    typeof (InternalPreampBandDepInfo),
                    typeof (ACLRCenterFrequencyDepInfo),
                    typeof (SpanDepInfo)};
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true,
                               new LowBandSwitchBypassCFSpanDepInfo(DataDictionary, excludeListLL));

            m_preselAdjust = (IFrequencyParameter)DataDictionary.SafeGet("Preselector Adjust");
            _dependencyResolver.Add(new PreSelectDepInfo(DataDictionary));
            _dependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            _dependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));
            _dependencyResolver.Add(new DetectorAutoDepInfo(m_DetectorTypeAutoMan));
            _dependencyResolver.Add(new DetectorSOAppsDepInfo(m_DetectorType, m_DetectorTypeAutoMan));
            _dependencyResolver.Add(new TraceTypeSOAppsDepInfo(m_TraceType));
            _dependencyResolver.Add(new StartFrequencyDepInfo(_dataDictionary));
            _dependencyResolver.Add(new StopFrequencyDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ACLRCenterFrequencyDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SpanDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ChannelNumberDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TxFrequencyDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcquisitionTimeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SampleRateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new NumSetPointDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SweepTimeDepInfo (_dataDictionary));
            _dependencyResolver.Add(new SweepPointsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SweepPointsAutoDepInfo(_dataDictionary));
            _dependencyResolver.Add(new PowerClassDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ACLRChannel1DepInfo(_dataDictionary));
            _dependencyResolver.Add(new ACLRChannel2DepInfo(_dataDictionary));
            _dependencyResolver.Add(new ACLRChannel3DepInfo(_dataDictionary));
            _dependencyResolver.Add(new PClass1AclrDepInfo(_dataDictionary));
            _dependencyResolver.Add(new PClass2AclrDepInfo(_dataDictionary));
            _dependencyResolver.Add(new PClass3AclrDepInfo(_dataDictionary));
            _dependencyResolver.Add(new PClass4AclrDepInfo(_dataDictionary));
            _dependencyResolver.Add(new PClass5AclrDepInfo(_dataDictionary));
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

            _dependencyResolver.Add(new AverageModeDepInfo(_dataDictionary));
            
            _dependencyResolver.Add(new SweepTimeRestartDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RbwFilterShapeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new DetectorRestartDepInfo(_dataDictionary));

            _dependencyResolver.Add(new DetectorAutoRestartDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TraceTypeDepInfo(_dataDictionary));

            // GateHoldoffDepInfo receives class names rather than types. The names come from
            // Type.Name, so they stay in step if one of these classes is renamed.
            string[] gateATList = new String[] { 
            typeof(SpanDepInfo).Name,
            typeof(TxFrequencyDepInfo).Name, 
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
            typeof(GateHoldoffAutoDepInfo).Name};

            //ZeroSpan Gate DR
            _dependencyResolver.Add(new GateStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateViewDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateViewSweepTimeDepInfo(_dataDictionary));  // SweepDelta restart config.
            _dependencyResolver.Add(new GateDelayDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateLengthDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateSourceDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SOAppsGateControlDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GatePolarityDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateLevelDepInfo(_dataDictionary));
            DependencyResolver.Add(new GateMinFastDepInfo(DataDictionary, GateMinFastDepInfo.CommonSuperiors));
            _dependencyResolver.Add(new GateHoldoffDepInfo(DataDictionary, gateATList));  // Method restart config.
            _dependencyResolver.Add(new GateHoldoffAutoDepInfo(_dataDictionary));     
            _dependencyResolver.Add(new GateDelayCompensationDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GateReferenceDepInfo(DataDictionary,
                                                             new[]
                                                                 {
                                                                     typeof (GateDelayDepInfo),
                                                                     typeof (GateLengthDepInfo),
                                                                     typeof (GateDelayCompensationDepInfo),
                                                                     typeof (RbwRestartDepInfo), typeof (RbwFilterShapeDepInfo)
                                                                 })); // Zero Span Sweep restart config.
            _dependencyResolver.Add(new CompensatedGateDelayDepInfo(DataDictionary,
                                                                    new[]
                                                                        {
                                                                            typeof (GateDelayDepInfo),
                                                                            typeof (GateLengthDepInfo),
                                                                            typeof (GateDelayCompensationDepInfo),
                                                                            typeof (RbwRestartDepInfo),
                                                                            typeof (RbwFilterShapeDepInfo)
                                                                        }));
                                                                        // Zero Span Sweep restart config.
            _dependencyResolver.Add(new CompensatedGateLengthDepInfo(this,
                                                                     new[]
                                                                         {
                                                                             typeof (GateStateDepInfo),
                                                                             typeof (GateDelayDepInfo),
                                                                             typeof (GateLengthDepInfo),
                                                                             typeof (GateDelayCompensationDepInfo),
                                                                             typeof (RbwRestartDepInfo),
                                                                             typeof (RbwFilterShapeDepInfo)
                                                                         })); // Zero Span Sweep restart config.

            // These rules react to changes of the measurement method and of the sweep type derived
            // from it.
            _dependencyResolver.Add(new MeasMethodDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SweepTypeMeasMethodDepInfo(_dataDictionary));

            _dependencyResolver.Add(new RbwRestartDepInfo(_dataDictionary));
            _dependencyResolver.Add(new VbwRestartDepInfo(_dataDictionary));

            _dependencyResolver.Add(new SweepNumDepInfo(_dataDictionary));

            // Trigger dependency
            _dependencyResolver.Add(new External1TriggerZeroSpanDelayCompDepInfo(_dataDictionary));
            _dependencyResolver.Add(new External2TriggerZeroSpanDelayCompDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RFBurstTriggerZeroSpanDelayCompDepInfo(_dataDictionary));

            // Restart
            _dependencyResolver.Add(new RestartDepInfo(this, _dataDictionary));

            AmplitudeCorrectionUtilities.AddDepInfos(
                this.MeasConfig, 
                this,
                this.DependencyResolver);
            AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(
                this.MeasConfig,
                this,
                this.DependencyResolver);

            // Init runs only after every dependency info has been added, including the
            // amplitude-correction rules added just above.
            _dependencyResolver.Init();
        }

        /// <summary>
        /// Add Events
        /// </summary>
        private void InitializeEvents()
        {
            // Both the attenuation-restart event and the diag-acq update event get the
            // dirty-marker handler first and the restart handler second. A multicast delegate runs
            // its handlers in subscription order, so the markers are flagged dirty before
            // AbortAndRestart starts.
            EventHandler doAbortAndRestartEh = new EventHandler(this.DoAbortAndRestart);
            EventHandler markerDataChangedEventHandler = new EventHandler(DirtyMarker_Update);

            AttenParamFactory.RestartAttenParameterValueChanged += markerDataChangedEventHandler;
            AttenParamFactory.RestartAttenParameterValueChanged += doAbortAndRestartEh;
            AttenParamFactory.InitializeEvents(this);

            m_diagDataAcqEventHandlers.UpdateDiagAcqData += markerDataChangedEventHandler;
            m_diagDataAcqEventHandlers.UpdateDiagAcqData += doAbortAndRestartEh;

            // The variable named channelNum holds the ACLRCenterFrequency entry. That entry and
            // the info bandwidth are handed to the base class's frequency-change subscription.
            IFrequencyParameter channelNum = _dataDictionary["ACLRCenterFrequency"] as IFrequencyParameter;
            IFrequencyParameter infoBw = _dataDictionary["InfoBw"] as IFrequencyParameter;
            SubscribeToFrequencyChangeEvents(channelNum, infoBw);

            IEnumParameter optAttenMinClip = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            // Touching the optimize-range setting forces the next attenuation search and restarts
            // the measurement (see optAttenMinClip_DataTouched).
            if (optAttenMinClip != null)
            {
                optAttenMinClip.DataTouched += optAttenMinClip_DataTouched;
            }
          
            // After the other subscriptions, a power-class change is hooked to a results-only
            // post-process.
            this.InitializePostProcessEvents();
        }

        /// <summary>
        /// After the base class has added this measurement's own node, builds
        /// CALCulate:ACLRatio:PCLass&lt;n&gt;:LIMits with a numeric suffix of at most 5. CALCulate
        /// and ACLRatio nodes that already exist are reused, not added again.
        /// </summary>
        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);   // Call the base class first.  The base class adds the node name based on ScpiName.

            ScpiNode calcNode = FindOrCreateScpiNode(theTree.Root, "CALCulate", -1);
            ScpiNode aclrNode = FindOrCreateScpiNode(calcNode, "ACLRatio", -1);
            ScpiNode pclassNode = FindOrCreateScpiNode(aclrNode, "PCLass", 5);
            NumericSuffixDataElement pclassNSuffix = pclassNode.NumericSuffix;
            ScpiNode limitsNode = CreateFlexLengthArrayScpiNode("LIMits", pclassNSuffix);
            pclassNode.AddChild(limitsNode);
        }

        /// <summary>
        /// Looks the child up by its mnemonic with bracket marks removed. For example, "[:SENSe]"
        /// becomes "SENSe". A missing node is added with the mnemonic as given, plus a suffix limit
        /// unless maxNumericSuffix is -1. An existing node must agree: it must have no suffix when
        /// -1 is passed and the same maximum otherwise, or ArgumentException is thrown.
        /// </summary>
        private ScpiNode FindOrCreateScpiNode(ScpiNode parentScpiNode, string mnemonic, int maxNumericSuffix)
        {
            string ScpiNameMnemonic = mnemonic.Replace("[:", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty);
            ScpiNode node = parentScpiNode.FindChild(ScpiNameMnemonic);

            if (node == null)
            {
                node = parentScpiNode.AddChild(mnemonic);
                // if maxNumbericSuffix is equal to -1, don't need to set the numeric suffix
                if (maxNumericSuffix != -1)
                {
                    node.NumericSuffix = new NumericSuffixDataElement(maxNumericSuffix);
                }
            }
            else
            {
                // if maxNumbericSuffix is equal to -1, node's numeric suffix should not exist
                if (maxNumericSuffix == -1 && node.NumericSuffix != null)
                {
                    throw new ArgumentException("Inconsistant numeric suffix.");
                }
                // if maxNumbericSuffix is not equal to -1, node's numeric suffix should have the same max value as maxNumericSuffix
                if (maxNumericSuffix != -1 && maxNumericSuffix != node.NumericSuffix.MaxValue)
                {
                    throw new ArgumentException("Inconsistant numeric suffix.");
                }
            }

            return node;
        }

        /// <summary>
        /// Builds the LIMits list node for relative amplitudes: default -74.0, minimum and maximum
        /// copied from the ACLRChannel1 parameter, step 1.0. PClassLimitListCommand serves writes
        /// and PClassLimitListQuery serves queries. m_ACLRChan1Limit must already be cached, which
        /// GetObjectReference does during construction.
        /// </summary>
        private ScpiNode CreateFlexLengthArrayScpiNode(
            string nodeName,
            NumericSuffixDataElement numericSuffix)
        {
            ScpiNodeUtility.ListCommandWithNumericSufficsDelegate listcmd = PClassLimitListCommand;
            ScpiNodeUtility.ListQueryWithNumericSufficsDelegate listquery = PClassLimitListQuery;
            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(
                nodeName,
                ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter, numericSuffix,
                -74.0, m_ACLRChan1Limit.MinValue, m_ACLRChan1Limit.MaxValue,
                new ConstantStepProvider(1.0),
                listcmd, listquery, null);
        }
    
        /// <summary>
        /// Writes up to five limit values into the per-power-class ACLR channel array picked by the
        /// numeric suffix. More than five values post an unexpected-parameter-count error and
        /// change nothing.
        /// </summary>
        private void PClassLimitListCommand(int numericSuffix, ListValue values)
        {
            if (values.Length > 5)
            {
                m_messageService?.PostErrorMsg(ScpiStatusNumber.UnexpectedNumberOfParameters, "");
                return;
            }

            IRelativeAmplitudeParameterArray aclrChannels;
            // Suffixes 1 to 5 pick that power class's array, and any other suffix falls back to
            // power class 1.
            if (numericSuffix == 1)
                aclrChannels = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PClass1AclrArray");
            else if (numericSuffix == 2)
                aclrChannels = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PClass2AclrArray");
            else if (numericSuffix == 3)
                aclrChannels = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PClass3AclrArray");
            else if (numericSuffix == 4)
                aclrChannels = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PClass4AclrArray");
            else if (numericSuffix == 5)
                aclrChannels = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PClass5AclrArray");
            else
                aclrChannels = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PClass1AclrArray");

            // Values are written by position starting at index 0, and a shorter list leaves the
            // later channels unchanged. For example, two values sent with suffix 2 set channels 0
            // and 1 of PClass2AclrArray only.
            for (int i = 0; i < values.Length; i++)
            {
                aclrChannels[i].Value = (double)values[i];
            }
        }

        /// <summary>
        /// Answers a limit query for one power class, selected by suffix as in the command handler.
        /// Each optional argument may ask for the minimum, maximum or current value of the channel
        /// at its position. More than three arguments post an error and return null.
        /// </summary>
        private ListValue PClassLimitListQuery(int numericSuffix, ListValue minMaxDefaults)
        {
            if (minMaxDefaults.Length > 3)
            {
                m_messageService?.PostErrorMsg(ScpiStatusNumber.UnexpectedNumberOfParameters, "");
                return null;
            }

            // The reply always has three entries, one per ACLR channel, however many arguments
            // were given.
            var queriedValues = new double[3];

            IRelativeAmplitudeParameterArray aclrChannels;
            if (numericSuffix == 1)
                aclrChannels = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PClass1AclrArray");
            else if (numericSuffix == 2)
                aclrChannels = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PClass2AclrArray");
            else if (numericSuffix == 3)
                aclrChannels = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PClass3AclrArray");
            else if (numericSuffix == 4)
                aclrChannels = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PClass4AclrArray");
            else if (numericSuffix == 5)
                aclrChannels = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PClass5AclrArray");
            else
                aclrChannels = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PClass1AclrArray");

            for (int index = 0; index < queriedValues.Length; index++)
            {
                double returnValue;
                // An argument at a position gives Min, Max or, for anything else, the current
                // value of the channel there, and positions without an argument report the current
                // value. For example, a single MAX argument returns [max of channel 0, value of
                // channel 1, value of channel 2].
                if (index < minMaxDefaults.Length)
                {
                    switch ((QueryParameterValue)minMaxDefaults[index])
                    {
                        case QueryParameterValue.Min:
                            returnValue = aclrChannels[index].MinValue;
                            break;
                        case QueryParameterValue.Max:
                            returnValue = aclrChannels[index].MaxValue;
                            break;
                        default:
                            returnValue = aclrChannels[index].Value;
                            break;
                    }
                }
                else    // No parameter is specified.
                    returnValue = aclrChannels[index].Value;

                queriedValues[index] = returnValue;
            }

            return new ListValue(queriedValues);
        }

        /// <summary>
        /// Override preset
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);

            IBooleanParameter usingElecAtten = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            // After the base preset has run, the electrical attenuation state parameter is set
            // back to enabled.
            usingElecAtten.Enabled = true;
        }

        /// <summary>
        /// Apply a special processing after preset in this method
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);

            IBooleanParameter usingElecAtten = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
        }

        /// <summary>
        /// Aborts and restart this measurement
        /// This function is a event handler to initialize the event handler of dataobjects
        /// </summary>
        private void DoAbortAndRestart(object sender, EventArgs e)
        {
            // Adapts AbortAndRestart to the EventHandler signature used by the attenuation-restart
            // and diag-acq events.
            AbortAndRestart();
        }

        private void MeasMethodAbortAndRestart(object sender, EventArgs e)
        {
            m_fftMacMeas.Abort();
            m_sweepMacMeas.Abort();
            AbortAndRestart(true);
        }
        
        private void InitializePostProcessEvents()
        {
            EventHandler onLimitAndOnAclr1ChannelValueChanged = OnLimit_ValueChanged;

            m_PowerClass.ValueChanged += onLimitAndOnAclr1ChannelValueChanged;
        }

        /// <summary>
        /// A power-class change re-runs only post-processing on the results already held. It is
        /// skipped while m_isAborted is set and while the markers are dirty, which the restart
        /// handlers set before they restart.
        /// </summary>
        private void OnLimit_ValueChanged(object sender, EventArgs e)
        {
            if (m_isAborted || _dirtyMarker.Value)
            {
                return;
            }

            SignalMeasControlEv(MeasControlEv.PostProcess);
        }

        void optAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            // Raising _EnforceAutoAtten makes AutoAtten and AutoPowerRanging search on the next
            // setup whatever the pre-adjust method is. Each clears the flag again after its
            // search.
            IBooleanParameter enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            enforceAutoAtten.Value = true;

            AbortAndRestart(true);
        }

        private void DirtyMarker_Update(object sender, EventArgs e)
        {
            // OnProcessResults clears the flag again once new results have been stored.
            _dirtyMarker.Value = true;
        }

        /// <summary>
        /// initialize components
        /// </summary>
        private void InitializeComponent()
        {
            _averageMode.SaveRecallType = 22;
            _averageMode.DefaultValue = ExpRepeat.Exponential;
            _averageMode.Value = ExpRepeat.Exponential;
            this.ScpiExtender.SetScpiCommand(_averageMode, "[:SENSe]:ACLRatio:AVERage:TCONtrol");
            this.ScpiExtender.SetScpiQuery(_averageMode, "[:SENSe]:ACLRatio:AVERage:TCONtrol");

            _averageState.SaveRecallType = 22;
            _averageState.DefaultValue = false;
            _averageState.Value = false;
            this.ScpiExtender.SetScpiCommand(_averageState, "[:SENSe]:ACLRatio:AVERage[:STATe]");
            this.ScpiExtender.SetScpiQuery(_averageState, "[:SENSe]:ACLRatio:AVERage[:STATe]");

            _averageNumber.SaveRecallType = 22;
            this.ScpiExtender.SetScpiCommand(_averageNumber, "[:SENSe]:ACLRatio:AVERage:COUNt");
            this.ScpiExtender.SetScpiQuery(_averageNumber, "[:SENSe]:ACLRatio:AVERage:COUNt");

            _averageCounter.SaveRecallType = 2;
            this.ScpiExtender.SetScpiCommand(_averageCounter, null);
            this.ScpiExtender.SetScpiQuery(_averageCounter, null);
            if ((MeasureMethod)m_measMethod.Value == MeasureMethod.FFT)
            {
                _numSetPoints.DefaultValue = 1;
                _numSetPoints.Value = _numSetPoints.DefaultValue;
            }
            else
            {     
                double chanBW = ChanBW();
                double offset = m_stopFrequency.Value - m_startFrequency.Value;
                _numSetPoints.DefaultValue = (int)((offset + chanBW) / m_rbw.Value) + 1;
                _numSetPoints.Value = _numSetPoints.DefaultValue;
            }
        }

        /// <summary>
        /// IBSP InitializeTest Serialize
        /// </summary>
        private void InitializeMeasResultSerializer()
        {
            // The keys listed here are saved with the measurement results: frequency, bandwidth,
            // attenuation, preamp, all trigger and zero-span compensation settings, sweep and
            // acquisition times, IF gain, info bandwidth and the three ACLR channel limits.
            string[] serializeList = new string[] {
                "StartFrequency",
                "StopFrequency",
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
                // zero span del comp
                "External1 Trigger Zero Span Delay Comp",
                "External2 Trigger Zero Span Delay Comp",
                "RFBurst Trigger Zero Span Delay Comp",
                "SweepNum",
                "Sweep Time",
                "AclrAcqTime",
                "IFGain",
                "IFGainAuto",
                "InfoBw",
                "Resolution Bandwidth Shape",
                "Sweep Points",
                "ACLRChannel1",
                "ACLRChannel2",
                "ACLRChannel3",
            };

            // The serializer is registered under the application's SCPI name and the ACLRatio
            // node, as the measurement-result container.
            IbspMeasResultSerializer irs = new IbspMeasResultSerializer(SyncRoot, serializeList, (DataDictionary)DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName, "ACLRatio", this);
            DataSerializers.Add(DataContainerType.MeasurementResult, irs);
        }

        /// <summary>
        /// Create Power Range Optimization Command
        /// </summary>
        /// <returns>IEnumParameter</returns>
        private IEnumParameter CreatePowRagneOptCommand()
        {
            // The fallback parameter uses the same key as the dictionary entry it stands in for,
            // with MinClip as both default and value.
            IEnumParameter powerRangeOpt = new EnumParameter<PowRfRangeOptCommandType>(true, null);
            powerRangeOpt.DefaultValue = PowRfRangeOptCommandType.MinClip;
            powerRangeOpt.Key = "Optimize Mechanical Atten Range";
            powerRangeOpt.Value = powerRangeOpt.DefaultValue;
            powerRangeOpt.SaveRecallType = 0;
            return powerRangeOpt;
        }

        /// <summary>
        /// Construct relation with MAC
        /// </summary>
        public void ConstructRelationWithMac(string appName, System.Reflection.Assembly assembly)
        {
            // The host name from the physics request factories becomes both engines' data source
            // location and is passed as the argument when the IQ acquisition engine is created.
            IPhysicsRequestFactories prf = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            //create mac
            MacFactory f = MacMetaFactory.Create();
            // Engines are created from type-name strings, and these casts throw if the factory
            // returns a different type.
            m_sweepMacMeas = (WlanIbspSweep)f.CreateMeasurement("BriroDor.MAC.WlanIbsp.WlanIbspSweep", appName, assembly);
            m_fftMacMeas = (WlanIbspFFT)f.CreateMeasurement("BriroDor.MAC.WlanIbspFFT", appName, assembly);

            // Both engines report array allocations to this measurement's array manager observer.
            m_sweepMacMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);
            m_fftMacMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);

            // The sweep results manager draws its float and double arrays from the
            // measurement-side managers, and the FFT manager draws them from the MAC-side
            // managers.
            m_IbspSweepResultsManager = new IbspSweepResultsManager(_dataDictionary, m_sweepMacMeas, _messageServiceRef,
                this.GetArrayManagerMeas<float>(),
                this.GetArrayManagerMeas<double>());

            m_IbspFftResultsManager = new IbspFftResultsManager(_dataDictionary, m_fftMacMeas, _messageServiceRef,
                this.GetArrayManagerMac<float>(),
                this.GetArrayManagerMac<double>());

            MacFactory fac = MacMetaFactory.Create();
            // The IQ acquisition engine may come back null, and each use of it below and in the
            // diag-acq setup checks for that.
            m_commonIQAcq = (IMacSyncEngine)fac.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler",
                appName, "MeasScience", new object[] { prf.HostName });
            if (m_commonIQAcq != null)
            {
                m_commonIQAcq.AddParentArrayManagerObserver(this.ArrayManagerObserver);
                // FE gain and RF input power ranging are created when available, and the attenuator
                // always. None is created, and auto ranging stays disabled, if the IQ acquisition engine
                // could not be created.
                if (IoUtils.AutoFeGainAvailable())
                {
                    this.m_AutoFeGainMop = new AutoFeGain(m_commonIQAcq, DataDictionary);
                    m_isAutoRangingEnabled = true;
                }
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    this.m_autoPowerRangingMop = new AutoPowerRanging(m_commonIQAcq, this.DataDictionary);
                    m_isAutoRangingEnabled = true;
                }
                {
                    this.m_autoAttenMop = new AutoAttenuator(m_commonIQAcq, DataDictionary);
                    m_isAutoRangingEnabled = true;
                }
            }
            //setup mac
            m_sweepMacMeas.DataSourceLocation = prf.HostName;
            m_sweepMacMeas.PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Each engine gets its data source location and platform database before Initialize is
            // called.
            m_sweepMacMeas.Initialize(null);

            m_fftMacMeas.DataSourceLocation = prf.HostName;
            m_fftMacMeas.PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            m_fftMacMeas.Initialize(null);

            // One assistant per engine. Amplitude-correction and multiport-adapter correction
            // operations are added only when the measurement configuration supports them.
            m_setupAssistantSweepMac = new SetupAssistant(this, m_sweepMacMeas);
            m_setupAssistantFftMac = new SetupAssistant(this, m_fftMacMeas);

            if (this.MeasConfig.SupportAmpcor)
            {
                m_setupAssistantSweepMac.AddOperation(new AmpcorAssignOperation(m_setupAssistantSweepMac, m_sweepMacMeas.AmpcorHandler));
                m_setupAssistantFftMac.AddOperation(new AmpcorAssignOperation(m_setupAssistantFftMac, m_fftMacMeas.AmpcorHandler));
            }

            if (this.MeasConfig.SupportMPAdapterAmpcor)
            {
                m_setupAssistantSweepMac.AddOperation(
                    new MPAdapterAmpcorAssignOperation(m_setupAssistantSweepMac, m_sweepMacMeas.MPAdapterAmpcorHandler));
                m_setupAssistantFftMac.AddOperation(
                    new MPAdapterAmpcorAssignOperation(m_setupAssistantFftMac, m_fftMacMeas.MPAdapterAmpcorHandler));
            }

            // On platforms with RF input power ranging, both assistants also get an operation that
            // assigns the input range during OnSetup.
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

        /// <summary>
        /// Prepare resources
        /// </summary>
        public override void PrepareResources()
        {
            // Gating applies only to the sweep method, so every other method forces gate state and
            // gate view off before the base class prepares.
            if ((MeasureMethod)m_measMethod.Value != MeasureMethod.Sweep)
            {
                m_gateState.Value = false;
                m_gateView.Value = false;
            }

            base.PrepareResources();

            // Reserves 42 float elements per segment and then resizes both to 0, so they start
            // empty with their capacity in place.
            m_ArrayManagerFloat.AllocSegment(m_BandPowerLimitTest_Copy, 42);
            m_ArrayManagerFloat.AllocSegment(m_LimitBandPowers_Copy, 42);

            m_BandPowerLimitTest_Copy.Resize(0);
            m_LimitBandPowers_Copy.Resize(0);

            // Dropping the gate-view buffers makes GateViewCompleted allocate them fresh at the
            // new point count.
            m_gateViewXPos = null;
            m_ZeroSpanTrace = null;

            // Both result managers and both engines are prepared and enabled whatever the method,
            // so OnSetup can configure either one.
            m_IbspSweepResultsManager.PrepareResources();
            m_IbspFftResultsManager.PrepareResources();

            m_fftMacMeas.PrepareResources();
            // The FFT engine reports through FftSpectrumCompleted and the sweep engine through
            // Completed, and both handlers raise Finish on the measurement state machine.
            m_fftMacMeas.FftSpectrumCompleted += OnFftSpectrumCompleted;
            m_fftMacMeas.Enabled = true;

            m_sweepMacMeas.PrepareResources();
            m_sweepMacMeas.Enabled = true;
            m_sweepMacMeas.Completed += OnMacCompleted;

            this._triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Release resources
        /// </summary>
        public override void ReleaseResources()
        {
            // Release mirrors PrepareResources. It empties the segments, drops the buffers,
            // disables both engines and removes their completion handlers.
            m_BandPowerLimitTest_Copy.Resize(0);
            m_LimitBandPowers_Copy.Resize(0);

            m_gateViewXPos = null;
            m_ZeroSpanTrace = null;

            m_sweepMacMeas.ReleaseResources();
            m_sweepMacMeas.Enabled = false;
            m_sweepMacMeas.Completed -= OnMacCompleted;

            m_fftMacMeas.ReleaseResources();
            m_fftMacMeas.FftSpectrumCompleted -= OnFftSpectrumCompleted;
            m_fftMacMeas.Enabled = false;
            m_fftMacMeas.Completed -= OnMacCompleted;

            // Integrity bits and advisory popups from this measurement are cleared so they do not
            // remain after it stops.
            m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.DemodError);
            m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.SyncError);
            m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.BurstNotFound);
            m_messageService.ClearStatusBit(StatusQuestionableIntegrity.SettingsAlert);

            if (m_messageService != null)
            {
                m_messageService.ClearPopupAdvisoryMsg();
            }
            m_IbspSweepResultsManager.ReleaseResources();
            m_IbspFftResultsManager.ReleaseResources();
            
            base.ReleaseResources();
        }

        /// <summary>
        /// Starts this measurement
        /// Override function to set values, which sensitive to the DependentInfo.
        /// </summary>
        public override void Start()
        {
            // Always recompute the compensated gate length before a run.
            CompensatedGateLengthDepInfo compensatedGLDecInfo = (CompensatedGateLengthDepInfo)DependencyResolver.GetDependencyInfo ("CompensatedGateLengthDepInfo");
            // The dependency info is fetched by its class-name string, and the cast needs the
            // entry registered under that name in InitializeDR.
            compensatedGLDecInfo.CalculateCompensatedGateLength ();

            base.Start();
        }

        /// <summary>
        /// OnSetup
        /// </summary>
        protected override void OnSetup()
        {
            // An unsupported radio standard ends setup here with NaN results and m_isAborted set,
            // so OnAcquisition and OnProcessResults then return at once.
            if (!this.PostStandardMessage())
            {
                return;
            }

            if ((MeasureMethod)m_measMethod.Value == MeasureMethod.Sweep)
            {
                lock (DataObject.SyncRoot)
                {
                    // A sweep starts at set point 0, and the engine is told how many set points
                    // (channels) the run steps through.
                    m_sweepMacMeas.IndexToExecute = 0;
                    m_sweepMacMeas.TotalChannel = _numSetPoints.Value;
                    SetupSweepMacParameters();
                    SetupSweepIFBwParameters();
                    SetupSweepAttenParameters();
                    SetupSweepIFGain();
                }
                // The auto-ranging step sits between the two locked blocks. Its helpers take the
                // lock only around their own dictionary reads, so the IQ acquisitions they run do
                // not hold it.
                SetupSweepAutoAttenAndTriggerParams();

                // SetupSweepAutoAttenAndTriggerParams can take a while.
                // some parameters can change. so
                // set MAC with locking resources.
                lock (DataObject.SyncRoot)
                {
                    SetupSweepMacGateParams();
                    SetupSweepDiagAcqParams();

                    // The assistant's operations run before Setup, so amplitude-correction and
                    // input-range assignments are in place when the engine configures itself.
                    m_setupAssistantSweepMac.Run();
                    m_sweepMacMeas.Setup();

                    // Trace data in the gate-view holder is hidden unless it has been seen, as
                    // before.
                    m_gateViewTraceHolder.EnableUnseenTrace = false;
                }
            }
            else
            {
                // The FFT path does its own locking inside SetFftParametersToMac, after any
                // auto-ranging acquisition.
                SetFftParametersToMac();
                lock (DataObject.SyncRoot)
                {
                    m_setupAssistantFftMac.Run();
                    m_fftMacMeas.Setup();
                }
            }

            // Both Y auto-scale requests are reset at the end of every accepted setup. The early
            // return above skips this line.
            m_DoYAutoScale_RF.Value = false;
            m_DoYAutoScale_FFT.Value = false;
        }

        /// <summary>
        /// Specific Acquisition method
        /// </summary>
        protected override void OnAcquisition()
        {
            // An aborted or rejected setup starts no acquisition.
            if (m_isAborted)
            {
                return;
            }
            if ((MeasureMethod)m_measMethod.Value == MeasureMethod.Sweep)
            {
                // Set the IndexToExecute for Single sweep on individual channels.
                if (this._numSetPoints.Value == 1)// Single Sweep
                {
                    // With one set point, the counter itself selects the channel, and stale
                    // integrity bits are cleared before each acquisition. With several set points
                    // the counter is treated as 1-based, so a counter of 3 executes index 2.
                    this.m_sweepMacMeas.IndexToExecute = this._setPointCounter.Value;
                    m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.DemodError);
                    m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.SyncError);
                    m_messageService.ClearStatusBit(StatusQuestionableIntegritySignal.BurstNotFound);
                    m_messageService.ClearStatusBit(StatusQuestionableIntegrity.SettingsAlert);
                }
                else
                {
                    this.m_sweepMacMeas.IndexToExecute = this._setPointCounter.Value - 1; // Should not start at zero.
                }

                // AverageCount is the counter plus one, so a counter of 0 gives 1. AverageNumber
                // comes from SweepNum, not from the pinned Average Number. Only Repeat and
                // Exponential change AverageMode.
                this.m_sweepMacMeas.AverageCount = this._averageCounter.Value + 1;
                this.m_sweepMacMeas.AverageNumber = m_sweepNum.Value;
                if (this._averageMode.Value == ExpRepeat.Repeat)    // RepeatMode = 0 = ExpRepeat.Repeat
                {
                    this.m_sweepMacMeas.AverageMode = AverageModeSelection.AverageModeRepeat;
                }
                if (this._averageMode.Value == ExpRepeat.Exponential)    // ExponentialMode = 1 = ExpRepeat.Exponential
                {
                    this.m_sweepMacMeas.AverageMode = AverageModeSelection.AverageModeExponential;
                }

                this.m_sweepMacMeas.Execute();
            }
            else
            {
                // FFT runs always average inside the engine over SweepNum spectra, and the engine
                // counter is set to 1 on every acquisition.
                this.m_fftMacMeas.AverageState = true;
                this.m_fftMacMeas.AverageNumber = m_sweepNum.Value;
                this.m_fftMacMeas.AverageCounter = 1;
                this.m_fftMacMeas.Execute();
            }
        }
        
        /// <summary>
        /// Turns the sweep engine's completion into the state machine's Finish event.
        /// </summary>
        private void OnMacCompleted(object o, EventArgs e)
        {
            SignalMeasControlEv(MeasControlEv.Finish);
        }

        /// <summary>
        /// Turns the FFT engine's spectrum-complete event into the state machine's Finish event.
        /// </summary>
        private void OnFftSpectrumCompleted(object sender, EventArgs e)
        {
            SignalMeasControlEv(MeasControlEv.Finish);
        }

        private void SweepCompleted(object sender, EventArgs e)
        {
            SignalMeasControlEv(MeasControlEv.Finish);
        }

        protected override void OnProcessResults()
        {
            if (m_isAborted)
            {
                return;
            }

            //status bit clear when current meas count is 0 for save recall, so clear for the first measurement also.
            if (_setPointCounter.Value == 1 || _setPointCounter.Value == 0)
            {
                if (m_messageService != null)
                {
                    m_messageService.ClearPopupAdvisoryMsg();
                }
            }

            // operate with oldest data
            lock (DataObject.SyncRoot)
            {
                // Status bits, gate view and results are taken from the engine that matches
                // MeasMethod while DataObject.SyncRoot is held.
                if ((MeasureMethod)m_measMethod.Value == MeasureMethod.Sweep)
                {
                    if (m_gateView.Value)
                    {
                        // The gate-view trace is copied before the sweep results are fetched, and
                        // only when gate view is on.
                        GateViewCompleted();
                    }
                    ((IStatusBitsManager)_statusBitsManager).SetStatusBits(this.m_sweepMacMeas.StatusBits);
                    m_IbspSweepResultsManager.GetResultsOnMacComplete();
                }
                else
                {
                    ((IStatusBitsManager)_statusBitsManager).SetStatusBits(this.m_fftMacMeas.StatusBits);
                    m_IbspFftResultsManager.GetResultsOnMacComplete(); 
                }

                // Averaging comes before the limit test. DoAverage acts only for FFT, because the
                // sweep averaging settings were already passed to the sweep engine in
                // OnAcquisition.
                DoAverage();
                LimitTest();

                // Clearing DirtyMarker lets OnLimit_ValueChanged post-process again on a
                // power-class change.
                IBooleanParameter dirtyMarker = _dataDictionary["DirtyMarker"] as IBooleanParameter;
                dirtyMarker.Value = false;
            }
            // all parameters updated
            this.ResultsUpdated = true;
        }

        /// <summary>
        /// Gate view completed
        /// </summary>
        private void GateViewCompleted()
        {
            // Copies the sweep engine's zero-span trace into reused double arrays and builds
            // evenly spaced time positions. Point i sits at i × gate sweep time / (n − 1), so 5
            // points over 4 ms give 0, 1, 2, 3 and 4 ms. The arrays are reallocated only when the
            // point count changes, and the holder keeps references to them.
            this.m_gateViewTraceHolder.DataAmount = m_sweepMacMeas.ZeroSpanTrace.Count;
            this.m_gateViewTraceHolder.NumberOfValidPoints = m_sweepMacMeas.ZeroSpanTrace.Count;
            int sweepPointCount = m_sweepMacMeas.ZeroSpanTrace.Count;
            if (m_gateViewXPos == null || m_gateViewXPos.Length != sweepPointCount)
            {
                m_gateViewXPos = new double[sweepPointCount];
            }
            for (int i = 0; i < sweepPointCount; ++i)
            {
                m_gateViewXPos[i] = i * (m_gateSweepTime.Value / (sweepPointCount - 1));
            }
            this.m_gateViewTraceHolder.TraceIndex = m_gateViewXPos;
            if (m_ZeroSpanTrace == null || m_ZeroSpanTrace.Length != m_sweepMacMeas.ZeroSpanTrace.Count)
            {
                m_ZeroSpanTrace = new double[m_sweepMacMeas.ZeroSpanTrace.Count];
            }
            for (int i = 0; i < m_sweepMacMeas.ZeroSpanTrace.Count; ++i)
            {
                m_ZeroSpanTrace[i] = m_sweepMacMeas.ZeroSpanTrace[i];
            }
            this.m_gateViewTraceHolder.Trace = m_ZeroSpanTrace;
            this.m_gateViewTraceHolder.SweepTime = m_sweepMacMeas.GateViewSweepTime;
        }

        /// <summary>
        /// Process invalid data
        /// </summary>
        protected override void OnMeasInvalidProcessResults()
        {
        }

        /// <summary>
        /// Abort function, to stop acquisition and measurement
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // The flag is set before the active engine is aborted. Only the engine for the current
            // method is aborted.
            m_isAborted = true;
            if ((MeasureMethod)m_measMethod.Value == MeasureMethod.Sweep)
            {
                m_sweepMacMeas.Abort();
            }
            else
            {
                m_fftMacMeas.Abort();
            }
        }

        #region Private Methods

        /// <summary>
        /// Setup Mac sweep parameters
        /// </summary>
        private void SetupSweepMacParameters()
        {
            // The sweep engine works at zero span. Its start frequency is moved up by half an RBW,
            // so a 2.400 GHz start with a 100 kHz RBW becomes 2.40005 GHz.
            m_sweepMacMeas.TxFrequency = m_txFrequency.Value;
            m_sweepMacMeas.StartFrequency = m_startFrequency.Value + m_rbw.Value / 2;
            m_sweepMacMeas.Span = 0.0;
            m_sweepMacMeas.SweepTime = _dataDictionary.SafeGet<ITimeParameter>("Sweep Time").Value;
            m_sweepMacMeas.DataAmount = _dataDictionary.SafeGet<IIntParameter>("Sweep Points").Value;
            // Maps the detector to the engine: RMIN to NormMin, RMS to Normal, Sample to Sample,
            // PEAK to Positive, Negative to Negative, and any other value to Positive.
            switch ((Detector)m_DetectorType.Value)
            {
                case Detector.RMIN:
                    m_sweepMacMeas.DetectorMode = DetectorMode.NormMin;
                    break;
                case Detector.RMS:
                    m_sweepMacMeas.DetectorMode = DetectorMode.Normal;
                    break;
                case Detector.Sample:
                    m_sweepMacMeas.DetectorMode = DetectorMode.Sample;
                    break;
                case Detector.PEAK:
                    m_sweepMacMeas.DetectorMode = DetectorMode.Positive;
                    break;
                case Detector.Negative:
                    m_sweepMacMeas.DetectorMode = DetectorMode.Negative;
                    break;
                default:
                    m_sweepMacMeas.DetectorMode = DetectorMode.Positive;
                    break;
            }
            m_sweepMacMeas.ResolutionBW = m_rbw.Value;
            double chanBW = ChanBW();
            m_sweepMacMeas.ChanBW = chanBW;
            // A Gaussian RBW shape is sent as "Gaussian", and every other shape as "Flattop".
            if ((RBWType)((IEnumParameter)_dataDictionary.SafeGet("Resolution Bandwidth Shape")).Value == RBWType.Gaussian)
            {
                m_sweepMacMeas.ResolutionBWType = "Gaussian";
            }
            else
            {
                m_sweepMacMeas.ResolutionBWType = "Flattop";
            }
            // The Sweep* copies are taken before the gate-view override below, so they keep the
            // user's RBW, detector and filter shape even when the acquisition values are replaced.
            m_sweepMacMeas.SweepResolutionBW = m_sweepMacMeas.ResolutionBW;
            m_sweepMacMeas.SweepDetectorMode = m_sweepMacMeas.DetectorMode;
            m_sweepMacMeas.SweepResolutionBWType = m_sweepMacMeas.ResolutionBWType;
            //When the gate view is on, the RBWs and equivalent noise BWs must all be the same 
            // so that we can frequency shift the IF without changing anything in the measurement.
            if (m_gateView.Value
                && !PlatformUtils.LOCanSweep(m_platformDB))
            {
                // With gate view on and an LO that cannot sweep, the RBW becomes the smaller of
                // span and MaxIFBW, with a flattop shape and sample detection. For example, a 20
                // MHz span with a 40 MHz MaxIFBW gives a 20 MHz RBW.
                m_sweepMacMeas.ResolutionBW = Math.Min(m_span.Value, m_platformDB.SafeGet<double>("MaxIFBW"));
                m_sweepMacMeas.ResolutionBWType = "Flattop";
                m_sweepMacMeas.DetectorMode = DetectorMode.Sample;
            }
            m_sweepMacMeas.VideoBW = ((IFrequencyParameter)_dataDictionary.SafeGet("Video Bandwidth")).Value;
            m_sweepMacMeas.MaxHoldNum = ((IIntParameter)_dataDictionary.SafeGet("SweepNum")).Value;

            // Store, Min, Max and Average trace types map to the matching engine average type, and
            // any other value leaves the engine's previous setting.
            if (((TraceType)m_TraceType.Value).Equals(TraceType.Store))
            {
                m_sweepMacMeas.AverageType = AverageTypeSelection.AverageTypeNone;
            }
            else if (((TraceType)m_TraceType.Value).Equals(TraceType.Min))
            {
                m_sweepMacMeas.AverageType = AverageTypeSelection.AverageTypeMin;
            }
            else if (((TraceType)m_TraceType.Value).Equals(TraceType.Max))
            {
                m_sweepMacMeas.AverageType = AverageTypeSelection.AverageTypeMax;
            }
            else if (((TraceType)m_TraceType.Value).Equals(TraceType.Average))
            {
                m_sweepMacMeas.AverageType = AverageTypeSelection.AverageTypeAverage;
            }

            IEnumParameter sweepTypeResolutionBWShape = (IEnumParameter)this._dataDictionary.SafeGet("Resolution Bandwidth Shape");
            if (this.m_gateState.Value)     // Req10096. ACLR does not auto if gate is on.
            {
                m_sweepType.Value = AcquisitionTech.Parked;
            }
            else
            {
                // With gating off, the sweep type is picked for throughput from the engine's zero
                // span, sweep time and acquisition RBW, together with the RBW shape and detector.
                m_sweepType.Value = SweepTypeRule.OptimalSweepType(
                    m_sweepMacMeas.Span,
                    m_sweepMacMeas.SweepTime,
                    m_sweepMacMeas.ResolutionBW,
                    (RbwShape)sweepTypeResolutionBWShape.Value,
                    (BriroDor.Types.Detector)m_DetectorType.Value,
                    SwpTypeAutoRule.Throughput,
                    false);
            }

            Hashtable DB = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // LO mode is set only when a Phase Noise Opt entry exists. The phase-noise option, the
            // sweep type just chosen and the span are looked up through the platform's LOMapping
            // entry.
            IIntParameter PhaseNoiseOptParameter = DataDictionary["Phase Noise Opt"] as IIntParameter;
            if (PhaseNoiseOptParameter != null) {
                ILoMapping mapping = (ILoMapping )DB["LOMapping"];
                Agilent.Physics.LOMode loMode = mapping.Mapping (
                    PhaseNoiseOptParameter.Value,
                    (AcquisitionTech)m_sweepType.Value,
                    m_span.Value,
                    Double.NaN,
                    PNOMappingTable.PNOptimization);

                m_sweepMacMeas.LOMode = MacEnumConverter.ToMacEnum (loMode);
            }
        }

        private void SetupSweepIFBwParameters()
        {
            // No IF BW setup for sweeping measurement.
        }

        private void SetupSweepAttenParameters()
        {
            // Preamp off gives Off. Preamp on with the LOW or HIGH band gives Low or High, and any
            // other band value also gives Off.
            IBooleanParameter internalPreampState = (IBooleanParameter)_dataDictionary.SafeGet("Internal Preamp");
            IEnumParameter pab = (IEnumParameter)_dataDictionary.SafeGet("Internal Preamp Band");
            PreAmpMode macValue;
            if (internalPreampState.Value == true)
                switch ((PreampBand)pab.Value)
                {
                    case PreampBand.LOW:
                        macValue = PreAmpMode.Low;
                        break;
                    case PreampBand.HIGH:
                        macValue = PreAmpMode.High;
                        break;
                    default:
                        macValue = PreAmpMode.Off;
                        break;
                }
            else
                macValue = PreAmpMode.Off;

            // Preselector offset, attenuator settings, front-end gain, preamp mode, external gain
            // and low-band bypass are all copied from the dictionary as they stand at this point
            // in OnSetup.
            m_sweepMacMeas.PreSelectorOffset = DDUtil.ExtractDoubleVal(_dataDictionary, "Preselector Adjust");
            m_sweepMacMeas.MechanicalAttenuation = DDUtil.ExtractDoubleVal(_dataDictionary, "Mechanical Atten");
            m_sweepMacMeas.ElectricalAttenuationBypass = DDUtil.ExtractBoolVal(_dataDictionary, "Electrical Atten Bypass");

            m_sweepMacMeas.ElectricalAttenuation = DDUtil.ExtractDoubleVal(_dataDictionary, "Electrical Atten");

            m_sweepMacMeas.FeGain = m_FeGain.Value;
            m_sweepMacMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;

            m_sweepMacMeas.PreAmpMode = macValue;

            m_sweepMacMeas.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(_dataDictionary, false);

            m_sweepMacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(_dataDictionary);
        }

        private void SetupSweepIFGain()
        {
            // The sweep engine takes IF gain as a flag, whereas SetupFftIFGain gives the FFT
            // engine a number.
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
        /// Setup trigger parameter to Mac
        /// </summary>
        private void SetupSweepMacTriggerParams()
        {
            // notice that there's no min_clip command in this PM so we want the actual recommended level
            IMacEngine macMeasurement = m_sweepMacMeas;

            IDoubleParameter detectedPeakPower = _dataDictionary.SafeGet<IDoubleParameter>
                ("DetectedPeakPowerLevelRFBurstRel");

            // RF Burst trigger available case: use detected measured power for external trigger and RF Burst trigger.
            // The '(detectedPeak < 30) && (detectedPeak > -900 )' condition is to avoid inappropriate level setting.
            if ((detectedPeakPower != null) && (detectedPeakPower.Value >= -900)
                && (detectedPeakPower.Value <= 30))
            {
                TriggerUtils.SetMacParameters(macMeasurement, _dataDictionary, detectedPeakPower.Value);
            }
            else
            {
                TriggerUtils.SetMacParameters(macMeasurement, _dataDictionary);
            }
        }

        /// <summary>
        /// Copies gate view, gate state, timing, holdoff, compensation, source, level, control and
        /// polarity to the sweep engine.
        /// </summary>
        private void SetupSweepMacGateParams()
        {
            m_sweepMacMeas.GateView = m_gateView.Value;
            m_sweepMacMeas.GateViewSweepTime = m_gateSweepTime.Value;
            m_sweepMacMeas.GateState = m_gateState.Value;
            m_sweepMacMeas.GateDelay = m_gateDelay.Value;
            m_sweepMacMeas.GateLength = m_gateLength.Value;

            // Holdoff, holdoff auto and delay compensation are copied only when the entry exists
            // with the expected type. Otherwise the engine keeps its earlier value.
            ITimeParameter gateHoldoffTime = DataDictionary.SafeGet("GateHoldoff") as ITimeParameter;
            if (gateHoldoffTime != null)
            {
                m_sweepMacMeas.GateHoldoff = gateHoldoffTime.Value;
            }

            IBooleanParameter gateHoldoffAuto = DataDictionary.SafeGet("GateHoldoffAuto") as IBooleanParameter;
            if (gateHoldoffAuto != null)
            {
                m_sweepMacMeas.GateHoldoffAuto = gateHoldoffAuto.Value;
            }

            IEnumParameter gateDelayCompensation = DataDictionary.SafeGet("GateDelayCompensation") as IEnumParameter;
            if (gateDelayCompensation != null)
            {
                // Off, LcF1 and DataLength map one to one, and any other value leaves the engine's
                // compensation unchanged.
                switch ((GateDelayCompensation)gateDelayCompensation.Value)
                {
                    case GateDelayCompensation.Off:
                        m_sweepMacMeas.GateDelayCompensation = PhysicsGateDelayCompensation.Off;
                        break;
                    case GateDelayCompensation.LcF1:
                        m_sweepMacMeas.GateDelayCompensation = PhysicsGateDelayCompensation.LcF1;
                        break;
                    case GateDelayCompensation.DataLength:
                        m_sweepMacMeas.GateDelayCompensation = PhysicsGateDelayCompensation.DataLength;
                        break;
                }
            }

            //gate source
            switch ((TriggerSource)m_gateSource.Value)
            {
                // The gate level follows the gate source: external 2 uses element 1 of the
                // external level array, external 1 uses element 0, line has no level, and periodic
                // takes the level of its sync source. Sources not listed leave GateSource and
                // GateLevel as they were.
                case TriggerSource.External2:
                    m_sweepMacMeas.GateSource = GateSource.External2;
                    m_sweepMacMeas.GateLevel = _dataDictionary.SafeGet<IAmplitudeParameterArray>
                        ("External Array Trigger Level")[1].Value;
                    break;
                case TriggerSource.External1:
                    m_sweepMacMeas.GateSource = GateSource.External1;
                    m_sweepMacMeas.GateLevel = _dataDictionary.SafeGet<IAmplitudeParameterArray>
                        ("External Array Trigger Level")[0].Value;
                    break;
                case TriggerSource.Line:
                    m_sweepMacMeas.GateSource = GateSource.Line;
                    break;
                case TriggerSource.Periodic:
                    m_sweepMacMeas.GateSource = GateSource.Periodic;
                    IEnumParameter PeriodicSyncSource = _dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
                    switch ((PeriodTrigSyncSource)PeriodicSyncSource.Value)
                    {
                        case PeriodTrigSyncSource.Periodic:
                            m_sweepMacMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.Periodic;
                            break;
                        case PeriodTrigSyncSource.External1:
                            m_sweepMacMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.External1;
                            m_sweepMacMeas.GateLevel =
                                _dataDictionary.SafeGet<IDoubleParameter>
                                ("External1 Trigger Level").Value;
                            break;
                        case PeriodTrigSyncSource.External2:
                            m_sweepMacMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.External2;
                            m_sweepMacMeas.GateLevel =
                                _dataDictionary.SafeGet<IDoubleParameter>
                                ("External2 Trigger Level").Value;
                            break;
                        case PeriodTrigSyncSource.RFBurst:
                            m_sweepMacMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.RFBurst;
                            m_sweepMacMeas.GateLevel =
                                _dataDictionary.SafeGet<IDoubleParameter>
                                    ("RFBurst Trigger Level Abs").Value;
                            break;
                        default:
                            m_sweepMacMeas.FrameTriggerSyncSource = Types.PeriodTrigSyncSource.Periodic;
                            break;
                    }

                    // The frame period comes straight from the periodic timer. The one-time offset
                    // is the sum of the two MUI offsets, so 1 ms plus 0.25 ms gives 1.25 ms.
                    m_sweepMacMeas.FrameTriggerPeriod =
                        _dataDictionary.SafeGet<ITimeParameter>(
                            "Periodic Timer Period").Value;
                    ITimeParameter offset2 = _dataDictionary.SafeGet<ITimeParameter>(
                        "Periodic Timer Offset MUI Save");
                    ITimeParameter offset = _dataDictionary.SafeGet<ITimeParameter>(
                        "Periodic Timer Offset MUI");
                    m_sweepMacMeas.FrameTriggerOffsetOnce = offset.Value + offset2.Value;
                    break;
                case TriggerSource.RFBurst:
                    m_sweepMacMeas.GateSource = GateSource.RFBurst;
                    m_sweepMacMeas.GateLevel =
                        _dataDictionary.SafeGet<IAmplitudeParameter>
                        ("RFBurst Trigger Level Abs").Value;
                    break;
                case TriggerSource.Video:
                    m_sweepMacMeas.GateSource = GateSource.Video;
                    m_sweepMacMeas.GateLevel =
                        _dataDictionary.SafeGet<IAmplitudeParameter>
                        ("Video Trigger Level").Value;
                    break;
            }

            // gate control
            switch ((GateControl)m_gateControl.Value)
            {
                // Unlisted gate control or polarity values leave the engine's setting unchanged.
                case GateControl.Edge:
                    m_sweepMacMeas.GateControl = Types.GateControl.Edge;
                    break;
                case GateControl.Level:
                    m_sweepMacMeas.GateControl = Types.GateControl.Level;
                    break;
            }
            switch ((Slope)m_gatePolarity.Value)
            {
                case Slope.Positive:
                    m_sweepMacMeas.GatePolarity = GatePolarity.Positive;
                    break;
                case Slope.Negative:
                    m_sweepMacMeas.GatePolarity = GatePolarity.Negative;
                    break;
            }
        }

        /// <summary>
        /// Setup DiagAcq parameters
        /// </summary>
        private void SetupSweepDiagAcqParams()
        {
            // The sweep engine and, when it exists, the shared IQ engine get the same simulated or
            // real data source settings.
            SimulationType simType = (SimulationType)DDUtil.ExtractEnumVal(_dataDictionary, "DiagAcq_PhysicsSourceSimulationType");
            string location = _dataDictionary.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
            LocationType locType = (LocationType)DDUtil.ExtractEnumVal(_dataDictionary, "DiagAcq_PhysicsSourceLocationType");

            m_sweepMacMeas.DataSourceSimulationType = simType;
            m_sweepMacMeas.DataSourceLocation = location;
            m_sweepMacMeas.DataSourceLocationType = locType;
            if (m_commonIQAcq != null)
            {
                m_commonIQAcq.Variables["DataSourceSimulationType"].Value = simType;
                m_commonIQAcq.Variables["DataSourceLocation"].Value = location;
                m_commonIQAcq.Variables["DataSourceLocationType"].Value = locType;
            }
        }

        private void SetupSweepAutoAttenAndTriggerParams()
        {
            // The path is chosen by front-end gain mode. Auto runs the attenuation search. Manual
            // runs power ranging and then FE gain where each is available, and FE gain's peak wins
            // if both run. Off keeps the stored detected peak. Whichever peak results sets the
            // trigger levels.
            double detectedPeak = DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");   // Detected measured power.
            if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Auto)
            {
                detectedPeak = AutoAtten();
            }
            else if ((ManualAutoOff)m_FeGainMode.Value != ManualAutoOff.Off)   // Manual
            {
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    detectedPeak = this.AutoPowerRanging();
                }
                if (IoUtils.AutoFeGainAvailable())
                {
                    detectedPeak = this.AutoFeGain();
                }
            }

            // RF Burst trigger available case: use detected measured power for External and RF Burst trigger.
            TriggerUtils.SetMacParameters(this.m_sweepMacMeas, this.DataDictionary, detectedPeak);

            // Zero-span trigger delay compensation is on only when the selected trigger is RF
            // burst, external 1 or external 2 and that same source's compensation flag is set. For
            // example, external 1 selected with only the RF burst flag set leaves it off.
            TriggerSource srcTrigger = (TriggerSource)_dataDictionary.SafeGet<IEnumParameter>
                ("TriggerSource").Value;
            if ((srcTrigger == TriggerSource.RFBurst &&
                    _dataDictionary.SafeGet<IBooleanParameter>("RFBurst Trigger Zero Span Delay Comp").Value) ||
                (srcTrigger == TriggerSource.External1 &&
                    _dataDictionary.SafeGet<IBooleanParameter>("External1 Trigger Zero Span Delay Comp").Value) ||
                (srcTrigger == TriggerSource.External2 &&
                    _dataDictionary.SafeGet<IBooleanParameter>("External2 Trigger Zero Span Delay Comp").Value))
            {
                m_sweepMacMeas.ZeroSpanTrigDelayCompensation = true;
            }
            else
            {
                m_sweepMacMeas.ZeroSpanTrigDelayCompensation = false;
            }
        }

        /// <summary>
        /// Set FftParameters value for the mac
        /// </summary>
        private void SetFftParametersToMac()
        {
            // Auto-ranging runs first, outside the lock, so any FE gain it writes back is the
            // value SetupFftAcqHandlerParameters then copies to the engine. Exceptions are logged
            // as errors and swallowed, and OnSetup still runs the assistant and Setup with
            // whatever was applied.
            try
            {
                SetupFftAutoAttenAndTriggerParams();

                lock (DataObject.SyncRoot)
                {
                    SetupFftIFBwParameters();
                    SetupFftAcqHandlerParameters();
                    SetupFftDiagAcqParams();
                    SetupFftIFGain();
                }
            }
            catch (Exception e)
            {
                MessageLogger.Instance.Publish(
                    "TDMarkerYArrayDepInfo.AdjustMarkerY",
                     EventLogEntryType.Error, new String[] { e.Message.ToString() });
            }
        }

        private void SetupFftAutoAttenAndTriggerParams()
        {
            // Chooses paths like the sweep version, except that the peak starts at 0 and Off reads
            // the stored value. Manual with neither power ranging nor FE gain available passes 0
            // to the trigger setup.
            double detectedPeak = 0; // Detected measured power.
            if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Auto)
            {
                detectedPeak = AutoAtten();
            }
            else if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Off)
            {
                detectedPeak = DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");    // Detected measured power.
            }
            else   // Manual
            {
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    detectedPeak = this.AutoPowerRanging();
                }
                if (IoUtils.AutoFeGainAvailable())
                {
                    detectedPeak = this.AutoFeGain();
                }
            }

            // RF Burst trigger available case: use detected measured power for External and RF Burst trigger.
            TriggerUtils.SetMacParameters(this.m_fftMacMeas, this.DataDictionary, detectedPeak);
        }

        /// <summary>
        /// AttenParamFactory decides whether a search is needed, using electrical-atten
        /// availability and state, the enforce flag, the pre-adjust method, preamp and auto-ranging
        /// availability. If it is, the attenuator combination is derived from the same inputs and
        /// the search's peak power is returned. Otherwise the stored detected peak is returned
        /// unchanged.
        /// </summary>
        private double AutoAtten()
        {
            // Auto Attenuator Acquisition MAC
            Hashtable platformDb = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            IBooleanParameter electricalAttenAvailable = DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            IBooleanParameter electricalAttenUi = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            IBooleanParameter preamp = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter preAdjustAttenMethod = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            IBooleanParameter enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

            bool attenOnNeed = AttenParamFactory.AutoAttenRequired(platformDb, electricalAttenAvailable.Value, electricalAttenUi.Value,
                    enforceAutoAtten.Value, (PreAdjustAttenMethod)preAdjustAttenMethod.Value, preamp.Value, m_isAutoRangingEnabled);

            double retValue;
            if (attenOnNeed)
            {
                AttenCombinationType attenCombType = AttenParamFactory.GetAttenCombinationType(electricalAttenAvailable.Value, electricalAttenUi.Value,
                        enforceAutoAtten.Value, (PreAdjustAttenMethod)preAdjustAttenMethod.Value);
                retValue = this.DoAutoAttenuation(attenCombType);
                // The enforce flag is cleared only after DoAutoAttenuation returns, so its
                // forceCalc check still sees a forced request.
                enforceAutoAtten.Value = false;
            }
            else
            {
                retValue = DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            }
            return retValue;
        }

        /// <summary>
        /// Auto-Attenuator Setup and Acquisition
        /// </summary>
        /// <returns></returns>
        private double DoAutoAttenuation(AttenCombinationType attCombType)
        {
            // Instrument settings are read under the lock, but Operate, which acquires IQ data,
            // runs outside it.
            lock (DataObject.SyncRoot)
            {
                // setup auto attenuator
                this.m_autoAttenMop.CentFreq = this.m_txFrequency.Value;
                this.m_autoAttenMop.MAttenInitValue = DataDictionary.SafeGetValue<double>("Mechanical Atten");
                this.m_autoAttenMop.IfGainHigh = DataDictionary.SafeGetValue<bool>("IFGain");
                this.m_autoAttenMop.IfBw = (double)m_platformDB["MaxIFBW"];
                this.m_autoAttenMop.InfoBw = DataDictionary.SafeGetValue<double>("InfoBw");
                this.m_autoAttenMop.PeakToMeanRatio = DataDictionary.SafeGetValue<double>("Peak To Mean Ratio For Standard");
                this.m_autoAttenMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(DataDictionary, false);
            }
            // The search always uses IQ pairs, peak power search, a 0.005 s acquisition, no
            // dither, a full calculation and a measured peak-to-mean ratio.
            this.m_autoAttenMop.AcqDataType = AcquisitionDataType.IQPairs;
            this.m_autoAttenMop.PowerSearchMode = PowerSearchModeType.modePEAK;
            this.m_autoAttenMop.IqAcqTime = 0.005;
            this.m_autoAttenMop.AttenCombination = attCombType;
            this.m_autoAttenMop.IsDitherOn = false;
            this.m_autoAttenMop.IsPartialCalc = false;
            this.m_autoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;
            AutoAttenuator.AttenAndMaxPowerValueResult result = this.m_autoAttenMop.Operate();
            lock (DataObject.SyncRoot)
            {
                PreAdjustAttenMethod attMethod = DataDictionary.SafeGetValue<PreAdjustAttenMethod>("Pre-Adjust Atten");
                bool forceCalc = DataDictionary.SafeGetValue<bool>("_EnforceAutoAtten");
                // The computed electrical and mechanical values are stored unless the pre-adjust
                // method is Maximum, and a forced request overrides that exception. The peak power
                // is returned in every case.
                if (attMethod != PreAdjustAttenMethod.Maximum || forceCalc)
                {
                    IDoubleParameter autoCalcElecAttenValue = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
                    IDoubleParameter autoCalcMechAttenValue = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
                    autoCalcElecAttenValue.Value = result.EAttenValue;
                    autoCalcMechAttenValue.Value = result.MAttenValue;
                }
            }
            return result.PeakPower;
        }

        /// <summary>
        /// Follows the same pattern as AutoAtten for the RF input range. AttenParamFactory decides
        /// whether to range; if so, DoPowerRanging runs and the enforce flag is cleared. Otherwise
        /// the stored detected peak is returned.
        /// </summary>
        private double AutoPowerRanging()
        {
            Hashtable platformDb = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            IEnumParameter preAdjustAttenMethod = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            IBooleanParameter enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

            bool autoRangeOported = AttenParamFactory.AutoPowerRangingRequired(platformDb, enforceAutoAtten.Value,
                    (PreAdjustAttenMethod)preAdjustAttenMethod.Value, m_isAutoRangingEnabled);
            double retValue;
            if (autoRangeOported)
            {
                retValue = this.DoPowerRanging();
                enforceAutoAtten.Value = false;
            }
            else
            {
                retValue = DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            }
            return retValue;
        }

        /// <summary>
        /// Auto-Range Setup and Acquisition
        /// </summary>
        /// <returns></returns>
        private double DoPowerRanging()
        {
            AutoPowerRanging.AutoRangeResults autoRangeAnalysis;
            IDoubleParameter autoCalcRFInputPowerRange;
            lock (DataObject.SyncRoot)
            {
                // The ranging bandwidth is the smaller of the platform's MaxIFBW and the span, so
                // a 40 MHz MaxIFBW with a 100 MHz span gives 40 MHz.
                double bandwidth = Math.Min((double)m_platformDB["MaxIFBW"], m_span.Value);
                this.m_autoPowerRangingMop.GeneralSetup(MeasMode.WLAN, m_txFrequency.Value, 
                    DataDictionary.SafeGetValue<bool>("IFGain"), bandwidth);
                // RangeInDbm seeds the search's peak power. The peak found is stored in
                // AutoCalcRFInputPowerRange and also returned.
                this.m_autoPowerRangingMop.PeakPower = DataDictionary.SafeGetValue<double>("RangeInDbm");
            }

            autoRangeAnalysis = this.m_autoPowerRangingMop.Operate();
            autoCalcRFInputPowerRange =
                DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            autoCalcRFInputPowerRange.Value = autoRangeAnalysis.PeakPower;
            return autoRangeAnalysis.PeakPower;
        }

        /// <summary>
        /// Auto Fe Gain
        /// </summary>
        /// <returns></returns>
        private double AutoFeGain()
        {
            AssertUtil.DebugAssert("AutoFeGain", this.m_AutoFeGainMop != null,
                "m_AutoFeGainMop is null");
        
            // Reads center frequency, MaxIFBW, IF gain, info bandwidth and external gain under the
            // lock, then runs a 0.005 s IQ-pair acquisition outside it. The FE gain and multiport
            // adapter preamp state it finds are written back to their dictionary parameters, and
            // its peak power is returned.
            lock (DataObject.SyncRoot)
            {
                this.m_AutoFeGainMop.CentFreq = this.m_txFrequency.Value;
                this.m_AutoFeGainMop.IfBw = (double)m_platformDB["MaxIFBW"];
                this.m_AutoFeGainMop.IfGainHigh = DataDictionary.SafeGetValue<bool>("IFGain");
                this.m_AutoFeGainMop.InfoBw = DataDictionary.SafeGetValue<double>("InfoBw");
                this.m_AutoFeGainMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(DataDictionary, false);
            }
            this.m_AutoFeGainMop.AcqDataType = AcquisitionDataType.IQPairs;
            this.m_AutoFeGainMop.IqAcqTime = 0.005;
            double retValue;
            AutoFeGain.AutoRangeResults findResult = this.m_AutoFeGainMop.Operate();

            _ = findResult.RangeSuccess;
            this.m_FeGain.Value = findResult.FeGain;
            this.m_MPAdapterPreamp.Value = findResult.MpaPreAmpState;
            retValue = findResult.PeakPower;
            return retValue;
        }

        /// <summary>
        /// Copies acquisition time, attenuation, front-end gain, preamp, preselector offset and
        /// external attenuation to the FFT engine. Video decimation is fixed at auto with a value
        /// of 1, and the pre-filter is off.
        /// </summary>
        private void SetupFftAcqHandlerParameters()
        {
            m_fftMacMeas.AcquisitionTime = m_acquisitionTime.Value;
            m_fftMacMeas.VideoDecimationMode = AutoManual.Auto;
            m_fftMacMeas.VideoDecimation = 1;
            m_fftMacMeas.PreFilterEnable = PreFilterEnable.Off;
            m_fftMacMeas.ElecAttenuation = DDUtil.ExtractDoubleVal(_dataDictionary, "Electrical Atten");
            m_fftMacMeas.ElecAttBypass = DDUtil.ExtractBoolVal(_dataDictionary, "Electrical Atten Bypass");
            m_fftMacMeas.MechAttenuation = DDUtil.ExtractDoubleVal(_dataDictionary, "Mechanical Atten");

            m_fftMacMeas.FeGain = m_FeGain.Value;
            m_fftMacMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;

            // Preamp on with the HIGH band gives High, and on with any other band gives Low.
            // Preamp off gives Off.
            if (((IBooleanParameter)_dataDictionary.SafeGet("Internal Preamp")).Value)
            {
                if ((PreampBand)((IEnumParameter)_dataDictionary.SafeGet("Internal Preamp Band")).Value == PreampBand.HIGH)
                {
                    m_fftMacMeas.PreAmpMode = PreAmpMode.High;
                }
                else
                {
                    m_fftMacMeas.PreAmpMode = PreAmpMode.Low;
                }
            }
            else
            {
                m_fftMacMeas.PreAmpMode = PreAmpMode.Off;
            }
            m_fftMacMeas.PreSelectorOffset = DDUtil.ExtractDoubleVal(_dataDictionary, "Preselector Adjust");

            // External attenuation is the negated external gain value, so 10 from GetExtGainValue
            // becomes -10.
            m_fftMacMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(_dataDictionary, false);
        }
        
        /// <summary>
        /// Besides the data source settings shared with the IQ engine, the FFT engine also gets
        /// preselector use and low-band bypass here.
        /// </summary>
        private void SetupFftDiagAcqParams()
        {
            SimulationType simType =
                (SimulationType)DDUtil.ExtractEnumVal(_dataDictionary, "DiagAcq_PhysicsSourceSimulationType");
            string location = _dataDictionary.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
            LocationType locType =
                (LocationType)DDUtil.ExtractEnumVal(_dataDictionary, "DiagAcq_PhysicsSourceLocationType");

            m_fftMacMeas.DataSourceSimulationType = simType;
            m_fftMacMeas.DataSourceLocation = location;
            m_fftMacMeas.DataSourceLocationType = locType;

            if (m_commonIQAcq != null)
            {
                m_commonIQAcq.Variables["DataSourceSimulationType"].Value = simType;
                m_commonIQAcq.Variables["DataSourceLocation"].Value = location;
                m_commonIQAcq.Variables["DataSourceLocationType"].Value = locType;
            }

            m_fftMacMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(_dataDictionary);

            m_fftMacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(_dataDictionary);
        }

        /// <summary>
        /// Splits the span into equal-width IQ acquisitions that fit the platform's maximum info
        /// bandwidth. It sets the per-acquisition IF bandwidth, the count and the total span. It
        /// moves the first center left from the midpoint of start and stop so the acquisitions tile
        /// around that midpoint.
        /// </summary>
        private void SetupFftIFBwParameters()
        {
            double maxInfoBw = (double)m_platformDB["MaxInfoBWForIQMeas"];
            double infoBw = ((IFrequencyParameter)_dataDictionary.SafeGet("InfoBw")).Value;
            int acquisitionNum = 1;
            double new_center_frequency = (this.m_startFrequency.Value + this.m_stopFrequency.Value) / 2;

            double totalSpan = 320000000.0;
            // Exactly 320 MHz uses a fixed tiling for each maximum. With 80 MHz, five 72 MHz
            // pieces centred at c−144, −72, 0, +72 and +144 MHz cover c±180 MHz. Any other maximum
            // posts a settings conflict and returns before anything is written to the engine.
            if (m_span.Value == 320000000.0)
            {
                if (maxInfoBw == 40000000.0)            // For Platform with Max Instantaneous Bandwidth is equal to 40MHz
                {
                    infoBw = 36000000.0;            // 36.0 x 9 = 324.0
                    acquisitionNum = 9;
                    new_center_frequency -= (4 * infoBw);
                }
                else if (maxInfoBw == 80000000.0)       // For Platform with Max Instantaneous Bandwidth is equal to 80MHz
                {
                    infoBw = 72000000.0;            // 72.0 x 5 = 360.0
                    acquisitionNum = 5;
                    new_center_frequency -= (2 * infoBw);
                }
                else if (maxInfoBw == 160000000.0)      // For Platform with Max Instantaneous Bandwidth is equal to 160MHz
                {
                    infoBw = 120000000.0;           // 120.0 x 3 = 360.0
                    acquisitionNum = 3;
                    new_center_frequency -= (infoBw);
                }
                else        // Less 40MHz
                {
                    m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                        "Info BW needs to be at least 40MHz");
                    return;
                }
                totalSpan = 320090000.0;   // 320090000.0 = 36*9 + 9*10000; 9 = max(acquisitionNum) - 1; 10000 : FFT IFBW unit
            }
            else if (m_span.Value + 90000.0 <= maxInfoBw)   // 100000.0 - 10000.0 = 90000.0
            {
                // A span that still fits after adding 90 kHz uses one acquisition. For example, a
                // 20 MHz span gives a 20.09 MHz IF bandwidth and total span, with the centre
                // unchanged.
                infoBw = m_span.Value + 90000.0;        // 90000.0 = 9 * 10000, 10000 : FFT IFBW unit
                totalSpan = infoBw;
                acquisitionNum = 1;
            }
            else
            {
                // Wider spans add 2 MHz and split into 2, 4 or 8 equal pieces, using the fewest
                // that fit, and the first centre moves left by (n−1)/2 pieces. For example, a 100
                // MHz span with a 40 MHz maximum gives 102 MHz, which exceeds 80 but not 160, so 4
                // pieces of 25.5 MHz with the centre shifted by 38.25 MHz.
                totalSpan = m_span.Value + 2000000.0;
                if (totalSpan <= maxInfoBw * 2.0)
                {
                    infoBw = totalSpan / 2.0;
                    acquisitionNum = 2;
                    new_center_frequency -= (infoBw * 0.5);
                }
                else if (totalSpan <= maxInfoBw * 4.0)
                {
                    infoBw = totalSpan / 4.0;
                    acquisitionNum = 4;
                    new_center_frequency -= (infoBw * 1.5);
                }
                else
                {
                    infoBw = totalSpan / 8.0;
                    acquisitionNum = 8;
                    new_center_frequency -= (infoBw * 3.5);
                }
            }

            // Both the center and RF center frequencies are set to the first acquisition's centre.
            m_fftMacMeas.IFBW = infoBw;
            m_fftMacMeas.CenterFrequency = new_center_frequency;
            m_fftMacMeas.RFCenterFrequency = new_center_frequency;
            m_fftMacMeas.AcquisitionNumber = acquisitionNum;
            m_fftMacMeas.TotalSpan = totalSpan;

            m_fftMacMeas.ResolutionBW = m_rbw.Value;
            m_fftMacMeas.VideoBW = m_vbw.Value;

            double chanBW = ChanBW();
            m_fftMacMeas.ChanBW = chanBW;

            //Arbitrary Sample Rate
            if ((bool)m_platformDB["DIFB10MAvailable"] ||
                (bool)m_platformDB["WBDIFAvailable"])
            {
                // With a DIFB10M or WBDIF path, arbitrary sample rate is switched on only when the
                // IF path helper reports it; otherwise the engine's earlier setting stays.
                // Platforms with neither path get false.
                if (IFPathStateHelpers.IsArbitrarySampleRateAvailable)
                {
                    m_fftMacMeas.ArbitrarySampleRate = true;
                }
            }
            else
            {
                m_fftMacMeas.ArbitrarySampleRate = false;
            }

            m_fftMacMeas.IFTypeAuto = IFAutomationType.IFTypeAutoOff;
            m_fftMacMeas.TimeCorrections = (OnOff)((IEnumParameter)_dataDictionary["IFFlatnessOnOff"]).Value;
            ChannelFilterType channelFilterTypeToUse = ChannelFilterType.CFILter;

            // With WBDIF, an IF bandwidth above 25 MHz (such as 25.5 MHz) uses the fast IF with a
            // channel filter shape, and lower bandwidths use the narrow IF with an RBW shape.
            // Otherwise DIFB40M uses the wide IF, and anything else the narrow IF.
            if ((bool)m_platformDB["WBDIFAvailable"])
            {
                if (m_fftMacMeas.IFBW > 25000000.0)
                {
                    m_fftMacMeas.IFType = IFTypes.FASTIF;
                    m_fftMacMeas.ChannelFilterShape = EnumMappingUtils.MapChannelFilterTypeToMacChannelFilterShape(channelFilterTypeToUse);
                }
                else
                {
                    m_fftMacMeas.IFType = IFTypes.NARROWIF;
                    m_fftMacMeas.FilterShape = EnumMappingUtils.MapChannelFilterTypeToMacRBWType(channelFilterTypeToUse);
                }
            }
            else if ((bool)m_platformDB["DIFB40MAvailable"])
            {
                m_fftMacMeas.IFType = IFTypes.WIDEIF;
                m_fftMacMeas.ChannelFilterShape = EnumMappingUtils.MapChannelFilterTypeToMacChannelFilterShape(channelFilterTypeToUse);
            }
            else
            {
                m_fftMacMeas.IFType = IFTypes.NARROWIF;
                m_fftMacMeas.FilterShape = EnumMappingUtils.MapChannelFilterTypeToMacRBWType(channelFilterTypeToUse);
            }
            // The detector is passed unchanged. Trace types map to average types as in the sweep
            // setup, and unlisted values leave the engine's setting.
            m_fftMacMeas.DetectType = (Detector)m_DetectorType.Value;
            if (((TraceType)m_TraceType.Value).Equals(TraceType.Store))
            {
                m_fftMacMeas.AverageType = BriroDor.MAC.WlanIbspEnums.AverageTypeSelection.AverageTypeNone;
            }
            else if (((TraceType)m_TraceType.Value).Equals(TraceType.Min))
            {
                m_fftMacMeas.AverageType = BriroDor.MAC.WlanIbspEnums.AverageTypeSelection.AverageTypeMin;
            }
            else if (((TraceType)m_TraceType.Value).Equals(TraceType.Max))
            {
                m_fftMacMeas.AverageType = BriroDor.MAC.WlanIbspEnums.AverageTypeSelection.AverageTypeMax;
            }
            else if (((TraceType)m_TraceType.Value).Equals(TraceType.Average))
            {
                m_fftMacMeas.AverageType = BriroDor.MAC.WlanIbspEnums.AverageTypeSelection.AverageTypeAverage;
            }
        }
        
        private void SetupFftIFGain()
        {
            if (DDUtil.ExtractBoolVal(_dataDictionary, "IFGain"))
            {
                m_fftMacMeas.IFGain = 10.0;
            }
            else
            {
                m_fftMacMeas.IFGain = 0.0;
            }
        }

        private MeasurementInfo GetMeasurementInfo(string categoryName, string itemName,
          IBooleanParameter catEnable, IBooleanParameter itemEnable,
          UpdateDisplayTextHandler measNameDelegate,
          UpdateDisplayTextHandler resultDelegate,
          string[] refreshKeys, object appendix)
        {
            MeasurementInfo measInfor = new MeasurementInfo(categoryName, itemName);
            measInfor.CategoryEnableData = catEnable;
            measInfor.MeasEnableData = itemEnable;
            if (measNameDelegate != null)
            {
                measInfor.UpdateMeasNameHandler = measNameDelegate;
            }
            if (resultDelegate != null)
            {
                measInfor.UpdateResultHandler = resultDelegate;
            }
            if (appendix != null)
            {
                measInfor.Appendix = appendix;
            }
            if (refreshKeys != null)
            {
                measInfor.RefreshSummaryDisplayKeys = refreshKeys;
            }

            return measInfor;
        }

        private void MemoryLimitCheck()
        {
            double sampleRateFactor = 1.25;

            double samplesPerSec = m_fftMacMeas.IFBW * sampleRateFactor;
            double maxSamples = m_acquisitionTime.Value * samplesPerSec;

            if (maxSamples > 4e6)
            {
                _messageServiceRef.PostErrorMsg(ScpiStatusNumber.OutOfMemory, "Memory limit caused Data Acquisition to be truncated");
                double maxAcqTime = 3999998.0 / samplesPerSec;
                m_acquisitionTime.Value = maxAcqTime;
                m_fftMacMeas.AcquisitionTime = maxAcqTime;
            }
        }

        /// <summary>
        /// Index 0 and any unlisted index return the spectrum trace, 1 the channel powers and 2 the
        /// adjacent powers. The FFT manager answers for FFT, and every other method value is served
        /// by the sweep manager.
        /// </summary>
        private SAListValue UpdateMeasReadFetchData(int index)
        {
            if ((int)m_measMethod.Value == (int)MeasureMethod.FFT)
            {
                switch (index)
                {
                    case 0:
                    default:
                        return m_IbspFftResultsManager.SpecTrace.Value; // SPECtrum:DATA?
                    case 1:
                        return m_IbspFftResultsManager.DTTChanPowers.Value; // DTTChannelpowers
                    case 2:
                        return m_IbspFftResultsManager.AdjacentPowers.Value; // AdjacentPowers
                }
            }
            else    // (int)m_measMethod.Value == (int)MeasureMethod.Sweep
            {
                switch (index)
                {
                    case 0:
                    default:
                        return m_IbspSweepResultsManager.SpecTrace.Value;
                    case 1:
                        return m_IbspSweepResultsManager.DTTChanPowers.Value;
                    case 2:
                        return m_IbspSweepResultsManager.AdjacentPowers.Value;
                }
            }
        }
        #endregion // Private Methods

        #region Protected Methods
       
        /// <summary>
        /// Copies all MaxLength entries of BandPowers into a new array, and returns a single NaN
        /// when m_BandPowers is null.
        /// </summary>
        internal double[]  ScpiIndex1Results()
        {
            if (m_BandPowers != null)
            {
                double[] returnArray = new double[m_BandPowers.MaxLength];
                for (int i = 0; i < m_BandPowers.MaxLength; ++i)
                {
                    returnArray[i] = m_BandPowers.Value[i];
                }
                return returnArray;
            }
            else
            {
                return new double[1] { double.NaN };
            }
        }
        /// <summary>
        /// Builds a seven-element reply: channel number, reference power, the four maximum offset
        /// powers and the maximum exception count. Any power at or below -998 is reported as NaN,
        /// so -999 becomes NaN while -60.5 passes through.
        /// </summary>
        internal double[] ScpiIndex2Results()
        { 
            IIntParameter chanNumDataObject = this.DataDictionary.SafeGet<IIntParameter>("ChannelNum");
            int chanNumValue = chanNumDataObject.Value;
            double totalPower = 0;
            double powerInThePos1Channel = 0;
            double powerInTheNeg1Channel = 0;
            double powerInThePos2Channel = 0;
            double powerInTheNeg2Channel = 0;
            int maxNumOfExceptions = this.m_MaxNumOfExceptions.Value;

            if (this.m_TxRefPower.Value > -998)//1E+299
            {
                totalPower = this.m_TxRefPower.Value;
            }
            else
            {
                totalPower = Double.NaN;
            }
            if (this.m_MaxPos1TxPower.Value > -998)
            {
                powerInThePos1Channel = this.m_MaxPos1TxPower.Value;
            }
            else
            {
                powerInThePos1Channel = Double.NaN;
            }
            if (this.m_MaxNeg1TxPower.Value > -998)
            {
                powerInTheNeg1Channel = this.m_MaxNeg1TxPower.Value;
            }
            else
            {
                powerInTheNeg1Channel = double.NaN;
            }
            if (this.m_MaxPos2TxPower.Value > -998)
            {
                powerInThePos2Channel = this.m_MaxPos2TxPower.Value;
            }
            else
            {
                powerInThePos2Channel = Double.NaN;
            }
            if (this.m_MaxNeg2TxPower.Value > -998)
            {
                powerInTheNeg2Channel = this.m_MaxNeg2TxPower.Value;
            }
            else
            {
                powerInTheNeg2Channel = Double.NaN;
            }
            return new double[]{
			  chanNumValue, totalPower, powerInThePos1Channel, 
			  powerInTheNeg1Channel, powerInThePos2Channel, 
			  powerInTheNeg2Channel, maxNumOfExceptions };
        }
        /// <summary>
        /// Returns one entry per whole 8 MHz of span, as consecutive integers starting from a value
        /// computed from the start frequency. A 24 MHz span gives three values, and spans under 8
        /// MHz return a single NaN.
        /// </summary>
        internal double[] ScpiIndex3Results()
        {
            IFrequencyParameter startingFreq = this.DataDictionary.SafeGet<IFrequencyParameter>("StartFrequency");
            int bw2 = (int)((startingFreq.Value - 469450000.0) / (8000000.0));
            int bw4 = (int)(m_span.Value / 8000000.0);
            if (bw4 > 0)
            {
                double[] returnArray = new double[bw4];
                for (int i = 0; i < bw4; ++i)
                {
                    returnArray[i] = bw2++;
                }
                return returnArray;
            }
            else
            {
                return new double[1] { Double.NaN };
            }
        }
        
        /// <summary>
        /// Called when are all of the set points are measured.
        /// </summary>
        protected override void OnReady()
        {
            // Hands the current average state to the measurement state machine once all set points
            // have been measured.
            _measSM.AverageState = this._averageState.Value;

            if ((this._averageState.Value == true) &&
                (this._averageMode.Value == ExpRepeat.Exponential))
            {
                int cou = this._averageCounter.Value;
            }
        }

        /// <summary>
        /// Only the FFT results manager averages here.
        /// </summary>
        protected void DoAverage()
        {
            if ((MeasureMethod)m_measMethod.Value != MeasureMethod.Sweep)
            {
                m_IbspFftResultsManager.DoAverage();
            }
        }

        /// <summary>
        /// The limit test goes to the results manager for the current method, and values other than
        /// FFT use the sweep manager.
        /// </summary>
        protected void LimitTest()
        {
            if ((int)m_measMethod.Value == (int)MeasureMethod.FFT)
            {
                m_IbspFftResultsManager.DoLimitTest();
            }
            else
            {
                m_IbspSweepResultsManager.DoLimitTest();
            }
        }
        #endregion //Protected Methods

        /// <summary>
        /// Each read rebuilds its array through the matching ScpiIndex method, so callers always
        /// get a new copy.
        /// </summary>
        public double[] ScpiRes1
        {
            get
            {
                return this.ScpiIndex1Results();
            }
        }

        public double[] ScpiRes2
        {
            get
            {
                return this.ScpiIndex2Results();
            }
        }

        public double[] ScpiChannelNum
        {
            get
            {
                return this.ScpiIndex3Results();
            }
        }

#region Radio Device Restrictions
        /// <summary>
        /// Radio device restrictions (if applicable)
        /// </summary>
        protected override void AddRadioDeviceRestrictDepInfos()
        {
        }

        /// <summary>
        /// Radio device restrictions presets
        /// </summary>
        protected override void SetRadioDevicePresetValue()
        {
        }
#endregion
        #region Measurement Swap Handler
        protected override void SwappedIn()
        {
            // After the base swap-in, the valid microwave path settings are refreshed from the
            // platform's implemented-path table.
            base.SwappedIn();
            Hashtable microwavePathImplemented = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, microwavePathImplemented);
        }

        /// <summary>
        /// Keys passed to the shared frequency state factory as its exclusion table.
        /// </summary>
        private static Hashtable BuildExcludeList()
        {
            Hashtable excludeList = new Hashtable();
            excludeList.Add("Center Frequency UI", true);
            excludeList.Add("Frequency Offset", true);

            return excludeList;
        }

        /// <summary>
        /// Post Standard message
        /// Return value true means, hardware support the standard of user's choice
        /// return value false means, hardware doesn't support the selected standard
        /// </summary>
        /// <returns></returns>
        private bool PostStandardMessage()
        {
            // Only the 40, 80 and 160 MHz channel-bandwidth standards are accepted. Any other
            // standard replaces the spectrum, channel and adjacent power results with a single NaN
            // each, and sets both the no-result integrity bit and m_isAborted. An accepted
            // standard clears both.
            IEnumParameter w = DataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");

            if ((WLANRadioStandard)w.Value != WLANRadioStandard.WLAN_802_11_40MHzChBw &&
                (WLANRadioStandard)w.Value != WLANRadioStandard.WLAN_802_11_80MHzChBw &&
                (WLANRadioStandard)w.Value != WLANRadioStandard.WLAN_802_11_160MHzChBw)
            {
                SAListParameter<float> Spectrumtrace = (SAListParameter<float>)DataDictionary.SafeGet("SpectrumTrace");
                SAListParameter<double> dttchannel = (SAListParameter<double>)DataDictionary.SafeGet("DTTChanPowers");
                SAListParameter<double> adjacent = (SAListParameter<double>)DataDictionary.SafeGet("AdjacentPowers");

                Spectrumtrace.Value = new SAListValue<float>(new float[] { float.NaN });
                dttchannel.Value = new SAListValue<double>(new double[] { double.NaN });
                adjacent.Value = new SAListValue<double>(new double[] { double.NaN });

                m_messageService.SetStatusBit(StatusQuestionableIntegrity.NoResultAvailable, "Meas/Radio Std incompatibility");
                m_isAborted = true;
                return false;
            }
            else
            {
                m_messageService.ClearStatusBit(StatusQuestionableIntegrity.NoResultAvailable, "Meas/Radio Std incompatibility");
                m_isAborted = false;
                return true;
            }
        }

        /// <summary>
        /// Get Channel BW according to Radio Std
        /// </summary>
        /// <returns></returns>
        private double ChanBW()
        {
            // Returns 6 MHz by default, 7 MHz for the 80 MHz standard and 8 MHz for the 160 MHz
            // standard, so the 40 MHz standard yields 6 MHz. Both engines' ChanBW and the default
            // sweep set-point count use this value.
            IEnumParameter w = DataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
            double chanBW = 6.0e6;

            if ((WLANRadioStandard)w.Value == WLANRadioStandard.WLAN_802_11_80MHzChBw)
            {
                chanBW = 7.0e6;
            }
            else if ((WLANRadioStandard)w.Value == WLANRadioStandard.WLAN_802_11_160MHzChBw)
            {
                chanBW = 8.0e6;
            }
            return chanBW;
        }
        #endregion
    }
}
