/*
 * Implements the TOI measurement on top of MeasurementBase. Initialize registers parameter
 * factories, dependency infos, the results object and serializers on the data dictionary.
 * ConstructRelationWithMac then creates the BriroDor.MAC.Toi engine, an optional swept acquisition
 * engine used for auto attenuation, and the setup assistant. A run passes through the state
 * machine overrides in order: OnSetup configures the MAC, OnAcquisition starts it, TraceUpdated
 * feeds partial traces into ToiResults, Completed signals AcquisitionComplete, and
 * OnProcessResults stores status bits, results and sensed tone frequencies. m_mac stays null until
 * ConstructRelationWithMac runs, and the setup, acquisition, resource and query paths all
 * dereference it.
 */
using BriroDor.Measurements.VSA;
using BriroDor.MAC.PhysicsEnums;
namespace BriroDor.Measurements.Toi
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using global::Common.DR;
    using BriroDor.Application;
    using BriroDor.Common;
    using Keysight.SA.Data;
    using BriroDor.Dsp;
    using BriroDor.GPSA.Rules;
    using BriroDor.InstInterfaces;
    using BriroDor.MAC;
    using static BriroDor.MAC.Utilities;
    using BriroDor.Measurements.MeasurementOperation;
    using BriroDor.Measurements.Misc;
    using BriroDor.Serialize;
    using BriroDor.StateMachine;
    using BriroDor.Types;
    using BriroDor.Utils;
    using Agilent.SAPhysics;
    using Agilent.SAPhysics.ResourceLock;
    using BriroDor.Measurements.Toi.Dependencies;

    public class ToiMeasurement : MeasurementBase
    {
        /// <summary>
        /// This is the same object as DataObject.SyncRoot. Locking it here and locking
        /// DataObject.SyncRoot in DoAutoAttenation therefore exclude each other.
        /// </summary>
        private object m_stateLock = DataObject.SyncRoot;
        /// <summary>
        /// Created in Initialize and also stored under "Metrics" in the data dictionary. It is
        /// filled from the MAC in OnNewTraceData and OnProcessResults, and read back in
        /// UpdateMeasReadFetchData.
        /// </summary>
        private ToiResults m_results;
        /// <summary>
        /// Null from construction until ConstructRelationWithMac, and set back to null in Dispose.
        /// </summary>
        private BriroDor.MAC.Toi m_mac;
        private SetupAssistant m_setupAssistant;
        private AutoTune m_autoTune;
        private ToiTraceResultSerializer m_traceSerializer;
        private ParamGroupDiagAcq m_diagAcq;
        /// <summary>
        /// Only created when the sync acquisition engine is obtained in ConstructRelationWithMac.
        /// When it stays null, DoAutoAttenation returns without doing anything.
        /// </summary>
        protected AutoAttenuator m_AutoAttenMop;
        private IBooleanParameter m_IsAutoAttenEnabled;
        /// <summary>
        /// Taken from the dictionary entry "Pre-Adjust Atten" when that entry exists. Otherwise a
        /// local EnumParameter of PreAdjustAttenMethod is used, which is held only in this field.
        /// </summary>
        protected IEnumParameter m_PreAdjustAtten;
        protected IEnumParameter m_OptAttenMinClip;
        protected IRelativeAmplitudeParameter m_PeakToMeanRatio;
        protected IBooleanParameter m_EnforceAutoAtten;
        /// <summary>
        /// Result of the most recent AutoAttenuator.Operate call. Its PeakPower goes to the trigger
        /// setup, and its attenuation values are copied to the auto-calc parameters.
        /// </summary>
        protected AutoAttenuator.AttenAndMaxPowerValueResult m_AttenAndMaxPower;
        protected bool m_IsAutoAtten;
        protected IDoubleParameter m_AutoCalcElecAtten;
        protected IDoubleParameter m_AutoCalcMechAtten;
        private const bool m_useExtGainBtsMs = false;

        private IBooleanParameter m_ElecAttenAvailable;
        private IBooleanParameter m_ElecAttenEnable;
        private IBooleanParameter m_InternalPreampOnOff;
        /// <summary>
        /// Returned by SyncRoot and handed to both serializers. It is a separate lock from
        /// m_stateLock.
        /// </summary>
        private object m_resultLock = new object();
        private IBooleanParameter m_freqSense;
        private IFrequencyParameter m_lowerTone;
        private IFrequencyParameter m_upperTone;
        private IFrequencyParameter m_freqOffset;
        /// <summary>
        /// Raised to true only while OnProcessResults writes the sensed tone frequencies, then
        /// lowered again.
        /// </summary>
        private IBooleanParameter m_internalSet;
        /// <summary>
        /// Looked up with SafeGetIfExists. It is added to every Y value returned by the trace query
        /// in UpdateMeasReadFetchData.
        /// </summary>
        protected IRelativeAmplitudeParameter m_refLevelOffset;
        private TriggerParamEvents _triggerParamEvents;
        private IMacSyncEngine _commonSweptAcq;

        /// <summary>
        /// Initialize runs inside the constructor, so all dictionary entries, dependencies and
        /// serializers exist once construction returns. The MAC engine does not: it is created
        /// later by ConstructRelationWithMac.
        /// </summary>
        public ToiMeasurement(IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base("TOI", parent, measConfig)
        {
            ScpiName = "TOI";
            HelpContext = 30505;
            _scpiAliasNames.Add("TOINtercept");
            SkipDataCollect = true;
            Initialize();
        }

        /// <summary>
        /// Event handlers are detached before the MAC is disposed so it no longer holds delegates
        /// to this measurement. Removing with a new EventHandler works because delegate equality
        /// compares target and method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_mac != null)
                {
                    m_mac.TraceUpdated -= new EventHandler(OnNewTraceData);
                    m_mac.Completed -= new EventHandler(OnMacCompleted);
                    m_mac.Dispose();
                }
                if (_commonSweptAcq != null)
                {
                    _commonSweptAcq.Dispose();
                }
            }
            // Both references are cleared even when disposing is false, so later calls see null
            // rather than a disposed engine.
            m_mac = null;
            _commonSweptAcq = null;
            base.Dispose(disposing);
        }

        protected override void Initialize()
        {
            base.Initialize();

            _viewAdapter.InitializeDisplayTitle("TOI", MeasurementViewAdapter.DisplayTitleScpi.Normal);
            // Both view entries are integer parameters limited to 1..2 and excluded from
            // save/recall.
            ViewAdapter.Add("Normal", new IntParameter() { Key = "Normal", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });
            ViewAdapter.Add("Zero Span", new IntParameter() { Key = "Zero Span", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });

            IDataDictionary dd = DataDictionary;
            // The manager is disposed when the using block ends, after every factory and the
            // trigger event helper have been registered.
            using (StateFactoryManager mgr = new StateFactoryManager(dd, ScpiExtender))
            {
                mgr.Add(new ToiAverageStateFactory(dd), true);
                mgr.Add(new AttenParamFactory(dd), true);
                mgr.Add(new AmplitudeStateFactory(dd), true);
                mgr.Add(new SharedAmplitudeStateFactory(dd, _parentApp, "TOI"), true);
                mgr.Add(new BandwidthStateFactory(dd), true);
                mgr.Add(new FrequencyStateFactory(dd), true);
                mgr.Add(new SharedFreqStateFactory(dd, _parentApp, null, MeasConfig.SupportBBIQ, true), true);
                mgr.Add(new MeasSetupStateFactory(dd), true);
                mgr.Add(new SweepStateFactory(dd), true);
                mgr.Add(new SpanStateFactory(dd), true);
                mgr.Add(new TraceStateAuto(dd), true);
				mgr.Add(new NoUiStateFactory(dd), true);	
                mgr.Add(new TriggerParamFactory(dd, "TOI", true, true, false), true);
                // Built right after TriggerParamFactory is added, from the same DataDictionary and
                // the measurement's EventsManager.
                _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);

                mgr.Add(new MicrowavePathStateFactory(_dataDictionary), true);
                

                m_diagAcq = new ParamGroupDiagAcq("TOI");
                // A diagnostic acquisition update sets the "Restart" parameter through
                // ForceRestart.
                m_diagAcq.UpdateDiagAcqData += new EventHandler(ForceRestart);

            }
            // The diagnostic group is collected first and then connected to SCPI through the same
            // ScpiExtender.
            DataCollector.Collect(m_diagAcq, this, false, this.ScpiExtender);
            // The dictionary key "MeasPreset" holds a handler rather than a parameter. Invoking it
            // runs a preset with MeasPresetState raised.
            _dataDictionary.Add("MeasPreset", new EventHandler(MeasPreset));
            m_diagAcq.ConnectScpi(this.ScpiExtender);

            // get pointers to parameters we need
            m_freqSense = dd.SafeGet<IBooleanParameter>("Lower Tone Auto");
            m_lowerTone = dd.SafeGet<IFrequencyParameter>("Lower Tone");
            m_upperTone = dd.SafeGet<IFrequencyParameter>("Upper Tone");
            m_freqOffset = dd.SafeGet<IFrequencyParameter>("Frequency Offset");
            m_internalSet = dd.SafeGet<IBooleanParameter>("InternalStateSetting");
            _dirtyMarker = dd.SafeGet<IBooleanParameter>("DirtyMarker");
            // Unlike the SafeGet lookups above, this one tolerates a missing entry.
            m_refLevelOffset = dd.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");

            TriggerUtils.SetAmplitudeUnits(_dataDictionary);

            // CreateDependencies looks up many parameters by key, such as Center Frequency, Span
            // and the bandwidth settings. It therefore runs after all factories are registered.
            CreateDependencies();

            m_results = new ToiResults(dd);
            // The results object is published in the dictionary so other code can reach it under
            // the key "Metrics".
            dd["Metrics"] = m_results;

            // All four delegates take an index and return a ListValue. UpdateMeasReadFetchData
            // supplies the layouts for indexes 0 to 3.
            _measReadFetch = new ToiMeasReadFetch(
                new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData),
                new MeasReadFetch.ListValueQueryDelagate(MeasCommand),
                new MeasReadFetch.ListValueQueryDelagate(ReadCommand),
                new MeasReadFetch.ListValueQueryDelagate(FetchCommand));

            // The as cast yields null if the entry is absent or has another type.
            m_PeakToMeanRatio = _dataDictionary["Peak To Mean Ratio For Standard"] as IRelativeAmplitudeParameter;
            m_OptAttenMinClip = _dataDictionary["Optimize Mechanical Atten Range"] as IEnumParameter;
            if (m_OptAttenMinClip == null)
            {
                // The fallback is built locally with default None and is held only in this field.
                m_OptAttenMinClip = CreatePowRangeOptCommand();
            }
            m_PreAdjustAtten = _dataDictionary["Pre-Adjust Atten"] as IEnumParameter;
            if (m_PreAdjustAtten == null)
            {
                m_PreAdjustAtten = new EnumParameter<PreAdjustAttenMethod>(true);
            }
            m_ElecAttenAvailable =  _dataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            m_ElecAttenEnable = _dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            m_InternalPreampOnOff = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            m_EnforceAutoAtten = _dataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_IsAutoAttenEnabled = _dataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
            m_AutoCalcElecAtten = _dataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            m_AutoCalcMechAtten = _dataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");

            m_autoTune = new AutoTune(this);
            // This is a direct cast, so it throws if the "m_autoTune" entry is not an
            // ImmediateAction. Triggering that action calls AutoTune, which runs
            // m_autoTune.Execute.
            ImmediateAction action = (ImmediateAction)_dataDictionary["m_autoTune"];
            action.CallbackDelegate = new ThreadStart(AutoTune);

            // The same list of parameter keys is given to both the measurement-data serializer and
            // the trace serializer.
            string[] serializedDataTypes = new string[] { "Center Frequency", "Span", "ReferenceLevelOffset", "Average State", "Average Number",
                                                          "Resolution Band Width", "Video Bandwidth", "Sweep Time", 
                                                          "ZeroSpanMeasurement", "ZeroSpanRBW", "DwellTime", "Input Port" };
            ToiMeasResultSerializer serializer = new ToiMeasResultSerializer(SyncRoot, serializedDataTypes, DataDictionary as DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "TOI");
            DataSerializers.Add(DataContainerType.MeasData, serializer);

            m_traceSerializer = new ToiTraceResultSerializer(SyncRoot, serializedDataTypes, DataDictionary as DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "TOI");
            // The trace serializer is kept in a field because ExportTrace uses its
            // AutoFileDirectory.
            DataSerializers.Add(DataContainerType.Trace, m_traceSerializer);
            if (m_OptAttenMinClip != null)
            {
                // Touching this parameter forces an auto-attenuation pass and restarts the
                // measurement.
                m_OptAttenMinClip.DataTouched += new EventHandler(OptAttenMinClip_DataTouched);
            }
        }

        /// <summary>
        /// Builds the fallback for "Optimize Mechanical Atten Range". Value is set explicitly to
        /// DefaultValue (None), and the parameter is excluded from save/recall.
        /// </summary>
        static IEnumParameter CreatePowRangeOptCommand()
        {
            IEnumParameter parameter = new EnumParameter<PowRfRangeOptCommandType>(true)
            {
                Key = "Optimize Mechanical Atten Range",
                DefaultValue = PowRfRangeOptCommandType.None
            };

            parameter.Value = parameter.DefaultValue;

            parameter.SaveRecallType = SaveRecallType.None;
            return parameter;
        }

        /// <summary>
        /// Registers every dependency info on the shared resolver and then calls Init once. The
        /// locals dd and dependencyResolver are aliases of _dataDictionary and _dependencyResolver,
        /// so adding through either name reaches the same resolver. The frequency change
        /// subscriptions come last, after Init.
        /// </summary>
        protected void CreateDependencies()
        {
            string[] filterNames =
            {
                "Average State",
                "Average Number",
                "Average Mode",
                "ZeroSpanMeasurement",
                "ZeroSpanRBWAuto",
                "DwellTimeAuto",
                "Sweep Points",
                "Trace Type",
                "ForceSimulation",
                "NoiseCorrections",
            };

            IDataDictionary dd = _dataDictionary;

            DependencyResolver dependencyResolver = _dependencyResolver;

            // Each listed key that exists gets a PureSuperiorDepInfo. A missing key is written to
            // the trace log and skipped instead of throwing.
            foreach (string name in filterNames)
            {
                if(dd[name] == null)
                {
                    Trace.WriteLine("Missing data entry: " + name, _name);
                    continue;
                }
                
                dependencyResolver.Add(new PureSuperiorDepInfo(dd, name));
            }

            IFrequencyParameter cf = dd.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter span = dd.SafeGet<IFrequencyParameter>("Span");
            IBooleanParameter intPreampOnOff = dd.SafeGet<IBooleanParameter>("Internal Preamp");

            // Type lists handed to AddAttenDepInfos: one set for the internal preamp variant, one
            // for the electronic attenuator variant.
            Type[] selfResultIntPreampTypes = new Type[] { typeof(CenterFreqDepInfo), typeof(SpanDepInfo), typeof(InternalPreampOnOffDepInfo) };
            Type[] selfResultEAttenTypes = new Type[] { typeof(CenterFreqDepInfo), typeof(SpanDepInfo), typeof(ElecAttenOnDepInfo) };

            AttenParamFactory.AddAttenDepInfos(dd, dependencyResolver, cf, span, intPreampOnOff, selfResultIntPreampTypes, selfResultEAttenTypes);
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(base.DataDictionary, _dependencyResolver, span);
            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(base.DataDictionary));
            _dependencyResolver.Add(new InternalPreampBandDepInfo(base.DataDictionary));
            dependencyResolver.Add(new RefLevelOffsetDepInfo(dd));
            dependencyResolver.Add(new RefLevelOffsetStateDepInfo(dd));
            dependencyResolver.Add(new SimpleRefValueDepInfo(dd));

            // These types are passed to the low band switch bypass dep info built for the
            // microwave path helper.
            var lowBandSwitchBypassTypes = new Type[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFreqDepInfo), typeof(SpanDepInfo) };
            MicrowavePathStateUtility.AddMACSpecificDepInfos(_dependencyResolver, this, null, true, true,
                new LowBandSwitchBypassCFSpanDepInfo(_dataDictionary, lowBandSwitchBypassTypes));
            dependencyResolver.Add(new SpanDepInfo(dd));
            dependencyResolver.Add(new CenterFreqDepInfo(dd));
            dependencyResolver.Add(new ToiFreqOffsetDepInfo(dd));            
            dependencyResolver.Add(new CenterFrequencyUIDepInfo(dd));            
            dependencyResolver.Add(new TotalSpanDepInfo(dd.SafeGet<IFrequencyParameter>("Span")));
            dependencyResolver.Add(new SignalInputPortDepInfo(dd));
            dependencyResolver.Add(new CurrentCFMinMaxDepInfo(dd));
            dependencyResolver.Add(new EXMCFMinMaxDepInfo(dd));
            dependencyResolver.Add(new CFStepDepInfo(dd, dd.SafeGet<IFrequencyParameter>("Span"), dd.SafeGet<IFrequencyParameter>("Resolution Band Width"))); 
            dependencyResolver.Add(new CFStepAutoDepInfo(dd));
            // Registered in both directions, so each tone's auto flag gets its own dep info naming
            // the other flag.
            dependencyResolver.Add(new ToneAutoDepInfo(dd, "Lower Tone Auto", "Upper Tone Auto"));
            dependencyResolver.Add(new ToneAutoDepInfo(dd, "Upper Tone Auto", "Lower Tone Auto"));
            dependencyResolver.Add(new LowerToneDepInfo(dd));
            dependencyResolver.Add(new LowerToneHwDepInfo(dd));
            dependencyResolver.Add(new UpperToneDepInfo(dd));
            dependencyResolver.Add(new UpperToneHwDepInfo(dd));
            // cf.Value is a double passed by value. The RbwDepInfo gets the center frequency as it
            // stands now, and later changes do not update that argument.
            dependencyResolver.Add(new RbwDepInfo(dd.SafeGet<IFrequencyParameter>("Resolution Band Width"), dd.SafeGet<IFrequencyParameter>("Video Bandwidth"), dd.SafeGet<IFrequencyParameter>("Span"),
                                                dd.SafeGet<IIntParameter>("Span Rbw Ratio"), dd.SafeGet<IDoubleParameter>("Video Bandwidth Resolution Bandwidth Ratio"),
                                                dd.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto"),
                                                InputOutputUtility.IsSteppedBucketsModeSupported(dd), cf.Value));
            dependencyResolver.Add(new RbwAutoDepInfo(dd.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto")));
            dependencyResolver.Add(new VbwDepInfo(dd.SafeGet<IFrequencyParameter>("Video Bandwidth"), dd.SafeGet<IDoubleParameter>("Video Bandwidth Resolution Bandwidth Ratio"),
                dd.SafeGet<IFrequencyParameter>("Resolution Band Width"), dd.SafeGet<IBooleanParameter>("Video Bandwidth Auto")));
            dependencyResolver.Add(new VbwAutoDepInfo(dd.SafeGet<IBooleanParameter>("Video Bandwidth Auto")));
            dependencyResolver.Add(new VbwRbwRatioDepInfo(dd.SafeGet<IDoubleParameter>("Video Bandwidth Resolution Bandwidth Ratio"),dd.SafeGet<IBooleanParameter>("Video Bandwidth Resolution Bandwidth Auto")));
            dependencyResolver.Add(new VbwRbwRatioAutoDepInfo(dd.SafeGet<IDoubleParameter>("Video Bandwidth Resolution Bandwidth Ratio"),dd.SafeGet<IBooleanParameter>("Video Bandwidth Resolution Bandwidth Auto")));
            dependencyResolver.Add(new SpanRbwRatioDepInfo(dd.SafeGet<IIntParameter>("Span Rbw Ratio"), dd.SafeGet<IBooleanParameter>("Span Rbw Ratio Auto")));
            dependencyResolver.Add(new SpanRbwRatioAutoDepInfo(dd.SafeGet<IIntParameter>("Span Rbw Ratio"), dd.SafeGet<IBooleanParameter>("Span Rbw Ratio Auto")));
            dependencyResolver.Add(new RefOscDepInfo(dd));
            dependencyResolver.Add(new ExtFreqRefDepInfo(dd));
            dependencyResolver.Add(new SignalInputDepInfo(dd));
            dependencyResolver.Add(new ExtGainPreampDepInfo(dd));
            dependencyResolver.Add(new InputCouplingDepInfo(dd));
            AmplitudeCorrectionUtilities.AddDepInfos(this, dependencyResolver);
            AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(this, _dependencyResolver);
            dependencyResolver.Add(new ZeroSpanRBWDepInfo(dd));
            dependencyResolver.Add(new DwellTimeDepInfo(dd));
            dependencyResolver.Add(new ToiPhaseNoiseOptDepInfo(dd));
            dependencyResolver.Add(new PhaseNoiseOptAutoDepInfo(dd));
            dependencyResolver.Add(new SweepTimeDepInfo(this, dd.SafeGet<ITimeParameter>("Sweep Time"), dd.SafeGet<IBooleanParameter>("Sweep Time Auto"),
                                    dd.SafeGet<IFrequencyParameter>("Center Frequency"), dd.SafeGet<IFrequencyParameter>("Span"),
                                    dd.SafeGet<IFrequencyParameter>("Resolution Band Width"), dd.SafeGet<IEnumParameter>("Resolution Bandwidth Shape"),
                                    dd.SafeGet<IFrequencyParameter>("Video Bandwidth"), dd.SafeGet<IIntParameter>("Sweep Points"),
                                    dd.SafeGet<IEnumParameter>("Detector"), null, null, base.DataDictionary.SafeGet<IBooleanParameter>("ImageProtectState"),
                                    base.DataDictionary.SafeGet<IEnumParameter>("ImageProtect")));
            dependencyResolver.Add(new SweepTimeAutoDepInfo(dd.SafeGet<IBooleanParameter>("Sweep Time Auto")));
            dependencyResolver.Add(new SweepPointsDepInfo(dd.SafeGet<IIntParameter>("Sweep Points")));
            TriggerDepFactory.AddDeps(dependencyResolver, dd, true, false, true, true);
            SteppedBucketDepFactory.AddDeps(dependencyResolver, dd, new Type[] { typeof(RbwDepInfo) });
            // The image protect dep infos exist only when the configuration supports software
            // preselection.
            if (MeasConfig.Support_SW_Preselection)
            {
                dependencyResolver.Add(new ImageProtectStateDepInfo(dd));
                dependencyResolver.Add(new ImageProtectDepInfo(dd, this));
            }
            dependencyResolver.Add(new RestartDepInfo(this, dd));
            dependencyResolver.Add(new ForceRestartDepInfo(dd));
			
            // Init runs after every Add. Infos added after this point are outside this Init call.
            dependencyResolver.Init();

            // These as casts give null if the entries are missing or of another type. The results
            // are passed straight to SubscribeToFrequencyChangeEvents.
            IFrequencyParameter centerFreq = _dataDictionary["Center Frequency"] as IFrequencyParameter;
            IFrequencyParameter spanParam = _dataDictionary["Span"] as IFrequencyParameter;
            SubscribeToFrequencyChangeEvents(centerFreq, spanParam);
        }

        public override void SetupSystemParamsStepRpgProviders()
        {
            base.SetupSystemParamsStepRpgProviders();
            // Adds external gain step providers keyed to "YScalePerDiv" on top of the base
            // providers.
            SetupExtGainStepRpgProviders("YScalePerDiv");
        }

        /// <summary>
        /// Creates and wires the MAC engine, which the setup, acquisition, abort and resource
        /// overrides all rely on. The engine is loaded from the "MeasScience" assembly and cast
        /// directly, so a wrong type throws. Events are hooked only after Initialize(null) has run.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            MacFactory factory = MacMetaFactory.Create();
            Assembly assembly = Assembly.Load("MeasScience");
            m_mac =
                (BriroDor.MAC.Toi)factory.CreateMeasurement("BriroDor.MAC.Toi", appName, assembly);
            m_mac.AddParentArrayManagerObserver(ArrayManagerObserver);

            IPhysicsRequestFactories pf = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            // The engine is pointed at the physics server host reported by
            // IPhysicsRequestFactories.
            m_mac.PhysicsServerLocation = pf.HostName;

            // Update Platform database
            m_mac.PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            m_mac.SupportSteppedBucket = MeasConfig.SupportSteppedBuckets;
            m_mac.Initialize(null);

            m_mac.TraceUpdated += new EventHandler(OnNewTraceData);
            m_mac.Completed += new EventHandler(OnMacCompleted);


            // Created with an as cast, so it becomes null if the factory returns something that is
            // not an IMacSyncEngine. In that case auto attenuation stays off: m_AutoAttenMop
            // remains null and m_IsAutoAtten is never set.
            _commonSweptAcq = factory.CreateSyncMeasurement(
                "BriroDor.MAC.SASweepAcqHandler", 
                appName, 
                "MeasScience", 
                new object[] {pf.HostName}) as IMacSyncEngine;

            if(_commonSweptAcq != null)
            {
                _commonSweptAcq.AddParentArrayManagerObserver(ArrayManagerObserver);

                m_AutoAttenMop = new AutoAttenuator(_commonSweptAcq, _dataDictionary);
                m_IsAutoAtten = true;
            }

            // The assistant applies these operations to the MAC when OnSetup calls Run.
            m_setupAssistant = new SetupAssistant(this, m_mac);
            m_setupAssistant.AddOperation(new SystemParameterAssignOperation());
            m_setupAssistant.AddOperation(new NfeParameterAssignOperation());
            m_setupAssistant.AddOperation(new SweptMeasParameterAssignOperation());
            m_setupAssistant.AddOperation(new ToiAssignOperation());
            m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant));
            m_setupAssistant.AddOperation(new DiagAcqParameterAssignOperation(m_diagAcq));

            // Stepped bucket and RF input power ranging operations are added only when the
            // instrument reports support for them.
            if (IoUtils.IsSteppedBucketsAvailable)
            {
                m_setupAssistant.AddOperation(new SteppedBucketParameterAssignOperation());
            }

            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }

        }

        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);
            // Runs after the base presetting, so the center frequency UI limits are widened before
            // the preset values are applied.
            ResetDynamicLimits();
        }

        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            // Both keys are checked first. The frequency offset is disabled only when the input
            // port is CustomFE and enabled for every other port.
            if (DataDictionary.Contains("Frequency Offset") && (DataDictionary.Contains("Input Port")))
            {
                IFrequencyParameter offset = DataDictionary.SafeGet<IFrequencyParameter>("Frequency Offset");
                IEnumParameter port = DataDictionary.SafeGet<IEnumParameter>("Input Port");
                offset.Enabled = !port.Value.Equals(SignalInput.CustomFE);
            }
        }

        /// <summary>
        /// Before the base recall, the center frequency limits are widened and both tone parameters
        /// get the full double range. Any limit derived from the current state is thus removed
        /// before the recalled tone values are assigned.
        /// </summary>
        public override void RecallingState(Hashtable data)
        {
            ResetDynamicLimits();
            //Reset Tones before recalling the state.
            IFrequencyParameter fparamLower = DataDictionary.SafeGet<IFrequencyParameter>("Lower Tone");
            fparamLower.MinValue = double.MinValue;
            fparamLower.MaxValue = double.MaxValue;
            IFrequencyParameter fparamUpper = DataDictionary.SafeGet<IFrequencyParameter>("Upper Tone");
            fparamUpper.MinValue = double.MinValue;
            fparamUpper.MaxValue = double.MaxValue;

            base.RecallingState(data);
        }

        /// <summary>
        /// Only widens the "Center Frequency UI" limits, never narrows them. For example, with
        /// platform FreqMin 2 Hz and a UI minimum of 10 Hz, the minimum becomes 2 Hz; a UI minimum
        /// of 1 Hz stays as is. FreqMin and FreqMax are unboxed to double, so the platform table
        /// must hold both as doubles or the casts throw.
        /// </summary>
        private void ResetDynamicLimits()
        {
            Hashtable platformData = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            IFrequencyParameter centerFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");

            if ((double)platformData["FreqMin"] < centerFreq.MinValue)
            {
                centerFreq.MinValue = (double)platformData["FreqMin"];
            }

            if ((double)platformData["FreqMax"] > centerFreq.MaxValue)
            {
                centerFreq.MaxValue = (double)platformData["FreqMax"];
            }
        }

        #region State Machine Actions


        protected override void OnAcquisition()
        {
            Trace.WriteLineIf(_debug.TraceVerbose, "OnAcquisition", _name);

            // The results object is told a run is starting before Execute, ahead of any
            // TraceUpdated callbacks that Execute produces.
            m_results.Executing();
            m_mac.Execute();
        }

        protected void OnNewTraceData(object sender, EventArgs args)
        {
            // The MAC itself is passed, and ToiResults reads the current trace from it.
            m_results.TraceUpdate(m_mac);
        }

        protected override void OnProcessResults()
        {
            Trace.WriteLineIf(_debug.TraceVerbose, "OnProcessResults", _name);

            // A main-sweep-only run skips the status bits, final results and tone update, and
            // leaves _dirtyMarker unchanged.
            if (m_mac.MainSweepOnly)
            {
                return;
            }

            // Check for input overload
            InputOverloadMessageUtil.PreviewInputOverload(m_mac.StatusBits, _statusBitsManager, _messageServiceRef);

            // The overload preview uses the same status bits before they are committed to the
            // status manager.
            _statusBitsManager.SetStatusBits(m_mac.StatusBits);

            m_results.MacCompleted(m_mac);

            // With lower tone auto on, the sensed tone frequencies are copied back with the
            // frequency offset added. For example, a MAC lower tone of 1.000e9 Hz and an offset of
            // 10e6 Hz store 1.010e9 Hz. The writes are bracketed by m_internalSet so they can be
            // told apart from user changes.
            if (m_freqSense.Value == true)
            {
                m_internalSet.Value = true;
                SetIfDifferent(this.m_lowerTone, m_mac.LowerToneFreq + this.m_freqOffset.Value);
                SetIfDifferent(this.m_upperTone, m_mac.UpperToneFreq + this.m_freqOffset.Value);
                m_internalSet.Value = false;
            }
            _dirtyMarker.Value = false;
        }

        /// <summary>
        /// Compares doubles exactly and assigns only when the value differs.
        /// </summary>
        private static void SetIfDifferent(IDoubleParameter parm, double newValue)
        {
            if (parm.Value != newValue)
            {
                parm.Value = newValue;
            }
        }

        private void OnMacCompleted(object sender, EventArgs args)
        {
            // Moves the state machine on when the MAC reports completion. The result processing
            // happens later in OnProcessResults.
            SignalMeasControlEv(MeasControlEv.AcquisitionComplete);
        }

        protected override void OnAbort(StateMachine.MeasStateMachine.MeasState lastState)
        {
            // lastState is ignored; every abort is passed straight to the MAC.
            m_mac.Abort();
        }

        /// <summary>
        /// Auto attenuation runs first because it sets the MAC sweep time and trigger parameters.
        /// The setup assistant operations then run, followed by the preselector, low band bypass,
        /// signal ID and image protect settings, which are assigned after the assistant. Results
        /// are prepared before m_mac.Setup.
        /// </summary>
        protected override void OnSetup()
        {
            SetupAutoAttenParams();
            m_setupAssistant.Run();
            // The frequency count time is fixed at 0.1 regardless of any parameter.
            m_mac.FreqCountTime = 0.1;
            m_mac.UsePreselector = MicrowavePathStateUtility.SetupUsePreselector(_dataDictionary);
            m_mac.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(_dataDictionary);
            m_mac.SignalIdActive = _dataDictionary.SafeGet<IBooleanParameter>("SigID").Value;

            SWPreselectionEnum swVal = (SWPreselectionEnum)_dataDictionary.SafeGet<IEnumParameter>("ImageProtect").Value;
            bool imgProtState = _dataDictionary.SafeGet<IBooleanParameter>("ImageProtectState").Value;
            // The image protect mode and its on/off state are merged into a single physics value.
            m_mac.ImageProtect = PhysicsTypeRules.ToPhysics(swVal, imgProtState);

            m_results.Setup(m_mac);
            m_mac.Setup();
        }

        public override void PrepareResources()
        {
            base.PrepareResources();
            // The MAC is enabled only after its resources are prepared. ReleaseResources reverses
            // this, disabling the MAC before releasing.
            m_mac.PrepareResources();
            m_mac.Enabled = true;

            _triggerParamEvents.PrepareResources();
        }

        public override void ReleaseResources()
        {
            m_mac.Enabled = false;
            m_mac.ReleaseResources();
            base.ReleaseResources();
        }

        #endregion

        /// <summary>
        /// Serves read/fetch data by index. The data object lock is taken first, then the lock on
        /// the MAC object. Index 0 gives the trace as interleaved X,Y pairs; 1 gives worst and
        /// outer tone TOI values with frequencies; 2 gives a 13-value full table; 3 gives the worst
        /// TOI alone. Any other index gives an empty array.
        /// </summary>
        private Keysight.Ccl.Api.UI.ListValue UpdateMeasReadFetchData(int index)
        {
            Keysight.Ccl.Api.UI.ListValue data = null;
            lock (m_stateLock)
            {

                lock (m_mac)
                {

                    double freqOffset = m_freqOffset.Value;
                    double refOffset = m_refLevelOffset.Value;

                    double[] dataArray;

                    switch (index)
                    {
                        case 0:
                            {
                                // The array has length 2N for N trace points. For example, X=[1e9,
                                // 1.1e9], Y=[-10, -20], a frequency offset of 5 and a reference
                                // offset of 2 give [1e9+5, -8, 1.1e9+5, -18]. Y must have at least
                                // as many entries as X.
                                dataArray = new double[m_results.X.Length * 2];
                                for (int i = 0; i < m_results.X.Length; i++)
                                {
                                    dataArray[2 * i] = m_results.X[i] + freqOffset;
                                    dataArray[2 * i + 1] = m_results.Y[i] + refOffset;
                                }
                            }
                            break;

                        case 1:
                            {
                                // Order: worst TOI, worst frequency, then TOI and frequency for
                                // Tone[0], then for Tone[3].
                                dataArray = new double[6];
                                dataArray[0] = m_results.Worst.Toi;
                                dataArray[1] = m_results.Worst.Frequency;
                                dataArray[2] = m_results.Tone[0].Toi;
                                dataArray[3] = m_results.Tone[0].Frequency;
                                dataArray[4] = m_results.Tone[3].Toi;
                                dataArray[5] = m_results.Tone[3].Frequency;
                            }
                            break;

                        case 2:
                            {
                                // Order: the worst entry's frequency, amplitude and TOI; frequency
                                // and amplitude for Tone[1] and Tone[2]; then frequency, amplitude
                                // and TOI for Tone[0] and Tone[3].
                                dataArray = new double[13];
                                dataArray[0] = m_results.Worst.Frequency;
                                dataArray[1] = m_results.Worst.Amplitude;
                                dataArray[2] = m_results.Worst.Toi;
                                dataArray[3] = m_results.Tone[1].Frequency;
                                dataArray[4] = m_results.Tone[1].Amplitude;
                                dataArray[5] = m_results.Tone[2].Frequency;
                                dataArray[6] = m_results.Tone[2].Amplitude;
                                dataArray[7] = m_results.Tone[0].Frequency;
                                dataArray[8] = m_results.Tone[0].Amplitude;
                                dataArray[9] = m_results.Tone[0].Toi;
                                dataArray[10] = m_results.Tone[3].Frequency;
                                dataArray[11] = m_results.Tone[3].Amplitude;
                                dataArray[12] = m_results.Tone[3].Toi;
                            }
                            break;

                        case 3:
                            {
                                dataArray = new double[1];
                                dataArray[0] = m_results.Worst.Toi;
                            }
                            break;

                        default:
                            {
                                dataArray = new double[0];
                            }
                            break;
                    }
                    data = new Keysight.Ccl.Api.UI.ListValue(dataArray);

                }

            }
            return data;
        }

        /// <summary>
        /// Returns quietly when no save/recall service is registered. The given name is joined to
        /// the trace serializer's auto file directory, and the trace container is exported with
        /// that path.
        /// </summary>
        public void ExportTrace(string s)
        {
            ISaveRecallService service = InstrumentServiceProvider.GetService<ISaveRecallService>();
            if (service == null)
            {
                return;
            }
            string fileName = Path.Combine(m_traceSerializer.AutoFileDirectory, s);
            service.DoExportDataToFile(ref fileName, DataContainerType.Trace, 1);
        }

        private void ForceRestart(object sender, EventArgs e)
        {
            // Setting "Restart" true asks for a restart, through the dependency infos registered
            // on that parameter.
            IBooleanParameter restartSwitch = _dataDictionary.SafeGet<IBooleanParameter>("Restart");
            restartSwitch.Value = true;
        }

        /// <summary>
        /// MeasPresetState is true only for the duration of Preset. If Preset throws, the reset to
        /// false is not reached.
        /// </summary>
        private void MeasPreset(object sender, EventArgs e)
        {
            IBooleanParameter measPreset = _dataDictionary.SafeGet<IBooleanParameter>("MeasPresetState");
            measPreset.Value = true;
            Preset();
            measPreset.Value = false;
        }

        /// <summary>
        /// Sets the MAC sweep time, then asks AttenParamFactory whether auto attenuation is needed.
        /// If it is, the attenuation pass runs, the enforce flag is cleared so a forced request
        /// applies to a single setup, and the measured peak power goes to the trigger setup.
        /// Otherwise a fixed -999.0 is passed in place of a measured peak power.
        /// </summary>
        private void SetupAutoAttenParams()
        {
            m_mac.SweepTime = this.DataDictionary.SafeGet<ITimeParameter>("Sweep Time").Value;
            bool bIsAutoAttenRequired = AttenParamFactory.AutoAttenRequired(base.DataDictionary["PlatformDatabase"] as Hashtable, this.m_ElecAttenAvailable.Value, this.m_ElecAttenEnable.Value, this.m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)this.m_PreAdjustAtten.Value, this.m_InternalPreampOnOff.Value, this.m_IsAutoAttenEnabled.Value);
            if (bIsAutoAttenRequired)
            {
                this.DoAutoAttenation();
                this.m_EnforceAutoAtten.Value = false;
                TriggerUtils.SetMacParameters(m_mac, base.DataDictionary, this.m_AttenAndMaxPower.PeakPower);
            }
            else
            {
                TriggerUtils.SetMacParameters(m_mac, base.DataDictionary, -999.0);
            }
        }
        /// <summary>
        /// Dictionary values are read under DataObject.SyncRoot. Operate then runs outside the
        /// lock, and its results are written back under the lock again. The attenuator uses a fixed
        /// configuration: swept buckets, peak-average search, ADC clip range, peak detector, zero
        /// span, and user-entered peak-to-mean.
        /// </summary>
        protected void DoAutoAttenation()
        {
            if (this.m_AutoAttenMop == null)
            {
                return;
            }
            lock (DataObject.SyncRoot)
            {
                this.m_AutoAttenMop.CentFreq = DDUtil.ExtractDoubleVal(base.DataDictionary, "Center Frequency");
                this.m_AutoAttenMop.MAttenInitValue = DDUtil.ExtractDoubleVal(base.DataDictionary, "Mechanical Atten");
                this.m_AutoAttenMop.IfGainHigh = false;
                this.m_AutoAttenMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(base.DataDictionary, false);
            }
            this.m_AutoAttenMop.AcqDataType = AcquisitionDataType.SweptBuckets;
            this.m_AutoAttenMop.PowerSearchMode = PowerSearchModeType.modePeakAVG;
            this.m_AutoAttenMop.RangeType = AttenRangeType.ADCClip;
            this.m_AutoAttenMop.Rbw = 8000000.0;
            this.m_AutoAttenMop.Span = 0.0;
            this.m_AutoAttenMop.DetectorMode = DetectorMode.Peak;
            this.m_AutoAttenMop.InfoBw = 106000.0;
            AttenCombinationType attenCombinationType = AttenParamFactory.GetAttenCombinationType(this.m_ElecAttenAvailable.Value, this.m_ElecAttenEnable.Value, this.m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)this.m_PreAdjustAtten.Value);
            this.m_AutoAttenMop.AttenCombination = attenCombinationType;
            this.m_AutoAttenMop.IsDitherOn = false;
            this.m_AutoAttenMop.IsPartialCalc = false;
            this.m_AutoAttenMop.PeakToMeanMode = PeakToMeanType.UserEntry;
            this.m_AutoAttenMop.SweepTime = DDUtil.ExtractDoubleVal(base.DataDictionary, "Sweep Time");
            this.m_AutoAttenMop.PeakToMeanRatio = this.m_PeakToMeanRatio.Value;
            this.m_AttenAndMaxPower = this.m_AutoAttenMop.Operate();
            lock (DataObject.SyncRoot)
            {
                // The computed electronic and mechanical attenuation is stored only when
                // pre-adjust is not Off or auto attenuation was enforced.
                if (!this.m_PreAdjustAtten.Value.Equals(PreAdjustAttenMethod.Off) || this.m_EnforceAutoAtten.Value)
                {
                    this.m_AutoCalcElecAtten.Value = this.m_AttenAndMaxPower.EAttenValue;
                    this.m_AutoCalcMechAtten.Value = this.m_AttenAndMaxPower.MAttenValue;
                }
            }
        }
        /// <summary>
        /// Fired when the optimize range parameter is touched. The enforce flag is one of
        /// AutoAttenRequired's inputs, and AbortAndRestart starts a new run that reaches
        /// SetupAutoAttenParams again.
        /// </summary>
        private void OptAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            this.m_EnforceAutoAtten.Value = true;
            base.AbortAndRestart(true);
        }
        /// <summary>
        /// This lock covers serialized results and is separate from the data object lock used by
        /// the query path.
        /// </summary>
        protected object SyncRoot
        {
            get
            {
                return m_resultLock;
            }
        }

        /// <summary>
        /// Invoked through the "m_autoTune" ImmediateAction callback set in Initialize.
        /// </summary>
        protected void AutoTune()
        {
            m_autoTune.Execute();
        }

        public ToiResults Results
        {
            get
            {
                return m_results;
            }
        }

        /// <summary>
        /// Reads the trace directly from the MAC, so this throws before ConstructRelationWithMac
        /// has run.
        /// </summary>
        public double[] MainTrace
        {
            get
            {
                return m_mac.MainTrace;
            }
        }

        /// <summary>
        /// Forwarded to the MAC. While it is true, OnProcessResults returns right away.
        /// </summary>
        public bool MainSweepOnly
        {
            get
            {
                return m_mac.MainSweepOnly;
            }
            set
            {
                m_mac.MainSweepOnly = value;
            }
        }

        protected override void SwappedIn()
        {
            base.SwappedIn();

            // The "Microwave Path Implemented" table is read fresh on each swap-in and used to
            // refresh the valid microwave path settings.
            var createMPathInfos = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, createMPathInfos);
            
        }

        protected override List<ResourcesToAcquireEnum> GetRequiredPhysicsResourceList(List<ResourcesToAcquireEnum> requiredPhysicsResourceList)
        {
            requiredPhysicsResourceList = base.GetRequiredPhysicsResourceList(requiredPhysicsResourceList);
            // A null list from the base is replaced with an empty one, so the caller always gets a
            // list.
            if (requiredPhysicsResourceList == null)
            {
                requiredPhysicsResourceList = new List<ResourcesToAcquireEnum>();
            }

            // The custom front-end preselector resource is requested only under three conditions
            // together: standard physics locks are in use, image protect is on, and its mode is
            // CustomFE.
            if (UseStandardPhysicsLocks &&
                  _dataDictionary.SafeGet<IBooleanParameter>("ImageProtectState").Value &&
                  _dataDictionary.SafeGet<IEnumParameter>("ImageProtect").Value.Equals(SWPreselectionEnum.CustomFE))
            {
                requiredPhysicsResourceList.Add(ResourcesToAcquireEnum.CustomFrontEndPres);
            }
            return requiredPhysicsResourceList;
        }
    }
}
