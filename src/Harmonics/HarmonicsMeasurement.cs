/*
 * Runs a harmonics measurement inside the measurement framework. Initialize registers state
 * factories, parameters, serializers and event hooks in the data dictionary, and
 * CreateDependencies then adds the dependency infos and initializes the resolver.
 * ConstructRelationWithMac creates the MAC measurement, its setup assistant, an auto-tune helper
 * and, when stepped buckets are unavailable, a swept acquisition engine with an auto attenuator.
 * m_mac stays null until that call, so it must run before PrepareResources, OnSetup or
 * OnAcquisition. On each cycle, OnSetup fills the MAC's per-harmonic arrays either from the range
 * table or from the fundamental. OnAcquisition then either executes the MAC or launches auto-tune,
 * whose completion handler executes the MAC, and MAC events feed HarmonicsResults, which
 * MeasReadFetch and a diagnostic trace query read.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Serialize;
using Keysight.SA.Data;
using BriroDor.Graph.DrawEngine;
using BriroDor.StateMachine;
using BriroDor.Application;
using BriroDor.Vsa.Assets;


using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Dsp;
using BriroDor.GpsaTypes;

using Agilent.SAPhysics.ResourceLock;



using System.Xml.Serialization;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Utils;


using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;

using Common.DR;
using BriroDor.Measurements.VSA;
using CoupleType = BriroDor.Types.CoupleType;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;
using AmplitudeStateFactory = BriroDor.Measurements.Toi.AmplitudeStateFactory;


namespace BriroDor.Measurements.Harmonics
{
    /// <summary>
    /// This is the measurement implementation for the Harmonics Measurement.
    /// Before this class can get instantiated Initialization has to happen.
    /// Instance methods correspond to measurement lifecycle events.
    /// </summary>
    public class HarmonicsMeasurement : MeasurementBase
    {
        #region Constructor
        /// <summary>
        /// Creates a new HarmonicsMeasurement instance.  This essentially creates a Measurement without GraphableDatas.
        /// </summary>
        /// <param name="measConfig">The asset configuration.</param>
        public HarmonicsMeasurement(IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base("HARM", parent, measConfig)
        {
            // In the SCPI node name, the uppercase letters form the short form of the command, so
            // both HARM and HARMONICS match.
            ScpiName = "HARMonics";
            base.DisplayName = "Harmonics";

            HelpContext = 30643;

            // Set before Initialize runs, because Initialize is called last so that these
            // constructor assignments are already in place.
            this.SkipDataCollect = true;
            Initialize();
        }
        #endregion Constructor

        #region Public Protected Properties

        /// <summary>
        /// Null until ConstructRelationWithMac and again after Dispose. The lifecycle methods below
        /// dereference it without a check.
        /// </summary>
        private BriroDor.MAC.Harmonics m_mac;
        /// <summary>
        /// Published in the data dictionary under "Metrics". MAC segment and completion events fill
        /// it, and MeasReadFetch and the diagnostic trace query read it.
        /// </summary>
        private HarmonicsResults m_results;
        /// <summary>
        /// Holds the assign operations added in ConstructRelationWithMac. OnSetup runs them, after
        /// auto attenuation and before the range or sense arrays are written.
        /// </summary>
        private SetupAssistant m_setupAssistant;
        /// <summary>
        /// Used on the first acquisition after a sense-derived setup. Its Completed event leads to
        /// FirstSweepDone, which executes the MAC in place of OnAcquisition.
        /// </summary>
        private AutoTune m_autoTune;
        /// <summary>
        /// OnSetup sets this when the range table is off. OnAcquisition clears it whenever ExtIFOut
        /// is off, so auto-tune can run at most once per such setup.
        /// </summary>
        private bool m_firstSweepNeeded;
        private ListMapping m_bwc;
        private IMessageService m_messageService;
        private ParamGroupDiagAcq m_diagAcq;
        /// <summary>
        /// The "InputTrackingCf" parameter. Its MinValue and MaxValue bound the auto-tune search,
        /// and its MaxValue disables harmonics that would land above it.
        /// </summary>
        private IFrequencyParameter m_freqRangeTracker;

        private PreselectorParamEvents _preselectorEvents;

        private TriggerParamEvents _triggerParamEvents;
        private EscMeasLocalParamEvents _escMeasLocalParamEvents;

        /// <summary>
        /// Created only in the branch of ConstructRelationWithMac without stepped buckets, and only
        /// if the swept engine exists. While it is null, SetupAutoAttenParams skips auto
        /// attenuation.
        /// </summary>
        protected AutoAttenuator m_AutoAttenMop;
        private IBooleanParameter m_IsAutoAttenEnabled;
        protected IEnumParameter m_PreAdjustAtten;
        protected IEnumParameter m_OptAttenMinClip;
        protected IRelativeAmplitudeParameter m_PeakToMeanRatio;
        protected IBooleanParameter m_EnforceAutoAtten;
        /// <summary>
        /// Result of the most recent Operate call. Its PeakPower goes to the MAC trigger setup, and
        /// its attenuation values may be copied into the auto-calc parameters.
        /// </summary>
        protected AutoAttenuator.AttenAndMaxPowerValueResult m_AttenAndMaxPower;
        protected bool m_IsAutoAtten;
        protected IDoubleParameter m_AutoCalcElecAtten;
        protected IDoubleParameter m_AutoCalcMechAtten;
        /// <summary>
        /// Passed to GetExtGainValue when the amplitude adjustment for auto attenuation is
        /// computed.
        /// </summary>
        private const bool m_useExtGainBtsMs = false;
        private IBooleanParameter m_ElecAttenAvailable;
        private IBooleanParameter m_ElecAttenEnable;
        private IBooleanParameter m_InternalPreampOnOff;
        private IMacSyncEngine _commonSweptAcq;
        #endregion

        #region override and new functions

        /// <summary>
        /// Initalize the state factories,graphs,assigns defaults.  It must NEVER do anything with UI (off-screen updating is thread unsafe).
        /// This always gets called by the parent application on a non-UI thread, so don't use this time to do things like Trace.Visible = CCDF.Visible.
        /// </summary>
        protected override void Initialize()
        {
            // Runs first, because everything below reads the data dictionary, view adapter and
            // events manager provided through the base.
            base.Initialize();

            _viewAdapter.InitializeDisplayTitle("Harmonics");

            // An integer parameter limited to 1..2, starting at 1, and saved and recalled with the
            // settings.
            ViewAdapter.Add("Normal", new IntParameter
            {
                Key = "Normal",
                MinValue = 1,
                MaxValue = 2,
                DefaultValue = 1,
                Value = 1,
                SaveRecallType = SaveRecallType.Setting
            });

            // Used later to clear the RBW-exceeds-maximum status bit when resources are prepared
            // or released.
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            IDataDictionary dd = base.DataDictionary;

            // The factories add their parameters to dd while inside this block, so the SafeGet
            // lookups further down find entries that the factories created.
            using (StateFactoryManager sfManager = new StateFactoryManager(dd, ScpiExtender))
            {
                sfManager.Add(new AmplitudeStateFactory(dd));
                sfManager.Add(new SharedAmplitudeStateFactory(dd, _parentApp, "HARMonics", "YRefValue", null, null));
                sfManager.Add(new AttenParamFactory(dd));
                sfManager.Add(new PreselectorParamStateFactory(DataDictionary));
                _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

                sfManager.Add(new EscMeasLocalParamFactory(this, _dataDictionary));
                _escMeasLocalParamEvents= new EscMeasLocalParamEvents(this, DataDictionary, EventsManager);

                // The keys of the center-frequency parameters handed to the shared frequency
                // factory. Each key maps to true.
                Hashtable freqList = new Hashtable
                {
                    {"Center Frequency", true},
                    {"Center Frequency Step", true},
                    {"Center Frequency Step State", true},
                    {"Center Frequency UI", true}
                };
                sfManager.Add(new SharedFreqStateFactory(dd, _parentApp, freqList));

                sfManager.Add(new FrequencyState(dd));
                sfManager.Add(new HarmonicsAverageStateFactory(dd));
                sfManager.Add(new BandwidthStateFactory(dd));
                sfManager.Add(new MeasSetupState(dd));

                sfManager.Add(new SweepStateFactory(dd));
                sfManager.Add(new TraceStateAuto(dd));

                sfManager.Add(new NoUiStateFactory(dd));
                sfManager.Add(new TriggerParamFactory(dd, "HARMonics", true, true, false));
                _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);

                sfManager.Add(new MicrowavePathStateFactory(_dataDictionary));

                // Diagnostic acquisition parameters under the "HARMonics" name. Any update raises
                // UpdateDiagAcqData, which ForceRestart turns into setting "Restart" to true.
                m_diagAcq = new ParamGroupDiagAcq("HARMonics");
                m_diagAcq.UpdateDiagAcqData += ForceRestart;
                DataCollector.Collect(m_diagAcq, this, false, ScpiExtender);

                // Stored as a delegate, so whatever reads the "MeasPreset" entry can invoke
                // MeasPreset.
                DataDictionary.Add("MeasPreset", new EventHandler(MeasPreset));
                m_diagAcq.ConnectScpi(ScpiExtender);

                m_bwc = new ListMapping(dd);

                // Stored under "Metrics" so the shared results entry points reach the same object
                // that the MAC event handlers update.
                m_results = new HarmonicsResults(dd);
                DataDictionary["Metrics"] = m_results;

                // Read and cleared in OnMacCompleted when a measurement finishes.
                _dirtyMarker = dd.SafeGet<IBooleanParameter>("DirtyMarker");
                m_freqRangeTracker = dd.SafeGet<IFrequencyParameter>("InputTrackingCf");

                TriggerUtils.SetAmplitudeUnits(DataDictionary);

                // Wires the immediate action so that triggering it copies range-table row 0 into
                // rows 1-9 through AutoFillRangeTable_Callback.
                var iaAutoFillRangeTable = dd.SafeGet<ImmediateAction>("m_autoFillRangeTable");
                iaAutoFillRangeTable.CallbackDelegate = new ThreadStart(AutoFillRangeTable_Callback);

            }


            // Runs after every factory has added its entries. It logs any listed key that is still
            // missing and skips it, instead of failing.
            CreateDependencies();

            // MeasReadFetch calls UpdateMeasReadFetchData with a result index to get the value
            // list it returns.
            _measReadFetch = new HarmonicsMeasReadFetch(UpdateMeasReadFetchData, MeasCommand, ReadCommand, FetchCommand);

            // This is an "as" cast, so a missing or mistyped entry leaves the field null.
            // DoAutoAttenation later reads its Value without a check.
            m_PeakToMeanRatio = dd["Peak To Mean Ratio For Standard"] as IRelativeAmplitudeParameter;

            // If the dictionary has no enum entry under this key, a standalone parameter
            // defaulting to OPTMIN is built instead. The fallback is not added to the dictionary
            // here.
            m_OptAttenMinClip = (dd["Optimize Mechanical Atten Range"]) as IEnumParameter ?? CreatePowRangeOptCommand();

            // Same fallback pattern: a fresh PreAdjustAttenMethod parameter is used when the
            // dictionary has none.
            m_PreAdjustAtten = dd["Pre-Adjust Atten"] as IEnumParameter ??
                new EnumParameter<PreAdjustAttenMethod>(true, null);

            m_ElecAttenAvailable = dd.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            m_ElecAttenEnable = dd.SafeGet<IBooleanParameter>("Electrical Atten State");
            m_InternalPreampOnOff = dd.SafeGet<IBooleanParameter>("Internal Preamp");// DA9.5 Internal Pre-amp "Internal Preamp"
            m_EnforceAutoAtten = dd.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_IsAutoAttenEnabled = dd.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
            m_AutoCalcElecAtten = dd.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            m_AutoCalcMechAtten = dd.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");

            // The parameter keys handed to the measurement serializer as the values it reads from
            // the dictionary.
            string[] access = new string[]
            {
                "Average Number",
                "Average State",
                "DwellTime", 
                "Fundamental", 
                "Harmonics", 
                "RangeActive", 
                "RangeTableState", 
                "Resolution Band Width", 
                "ToneDwellTime", 
                "ToneFrequency", 
                "ToneRBW",
                "Input Port"  // linked to EnumListParameter in Maui. in MainMeasDialog OnPortSelect reads -> get_Value
            };
			// The serializer gets DataObject.SyncRoot, the same lock that DoAutoAttenation holds
			// while it reads the dictionary.
			HarmonicsMeasResultSerializer ser = new HarmonicsMeasResultSerializer(DataObject.SyncRoot, access, DataDictionary as DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "HARM");
			DataSerializers.Add(DataContainerType.Measurement, ser);

            // Presetting and Presetted set and clear the "Presetting" flag around an application
            // preset. StateRecalling and Presetting both reset the fundamental and tone-frequency
            // limits.
            this.ParentApplication.Presetting += OnAppPresetting;
            this.ParentApplication.Presetted += OnAppPresetted;
            this.ParentApplication.StateRecalling += OnAppStateRecalling;

            if (m_OptAttenMinClip != null)
            {
                // Touching this parameter forces one enforced auto-attenuation run and restarts
                // the measurement.
                m_OptAttenMinClip.DataTouched += OptAttenMinClip_DataTouched;
            }
        }

        /// <summary>
        /// Builds the standalone "Optimize Mechanical Atten Range" parameter used when the
        /// dictionary lacks one. Its value starts at the OPTMIN default, and it is saved and
        /// recalled with the settings.
        /// </summary>
        private static IEnumParameter CreatePowRangeOptCommand()
        {
            EnumParameter<PowRfRangeOptCommandType> powRangeOptParameter =
                new EnumParameter<PowRfRangeOptCommandType>(true, null)
                {
                    DefaultValue = PowRfRangeOptCommandType.OPTMIN
                };
            powRangeOptParameter.Key = "Optimize Mechanical Atten Range";
            IEnumParameter powRangeOptCommand = powRangeOptParameter;
            // The value is set explicitly to the default, so the parameter does not start from the
            // enum's zero value.
            powRangeOptCommand.Value = powRangeOptCommand.DefaultValue;
            powRangeOptCommand.SaveRecallType = SaveRecallType.Setting;
            return powRangeOptCommand;
        }

        /// <summary>
        /// This method constructs relation between meas and MAC. 
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            // The factory supplies both the harmonics MAC and, later in this method, the swept
            // acquisition engine.
            MacFactory macFactory = MacMetaFactory.Create();


            // Load Mac Measurement
            m_mac = (BriroDor.MAC.Harmonics)macFactory.CreateMeasurement("BriroDor.MAC.Harmonics", appName, "MeasScience");
            m_mac.AddParentArrayManagerObserver(ArrayManagerObserver);

            IPhysicsRequestFactories service = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            // The MAC is pointed at the same physics host name that the auto-tune helper and the
            // swept engine use.
            m_mac.PhysicsServerLocation = service.HostName;

            // Supports bucketed data
            m_mac.SupportSteppedBucket = this.MeasConfig.SupportSteppedBuckets;

            // Mac Initialization 
            m_mac.Initialize(null);

            // Register mac event callback functions
            m_mac.Completed += OnMacCompleted;
            // Segment completions refresh the trace in HarmonicsResults, and Completed ends the
            // measurement cycle.
            m_mac.SegmentComplete += OnMacTraceUpdate;

            // Setup assistant
            m_setupAssistant = new SetupAssistant(this, m_mac);
            // Operations are added in this order, and the two conditional ones are appended after
            // the fixed ones when their hardware feature is available.
            m_setupAssistant.AddOperation(new SystemParameterAssignOperation());
            m_setupAssistant.AddOperation(new NfeParameterAssignOperation());
            m_setupAssistant.AddOperation(new SweptMeasParameterAssignOperation());
            m_setupAssistant.AddOperation(new HarmonicsAssignOperation());
            m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant));
            m_setupAssistant.AddOperation(new DiagAcqParameterAssignOperation(m_diagAcq));
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }
            if (IoUtils.IsSteppedBucketsAvailable)
            {
                m_setupAssistant.AddOperation(new SteppedBucketParameterAssignOperation());
            }

            // Auto tunning
            m_autoTune = new AutoTune(service, ArrayManagerObserver);
            // Completion leads to FirstSweepDone, which applies the tuned fundamental and RBW and
            // then runs the MAC.
            m_autoTune.Completed += FirstSweepDone;
            // hide freq range limits inside physics since we don't want 0 power to turn in to a signal.
            m_autoTune.MinFreq = Math.Max(10e6, m_freqRangeTracker.MinValue);
            m_autoTune.MaxFreq = m_freqRangeTracker.MaxValue;

            // With stepped buckets, this engine is not created, so m_AutoAttenMop stays null and
            // auto attenuation is skipped.
            if (!IoUtils.IsSteppedBucketsAvailable)
            {
                _commonSweptAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.SASweepAcqHandler", appName, "MeasScience", service.HostName);
                // A null engine leaves the auto attenuator unset, with the same effect as the
                // stepped-bucket case.
                if (_commonSweptAcq != null)
                {
                    _commonSweptAcq.AddParentArrayManagerObserver(ArrayManagerObserver);

                    m_AutoAttenMop = new AutoAttenuator(_commonSweptAcq, _dataDictionary);

                    // For harmonics the standard auto-attenuation should always be on
                    m_IsAutoAtten = true;
                }
            }
        }

        /// <summary>
        /// Dispose managed resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Handlers are detached before each object is disposed, so a late MAC or auto-tune
            // event does not reach this measurement through them.
            if (disposing)
            {
                if (m_mac != null)
                {
                    m_mac.Completed -= OnMacCompleted;
                    m_mac.SegmentComplete -= OnMacTraceUpdate;

                    m_mac.Dispose();
                }

                if (m_autoTune != null)
                {
                    m_autoTune.Completed -= FirstSweepDone;
                    m_autoTune.Dispose();
                }

                if (_commonSweptAcq != null)
                    _commonSweptAcq.Dispose();
            }

            // These references are cleared whether or not disposing is true.
            m_mac = null;
            m_autoTune = null;
            _commonSweptAcq = null;

            //dispose base
            base.Dispose(disposing);
        }

        public override void AddScpi(ScpiTree theTree)
        {
            // The diagnostic query is added last and looks up the ":DIAGnostic:HARM" node in the
            // tree that the base and list mapping have already filled.
            base.AddScpi(theTree);
            m_bwc.AddScpi(theTree);
            AddDiagnosticScpi(theTree);
        }

        protected void CreateDependencies()
        {
            // Report missing entries
            string[] staticDeps = new string[]
            {
                "Internal Preamp", // DA9.5 Internal Pre-amp "Internal Preamp" 
                "YScalePerDiv",
                "YReferencePosition", 
                "Resolution Bandwidth Auto", 
                "Harmonics", // used in sfManager.Add(new HarmonicsAverageStateFactory(dd)); with MeasReadFecth, NoUi
                "Trace Type", 
                "Average State", 
                "Average Number", 
                "Average Mode", 
                "ZeroSpanMeasurement", 
                "ZeroSpanRBWAuto", 
                "DwellTimeAuto", 
                "ForceSimulation",
                "NoiseCorrections"
            };

            // Verify dependencies
            IDataDictionary _dd = _dataDictionary;
            DependencyResolver _resolver = _dependencyResolver;

            // Each key present in the dictionary becomes a PureSuperiorDepInfo. A missing key is
            // only traced under this measurement's name and then skipped.
            foreach (string key in staticDeps)
            {
                object o = _dd[key];

                if (o == null)
                {
                    System.Diagnostics.Trace.WriteLine("Missing data entry: " + key, _name);
                    continue;
                }

                _resolver.Add(new PureSuperiorDepInfo(_dd, key));
            }

            // DA18.15. AttenParamFactory adds data in the dd : DD.AutoCouple, DD.FundPower, DD.PreAdjustAtten

            AttenParamFactory.AddAttenDepInfos(_dd, _dependencyResolver, 
                _dd.SafeGet<IFrequencyParameter>("Center Frequency"),
                _dd.SafeGet<IFrequencyParameter>("Span"), 
                _dd.SafeGet<IBooleanParameter>("Internal Preamp"), // DA9.5 Internal Pre-amp "Internal Preamp"
                new Type[] { typeof(CenterFreqDepInfo), typeof(SpanDepInfo), 
                             typeof(InternalPreampOnOffDepInfo)     // DA9.5
                },
                new Type[] { typeof(CenterFreqDepInfo), typeof(SpanDepInfo), typeof(ElecAttenOnDepInfo) }
                );

            // DA9.5 "Internal Preamp" Dependency Info
            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));

            // Adds the pre-adjust auto-attenuation dependencies, keyed on the span parameter.
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, _dependencyResolver,
                _dd.SafeGet<IFrequencyParameter>("Span"));

            _dependencyResolver.Add(new RefLevelOffsetDepInfo(_dd, "YRefValue"));
            _dependencyResolver.Add(new RefLevelOffsetStateDepInfo(_dd));
            _dependencyResolver.Add(new SimpleRefValueDepInfo(_dd));

            // The type arrays name the dep infos that these band checks are tied to. Both include
            // FundamentalDepInfo, because the harmonic frequencies follow the fundamental.
            _dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, _dd.SafeGet<IFrequencyParameter>("Span"),
                new Type[] { typeof(Dependencies.CenterFreqDepInfo), typeof(Dependencies.SpanDepInfo), typeof(Dependencies.FundamentalDepInfo) }));
            _dependencyResolver.Add(new IsHyraxBandDepInfo(DataDictionary, _dd.SafeGet<IFrequencyParameter>("Span"),
                new Type[] { typeof(Dependencies.CenterFreqDepInfo), typeof(Dependencies.SpanDepInfo), typeof(Dependencies.FundamentalDepInfo), typeof(RFInputPortDepInfo) }));

            MicrowavePathStateUtility.AddDepInfos(_dependencyResolver, this, false, false);

            _dependencyResolver.Add(new Dependencies.CenterFreqDepInfo(_dd));
            _dependencyResolver.Add(new Dependencies.SpanDepInfo(_dd));
            _dependencyResolver.Add(new Dependencies.FreqOffsetDepInfo(_dd));
            _dependencyResolver.Add(new Dependencies.CurrentCFMinMaxDepInfo(_dd));
            _dependencyResolver.Add(new Dependencies.RBWDepInfo(_dd));

            // Ref Level dependencies
            _dependencyResolver.Add(new RefOscDepInfo(_dd));
            _dependencyResolver.Add(new ExtFreqRefDepInfo(_dd));
            _dependencyResolver.Add(new SignalInputDepInfo(_dd));
            _dependencyResolver.Add(new ExtGainPreampDepInfo(_dd));
            _dependencyResolver.Add(new InputCouplingDepInfo(_dd));

            //Amplitude Correction related dependency info
            AmplitudeCorrectionUtilities.AddDepInfos(this, _dependencyResolver);
            AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(this, _dependencyResolver);



            _dependencyResolver.Add(new Dependencies.RangeTableStateDepInfo(_dd));
            _dependencyResolver.Add(new Dependencies.ToneFrequencyDepInfo(_dd));
            _dependencyResolver.Add(new Dependencies.ToneFrequencyHWDepInfo(_dd));
            _dependencyResolver.Add(new Dependencies.ToneDwellTimeAutoDepInfo(_dd));
            _dependencyResolver.Add(new Dependencies.ToneDwellTimeDepInfo(_dd));

            _dependencyResolver.Add(new Dependencies.ToneRBWAutoDepInfo(_dd));
            _dependencyResolver.Add(new Dependencies.ToneRBWDepInfo(_dd));
            _dependencyResolver.Add(new Dependencies.ToneStateDepInfo(_dd));

            _dependencyResolver.Add(new Dependencies.FundamentalDepInfo(_dd));
            _dependencyResolver.Add(new Dependencies.FundamentalHwDepInfo(_dd));
            _dependencyResolver.Add(new Dependencies.FundamentalAutoDepInfo(_dd));

            _dependencyResolver.Add(new Dependencies.DwellTimeDepInfo(_dd));

            // Triggering
            TriggerDepFactory.AddDeps(_dependencyResolver, _dd, true, false, true, true);

            //++DA18.15 SW Preselection
            if (this.MeasConfig.Support_SW_Preselection)
            {
                _dependencyResolver.Add(new ImageProtectStateDepInfo(_dd));
                _dependencyResolver.Add(new ImageProtectDepInfo(_dd, this));
            }
            //--DA18.15 SW Preselection

            _dependencyResolver.Add(new Dependencies.RestartDepInfo(this, _dd));
            _dependencyResolver.Add(new Dependencies.ForceRestartDepInfo(_dd));
            // Init runs once, after every dep info has been added; dep infos added after this call
            // are not part of that initialization.
            _dependencyResolver.Init();


            var centerFrequencyState = _dataDictionary["Center Frequency"] as IFrequencyParameter;
            var freqSpanState = _dataDictionary["Span"] as IFrequencyParameter;

            // The subscription happens after the resolver is initialized. Either lookup can yield
            // null if the entry is missing or of another type.
            SubscribeToFrequencyChangeEvents(centerFrequencyState, freqSpanState);
        }

        /// <summary>
        /// This is called from OnAppStatePrecalAsync in measurement. It is used to add steppedRpgproviders for extgains and the ext freq.
        /// </summary>
        public override void SetupSystemParamsStepRpgProviders()
        {
            base.SetupSystemParamsStepRpgProviders();

            // Adds external-gain stepped providers tied to the "YScalePerDiv" key, after the base
            // has added its own.
            SetupExtGainStepRpgProviders("YScalePerDiv");
        }

        public override void PrepareResources()
        {
            base.PrepareResources();

            // The MAC prepares its resources before it is enabled. ReleaseResources reverses this
            // order: disable first, then release.
            m_mac.PrepareResources();
            m_mac.Enabled = true;

            // Set unit 4 digits formatter
            if (DataDictionary.Contains("UnitConversionForYAxisUnit"))
            {
                // Appends the current amplitude unit to the format string, so the unit is fixed at
                // the time resources are prepared.
                var unitConversionForYAxisUnit = DataDictionary.SafeGet<IAmplitudeParameter>("UnitConversionForYAxisUnit");
                unitConversionForYAxisUnit.FormatString = "{0:A4}" + unitConversionForYAxisUnit.AmplitudeUnit.ToString();
            }

            _triggerParamEvents.PrepareResources();

            // Clears the RBW-exceeds-maximum questionable bit left over from an earlier run.
            m_messageService.ClearStatusBit(StatusQuestionableIntegrity.RbwExceedsMaximumAvailable);
        }

        public override void ReleaseResources()
        {
            m_mac.Enabled = false;
            m_mac.ReleaseResources();
            m_messageService.ClearStatusBit(StatusQuestionableIntegrity.RbwExceedsMaximumAvailable);

            // The base releases its resources last, after the MAC has been disabled and released.
            base.ReleaseResources();
        }

        #endregion override and new functions

        #region trigger processing
        protected void OnAppStateRecalling(object sender, EventArgs e)
        {
            // A recalled state may carry fundamental and tone values that fall outside limits left
            // by the current state, so the limits are opened first.
            ResetDynamicLimits();
        }

        protected override void OnAppPresetting(object sender, EventArgs e)
        {
            base.OnAppPresetting(sender, e);
            // The flag stays true from here until OnAppPresetted sets it back to false.
            IBooleanParameter presetting = _dataDictionary.SafeGet<IBooleanParameter>("Presetting");
            presetting.Value = true;
            ResetDynamicLimits();
        }

        protected void ResetDynamicLimits()
        {
            // fundamental needs some help since min/max changes after it is initialized
            IFrequencyParameter fund = _dataDictionary.SafeGet<IFrequencyParameter>("Fundamental");
            // The limits are widened before Value is written, so the assignment is not clamped
            // against limits from an earlier state.
            fund.MaxValue = Double.PositiveInfinity;
            fund.MinValue = Double.NegativeInfinity;
            fund.Value = 1.1122e15;

            IFrequencyParameterArray toneFreq = _dataDictionary.SafeGet<IFrequencyParameterArray>("ToneFrequency");
            // Each tone-frequency element gets the same treatment: open limits, then the same
            // fixed value.
            foreach (IFrequencyParameter current in toneFreq)
            {
                current.MaxValue = Double.PositiveInfinity;
                current.MinValue = Double.NegativeInfinity;
                current.Value = 1.1122e15;
            }
        }

        protected override void OnAppPresetted(object sender, EventArgs e)
        {
            base.OnAppPresetted(sender, e);
            IBooleanParameter presetting = _dataDictionary.SafeGet<IBooleanParameter>("Presetting");
            presetting.Value = false;
        }
        #endregion trigger processing

        #region measurement lifecycle event handler

        /// <summary>
        /// Called when the user hits Measure
        /// </summary>
        protected override void OnAcquisition()
        {
            // Marks the results as executing before either auto-tune or the MAC starts.
            m_results.Executing();

            bool autoTune = false;
            IDataDictionary dd = _dataDictionary;

            // Only if acquisition mode is real time
            if (!dd.SafeGet<IBooleanParameter>("ExtIFOut").Value)
            {
                // With ExtIFOut on, this block is skipped, so m_firstSweepNeeded keeps its value
                // and the MAC executes directly.
                bool isFundAuto = dd.SafeGet<IBooleanParameter>("FundamentalAuto").Value;
                bool isRBWAuto = dd.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto").Value;

                // Example: after a sense-derived setup with FundamentalAuto on and RBW auto off,
                // auto-tune searches for frequency but not span. With both off, the MAC runs
                // directly.
                if (m_firstSweepNeeded && (isFundAuto || isRBWAuto))
                {
                    m_autoTune.AutoFreq = isFundAuto;
                    m_autoTune.AutoSpan = isRBWAuto;
                    // might not need to set this on every execution
                    m_autoTune.MinFreq = Math.Max(10e6, m_freqRangeTracker.MinValue); // hide freq range limits inside physics since we don't want 0 power to turn in to a signal.
                    m_autoTune.MaxFreq = m_freqRangeTracker.MaxValue;
                    // The search is centered in the allowed range. For example, a MinFreq of 10
                    // MHz and a MaxFreq of 3.6 GHz give 1.805 GHz.
                    m_autoTune.CenterFrequency = (m_autoTune.MaxFreq + m_autoTune.MinFreq) / 2.0;

                    // Auto-tune is given the MAC's mechanical attenuation, plus the electrical
                    // attenuation when that attenuator is both available and enabled.
                    m_autoTune.MechAttenuation = m_mac.MechanicalAttenuation;
                    if (m_ElecAttenAvailable.Value && m_ElecAttenEnable.Value)
                    {
                        m_autoTune.MechAttenuation += m_mac.ElectricalAttenuation;
                    }

                    // When auto-tune is launched, the MAC is not executed here. FirstSweepDone
                    // executes it after auto-tune completes.
                    m_autoTune.Launch();
                    autoTune = true;
                }
                // Cleared whether or not auto-tune ran, so later acquisitions under the same setup
                // go straight to the MAC.
                m_firstSweepNeeded = false;
            }

            // MAC Start
            if (!autoTune)
            {
                m_mac.Execute();
            }
                      
        }

        /// <summary>
        /// Called after the previous operation completes successfully
        /// </summary>
        protected override void OnProcessResults()
        {
            // Preview first to avoid Swept/FFT status bit uses the bit (Wrong Input)
            InputOverloadMessageUtil.PreviewInputOverload(m_mac.StatusBits, _statusBitsManager, m_messageService);
            ((IStatusBitsManager)(_statusBitsManager)).SetStatusBits(m_mac.StatusBits); // Also need to CLEAR old A/D Over Range soon.
            // Overload preview and status bits are applied before the results take the MAC's final
            // data.
            m_results.MacCompleted(m_mac);
        }

        /// <summary>
        /// Called when the user abort an operation
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // Both are aborted, because the running step may be either auto-tune or the MAC.
            m_autoTune.Abort(true);
            m_mac.Abort();
        }

        /// <summary>
        /// Called when the next measurement is updating its setup.
        /// </summary>
        protected override void OnSetup()
        {
            // Runs before the setup assistant. It sets the MAC sweep time and trigger parameters,
            // which include the peak power found by auto attenuation.
            SetupAutoAttenParams();
            m_setupAssistant.Run();

            // Signal ID
            m_mac.SignalIdActive = _dataDictionary.SafeGet<IBooleanParameter>("SigID").Value;

            IBooleanParameter tableState = _dataDictionary.SafeGet<IBooleanParameter>("RangeTableState");
            // With the range table on, row i maps directly to MAC index i, with row 0 as the
            // fundamental. The loop runs over the size of "RangeActive".
            if (tableState.Value)
            {
                IBooleanParameterArray rangeActive = _dataDictionary.SafeGet<IBooleanParameterArray>("RangeActive");
                IFrequencyParameterArray tableFrequencies = _dataDictionary.SafeGet<IFrequencyParameterArray>("ToneFrequencyHW");
                IFrequencyParameterArray tableRBWs = _dataDictionary.SafeGet<IFrequencyParameterArray>("ToneRBW");
                ITimeParameterArray tableSweepTicks = _dataDictionary.SafeGet<ITimeParameterArray>("ToneDwellTime");
                double maxFreq = m_freqRangeTracker.MaxValue;
                for (int i = 0; i < rangeActive.Size; i++)
                {
                    double tmpFreq = tableFrequencies[i].Value;

                    // MAC arrays are harmonics vs. the range table, which contains the fundamental, so indexing is different
                    // EDIT 5/2018 external mix - to help future note holders, a prior change had changed
                    // '0' to '1' in this loop, and in the first loop below do ++idx instead of idx++.    the change
                    // removed the dependence on HarmonicsResults, likely to facilitate external mix data.   changed back to
                    // original code because F harmonic causes trouble and the check is just a sanity check that the lock flex
                    // range is not exeeded.  If Fund lands within 100MHz of the Flex Max, the harmonics can otherwise disable.

                    if (tmpFreq > maxFreq)
                    {
                        // A row above the tracker's maximum frequency is disabled, whatever its
                        // RangeActive state.
                        m_mac.HarmonicEnabled[i] = false;
                    }
                    else
                    {
                        m_mac.HarmonicEnabled[i] = rangeActive[i].Value;
                    }

                    m_mac.HarmonicFrequency[i] = tableFrequencies[i].Value;
                    m_mac.HarmonicResBW[i] = tableRBWs[i].Value;
                    // Table RBWs go to the MAC unchanged, so they are never marked as clamped. The
                    // sense path below can set this flag.
                    m_mac.HarmonicResBWClamped[i] = false;
                    m_mac.HarmonicSweepTime[i] = tableSweepTicks[i].Value;
                }
            }
            else
            {
                // This branch sets m_firstSweepNeeded, so the next acquisition may run auto-tune
                // first.
                SetupSenseDependentMAC();
                m_firstSweepNeeded = true;
            }

            // The MAC is set up only after all per-harmonic arrays have been written, followed by
            // the results object.
            m_mac.Setup();

            m_results.Setup();
        }

        protected override void SwappedIn()
        {
            base.SwappedIn();
            // Brings the local tracking state up to date when this measurement becomes active
            // again.
            this._escMeasLocalParamEvents.UpdateTrackingState();
        }

        private void SetupSenseDependentMAC()
        {
            // Uses the hardware fundamental, not the user-facing "Fundamental" value, to build the
            // harmonic frequencies.
            double fundamental = _dataDictionary.SafeGet<IFrequencyParameter>("FundamentalHW").Value;
            // clamp here to available resolutions
            double rbw = _dataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").Value;
            double maxRbw = _dataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").MaxValue;
            double dt = _dataDictionary.SafeGet<ITimeParameter>("DwellTime").Value;
            bool dwellTimeAuto = _dataDictionary.SafeGet<IBooleanParameter>("DwellTimeAuto").Value;

            IBooleanParameterArray rangeActive = _dataDictionary.SafeGet<IBooleanParameterArray>("RangeActive");
            int toneCount = _dataDictionary.SafeGet<IIntParameter>("Harmonics").Value;

            double maxFreq = m_freqRangeTracker.MaxValue;

            /*
             * EDIT 5/2018 external mix - to help future note holders, a prior change had changed
             * '0' to '1' in this loop, and in the first loop below do ++idx instead of idx++.    the change
             * removed the dependence on HarmonicsResults, likely to facilitate external mix data.   changed back to
             * original code because F harmonic causes trouble and the check is just a sanity check that the lock flex
             * range is not exeeded.  If Fund lands within 100MHz of the Flex Max, the harmonics can otherwise disable.
             */
            for (int idx = 0; idx < rangeActive.Size; idx++)
            {
                // Index 0 is the fundamental and index n is harmonic n+1. For example, a 1 GHz
                // fundamental gives 3 GHz at index 2.
                double newFreq = fundamental * (idx + 1); /* Convert to zero-based since this is MAC and not in the spirit of HSH-SCPI */

                if (newFreq > maxFreq)
                {
                    m_mac.HarmonicEnabled[idx] = false;
                }
                else
                {
                    // Example: with "Harmonics" set to 5, indices 0-4 are enabled and the rest are
                    // disabled, subject to the frequency cap above.
                    m_mac.HarmonicEnabled[idx] = idx < toneCount;
                }
                
                m_mac.HarmonicFrequency[idx] = newFreq;
                // The RBW scales with the harmonic number, with a floor of 30 Hz. For example, 10
                // kHz at index 3 gives 40 kHz, and 10 Hz at index 0 gives 30 Hz.
                double newRbw = Math.Max(rbw * (idx + 1), 30.0);
                // Above the RBW parameter's MaxValue, the value is clamped and the index is
                // flagged as clamped, so the MAC can tell which harmonics did not get the scaled
                // RBW.
                if (newRbw > maxRbw)
                {
                    newRbw = maxRbw;
                    m_mac.HarmonicResBWClamped[idx] = true;
                }
                else
                {
                    m_mac.HarmonicResBWClamped[idx] = false;
                }
                m_mac.HarmonicResBW[idx] = newRbw;

                // Now is the time to evaluate the manual/auto state of the sweep time.   Want a validated value for the mac.   We want the mac display to
                // reflect the correct value when someone with a manual sweep time enables a harmonic.   Though we do a UI update as the user enters
                // bandwidths, it doesn't track the rbw clamps quite so we don't rely on that. 
                if (dwellTimeAuto)
                {
                    // The auto dwell time is derived from the RBW after clamping, so a clamped
                    // harmonic gets the dwell time for the RBW it will actually use.
                    double newDt = BriroDor.Measurements.Harmonics.Dependencies.DwellTimeDepInfo.AutoDwellTime(newRbw);
                    m_mac.HarmonicSweepTime[idx] = newDt;
                }
                else
                {
                    m_mac.HarmonicSweepTime[idx] = dt;
                }
            }
        }

        private void OnMacTraceUpdate(object sender, EventArgs args)
        {
            // Each MAC segment completion passes the MAC to the results so the trace can be
            // refreshed while the sweep runs.
            m_results.TraceUpdate(m_mac);
        }

        private void OnMacCompleted(object sender, EventArgs args)
        {
            // The dirty marker is cleared only when it is set, which avoids a needless write to
            // the parameter.
            if (_dirtyMarker.Value)
            {
                _dirtyMarker.Value = false;
            }

            // Completion is signalled to the state machine whether or not the marker was dirty.
            SignalMeasControlEv(MeasControlEv.MeasurementComplete);
        }
        #endregion measurement lifecycle event handler

        #region measread fetch

        /// <summary>
        /// This function gets invoked to fetch T & N data values for Measread Fetch
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            if (index == (int)HarmonicsResultsIndices.THDPercent)
            {
                return new ListValue(new double[] { m_results.ThdPercent });
            }

            if (index == (int)HarmonicsResultsIndices.THDdBc)
            {
                return new ListValue(new double[] { m_results.ThdDbc });
            }

            if (index == (int)HarmonicsResultsIndices.FundamentalAmplitude)
            {
                // Tone[0] is the fundamental, so its absolute amplitude is returned.
                return new ListValue(new double[] { m_results.Tone[0].Amplitude });
            }

            if ((index >= (int)HarmonicsResultsIndices.SecondHarmonicDbc) && (index < (int)HarmonicsResultsIndices.TenthHarmonicDbc + 1))
            {
                // Subtracting 3 maps a harmonic dBc index onto its Tone entry, and the relative
                // amplitude is returned.
                return new ListValue(new double[] { m_results.Tone[(index - 3)].RelativeAmplitude });
            }

            if (index == (int)HarmonicsResultsIndices.AllHarmonicSweepResults)
            {
                // Ten values: element 0 is the absolute fundamental amplitude, and elements 1-9
                // are the relative amplitudes of tones 1-9.
                double[] ampAmpDbcArray = new double[10];
                ampAmpDbcArray[0] = m_results.Tone[0].Amplitude;

                for (int k = 1; k < 10; k++)
                {
                    ampAmpDbcArray[k] = m_results.Tone[k].RelativeAmplitude;
                }

                return new ListValue(ampAmpDbcArray);
            }

            // The literal index 14 returns THD percent, the same value as the THDPercent index.
            if (index == 14)
            {
                return new ListValue(new double[] { m_results.ThdPercent });
            }

            if ((index >= (int)HarmonicsResultsIndices.Frequency1) && (index < (int)HarmonicsResultsIndices.FrequencyTenth + 1))
            {
                // Subtracting 15 maps a frequency index onto its Tone entry.
                return new ListValue(new double[] { m_results.Tone[(index - 15)].Frequency });
            }

            if (index == (int)HarmonicsResultsIndices.AllHarmonicSweepResultsWithARR)
            {
                // The frequencies of the first ten tones, with the fundamental first.
                double[] freqArray = new double[10];
                for (int k = 0; k < 10; k++)
                {
                    freqArray[k] = m_results.Tone[k].Frequency;
                }
                return new ListValue(freqArray);
            }

            if (index == (int)HarmonicsResultsIndices.FundamentalFrequencyWithARR)
            {
                return new ListValue(new double[] { m_results.Tone[0].Frequency });
            }

            // An index that matches none of the cases above yields null.
            return null;
        }

        #endregion measread fetchON

        #region Private Methods

        /// <summary>
        /// Called when auto-tune completes.  Time to make our primary first sweep
        /// </summary>
        private void FirstSweepDone(object sender, EventArgs e)
        {
            IDataDictionary dd = _dataDictionary;

            bool isFundAuto = dd.SafeGet<IBooleanParameter>("FundamentalAuto").Value;

            // DA9.41 Changed from "ResolutionBandwidthAuto" during PSC
            bool isRBWAuto = dd.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto").Value;

            double offset = dd.SafeGet<IFrequencyParameter>("Frequency Offset").Value;

            // gate state setting for internal-system measurements.
            IBooleanParameter internalParam = dd.SafeGet<IBooleanParameter>("InternalStateSetting");
            // The "InternalStateSetting" gate is raised while this method writes the fundamental
            // and RBW, and lowered again before the MAC is set up.
            internalParam.Value = true;

            if (isFundAuto)
            {
                // The tuned center is moved by the frequency offset. For example, 1 GHz found with
                // a 100 MHz offset gives 1.1 GHz.
                double fund = m_autoTune.CenterFrequency + offset;
                IFrequencyParameter fundParam = dd.SafeGet<IFrequencyParameter>("Fundamental");

                // The value is written only when it changes, so an unchanged result does not touch
                // the parameter.
                if (fundParam.Value != fund)
                {
                    fundParam.Value = fund;
                }
            }
            if (isRBWAuto)
            {
                // Example: an occupied bandwidth of 10 kHz gives 35 kHz, while 100 Hz gives 350
                // Hz, which the 1 kHz floor raises to 1 kHz.
                double rbw = Math.Max(1000.0, m_autoTune.Obw * 3.5);
                IFrequencyParameter rbwParam = dd.SafeGet<IFrequencyParameter>("Resolution Band Width");

                if (rbwParam.Value != rbw)
                {
                    rbwParam.Value = rbw;
                }
            }

            internalParam.Value = false;

            // The MAC arrays are rebuilt from the current dictionary values before the deferred
            // execute from OnAcquisition happens here.
            SetupSenseDependentMAC();
            m_mac.Execute();
        }

        private void ForceRestart(object sender, EventArgs e)
        {
            IBooleanParameter restart = _dataDictionary.SafeGet<IBooleanParameter>("Restart");
            // Setting "Restart" lets the restart dependency restart the measurement when the
            // diagnostic acquisition data changes.
            restart.Value = true;
        }

        // ":DIAG:HARM:TRACE? <null> : function passes list values from the MAC (array of doubles)

        // Add diagnositc trace SCPI (for internal use only)
        private void AddDiagnosticScpi(ScpiTree theTree)
        {
            // An empty double list serves as the default for the query's list parameter and for
            // its action.
            ListDataElement emptyList = new ListDataElement(new double[0]);
            ScpiNumericParameter param = new ScpiNumericParameter(new DoubleDataElement(0.0, AccuracyFactory.Relative(10)));

            // ASCII list input is accepted and block input is not. Output uses a block format
            // chosen for the list width, with byte elements in big-endian order.
            ListParameter listParam = new ListParameter(emptyList, param)
            {
                EnableAsciiListInput = true,
                EnableBlockInput = false,
                DoLittleEndian = false,
                OutputFormat = ListResponseFormat.BlockFormatAppropriateForListWidth,
                BlockElementType = typeof(byte)
            };

            // The query returns whatever GetTrace builds at the time it is asked.
            ScpiListQuery.ListQueryDelegate d = GetTrace;

            IScpiSetting[] settings = new DataElement[0];
            QueryUIAction action = new QueryUIAction(d, emptyList, settings);
            ScpiQuery query = new ScpiQuery(null, action, new ScpiParameter[] { listParam });

            ScpiNode node = theTree.FindNode(":DIAGnostic:HARM");
            // Added under ":DIAGnostic:HARM", so the query is reached as ":DIAG:HARM:TRAC?" in
            // short form.
            node.AddChild(new ScpiNode("TRACe", null, query));
        }

        private ListValue GetTrace()
        {
            // Wraps the results' current trace array, which segment updates refresh through
            // TraceUpdate.
            return new ListValue(m_results.m_trace);
        }

        #endregion Private Methods

        #region TSP Functions
        void MeasPreset(object sender, EventArgs e)
        {
            // The "MeasPresetState" flag is true only while Preset runs; if Preset throws, the
            // flag is not reset.
            IBooleanParameter presettingState = _dataDictionary.SafeGet<IBooleanParameter>("MeasPresetState");
            presettingState.Value = true;
            Preset();
            presettingState.Value = false;
        }
        #endregion  TSP Functions

        public override void DoAutoCouple(CoupleType option)
        {
            // The base coupling runs first, then the fundamental, RBW and dwell-time auto flags
            // are set to true.
            base.DoAutoCouple(option);

            IBooleanParameter autoFund = base.DataDictionary.SafeGet<IBooleanParameter>("FundamentalAuto");
            autoFund.Value = true;

            autoFund = base.DataDictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");
            autoFund.Value = true;

            autoFund = base.DataDictionary.SafeGet<IBooleanParameter>("DwellTimeAuto");
            autoFund.Value = true;

            IBooleanParameterArray rbwAutoArray = base.DataDictionary.SafeGet<IBooleanParameterArray>("ToneRBWAuto");
            IBooleanParameterArray dwellTimeAutoArray = base.DataDictionary.SafeGet<IBooleanParameterArray>("ToneDwellTimeAuto");

            // Loops over the size of the RBW-auto array and indexes the dwell-time-auto array with
            // the same index, so that array must be at least as long.
            for (int i = 0; i < rbwAutoArray.Size; i++)
            {
                rbwAutoArray[i].Value = true;
                dwellTimeAutoArray[i].Value = true;
            }
        }

        #region AutoFillRangeTable

        protected void AutoFillRangeTable_Callback ()
        {
            IFrequencyParameterArray tableFrequencies = base.DataDictionary.SafeGet<IFrequencyParameterArray>("ToneFrequency");
            IFrequencyParameterArray tableRBWs = base.DataDictionary.SafeGet<IFrequencyParameterArray>("ToneRBW");
            IBooleanParameterArray tableRBWAutos = base.DataDictionary.SafeGet<IBooleanParameterArray>("ToneRBWAuto");
            ITimeParameterArray tableDwellTimes = base.DataDictionary.SafeGet<ITimeParameterArray>("ToneDwellTime");
            IBooleanParameterArray tableDwellTimeAutos = base.DataDictionary.SafeGet<IBooleanParameterArray>("ToneDwellTimeAuto");
            IFrequencyParameterArray tableSpans = base.DataDictionary.SafeGet<IFrequencyParameterArray>("ToneSpan");
            IBooleanParameterArray tableIncludeRowStates = base.DataDictionary.SafeGet<IBooleanParameterArray>("RangeActive");

            // Row 0 supplies the base frequency, RBW and dwell time. Its span is set to 0, and its
            // include state is left as it is.
            double baseVal = tableFrequencies[0].Value;
            double baseRBW = tableRBWs[0].Value;
            double baseTime = tableDwellTimes[0].Value;
            tableSpans[0].Value = 0;

            // Rows 1-9 are filled in a loop with a fixed count of ten rows. Example: a base of 100
            // MHz, 1 kHz and 10 ms gives row 2 the values 300 MHz, 3 kHz and 3.33 ms.
            for (int i = 1; i < 10; ++i)
            {
                tableIncludeRowStates[i].Value = true;      // All states enabled

                tableFrequencies[i].Value = baseVal * (i + 1);
                tableRBWs[i].Value = baseRBW * (i + 1);
                // Auto is turned off for the filled rows, so their computed RBW and dwell time are
                // kept as manual values.
                tableRBWAutos[i].Value = false;
                tableDwellTimes[i].Value = baseTime / (i + 1);
                tableDwellTimeAutos[i].Value = false;
                tableSpans[i].Value = 0;
            }
        }
        #endregion  AutoFillRangeTable

        #region Auto-Attenuation

        private void SetupAutoAttenParams()
        {
            // sweep time used for calculating dwells and max analog bandwidth  - 
            m_mac.SweepTime = base.DataDictionary.SafeGet<ITimeParameter>("DwellTime").Value;

            // Auto attenuation runs only when the platform database and the current attenuation,
            // preamp and enforce flags call for it and the auto attenuator exists; otherwise the
            // MAC gets -999 as peak power.
            bool performAutoAtten = AttenParamFactory.AutoAttenRequired(base.DataDictionary["PlatformDatabase"] as Hashtable,
                m_ElecAttenAvailable.Value, m_ElecAttenEnable.Value, m_EnforceAutoAtten.Value,
                (PreAdjustAttenMethod)m_PreAdjustAtten.Value, m_InternalPreampOnOff.Value, m_IsAutoAttenEnabled.Value);

            if (performAutoAtten && m_AutoAttenMop != null)
            {
                // Runs when AutoAttenRequired says so and the auto attenuator exists.
                DoAutoAttenation();

                // The enforce flag is cleared after a single run, so touching the optimize-range
                // parameter causes exactly one enforced auto-attenuation run.
                m_EnforceAutoAtten.Value = false;

                // The autoAtten will figure out the level of atten needed to keep
                // the max peak signal below the triggerlevel minus 10 dB.
                TriggerUtils.SetMacParameters(m_mac, base.DataDictionary, m_AttenAndMaxPower.PeakPower);
            }
            else
            {
                TriggerUtils.SetMacParameters(m_mac, base.DataDictionary, -999.0);
            }
        }

        protected void DoAutoAttenation()
        {
            // Without the swept engine there is no attenuator, and the method returns with the
            // attenuations left unchanged.
            if (m_AutoAttenMop == null)
            {
                // This isn't UX-optimal, but better then crashing. Better to not have changed
                // attenuations and just told the user that they're overloading.
                // It would be better if we worked out what the best attens were with another technique.
                return;
            }

            // The dictionary reads are made under DataObject.SyncRoot, the same lock the
            // serializer was given.
            lock (DataObject.SyncRoot)
            {
                m_AutoAttenMop.CentFreq = DDUtil.ExtractDoubleVal(_dataDictionary, "Fundamental");
                m_AutoAttenMop.MAttenInitValue = DDUtil.ExtractDoubleVal(_dataDictionary, "Mechanical Atten");
                m_AutoAttenMop.IfGainHigh = false;
                m_AutoAttenMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(_dataDictionary, m_useExtGainBtsMs);
            }
           
            // The remaining inputs are fixed: swept buckets, peak-average search, ADC-clip range,
            // 8 MHz RBW, zero span, positive detector and a 106 kHz information bandwidth.
            m_AutoAttenMop.AcqDataType = AcquisitionDataType.SweptBuckets;
            m_AutoAttenMop.PowerSearchMode = PowerSearchModeType.modePeakAVG;
            m_AutoAttenMop.RangeType = AttenRangeType.ADCClip;
            
            m_AutoAttenMop.Rbw = 8E6;
            m_AutoAttenMop.Span = 0;
            m_AutoAttenMop.DetectorMode = DetectorMode.Positive;
            m_AutoAttenMop.InfoBw = 106E3;

            // The combination of attenuators adjusted depends on whether electrical attenuation is
            // available and enabled, the enforce flag and the pre-adjust method.
            m_AutoAttenMop.AttenCombination = AttenParamFactory.GetAttenCombinationType(m_ElecAttenAvailable.Value, m_ElecAttenEnable.Value,
                m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value);

            m_AutoAttenMop.IsDitherOn = false;
            m_AutoAttenMop.IsPartialCalc = false;
            m_AutoAttenMop.PeakToMeanMode = PeakToMeanType.UserEntry;
            m_AutoAttenMop.SweepTime = DDUtil.ExtractDoubleVal(_dataDictionary, "DwellTime");

            // peakToMeanRatio is a RelativeAmplitude in the system (so really a RelativeAmplitude based on VoltsSquared).
            // but stmo's existing channel power takes a regular double...
            m_AutoAttenMop.PeakToMeanRatio = m_PeakToMeanRatio.Value;

            // Operate is called outside the lock. Its result is stored in a field that
            // SetupAutoAttenParams reads right after this method returns.
            m_AttenAndMaxPower = m_AutoAttenMop.Operate();

            lock (DataObject.SyncRoot)
            {
                // The computed attenuations are stored when the pre-adjust method is not Auto, or
                // when enforcement is on. The enforce flag still holds the request here, because
                // it is cleared only after this method returns.
                if (!m_PreAdjustAtten.Value.Equals(PreAdjustAttenMethod.Auto) ||
                    m_EnforceAutoAtten.Value)
                {
                    m_AutoCalcElecAtten.Value = m_AttenAndMaxPower.EAttenValue;
                    m_AutoCalcMechAtten.Value = m_AttenAndMaxPower.MAttenValue;
                }
            }
        }
        #endregion  Auto-Attenuation


        #region Optimize Mechanical Atten Range
        private void OptAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            // Setting the enforce flag before the restart makes the next setup's auto-attenuation
            // check see it.
            m_EnforceAutoAtten.Value = true;
            AbortAndRestart(true);
        }
        #endregion Optimize Mechanical Atten Range

		//[DA 9.74] Additional Physics Lock required for SW Preselection  
		protected override List<ResourcesToAcquireEnum> GetRequiredPhysicsResourceList(List<ResourcesToAcquireEnum> requiredPhysicsResourceList)
        {
            // The base list may be null, and in that case a new list is created.
            requiredPhysicsResourceList = base.GetRequiredPhysicsResourceList(requiredPhysicsResourceList);
            if (requiredPhysicsResourceList == null)
            {
                requiredPhysicsResourceList = new List<ResourcesToAcquireEnum>();
            }

            //[DA 9.74] Additional Physics Lock required for SW Preselection            
            if (UseStandardPhysicsLocks &&
                _dataDictionary.SafeGet<IBooleanParameter>("ImageProtectState").Value &&
                (_dataDictionary.SafeGet<IEnumParameter>("ImageProtect").Value).Equals(SWPreselectionEnum.Auto))
            {
                requiredPhysicsResourceList.Add(ResourcesToAcquireEnum.ImageProtectSw);
            }

            return requiredPhysicsResourceList;
        }
    }
}
