/*
 * Runs the WLAN modulation-analysis (EVM) measurement. It binds parameters from DataDictionary,
 * registers dependency infos, and drives an EVM MAC and an FFT/SEM MAC through the base class's
 * setup, acquisition and process states. ConstructRelationWithMac must run before setup or
 * PrepareResources, because both use the MACs, setup helpers and results generator it builds.
 * Post-processing handlers set flags such as m_NeedReprocess or m_segmentchanged and signal
 * Complete. OnProcessResults then reprocesses captured data, runs the results generator and limit
 * test, and walks the remaining bursts to fill the average. UpdateMeasReadFetchData maps SCPI
 * fetch indices to result vectors, returning -999 when a result does not apply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Interop;
using System.Linq;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Dca.Hooks;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Graph.DrawEngine;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.WLANMeasUtil;
using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.Utils;
using BriroDor.Types;
using Xsa.Measurement.Core;
using CaptureBufferEnums = BriroDor.MAC.CaptureBufferEnums;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// Measurement object that also serves IQ capture. StoreRawdataToCaptureBuffer copies the last
    /// EVM acquisition into the parent application's capture buffer. OnSetup in Waveform
    /// data-source mode hands that buffer back to the EVM MAC, so stored IQ data can be analysed
    /// again without a new acquisition.
    /// </summary>
    public class WlanEvmMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        /// <summary>
        /// Signatures for the ImmediateAction callbacks created in GetObjectReference:
        /// m_doAutoLeveling wraps DoAutoLeveling and m_doAutoBestEvm wraps DoAutoBestEVM.
        /// </summary>
        private delegate void AutoLevelingDelegate();
        private delegate void AutoBestEvmDelegate();
        /// <summary>
        /// Lock object exposed as SyncRoot. Result generation and average-counter updates in
        /// OnProcessResults and DoMultiBurstLoop hold it, and the measurement-result serializer is
        /// constructed with the same object. Writes of settings onto the MAC use
        /// DataObject.SyncRoot instead, so these are two separate locks.
        /// </summary>
        private object m_lock = new object();
        IMessageService m_messageService;
        #region Members

        protected Hashtable m_platformDB;
        /// <summary>
        /// Records whether the last results pass used a valid burst. OnProcessResults clears it
        /// when a burst is dropped as invalid in ignore mode. DoMultiBurstLoop sets it again when
        /// it accepts a burst. If it is still false after the loop in ignore mode, a results pass
        /// is forced anyway.
        /// </summary>
        private bool isValidBurstFound = true;

        /// <summary>
        /// Immediate actions behind the auto-level and best-EVM SCPI commands. GetObjectReference
        /// attaches each command only on platforms that pass its availability check, so the action
        /// object can exist with no SCPI path.
        /// </summary>
        private ImmediateAction m_doAutoLeveling;
        private ImmediateAction m_doAutoBestEvm;
        /// <summary>
        /// EVM engine that acquires and demodulates IQ data. PrepareResources subscribes its
        /// Completed event to OnMacCompleted, and ReleaseResources unsubscribes it.
        /// </summary>
        protected WlanEvmMac m_macMeas;
        /// <summary>
        /// Built by CreateSetupMacInstance from all MAC helpers. OnSetup calls
        /// SetMacParametersOnSetup on it before taking the data lock.
        /// </summary>
        SetupMac m_setupMac = null;
        /// <summary>
        /// Spectrum engine used when FFT SEM is enabled. When OnAcquisition starts it first, its
        /// FftSpectrumCompleted event runs OnFftSpectrumCompleted, which then starts the EVM MAC.
        /// </summary>
        protected WlanFftSemMac m_fftSemMac;
        protected IBooleanParameter m_fftSemEnabled;
        ITimeParameter m_fftSemAcqTime;
        private IBooleanParameter m_fftObwEnabled;
        private IBooleanParameter m_flatnessEnabled;
        private IBooleanParameter m_expandingScpiResults;
        /// <summary>
        /// Built by CreateAutoLeveling on the IQ sync engine and passed to SetupMac; it stays null
        /// when no sync engine exists.
        /// </summary>
        protected AutoLeveling m_autoLeveling;
        private bool m_isAutoAttenEquipped = true;
        /// <summary>
        /// One SetupAssistant per MAC. ConstructRelationWithMac adds amplitude-correction and
        /// power-range operations to both. OnSetup runs each assistant immediately before the
        /// matching MAC's Setup call.
        /// </summary>
        SetupAssistant m_setupAssistantMac = null;
        SetupAssistant m_setupAssistantFftSemMac = null;

        private IRelativeAmplitudeParameter m_upperLimitA;
        private IRelativeAmplitudeParameter m_upperLimitB;
        private IRelativeAmplitudeParameter m_lowerLimitA;
        private IRelativeAmplitudeParameter m_lowerLimitB;
        IDoubleParameter m_occPctPower;

        // results generator
        protected ResultsGenerator m_ResultsGenerator;

        /// <summary>
        /// Set by OnMacCompleted and cleared by OnAbort. OnProcessResults generates results and
        /// runs the burst loop only while it is true. A Complete signalled before any acquisition
        /// can still push settings and reprocess, but it produces no results.
        /// </summary>
        private bool m_didAcquisition;
        /// <summary>
        /// Set by RestartCalculateAndProcessResults and CarrEstimationCalculateProcess.
        /// OnProcessResults copies every demodulation setting onto the MAC, calls ReprocessResults,
        /// passes the flag to ResultsGenerator.Go as its second argument, and clears it.
        /// </summary>
        private bool m_NeedReprocess;
        /// <summary>
        /// Set when the segment number changes. It triggers the same settings push and reprocess as
        /// m_NeedReprocess, and is passed to ResultsGenerator.Go as the first argument.
        /// </summary>
        private bool m_segmentchanged;
        /// <summary>
        /// When true, OnProcessResults raises YAutoScalingRequested after generating results and
        /// then clears the flag. OnSetup and carrier IQ estimation changes set it, so autoscaling
        /// happens once per such event.
        /// </summary>
        private bool m_fireScaleEvent;
        /// <summary>
        /// True from OnAcquisition until the first DoMultiBurstLoop call after it, which uses the
        /// flag to read the burst count of the new capture exactly once.
        /// </summary>
        private bool m_newAcqisition;

        /// <summary>
        /// m_currentBurstNumber holds the number of bursts found in the current capture, taken from
        /// SetBurstNumber. m_currentBurstCounter counts bursts already processed. OnAcquisition
        /// resets both to 0.
        /// </summary>
        private int m_currentBurstNumber = 0;
        private int m_currentBurstCounter = 0;

        // Multi-Burst.
        private IBooleanParameter m_ignoreInvalidBurst;

        // Vsa common iq acq
        protected IMacSyncEngine m_commonIQAcq;

        /// <summary>
        /// Its UpdateDiagAcqData event is routed to DoAbortAndRestart in InitializeEvents, so
        /// diagnostic acquisition changes restart the measurement.
        /// </summary>
        private DiagAcqParamEventHandlers m_diagAcqParamsEvents;
        protected IFrequencyParameter m_centerFreq = null;
        IFrequencyParameter m_infoBw = null;
        protected IEnumParameter m_radioStd = null;
        private IEnumParameter m_ifGainState;
        private IBooleanParameter m_ifGainBwcc;
        private IBooleanParameter m_ifGainAutoState;
        /// <summary>
        /// FE gain helper built only when IoUtils.AutoFeGainAvailable() holds and a sync engine
        /// exists; otherwise it is passed to SetupMac as null.
        /// </summary>
        protected AutoFeGain m_AutoFeGainMop = null;
        protected AutoAttenuator m_autoAttenMop;
        private IRelativeAmplitudeParameter m_totalAttenuation;
        private IEnumParameter m_optAttenMinClip;
        private IBooleanParameter m_enforceAutoAtten;

        /// <summary>
        /// Starts true so no change handler reprocesses before the first OnSetup. OnSetup clears it
        /// and OnAbort sets it again. It is volatile because the change handlers and
        /// OnProcessResults read it without a lock.
        /// </summary>
        protected volatile bool m_isAborted = true;
        /// <summary>
        /// Power-ranging helper built only when IoUtils.RFInputPowerRangingAvailable holds and a
        /// sync engine exists; it may reach SetupMac as null.
        /// </summary>
        protected AutoPowerRanging m_AutoPowerRangingMop = null;
        protected AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults = default;
        protected IRelativeAmplitudeParameter m_mixerLevelOffset = null;
        /// <summary>
        /// Best-EVM, attenuator and radio-standard detection helpers are built whenever the IQ sync
        /// engine exists. The power-ranging detection variant also needs RF input power ranging.
        /// </summary>
        protected AutoBestEvm m_autoBestEvmMop;
        protected RadioStdAutoDetection m_radioStdAutoDetectionMop;
        protected RadioStdAutoDetectionPowerRanging m_radioStdAutoDetectionPowerRangingMop;
        private IBooleanParameter m_radioStdAutoDetectionAvailable;
        /// <summary>
        /// Volatile results flag, read and written through IsResultsUpdated. It is set true after
        /// each accepted results pass and false when a burst is dropped as invalid.
        /// </summary>
        private volatile bool m_IsResultsUpdated = false;
        /// <summary>
        /// View enum and view number kept in step with each other by ViewEnumDepInfo and
        /// ViewNumDepInfo in InitializeDRSpecific.
        /// </summary>
        protected IEnumParameter m_viewSwitch;
        protected IIntParameter m_viewSwitchNum;
        private IBooleanParameter m_internalPreampState;
        private IEnumParameter m_signalInput;
        private IEnumParameter m_inputCoupling;
        private IEnumParameter m_refOscSrc;
        private IFrequencyParameter m_refFreq;
        private IEnumParameter m_dataSource;
        /// <summary>
        /// Tells OnSetup whether the application's capture buffer may be handed to the EVM MAC in
        /// Waveform mode. When it is false the MAC gets no buffer.
        /// </summary>
        private IBooleanParameter m_isCaptureBufferValid;

        /// <summary>
        /// Rate and modulation EVM limits. Each one's ValueChanged goes to OnLimit_ValueChanged,
        /// which re-runs results and the limit test on existing data without a new acquisition.
        /// </summary>
        private IRelativeAmplitudeParameter m_Limit6MRmsEvm = null;
        private IRelativeAmplitudeParameter m_Limit9MRmsEvm = null;
        private IRelativeAmplitudeParameter m_Limit12MRmsEvm = null;
        private IRelativeAmplitudeParameter m_Limit18MRmsEvm = null;
        private IRelativeAmplitudeParameter m_Limit24MRmsEvm = null;
        private IRelativeAmplitudeParameter m_Limit36MRmsEvm = null;
        private IRelativeAmplitudeParameter m_Limit48MRmsEvm = null;
        private IRelativeAmplitudeParameter m_Limit54MRmsEvm = null;
        private IDoubleParameter m_LimitFreqError = null;
        private IDoubleParameter m_LimitClockError = null;
        private IRelativeAmplitudeParameter m_LimitIQOffset = null;
        private IRelativeAmplitudeParameter m_LimitBpskR1B2RmsEvm = null;
        private IRelativeAmplitudeParameter m_LimitQpskR1B2RmsEvm = null;
        private IRelativeAmplitudeParameter m_LimitQpskR3B4RmsEvm = null;
        private IRelativeAmplitudeParameter m_Limit16QamR1B2RmsEvm = null;
        private IRelativeAmplitudeParameter m_Limit16QamR3B4RmsEvm = null;
        private IRelativeAmplitudeParameter m_Limit64QamR2B3RmsEvm = null;
        private IRelativeAmplitudeParameter m_Limit64QamR3B4RmsEvm = null;
        private IRelativeAmplitudeParameter m_Limit64QamR5B6RmsEvm = null;
        private IRelativeAmplitudeParameter m_Limit256QamR3B4RmsEvm = null;
        private IRelativeAmplitudeParameter m_Limit256QamR5B6RmsEvm = null;
        private IRelativeAmplitudeParameter m_LimitRfCarrSuppress = null;
        private IDoubleParameter m_LimitRmsEvm = null;
        private IDoubleParameter m_Limit1000ChipsEvm = null;
        /// <summary>
        /// 11ax per-MCS limit arrays. Every element gets the limit handler, and each
        /// LimitAxListDepInfo couples one list parameter to its plain and DCM array.
        /// </summary>
        private IRelativeAmplitudeParameterArray m_LimitAxTriggerBasedMcs7RmsEvmArray = null;
        private IRelativeAmplitudeParameterArray m_LimitAxTriggerBasedRmsEvmArray = null;
        private IRelativeAmplitudeParameterArray m_LimitAxCommonRmsEvmArray = null;
        private IRelativeAmplitudeParameterArray m_LimitAxTriggerBasedMcs7DcmRmsEvmArray = null;
        private IRelativeAmplitudeParameterArray m_LimitAxTriggerBasedDcmRmsEvmArray = null;
        private IRelativeAmplitudeParameterArray m_LimitAxCommonDcmRmsEvmArray = null;
        private IAmplitudeParameter m_MaxPowerOfMcs7 = null;
        private IIntParameter m_AxTriggerBasedMcs = null;
        private IListParameter m_LimitAxTriggerBasedMcs7List = null;
        private IListParameter m_LimitAxTriggerBasedList = null;
        private IListParameter m_LimitAxCommonList = null;
        /// <summary>
        /// From here to m_internalSubCarrierSel, most settings are copied onto the MAC in
        /// OnProcessResults whenever a reprocess or segment change is pending. Their change
        /// handlers decide whether that happens.
        /// </summary>
        private IEnumParameter m_SubCarrierSel = null;
        private IIntParameter m_SubCarrierNum = null;
        private IBooleanParameter m_SymbolTimeAdjustAuto = null;
        private IDoubleParameter m_SymbolTimeAdjust = null;
        private IBooleanParameter m_TrkAmplitude = null;
        private IBooleanParameter m_TrkTiming = null;
        private IEnumParameter m_TrkMode = null;
        private IBooleanParameter m_TrkPhase = null;
        private IEnumParameter m_EqTraining = null;
        private IBooleanParameter m_IQNormalize = null;
        private IEnumParameter m_MirrorFreq = null;
        private IBooleanParameter m_TrackPhase = null;
        private IEnumParameter m_segmentNum = null;
        private IBooleanParameter m_CarrIQEst = null;
        private IBooleanParameter m_OfdmEnableDeocde = null;
        private IBooleanParameter m_RuAllocationAuto = null;
        private IBooleanParameter m_SymClkErrCompensate = null;
        private IBooleanParameter m_SmoothEqFilter = null;
        private IIntParameter m_SmoothEqFiltLen = null;
        private IBooleanParameter m_fofdmEqUseLLtf = null;
        private IBooleanParameter m_IqCompensation = null;
        private IBooleanParameter m_IqGainImbalanceCompensation = null;
        private IBooleanParameter m_IqQuadratureCompensation = null;
        private IBooleanParameter m_IqTimeSkewCompensation = null;
        /// <summary>
        /// Mirror of the subcarrier selection. OnProcessResults writes it right after the MAC's
        /// OFDMSubcarrierSel, in the same locked block.
        /// </summary>
        private IEnumParameter m_internalSubCarrierSel = null;
        protected WlanEVMMarkerDataHandler m_markerDataHandler = null;
        #endregion

        #region Constructor and Setup
        protected StateFactoryManager _factoryManager = null;
        private PreselectorParamEvents _preselectorEvents = null;
        private TriggerParamEvents _triggerParamEvents = null;

        private IEnumParameter m_acMimoUsgType;
        private IEnumParameter m_acUserSel;
        private IEnumParameter m_acFreqSync;
        private IEnumParameter m_Ofdm11acStdMode;

        private IBooleanParameter m_adcDitherState = null;
        /// <summary>
        /// 11ax configuration-file serializer. It is registered under Config11ax and also used
        /// directly by DoImportFile and DoExportFile.
        /// </summary>
        public Wlan11axConfigSerializer m_Wlan11axConfigSerializer = null;

        #region unused tone error
        /// <summary>
        /// Unused-tone-error vectors and the active RU index. GetUnusedToneErrorResults reads them
        /// to build the SCPI unused-tone table.
        /// </summary>
        private SAListParameter<bool> m_unusedToneErrorFailIndicatorV;
        private SAListParameter<float> m_unusedToneErrorV;
        private SAListParameter<float> m_unusedToneErrorLimitMaskV;
        private SAListParameter<float> m_unusedToneErrorMarginV;
        private IntParameter m_activeRuIndex;
        #endregion

        /// <summary>
        /// Maps each view display name to its enable predicate. InstallViewEnableHandlers attaches
        /// an entry only to a view whose Name equals the key exactly, so a renamed view silently
        /// loses its predicate.
        /// </summary>
        private readonly Dictionary<string, Func<bool>> _viewEnableFuncs;

        /// <summary>
        /// Returns m_lock, not DataObject.SyncRoot. Callers that lock on it are serialized with
        /// result generation, but not with the MAC settings writes in OnSetup and OnProcessResults.
        /// </summary>
        public object SyncRoot
        {
            get { return m_lock; }
        }

        public bool IsNewAcqisition
        {
            get { return m_newAcqisition; }
        }

        public bool IsIgnoreInvalidBurst
        {
            get { return m_ignoreInvalidBurst.Value; }
        }

        /// <summary>
        /// False only when ConstructRelationWithMac cannot create the IQ sync engine. It is true
        /// otherwise, including before that method has run.
        /// </summary>
        public bool IsAutoAttenEquipped
        {
            get { return m_isAutoAttenEquipped; }
        }

        /// <summary>
        /// Writable from outside. This class sets it true after each accepted results pass and
        /// false when a burst is dropped as invalid.
        /// </summary>
        public bool IsResultsUpdated
        {
            get { return m_IsResultsUpdated; }
            set { m_IsResultsUpdated = value; }
        }

        /// <summary>
        /// The order matters. ScpiName is set first because Initialize and
        /// CreateMeasReadFetchInstance build SCPI paths from it. Initialize fills the parameter
        /// fields that later steps use. The serializers follow because they read DataDictionary,
        /// ScpiName and SyncRoot. The view predicate map is built last; it is only consulted when
        /// ConnectEvents calls InstallViewEnableHandlers.
        /// </summary>
        public WlanEvmMeasurement(string name, string strScpiName, IApplication parent, MeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            ScpiName = strScpiName;
            DisplayName = "Modulation|Analysis";
            HelpContext = 46300;
            m_platformDB = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            m_isAborted = true;
            m_didAcquisition = false;
            Initialize();
            CreateMeasReadFetchInstance();
            InitializeMeasResultSerializer();
            InitializeCaptureBufferSerializer();
            Initialize11axConfigurationSerializer();
            // Set up view enable func handlers
            _viewEnableFuncs = new Dictionary<string, Func<bool>>
            {
                {"IQ Error", IsIQErrorViewEnabled},
                {"OFDM EVM", IsOfdmEvmViewEnabled},
                {"Burst Info & HT-SIG Info", IsBurstInfoViewEnabled},
                {"Preamble Frequency Error", IsPreambleFreqErrorViewEnabled},
                {"IQ Impairments", IsIQImpairmentsViewEnabled},
                {"User Information Summary", IsUserInformationSummaryViewEnabled},
                {"Unused Tone Error", IsUnusedToneErrorViewEnabled},
            };
        }
        #region Create measure read fetch instance
        /// <summary>
        /// Virtual, so subclasses can supply their own fetch handler. The handler gets
        /// UpdateMeasReadFetchData as the callback that turns a result index into data.
        /// </summary>
        protected virtual void CreateMeasReadFetchInstance()
        {
            _measReadFetch = new MeasReadFetch(ScpiName, 35, true, UpdateMeasReadFetchData);
        }
        #endregion

        /// <summary>
        /// GetObjectReference reads parameters by key after the factories are registered.
        /// InitializeDR and InitializeEvents then use the fields it filled, such as
        /// m_ifGainAutoState and m_signalInput, and would meet null fields if run earlier.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _viewAdapter.InitializeDisplayTitle("Modulation Analysis", MeasurementViewAdapter.DisplayTitleScpi.ModAnalysis);
            CreateStateFactories();
            GetObjectReference();
            InitializeDR();
            InitializeEvents();
        }

        /// <summary>
        /// Virtual, so subclasses can change trigger support. MeasConfig.SupportBBIQ decides
        /// whether the baseband IQ trigger extender is included.
        /// </summary>
        protected virtual TriggerParamFactory CreateTriggerParamFactoryInstance()
        {
            return new TriggerParamFactory(DataDictionary, ScpiName,
                true, // support trigger specific default
                true, // support Trigger to Frame View
                MeasConfig.SupportBBIQ, // support BbIqTriggerExtender
                new TriggerSource[1],
                PeriodTrigSyncSource.MeasInterval, //Periodic Timer Sync Source default value set to Measurement Interval
                false, //isIsPeriodicTimerSyncSourceEnabled
                true, //addEvent
                false); //isRFBurstSquelcherRequired
        }

        /// <summary>
        /// Registers the state factories for this measurement; the ActiveIFDB entry is stored
        /// before any factory is added. The platform database entries for RF burst and periodic
        /// timer are unboxed straight to bool, so both keys must exist with boolean values. The IF
        /// path selection factory is added only when the parent dictionary has no IFPathMode.
        /// </summary>
        protected void CreateStateFactories()
        {
            _dataDictionary["ActiveIFDB"] = new ActiveIFDatabase(_dataDictionary, IFPathSelection.Wide, MeasConfig.SupportAuxWB);
            _factoryManager = new StateFactoryManager(DataDictionary, ScpiExtender);
            _factoryManager.Add(new DiagAcqParamFactory(DataDictionary, ScpiName, null), true);
            m_diagAcqParamsEvents = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);
            _factoryManager.Add(CreateTriggerParamFactoryInstance(), true);
            Hashtable platformDB = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Set trigger support
            bool hasRFBurstTrig = (bool)platformDB["RFBurst Trigger Available"];
            // Each flag tells the trigger utilities whether that source may be offered for this
            // measurement.
            bool hasPeriodicTimer = (bool)platformDB["Periodic Timer Available"];
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.RFBurst, hasRFBurstTrig);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Periodic, hasPeriodicTimer);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
            _factoryManager.Add(new AttenParamFactory(DataDictionary), true);
            _factoryManager.Add(new FeGainStateFactory(DataDictionary), true);
            // Mechanical-attenuator auto use is forced off, both its default and its current
            // value, after the attenuation factory has been registered.
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;
            _factoryManager.Add(new PreselectorParamStateFactory(DataDictionary), true);
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

            _factoryManager.Add(new MicrowavePathStateFactory(DataDictionary, false, true, true), true);
            if (!_dataDictionary.Parent.Contains("IFPathMode"))
            {
                _factoryManager.Add(new IFPathSelectionStateFactory(_dataDictionary, false), true);
            }
            _factoryManager.Add(new BBIQRangeParamFactory(_dataDictionary, false, "EVM"), true);
            _factoryManager.Add(new StateFactoryWlanCenterFreqParameter(DataDictionary), true);
            _factoryManager.Add(new SenseStateFactory(DataDictionary, ScpiName), true);
            _factoryManager.Add(new CalcStateFactory(DataDictionary, ScpiName), true);
            CreateDisplayIntances();
            _factoryManager.Add(new ResultStateFactory(), true);
            _factoryManager.Add(new HTSigStateFactory(), true);
            _factoryManager.Add(new TraceResultStateFactory(), true);
            _factoryManager.Add(new InternalDataObjStateFactory(), true);
            CreateMarkerIntances();
        }

        /// <summary>
        /// Virtual hook; subclasses may register different display and view-select factories.
        /// </summary>
        protected virtual void CreateDisplayIntances()
        {
            _factoryManager.Add(new DisplayStateFactory(ScpiName), true);
            _factoryManager.Add(new ViewSelectStateFactory(DataDictionary, ScpiName), true);

        }

        /// <summary>
        /// The handler is built first because the marker state factory takes it. Initialize runs
        /// only after the factory has been added.
        /// </summary>
        protected virtual void CreateMarkerIntances()
        {
            m_markerDataHandler = new WlanEVMMarkerDataHandler(WlanEVMMarkerDataHandler.MARKER_NUM, DataDictionary);
            _factoryManager.Add(new WlanEVMMarkerStateFactory(this,
                                                            WlanEVMMarkerDataHandler.MARKER_NUM,
                                                            m_markerDataHandler,
                                                            MarkerTrace.Polar), true);
            m_markerDataHandler.Initialize();
        }
        #endregion

        #region Member Dispose
        /// <summary>
        /// The EVM MAC, FFT/SEM MAC and IQ sync engine are disposed only on explicit disposal, but
        /// the references are cleared in both cases before the base class runs. The sync engine is
        /// disposed through an IDisposable cast.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_macMeas != null)
                {
                    m_macMeas.Dispose();
                }
                if (m_fftSemMac != null)
                {
                    m_fftSemMac.Dispose();
                }
                if (m_commonIQAcq != null)
                {
                    (m_commonIQAcq as IDisposable).Dispose();
                }
            }
            m_macMeas = null;
            m_fftSemMac = null;
            m_commonIQAcq = null;

            base.Dispose(disposing);
        }
        #endregion

        #region Common Parameters
        /// <summary>
        /// Copies parameter references from DataDictionary into fields and configures averaging.
        /// The count ranges from 1 to 10000 with default 10 and step 1. Exponential averaging is on
        /// by default. All three settings are saved as system settings with SCPI under
        /// [:SENSe]:&lt;ScpiName&gt;:AVERage.
        /// </summary>
        protected virtual void GetObjectReference()
        {
            _averageMode = DataDictionary.SafeGet<IExpRepeatParameter>("Average Mode");
            _averageState = DataDictionary.SafeGet<IBooleanParameter>("Average State");
            _averageNumber = DataDictionary.SafeGet<IIntParameter>("Average Number");
            _averageCounter = DataDictionary.SafeGet<IIntParameter>("Average Counter");
            _averageNumber.DisplayName = "Avg/Hold Number";
            _averageNumber.MaxValue = 10000;
            _averageNumber.MinValue = 1;
            _averageNumber.DefaultValue = 10;
            _averageNumber.Value = _averageNumber.DefaultValue;
            _averageNumber.RpgProvider = new ConstantStepProvider(1);
            _averageNumber.StepProvider = new ConstantStepProvider(1);
            _averageNumber.SaveRecallType = SaveRecallType.SystemSetting;
            ScpiExtender.SetScpiCommand(_averageNumber, "[:SENSe]:" + ScpiName + ":AVERage:COUNt");
            ScpiExtender.SetScpiQuery(_averageNumber, "[:SENSe]:" + ScpiName + ":AVERage:COUNt");
            _averageCounter.MaxValue = _averageNumber.MaxValue;
            _averageCounter.SaveRecallType = SaveRecallType.Volatile;
            // The counter gets null for both command and query, so it has no SCPI path. It is also
            // volatile and limited to the count's maximum.
            ScpiExtender.SetScpiCommand(_averageCounter, null);
            ScpiExtender.SetScpiQuery(_averageCounter, null);
            _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Expavg;
            _averageMode.Value = ExpRepeatParameter.ExpRepeat.Expavg;
            _averageMode.SaveRecallType = SaveRecallType.SystemSetting;
            ScpiExtender.SetScpiCommand(_averageMode, "[:SENSe]:" + ScpiName + ":AVERage:TCONtrol");
            ScpiExtender.SetScpiQuery(_averageMode, "[:SENSe]:" + ScpiName + ":AVERage:TCONtrol");
            _averageState.DefaultValue = true;
            _averageState.Value = true;
            _averageState.SaveRecallType = SaveRecallType.SystemSetting;
            ScpiExtender.SetScpiCommand(_averageState, "[:SENSe]:" + ScpiName + ":AVERage[:STATe]");
            ScpiExtender.SetScpiQuery(_averageState, "[:SENSe]:" + ScpiName + ":AVERage[:STATe]");

            // Limit references from here on are subscribed to OnLimit_ValueChanged in
            // InitializePostProcessEvents. A null lookup would throw there.
            m_Limit6MRmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit6MRmsEvm);
            m_Limit9MRmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit9MRmsEvm);
            m_Limit12MRmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit12MRmsEvm);
            m_Limit18MRmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit18MRmsEvm);
            m_Limit24MRmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit24MRmsEvm);
            m_Limit36MRmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit36MRmsEvm);
            m_Limit48MRmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit48MRmsEvm);
            m_Limit54MRmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit54MRmsEvm);
            m_LimitFreqError = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.LimitFreqError);
            m_LimitClockError = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.LimitClockError);
            m_LimitIQOffset = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LimitIQOffset);
            m_LimitBpskR1B2RmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LimitBpskR1B2RmsEvm);
            m_LimitQpskR1B2RmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LimitQpskR1B2RmsEvm);
            m_LimitQpskR3B4RmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LimitQpskR3B4RmsEvm);
            m_Limit16QamR1B2RmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit16QamR1B2RmsEvm);
            m_Limit16QamR3B4RmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit16QamR3B4RmsEvm);
            m_Limit64QamR2B3RmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit64QamR2B3RmsEvm);
            m_Limit64QamR3B4RmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit64QamR3B4RmsEvm);
            m_Limit64QamR5B6RmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit64QamR5B6RmsEvm);
            m_Limit256QamR3B4RmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit256QamR3B4RmsEvm);
            m_Limit256QamR5B6RmsEvm = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Limit256QamR5B6RmsEvm);
            m_LimitRfCarrSuppress = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LimitRfCarrSuppress);
            m_LimitRmsEvm = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.LimitRmsEvm);
            m_Limit1000ChipsEvm = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.LimitChipsEvm);
            m_LimitAxCommonDcmRmsEvmArray = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxCommonDcmRmsEvmArray);
            m_LimitAxCommonRmsEvmArray = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxCommonRmsEvmArray);
            m_LimitAxTriggerBasedDcmRmsEvmArray = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxTriggerBasedDcmRmsEvmArray);
            m_LimitAxTriggerBasedMcs7DcmRmsEvmArray = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxTriggerBasedMcs7DcmRmsEvmArray);
            m_LimitAxTriggerBasedMcs7RmsEvmArray = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxTriggerBasedMcs7RmsEvmArray);
            m_LimitAxTriggerBasedRmsEvmArray = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.LimitAxTriggerBasedRmsEvmArray);
            m_MaxPowerOfMcs7 = DataDictionary.SafeGet<IAmplitudeParameter>(NameStrings.MaxPowerofMcs7);
            m_AxTriggerBasedMcs = DataDictionary.SafeGet<IIntParameter>(NameStrings.AxTriggerBasedMcs);
            m_LimitAxTriggerBasedMcs7List = DataDictionary.SafeGet<IListParameter>(NameStrings.LimitAxTriggerBasedMcs7List);
            m_LimitAxTriggerBasedList = DataDictionary.SafeGet<IListParameter>(NameStrings.LimitAxTriggerBasedList);
            m_LimitAxCommonList = DataDictionary.SafeGet<IListParameter>(NameStrings.LimitAxCommonList);
            m_SubCarrierSel = DataDictionary.SafeGet<IEnumParameter>(NameStrings.SubCarrierSel);
            m_SubCarrierNum = DataDictionary.SafeGet<IIntParameter>(NameStrings.SubCarrierNum);
            m_SymbolTimeAdjustAuto = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.SymbolTimeAdjustAuto);
            m_SymbolTimeAdjust = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SymbolTimeAdjust);
            m_TrkAmplitude = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.TrkAmplitude);
            m_TrkTiming = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.TrkTiming);
            m_TrkPhase = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.TrkPhase);
            m_TrkMode = DataDictionary.SafeGet<IEnumParameter>(NameStrings.TrkMode);
            m_EqTraining = DataDictionary.SafeGet<IEnumParameter>(NameStrings.EqTraining);
            m_IQNormalize = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IQNormalize);
            m_MirrorFreq = DataDictionary.SafeGet<IEnumParameter>(NameStrings.MirrorFreq);
            m_TrackPhase = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.TrackPhase);
            m_segmentNum = DataDictionary.SafeGet<IEnumParameter>(NameStrings.SegmentNumber);
            m_CarrIQEst = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.CarrIQEstimation);
            m_acUserSel = DataDictionary.SafeGet<IEnumParameter>("ofdm11acUserSel");
            m_acFreqSync = DataDictionary.SafeGet<IEnumParameter>("ofdm11acFreqSync");
            m_OfdmEnableDeocde = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.OfdmEnableDecode);
            m_Ofdm11acStdMode = DataDictionary.SafeGet<IEnumParameter>("ofdm11acStdMode");
            m_RuAllocationAuto = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.RuAllocationAuto);
            m_SymClkErrCompensate = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.SymClkErrCompState);
            m_SmoothEqFilter = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.SmoothEqFilterState);
            m_SmoothEqFiltLen = DataDictionary.SafeGet<IIntParameter>(NameStrings.SmoothEqFiltLen);
            m_fofdmEqUseLLtf = DataDictionary.SafeGet<IBooleanParameter>("fofdmEqUseLLtf");
            m_IqCompensation = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IQCompensation);
            m_IqGainImbalanceCompensation = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IqGainImbalanceCompensation);
            m_IqQuadratureCompensation = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IqQuadratureCompensation);
            m_IqTimeSkewCompensation = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IqTimeSkewCompensation);
            m_internalSubCarrierSel = DataDictionary.SafeGet<IEnumParameter>(NameStrings.InternalSubCarrierSel);
            m_infoBw = DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.ResolutionBandwidth);
            m_centerFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            m_radioStd = DataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
            m_viewSwitch = DataDictionary.SafeGet<IEnumParameter>(NameStrings.ViewSelect);
            m_viewSwitchNum = DataDictionary.SafeGet<IIntParameter>(NameStrings.ViewSelectNum);
            m_totalAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            m_enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_optAttenMinClip = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            // When the dictionary has no optimize-range parameter, a local one is created. It is
            // kept only in m_optAttenMinClip and is not added to the dictionary here.
            if (m_optAttenMinClip == null)
            {
                m_optAttenMinClip = CreatePowRagneOptCommand();
            }
            m_internalPreampState = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            m_signalInput = DataDictionary.SafeGet<IEnumParameter>("RF Signal Input");
            m_inputCoupling = DataDictionary.SafeGet<IEnumParameter>("Input Coupling");
            m_refOscSrc = DataDictionary.SafeGet<IEnumParameter>("Reference Oscillator");
            m_refFreq = DataDictionary.SafeGet<IFrequencyParameter>("Ext. FreqRef");
            m_dataSource = DataDictionary.SafeGet<IEnumParameter>("DataSource");
            m_isCaptureBufferValid = DataDictionary.SafeGet<IBooleanParameter>("IsCaptureBufferValid");
            m_ifGainState = DataDictionary.SafeGet<IEnumParameter>(NameStrings.IfGainLevel);
            m_ifGainBwcc = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IfGainBwcc);
            m_ifGainAutoState = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            m_radioStdAutoDetectionAvailable = DataDictionary.SafeGet<IBooleanParameter>(WlanNameStringModeSetup.RadioStdAutoDetectionAvailable);
            m_fftSemEnabled = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.EnableFftSem);
            m_fftSemAcqTime = DataDictionary.SafeGet<ITimeParameter>(NameStrings.FftSemAcqTime);
            m_fftObwEnabled = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.EnableFftObw);
            m_expandingScpiResults = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.ExpandingScpiResults);
            m_flatnessEnabled = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.EnableFlatness);
            m_upperLimitA = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UpperLimitSegmentA);
            m_upperLimitB = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UpperLimitSegmentB);
            m_lowerLimitA = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LowerLimitSegmentA);
            m_lowerLimitB = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LowerLimitSegmentB);
            m_occPctPower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.OccBwPctPower);
            m_ignoreInvalidBurst = DataDictionary.SafeGet<IBooleanParameter>("IgnoreInvalidBurst");

            // Auto-leveling action. Its SCPI command is attached below only when the platform
            // database reports RF input power ranging.
            m_doAutoLeveling = new ImmediateAction();
            m_doAutoLeveling.CustomerVisible = true;
            m_doAutoLeveling.DisabledErrorMessage = "";
            m_doAutoLeveling.IsArray = false;
            m_doAutoLeveling.CallbackDelegate = new AutoLevelingDelegate(DoAutoLeveling);
            string model = InstrumentServiceProvider.GetService<ISystemApplication>().Model;
            // The platform entry is unboxed to bool? and then to bool, so a missing entry throws.
            // LEVel:AUTO is registered only when the entry is true.
            bool? bTemp = (bool?)m_platformDB["RFInputPowerRangingExists"];
            if ((bool) bTemp)
            {
                ScpiExtender.SetImmediateActionCommand(m_doAutoLeveling, "CALCulate:" + ScpiName + ":LEVel:AUTO");
            }

            m_doAutoBestEvm = new ImmediateAction();
            m_doAutoBestEvm.CustomerVisible = true;
            m_doAutoBestEvm.DisabledErrorMessage = "";
            m_doAutoBestEvm.IsArray = false;
            m_doAutoBestEvm.CallbackDelegate = new AutoBestEvmDelegate(DoAutoBestEVM);
            var productFamily = InstrumentServiceProvider.GetService<IxSAConfiguration>().CurrentFamilyConfig.ProductFamily;
            // The OPTimize command for best EVM is exposed only when an IF gain offset is
            // available or the product family is ProductFamilyEnum.Purple, and never for a
            // dictionary named EVMM.
            if (IFPathStateHelpers.IsIFGainOffsetAvailable || ProductFamilyEnum.Purple == productFamily)
            {
                if (((ISaveRecallable)_dataDictionary).Name != "EVMM")
                {
                    ScpiExtender.SetImmediateActionCommand(m_doAutoBestEvm, "[:SENSe]:" + this.ScpiName + ":OPTimize");
                }
            }

            m_mixerLevelOffset = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset");

            m_acMimoUsgType = DataDictionary.SafeGet<IEnumParameter>("ofdm11acMIMOUsageType");


            // ADC dither state is created here rather than looked up. It is stored under its own
            // key with true as both default and current value.
            m_adcDitherState = new BooleanParameter();
            m_adcDitherState.Key = "AdcDitherState";
            _dataDictionary.Add("AdcDitherState", m_adcDitherState);
            m_adcDitherState.DefaultValue = true;
            m_adcDitherState.Value = m_adcDitherState.DefaultValue;

            m_activeRuIndex = DataDictionary.SafeGet<IntParameter>("Ofdm11axActiveRuIndex");
            m_unusedToneErrorFailIndicatorV = DataDictionary.SafeGet<SAListParameter<bool>>("UnusedToneErrorFailIndicator");
            m_unusedToneErrorV = DataDictionary.SafeGet<SAListParameter<float>>("Ofdm11axUnusedToneErrorVsRuV");
            m_unusedToneErrorLimitMaskV = DataDictionary.SafeGet<SAListParameter<float>>("UnusedToneErrorLimitMask");
            m_unusedToneErrorMarginV = DataDictionary.SafeGet<SAListParameter<float>>("UnusedToneErrorMargin");
        }

        /// <summary>
        /// For each view info named in _viewEnableFuncs, installs an EnableFunc that runs the
        /// matching predicate, stores the result in IsSelectable, and returns it. Selectability
        /// therefore follows the current radio standard every time the view list asks. Returns
        /// quietly when MeasurementInfo or its ViewInfos is null.
        /// </summary>
        private void InstallViewEnableHandlers()
        {
            var mInfo = this.MeasurementInfo;
            if (mInfo == null)
                return;

            var viewInfos = mInfo.ViewInfos;

            if (viewInfos != null)
            {
                foreach (var info in viewInfos)
                {
                    if (_viewEnableFuncs.ContainsKey(info.Name))
                    {
                        var enableFunc = _viewEnableFuncs[info.Name];
                        // The lambda captures info and enableFunc from the current pass; foreach
                        // gives a fresh variable per iteration, so each view keeps its own
                        // predicate.
                        info.EnableFunc = (vi) =>
                        {
                            bool isSelectable = enableFunc();
                            info.IsSelectable = isSelectable;
                            return isSelectable;
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Calls each installed EnableFunc one last time, which refreshes IsSelectable from the
        /// current standard, then detaches it. A matching view with no handler is skipped by the
        /// null-conditional call.
        /// </summary>
        private void UninstallViewEnableHandlers()
        {
            var mInfo = this.MeasurementInfo;
            if (mInfo == null)
                return;

            var viewInfos = mInfo.ViewInfos;
            if (viewInfos != null)
            {
                foreach (var info in viewInfos)
                {
                    if (_viewEnableFuncs.ContainsKey(info.Name))
                    {
                        // Invoked before clearing so the stored IsSelectable matches the standard
                        // at the moment of disconnection.
                        info.EnableFunc?.Invoke(info);
                        info.EnableFunc = null;
                    }
                }
            }
        }

        /// <summary>
        /// IQ Error applies only to 11b/g DSSS, and OFDM EVM to every other standard, so exactly
        /// one of the two views is selectable at a time.
        /// </summary>
        private bool IsIQErrorViewEnabled() => (Utilities.Is11bg_DSSS(m_radioStd));

        private bool IsOfdmEvmViewEnabled() => (!Utilities.Is11bg_DSSS(m_radioStd));

        /// <summary>
        /// Burst info is unavailable for 11a/g OFDM and for plain DSSS.
        /// </summary>
        private bool IsBurstInfoViewEnabled() => (!Utilities.Is11ag_OFDM(m_radioStd)
                                                  && (WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.DSSS);

        /// <summary>
        /// Preamble frequency error is hidden for 11b/g DSSS and for 11af.
        /// </summary>
        private bool IsPreambleFreqErrorViewEnabled() => (!Utilities.Is11bg_DSSS(m_radioStd) && !Utilities.Is11af(m_radioStd));

        /// <summary>
        /// IQ Impairments combines the burst-info exclusions with 11af, so 11a/g OFDM, DSSS and
        /// 11af all hide it.
        /// </summary>
        private bool IsIQImpairmentsViewEnabled() => (!Utilities.Is11ag_OFDM(m_radioStd)
                                                      && (WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.DSSS &&
                                                      !Utilities.Is11af(m_radioStd));

        /// <summary>
        /// User information summary and unused tone error are both 11ax-only views.
        /// </summary>
        private bool IsUserInformationSummaryViewEnabled() => Utilities.Is11ax(m_radioStd);

        private bool IsUnusedToneErrorViewEnabled() => Utilities.Is11ax(m_radioStd);

        #region autolevel and best evm member functions
        /// <summary>
        /// Runs auto-leveling on the current measurement of the current application, which need not
        /// be this one. It marks leveling as required, clears IsDialogBoxPopUpDuringLeveling, then
        /// calls AttenParamFactory.DoAdjustAttenForMinClip. If the container or application is
        /// missing, nothing changes.
        /// </summary>
        private void DoAutoLeveling()
        {
            IApplicationContainer ac = (IApplicationContainer)InstrumentServiceProvider.GetService<IApplicationContainer>();
            if (ac != null)
            {
                IApplication _app = ac.CurrentApplication as IApplication;
                if (_app != null)
                {
                    // These flags are set on this measurement's dictionary even though the
                    // adjustment acts on the application's current measurement.
                    IBooleanParameter isAutoLvlRequired = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsAutoLevelingRequired);
                    isAutoLvlRequired.Value = true;

                    IBooleanParameter IsDialogBoxPopUpDuringLeveling = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsDialogBoxPopUpDuringLeveling);
                    IsDialogBoxPopUpDuringLeveling.Value = false;

                    // do autoleveling without dialog box
                    AttenParamFactory.DoAdjustAttenForMinClip(_app.CurrentMeasurement);
                }
            }
        }

        /// <summary>
        /// Does nothing for two-80 MHz segment standards. Otherwise it sets EnforceBestEvm and
        /// calls AbortAndRestart(true). When the entry is not an IBooleanParameter, the as-cast
        /// yields null and no restart happens.
        /// </summary>
        public void DoAutoBestEVM()
        {
            if (Utilities.IsTwo80(m_radioStd))
            {
                return;
            }

            IBooleanParameter enforceBestEvm = DataDictionary[NameStrings.EnforceBestEvm] as IBooleanParameter;
            if (enforceBestEvm != null)
            {
                enforceBestEvm.Value = true;
                AbortAndRestart(true);
            }
        }

        /// <summary>
        /// Fallback optimize-range parameter, kept across presets and bound to
        /// [:SENSe]:POWer[:RF]:RANGe:OPTimize. Its key matches the one GetObjectReference looked
        /// for, but only the caller holds the returned object.
        /// </summary>
        private IEnumParameter CreatePowRagneOptCommand()
        {
            IEnumParameter optAttenMinClip = new EnumParameter<PowRfRangeOptCommandType>(true, null);  // default PowRfRangeOptCommandType value is PowRfRangeOptCommandType.SNRn33dB
            optAttenMinClip.DefaultValue = PowRfRangeOptCommandType.SNRn33dB;
            optAttenMinClip.Key = "Optimize Mechanical Atten Range";
            optAttenMinClip.Value = optAttenMinClip.DefaultValue;
            optAttenMinClip.SaveRecallType = SaveRecallType.PersistentAcrossPresets;
            ScpiExtender.SetScpiCommand(optAttenMinClip, "[:SENSe]:POWer[:RF]:RANGe:OPTimize");
            return optAttenMinClip;
        }
        #endregion
        #endregion

        #region Member Functions

        /// <summary>
        /// Registers every dependency info, then initializes the resolver once. The resolver
        /// receives DataObject.SyncRoot as its state lock, the same object OnSetup and
        /// OnProcessResults lock when writing MAC settings. InitializeDRSpecific runs between the
        /// common infos and WlanEvmAbortRestartDepInfo, so subclass infos are added before the
        /// abort-restart info.
        /// </summary>
        protected void InitializeDR()
        {
            _dependencyResolver.StateLock = DataObject.SyncRoot;
            _dependencyResolver.TracingOff();

            // Trigger infos are added before the preamp, IF gain and attenuation infos that
            // follow.
            TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, true, true, true, true);
            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            _dependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            _dependencyResolver.Add(new IfGainAutoManDepInfo(m_ifGainAutoState));
            _dependencyResolver.Add(new EvmIfGainLevelDepInfo(m_ifGainState, m_ifGainAutoState, m_ifGainBwcc));
            _dependencyResolver.Add(new IfGainValueDepInfo(_dataDictionary));
            _dependencyResolver.Add(new IfGainStateDepInfo(m_ifGainBwcc, m_ifGainAutoState, m_totalAttenuation, m_internalPreampState, m_centerFreq, m_infoBw));
            _dependencyResolver.Add(new LoDitherDepInfo(DataDictionary));
            _dependencyResolver.Add(new PhaseNoiseOptDepInfo(DataDictionary));
            _dependencyResolver.Add(new PhaseNoiseOptAutoDepInfo(DataDictionary));
            // atten calc
            AttenParamFactory.AddAttenDepInfos(DataDictionary,
                DependencyResolver,
                m_infoBw,
                new[] { typeof(CenterFreqDepInfo), typeof(InfoBWDepInfo),typeof(InternalPreampOnOffDepInfo) },
                new[] { typeof(CenterFreqDepInfo), typeof(InfoBWDepInfo), typeof(ElecAttenOnDepInfo) });
            // Attenuation infos come in three groups: the attenuation calculation, the pre-adjust
            // for auto attenuation, and the abort-and-restart infos bound to this measurement.
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, m_infoBw);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

            // fe gain
            if (IoUtils.FeGainAvailable())
            {
                // FE gain infos, including their abort-and-restart info, exist only when
                // IoUtils.FeGainAvailable() reports FE gain hardware.
                FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, DependencyResolver, this);
            }
            // atten cal
            System.Type[] preselectorOldStyleDepInfos = { typeof(CenterFreqDepInfo)};
            // The preselector adjustment lists CenterFreqDepInfo as its only old-style dependency
            // type.
            _dependencyResolver.Add(new CommonPreselectorAdjustDepInfo(DataDictionary, m_infoBw, preselectorOldStyleDepInfos));
            // Add DepInfo - IQ6/7
            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, m_infoBw, new[] { typeof(CenterFreqDepInfo), typeof(InfoBWDepInfo) }));
            //add  MicrowavePath DepInfo
            System.Type[] updateBypassOnDependTypes = { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFreqDepInfo), typeof(InfoBWDepInfo) };
            // The low-band bypass info depends on preamp on/off, preamp band, center frequency and
            // information bandwidth, and is handed with this measurement to the microwave path
            // helper.
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, new LowBandSwitchBypassDepInfo(DataDictionary, updateBypassOnDependTypes));
            
            // dependency for recall operations
            _dependencyResolver.Add(new RecallEventDepInfo(DataDictionary));

            // Signal input, port and coupling infos; changes to the same parameters also restart
            // the measurement through InitializeEvents.
            _dependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            _dependencyResolver.Add(new SignalInputDepInfo(DataDictionary));
            _dependencyResolver.Add(new InputCouplingDepInfo(DataDictionary));

            DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));

            // Center frequency infos for the first and second segments, used by two-segment
            // standards.
            DependencyResolver.Add(new CenterFreqSegment1DepInfo(DataDictionary));
            DependencyResolver.Add(new CenterFreqSegment2DepInfo(DataDictionary));
            DependencyResolver.Add(new IQViewVectConstDepInfo(DataDictionary));
            _dependencyResolver.Add(new IQViewPointsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new IQViewOffsetPointsDepInfo(_dataDictionary));
            DependencyResolver.Add(new IQViewFullVectionDepInfo(_dataDictionary));
            DependencyResolver.Add(new PresetDepInfo(_dataDictionary));


            DependencyResolver.Add(new CarrIQEstDepInfo(_dataDictionary));
            DependencyResolver.Add(new CarrIQEstMessageDepInfo(_dataDictionary));
            // Six array infos, one per 11ax limit array, each with its own name. The three list
            // infos below refer to those names in plain and DCM pairs, so each name must stay
            // paired with the same array.
            DependencyResolver.Add(new LimitAxArrayDepInfo(DataDictionary,
                NameStrings.LimitAxTriggerBasedMcs7RmsEvmArray,
                NameStrings.LimitAxTB7DepInfo));
            DependencyResolver.Add(new LimitAxArrayDepInfo(DataDictionary,
                NameStrings.LimitAxTriggerBasedRmsEvmArray,
                NameStrings.LimitAxTBDepInfo));
            DependencyResolver.Add(new LimitAxArrayDepInfo(DataDictionary,
                NameStrings.LimitAxCommonRmsEvmArray,
                NameStrings.LimitAxCommonDepInfo));
            DependencyResolver.Add(new LimitAxArrayDepInfo(DataDictionary,
               NameStrings.LimitAxTriggerBasedMcs7DcmRmsEvmArray,
               NameStrings.LimitAxTB7DDepInfo));
            DependencyResolver.Add(new LimitAxArrayDepInfo(DataDictionary,
               NameStrings.LimitAxTriggerBasedDcmRmsEvmArray,
               NameStrings.LimitAxTBDDepInfo));
            DependencyResolver.Add(new LimitAxArrayDepInfo(DataDictionary,
               NameStrings.LimitAxCommonDcmRmsEvmArray,
               NameStrings.LimitAxCommonDDepInfo));
            // Each list info joins one list parameter with its plain and DCM arrays and depends on
            // the two array infos named in its string array.
            DependencyResolver.Add(new LimitAxListDepInfo(m_LimitAxTriggerBasedMcs7List,
                m_LimitAxTriggerBasedMcs7RmsEvmArray,
                m_LimitAxTriggerBasedMcs7DcmRmsEvmArray,
                new[] { NameStrings.LimitAxTB7DepInfo, NameStrings.LimitAxTB7DDepInfo },
                NameStrings.LimitAxTB7ListDepInfo));
            DependencyResolver.Add(new LimitAxListDepInfo(m_LimitAxTriggerBasedList,
                m_LimitAxTriggerBasedRmsEvmArray,
                m_LimitAxTriggerBasedDcmRmsEvmArray,
                new[] { NameStrings.LimitAxTBDepInfo, NameStrings.LimitAxTBDDepInfo },
                NameStrings.LimitAxTBListDepInfo));
            DependencyResolver.Add(new LimitAxListDepInfo(m_LimitAxCommonList,
                m_LimitAxCommonRmsEvmArray,
                m_LimitAxCommonDcmRmsEvmArray,
                new[] { NameStrings.LimitAxCommonDepInfo, NameStrings.LimitAxCommonDDepInfo },
                NameStrings.LimitAxCommonListDepInfo));

            DependencyResolver.Add(new SmoothEqualizerFilterLengthDepInfo(DataDictionary));
            // Mode-setup radio-standard infos come first. Then modulation format, guard interval,
            // other guard interval and subcarrier spacing each get one info per standard and
            // bandwidth, grouped as 11a/g, DSSS-OFDM, 11n, 11ac, 11ax, 11ah, 11p and 11af.
            _dependencyResolver.Add(new WlanModeSetupRadioStdDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WlanModeSetupRadioStdAutoDetectionDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11agDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormatDsssOfdmDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11bgDepInfo(_dataDictionary));
            // 11n
            _dependencyResolver.Add(new ModFormat11n20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11n40MDepInfo(_dataDictionary));
            // 11ac
            _dependencyResolver.Add(new ModFormat11ac20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ac40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ac80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ac160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11acTwo80MDepInfo(_dataDictionary));
            // 11ax
            _dependencyResolver.Add(new ModFormat11ax20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ax40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ax80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ax160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11axTwo80MDepInfo(_dataDictionary));
            // 11ah
            _dependencyResolver.Add(new ModFormat11ah1MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ah2MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ah4MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ah8MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ah16MDepInfo(_dataDictionary));
            // 11p
            _dependencyResolver.Add(new ModFormat11p10MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11p5MDepInfo(_dataDictionary));
            // 11af
            _dependencyResolver.Add(new ModFormat11af6MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11af7MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11af8MDepInfo(_dataDictionary));
            // Guard interval infos cover the same standards and bandwidths as the modulation
            // format infos above.
            _dependencyResolver.Add(new GuardIntvl11agDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvlDsssOfdmDepInfo(_dataDictionary));
            // 11n
            _dependencyResolver.Add(new GuardIntvl11n20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11n40MDepInfo(_dataDictionary));
            // 11ac
            _dependencyResolver.Add(new GuardIntvl11ac20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ac40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ac80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ac160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11acTwo80MDepInfo(_dataDictionary));
            // 11ax
            _dependencyResolver.Add(new GuardIntvl11ax20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ax40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ax80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ax160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11axTwo80MDepInfo(_dataDictionary));
            // 11ah
            _dependencyResolver.Add(new GuardIntvl11ah1MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ah2MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ah4MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ah8MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ah16MDepInfo(_dataDictionary));
            // 11p
            _dependencyResolver.Add(new GuardIntvl11p10MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11p5MDepInfo(_dataDictionary));
            // 11af
            _dependencyResolver.Add(new GuardIntvl11af6MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11af7MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11af8MDepInfo(_dataDictionary));


            // The other-guard-interval family repeats the same per-standard, per-bandwidth layout.
            _dependencyResolver.Add(new OtherGuardIntvl11agDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvlDsssOfdmDepInfo(_dataDictionary));
            // 11n
            _dependencyResolver.Add(new OtherGuardIntvl11n20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11n40MDepInfo(_dataDictionary));
            // 11ac
            _dependencyResolver.Add(new OtherGuardIntvl11ac20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ac40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ac80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ac160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11acTwo80MDepInfo(_dataDictionary));
            // 11ax
            _dependencyResolver.Add(new OtherGuardIntvl11ax20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ax40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ax80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ax160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11axTwo80MDepInfo(_dataDictionary));
            // 11ah
            _dependencyResolver.Add(new OtherGuardIntvl11ah1MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ah2MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ah4MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ah8MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ah16MDepInfo(_dataDictionary));
            // 11p
            _dependencyResolver.Add(new OtherGuardIntvl11p10MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11p5MDepInfo(_dataDictionary));
            // 11af
            _dependencyResolver.Add(new OtherGuardIntvl11af6MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11af7MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11af8MDepInfo(_dataDictionary));

            // Subcarrier spacing infos. 11ax additionally gets a separate HE subcarrier spacing
            // info for each bandwidth.
            _dependencyResolver.Add(new SubCarrSpacing11agDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacingDsssOfdmDepInfo(_dataDictionary));
            // 11n
            _dependencyResolver.Add(new SubCarrSpacing11n20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11n40MDepInfo(_dataDictionary));
            // 11ac
            _dependencyResolver.Add(new SubCarrSpacing11ac20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ac40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ac80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ac160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11acTwo80MDepInfo(_dataDictionary));
            // 11ax
            _dependencyResolver.Add(new SubCarrSpacing11ax20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ax40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ax80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ax160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11axTwo80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HESubCarrSpacing11ax20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HESubCarrSpacing11ax40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HESubCarrSpacing11ax80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HESubCarrSpacing11ax160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HESubCarrSpacing11axTwo80MDepInfo(_dataDictionary));
            // 11ah
            _dependencyResolver.Add(new SubCarrSpacing11ah1MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ah2MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ah4MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ah8MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ah16MDepInfo(_dataDictionary));
            // 11p
            _dependencyResolver.Add(new SubCarrSpacing11p10MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11p5MDepInfo(_dataDictionary));
            // 11af
            _dependencyResolver.Add(new SubCarrSpacing11af6MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11af7MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11af8MDepInfo(_dataDictionary));

            // HE-LTF size infos exist only for the 11ax bandwidths, plus one for the mode setup.
            _dependencyResolver.Add(new HeLtfSize11ax20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HeLtfSize11ax40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HeLtfSize11ax80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HeLtfSize11ax160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HeLtfSize11axTwo80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WlanModeSetupHeLtfSizeDepInfo(_dataDictionary));
            
            // Standard-independent infos follow: the general modulation format, guard interval and
            // spacing, then frequency, timing, averaging, filtering and limits.
            _dependencyResolver.Add(new ModFormatDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntervalDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacingDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HESubCarrSpacingDepInfo(_dataDictionary));
            _dependencyResolver.Add(new CenterFreqDepInfo(_dataDictionary));
            _dependencyResolver.Add(new InfoBWDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MeasTimeMaxMinDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SearchLenDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MeasIntervalDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MeasOffsetDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MaxResultLengthDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ResultLengthInDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ResultLengthInAutoDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AlphaBtDepInfo(_dataDictionary));
            _dependencyResolver.Add(new FFTLengthDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SyncTrainingSeqDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ChipRateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AverageStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AverageModeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AverageNumberDepInfo(_dataDictionary));
            _dependencyResolver.Add(new FromHtSigDepInfo(_dataDictionary));
            // One IQ compensation info for each of the four switches: overall, gain imbalance,
            // quadrature and time skew.
            _dependencyResolver.Add(new IQCompensationDepInfo(NameStrings.IQCompensation, _dataDictionary));
            _dependencyResolver.Add(new IQCompensationDepInfo(NameStrings.IqGainImbalanceCompensation, _dataDictionary));
            _dependencyResolver.Add(new IQCompensationDepInfo(NameStrings.IqQuadratureCompensation, _dataDictionary));
            _dependencyResolver.Add(new IQCompensationDepInfo(NameStrings.IqTimeSkewCompensation, _dataDictionary));
            _dependencyResolver.Add(new MirrFreqStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrierNumDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SymbolTimeAdjustAutoDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SymbolTimeAdjustDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ClockAdjustDepInfo(_dataDictionary));
            _dependencyResolver.Add(new DescrambleDepInfo(_dataDictionary));
            _dependencyResolver.Add(new EqFilterStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new EqFilterLenDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MeasFilterTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RefFilterTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new PreSelectAdjustDepInfo(_dataDictionary));

            // Standard output, segment, 80 MHz upper-segment, filtering and flatness infos,
            // including those for the SEM and OBW enables.
            _dependencyResolver.Add(new OFDMStdOutDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OFDM11ahStdOutDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TotalSubCarrierNumDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SegmentNumberDepInfo(_dataDictionary));
            _dependencyResolver.Add(new Upper80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new LimitClockErrorDepInfo(_dataDictionary));
            _dependencyResolver.Add(new LimitFreqErrorDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ActuralResultLenDepInfo(_dataDictionary));
            _dependencyResolver.Add(new McFilterDepInfo(_dataDictionary));
            _dependencyResolver.Add(new McFilterPassBWDepInfo(_dataDictionary));
            _dependencyResolver.Add(new McFilterTransBWDepInfo(_dataDictionary));
            _dependencyResolver.Add(new BurstSearchOnOffDepInfo(_dataDictionary));
            _dependencyResolver.Add(new EvmNoiseCorrectionDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SymClkErrCompensateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new TimingTrackDepInfo(_dataDictionary));
            _dependencyResolver.Add(new IqPolarVDepInfo(_dataDictionary));
            _dependencyResolver.Add(new LimitIqOffsetDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OfdmMIMOUseTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OfdmAcTxChansDepInfo(_dataDictionary));
            _dependencyResolver.Add(new FlatnessLowerLimitADepInfo(_dataDictionary));
            _dependencyResolver.Add(new FlatnessLowerLimitBDepInfo(_dataDictionary));
            _dependencyResolver.Add(new FlatnessUpperLimitADepInfo(_dataDictionary));
            _dependencyResolver.Add(new FlatnessUpperLimitBDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SemEnableDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ObwEnableDepInfo(_dataDictionary));
            _dependencyResolver.Add(new fftSemSpanForTwo80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new FftSemWideSpanNonT80DepInfo(_dataDictionary));

            // Virtual. The base version adds the view-switch and trace scaling infos; subclasses
            // can replace them.
            InitializeDRSpecific();

            // Abort-and-restart info for this measurement, added after the subclass infos.
            _dependencyResolver.Add(new WlanEvmAbortRestartDepInfo(this, _dataDictionary));
            _dependencyResolver.Add(new RadioStdAutoDetectionAvailableDepInfo(_dataDictionary));

            // Amplitude correction infos, including the MP adapter infos, bound to this
            // measurement.
            AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);
            AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(this, DependencyResolver);

            // 11ax resource-unit infos, followed by the ADC dither info that uses the parameter
            // created in GetObjectReference.
            _dependencyResolver.Add(new RuSizeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RuMcsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RuStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SigbSymbolNumDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HeLtfSizeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MaxTotalRuSizeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AdcDitherStateDepInfo(DataDictionary));

            // Baseband IQ signal input and range infos; the abort-and-restart variant restarts
            // this measurement.
            _dependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));
            BBIQRangeParamFactory.AddBbiqRangeDepInfos(DataDictionary, _dependencyResolver);
            BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(DataDictionary, _dependencyResolver, this);
            // The SCPI view-switch info is named ScpiViewSwitchDepInfo. The WPF view-switch info
            // below lists that exact string as its dependency.
            IParameter viewSelectParam = DataDictionary.SafeGet<IParameter>(NameStrings.ViewSelect);
            DependencyResolver.Add(new ScpiViewSwitchDepInfo(viewSelectParam, "ScpiViewSwitchDepInfo"));

            // Maps each ViewSelect value to its view's display name. The names of the
            // standard-dependent views are the same strings used as keys in _viewEnableFuncs.
            Dictionary<Enum, string> viewNameDict = new Dictionary<Enum, string>
            {
                [ViewSelect.POLAR] = "IQ Measured Polar Graph",
                [ViewSelect.OFDM] = "OFDM EVM",
                [ViewSelect.IQERROR] = "IQ Error",
                [ViewSelect.DEMODBITS] = "Demod Bits",
                [ViewSelect.NRESULTS] = "Numeric Results",
                [ViewSelect.BurstInfo] = "Burst Info & HT-SIG Info",
                [ViewSelect.PFERror] = "Preamble Frequency Error",
                [ViewSelect.IQIMpair] = "IQ Impairments",
                [ViewSelect.USERinfo] = "User Information Summary",
                [ViewSelect.UTERror] = "Unused Tone Error",
            };

            // Switches the visible view when the ViewSelect parameter changes, looking up the
            // display name in viewNameDict. It depends by name on the SCPI view-switch info above.
            _dependencyResolver.Add(new WpfSimpleViewSwitchDepInfo(
                DataDictionary,
                new[] { "ScpiViewSwitchDepInfo" })
            {
                Measinfo = MeasurementInfo,
                ViewSwitchDataKey = NameStrings.ViewSelect,
                ViewNameTable = viewNameDict
            });

            // Called once, after the last Add, so every info registered above takes part in
            // initialization.
            _dependencyResolver.Init();

        }

        /// <summary>
        /// Virtual. Adds the view enum and number pair, then eight scaling infos for each of ten
        /// traces: magnitude error, phase error, EVM, EVM per symbol, EVM per carrier, gain
        /// imbalance, quadrature skew, impairment EVM per carrier, preamble frequency error and
        /// unused tone error. The eight are X and Y auto scaling, per-division, reference and
        /// reference position. TraceUpdatedDepInfo is added last.
        /// </summary>
        protected virtual void InitializeDRSpecific()
        {
            // Both view infos receive the message service and each other's parameter in swapped
            // order.
            DependencyResolver.Add(new ViewEnumDepInfo(m_viewSwitch, m_viewSwitchNum, m_messageService, DataDictionary));
            DependencyResolver.Add(new ViewNumDepInfo(m_viewSwitchNum, m_viewSwitch, m_messageService, DataDictionary));
            DependencyResolver.Add(new XAutoScalingMagErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleDivMagErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefMagErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefPosMagErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new YAutoScalingMagErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleDivMagErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefMagErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefPosMagErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new XAutoScalingPhaseErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleDivPhaseErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefPhaseErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefPosPhaseErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new YAutoScalingPhaseErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleDivPhaseErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefPhaseErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefPosPhaseErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new XAutoScalingEvmDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleDivEvmDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefEvmDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefPosEvmDepInfo(DataDictionary));
            DependencyResolver.Add(new YAutoScalingEvmDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleDivEvmDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefEvmDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefPosEvmDepInfo(DataDictionary));
            DependencyResolver.Add(new XAutoScalingEVMSymbolDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleDivEVMSymbolDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefEVMSymbolDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefPosEVMSymbolDepInfo(DataDictionary));
            DependencyResolver.Add(new YAutoScalingEVMSymbolDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleDivEVMSymbolDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefEVMSymbolDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefPosEVMSymbolDepInfo(DataDictionary));
            DependencyResolver.Add(new XAutoScalingEVMCarrDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleDivEVMCarrDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefEVMCarrDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefPosEVMCarrDepInfo(DataDictionary));
            DependencyResolver.Add(new YAutoScalingEVMCarrDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleDivEVMCarrDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefEVMCarrDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefPosEVMCarrDepInfo(DataDictionary));
            DependencyResolver.Add(new XAutoScalingGainImbalanceDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleDivGainImbalanceDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefGainImbalanceDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefPosGainImbalanceDepInfo(DataDictionary));
            DependencyResolver.Add(new YAutoScalingGainImbalanceDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleDivGainImbalanceDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefGainImbalanceDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefPosGainImbalanceDepInfo(DataDictionary));
            DependencyResolver.Add(new XAutoScalingQuadSkewDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleDivQuadSkewDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefQuadSkewDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefPosQuadSkewDepInfo(DataDictionary));
            DependencyResolver.Add(new YAutoScalingQuadSkewDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleDivQuadSkewDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefQuadSkewDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefPosQuadSkewDepInfo(DataDictionary));
            DependencyResolver.Add(new XAutoScalingEVMCarrImpairDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleDivEVMCarrImpairDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefEVMCarrImpairDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefPosEVMCarrImpairDepInfo(DataDictionary));
            DependencyResolver.Add(new YAutoScalingEVMCarrIQImpairDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleDivEVMCarrIQImpairDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefEVMCarrIQImpairDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefPosEVMCarrIQImpairDepInfo(DataDictionary));
            DependencyResolver.Add(new XAutoScalingPFEDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleDivPFEDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefPFEDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefPosPFEDepInfo(DataDictionary));
            DependencyResolver.Add(new YAutoScalingPFEDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleDivPFEDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefPFEDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefPosPFEDepInfo(DataDictionary));
            DependencyResolver.Add(new XAutoScalingUnusedToneErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleDivUnusedToneErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefUnusedToneErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new XScaleRefPosUnusedToneErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new YAutoScalingUnusedToneErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleDivUnusedToneErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefUnusedToneErrorDepInfo(DataDictionary));
            DependencyResolver.Add(new YScaleRefPosUnusedToneErrorDepInfo(DataDictionary));
            // Added after all scaling infos and tied to this measurement.
            DependencyResolver.Add(new TraceUpdatedDepInfo(this));
        }

        /// <summary>
        /// Settings routed to DoAbortAndRestart force a full new acquisition: signal input,
        /// coupling, reference oscillator and frequency, diagnostic acquisition data, expanded SCPI
        /// results, flatness, occupied-power percentage and 11ac frequency sync. The optimize-range
        /// parameter reacts on DataTouched, so touching it restarts even without a value change.
        /// The data source uses the base restart handler.
        /// </summary>
        private void InitializeEvents()
        {
            // abort and restart
            EventHandler onAbortRestart = new EventHandler(DoAbortAndRestart);
            m_signalInput.ValueChanged += onAbortRestart;
            m_inputCoupling.ValueChanged += onAbortRestart;
            m_refOscSrc.ValueChanged += onAbortRestart;
            m_refFreq.ValueChanged += onAbortRestart;
            m_diagAcqParamsEvents.UpdateDiagAcqData += onAbortRestart;
            m_expandingScpiResults.ValueChanged += onAbortRestart;
            m_flatnessEnabled.ValueChanged += onAbortRestart;
            m_occPctPower.ValueChanged += onAbortRestart;
            m_acFreqSync.ValueChanged += onAbortRestart;
            if (m_optAttenMinClip != null)
            {
                // Subscribes to DataTouched rather than ValueChanged.
                m_optAttenMinClip.DataTouched += new EventHandler(OptAttenMinClip_DataTouched);
            }
            // Data source changes go through the base restart registration rather than
            // DoAbortAndRestart.
            RegisterWithRestartHandler(m_dataSource);
            // restart non active measurement
            SubscribeToFrequencyChangeEvents(m_centerFreq, m_infoBw);
            // Post-proces
            InitializePostProcessEvents();
        }

        /// <summary>
        /// Sets up cheaper updates that reuse the last capture. Limit parameters only signal
        /// Complete, so results and the limit test are regenerated. Demodulation and flatness-limit
        /// settings also request a MAC reprocess. Carrier IQ estimation and segment number have
        /// their own handlers.
        /// </summary>
        private void InitializePostProcessEvents()
        {
            // One shared delegate is reused for every limit subscription.
            EventHandler onValueChanged = new EventHandler(OnLimit_ValueChanged);
            m_Limit6MRmsEvm.ValueChanged += onValueChanged;
            m_Limit9MRmsEvm.ValueChanged += onValueChanged;
            m_Limit12MRmsEvm.ValueChanged += onValueChanged;
            m_Limit18MRmsEvm.ValueChanged += onValueChanged;
            m_Limit24MRmsEvm.ValueChanged += onValueChanged;
            m_Limit36MRmsEvm.ValueChanged += onValueChanged;
            m_Limit48MRmsEvm.ValueChanged += onValueChanged;
            m_Limit54MRmsEvm.ValueChanged += onValueChanged;
            m_LimitFreqError.ValueChanged += onValueChanged;
            m_LimitClockError.ValueChanged += onValueChanged;
            m_LimitIQOffset.ValueChanged += onValueChanged;
            m_LimitBpskR1B2RmsEvm.ValueChanged += onValueChanged;
            m_LimitQpskR1B2RmsEvm.ValueChanged += onValueChanged;
            m_LimitQpskR3B4RmsEvm.ValueChanged += onValueChanged;
            m_Limit16QamR1B2RmsEvm.ValueChanged += onValueChanged;
            m_Limit16QamR3B4RmsEvm.ValueChanged += onValueChanged;
            m_Limit64QamR2B3RmsEvm.ValueChanged += onValueChanged;
            m_Limit64QamR3B4RmsEvm.ValueChanged += onValueChanged;
            m_Limit64QamR5B6RmsEvm.ValueChanged += onValueChanged;
            m_Limit256QamR3B4RmsEvm.ValueChanged += onValueChanged;
            m_Limit256QamR5B6RmsEvm.ValueChanged += onValueChanged;
            m_LimitRfCarrSuppress.ValueChanged += onValueChanged;
            m_LimitRmsEvm.ValueChanged += onValueChanged;
            m_Limit1000ChipsEvm.ValueChanged += onValueChanged;
            // Each element is cast to RelativeAmplitudeParameter in the foreach, so an array
            // element of another type throws InvalidCastException here.
            foreach (RelativeAmplitudeParameter oneLimit in m_LimitAxCommonDcmRmsEvmArray)
            {
                oneLimit.ValueChanged += onValueChanged;
            }
            foreach (RelativeAmplitudeParameter oneLimit in m_LimitAxCommonRmsEvmArray)
            {
                oneLimit.ValueChanged += onValueChanged;
            }
            foreach (RelativeAmplitudeParameter oneLimit in m_LimitAxTriggerBasedDcmRmsEvmArray)
            {
                oneLimit.ValueChanged += onValueChanged;
            }
            foreach (RelativeAmplitudeParameter oneLimit in m_LimitAxTriggerBasedMcs7DcmRmsEvmArray)
            {
                oneLimit.ValueChanged += onValueChanged;
            }
            foreach (RelativeAmplitudeParameter oneLimit in m_LimitAxTriggerBasedMcs7RmsEvmArray)
            {
                oneLimit.ValueChanged += onValueChanged;
            }
            foreach (RelativeAmplitudeParameter oneLimit in m_LimitAxTriggerBasedRmsEvmArray)
            {
                oneLimit.ValueChanged += onValueChanged;
            }
            // The MCS7 maximum power and the trigger-based MCS are not limits, but they also only
            // trigger results and limit regeneration.
            m_MaxPowerOfMcs7.ValueChanged += onValueChanged;
            m_AxTriggerBasedMcs.ValueChanged += onValueChanged;

            // Settings subscribed here change how captured data is demodulated, so they set
            // m_NeedReprocess before signalling Complete.
            EventHandler onCalculateValueChanged = new EventHandler(RestartCalculateAndProcessResults);
            m_SubCarrierSel.ValueChanged += onCalculateValueChanged;
            m_SubCarrierNum.ValueChanged += onCalculateValueChanged;
            m_SymbolTimeAdjustAuto.ValueChanged += onCalculateValueChanged;
            m_SymbolTimeAdjust.ValueChanged += onCalculateValueChanged;
            m_TrkAmplitude.ValueChanged += onCalculateValueChanged;
            m_TrkTiming.ValueChanged += onCalculateValueChanged;
            m_TrkPhase.ValueChanged += onCalculateValueChanged;
            m_TrkMode.ValueChanged += onCalculateValueChanged;
            m_EqTraining.ValueChanged += onCalculateValueChanged;
            m_IQNormalize.ValueChanged += onCalculateValueChanged;
            m_MirrorFreq.ValueChanged += onCalculateValueChanged;
            m_TrackPhase.ValueChanged += onCalculateValueChanged;
            m_acUserSel.ValueChanged += onCalculateValueChanged;
            m_OfdmEnableDeocde.ValueChanged += onCalculateValueChanged;
            m_upperLimitA.ValueChanged += onCalculateValueChanged;
            m_upperLimitB.ValueChanged += onCalculateValueChanged;
            m_lowerLimitA.ValueChanged += onCalculateValueChanged;
            m_lowerLimitB.ValueChanged += onCalculateValueChanged;
            m_RuAllocationAuto.ValueChanged += onCalculateValueChanged;
            m_SymClkErrCompensate.ValueChanged += onCalculateValueChanged;
            m_SmoothEqFilter.ValueChanged += onCalculateValueChanged;
            m_SmoothEqFiltLen.ValueChanged += onCalculateValueChanged;
            m_fofdmEqUseLLtf.ValueChanged += onCalculateValueChanged;
            m_IqCompensation.ValueChanged += onCalculateValueChanged;
            m_IqGainImbalanceCompensation.ValueChanged += onCalculateValueChanged;
            m_IqQuadratureCompensation.ValueChanged += onCalculateValueChanged;
            m_IqTimeSkewCompensation.ValueChanged += onCalculateValueChanged;
            // Carrier IQ estimation has its own handler because it also arms autoscaling.
            m_CarrIQEst.ValueChanged += new EventHandler(CarrEstimationCalculateProcess);
            // Segment number has its own handler because it sets m_segmentchanged instead of
            // m_NeedReprocess.
            m_segmentNum.ValueChanged += new EventHandler(SegmentNumberValueChanged);
        }

        /// <summary>
        /// Like the other post-process handlers, it drops the change while aborted or while
        /// _dirtyMarker is set. _dirtyMarker is cleared only at the end of a full OnProcessResults
        /// pass.
        /// </summary>
        private void SegmentNumberValueChanged(object sender, EventArgs e)
        {
            if (m_isAborted || _dirtyMarker.Value) { return; }

            m_segmentchanged = true;
            SignalMeasControlEv(MeasControlEv.Complete);
        }

        /// <summary>
        /// Signals Complete without setting any flag. OnProcessResults then skips the reprocess
        /// step and only regenerates results and limits, provided an acquisition has completed.
        /// </summary>
        private void OnLimit_ValueChanged(object sender, EventArgs e)
        {
            if (m_isAborted || _dirtyMarker.Value) { return; }

            SignalMeasControlEv(MeasControlEv.Complete);
        }


        /// <summary>
        /// Turning decoding off does not reprocess. Turning it on, or any other subscribed change,
        /// marks a reprocess.
        /// </summary>
        private void RestartCalculateAndProcessResults(object sender, EventArgs e)
        {
            if (m_isAborted || _dirtyMarker.Value) { return; }
            // Compared by reference, so only the decode parameter itself takes this early exit.
            if (m_OfdmEnableDeocde == sender && !m_OfdmEnableDeocde.Value)
            {
                return;
            }

            m_NeedReprocess = true;
            SignalMeasControlEv(MeasControlEv.Complete);
        }

        /// <summary>
        /// Also sets m_fireScaleEvent, so the next results pass raises YAutoScalingRequested in
        /// addition to reprocessing.
        /// </summary>
        private void CarrEstimationCalculateProcess(object sender, EventArgs e)
        {
            if (m_isAborted || _dirtyMarker.Value) { return; }

            m_fireScaleEvent = true;
            m_NeedReprocess = true;
            SignalMeasControlEv(MeasControlEv.Complete);
        }

        /// <summary>
        /// Unlike the post-process handlers, this has no abort or dirty check. It always sets
        /// _EnforceAutoAtten and restarts with true.
        /// </summary>
        private void OptAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            m_enforceAutoAtten.Value = true;
            AbortAndRestart(true);
        }

        #region Meas Result Serializer
        /// <summary>
        /// Registers the results serializer for MeasurementResults with a list of keys it excludes.
        /// The list is mostly frequency, attenuation, trigger, averaging, IF gain and demodulation
        /// settings. The serializer is given SyncRoot, the application and measurement SCPI names,
        /// and this measurement.
        /// </summary>
        private void InitializeMeasResultSerializer()
        {
            string[] excludedParams = {
                                            "Center Frequency",
                                            "Radio Device",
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
                                            "Average Mode",
                                            "Average Counter",
                                            "Average State",
                                            "Average Number",
                                            NameStrings.IfGainBwcc,
                                            "IFGainAuto",
                                            NameStrings.IfGainLevel,
                                            NameStrings.IfGainValue,
                                            NameStrings.SearchLength,
                                            NameStrings.MeasInterval,
                                            NameStrings.MeasOffset,
                                            NameStrings.ResultLengthIn,
                                            NameStrings.ResultLengthInAuto,
                                            NameStrings.MaxResultLength,
                                            NameStrings.FromHtSig,
                                            NameStrings.SubCarrierSel,
                                            NameStrings.SubCarrierNum,
                                            NameStrings.SubCarrierSpacing,
                                            NameStrings.MirrorFreq,
                                            NameStrings.MirrorFreqState,
                                            NameStrings.ModFormat,
                                            NameStrings.DataModeAuto,
                                            NameStrings.GuardIntervalDouble,
                                            NameStrings.SymbolTimeAdjust,
                                            NameStrings.SymbolTimeAdjustAuto,
                                            NameStrings.SyncTrainingSeq,
                                            NameStrings.TrkAmplitude,
                                            NameStrings.TrkPhase,
                                            NameStrings.TrkTiming,
                                            NameStrings.TrkMode,
                                            NameStrings.EqTraining,
                                            NameStrings.IQNormalize,
                                            NameStrings.IQCompensation,
                                            NameStrings.FFTLength,
                                            NameStrings.ChipRate,
                                            NameStrings.ClockAdjust,
                                            NameStrings.Descramble,
                                            NameStrings.EqFilterState,
                                            NameStrings.EqFiltLen,
                                            NameStrings.TrackPhase,
                                            NameStrings.CarrIQEstimation,
                                            NameStrings.EqFilterAlpha,
                                            NameStrings.RefFilterType,
                                            NameStrings.MeasFilterType,
                                            NameStrings.ResolutionBandwidth,
                                            NameStrings.PreselCenter,
                                            NameStrings.PreselAdjust,
                                            NameStrings.ActualSampleInterval,
                                            NameStrings.ActualIFBW,
                                            NameStrings.ActualNumOfSamples,
                                            NameStrings.ActualAcqTime,
                                            NameStrings.OFDMActuralModeFormat,
                                            NameStrings.DSSSActuralModeFormat,
                                            "ofdm11acFreqSync",
                                            "ofdm11acUserSel"
                                            };

            // Built with SyncRoot, so it shares m_lock with result generation.
            WlanEvmMeasResultSerializer wlanEvmSerializer = new WlanEvmMeasResultSerializer(this.SyncRoot,
                   excludedParams, DataDictionary, ParentApplication.ApplicationInfo.ScpiName, ScpiName, this);
            DataSerializers.Add(DataContainerType.MeasurementResults, wlanEvmSerializer);
        }
        #endregion
        #region IQ Capture Serializer
        /// <summary>
        /// Registers the capture buffer serializer, which works on the DataFloat table entry, only
        /// when the parent application supports IQ capture.
        /// </summary>
        public void InitializeCaptureBufferSerializer()
        {
            IIQCaptureApplication app = ParentApplication as IIQCaptureApplication;
            if (app != null)
            {
                // DataFloat is the same table key that StoreRawdataToCaptureBuffer fills.
                CaptureBufferSerializerBase capBufferSerializerBase = new CaptureBufferSerializerBase(ParentApplication.ApplicationInfo.ScpiName, app, "DataFloat");
                DataSerializers.Add(DataContainerType.CaptureBuffer, capBufferSerializerBase);
            }
        }
        #endregion

        #region 11ax Configuration File Serializer
        /// <summary>
        /// Registers the 11ax configuration serializer under the EVM name. SIG-B symbol count and
        /// the per-RU vector keys listed are excluded. The instance is also kept in
        /// m_Wlan11axConfigSerializer.
        /// </summary>
        private void Initialize11axConfigurationSerializer()
        {
            string[] excludedParams = {  "SIG-B Symbols",
                                                "Vector-RU Size",
                                                "Vector-RU State",
                                                "Vector-Number of Users Per each RU",
                                                "Vector-Number of Tx Chains Per each RU",
                                                "Vector-Number of STS Per each user in each RU",
                                                "Vector-Modulation Format Per each user in each RU",
                                                "Vector-MCS Per each user in each RU"
                                            };
            m_Wlan11axConfigSerializer = new Wlan11axConfigSerializer(this,
                excludedParams, DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "EVM");
            this.DataSerializers.Add(DataContainerType.Config11ax, m_Wlan11axConfigSerializer);
        }

        /// <summary>
        /// Posts FileNotFound and returns when File.Exists is false, which also covers null or
        /// empty paths and files that cannot be accessed.
        /// </summary>
        public void DoImportFile(string path)
        {
            if (!File.Exists(path))
            {
                this.m_messageService.PostErrorMsg(ScpiStatusNumber.FileNotFound, "The config file doesn't exist or couldn't be accessed");
                return;
            }

            m_Wlan11axConfigSerializer.Import(path);
        }
        /// <summary>
        /// Passes the path straight to the serializer's Export.
        /// </summary>
        public void DoExportFile(string path)
        {
            m_Wlan11axConfigSerializer.Export(path);
        }
        #endregion

        #region Operations
        /// <summary>
        /// Runs before each acquisition. It clears the abort flag so the change handlers become
        /// active, resets the reprocess and segment flags, and arms one autoscale.
        /// SetMacParametersOnSetup runs before the data lock. Under DataObject.SyncRoot it then
        /// selects the data source, runs the subclass hook, applies the setup assistant, sets up
        /// the EVM MAC, checks the memory limit, and sets up the FFT/SEM MAC when SEM is enabled.
        /// </summary>
        protected override void OnSetup()
        {
            m_isAborted = false;
            m_NeedReprocess = false;
            m_segmentchanged = false;
            m_fireScaleEvent = true;

            Trace.WriteLineIf(_debug.TraceInfo, "On setup", "WLAN EVM Measurement");
            Trace.WriteLineIf(_debug.TraceInfo, "On setup (average counter = " + _averageCounter.Value.ToString() + " )", "WLAN EVM Measurement");

            m_setupMac.SetMacParametersOnSetup();

            lock (DataObject.SyncRoot)
            {
                m_macMeas.DataSource = GetDataSourceTypeValue((DataSourceSoapp)m_dataSource.Value);
                // In Waveform mode the MAC gets the stored capture buffer and its table only when
                // the application supports capture and the buffer is flagged valid. In Input mode
                // AcquisitionPoints is reset to 0.
                if ((DataSourceSoapp)m_dataSource.Value == DataSourceSoapp.Waveform)
                {
                    IIQCaptureApplication app = ParentApplication as IIQCaptureApplication;
                    if (app != null && m_isCaptureBufferValid != null && m_isCaptureBufferValid.Value)
                    {
                        m_macMeas.CaptureBuffer = app.CaptureBuffer;
                        m_macMeas.SaveCaptureResults(app.IQDataTable);
                    }
                }
                else
                {
                    m_macMeas.AcquisitionPoints = 0;
                }
                // Subclass hook, run under the lock before the setup assistant and the MAC Setup.
                OnSetupExtraJobs();
                m_setupAssistantMac.Run();
                m_macMeas.Setup();
                // Runs after Setup and may shorten the MAC's AcquisitionTime before acquisition
                // starts.
                MemoryLimitCheck();
                // The FFT acquisition time is copied in before its assistant and Setup run; when
                // SEM is off the FFT MAC is left as it was.
                if (m_fftSemEnabled.Value)
                {
                    m_fftSemMac.AcquisitionTime = m_fftSemAcqTime.Value;
                    m_setupAssistantFftSemMac.Run();
                    m_fftSemMac.Setup();
                }
            }
        }
        protected virtual void OnSetupExtraJobs()
        {
        }
        /// <summary>
        /// Marks radio-standard auto detection as available once the state machine reaches the
        /// ready state.
        /// </summary>
        protected override void OnReady()
        {
            m_radioStdAutoDetectionAvailable.Value = true;
        }

        /// <summary>
        /// Copies averaging settings to both MACs, pinning the FFT/SEM counter to 1, and resets the
        /// burst bookkeeping. It then decides how many bursts the EVM MAC should detect. With
        /// averaging on, single mode and invalid bursts not ignored, the MAC is asked for the
        /// remaining average count. Continuous mode or ignoring invalid bursts asks for all bursts.
        /// </summary>
        protected override void OnAcquisition()
        {
            Trace.WriteLineIf(_debug.TraceInfo, "On Acquistion", "WLAN EVM Measurement");
            Trace.WriteLineIf(_debug.TraceInfo, "On Acquistion ( average counter : " + _averageCounter.Value.ToString() + " )", "WLAN EVM Measurement");
            m_fftSemMac.AverageState = _averageState.Value;
            m_fftSemMac.AverageCounter = 1;
            m_fftSemMac.AverageNumber = _averageNumber.Value;
            m_macMeas.AverageState = _averageState.Value;
            m_macMeas.AverageCounter = _averageCounter.Value;
            m_macMeas.AverageNumber = _averageNumber.Value;
            // Arms DoMultiBurstLoop to read the burst count of this capture, and restarts burst
            // processing at index 0.
            m_newAcqisition = true;
            m_currentBurstCounter = 0;
            m_currentBurstNumber = 0;
            m_macMeas.BurstIndex = 0;

            if (_averageState.Value)
            {
                if (!m_ignoreInvalidBurst.Value)
                {
                    if (!ContinuousMode.Value)
                    {
                        m_macMeas.DetAllBursts = false;
                        // Remaining averages. For example, a count of 10 with the counter at 3
                        // gives DetBurstNum 7.
                        m_macMeas.DetBurstNum = _averageNumber.Value - _averageCounter.Value;
                    }
                    else
                    {
                        m_macMeas.DetAllBursts = true;
                        m_macMeas.DetBurstNum = 1;
                    }
                }
                else
                {
                    m_macMeas.DetAllBursts = true;
                    m_macMeas.DetBurstNum = 1;
                }
            }
            else
            {
                if (!m_ignoreInvalidBurst.Value)
                {
                    m_macMeas.DetAllBursts = false;
                    m_macMeas.DetBurstNum = 1;
                }
                else
                {
                    m_macMeas.DetAllBursts = true;
                    m_macMeas.DetBurstNum = 1;
                }
            }
            // Trace output only; it records either all-burst detection or the requested burst
            // count.
            if (m_macMeas.DetAllBursts)
            {
                Trace.WriteLineIf(_debug.TraceInfo, "On Acquistion (DetAllBursts = true)", "WLAN EVM Measurement");
            }
            else
            {
                Trace.WriteLineIf(_debug.TraceInfo, "On Acquistion (DetBurstNum: " + m_macMeas.DetBurstNum.ToString() + ")", "WLAN EVM Measurement");
            }
            // With SEM enabled, the FFT MAC runs first when averaging is off, the count is 1, or
            // the counter is still 0, and OnFftSpectrumCompleted then starts the EVM MAC. On later
            // averaging rounds only the EVM MAC runs, so the spectrum is acquired on the first
            // round only.
            if (m_fftSemEnabled.Value)
            {
                if (!_averageState.Value || _averageNumber.Value == 1)
                {
                    m_fftSemMac.Execute();
                }
                else if (_averageState.Value && _averageCounter.Value == 0)
                {
                    // The first time into average mode, need to make sure FFT trace is acquired before EVM data.
                    m_fftSemMac.Execute();
                }
                else
                {
                    m_macMeas.Execute();
                }
            }
            else
            {
                m_macMeas.Execute();
            }
        }

        #region Mac completion notifying
        /// <summary>
        /// Marks data as available for OnProcessResults and signals ShortenMeasurement to the state
        /// machine.
        /// </summary>
        private void OnMacCompleted(object sender, EventArgs args)
        {
            m_didAcquisition = true;
            SignalMeasControlEv(MeasControlEv.ShortenMeasurement);
        }
        /// <summary>
        /// Chains the EVM acquisition after the spectrum, so with SEM enabled the EVM MAC's
        /// Completed event always follows the FFT result.
        /// </summary>
        private void OnFftSpectrumCompleted(object sender, EventArgs e)
        {
            m_macMeas.Execute();
        }

        #endregion

        /// <summary>
        /// With the 11a demod license, adds a MACHeader query under the CALC EVM node. Its response
        /// string is computed by calcMacHeaderString on each query.
        /// </summary>
        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);

            if (WLANMeasUtilities.CheckWLANLicense(WLANType.Demod11a))
            {
                ScpiNode calcNode = theTree.FindNode("CALC");
                ScpiNode vectorNode = calcNode.FindChild("EVM");

                // The response element starts with an empty string, and the UIAction fills it from
                // calcMacHeaderString.
                var resultsElement = new ArbitraryAsciiResponse(new StringDataElement(""));
                UIAction uiAction = new UIAction(new Func<string>(calcMacHeaderString),
                    resultsElement.DataElement);
                ScpiQuery queryAction = new ScpiQuery(null, uiAction, resultsElement);
                ScpiNode fetchChildNode = new ScpiNode("MACHeader", null, queryAction);
                vectorNode.AddChild(fetchChildNode);
            }
        }
        /// <summary>
        /// Returns the decoded MAC header only for 11a/g OFDM with decoding enabled.
        /// </summary>
        private string calcMacHeaderString()
        {
            if (Utilities.Is11ag_OFDM(m_radioStd) && m_OfdmEnableDeocde.Value)
            {
                return _dataDictionary.SafeGet<IStringParameter>(
                    NameStrings.MACHEADERVectorString).Value;
            }
            else
            {
                // In every other case it returns the two-character text of a pair of double
                // quotes, an empty quoted SCPI string.
                return "\"\"";
            }
        }
        /// <summary>
        /// Runs on each Complete and does nothing when aborted. A pending demodulation or segment
        /// change is copied onto the MAC under DataObject.SyncRoot and reprocessed outside the
        /// lock, and the flags are moved into locals and cleared. Results are generated only after
        /// an acquisition. _dirtyMarker is cleared only at the end, so the early returns leave it
        /// set.
        /// </summary>
        protected override void OnProcessResults()
        {
            Trace.WriteLineIf(_debug.TraceInfo, "Entering OnProcessResults", "WLAN EVM Measurement");
            if (m_isAborted)
            {
                return;
            }
            bool needReprocess = false;
            bool segmentChanged = false;
            if (m_NeedReprocess || m_segmentchanged)
            {
                // Settings are written in a fixed order under the data lock, so the dependency
                // resolver cannot change them midway.
                lock (DataObject.SyncRoot)
                {
                    // the order of this calls is important. #1715
                    m_macMeas.OFDMSubcarrierSel = (int)m_SubCarrierSel.Value;
                    m_internalSubCarrierSel.Value = m_SubCarrierSel.Value;
                    m_macMeas.OFDMSubcarrierIndex = m_SubCarrierNum.Value;
                    // Auto symbol-time adjustment maps to selector 0, manual to 1.
                    m_macMeas.OFDMSymTimeAdjSel = m_SymbolTimeAdjustAuto.Value ? 0 : 1;
                    m_macMeas.OFDMSymTimeAdj = m_SymbolTimeAdjust.Value;
                    m_macMeas.OFDMTrkAmp = m_TrkAmplitude.Value;
                    m_macMeas.OFDMTrkTiming = m_TrkTiming.Value;
                    m_macMeas.OFDMTrkPhase = m_TrkPhase.Value;
                    m_macMeas.OFDMTrkMode = (int)m_TrkMode.Value;
                    m_macMeas.OFDMEqTraining = (int)m_EqTraining.Value;
                    SpectrumType mirrorFreq = (SpectrumType)m_MirrorFreq.Value;
                    // Any spectrum type other than INVERT maps to true, for both the OFDM and the
                    // DSSS flag.
                    m_macMeas.OFDMMirrorFreq = (mirrorFreq == SpectrumType.INVERT ? false : true);
                    m_macMeas.DSSSMirrorFreq = (mirrorFreq == SpectrumType.INVERT ? false : true);
                    m_macMeas.OFDMIQNormalize = m_IQNormalize.Value;
                    m_macMeas.DSSSIQNormalize = m_IQNormalize.Value;
                    m_macMeas.DSSSTrkPhase = m_TrackPhase.Value;
                    m_macMeas.OFDMCarrIQEstimation = m_CarrIQEst.Value;
                    m_macMeas.OfdmEnableDecode = m_OfdmEnableDeocde.Value;
                    // The enum is cast between types, so the segment enum values must line up with
                    // WlanEvmMac.SegmentType.
                    m_macMeas.SegmentNum = (WlanEvmMac.SegmentType)m_segmentNum.Value;
                    m_macMeas.OFDM11acUserSel = (int)m_acUserSel.Value;
                    m_macMeas.OFDM11acFreqSync = (int)m_acFreqSync.Value;
                    m_macMeas.OFDM11axRuAllocation = m_RuAllocationAuto.Value;
                    m_macMeas.SymClkErrComp = m_SymClkErrCompensate.Value;
                    m_macMeas.SmoothEqFilt = m_SmoothEqFilter.Value;
                    m_macMeas.SmoothEqFiltLen = m_SmoothEqFiltLen.Value;
                    m_macMeas.fofdmEqUseLLtf = m_fofdmEqUseLLtf.Value;
                    m_macMeas.OFDMIQCompensation = m_IqCompensation.Value;
                    m_macMeas.OFDMIQGainImbalanceCompensation = m_IqGainImbalanceCompensation.Value;
                    m_macMeas.OFDMIQQuadratureErrorCompensation = m_IqQuadratureCompensation.Value;
                    m_macMeas.OFDMIQTimingSkewCompensation = m_IqTimeSkewCompensation.Value;
                }

                // Reprocesses the data already held by the MAC with the settings just written; no
                // new acquisition is made.
                m_macMeas.ReprocessResults();

                // The flags are copied before they are cleared, so ResultsGenerator.Go below
                // receives the values that caused this pass.
                needReprocess = m_NeedReprocess;
                segmentChanged = m_segmentchanged;

                m_NeedReprocess = false;
                m_segmentchanged = false;
            }
            if (m_didAcquisition)
            {
                // Re-read after the reprocess step, so an abort raised in the meantime stops
                // result generation.
                if (m_isAborted)
                {
                    return;
                }
                // Subclass hook, run before the status bits are set and results are generated.
                OnProcessResultsExtraJobs();
                ((IStatusBitsManager)_statusBitsManager).SetStatusBitsWithCustomMessage(m_macMeas.StatusBits);
                Trace.WriteLineIf(_debug.TraceInfo, "get results (go)", "WLAN EVM Measurement");

                lock (SyncRoot)
                {
                    // In ignore mode an invalid burst lowers the average counter by one instead of
                    // producing results. For example, 4 becomes 3, and 0 stays 0 because of the
                    // clamp.
                    if (m_macMeas.IgnoreInvalidBurst && m_macMeas.isBurstInvalid)
                    {
                        _averageCounter.Value = SetAverageCounter(_averageCounter.Value - 1);
                        m_IsResultsUpdated = false;
                        isValidBurstFound = false;
                    }
                    else
                    {
                        // Both flags are passed on, so the generator knows whether the segment or
                        // the demodulation changed since the last pass.
                        m_ResultsGenerator.Go(segmentChanged, needReprocess);
                        LimitTest();
                        m_IsResultsUpdated = true;
                        isValidBurstFound = true;
                    }                              
                }
                // Sweep updated results and if trace available, set trace data too
                if (m_fireScaleEvent)
                {
                    FireAutoScalingEvent();
                }
                // Cleared after every results pass, so autoscaling happens once per setup or
                // carrier-estimation change.
                m_fireScaleEvent = false;

                // Processes the remaining bursts of the same capture before the dirty marker is
                // cleared.
                DoMultiBurstLoop();
            }
            _dirtyMarker.Value = false;
        }

#region Limit test
        /// <summary>
        /// Runs the limit test only when the generator holds valid data, then publishes ClimitsFail
        /// to Calculate Climits Fail. With invalid data the previous flag value remains.
        /// </summary>
        private void LimitTest()
        {
            if (m_ResultsGenerator.ValidData)
            {
                m_ResultsGenerator.LimitTest();
                //used to set the meas result
                this.DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value = m_ResultsGenerator.ClimitsFail;
            }
        }
#endregion

        /// <summary>
        /// Burst count for DoMultiBurstLoop. Standards other than two-80 use the first segment's
        /// count.
        /// </summary>
        private int SetBurstNumber()
        {
            if (!Utilities.IsTwo80(m_radioStd))
            {
                return m_macMeas.BurstNumberInOneAcq;
            }
            // For two-80 with both segments nonzero, the smaller count is used: 5 and 3 give 3, so
            // every burst index processed exists in both segments.
            if (m_macMeas.BurstNumberInOneAcq != 0 && m_macMeas.BurstNumberInOnAcqSegm2 != 0)
            {
                return Math.Min(m_macMeas.BurstNumberInOneAcq, m_macMeas.BurstNumberInOnAcqSegm2);
            }
            else
            {
                // When one segment found no burst, the larger count is used: 5 and 0 give 5.
                return Math.Max(m_macMeas.BurstNumberInOneAcq, m_macMeas.BurstNumberInOnAcqSegm2);
            }
        }

        /// <summary>
        /// Runs after each results pass that followed an acquisition. On the first call after
        /// OnAcquisition it reads the burst count; the counter then becomes 1 because
        /// OnProcessResults has already handled burst 0. Each extra burst is selected with
        /// BurstIndex and reprocessed. Unless it is dropped as invalid in ignore mode, it raises
        /// the average counter by one and regenerates results and limits.
        /// </summary>
        private void DoMultiBurstLoop()
        {
            Trace.WriteLineIf(_debug.TraceInfo, "Enter DoMultiBust function", "WLAN EVM Measurement");
            // Later calls in the same capture, such as those caused by limit changes, keep the
            // earlier count.
            if (m_newAcqisition)
            {
                m_currentBurstNumber = SetBurstNumber();
            }
            m_newAcqisition = false;
            // Incremented even on calls from parameter changes, so repeated Complete signals
            // advance through the capture's bursts.
            m_currentBurstCounter++;
            Trace.WriteLineIf(_debug.TraceInfo, "Burst Number In One Acq: " + m_currentBurstNumber.ToString(), "WLAN EVM multi burst function");
            Trace.WriteLineIf(_debug.TraceInfo, "Burst Counter In One Acq: " + m_currentBurstCounter.ToString(), "WLAN EVM multi burst function");
            Trace.WriteLineIf(_debug.TraceInfo, "Average Counter: " + _averageCounter.Value.ToString(), "WLAN EVM multi burst function");
            // Loops while bursts remain and either the base IsCounterSurpassed holds, averaging is
            // on with the counter below the count, or averaging is off with the counter still 0.
            // Example: 4 bursts, averaging on, count 10, counter 2 gives bursts 1 to 3 processed
            // and the counter ending at 5. With averaging off, the first accepted burst lifts the
            // counter to 1 and ends the loop.
            while (m_currentBurstCounter < m_currentBurstNumber && (IsCounterSurpassed
                || (_averageCounter.Value < _averageNumber.Value && _averageState.Value
                || (_averageCounter.Value == 0 && !_averageState.Value))))
            {
                Trace.WriteLineIf(_debug.TraceInfo, "Enter DoMultiBust Loop ", "WLAN EVM multi burst function");
                // Selects the burst to reprocess; ReprocessResults then works on that burst of the
                // existing capture.
                m_macMeas.BurstIndex = m_currentBurstCounter;
                m_macMeas.ReprocessResults();
                lock (SyncRoot)
                {
                    // When invalid bursts are not ignored, every burst counts toward the average.
                    // In ignore mode a burst counts only when BebopSuccess is true and the burst
                    // is not flagged invalid.
                    if (!m_ignoreInvalidBurst.Value)
                    {
                        _averageCounter.Value = SetAverageCounter(_averageCounter.Value + 1);
                        m_ResultsGenerator.Go(false, false);
                        LimitTest();
                        m_IsResultsUpdated = true;
                    }
                    else if (m_macMeas.BebopSuccess && !m_macMeas.isBurstInvalid)
                    {
                        _averageCounter.Value = SetAverageCounter(_averageCounter.Value + 1);
                        m_ResultsGenerator.Go(false, false);
                        LimitTest();
                        isValidBurstFound = true;      // valid burst found 
                        m_IsResultsUpdated = true;
                    }
                    else
                    {
                        // A rejected burst leaves the counter unchanged, so in ignore mode the
                        // loop moves on to the next burst.
                        m_IsResultsUpdated = false;
                    }
                }
                m_currentBurstCounter++;
                Trace.WriteLineIf(_debug.TraceInfo, "Burst Counter In One Acq: " + m_currentBurstCounter.ToString(), "WLAN EVM multi burst function");
                Trace.WriteLineIf(_debug.TraceInfo, "Average Counter: " + _averageCounter.Value.ToString(), "WLAN EVM multi burst function");
            }
            Trace.WriteLineIf(_debug.TraceInfo, "Exit DoMultiBust function", "WLAN EVM Measurement");
            // In ignore mode the status bits are refreshed from the last burst. If no burst in
            // this pass was valid, results are still generated from the MAC's current data and the
            // counter is set to the full count, so averaging ends instead of waiting for valid
            // bursts.
            if (m_ignoreInvalidBurst.Value)
            {
                ((IStatusBitsManager)_statusBitsManager).SetStatusBitsWithCustomMessage(m_macMeas.StatusBits);
                if (!isValidBurstFound)
                {
                    m_ResultsGenerator.Go(false, false);
                    ((IStatusBitsManager)_statusBitsManager).SetStatusBitsWithCustomMessage(m_macMeas.StatusBits);
                    LimitTest();
                    // Setting the counter to the count also ends the loop condition on any later
                    // call for this capture.
                    _averageCounter.Value = _averageNumber.Value;
                    m_IsResultsUpdated = true;
                }
            }
        }

        /// <summary>
        /// Clamps to the range 0 to the average count. For example, -1 becomes 0, and 11 with a
        /// count of 10 becomes 10.
        /// </summary>
        private int SetAverageCounter(int avgCounter)
        {
            int counter = Math.Max(avgCounter, 0);
            counter = Math.Min(counter, _averageNumber.Value);

            return counter;
        }
        /// <summary>
        /// Subclass hook called from OnProcessResults before status bits and results are generated.
        /// </summary>
        protected virtual void OnProcessResultsExtraJobs()
        {
        }

        /// <summary>
        /// Call back... Return measure data
        /// </summary>
        /// <param name="index">internal id</param>
        /// <returns>measured data for the given id</returns>
        /// 
        public virtual SAListValue UpdateMeasReadFetchData(int index)
        {
            // Each index maps to a dictionary vector or a generated array. A result that does not
            // apply to the current standard, license or enabled feature comes back as a
            // one-element -999 list. Unknown indices fall through to the raw IQ vector.
            switch (index)
            {
                // The raw-capture index returns the generator's first SCPI result array, not the
                // IQ vector used by the default branch.
                case (int)WlanEvmMeasReadFetch.IQCaptureRawData:
                    return new SAListValue(m_ResultsGenerator.ScpiIndex1Results);
                case (int)WlanEvmMeasReadFetch.ErrorVectorMagnitudeInSymbol:
                    return ((SAListParameter<float>)_dataDictionary[NameStrings.EvmSymbolV]).Value;
                case (int)WlanEvmMeasReadFetch.ErrorVectorMagnitudeInCarrier:
                    return ((SAListParameter<float>)_dataDictionary[NameStrings.EvmCarrierV]).Value;
                case (int)WlanEvmMeasReadFetch.ErrorVectorMagnitudeInChip:
                    return ((SAListParameter<float>)_dataDictionary[NameStrings.EvmChipV]).Value;
                case (int)WlanEvmMeasReadFetch.MagnitudeError:
                    return ((SAListParameter<float>)_dataDictionary[NameStrings.MagErrorV]).Value;
                case (int)WlanEvmMeasReadFetch.PhaseError:
                    return ((SAListParameter<float>)_dataDictionary[NameStrings.PhaseErrorV]).Value;
                case (int)WlanEvmMeasReadFetch.IQMeasuredPolarGraph:
                    return ((SAListParameter<float>)_dataDictionary[NameStrings.IQPolarV]).Value;
                case (int)WlanEvmMeasReadFetch.DemodBits:
                    // DSSS returns the DSSS data vector, and every other standard returns the
                    // demodulated bits.
                    if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.DSSS)
                    {
                        return ((SAListParameter<float>)_dataDictionary[NameStrings.DsssDataV]).Value;
                    }
                    else
                    {
                        return ((SAListParameter<float>)_dataDictionary[NameStrings.DemodBitsV]).Value;
                    }
                // Numeric results come from the generator's index-9 array, built during the last
                // results pass.
                case (int)WlanEvmMeasReadFetch.NumericResultsTable:
                    return new SAListValue(m_ResultsGenerator.ScpiIndex9Results);
                // Returns the signal-field bits of the current standard: DSSS preamble for 11b/g,
                // HT-SIG for 11n, VHT-SIG for 11ac and 11af, SIG or SIG-A+B for 11ah, and SIG-A
                // for 11ax.
                case (int)WlanEvmMeasReadFetch.BurstInfo:
                    if (Utilities.Is11bg_DSSS(m_radioStd))
                    {
                        return ((SAListParameter<float>)_dataDictionary[NameStrings.DsssPreambleV]).Value;
                    }
                    else if (Utilities.Is11n(m_radioStd))
                    {
                        return ((SAListParameter<float>)_dataDictionary[NameStrings.OFDM11nHTSigBitV]).Value;
                    }
                    else if (Utilities.Is11ac(m_radioStd) || Utilities.Is11af(m_radioStd))
                    {
                        return ((SAListParameter<float>)_dataDictionary[NameStrings.OFDM11acVHTSigBitV]).Value;
                    }
                    else if (Utilities.Is11ah(m_radioStd))
                    {
                        // Long and long-duplicate 11ah modes return the combined SIG-A and SIG-B
                        // bits; other 11ah modes return the plain SIG bits.
                        var type = (Ofdm11ahStd)_dataDictionary.SafeGet<IEnumParameter>(NameStrings.OFDM11ahStd).Value;
                        if (type == Ofdm11ahStd.StdModeLong || type == Ofdm11ahStd.StdModeLongDup)
                        {
                            return ((SAListParameter<float>)_dataDictionary[NameStrings.OFDM11ahSigAplusBBitV]).Value;
                        }
                        else
                        {
                            return ((SAListParameter<float>)_dataDictionary[NameStrings.OFDM11ahSigBitV]).Value;
                        }
                    }
                    else if (Utilities.Is11ax(m_radioStd))
                    {
                        return ((SAListParameter<float>)_dataDictionary[NameStrings.OFDM11axSigABitV]).Value;
                    }
                    else
                    {
                        return new SAListValue<float>(new float[] { -999f });
                    }
                // Burst header gives the DSSS header for 11b/g and L-SIG bits for 11n, 11ac, 11af
                // and 11ax. For 11a/g OFDM it gives SIG bits only with the 11a demod license.
                case (int)WlanEvmMeasReadFetch.BurstHeader:
                    if (Utilities.Is11bg_DSSS(m_radioStd))
                    {
                        return ((SAListParameter<float>)_dataDictionary[NameStrings.DsssHeaderV]).Value;
                    }
                    else if (Utilities.Is11n(m_radioStd) || Utilities.Is11ac(m_radioStd) || Utilities.Is11af(m_radioStd) || Utilities.Is11ax(m_radioStd))
                    {
                        return ((SAListParameter<float>)_dataDictionary[NameStrings.OFDM11nLSigBitV]).Value;
                    }
                    else if (Utilities.Is11ag_OFDM(m_radioStd) && WLANMeasUtilities.CheckWLANLicense(WLANType.Demod11a))
                    {
                        return ((SAListParameter<float>)_dataDictionary[NameStrings.SIGBitsVector]).Value;
                    }
                    else
                    {
                        return new SAListValue<float>(new float[] { -999f });
                    }
                case (int)WlanEvmMeasReadFetch.PreambleFrequencyError:
                    return ((SAListParameter<float>)_dataDictionary[NameStrings.OFDMPreFreqErrV]).Value;
                case (int)WlanEvmMeasReadFetch.SpectrumView:
                    return ((SAListParameter<float>)_dataDictionary[NameStrings.FftSemSpectrumV]).Value;
                // For 11n, 11ac, 11ah and 11af the summary also needs expanded SCPI results
                // enabled. 11ax returns it unconditionally.
                case (int)WlanEvmMeasReadFetch.BurstInfoSummary:
                    if (Utilities.Is11n(m_radioStd) || Utilities.Is11ac(m_radioStd) || Utilities.Is11ah(m_radioStd) ||
                        Utilities.Is11af(m_radioStd))
                    {
                        if (m_expandingScpiResults.Value)
                        {
                            return _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.OFDM11nBurstInfoV).Value;
                        }
                    }
                    // Reached when expanded results are off or the standard is not one of those
                    // above, so 11ax still returns the burst info vector.
                    if (Utilities.Is11ax(m_radioStd))
                    {
                        return _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.OFDM11nBurstInfoV).Value;
                    }
                    return new SAListValue<float>(new float[] { -999f });
                // Flatness needs a non-DSSS, non-two-80 standard with flatness enabled.
                // FlatnessTrace2 and FlatnessTrace3 below return their limit vectors without that
                // check.
                case (int)WlanEvmMeasReadFetch.FlatnessTrace1:
                    if ((WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.DSSS &&
                        !Utilities.IsTwo80(m_radioStd) && m_flatnessEnabled.Value)
                    {
                        return _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.FlatnessV).Value;
                    }
                    return new SAListValue<float>(new float[] { -999f });
                case (int)WlanEvmMeasReadFetch.FlatnessNumericResultsTable:
                    if ((WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.DSSS &&
                        !Utilities.IsTwo80(m_radioStd) && m_flatnessEnabled.Value)
                    {
                        return new SAListValue(m_ResultsGenerator.ScpiIndex16Results);
                    }
                    return new SAListValue<float>(new float[] { -999f });
                // The SEM trace needs SEM enabled, a non-two-80 standard, and the
                // LicenseWlanMultiMeas feature.
                case (int)WlanEvmMeasReadFetch.FFTSEMTraceResults:
                    if (!Utilities.IsTwo80(m_radioStd) && m_fftSemEnabled.Value && LicenseUtil.IsFeatureLicensed("LicenseWlanMultiMeas"))
                    {
                        return _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.FftSemSpectrumNormalizedV).Value;
                    }
                    return new SAListValue<float>(new float[] { -999f });
                // The SEM numeric table also needs OBW enabled.
                case (int)WlanEvmMeasReadFetch.FFTSEMNumericResults:
                    if (!Utilities.IsTwo80(m_radioStd) && m_fftSemEnabled.Value && m_fftObwEnabled.Value && LicenseUtil.IsFeatureLicensed("LicenseWlanMultiMeas"))
                    {
                        return new SAListValue(m_ResultsGenerator.ScpiIndex18Results);
                    }
                    return new SAListValue<float>(new float[] { -999f });
                case (int)WlanEvmMeasReadFetch.IqGainImbalance:
                    return ((SAListParameter<float>)_dataDictionary[NameStrings.OFDMIqGainImbV]).Value;
                case (int)WlanEvmMeasReadFetch.IqQuadratureError:
                    return ((SAListParameter<float>)_dataDictionary[NameStrings.OFDMIqQuarErrorV]).Value;
                case (int)WlanEvmMeasReadFetch.BfAngles:
                    return ((SAListParameter<float>)_dataDictionary["ofdm11acTXBFCalAngleV"]).Value;
                // Beamforming gain is a single double, wrapped in a one-value list.
                case (int)WlanEvmMeasReadFetch.BfGain:
                    var bfGain = ((IDoubleParameter)_dataDictionary["ofdm11acTXBFGain"]).Value;
                    return new SAListValue((double)bfGain);
                case (int)WlanEvmMeasReadFetch.BfPhases:
                    return ((SAListParameter<float>)_dataDictionary["ofdm11acTXBFCalMagV"]).Value;
                // The flatness upper and lower limit traces are read directly by key.
                case (int)WlanEvmMeasReadFetch.FlatnessTrace2:
                    return ((SAListParameter<float>)_dataDictionary["FlatnessUpperLimitV"]).Value;
                case (int)WlanEvmMeasReadFetch.FlatnessTrace3:
                    return ((SAListParameter<float>)_dataDictionary["FlatnessLowerLimitV"]).Value;
                case (int)WlanEvmMeasReadFetch.FftSemRelLimitTrace:
                    return ((SAListParameter<float>)_dataDictionary[NameStrings.FftSemRelLimitV]).Value;
                case (int)WlanEvmMeasReadFetch.FftSemFailedPointsTrace:
                    return ((SAListParameter<float>)_dataDictionary[NameStrings.FftSemFailedPointsV]).Value;
                case (int)WlanEvmMeasReadFetch.FftSemMeasurementInfo:
                    return _dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.FftSemInfo).Value;
                case (int)WlanEvmMeasReadFetch.UserInformationSummaryInfo:
                    if (Utilities.Is11ax(m_radioStd) && WLANMeasUtilities.CheckWLANLicense(WLANType.Demod11ax))
                    {
                        return _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.OFDM11acUserInfoV).Value;
                    }
                    return new SAListValue<float>(new float[] { -999f });
                case (int)WlanEvmMeasReadFetch.StatePosition:
                    if (Utilities.Is11n(m_radioStd) || Utilities.Is11ac(m_radioStd) || Utilities.Is11ah(m_radioStd) || Utilities.Is11ax(m_radioStd))
                    {
                        return ((SAListParameter<float>)_dataDictionary[NameStrings.OFDMStatePositionV]).Value;
                    }
                    return new SAListValue<float>(new float[] { -999f });
                // The unused-tone table is returned only for 11ax in trigger-based mode; the
                // user-specific results below use the same condition.
                case (int) WlanEvmMeasReadFetch.UnusedToneErrorResultsTable:
                    if (Utilities.Is11ax(m_radioStd) && ((StdModeEnum)m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_TRIG_BASED))
                    {
                        return new SAListValue(GetUnusedToneErrorResults());
                    }
                    return new SAListValue<float>(new float[] { -999f });
                case (int)WlanEvmMeasReadFetch._11axSigbCommonField1:
                    if (Utilities.Is11ax(m_radioStd))
                    {
                        return _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.OFDM11axSigBBitV1).Value;
                    }
                    return new SAListValue<float>(new float[] { -999f });
                case (int)WlanEvmMeasReadFetch._11axSigbCommonField2:
                    if (Utilities.Is11ax(m_radioStd))
                    {
                        return _dataDictionary.SafeGet<SAListParameter<float>>(NameStrings.OFDM11axSigBBitV2).Value;
                    }
                    return new SAListValue<float>(new float[] { -999f });
                case (int)WlanEvmMeasReadFetch._11axUserSpecific:
                    if (Utilities.Is11ax(m_radioStd) && ((StdModeEnum)m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_TRIG_BASED))
                    {
                        return new SAListValue(m_ResultsGenerator.ScpiIndex34Results);
                    }
                    return new SAListValue<float>(new float[] { -999f });
                // This branch returns its sentinel as a double list, unlike the float sentinels
                // elsewhere, matching the double results it returns otherwise.
                case (int)WlanEvmMeasReadFetch.OFDM_Meas_Val:
                    if (Utilities.Is11n(m_radioStd) || Utilities.Is11ac(m_radioStd) || Utilities.Is11af(m_radioStd) || Utilities.Is11ax(m_radioStd) || Utilities.Is11ah(m_radioStd))
                    {
                        return new SAListValue(m_ResultsGenerator.ScpiIndex35Results);
                    }
                    return new SAListValue<double>(new double[] { -999d });
                // Any index not listed above returns the raw IQ data vector.
                default:
                    return ((SAListParameter<float>)_dataDictionary[NameStrings.IQRawDataV]).Value;
            }
        }

        /// <summary>
        /// Builds the unused-tone table. Slot 0 is 1 if any fail indicator is set, otherwise 0.
        /// Slot 1 is the active RU index. Then comes one triplet per error entry: error, limit
        /// mask, margin. For example, 3 errors give 3×3+2 = 11 values, with the last triplet at
        /// indices 8 to 10.
        /// </summary>
        private double[] GetUnusedToneErrorResults()
        {
            bool calcFail = false;
            for (var i = 0; i < m_unusedToneErrorFailIndicatorV.Value.Length; ++i)
            {
                if (m_unusedToneErrorFailIndicatorV.Value[i])
                {
                    calcFail = true;
                    break;
                }
            }

            // The error vector sets the row count, so the mask and margin lists must be at least
            // that long or indexing throws.
            var len = m_unusedToneErrorV.Value.Length;
            var results = len * 3 + 2;
            var values = new double[results];
            values[0] = calcFail ? 1 : 0;
            values[1] = m_activeRuIndex.Value;
            for (var i = 0; i < len; ++i)
            {
                values[i * 3 + 2] = m_unusedToneErrorV.Value[i];
                values[i * 3 + 3] = m_unusedToneErrorLimitMaskV.Value[i];
                values[i * 3 + 4] = m_unusedToneErrorMarginV.Value[i];
            }

            return values;
        }

        /// <summary>
        /// Virtual, so subclasses can create another MAC class. The array manager observer is
        /// attached before the MAC is returned.
        /// </summary>
        protected virtual WlanEvmMac CreateConcreteMac(MacFactory mf, string appName)
        {
            WlanEvmMac wlanEvmMac = (WlanEvmMac)mf.CreateMeasurement("BriroDor.MAC.WlanEvmMac", appName, "MeasScience");
            wlanEvmMac.AddParentArrayManagerObserver(ArrayManagerObserver);
            return wlanEvmMac;
        }

        /// <summary>
        /// Builds the MAC graph and must run before setup. The order is: the EVM MAC and IQ sync
        /// engine, the helpers built on the engine, initialization of the EVM MAC, the FFT/SEM MAC,
        /// then SetupMac, which takes all of them. After that come the setup assistants and their
        /// optional operations, and finally the results generator, which reads both MACs.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            MacFactory mf = MacMetaFactory.Create();
            IPhysicsRequestFactories physicsFactory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            m_macMeas = CreateConcreteMac(mf, appName);
            // The sync engine is created with the physics server host name as its only argument.
            m_commonIQAcq = (IMacSyncEngine)mf.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName,
                    "MeasScience", new object[] { physicsFactory.HostName });
            if (m_commonIQAcq != null)
            {
                m_commonIQAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
                // FE gain and RF power ranging helper families are built when available, and the
                // attenuator with best-EVM always. Without an IQ sync engine,
                // auto attenuation is reported as not equipped.
                if (IoUtils.AutoFeGainAvailable())
                {
                    m_AutoFeGainMop = new AutoFeGain(m_commonIQAcq, DataDictionary);
                }
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    m_AutoPowerRangingMop = new AutoPowerRanging(m_commonIQAcq, DataDictionary);
                    m_radioStdAutoDetectionPowerRangingMop = new RadioStdAutoDetectionPowerRanging(m_commonIQAcq, DataDictionary);
                    AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop in ChpMeas.", m_AutoPowerRangingMop != null);
                    m_isAutoAttenEquipped = true;
                    CreateAutoLeveling();
                }
                {
                    // These helpers and the auto-leveling object are built whenever the sync
                    // engine exists. When power ranging is also available, CreateAutoLeveling runs
                    // a second time and the later object replaces the first.
                    m_autoBestEvmMop = new AutoBestEvm(m_commonIQAcq, DataDictionary);
                    m_autoAttenMop = new AutoAttenuator(m_commonIQAcq, DataDictionary);
                    m_radioStdAutoDetectionMop = new RadioStdAutoDetection(m_commonIQAcq, DataDictionary);
                    m_isAutoAttenEquipped = true;
                    CreateAutoLeveling();
                }
            }
            else
            {
                // Without a sync engine all helpers stay null, and SetupMac receives nulls for
                // them.
                m_isAutoAttenEquipped = false;
            }

            m_macMeas.PhysicsServerLocation = physicsFactory.HostName;
            m_macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            m_macMeas.PlatformDatabase = m_platformDB;
            // The MAC gets its server location, server and platform database before Initialize is
            // called.
            m_macMeas.Initialize(null);

            // The FFT/SEM MAC is created after the EVM MAC has been initialized, and before
            // SetupMac, which needs it.
            m_fftSemMac = CreateConcreteOtherMac(mf, appName);
            m_setupMac = CreateSetupMacInstance();
            m_setupAssistantMac = new SetupAssistant(this, m_macMeas);
            m_setupAssistantFftSemMac = new SetupAssistant(this, m_fftSemMac);

            // Amplitude-correction operations are added to both assistants only when MeasConfig
            // supports them, using each MAC's own handler.
            if (MeasConfig.SupportMPAdapterAmpcor)
            {
                m_setupAssistantMac.AddOperation(new MPAdapterAmpcorAssignOperation(m_setupAssistantMac, m_macMeas.MPAdapterAmpcorHandler));
                m_setupAssistantFftSemMac.AddOperation(new MPAdapterAmpcorAssignOperation(m_setupAssistantFftSemMac, m_fftSemMac.MPAdapterAmpcorHandler));
            }
            if (MeasConfig.SupportAmpcor)
            {
                m_setupAssistantMac.AddOperation(new AmpcorAssignOperation(m_setupAssistantMac, m_macMeas.AmpcorHandler));
                m_setupAssistantFftSemMac.AddOperation(new AmpcorAssignOperation(m_setupAssistantFftSemMac, m_fftSemMac.AmpcorHandler));
            }
            // The power-range operation is added to both assistants only on hardware with RF input
            // power ranging.
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistantMac.AddOperation(new RFInputPowerRangeAssignOperation());
                m_setupAssistantFftSemMac.AddOperation(new RFInputPowerRangeAssignOperation());
            }

            // Created last, because it takes both MACs.
            CreateResultsGenerator();
        }

        /// <summary>
        /// Virtual. Creates, configures and initializes the FFT/SEM MAC the same way as the EVM
        /// MAC, minus the server object.
        /// </summary>
        protected virtual WlanFftSemMac CreateConcreteOtherMac(MacFactory mf, string appName)
        {
            IPhysicsRequestFactories physicsFactory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            WlanFftSemMac fftSemMac = (WlanFftSemMac)mf.CreateMeasurement("BriroDor.MAC.WlanFftSemMac", appName, "MeasScience");
            fftSemMac.AddParentArrayManagerObserver(ArrayManagerObserver);
            fftSemMac.PhysicsServerLocation = physicsFactory.HostName;
            fftSemMac.PlatformDatabase = m_platformDB;
            fftSemMac.Initialize(null);

            return fftSemMac;
        }

        /// <summary>
        /// Virtual. Passes every MAC and helper, some possibly null, so it must run after all of
        /// them are built.
        /// </summary>
        protected virtual SetupMac CreateSetupMacInstance()
        {
            return new SetupMac(m_macMeas, m_commonIQAcq,
                    m_autoAttenMop, m_AutoFeGainMop,
                    DataDictionary, m_platformDB, m_fftSemMac, m_autoLeveling,
                    m_AutoPowerRangingMop, m_autoBestEvmMop, m_radioStdAutoDetectionMop,
                    m_radioStdAutoDetectionPowerRangingMop);
        }
        /// <summary>
        /// Virtual. The generator takes both MACs, the dictionary and this measurement, and reports
        /// to the same array manager observer.
        /// </summary>
        protected virtual void CreateResultsGenerator()
        {
            m_ResultsGenerator = new ResultsGenerator(m_macMeas, m_fftSemMac, DataDictionary, this);
            m_ResultsGenerator.AddParentArrayManagerObserver(ArrayManagerObserver);
        }
        /// <summary>
        /// Uses m_commonIQAcq, so it is called only after the sync engine exists.
        /// </summary>
        protected void CreateAutoLeveling()
        {
            m_autoLeveling = new AutoLeveling(m_commonIQAcq, DataDictionary, m_platformDB);
        }
        /// <summary>
        /// Sets m_isAborted first so the change handlers and OnProcessResults stop acting. It then
        /// clears m_didAcquisition and aborts both MACs; the FFT/SEM MAC is null-checked.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            m_isAborted = true;
            m_didAcquisition = false;
            m_macMeas.Abort();
            if (m_fftSemMac != null)
            {
                m_fftSemMac.Abort();
            }
        }

        /// <summary>
        /// Adapter that lets AbortAndRestart serve as an EventHandler for the parameters subscribed
        /// in InitializeEvents.
        /// </summary>
        private void DoAbortAndRestart(object sender, EventArgs e)
        {
            AbortAndRestart();
        }
        #endregion

        #region presetting/presetted

        /// <summary>
        /// WLANPreset is true while the base preset runs and is cleared in OnPresetted, so code
        /// reading it during the preset sees one in progress.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            DataDictionary.SafeGet<IBooleanParameter>(NameStrings.WLANPreset).Value = true;
            base.OnPresetting(sender, e);
            IBooleanParameter elecAttenState = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            // The electrical attenuator state is re-enabled after the base preset.
            elecAttenState.Enabled = true;
        }

        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            DataDictionary.SafeGet<IBooleanParameter>(NameStrings.WLANPreset).Value = false;
            // The same -999 value UpdateMeasReadFetchData returns for results that do not apply.
            DataDictionary.SafeGet<IIntParameter>(NameStrings.ActuralResultLen).Value = -999;      // need by Fetch.Meas
            // Marker traces are switched off after every preset.
            m_markerDataHandler.DisableMarkerTrace();
        }
        #endregion

        #region PrepareResource and ReleaseResources
        /// <summary>
        /// Marks the state machine dirty, prepares the results generator, enables both MACs and
        /// subscribes their completion events. It then binds trigger step sizes and saves the
        /// baseband IQ auto-range state. ReleaseResources undoes these steps.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
            _measSM.IsDirty = true;
            m_ResultsGenerator.PrepareResources();
            m_macMeas.Enabled = true;
            // Subscribed here and removed in ReleaseResources, so completion events reach this
            // measurement only while resources are prepared.
            m_macMeas.Completed += new EventHandler(OnMacCompleted);
            m_fftSemMac.Enabled = true;
            m_fftSemMac.FftSpectrumCompleted += new EventHandler(OnFftSpectrumCompleted);

            BindTriggerLevelsToScalePerDiv();
            // Saves the auto-range state to a shadow; ReleaseResources restores it from the
            // shadow.
            BBIQRangeParamFactory.SaveRangeAutoShadow(_dataDictionary);

            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Detaches the handlers, disables both MACs, releases the generator and restores the
        /// auto-range shadow before the base release.
        /// </summary>
        public override void ReleaseResources()
        {
            // A new delegate instance still removes the subscription, because delegates on the
            // same method and target compare equal.
            m_macMeas.Completed -= new EventHandler(OnMacCompleted);
            m_macMeas.Enabled = false;
            m_fftSemMac.FftSpectrumCompleted -= new EventHandler(OnFftSpectrumCompleted);
            m_fftSemMac.Enabled = false;
            m_ResultsGenerator.ReleaseResources();
            BBIQRangeParamFactory.RestoreRangeAutoFromShadow(_dataDictionary);
            base.ReleaseResources();
        }
        #endregion

        #region private functions
        /// <summary>
        /// The points needed are the search length times the sample rate. If that exceeds
        /// IoUtils.MaxIQPoints, an error is posted and the MAC acquisition time becomes
        /// (MaxIQPoints − 2) × sample interval. For example, with a 10 ns interval and a limit of
        /// 1,000,002 points, the result is 10 ms. The search length parameter itself is left
        /// unchanged.
        /// </summary>
        private void MemoryLimitCheck()
        {
            double searchLen = DDUtil.ExtractDoubleVal(DataDictionary, NameStrings.SearchLength);
            double sampleInterval = m_macMeas.Actual_SampleInterval;
            double sampleRate = IFBwUtilities.GetSampleRate(sampleInterval);
            double iqPointsRequired = searchLen * sampleRate;
            if (iqPointsRequired > IoUtils.MaxIQPoints)
            {
                m_messageService.PostErrorMsg(ScpiStatusNumber.DataInvalidInMem, "Memory limit caused Search Length to be truncated");
                // In case search length exceeded IOLayer max value set it to the largest acquisition time possible (max points allowed)
                double acquisitionTime = (IoUtils.MaxIQPoints - 2) * sampleInterval;
                m_macMeas.AcquisitionTime = acquisitionTime;
            }
        }

        /// <summary>
        /// Only Input maps to Input; any other data source value, including Waveform, maps to
        /// Waveform.
        /// </summary>
        private CaptureBufferEnums.DataSourceType GetDataSourceTypeValue(DataSourceSoapp dataSourceUi)
        {
            if (dataSourceUi == DataSourceSoapp.Input)
            {
                return CaptureBufferEnums.DataSourceType.Input;
            }
            else
            {
                return CaptureBufferEnums.DataSourceType.Waveform;
            }
        }
        /// <summary>
        /// Pauses the measurement and copies the last acquisition into the application's capture
        /// buffer. Every return path calls Resume, so Pause and Resume stay paired.
        /// </summary>
        public void StoreRawdataToCaptureBuffer()
        {
            Pause();

            IIQCaptureApplication app = ParentApplication as IIQCaptureApplication;
            if (app == null)
            {
                Resume();
                return;
            }
            if (m_macMeas.IQAcquisitionTable == null)
            {
                Resume();
                return;
            }

            // The table is handed to the application before its entries are checked, so it is
            // replaced even when no samples are copied below.
            app.IQDataTable = m_macMeas.IQAcquisitionTable;

            if (!m_macMeas.IQAcquisitionTable.Contains("DataFloat")
                || !m_macMeas.IQAcquisitionTable.Contains("ActualAcquisitionPoints"))
            {
                Resume();
                return;
            }

            float[] data = m_macMeas.IQAcquisitionTable["DataFloat"] as float[];
            // Each point takes two floats: 1,000 points need at least 2,000 values in DataFloat,
            // otherwise nothing is copied.
            int acqpoints = (int)m_macMeas.IQAcquisitionTable["ActualAcquisitionPoints"];
            if (data != null && data.Length >= acqpoints * 2)
            {
                // The buffer is created on first use and resized on every call, then filled and
                // stored back as the table's DataFloat entry.
                if (app.CaptureBuffer == null)
                {
                    app.CaptureBuffer = new SingleArray(acqpoints * 2);
                }

                app.CaptureBuffer.Resize(acqpoints * 2);
                NativeArray.CopyFrom<float>(app.CaptureBuffer, data, 0, 0, acqpoints * 2);
                app.IQDataTable["DataFloat"] = app.CaptureBuffer;
            }

            Resume();
        }
        /// <summary>
        /// View handlers are installed before the base connects its events and removed before it
        /// disconnects them.
        /// </summary>
        protected override void ConnectEvents()
        {
            InstallViewEnableHandlers();
            base.ConnectEvents();
        }
        protected override void DisconnectEvents()
        {
            UninstallViewEnableHandlers();
            base.DisconnectEvents();
        }
        /// <summary>
        /// Gives other components the marker handler created in CreateMarkerIntances.
        /// </summary>
        public WlanEVMMarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }
        /// <summary>
        /// Passes through to the EVM MAC, so it needs ConstructRelationWithMac to have run.
        /// </summary>
        public ArraySegmentEx<float> Ofdm11nStatePos
        {
            get { return m_macMeas.Ofdm11nStatePos; }
        }

        /// <summary>
        /// After swap-in, refreshes the valid microwave-path settings from the Microwave Path
        /// Implemented table.
        /// </summary>
        protected override void SwappedIn()
        {
            base.SwappedIn();

            Hashtable platformDB = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, platformDB);
        }

        #region TriggerParams

        private void BindTriggerLevelsToScalePerDiv()
        {
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ Mag Trigger Level", "TriggerStep", true);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ I Trigger Level", "TriggerStepLevel");

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ Q Trigger Level", "TriggerStepLevel");

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ I Input Trigger Level", "TriggerStepLevel");

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ Q Input Trigger Level", "TriggerStepLevel");

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ Aux Mag Trigger Level", "TriggerStep", true);
        }

        #endregion
        #endregion
        /// <summary>
        /// Raises YAutoScalingRequested with null event arguments. Only OnProcessResults calls it,
        /// and only while m_fireScaleEvent is set.
        /// </summary>
        private void FireAutoScalingEvent()
        {
            if (YAutoScalingRequested != null)
            {
                YAutoScalingRequested(this, null);
            }
        }

        /// <summary>
        /// Raised at most once per results pass, after the results generator has run.
        /// </summary>
        public event EventHandler YAutoScalingRequested;

        /// <summary>
        /// Empty override, so this measurement adds no radio-device restriction infos.
        /// </summary>
        protected override void AddRadioDeviceRestrictDepInfos()
        {

        }

        /// <summary>
        /// Empty override, so no radio-device preset value is applied by this measurement.
        /// </summary>
        protected override void SetRadioDevicePresetValue()
        {

        }
        #endregion
    }
}
