using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Measurements;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.WlanEvm;
using YRefPosition = BriroDor.Measurements.WlanEvm.YRefPosition;
using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.Utils;
using BriroDor.MAC;
using BriroDor.PlatformDatabase;
using BriroDor.Physics;
using Agilent.SAPhysics;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using Keysight.SAPhysics;
using InstConfiguration;
using Xsa.Measurement.Core;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;
using RecallType = Keysight.SA.Data.SettingMeta.RecallType;

namespace BriroDor.Measurements.SpectralFlatness
{
    /// <summary>
    /// Spectral flatness measurement for WLAN signals.
    /// </summary>
    public class SpectralFlatnessMeasurement : MeasurementBase
    {
        public const int ACQ_POINTS_MEM_LIMIT = 4194304;
        /// <summary>
        /// Number of marker slots handed to the marker data handler and marker factory; the marker
        /// specialization loop in CreateStateFactories also runs this many times.
        /// </summary>
        private const int MARKER_NUM = 12;
        public const int STA_SUBCARR_COUNT = 53;
        public const int STN_20_SUBCARR_COUNT = 57;
        public const int STN_40_SUBCARR_COUNT = 117;
        public const int STN_80_SUBCARR_COUNT = 245;
        public const int STN_160_SUBCARR_COUNT = 501;
        /// <summary>
        /// Lock held by OnProcessResults while results are rebuilt; the same object is returned by
        /// SyncRoot and passed to the result serializer, so both sides share one lock.
        /// </summary>
        private readonly object m_lock = new object();
        private IMessageService m_messageService;
        private Hashtable m_platformDB;
        protected MeasMode m_MeasMode;
        private SpectralFlatnessWlan m_MacMeas;
        private SetupMac m_SetupMac;
        private SetupAssistant m_setupAssistant;
        private ResultsGenerator m_ResultsGenerator;
        /// <summary>
        /// Set by OnMacCompleted when a new acquisition finishes. OnProcessResults consumes it
        /// once, applying the MAC status bits with their custom message. OnAbort clears it, so an
        /// aborted run does not report stale status.
        /// </summary>
        private bool m_didAcquisition;
        /// <summary>
        /// Set only by RestartCalculateAndProcessResults; OnProcessResults then reprocesses the
        /// existing MAC data with the current mirror setting instead of acquiring again, and clears
        /// the flag.
        /// </summary>
        private bool m_NeedReprocess;
        /// <summary>
        /// Set by OnLimit_ValueChanged when a limit changes during a valid run; OnProcessResults
        /// then asks the MAC measurement to recalculate limits against the existing data, and
        /// clears the flag.
        /// </summary>
        private bool m_LimitCheck;
        /// <summary>
        /// Starts true and stays true unless ConstructRelationWithMac fails to get an IQ sync
        /// engine, in which case no auto helpers exist and this becomes false.
        /// </summary>
        private bool m_isAutoAttenEquipped = true;

        /// <summary>
        /// IQ sync engine shared by every auto attenuation, front-end gain, power ranging and radio
        /// standard detection helper; Dispose releases it together with the MAC measurement.
        /// </summary>
        private IMacSyncEngine m_commonIQAcq;

        //Adapters
        private DiagAcqParamEventHandlers m_diagAcqParamsEvents;
        private IFrequencyParameter        m_centerFreq;
        private IFrequencyParameter        m_infoBw;
        private IBooleanParameter          m_ifGainState, m_ifGainAutoState, m_internalPreampState;
        private AutoAttenuator m_autoAttenMop;
        private IRelativeAmplitudeParameter m_totalAttenuation;
        private IEnumParameter             m_optAttenMinClip;
        private IBooleanParameter          m_enforceAutoAtten;
        protected AutoFeGain               m_AutoFeGainMop;
        protected AutoPowerRanging         m_AutoPowerRangingMop;
        protected AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults;
        protected IAmplitudeParameter      m_rfInputPowerRange;
        protected IRelativeAmplitudeParameter m_mixerLevelOffset;



        /// <summary>
        /// True from construction until a successful OnSetup, and set again by OnAbort or by
        /// OnSetup for DSSS. While it is true, OnProcessResults returns at once and both reprocess
        /// handlers ignore changes. It is volatile, so each read sees the latest write.
        /// </summary>
        private volatile bool m_isAborted;
        /// <summary>
        /// One-shot flag: ExitProcessResults sets it through SetStatusForUpdate, and
        /// GetStatusForUpdate returns it and clears it in one call.
        /// </summary>
        private volatile bool m_statusForUpdate;
        /// <summary>
        /// Re-entry guard for OnSyncTrainChanged while it writes the previous sync sequence value
        /// back.
        /// </summary>
        private bool m_restoringSyncTrain;

        private IDoubleParameter m_YScaleRefLevel;
        private IEnumParameter m_YScaleRefPos;
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IEnumParameter m_signalInput;
        private IEnumParameter m_inputCoupling;
        private SpectralFlatnessMarkerDataHandler m_markerDataHandler;
        private IEnumParameter m_radioStd;

        /// <summary>
        /// Limit A values are applied to the segment 1 subcarrier ranges and limit B values to the
        /// segment 2 ranges in UpdateLimitForStd; they are also copied to the MAC measurement on
        /// setup and on every change.
        /// </summary>
        private IRelativeAmplitudeParameter LimitAUpper;
        private IRelativeAmplitudeParameter LimitALower;
        private IRelativeAmplitudeParameter LimitBUpper;
        private IRelativeAmplitudeParameter LimitBLower;
        private IIntParameter m_OFDMRadioInfo;

        TriggerParamEvents _triggerParamEvents;

        /// <summary>List containing the results traces.</summary>
        private SAListParameterArray<float> m_traceArray;
        /// <summary>
        /// Display traces for the limit lines. UpdateLimit rebuilds both from the backing arrays
        /// below whenever the radio standard or a limit changes.
        /// </summary>
        private SAListParameter<float> m_UpperLimitTrace;
        private SAListParameter<float> m_LowerLimitTrace;
        /// <summary>
        /// Backing arrays for the limit traces. PrepareResources allocates a 2048-element segment
        /// for each, and UpdateLimitForStd resizes them to twice the standard's maximum subcarrier
        /// plus one.
        /// </summary>
        ArraySegmentEx<float> m_upperLimitArray = new ArraySegmentEx<float>();
        ArraySegmentEx<float> m_lowerLimitArray = new ArraySegmentEx<float>();

        /// <summary>
        /// Created and registered in GetObjectReference rather than fetched from a factory. Its
        /// default is on, and AdcDitherStateDepInfo is registered against it later.
        /// </summary>
        private IBooleanParameter m_adcDitherState;

        // Auto Detection MOPS for combinatorial analysis
        protected RadioStdAutoDetection m_radioStdAutoDetectionMop;
        protected RadioStdAutoDetectionPowerRanging m_radioStdAutoDetectionPowerRangingMop;
        IBooleanParameter m_radioStdAutoDetectionAvailable;
        public bool IsAutoAttenEquipped
        {
            // Reports whether auto attenuation helpers were built; it is only meaningful after
            // ConstructRelationWithMac has run.
            get { return m_isAutoAttenEquipped; }
        }

        /// <summary>
        /// Constructs the <c>SpectralFlatnessMeasurement</c> with the specified parameters.
        /// </summary>
        /// <param name="name"> The name of the measurement.</param>
        /// <param name="parent">The owning application.</param>
        /// <param name="measConfig">The measurement configuration.</param>
        public SpectralFlatnessMeasurement(string name, IApplication parent, MeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            // The message service is fetched first because later setup steps post errors through
            // it.
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            ScpiName = "FLATness";
            DisplayName = "Spectral|Flatness";
            HelpContext = 45700;

            m_platformDB = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Starting aborted makes OnProcessResults and the reprocess handlers do nothing before
            // the first successful OnSetup.
            m_isAborted = true;
            m_MeasMode = MeasMode.WLAN;
            // Initialize creates the state factories, and with them the parameters that
            // GetObjectReference, the dependency rules and the event hookups read, so it has to
            // run before anything else uses DataDictionary.
            Initialize();
            // Runs after Initialize, so this instance replaces the one made in
            // CreateStateFactories and is the one left serving read/fetch through
            // UpdateMeasReadFetchData.
            _measReadFetch = new MeasReadFetch(ScpiName, 3, true, UpdateMeasReadFetchData);
            // Registered last because the serializer's parameter keys and lock must already exist.
            InitializeMeasResultSerializer();
        }

        /// <summary>
        /// Order matters here: the factories create the parameters, GetObjectReference caches them
        /// in fields, InitializeDR builds dependency rules from those fields, and InitializeEvents
        /// subscribes to them.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            _viewAdapter.InitializeDisplayTitle("Spectral Flatness", MeasurementViewAdapter.DisplayTitleScpi.Spectral_Flatness);

            // The active IF database goes into the dictionary before any factory is created, using
            // the normal IF path and auxiliary wideband support as given by MeasConfig.
            _dataDictionary["ActiveIFDB"] = new ActiveIFDatabase(_dataDictionary, IFPathSelection.Normal, MeasConfig.SupportAuxWB);
            CreateStateFactories(new StateFactoryManager(DataDictionary, ScpiExtender));

            GetObjectReference();
            InitializeDR();
            InitializeEvents();
        }

        /// <summary>
        /// Registers every state factory this measurement needs, then specializes the markers and
        /// the auto-attenuation parameters the factories have created; each Add passes true as its
        /// second argument.
        /// </summary>
        private void CreateStateFactories(StateFactoryManager factoryManager)
        {
            _measReadFetch = new MeasReadFetch(ScpiName, 2, true, UpdateMeasReadFetchData);

            factoryManager.Add(new DiagAcqParamFactory(_dataDictionary, ScpiName, null), true);
            m_diagAcqParamsEvents = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);
            //Add Standard set of factories for Atten Adapters

            factoryManager.Add(new AttenParamFactory(DataDictionary), true);
            factoryManager.Add(new FeGainStateFactory(DataDictionary), true);
            // Both the default and the current value are set, so a preset and the present state
            // agree that the mechanical attenuator auto mode is off.
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;

            //Create adapters
            factoryManager.Add(new IQCommonParamFactory(DataDictionary), true);
            factoryManager.Add(new SpectralFlatnessAmptdYScaleParamStateFactory(DataDictionary), true);
            factoryManager.Add(new SpectralFlatBandWidthParamStateFactory(DataDictionary), true);
            factoryManager.Add(new SpectralFlatMeasSetupParamStateFactory(DataDictionary), true);
            factoryManager.Add(new SpectralFlatSpanXScaleParamStateFactory(DataDictionary), true);
            factoryManager.Add(new SpectralFlatViewDisplayParamStateFactory(DataDictionary), true);
            factoryManager.Add(new SpectralFlatTraceResultStateFactory(), true);
            factoryManager.Add(new SpectralFlatResultParamStateFactory(), true);

            // Add state factories required for triggering
            Hashtable platformDB = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool rfBurstTriggerAvailable = (bool)platformDB["RFBurst Trigger Available"];
            bool videoTriggerAvailable = (bool)platformDB["Video Trigger Available"];
            bool periodicTimerAvailable = (bool) platformDB["Periodic Timer Available"];
            PeriodTrigSyncSource syncSrc = PeriodTrigSyncSource.None;
            // The periodic timer is synced to RF burst only when both are available; in every
            // other case it has no sync source. On bools the & operator evaluates both sides and
            // gives the same result as &&.
            if (periodicTimerAvailable & rfBurstTriggerAvailable)
                syncSrc = PeriodTrigSyncSource.RFBurst;
            factoryManager.Add(new
                TriggerParamFactory(DataDictionary, ScpiName, videoTriggerAvailable,
                    rfBurstTriggerAvailable, MeasConfig.SupportBBIQ,
                    new TriggerSource[1], syncSrc, false, true, false), true);
            // These calls record for the trigger layer which trigger sources this measurement
            // supports, so the platform flags decide whether RF burst and periodic timer can be
            // selected.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.RFBurst, rfBurstTriggerAvailable);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.PeriodicTimer, periodicTimerAvailable);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
            // Virtual hook that lets a derived measurement narrow the supported trigger sources
            // after the trigger factory and its events exist.
            SetSupportedTriggerSource();

            factoryManager.Add(new BBIQRangeParamFactory(_dataDictionary, false, "FLAT"), true);

            factoryManager.Add(new StateFactoryWlanCenterFreqParameter(DataDictionary), true);

            // One marker handler is shared by the marker factory, the InterfaceDictionary entry
            // for ICommonMarkerDataHandler and the MarkerDataHandler property, so all of them see
            // the same marker state.
            m_markerDataHandler = new SpectralFlatnessMarkerDataHandler(MARKER_NUM,DataDictionary);
            factoryManager.Add(new SpectralFlatMarkerStateFactory(this, MARKER_NUM, m_markerDataHandler), true);

            // marker initialization
            m_markerDataHandler.Initialize();
            InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), m_markerDataHandler);

            // Specialize markers
            for (int i = 0; i < MARKER_NUM; i++)
            {
                DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i].StepProvider = new SpectralFlatMarkerXStepProvider(_dataDictionary);
                DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i].RpgProvider = new SpectralFlatMarkerXRpgProvider(_dataDictionary);
                DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i].RpgTicksPerRevolution = 36;
                DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXPosition")[i].DefaultValue = 0.0;
                DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXPosition")[i].StepProvider = new LinearSequenceProvider(1.0);
                DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXPosition")[i].RpgProvider = new LinearSequenceProvider(1.0);
                DataDictionary.SafeGet<IDoubleParameterArray>("MarkerYValue")[i].FormattingUIAdapter.Format = "F2";
            }

            // Specialize PRE parameter
            DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled").DefaultValue = false;
            DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled").Value = false;


            factoryManager.Add(new PreselectorParamStateFactory(DataDictionary), true);

            // This checks parent of DataDictionary for "IFPathMode" to decide whether this measurement is at the top level or subapp level.
            if (!_dataDictionary.Parent.Contains("IFPathMode"))
            {
                factoryManager.Add(new IFPathSelectionStateFactory(_dataDictionary, false), true);
            }
            // The microwave path factory is always added, whether or not the IF path factory above
            // was.
            factoryManager.Add(new MicrowavePathStateFactory(_dataDictionary, false, true, true), true);

        }

        /// <summary>
        /// Empty in this class; a derived measurement overrides it to restrict trigger sources, and
        /// CreateStateFactories calls it once after the trigger events are created.
        /// </summary>
        protected virtual void SetSupportedTriggerSource()
        {
            //Do nothing (WLAN will overrule this). 
        }

        /// <summary>
        /// The MAC measurement and the IQ sync engine are disposed only on an explicit dispose.
        /// Both references are nulled in either case, so later use finds null rather than a
        /// disposed object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_MacMeas != null)
                {
                    m_MacMeas.Dispose();
                }

                if (m_commonIQAcq != null)
                    m_commonIQAcq.Dispose();
            }
            m_MacMeas = null;
            m_commonIQAcq = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Helper function to get object instances from the data dictionary.
        /// </summary>
        private void GetObjectReference()
        {
            //averaging
            _averageMode = DataDictionary.SafeGet<IExpRepeatParameter>("Average Mode");
            // Fetches the shared averaging parameters and then gives them this measurement's
            // limits, defaults, recall types and SCPI paths.
            _averageState = DataDictionary.SafeGet<IBooleanParameter>("Average State");
            _averageNumber = DataDictionary.SafeGet<IIntParameter>("Average Number");
            _averageCounter = DataDictionary.SafeGet<IIntParameter>("Average Counter");
            _averageNumber.DisplayName = "Avg/Hold Number";
            m_radioStd = DataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
            m_radioStdAutoDetectionAvailable = DataDictionary.SafeGet<IBooleanParameter>(WlanNameStringModeSetup.RadioStdAutoDetectionAvailable);


            // The average count runs from 1 to 10000 with a default of 10. The knob moves it by 1
            // and the step keys by 10, so the step-up key takes 10 to 20.
            _averageNumber.MaxValue = 10000;
            _averageNumber.MinValue = 1;
            _averageNumber.DefaultValue = 10;

            _averageNumber.RpgProvider = new ConstantStepProvider(1);

            _averageNumber.StepProvider = new ConstantStepProvider(10);

            // The counter's maximum follows the number's maximum, so the counter can reach any
            // count the user can set.
            _averageCounter.MaxValue = _averageNumber.MaxValue;
            _averageMode.SaveRecallType = RecallType.Trace_Measurement;
            // Repeat is both the default and the current averaging mode, so preset and the fresh
            // state agree.
            _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
            _averageMode.Value = ExpRepeatParameter.ExpRepeat.Repeat;
            ScpiExtender.SetScpiCommand(_averageMode, "[:SENSe]:FLATness:AVERage:TCONtrol");
            ScpiExtender.SetScpiQuery(_averageMode, "[:SENSe]:FLATness:AVERage:TCONtrol");

            _averageState.SaveRecallType = RecallType.Trace_Measurement;
            _averageState.DefaultValue = false;
            _averageState.Value = false;
            ScpiExtender.SetScpiCommand(_averageState, "[:SENSe]:FLATness:AVERage[:STATe]");
            ScpiExtender.SetScpiQuery(_averageState, "[:SENSe]:FLATness:AVERage[:STATe]");

            _averageNumber.SaveRecallType = RecallType.Trace_Measurement;
            ScpiExtender.SetScpiCommand(_averageNumber, "[:SENSe]:FLATness:AVERage:COUNt");
            ScpiExtender.SetScpiQuery(_averageNumber, "[:SENSe]:FLATness:AVERage:COUNt");

            // The running counter is recalled with IQ measurement data and has its SCPI command
            // and query set to null.
            _averageCounter.SaveRecallType = RecallType.IQMeasurement;
            ScpiExtender.SetScpiCommand(_averageCounter, null);
            ScpiExtender.SetScpiQuery(_averageCounter, null);

            m_centerFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            m_infoBw = DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.InfoBw);
            m_signalInput = DataDictionary.SafeGet<IEnumParameter>("RF Signal Input");
            m_inputCoupling = DataDictionary.SafeGet<IEnumParameter>("Input Coupling");
            m_YScaleRefLevel = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.YRefLevel_RfEnv);
            m_YScaleDiv = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.YScalePerDiv_RfEnv);
            m_YScaleRefPos = DataDictionary.SafeGet<IEnumParameter>(NameStrings.YRefPosition_RfEnv);

            m_totalAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            m_enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_optAttenMinClip = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            // If no shared parameter with this key exists, a local one is built, so
            // m_optAttenMinClip is set either way when InitializeEvents subscribes to it.
            if (m_optAttenMinClip == null)
                m_optAttenMinClip = CreatePowRagneOptCommand();

            m_ifGainState = DataDictionary.SafeGet<IBooleanParameter>("IFGain");
            m_ifGainAutoState = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            m_internalPreampState = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");

            // The radio info value read here picks between limit tables inside UpdateLimit for
            // several radio standards.
            m_OFDMRadioInfo = DataDictionary.SafeGet<IIntParameter>(NameStrings.OFDMRaidoInfo);
            LimitAUpper = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UpperLimitA);
            LimitALower = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LowerLimitA);
            LimitBUpper = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UpperLimitB);
            LimitBLower = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LowerLimitB);
            m_UpperLimitTrace = DataDictionary.SafeGet<SAListParameter<float>>("UpperLimitTrace");
            m_LowerLimitTrace = DataDictionary.SafeGet<SAListParameter<float>>("LowerLimitTrace");
            m_traceArray = DataDictionary.SafeGet<SAListParameterArray<float>>("ResultTraceArray");
            m_mixerLevelOffset = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset");

            // Registered under the same key it is given, with a default of on and the current
            // value set from that default, so AdcDitherStateDepInfo finds it in the dictionary.
            m_adcDitherState = new BooleanParameter();
            m_adcDitherState.Key = "AdcDitherState";
            DataDictionary.Add("AdcDitherState", m_adcDitherState);
            m_adcDitherState.DefaultValue = true;
            m_adcDitherState.Value = m_adcDitherState.DefaultValue;

        }

        /// <summary>
        /// Builds the mechanical attenuator range option as an enum parameter that defaults to
        /// MinMech and is recalled with hardware settings. It binds only a SCPI command, with no
        /// query.
        /// </summary>
        private IEnumParameter CreatePowRagneOptCommand()
        {
            IEnumParameter optAttenMinClip = new EnumParameter<PowRfRangeOptCommandType>(true, null);
            optAttenMinClip.DefaultValue = PowRfRangeOptCommandType.MinMech;
            optAttenMinClip.Key = "Optimize Mechanical Atten Range";
            optAttenMinClip.Value = optAttenMinClip.DefaultValue;
            optAttenMinClip.SaveRecallType = RecallType.Hardware;
            ScpiExtender.SetScpiCommand(optAttenMinClip, "[:SENSe]:POWer[:RF]:RANGe:OPTimize");
            return optAttenMinClip;
        }

        /// <summary>
        /// Tracing is turned off and the state lock set before any dependency info is added. Init
        /// runs last, after AddDependencyInfos has registered every info.
        /// </summary>
        private void InitializeDR()
        {

            // Measurment-specific initializations:

            _dependencyResolver.TracingOff();

            // Make the Dependency Resolver lock on the global 'DataObject.SyncRoot'.
            _dependencyResolver.StateLock = DataObject.SyncRoot;


            AddDependencyInfos();

            _dependencyResolver.Init();
        }

        /// <summary>
        /// Virtual so a derived measurement can add or change rules. It sets the state lock and
        /// tracing itself as well, so these settings hold however it is reached. Several infos read
        /// fields cached by GetObjectReference, which must therefore run first.
        /// </summary>
        protected virtual void AddDependencyInfos()
        {
            _dependencyResolver.StateLock = DataObject.SyncRoot;
            _dependencyResolver.TracingOff();
            // Trigger dependencies; whether a video trigger level parameter exists in the
            // dictionary decides the video trigger part.
            TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, DataDictionary.Contains("Video Trigger Level"), true, true, true);

            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            _dependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            _dependencyResolver.Add(new IfGainAutoManDepInfo(m_ifGainAutoState));
            // The IF gain state rule takes the auto state, total attenuation, preamp, center
            // frequency and information bandwidth parameters cached in GetObjectReference; if
            // those fields were still null here the rule would hold null references.
            _dependencyResolver.Add(new IfGainStateDepInfo(m_ifGainState,
                                                           m_ifGainAutoState,
                                                           m_totalAttenuation,
                                                           m_internalPreampState,
                                                           m_centerFreq,
                                                           m_infoBw));
            _dependencyResolver.Add(new LoDitherDepInfo(DataDictionary));
            _dependencyResolver.Add(new CenterFreqDepInfo(DataDictionary));

            // The two Type arrays hand the attenuation rules lists of dependency info types;
            // CenterFreqDepInfo, InfoBWDepInfo and InternalPreampOnOffDepInfo are among those this
            // method registers.
            AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver, m_infoBw,
                                               new[] { typeof(CenterFreqDepInfo),
                                                       typeof(InfoBWDepInfo),
                                                       typeof(InternalPreampOnOffDepInfo) },
                                               new[] { typeof(CenterFreqDepInfo), typeof(InfoBWDepInfo), typeof(ElecAttenOnDepInfo) });

            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, m_infoBw);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

            Type[] domainTypes = { typeof(CenterFreqDepInfo) };
            _dependencyResolver.Add(new CommonPreselectorAdjustDepInfo(DataDictionary, m_infoBw, domainTypes));

            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, m_infoBw, new[] { typeof(CenterFreqDepInfo), typeof(InfoBWDepInfo) }));

            // Front-end gain rules and their abort-and-restart rule are added only when the
            // hardware reports front-end gain.
            if (IoUtils.FeGainAvailable())
            {
                FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, DependencyResolver, this);
            }
            #region Microwave Path DR

            // Setting types passed to the low band switch bypass rule; all four are dependency
            // infos registered in this method.
            Type[] microwavePathSettings =
                        {
                            typeof(InternalPreampOnOffDepInfo),
                            typeof(InternalPreampBandDepInfo),
                            typeof(CenterFreqDepInfo),
                            typeof(InfoBWDepInfo)
                        };

            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true,
                true, new LowBandSwitchBypassDepInfo(DataDictionary, microwavePathSettings));

            /* Abort-restart dependency for microwave path factory handled separately. */
            base.DependencyResolver.Add(new RecallEventDepInfo(DataDictionary));
            #endregion

            //Common settings
            _dependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            _dependencyResolver.Add(new SignalInputDepInfo(DataDictionary));
            _dependencyResolver.Add(new InputCouplingDepInfo(DataDictionary));
            DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));
            //NGM
            _dependencyResolver.Add(new PhaseNoiseOptDepInfo(_dataDictionary));
            _dependencyResolver.Add(new PhaseNoiseOptAutoDepInfo(_dataDictionary));

            //MODeMOD and SCPI
            _dependencyResolver.Add(new WlanModeSetupRadioStdDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WlanPeakToMeanRatioDepInfo(_dataDictionary));
            _dependencyResolver.Add(new NFFTDepInfo(_dataDictionary));
            _dependencyResolver.Add(new InfoBWDepInfo(_dataDictionary));
            _dependencyResolver.Add(new InfoBWTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntervalDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SymbolTimeAdjustDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SpectrumDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MirrorSpectrumDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SearchLengthDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacingDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HESubCarrSpacingDepInfo(_dataDictionary));

            //limits
            _dependencyResolver.Add(new UpperLimitADepInfo(_dataDictionary));
            _dependencyResolver.Add(new UpperLimitBDepInfo(_dataDictionary));
            _dependencyResolver.Add(new LowerLimitADepInfo(_dataDictionary));
            _dependencyResolver.Add(new LowerLimitBDepInfo(_dataDictionary));

            //Meas setup
            _dependencyResolver.Add(new XAutoScalingRfEnvDepInfo(_dataDictionary));
            _dependencyResolver.Add(new XScaleDivDepInfo(_dataDictionary));
            _dependencyResolver.Add(new XRefValueDepInfo(_dataDictionary));
            _dependencyResolver.Add(new XRefPositionDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OFDMStdOutDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrierCountDepInfo(_dataDictionary));
            _dependencyResolver.Add(new YScaleRefDepInfo(_dataDictionary));

            _dependencyResolver.Add(new YScaleDivRfEnvDepInfo(_dataDictionary));
            _dependencyResolver.Add(new YAutoScalingRfEnvDepInfo(_dataDictionary));
            _dependencyResolver.Add(new YRefPositionDepInfo(_dataDictionary));

            //802.11af/ah/ax
            _dependencyResolver.Add(new WlanModeSetupRadioStdAutoDetectionDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11agDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormatDsssOfdmDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11n20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11n40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ac20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ac40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ac80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ac160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11acTwo80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ah1MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ah2MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ah4MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ah8MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ah16MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11p10MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11p5MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11af6MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11af7MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11af8MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ax20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ax40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ax80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11ax160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ModFormat11axTwo80MDepInfo(_dataDictionary));

            _dependencyResolver.Add(new GuardIntvl11agDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvlDsssOfdmDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11n20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11n40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ac20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ac40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ac80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ac160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11acTwo80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ax20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ax40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ax80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ax160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11axTwo80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ah1MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ah2MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ah4MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ah8MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11ah16MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11p10MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11p5MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11af6MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11af7MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new GuardIntvl11af8MDepInfo(_dataDictionary));

            _dependencyResolver.Add(new OtherGuardIntvl11agDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvlDsssOfdmDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11n20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11n40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ac20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ac40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ac80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ac160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11acTwo80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ax20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ax40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ax80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ax160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11axTwo80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ah1MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ah2MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ah4MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ah8MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11ah16MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11p10MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11p5MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11af6MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11af7MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new OtherGuardIntvl11af8MDepInfo(_dataDictionary));

            _dependencyResolver.Add(new SubCarrSpacing11agDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacingDsssOfdmDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11n20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11n40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ac20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ac40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ac80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ac160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11acTwo80MDepInfo(_dataDictionary));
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
            _dependencyResolver.Add(new SubCarrSpacing11ah1MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ah2MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ah4MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ah8MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11ah16MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11p10MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11p5MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11af6MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11af7MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new SubCarrSpacing11af8MDepInfo(_dataDictionary));

            _dependencyResolver.Add(new HeLtfSize11ax20MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HeLtfSize11ax40MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HeLtfSize11ax80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HeLtfSize11ax160MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HeLtfSize11axTwo80MDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WlanModeSetupHeLtfSizeDepInfo(_dataDictionary));
            // Abort-and-restart rule bound to this measurement, so changes it covers call back
            // into AbortAndRestart.
            _dependencyResolver.Add(new AbortRestartDepInfo(this, _dataDictionary));
            _dependencyResolver.Add(new RadioStdAutoDetectionAvailableDepInfo(_dataDictionary));


            #region Amplitude Correction DR

            // Amplitude correction rules are added first, then the multi-port adapter correction
            // rules, which depend on MeasConfig.
            AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);

            AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(MeasConfig, this, DependencyResolver);

            #endregion

            // ADC Dithering
            _dependencyResolver.Add(new AdcDitherStateDepInfo(DataDictionary));

            // Always re-acquire when BBIQ signal input is switched
            _dependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));

            // Baseband IQ range rules, then their abort-and-restart rule bound to this
            // measurement.
            BBIQRangeParamFactory.AddBbiqRangeDepInfos(DataDictionary, DependencyResolver);
            BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this);
        }



        /// <summary>
        /// Helper function to initialize the events that will be used in the spawned object.
        /// </summary>
        private void InitializeEvents()
        {

            // Changes to diagnostic acquisition parameters restart the measurement through the
            // same handler as other acquisition settings.
            EventHandler diagAcqHandler = DoAbortAndRestart;
            m_diagAcqParamsEvents.UpdateDiagAcqData += diagAcqHandler;

            // These events are for input changing
            RegisterWithRestartHandler(_averageMode);
            RegisterWithRestartHandler(_averageNumber);
            RegisterWithRestartHandler(_averageState);

            // Event handlers from acquisition settings
            ITimeFreqParameter sl = DataDictionary.SafeGet<ITimeFreqParameter>(NameStrings.TimeSearchLength);
            IDoubleParameter   ta = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.TimeAdj);
            IEnumParameter     ss = DataDictionary.SafeGet<IEnumParameter>(NameStrings.SycnSequence);
            IEnumParameter     ms = DataDictionary.SafeGet<IEnumParameter>(NameStrings.MirrorSpectrum);
            IEnumParameter     ft = DataDictionary.SafeGet<IEnumParameter>(NameStrings.FilterType);


            // Search length, time adjustment, sync sequence and filter type all change what is
            // acquired, so each one forces an abort and restart.
            sl.ValueChanged += DoAbortAndRestart;
            ta.ValueChanged += DoAbortAndRestart;
            ss.ValueChanged += DoAbortAndRestart;
            // The sync sequence also gets a validator, subscribed after the restart handler; it
            // may write the previous value back.
            ss.ValueChanged += OnSyncTrainChanged;
            ft.ValueChanged += DoAbortAndRestart;
            // Mirror spectrum only changes how existing data is processed, so it asks for a
            // reprocess without a new acquisition.
            ms.ValueChanged += RestartCalculateAndProcessResults;
            if (m_optAttenMinClip != null)
                m_optAttenMinClip.DataTouched += OptAttenMinClip_DataTouched;
            // Center frequency and information bandwidth changes go to the base class's frequency
            // change handling.
            SubscribeToFrequencyChangeEvents(m_centerFreq, m_infoBw);
        }

        public void FirePresetMask()
        {
        }

        /// <summary>
        /// Touching the optimization option, even with the same value, turns on enforced auto
        /// attenuation and then forces a restart, so the next acquisition reranges the attenuator.
        /// </summary>
        private void OptAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            m_enforceAutoAtten.Value = true;
            AbortAndRestart(true);
        }

        /// <summary>
        /// Lists the parameter keys stored together with serialized results: frequency,
        /// attenuation, preamp, every trigger source's settings, trigger holdoff and IF gain.
        /// </summary>
        private void InitializeMeasResultSerializer()
        {
            string[] parameters = new[]
          {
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

            "IFGain",
            "IFGainAuto"
            };
            // The serializer gets SyncRoot, so it holds the same lock as OnProcessResults, and it
            // is registered for the DisplaySpecial container type.
            SpectralFlatnessResultSerializer serObj =
                new SpectralFlatnessResultSerializer(SyncRoot,
                                       parameters,
                                       (DataDictionary)DataDictionary,
                                       ParentApplication.ApplicationInfo.ScpiName,
                                       ScpiName);
            DataSerializers.Add(DataContainerType.DisplaySpecial, serObj);
        }

        /// <summary>
        /// Creates the MAC measurement and the IQ sync engine by type name for the given
        /// application, then builds everything that depends on them. PrepareResources, OnSetup,
        /// OnAcquisition, OnProcessResults and ReleaseResources all use the objects made here, so
        /// this must run before them.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            MacFactory macFactory = MacMetaFactory.Create();
            m_MacMeas = (SpectralFlatnessWlan)macFactory.CreateMeasurement(
                                               "BriroDor.MAC.SpectralFlatnessWlan", appName, "MeasScience");
            // The MAC measurement, the sync engine and the results generator all report to the
            // same array manager observer as this measurement.
            m_MacMeas.AddParentArrayManagerObserver(ArrayManagerObserver);

            IPhysicsRequestFactories physicsFactory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            // The physics host name is passed as the only constructor argument. If the factory
            // yields null, the cast yields null as well, and the else branch below marks auto
            // attenuation as unavailable.
            m_commonIQAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement(
                                            "BriroDor.MAC.IQAcqHandler", appName, "MeasScience",
                                            new Object[] { physicsFactory.HostName });

            if (m_commonIQAcq != null)
            {
                m_commonIQAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
                // Automatic front-end gain or else RF input power ranging is created when
                // available, and the auto attenuator always. A helper not created stays null and
                // SetupMac gets it as null.
                if (IoUtils.AutoFeGainAvailable())
                {
                    m_AutoFeGainMop = new AutoFeGain(m_commonIQAcq, _dataDictionary);
                }
                else if (IoUtils.RFInputPowerRangingAvailable)
                {
                    m_AutoPowerRangingMop = new AutoPowerRanging(m_commonIQAcq, DataDictionary);
                    m_radioStdAutoDetectionPowerRangingMop = new RadioStdAutoDetectionPowerRanging(m_commonIQAcq, DataDictionary);
                    AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop in ChpMeas.", m_AutoPowerRangingMop != null);
                    m_isAutoAttenEquipped = true;
                }
                {
                    m_autoAttenMop = new AutoAttenuator(m_commonIQAcq, DataDictionary);
                    m_radioStdAutoDetectionMop = new RadioStdAutoDetection(m_commonIQAcq, DataDictionary);
                    m_isAutoAttenEquipped = true;
                }
            }
            else
            {
                m_isAutoAttenEquipped = false;
            }

            // The MAC measurement gets the physics server location, the platform database and the
            // server service before Initialize, which runs last with a null argument.
            m_MacMeas.PhysicsServerLocation = physicsFactory.HostName;
            m_MacMeas.PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            m_MacMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            m_MacMeas.Initialize(null);

            //Create the SetupAssistant
            m_setupAssistant = new SetupAssistant(this, m_MacMeas);
            if (MeasConfig.SupportAmpcor)
                m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, m_MacMeas.AmpcorHandler));
            if (MeasConfig.SupportMPAdapterAmpcor)
                m_setupAssistant.AddOperation(new MPAdapterAmpcorAssignOperation(m_setupAssistant, m_MacMeas.MPAdapterAmpcorHandler));
            if (IoUtils.RFInputPowerRangingAvailable)
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            // Runs last, so SetupMac receives every helper created above, including those left
            // null.
            CreateSetupMacAndResultGenerator();
        }

        /// <summary>
        /// Virtual so a derived measurement can supply its own setup and results objects. Any of
        /// the auto helpers passed to SetupMac may be null, depending on which branch
        /// ConstructRelationWithMac took.
        /// </summary>
        protected virtual void CreateSetupMacAndResultGenerator()
        {
            m_SetupMac = new SetupMac(m_MacMeas, m_commonIQAcq, m_autoAttenMop, m_AutoFeGainMop,
                                          _dataDictionary, m_platformDB, m_messageService,
                                          m_AutoPowerRangingMop, m_radioStdAutoDetectionMop, m_radioStdAutoDetectionPowerRangingMop);
            m_ResultsGenerator = new ResultsGenerator(this, m_MacMeas, _dataDictionary, _statusBitsManager);
            m_ResultsGenerator.AddParentArrayManagerObserver(ArrayManagerObserver);

        }

        protected override void OnReady()
        {
            // Radio standard auto detection is marked available once the measurement is ready.
            m_radioStdAutoDetectionAvailable.Value = true;
        }

        // When the acquisition finishes, take over the status bits and signal that results can be processed.
        void OnMacCompleted(object sender, EventArgs args)
        {
            _statusBitsManager.SetStatusBits(m_MacMeas.StatusBits);
            // OnProcessResults consumes this flag: it applies the status bits again with their
            // custom message and then clears it.
            m_didAcquisition = true;
            // Change the state to be ProcessingResult
            SignalMeasControlEv(MeasControlEv.Done);
        }


        /// <summary>
        /// DSSS is rejected here without touching the MAC measurement, because the flatness
        /// measurement does not support it. Every other standard pushes settings and limits to the
        /// MAC measurement and sets it up.
        /// </summary>
        protected override void OnSetup()
        {
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Dsss)
            {
                // Marking the run aborted makes OnProcessResults skip. The results are cleared and
                // the result update flag is raised, so the display shows an empty result before
                // the settings conflict error is posted.
                m_isAborted = true;
                m_ResultsGenerator.ClearResults();
                IBooleanParameter yaupdate = _dataDictionary.SafeGet<IBooleanParameter>(NameStringDisplay.ResultUpdate);
                yaupdate.Value = true;
                m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "802.11b/g-DSSS is not supported in Flatness Measurement");

            }
            else
            {
            // Clearing the aborted flag first lets processing run. MAC parameters and the four
            // limits are copied before the setup assistant runs, and the MAC measurement's Setup
            // comes last so it sees everything already assigned.
            m_isAborted = false;
            m_SetupMac.SetMacParametersOnSetup();
            m_MacMeas.LimitAUpper = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UpperLimitA).Value;
            m_MacMeas.LimitALower = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LowerLimitA).Value;
            m_MacMeas.LimitBUpper = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UpperLimitB).Value;
            m_MacMeas.LimitBLower = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LowerLimitB).Value;
            m_setupAssistant.Run();
            m_MacMeas.Setup();
            }
        }


        /// <summary>
        /// Averaging settings are copied to the MAC measurement just before Execute. The counter is
        /// passed one higher than the stored value, so a stored 4 is sent as 5. Completion comes
        /// back through the Completed event to OnMacCompleted.
        /// </summary>
        protected override void OnAcquisition()
        {
            m_MacMeas.AverageState = _averageState.Value;
            m_MacMeas.AverageCounter = _averageCounter.Value + 1;
            m_MacMeas.AverageNumber = _averageNumber.Value;
            m_MacMeas.Execute();
        }

        /// <summary>
        /// Nothing happens once the run is aborted. Otherwise, under m_lock, the pending flags are
        /// handled in a fixed order before the results generator runs: reprocess, status bits, then
        /// limit recheck. Each flag is cleared right after use, so one request is served once.
        /// </summary>
        protected override void OnProcessResults()
        {
            if (m_isAborted)
                return;

            lock (m_lock)
            {
                if (m_NeedReprocess)
                {
                    // Only NORMal maps to a non-mirrored frequency axis; every other mirror value
                    // sets OFDMMirrorFreq to true before the existing data is reprocessed.
                    MirrorSpectrum ms =
                        (MirrorSpectrum)DataDictionary.SafeGet<IEnumParameter>(NameStrings.MirrorSpectrum).Value;
                    m_MacMeas.OFDMMirrorFreq = (ms == MirrorSpectrum.NORMal) ? false : true;
                    m_MacMeas.ReProcessResults();
                    m_NeedReprocess = false;
                }
                if (m_didAcquisition)
                {
                    _statusBitsManager.SetStatusBitsWithCustomMessage(m_MacMeas.StatusBits);
                    m_didAcquisition = false;
                }
                if (m_LimitCheck)
                {
                    m_MacMeas.ReCalcaulteLimits();
                    m_LimitCheck = false;
                }

                // Results are generated only after any reprocess and limit recalculation, so the
                // pass/fail state below reflects the latest data and limits.
                m_ResultsGenerator.Go();
                // The limit fail flag is the inverse of the generator's pass result, and the
                // result update flag is then raised so the display refreshes.
                DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value = !m_ResultsGenerator.IsPassed;
                IBooleanParameter yaupdate = _dataDictionary.SafeGet<IBooleanParameter>(NameStringDisplay.ResultUpdate);
                yaupdate.Value = true;
            }
        }

        protected override void ExitProcessResults()
        {
            // Clearing the dirty marker re-enables the reprocess handlers, which skip while a
            // restart is pending. The update flag is then raised for the next GetStatusForUpdate
            // call.
            _dirtyMarker.Value = false;
            SetStatusForUpdate();
        }

        /// <summary>
        /// Supplies read/fetch results by index from the result trace array. Index 0 falls back to
        /// a single value of -999.0 when its trace is null. Indexes 1 to 3 return their trace as
        /// is, and any other index returns a single 0.0.
        /// </summary>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                case 0:
                    if (m_traceArray[0].Value != null)
                        return (m_traceArray[0].Value);
                    else return new SAListValue(-999.0);
                case 1:
                    return m_traceArray[1].Value;
                case 2:
                    return m_traceArray[2].Value;
                case 3:
                    return m_traceArray[3].Value;
                default:
                    return new ListValue(0.0);
            }
        }

        /// <summary>
        /// An abort marks the run aborted and drops any pending acquisition status before the MAC
        /// measurement is aborted, so a later OnProcessResults does nothing.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            m_isAborted = true;
            m_didAcquisition = false;
            m_MacMeas.Abort();
        }

        private void DoAbortAndRestart(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

        /// <summary>
        /// Sets the dirty marker before the base restart. Until ExitProcessResults clears it,
        /// mirror and limit changes do not trigger a reprocess, because the restart will reprocess
        /// anyway.
        /// </summary>
        public override void AbortAndRestart(bool forceRestart)
        {
            _dirtyMarker.Value = true;
            base.AbortAndRestart(forceRestart);
        }

        /// <summary>
        /// Mirror spectrum changes request a reprocess of existing data without reacquiring. The
        /// request is dropped while aborted or while a restart is pending, since there is then no
        /// valid data to reprocess.
        /// </summary>
        private void RestartCalculateAndProcessResults(object sender, EventArgs e)
        {
            if (m_isAborted || _dirtyMarker.Value)
                return;
            m_NeedReprocess = true;
            SignalMeasControlEv(MeasControlEv.Running);
        }

        /// <summary>
        /// Rebuilds the limit traces first, then copies all four limits to the MAC measurement if
        /// it exists. A limit recheck is requested only when a valid run is not waiting on a
        /// restart. PrepareResources also calls this directly with null event arguments.
        /// </summary>
        private void OnLimit_ValueChanged(object sender, EventArgs e)
        {
            UpdateLimit();
            if (m_MacMeas != null)
            {
                m_MacMeas.LimitAUpper = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UpperLimitA).Value;
                m_MacMeas.LimitALower = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LowerLimitA).Value;
                m_MacMeas.LimitBUpper = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UpperLimitB).Value;
                m_MacMeas.LimitBLower = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.LowerLimitB).Value;
            }


            if (m_isAborted || _dirtyMarker.Value)
                return;
            m_LimitCheck = true;
            SignalMeasControlEv(MeasControlEv.Running);
        }

        private void RadioStdChanged(object sender, EventArgs args)
        {
            // A radio standard change only rebuilds the limit lines, because the table index
            // depends on the standard.
            UpdateLimit();
        }

        protected override void OnPresetting(object sender, EventArgs e)
        {
            // After the base preset, the electrical attenuator state parameter is enabled again.
            base.OnPresetting(sender, e);
            IBooleanParameter eatomode = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            eatomode.Enabled = true;
        }


        /// <summary>
        /// Allocates the limit arrays, hooks the limit and radio standard handlers and the MAC
        /// completion event, builds the first limit lines, and prepares results and trigger events.
        /// ReleaseResources undoes these steps.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();

            GetArrayManager<float>().AllocSegment(m_upperLimitArray, 2048);
            GetArrayManager<float>().AllocSegment(m_lowerLimitArray, 2048);

            // Each handler is removed before it is added, so repeated calls leave exactly one
            // subscription per handler.
            m_radioStd.ValueChanged -= RadioStdChanged;
            m_radioStd.ValueChanged += RadioStdChanged;
            LimitAUpper.ValueChanged -= OnLimit_ValueChanged;
            LimitALower.ValueChanged -= OnLimit_ValueChanged;
            LimitBUpper.ValueChanged -= OnLimit_ValueChanged;
            LimitBLower.ValueChanged -= OnLimit_ValueChanged;
            LimitAUpper.ValueChanged += OnLimit_ValueChanged;
            LimitALower.ValueChanged += OnLimit_ValueChanged;
            LimitBUpper.ValueChanged += OnLimit_ValueChanged;
            LimitBLower.ValueChanged += OnLimit_ValueChanged;

            // Completed is added without a prior removal, so each PrepareResources needs a
            // matching ReleaseResources to keep one subscription.
            m_MacMeas.Completed += OnMacCompleted;

            m_MacMeas.Enabled = true;
            // Pushes the current limits to the MAC measurement and builds the limit traces;
            // RadioStdChanged then builds the traces again from the current radio standard.
            OnLimit_ValueChanged(this, null);
            RadioStdChanged(this, EventArgs.Empty);
            m_ResultsGenerator.PrepareResources();

            _triggerParamEvents.PrepareResources();
            BindTriggerLevelsToScalePerDiv();
            // Saves the baseband IQ range auto state, which ReleaseResources restores.
            BBIQRangeParamFactory.SaveRangeAutoShadow(_dataDictionary);
            _triggerParamEvents.PrepareResources();
        }

        public override void ReleaseResources()
        {
            // The MAC measurement is disabled and its completion handler removed before the limit
            // handlers. The saved IQ range auto state is restored, results are released, and the
            // base class runs last.
            m_MacMeas.Enabled = false;
            m_MacMeas.Completed -= OnMacCompleted;
            m_radioStd.ValueChanged -= RadioStdChanged;
            LimitAUpper.ValueChanged -= OnLimit_ValueChanged;
            LimitALower.ValueChanged -= OnLimit_ValueChanged;
            LimitBUpper.ValueChanged -= OnLimit_ValueChanged;
            LimitBLower.ValueChanged -= OnLimit_ValueChanged;

            BBIQRangeParamFactory.RestoreRangeAutoFromShadow(_dataDictionary);
            m_ResultsGenerator.ReleaseResources();
           
            base.ReleaseResources();
        }



        private void BindTriggerLevelsToScalePerDiv()
        {
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                                                                     "BBIQ Mag Trigger Level",
                                                                     "TriggerStep",
                                                                     true);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                                                                     "BBIQ I Trigger Level",
                                                                     "TriggerStepLevel",
                                                                     false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                                                                     "BBIQ Q Trigger Level",
                                                                     "TriggerStepLevel",
                                                                     false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                                                                     "BBIQ I Input Trigger Level",
                                                                     "TriggerStepLevel",
                                                                     false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                                                                     "BBIQ Q Input Trigger Level",
                                                                     "TriggerStepLevel",
                                                                     false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary,
                                                                     "BBIQ Aux Mag Trigger Level",
                                                                     "TriggerStep",
                                                                     true);
        }

        private void ClearArray()
        {
            m_lowerLimitArray.Resize(0);
            m_upperLimitArray.Resize(0);
        }

        /// <summary>
        /// Rejects a sync training sequence change for radio standards that do not support it.
        /// </summary>
        private void OnSyncTrainChanged(object sender, EventArgs e)
        {
            if (m_restoringSyncTrain)
                return;
            IEnumParameter syncseq = DataDictionary.SafeGet<IEnumParameter>(NameStrings.SycnSequence);

            // Only the four standards listed here accept a sync training sequence; for any other,
            // the change is reverted and an error posted.
            if ((WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.Ofdma
                && (WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.Ofdma11b
                && (WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.Ofdma11g11n20M
                && (WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.Ofdma11g)
            {
                m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                                           "Sync Training Sequence is not available for current Radio Setting");
                // Putting the old value back fires ValueChanged again; the flag makes that
                // re-entry return at once. DoAbortAndRestart is also subscribed to the same event.
                m_restoringSyncTrain = true;
                try
                {
                    syncseq.Value = syncseq.PreviousValue;
                }
                finally
                {
                    m_restoringSyncTrain = false;
                }
                return;
            }
        }


        /// <summary>
        /// Set status to update
        /// </summary>
        public void SetStatusForUpdate()
        {
            m_statusForUpdate = true;
        }

        /// <summary>
        /// Get status to check whether status should be updated
        /// </summary>
        /// <returns> status to update </returns>
        public bool GetStatusForUpdate()
        {
            // Read and clear in one call: after one ExitProcessResults, the first call returns
            // true and the next returns false until the flag is set again.
            bool res = m_statusForUpdate;
            m_statusForUpdate = false;
            return res;
        }

        /// <summary>
        /// Property for marker handler
        /// </summary>
        public SpectralFlatnessMarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        public object SyncRoot
        {
            // Returns the same lock OnProcessResults holds, so callers can read results without
            // processing running at the same time.
            get { return m_lock; }
        }

        private void AutoScaling()
        {
            double trace_max = double.MinValue;
            double trace_min = double.MaxValue;
            double step = 10;
            double YRefLevel = 0;

            if (trace_max != Double.MaxValue && trace_min != Double.MinValue &&
                !(Double.IsInfinity(trace_max)))
            {
                if (!(Double.IsNegativeInfinity(trace_min)))
                {
                    while (trace_max - trace_min > step * 9 && step < m_YScaleDiv.MaxValue)
                        step += 5;

                    if (step > m_YScaleDiv.MaxValue)
                        step = m_YScaleDiv.MaxValue;

                    while (YRefLevel - 10 * step > trace_min)
                        YRefLevel -= step;

                    while (YRefLevel < trace_max)
                        YRefLevel += step;
                }
            }
            m_YScaleDiv.Value = step;
            switch ((YRefPosition)(m_YScaleRefPos.Value))
            {
                case YRefPosition.Top:
                    m_YScaleRefLevel.Value = YRefLevel; break;
                case YRefPosition.Center:
                    m_YScaleRefLevel.Value = YRefLevel - step * 5; break;
                case YRefPosition.Bottom:
                    m_YScaleRefLevel.Value = YRefLevel - step * 10; break;
            }

        }
        private double FindPeak(ListValue trace)
        {
            double Max = double.MinValue;
            foreach (ValueType v in trace)
            {
                if (Convert.ToDouble(v, CultureInfo.InvariantCulture) > Max)
                {
                    Max = Convert.ToDouble(v, CultureInfo.InvariantCulture);
                }
            }
            return Max;
        }


        private double FindNegativePeak(ListValue trace)
        {
            double Max = double.MaxValue;
            foreach (ValueType v in trace)
            {
                if (Convert.ToDouble(v, CultureInfo.InvariantCulture) < Max)
                {
                    Max = Convert.ToDouble(v, CultureInfo.InvariantCulture);
                }
            }
            return Max;
        }

        private void StoreBebopParams(string filePath)
        {
            if (filePath == String.Empty)
                filePath = @"C:\temp";

            m_MacMeas.StoreBebopParams(filePath);
        }

        public void StoreBebopOutputs(string filePath)
        {
            // Only an empty string is replaced by the fixed default folder; a null path is passed
            // on to the MAC measurement unchanged.
            if (filePath == String.Empty)
                filePath = @"C:\temp";

            m_MacMeas.StoreBebopOutputs(filePath);
        }


        // This should be called when the RadioStd, OFDMInfo or auto detect information is updated that corresponds with a
        // standard that is a Spectral Flatness limit item
        public void UpdateLimit()
        {
            int radioIndex;

            // Each branch maps the radio standard, and for some standards the OFDM radio info
            // value, to an index into the SpectralFlatnessWlan limit tables. For example,
            // Ofdma11ac with radio info 7 gives index 2, and with any value other than 7 or 4 it
            // gives 3.
            if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma ||
                   (WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11b ||
                   (WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11g11n20M ||
                   (WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11g)
            {
                radioIndex = 0;
            }
            else if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11a)
            {
                // For Ofdma11a, radio info 1 selects index 0; every other value selects 1.
                if (m_OFDMRadioInfo.Value == 1)
                {
                    radioIndex = 0;
                }
                else
                {
                    radioIndex = 1;
                }
            }
            else if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11ac)
            {
                if (m_OFDMRadioInfo.Value == 7 || m_OFDMRadioInfo.Value == 4)
                {
                    radioIndex = 2;
                }
                else
                {
                    radioIndex = 3;
                }
            }
            else if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11n)
            {
               
                    radioIndex = 1;
              
            }
            else if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11n40M ||
                   (WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11ac80M ||
                   (WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11ac160M ||
                   (WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11acTwo80M)
            {
                if (m_OFDMRadioInfo.Value == 10)
                {
                    radioIndex = 2;
                }
                else
                {
                    radioIndex = 3;
                }
            }
            else if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11ah1M)
            {
                // For these standards, one radio info value selects the first of two indexes and
                // any other value the second, such as 12 giving 4 and other values 5 for
                // Ofdma11ah1M.
                if (m_OFDMRadioInfo.Value == 12)
                {
                    radioIndex = 4;
                }
                else
                {
                    radioIndex = 5;
                }
            }
            else if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma10M)
            {
                if (m_OFDMRadioInfo.Value == 14)
                {
                    radioIndex = 6;
                }
                else
                {
                    radioIndex = 7;
                }
            }
            else if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma5M)
            {
                radioIndex = 8; 
            }
            else if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11ah)
            {
                if (m_OFDMRadioInfo.Value == 16)
                {
                    radioIndex = 9;
                }
                else
                {
                    radioIndex = 10;
                }
            }
            else if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11af6MHz)
            {
                // The 11af bands choose among three indexes: for 6 MHz, radio info 19 gives 12, 20
                // gives 13 and any other value 11. The 7 and 8 MHz branches follow the same
                // pattern with their own values.
                if (m_OFDMRadioInfo.Value == 19)
                {
                    radioIndex = 12;
                }
                else if (m_OFDMRadioInfo.Value == 20)
                {
                    radioIndex = 13;
                }
                else
                {
                    radioIndex = 11;
                }
            }
            else if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11af7MHz)
            {
                if (m_OFDMRadioInfo.Value == 22)
                {
                    radioIndex = 15;
                }
                else if (m_OFDMRadioInfo.Value == 23)
                {
                    radioIndex = 16;
                }
                else
                {
                    radioIndex = 14;
                }
            }
            else if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11af8MHz)
            {
                if (m_OFDMRadioInfo.Value == 25)
                {
                    radioIndex = 18;
                }
                else if (m_OFDMRadioInfo.Value == 26)
                {
                    radioIndex = 19;
                }
                else
                {
                    radioIndex = 17;
                }
            }
            else if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11ax20M)
            {
                // Each listed 11ax bandwidth has a fixed index of 20 to 23, whatever the radio
                // info value.
                radioIndex = 20;
            }
            else if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11ax40M)
            {
                radioIndex = 21;
            }
            else if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11ax80M)
            {
                radioIndex = 22;
            }
            else if ((WLANRadioStandard)(m_radioStd.Value) == WLANRadioStandard.Ofdma11ax160M)
            {
                radioIndex = 23;
            }
            else
            {
                // Any standard not matched above uses index 0.
                radioIndex = 0;
            }

            // The limit arrays are filled for the chosen index, then copied into list values for
            // the lower and upper trace parameters.
            UpdateLimitForStd(radioIndex);
            m_LowerLimitTrace.Value = ListValueUtil.GetSAListValue(m_lowerLimitArray);
            m_UpperLimitTrace.Value = ListValueUtil.GetSAListValue(m_upperLimitArray);
        }

        // Fills the upper and lower limit arrays for the given radio index.
        private void UpdateLimitForStd(int radioIndex)
        {
           

            float upper_limitB_value = (float)LimitBUpper.Value;
            float upper_limitA_value = (float)LimitAUpper.Value;
            float lower_limitB_value = (float)LimitBLower.Value;
            float lower_limitA_value = (float)LimitALower.Value;

            // upper, lower limit size is 2 * SpectralFlatnessWlan.Max_Subcarr + 1
            int data_size = SpectralFlatnessWlan.Max_Subcarr[radioIndex];
            m_upperLimitArray.Resize(data_size * 2 + 1);
            m_lowerLimitArray.Resize(data_size * 2 + 1);

            // initialize upper, lower limit array (limit line not existed subcarrier defines 999/-999)
            int q;
            // Every entry starts at 999 upper and -999 lower, so subcarriers outside both segments
            // have no effective limit.
            for (q = 0; q < m_upperLimitArray.Length; q++)
            {
                m_upperLimitArray[q] = 999f;
                m_lowerLimitArray[q] = -999f;
            }

            int length_yarea;
            int length_zarea;
            // update lower, upper limit array value

            // update limit_segment_2
            length_zarea = SpectralFlatnessWlan.Segment2_subCarr[radioIndex].Length;
            // Segment 2 pairs get the B limits. Each pair is inclusive at both ends: with a
            // maximum of 26, the pair -26 and -17 fills indexes 0 through 9.
            for (q = 0; q < length_zarea; q += 2)
            {
                int lower_freq = SpectralFlatnessWlan.Segment2_subCarr[radioIndex][q]
                                 + SpectralFlatnessWlan.Max_Subcarr[radioIndex];

                int upper_freq = SpectralFlatnessWlan.Segment2_subCarr[radioIndex][q + 1]
                                 + SpectralFlatnessWlan.Max_Subcarr[radioIndex];

                for (int r = lower_freq; r < upper_freq + 1; r++)
                {
                    m_upperLimitArray[r] = upper_limitB_value;
                    m_lowerLimitArray[r] = lower_limitB_value;
                }
            }

            // update limit_segment_1
            length_yarea = SpectralFlatnessWlan.Segment1_subCarr[radioIndex].Length;
            // Segment 1 is written after segment 2, so where a subcarrier lies in both, the A
            // limits overwrite the B limits.
            for (q = 0; q < length_yarea; q += 2)
            {
                int lower_freq = SpectralFlatnessWlan.Segment1_subCarr[radioIndex][q]
                                 + SpectralFlatnessWlan.Max_Subcarr[radioIndex];

                int upper_freq = SpectralFlatnessWlan.Segment1_subCarr[radioIndex][q + 1]
                                 + SpectralFlatnessWlan.Max_Subcarr[radioIndex];

                for (int r = lower_freq; r < upper_freq + 1; r++)
                {
                    m_upperLimitArray[r] = upper_limitA_value;
                    m_lowerLimitArray[r] = lower_limitA_value;
                }
            }
        }

        /// <summary>
        /// Adds the SEGMent:LIST:LIMit:UPPer and LOWer nodes under the flatness CALCulate node.
        /// Each accepts a list whose first value is limit A and whose second is limit B, and each
        /// query returns both.
        /// </summary>
        public void CreateBWCCScpi(ScpiTree tree)
        {
                // :CALCulate:FLATness:SEGMent:LIST:LIMit:UPPer
                // :CALCulate:FLATness:SEGMent:LIST:LIMit:UPPer?
                // :CALCulate:FLATness:SEGMent:LIST:LIMit:LOWer
                // :CALCulate:FLATness:SEGMent:LIST:LIMit:LOWer?
            ScpiNode modenode = tree.FindNode(":CALC:FLAT");
            // One list element and one list parameter are shared by the command and query of both
            // nodes; values are decimal numbers with relative accuracy 1.
            ListDataElement listElem = new ListDataElement(new ListValue(new double[0]));
            DoubleDataElement highValueElementForDoubleParam = new DoubleDataElement(0.0, AccuracyFactory.Relative(1));
            DecimalNumericParameter decimalParam = new DecimalNumericParameter(highValueElementForDoubleParam);

            ListParameter listParam = new ListParameter(listElem);
            // Input is accepted only as an ASCII list, with block input disabled, and responses
            // are ASCII.
            listParam.EnableAsciiListInput = true;
            listParam.EnableBlockInput = false;
            listParam.DoLittleEndian = false;
            listParam.OutputFormat = ListResponseFormat.Ascii;
            listParam.BlockElementType = typeof(byte);
            listParam.InputParameter = decimalParam;
            listParam.OutputParameter = decimalParam;

            CommandUIAction uSetAction = new CommandUIAction(new Delegate_int_list(this.UpperLimitDataCommand), null, listElem);
            ScpiCommand cmd = new ScpiCommand(new ScpiParameter[] { listParam }, uSetAction);

            QueryUIAction uQueryAction = new QueryUIAction(new list_Delegate_int(this.UpperLimitDataQuery), listElem);
            ScpiQuery query = new ScpiQuery(null, uQueryAction, new ScpiParameter[] { listParam });

            // The SEGMent, LIST and LIMit chain is created here with UPPer as its leaf; the lookup
            // below depends on this chain existing.
            modenode.AddChild(new ScpiNode("SEGMent")).AddChild(new ScpiNode("LIST")).AddChild(new ScpiNode("LIMit")).AddChild(new ScpiNode("UPPer",
                                                                              cmd, query));
            // :CALCulate:FLATness:SEGMent:LIST:LIMit:LOWer
            modenode = tree.FindNode(":CALC:FLAT:SEGM:LIST:LIM");
            CommandUIAction uSetActionLower = new CommandUIAction(new Delegate_int_list(this.LowerLimitDataCommand), null, listElem);
            ScpiCommand cmdLower = new ScpiCommand(new ScpiParameter[] { listParam }, uSetActionLower);

            QueryUIAction uQueryActionLower = new QueryUIAction(new list_Delegate_int(this.LowerLimitDataQuery), listElem);
            ScpiQuery queryLower = new ScpiQuery(null, uQueryActionLower, new ScpiParameter[] { listParam });
            modenode.AddChild(new ScpiNode("LOWer", cmdLower, queryLower));
        }

        private void UpperLimitDataCommand(ListValue lv)
        {
            // The list must convert to a double array for this cast. A list of -2 and -3 sets
            // limit A upper to -2 and limit B upper to -3. A single value sets only limit A, an
            // empty list changes nothing, and extra values are ignored.
            double[] arr = (double[])lv.ToArray();
            if (arr.Length > 0)
            {
                LimitAUpper.Value = arr[0];
                if(arr.Length > 1)
                    LimitBUpper.Value = arr[1];
            }
        }

        private void LowerLimitDataCommand(ListValue lv)
        {
            // Same rules as the upper command, applied to the lower limits: the first value goes
            // to A, an optional second value to B, and an empty list changes nothing.
            double[] arr = (double[])lv.ToArray();
            if (arr.Length > 0)
            {
                LimitALower.Value = arr[0];
                if (arr.Length > 1)
                    LimitBLower.Value = arr[1];
            }
        }

        private ListValue UpperLimitDataQuery()
        {
            // Returns limit A then limit B, the same order the command accepts, so a query result
            // can be sent back unchanged.
            double[] resultsarray = new double[2];
            resultsarray[0] = LimitAUpper.Value;
            resultsarray[1] = LimitBUpper.Value;
            return new ListValue(resultsarray);
        }

        private ListValue LowerLimitDataQuery()
        {
            // Returns lower limit A then lower limit B, matching the order the lower command
            // reads.
            double[] resultsarray = new double[2];
            resultsarray[0] = LimitALower.Value;
            resultsarray[1] = LimitBLower.Value;
            return new ListValue(resultsarray);
        }

        protected override void SwappedIn()
        {
            base.SwappedIn();

            // When the measurement is swapped in, the microwave path valid settings are refreshed
            // from the platform's implemented path elements.
            Hashtable MicrowaveElements = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, MicrowaveElements);
        }

        /// <summary>
        /// Signatures used to bind the limit SCPI command and query handlers to their UI actions.
        /// </summary>
        private delegate void Delegate_int_list(ListValue list);

        private delegate ListValue list_Delegate_int();

        private delegate void ImmediateActionCallBack();

    }

    
}
