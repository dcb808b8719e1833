/*
 * Builds and wires up a pulse measurement. The constructor fills shared parameters and services in
 * DataDictionary and InterfaceDictionary, registers callbacks for immediate actions, state
 * factories, dependency couplings, serializers and disabled-choice messages. Its order matters:
 * the pulse selector and marker handler must exist before CreateStateFactories, which hands the
 * handler to PulseMarkerStateFactory, and _fmtFeature must exist before InitializeSerializers,
 * which hands it to FMTSerializer. The SCPI trend and histogram queries wait for an idle
 * measurement, turn a TableMetric into a metric key, reject Labels and X, then read results from
 * _macMeas. Edits to post-process parameters clear auto-scale state and signal a parameter change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BriroDor.Application;
using System.Diagnostics;
using Xsa.Measurement.Core;
using BriroDor.GPSA;
using BriroDor.Serialize;
using BriroDor.Instrument.Shared.Utils;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using BriroDor.Instrument.Shared;
using BriroDor.Measurement;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Pulse;
using BriroDor.Types;
using Agilent.Common.MemoryManager;
using BriroDor.Dsp;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Utils;
using Common.DR;
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements.Pulse
{
    public partial class PulseMeasurement : MeasurementBase, IPulseScanCollectionProvider
    {
        /// <summary>
        /// These counts size the arrays below: NumberOfResults sizes _isAutoScaled,
        /// NumberOfTimeTraces and NumberOfSpectrumTraces size the trace segment arrays, and
        /// NumberOfWindows sizes both the trend-line segments and _histogramArrays.
        /// </summary>
        public const int NumberOfResults = 120;
        public const int NumberOfWindows = 9;
        public const int NumberOfTimeTraces = 12;
        public const int NumberOfSpectrumTraces = 4;
        public const int NumberOfMarkers = 12;
        public const int NumberOfTableMetrics = 74;
        public const int NumberOfEmitters = 4;
        public const int NumberOfScoringItems = 5;
        public const int MaxNumberOfNonlinearFMPolynomialCoefs = 10;

        /// <summary>
        /// Passed to MeasReadFetch in the constructor as the number of results it serves through
        /// GetMeasReadFetchList.
        /// </summary>
        internal const int NumberOfMeasReadFetchResults = 19;

        public const int MaxScoringReferencePulses = 100;

        public const float TriangularFMModulationNumber = 2.0f;
        public const float BarkerPhaseModulationNumber = 3.0f;
        public const float BpskModulationNumber = 4.0f;

        internal const double MaxSampleRateSegmentedCapture = 300e6;
        internal const double MaxInforBWSegmentedCapture = 255.1760e6;

        #region Private Members
        private PulseAnalysis _macMeas;
        private SetupAssistant _setupAssistant;
        private PulseMarkerDataHandler _markerDataHandler;
        private TriggerParamEvents _triggerParamEvents;
        private PulseSelector _pulseSelector;
        private RecordingSerializer _recordingSerializer;
        private DateTime _scanStartTime;

        /// <summary>
        /// Initialize fills every slot with its own new segment, so indexing any trace never meets
        /// a null entry.
        /// </summary>
        private ArraySegmentEx<float>[] _timeTraceArraySegments = new ArraySegmentEx<float>[NumberOfTimeTraces].Initialize(() => new ArraySegmentEx<float>());
        private ArraySegmentEx<float>[] _spectrumTraceArraySegments = new ArraySegmentEx<float>[NumberOfSpectrumTraces].Initialize(() => new ArraySegmentEx<float>());
        private ArraySegmentEx<float>[] _trendLineArraySegments = new ArraySegmentEx<float>[NumberOfWindows].Initialize(() => new ArraySegmentEx<float>());
        private ArraySegmentEx<float> _temporaryArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _pdfTraceArraySegment = new ArraySegmentEx<float>();
        /// <summary>
        /// Scratch buffer shared by CalcTrendVector and CalcHistogramVector; each call overwrites
        /// it and converts it to a ListValue right away, so a result from one query is gone after
        /// the next.
        /// </summary>
        private ArraySegmentEx<float> _traceCalcAccumulatedData = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> _detectedEmitterPulseIndexArraySegment = new ArraySegmentEx<float>();
        /// <summary>
        /// Only the outer array is created here; each inner array stays null until something
        /// assigns it.
        /// </summary>
        private float[][] _histogramArrays = new float[NumberOfWindows][];

        private ScanCollection _spectrumScans;
        private FmtFeature _fmtFeature;
        private bool[] _isAutoScaled = new bool[NumberOfResults];
        /// <summary>
        /// Static, so one value is shared across every PulseMeasurement instance.
        /// </summary>
        private static Nullable<bool> _supportsAutoGrouping;
        private DateTime _lastProgressUpdateTime = DateTime.MinValue;
		private double _lastTriggerDelayUI;

		/// <summary>
		/// Used in two places: InitializeDisabledMessages gives each of these sources a disabled
		/// message, and AuxWbdifTriggerSettingConflictDepInfo receives the same array, so editing
		/// it changes both.
		/// </summary>
		private readonly TriggerSource[] _unavailableTriggerSourcesForAuxWbdif = new TriggerSource[] { TriggerSource.External1, TriggerSource.External2, TriggerSource.External3, TriggerSource.FastTriggerOut, TriggerSource.IfPower, TriggerSource.RF_Burst };
        private bool _physicsResourceLocked;
        #endregion // End of Private Members

        #region Public Members
        public PulseMeasurement(string name, IApplication parent, IMeasConfig measConfig) : base(name, parent, measConfig)
        {
            ScpiName = "PULSe";
            DisplayName = "Pulse";

            // Runs before anything below reads DataDictionary.
            Initialize();

            // The marker handler takes this selector, so the selector has to be created first; the
            // one handler instance is then registered under two interface types.
            _pulseSelector = new PulseSelector(DataDictionary);
            _markerDataHandler = new PulseMarkerDataHandler(DataDictionary, _pulseSelector);
            InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), _markerDataHandler);
            InterfaceDictionary.Add(typeof(IScatterPlotMarkerDataHandler), _markerDataHandler);

            // Built from the same dictionary and the SupportAuxWB flag of the config, then stored
            // under "ActiveIFDB".
            DataDictionary["ActiveIFDB"] = new ActiveIFDatabase(_dataDictionary, MeasConfig.SupportAuxWB);

            // Must follow the marker handler creation, because PulseMarkerStateFactory receives
            // _markerDataHandler.
            CreateStateFactories();

            InitializeDependencyResolver();
            InitializePostProcessEventHandlers();

            // Runs after the state factories and dependency resolver are set up.
            _markerDataHandler.Initialize();

            CommonPreselectorCenter preselectorCenter = new CommonPreselectorCenter(this);
            // Each ImmediateAction key gets a callback; SafeGet looks up the action by key, and
            // the callback is what runs when that action fires.
            DataDictionary.SafeGet<ImmediateAction>("Preselector Center").CallbackDelegate = new Action(preselectorCenter.DoPreselectorCenter);
            DataDictionary.SafeGet<ImmediateAction>("RunFullRangeAnalysis").CallbackDelegate = new Action(RunFullRangeAnalysis);
            DataDictionary.SafeGet<ImmediateAction>("ApplyStartStopPulseNumbers").CallbackDelegate = new Action(ApplyStartStopPulseNumbers);
            // The lambda reads _macMeas when the action fires, not when it is wired, so it aborts
            // whatever instance is current at that moment.
            DataDictionary.SafeGet<ImmediateAction>("AbortFullRangeAnalysis").CallbackDelegate = new Action(() => _macMeas.Abort());
            DataDictionary.SafeGet<ImmediateAction>("CorrelationCopyFromMeas").CallbackDelegate = new Action(CopyCorrelationReferenceFromMeasured);
            DataDictionary.SafeGet<ImmediateAction>("ScoringCopyFromMeas").CallbackDelegate = new Action(CopyScoringReferenceFromTable);

            _spectrumScans = new ScanCollection(1000);
            // The measurement hands out _spectrumScans by registering itself as the provider.
            InterfaceDictionary.Add(typeof(IPulseScanCollectionProvider), this);

            // GetMeasReadFetchList answers the list queries here; InitializeSerializers passes the
            // same method to PulseMeasResultSerializer, so both paths report the same results.
            this._measReadFetch = new MeasReadFetch(base.ScpiName, NumberOfMeasReadFetchResults, true,
                                                    new MeasReadFetch.ListValueQueryDelagate(this.GetMeasReadFetchList));

            // Has to exist before InitializeSerializers, which wraps it in FMTSerializer;
            // CreateSpectrumForBuildMask supplies the XY data when a mask is built.
            _fmtFeature = new FmtFeature(DataDictionary, null);
            _fmtFeature.CreateNewMask(0, 10E6);
            _fmtFeature.XyDataCreationCallback = CreateSpectrumForBuildMask;

            InitializeSerializers();
            InitializeDisabledMessages();
        }

        private void InitializeDisabledMessages()
        {
            // The trigger messages are set only when IsAuxWBDIFAvailable is true; each message is
            // the not-available text formatted with the GUI name of the source.
            if (GetBooleanValue("IsAuxWBDIFAvailable"))
            {
                IEnumParameter triggerParam = DataDictionary.SafeGet<IEnumParameter>("TriggerSource");
                string formatString = ApplicationResourceHelper.GetMessage(CommonResources.MsgNotAvailable);
                foreach (var unavailableTriggerSourceForAuxWbdif in _unavailableTriggerSourcesForAuxWbdif)
                {
                    triggerParam.GetEnumMemberInfo(unavailableTriggerSourceForAuxWbdif).DisabledErrorMessage = string.Format(formatString, EnumUtils.GetGuiName(unavailableTriggerSourceForAuxWbdif));
                }
                // PERIODIC is not in _unavailableTriggerSourcesForAuxWbdif, so its message is set
                // on its own.
                triggerParam.GetEnumMemberInfo(TriggerSource.PERIODIC).DisabledErrorMessage = string.Format(formatString, EnumUtils.GetGuiName(TriggerSource.PERIODIC));

                // Uses "as" instead of SafeGet, so if the key is absent or not an enum parameter
                // this step is skipped.
                IEnumParameter pendingQueue = DataDictionary["LevTqtCriteria"] as IEnumParameter;
                if (pendingQueue != null)
                {
                    string formatString1 = ApplicationResourceHelper.GetMessage(CommonResources.MsgNotAvailable);
                    pendingQueue.DisabledErrorMessage = String.Format(formatString1, SoftpanelResources.TimeQualCriteria);
                }
            }

            // Runs whatever the aux WBDIF state: IfPower and RF_Burst gate sources start disabled.
            // Unlike the trigger messages above, these format the enum value itself, not its GUI
            // name.
            IEnumParameter gateParam2 = DataDictionary.SafeGet<IEnumParameter>("GateSource");
            string gateFormatString2 = ApplicationResourceHelper.GetMessage(CommonResources.StringValueNotSupportedInCurrentHardware);
            gateParam2.GetEnumMemberInfo(TriggerSource.IfPower).DefaultEnableState = false;
            gateParam2.GetEnumMemberInfo(TriggerSource.IfPower).DisabledErrorMessage = string.Format(gateFormatString2, TriggerSource.IfPower);
            gateParam2.GetEnumMemberInfo(TriggerSource.RF_Burst).DefaultEnableState = false;
            gateParam2.GetEnumMemberInfo(TriggerSource.RF_Burst).DisabledErrorMessage = string.Format(gateFormatString2, TriggerSource.RF_Burst);
        }

        /// <summary>
        /// Looks the service up on every access; nothing is cached.
        /// </summary>
        internal static IMessageService MessageService
        {
            get { return InstrumentServiceProvider.GetService<IMessageService>(); }
        }

        internal PulseAnalysis Mac 
        {
            get { return _macMeas; }
        }

        /// <summary>
        /// Registers one serializer per container type. Recording and ConfigureRecording get
        /// separate RecordingSerializer instances, differing by the bool flag, and only the
        /// Recording one is kept in _recordingSerializer.
        /// </summary>
        private void InitializeSerializers()
        {
            DataSerializers.Add(DataContainerType.Results, new PulseMeasResultSerializer(DataDictionary, ParentApplication.ApplicationInfo.ScpiName, ScpiName,
                (i) => GetMeasReadFetchList(i)));
            DataSerializers.Add(DataContainerType.PulseFMT, new FMTSerializer(_fmtFeature, ParentApplication.ApplicationInfo.ScpiName));
            DataSerializers.Add(DataContainerType.Table, new PulseTableSerializer(DataDictionary));
            DataSerializers.Add(DataContainerType.PDW, new PdwSerializer(DataDictionary));
            DataSerializers.Add(DataContainerType.Recording, _recordingSerializer = new RecordingSerializer(this, false));
            DataSerializers.Add(DataContainerType.ConfigureRecording, new RecordingSerializer(this, true));
            DataSerializers.Add(DataContainerType.CorrelationRef, new CorrelationReferenceSerializer(this));
        }

        private void InitializePostProcessEventHandlers()
        {
            // One delegate instance is shared by every subscription below.
            EventHandler onPostProcessParameterValueChanged = PostProcessParameter_ValueChanged;

            // A name resolving to an IParameter is subscribed directly, an IParameterArray has
            // each element subscribed, and any other value is skipped. Cast throws
            // InvalidCastException if an array element is not an IParameter.
            foreach (var paramName in GetCalcParameterNames())
            {
                object param = DataDictionary[paramName];
                var normParam = param as IParameter;
                if (normParam != null)
                    EventsManager.Add(normParam, onPostProcessParameterValueChanged);
                else
                {
                    var arrayParam = param as IParameterArray;
                    if (arrayParam != null)
                        foreach (var normParamInArray in arrayParam.Cast<IParameter>())
                            EventsManager.Add(normParamInArray, onPostProcessParameterValueChanged);
                }
            }
        }

        private void PostProcessParameter_ValueChanged(object sender, EventArgs e)
        {
            // Auto-scale state is cleared before the change is signalled, so the run the signal
            // triggers scales afresh.
            ResetAutoScaledStatus();

            SignalMeasControlEv(MeasControlEv.ParamValueChange);
        }

        /// <summary>
        /// Sets the pending flag before signalling, so the measurement sees the request when it
        /// handles the parameter-change event.
        /// </summary>
        void RunFullRangeAnalysis()
        {
            ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("IsFullRangeAnalysisPending")).Value = true;
            ResetAutoScaledStatus();

            SignalMeasControlEv(MeasControlEv.ParamValueChange);
        }

        /// <summary>
        /// The Conditional attribute drops every call to this method from builds that do not define
        /// DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        void VerifyConstants()
        {
        }

        /// <summary>
        /// Reshapes the SCPI tree under the calc node: adds a TRENd query and swaps the existing
        /// HISTogram node for a query node. RANGe is looked up before HISTogram is deleted, so the
        /// saved reference can be reattached under the new HISTogram with a new X child.
        /// </summary>
        void AddScpiCalcAccumulatedTrace(ScpiNode nodeCalcPulse)
        {
            nodeCalcPulse.AddChild(CreateTableMetricQueryNode("TRENd", CalcTrendVector));
            ScpiNode histogramNode = nodeCalcPulse.FindChild("HISTogram");
            ScpiNode rangeNode = histogramNode.FindChild("RANGe");
            histogramNode.DeleteGrandchild(rangeNode);
            nodeCalcPulse.DeleteGrandchild(histogramNode);
            ScpiNode source = nodeCalcPulse.AddChild(CreateTableMetricQueryNode("HISTogram", CalcHistogramVector));
            source.AddChild(rangeNode);
            source.AddChild(CreateTableMetricQueryNode("X", CalcHistogramXInfo));
        }

        /// <summary>
        /// If a measurement is running, this blocks until it finishes, so the trend comes from a
        /// complete result set. An invalid metric throws before _macMeas is touched.
        /// </summary>
        ListValue CalcTrendVector(TableMetric traceType)
        {
            if (!IsIdle() )
                WaitMeasureDone();

            SetupTrendLineParameters();

            string name = ConvertEnumCalcTraceTypeToStringName(traceType);
        
            PostErrorMessageAndAbortIfNotValidParameter(traceType, name);

            _macMeas.GetTrendTrace(name, _traceCalcAccumulatedData);
            return _traceCalcAccumulatedData.GetSAListValue();
        }

        /// <summary>
        /// Same flow as CalcTrendVector, but through the histogram: the bin count and axis limits
        /// are read and discarded, and only the bin values go back to the caller.
        /// </summary>
        ListValue CalcHistogramVector(TableMetric traceType)
        {
            if (!IsIdle())
                WaitMeasureDone();

            SetupTrendLineParameters();

            string name = ConvertEnumCalcTraceTypeToStringName(traceType);

            PostErrorMessageAndAbortIfNotValidParameter(traceType, name);

            int binCount;
            float xAxisMin;
            float xAxisMax;

            _macMeas.GetHistogramTrace(name, _traceCalcAccumulatedData, out binCount, out xAxisMin, out xAxisMax);
            return _traceCalcAccumulatedData.GetSAListValue();
        }

        /// <summary>
        /// Unlike the trend and histogram queries, this does not call SetupTrendLineParameters; it
        /// returns a two-element list, min then max, e.g. {0, 50} for bins spanning 0 to 50.
        /// </summary>
        ListValue CalcHistogramXInfo(TableMetric traceType)
        {
            if (!IsIdle())
                WaitMeasureDone();

            string name = ConvertEnumCalcTraceTypeToStringName(traceType);

            PostErrorMessageAndAbortIfNotValidParameter(traceType, name);

            float xAxisMin;
            float xAxisMax;
            _macMeas.GetHistogramBinParameters(name, out xAxisMin, out xAxisMax);
            return new SAListValue<float>(new float[] { xAxisMin, xAxisMax });
        }

        /// <summary>
        /// A null name means the metric was rejected by ConvertEnumCalcTraceTypeToStringName.
        /// Reflection reads the ScpiNameAttribute of the enum member to build the message. For
        /// TableMetric.X the error reads "&lt;mixed name of X&gt; is not a valid choice". A member
        /// without that attribute leaves scpiNameAttribute null, and reading MixedName then throws
        /// NullReferenceException.
        /// </summary>
        static void PostErrorMessageAndAbortIfNotValidParameter(TableMetric traceType, string name)
        {
            if (name == null)
            {
                MemberInfo[] memInfo = traceType.GetType().GetMember(traceType.ToString());
                var scpiNameAttribute = Attribute.GetCustomAttribute(memInfo[0], typeof(ScpiNameAttribute)) as ScpiNameAttribute;

                throw new InstrumentException(ScpiStatusNumber.SCPI_ERROR_ILLEGAL_PARAMETER_VALUE, new Exception(scpiNameAttribute.MixedName + " is not a valid choice"));
            }
        }

        /// <summary>
        /// Labels and X have no metric data, so they return null, which callers turn into an
        /// illegal-parameter error; every other metric goes through GetMetricKey.
        /// </summary>
        string ConvertEnumCalcTraceTypeToStringName(TableMetric traceType)
        {
            switch (traceType)
            {
                case TableMetric.Labels:
                case TableMetric.X:
                    return null;
            }
            return GetMetricKey(traceType);
        }

        void CreateStateFactories()
        {
            // The manager is disposed when the using block ends, after every factory below is
            // added.
            using (var stateFactoryMan = new StateFactoryManager(DataDictionary, ScpiExtender))
            {
                stateFactoryMan.Add(new PulseStateFactory(DataDictionary));
                stateFactoryMan.Add(new PulseCorrelationStateFactory(DataDictionary));
                stateFactoryMan.Add(new TargetEmitterStateFactory());
                stateFactoryMan.Add(new PulseMarkerStateFactory(ScpiName, _markerDataHandler));
                stateFactoryMan.Add(new RecordAndPlaybackStateFactory(DataDictionary, ScpiName));
                // Segmented capture is enabled only when the hardware supports it and it is
                // licensed.
                stateFactoryMan.Add(new SegmentedCaptureStateFactory(FastCaptureCommon.IsSegmentedCaptureSupported(DataDictionary) && IsSegmentedCaptureLicensed(), ScpiName));

                // The four frequency keys are flagged true and passed to SharedFreqStateFactory.
                Hashtable hideCmdPair = new Hashtable();
                hideCmdPair.Add("Center Frequency UI", true);
                hideCmdPair.Add("Frequency Offset", true);
                hideCmdPair.Add("Center Frequency Step", true);
                hideCmdPair.Add("Center Frequency Step State", true);
                stateFactoryMan.Add(new SharedFreqStateFactory(DataDictionary, ParentApplication, hideCmdPair, false, true));
                stateFactoryMan.Add(new DiagAcqParamFactory(DataDictionary, base.ScpiName));
                // The handler object is kept only by its event subscription; no field holds it.
                DiagAcqParamEventHandlers diagAcqEventHandlers = new DiagAcqParamEventHandlers(DataDictionary, base.ScpiName);
                diagAcqEventHandlers.UpdateDiagAcqData += this.DiagDataAcqParamGroup_UpdateDiagAcqData;
                stateFactoryMan.Add(new AttenParamFactory(_dataDictionary));

                // Turn off UseMechAtten.
                IBooleanParameter useMechAtten = DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto");
                // Setting both the default and the current value keeps it off now and after a
                // preset.
                useMechAtten.DefaultValue = false;
                useMechAtten.Value = false;

                // Turn off auto atten
                IBooleanParameter autoAtten = DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
                // Sets the default enable state, not a default value, plus the current value.
                autoAtten.DefaultEnableState = false;
                autoAtten.Value = false;

                stateFactoryMan.Add(new PreselectorParamStateFactory(DataDictionary));
                var preselectorEventHandlers = new PreselectorParamEvents(DataDictionary, EventsManager);

                ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("IsBandZero")).Value = 
                    DataDictionary.SafeGetValue<double>("Center Frequency") + DataDictionary.SafeGetValue<double>("IQCommon_InfoBw") / 2 <= 3.6e9;

                stateFactoryMan.Add(new MicrowavePathStateFactory(_dataDictionary, false, true));
                // new TriggerSource[1] is a one-element array holding the default enum value.
                stateFactoryMan.Add(new TriggerParamFactory(_dataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ, new TriggerSource[1], PeriodTrigSyncSource.None, false, true, false, false, IsFmtAvailable(), true, true, false));
                _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
            }

            // The keys match ViewNameTable in InitializeDependencyResolver; each view index runs
            // from 1 up to its MaxValue. Scatter View and Raster are not added here.
            ViewAdapter.Add("Basic View", new IntParameter() { Key = "Basic View", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.Instrument });
            ViewAdapter.Add("Frequency View", new IntParameter() { Key = "Frequency View", MinValue = 1, MaxValue = 4, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.Instrument });
            ViewAdapter.Add("Table View", new IntParameter() { Key = "Table View", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.Instrument });
        }

        void InitializeDependencyResolver()
        {
            // The resolver locks on the same SyncRoot as DataObject.
            _dependencyResolver.StateLock = DataObject.SyncRoot;
            _dependencyResolver.TracingOff();

            // Each call pairs an upper threshold key with its lower partner.
            AddUpperLowerCoupling("DemodPulseRiseUpperThresh", "DemodPulseRiseLowerThresh");
            AddUpperLowerCoupling("DemodPulseFallUpperThresh", "DemodPulseFallLowerThresh");
            AddUpperLowerCoupling("DemodPulseWidthMaxTime", "DemodPulseWidthMinTime");

            AddPureSuperiorDepInfos(GetPureSuperiorKeys());
            AddScalingCouplings();
            _dependencyResolver.Add(new FixedLengthListParameterDepInfo(DataDictionary, "PulseTableColumnVisibility"));
            _dependencyResolver.Add(new FixedLengthListParameterDepInfo(DataDictionary, "CurrentStatsColumnVisibility"));
            _dependencyResolver.Add(new FixedLengthListParameterDepInfo(DataDictionary, "CumulativeStatsColumnVisibility"));

            _dependencyResolver.Add(new CenterFrequencyDepInfo(DataDictionary));
            _dependencyResolver.Add(new CurrentCFMinMaxDepInfo(DataDictionary));
            _dependencyResolver.Add(new EXMCFMinMaxDepInfo(DataDictionary));
            _dependencyResolver.Add(new InfoBWDepInfo(DataDictionary));
            // The Type array lists the dep infos this one follows; both are added just above.
            _dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, DataDictionary.SafeGet<IFrequencyParameter>("IQCommon_InfoBw"), new Type[] { typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo) }));
            _dependencyResolver.Add(new DisplayTimeOffsetDepInfo(DataDictionary));
            _dependencyResolver.Add(new RecallEventDepInfo(DataDictionary));
            _dependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));
            // Declares ExtGainPreampDepInfo, added on the previous line, as what it follows.
            _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, false, new Type[] { typeof(ExtGainPreampDepInfo) }));
            _dependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            _dependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));
            _dependencyResolver.Add(new SignalInputDepInfo(DataDictionary));
            _dependencyResolver.Add(new InputCouplingDepInfo(DataDictionary));
            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            _dependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            // Adds the trigger dependencies in one call, with the resolver and parameter
            // dictionary of this measurement.
            TriggerDepFactory.AddDeps(_dependencyResolver, _dataDictionary, true, true, true, true);
            // Both Type arrays name dep infos this measurement adds, or that AddAttenDepInfos
            // itself adds as ElecAttenOnDepInfo.
            AttenParamFactory.AddAttenDepInfos(DataDictionary, _dependencyResolver, DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"), DataDictionary.SafeGet<IFrequencyParameter>("IQCommon_InfoBw"), DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"),
                 new Type[] { typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo), typeof(InternalPreampOnOffDepInfo) }, new Type[] { typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo), typeof(ElecAttenOnDepInfo) });
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, _dependencyResolver, this);
            Type[] lowBandDependencies = new Type[] { typeof(BriroDor.Measurements.InternalPreampBandDepInfo), typeof(BriroDor.Measurements.InternalPreampOnOffDepInfo), typeof(CenterFrequencyDepInfo) };
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, new LowBandSwitchBypassDepInfo(DataDictionary, lowBandDependencies));
            AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);
            _dependencyResolver.Add(new WpfSimpleViewSwitchDepInfo(DataDictionary, new string[] { "ViewSelection" })
            {
                Measinfo = MeasurementInfo,
                ViewSwitchDataKey = "ViewSelection",
                ViewNameTable = new Dictionary<Enum, string>
                {
                    { ViewSelection.Basic, "Basic View" },
                    { ViewSelection.Frequency, "Frequency View" },
                    { ViewSelection.Table, "Table View" },
                    { ViewSelection.Scatter, "Scatter View" },
                    { ViewSelection.Raster, "Raster" }
                }
            });
            _dependencyResolver.Add(new BriroDor.Measurements.IfGainAutoManDepInfo(DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto")));
            _dependencyResolver.Add(new IfGainStateDepInfoWithAuxWideBandDifDepInfo(DataDictionary));
            _dependencyResolver.Add(new InfoBwPreviewSettingDepInfo(DataDictionary));
            _dependencyResolver.Add(new SampleRatePreviewSettingDepInfo(DataDictionary));
            _dependencyResolver.Add(new AcquisitionLengthClippingDepInfo(DataDictionary));
            _dependencyResolver.Add(new GateStateDepInfo(DataDictionary));
            // These two conflict checks exist only when aux WBDIF is available, matching the
            // condition in InitializeDisabledMessages; the first uses the same trigger source
            // array.
            if (GetBooleanValue("IsAuxWBDIFAvailable"))
            {
                _dependencyResolver.Add(new AuxWbdifTriggerSettingConflictDepInfo(DataDictionary, _unavailableTriggerSourcesForAuxWbdif));
                _dependencyResolver.Add(new TqtSettingConflictDepInfo(DataDictionary));
            }
            AddGateDepInfo();
            AddRecordAndPlaybackDepInfos();
            // The general abort-and-restart dep info is added last, after every specific one.
            _dependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, GetAbortAndRestartSuperiorKeys()));
            
            // Init runs only after all dep infos are added.
            _dependencyResolver.Init();
        }
        #endregion // End of Public Members
    }
}
