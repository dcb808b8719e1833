/*
 * Runs a logarithmic offset-frequency plot over three display traces. It registers parameters,
 * SCPI commands, serializers and dependency rules, then passes the current settings to the engine
 * object m_macMeas. Each raw trace the engine returns is averaged, cancelled against a reference
 * trace and smoothed into the displayed traces. The state-machine overrides run in order: ExitIdle
 * records the attenuations, OnSetup configures the engine, ExitSetup and OnProcessResults write
 * engine results back, and OnAbort restores attenuations. ConstructRelationWithMac must run before
 * PrepareResources, OnSetup or any acquisition, because they all use m_macMeas. The working
 * buffers are sized by the static DISPLAY_POINTS, exist only between PrepareResources and
 * ReleaseResources, and are guarded by m_lock, which is also handed to the serializers as
 * SyncRoot.
 */
using BriroDor.Application;
using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.MeasCore.Common;
using BriroDor.MeasCore.LogPlot;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.PhaseNoiseUtils;
using BriroDor.Measurements.StateFactories;

using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;

using Common.DR;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Linq;
using System.Text;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using BriroDor.Measurements.VSA;
using CoupleType = BriroDor.Types.CoupleType;

namespace BriroDor.Measurements.LogPlot
{
    public partial class LogPlotMeasurement : BriroDor.Application.MeasurementBase, ILogPlotMeasurement
    {
        /// <summary>
        /// Number of display traces. SCPI and UI trace numbers 1 to 3 map to indexes 0 to 2 of
        /// m_traceArray, m_traceTypeArray and m_avgTrace. The loops in UpdateTraces and OnSetup,
        /// and fetch results 2 to 5, assume exactly these three slots.
        /// </summary>
        public const int TRACE_NUM = 3;
        public const int NUM_LIMIT = 3;
        /// <summary>
        /// Taken from the marker handler's own constant so that the marker-provider loop in
        /// Initialize and LogPlotMarkerDataHandler agree on the marker count.
        /// </summary>
        public const int NUM_OF_MARKER = LogPlotMarkerDataHandler.MARKER_NUM;
        /// <summary>
        /// Offset in dB that UpdateTraces subtracts from, or adds back to, reference-trace buckets
        /// from 0 up to the bucket of AmRejectionOffset. 3.01 dB is ten times log10 of 2, a power
        /// ratio of two.
        /// </summary>
        public const double GAIN_OF_AM_REJECTION = 3.01; // dB gain
        /// <summary>
        /// Smoothing percentage for the reference curve that spur rejection measures peaks against.
        /// With 601 display points, DoSmoothing turns 10 percent into a kernel of round(60.1) = 60
        /// points.
        /// </summary>
        public const double SPUR_REJECTION_SMOOTHING_PCT_FOR_RERERENCE = 10;
        public const double SPUR_REJECTION_RATE = .75;

        /// <summary>
        /// Minimum mechanical attenuation that OnSetup passes to the engine when AllowZeroAtten is
        /// off. When AllowZeroAtten is on, zero is passed instead.
        /// </summary>
        public const double DEFAULT_MIN_M_ATTEN = 6; 

        /// <summary>
        /// Passed to every serializer as the short form of the measurement name.
        /// DoMmemStorResultMarkerTable also uses it as the key of the data sub-dictionary that
        /// holds the marker-table switch.
        /// </summary>
        private const string LogPlotScpiShortFormName = "LPL";

        // arrays of traces
        private double[][] m_avgTrace = new double[TRACE_NUM][];

        /// <summary>
        /// Created in ConstructRelationWithMac and used to build both m_macMeas and the synchronous
        /// IQ engine m_commonIQAcq.
        /// </summary>
        private BriroDor.MAC.MacFactory m_macFactory;
        /// <summary>
        /// Engine object that takes the settings in OnSetup, acquires in OnAcquisition, and exposes
        /// RawTrace, attenuations and carrier results. Its Newdata and Completed events drive
        /// OnMacNewData and OnMacCompleted, and Dispose unsubscribes them.
        /// </summary>
        private BriroDor.MAC.LogPlot m_macMeas;
        private Hashtable m_platformDB;
        private IMessageService m_messageService;
        /// <summary>
        /// Holds the optional operations added in ConstructRelationWithMac (amplitude correction,
        /// RF input power range). OnSetup runs them after the attenuation values have been
        /// restored.
        /// </summary>
        private SetupAssistant m_setupAssistant;

        // background traces for smoothing
        private double[] m_bufferForSmoothing;
        /// <summary>
        /// Copy of the input trace that spur rejection edits in place. Measured peaks are replaced
        /// by fitted values before the final smoothing pass reads this buffer.
        /// </summary>
        private double[] m_bufferForSpurRejection;
        /// <summary>
        /// Not an owned buffer. It refers either to the engine's RawTrace, to m_tempArray returned
        /// by TraceAverage, or to whatever array it last held when a recalled trace is copied into
        /// it during reprocessing.
        /// </summary>
        private double[] m_latestTrace;
        /// <summary>
        /// Display copy of the latest or cancelled trace. UpdateTraces allocates it on first use
        /// and reallocates it whenever the source length changes. ReleaseTraces sets it back to
        /// null.
        /// </summary>
        private double[] m_drawingTrace;
        /// <summary>
        /// Scratch copy of the committed average. TraceAverage loads it from m_avgTrace, lets
        /// Averaging.DoAverage update it, and copies it back only on a final update.
        /// </summary>
        private double[] m_prevTrace;
        /// <summary>
        /// Linear-power scratch for averaging, and also the dB result that TraceAverage returns.
        /// double.MinValue marks points that have no data, and OnSetup refills it with that value
        /// before each run.
        /// </summary>
        private double[] m_tempArray;
        /// <summary>
        /// Copy of the selected reference trace that is handed to the engine for cancellation. The
        /// AM-rejection offset is applied to this copy in place, never to the stored trace value
        /// itself.
        /// </summary>
        private double[] m_refTraceBuffer;

        // working lists for spur rejection
        private SortedList<int, int> m_spurList = new SortedList<int, int>();
        /// <summary>
        /// Spur-detection working lists, reused across SmoothTrace calls and cleared at the start
        /// of each use. m_spurList is keyed by bucket index, so its keys are always sorted and
        /// unique.
        /// </summary>
        private List<int> m_addList = new List<int>();
        /// <summary>
        /// Flat list of (index, value) pairs for the line fit around one spur. DoLeastSquareMethod
        /// reads it with isXYTrace set to true.
        /// </summary>
        private List<double> m_pointsForSpurReject = new List<double>();
        /// <summary>
        /// Bucket of the highest point within each spur run found by SmoothTrace. Within the code
        /// shown, it is only filled.
        /// </summary>
        private List<int> m_spurIndexes = new List<int>();

        /// <summary>
        /// Handles markers, spur search and the spur table. It must exist before
        /// LogPlotMarkerStateFactory is added, because that factory receives it.
        /// </summary>
        protected LogPlotMarkerDataHandler m_markerDataHandler;
        /// <summary>
        /// Handles limit lines. UpdateTraces calls CheckPassFail on it after each trace refresh,
        /// and OnSetup resets its number of limit-trace points.
        /// </summary>
        public LogPlotLimitsHandler _limitsHandler;
        
        /// <summary>
        /// Guards trace processing, smoothing buffers and trace copy/exchange. It is exposed as
        /// SyncRoot and given to the result and trace serializers, so their access is serialized
        /// against OnProcessResults. Monitor locks are re-entrant, so the nested locks in CopyTrace
        /// and ExchangeTrace do not deadlock.
        /// </summary>
        private object m_lock = new object();
        /// <summary>
        /// Used only for the AutoTune handshake. AutoTune waits on it, and ExitSetup pulses it at
        /// the end of every setup.
        /// </summary>
        private object m_autoTuneLock = new object();
        /// <summary>
        /// While true, AbortAndRestart does nothing. It is set around the blocks where engine
        /// results or restored attenuations are written into parameters, so any restart requested
        /// during those writes is ignored.
        /// </summary>
        private bool m_suppressRestart;
        /// <summary>
        /// Set by DoPostProcess and cleared by OnAcquisition. While set, UpdateTraces takes its
        /// input from a recalled Raw trace, and OnProcessResults leaves the dirty-marker flag
        /// unchanged.
        /// </summary>
        private bool m_isReprocess;
        /// <summary>
        /// Attenuations captured in ExitIdle and updated in OnSetup and ExitSetup. OnSetup restores
        /// them before each setup, and they are the values written back for OnlyOptimize, for the
        /// mechanical part of OptimizeMech, and for every DANL run.
        /// </summary>
        private double m_initialEAttenValue;
        private double m_initialMAttenValue;

        // parameters
        private IFrequencyParameter m_centerFrequency;
        /// <summary>
        /// Written from the engine's CarrierPower after a carrier is found. Fetch result 1 reports
        /// it rounded to two decimals.
        /// </summary>
        private IAmplitudeParameter m_carrierPower;
        private IBooleanParameter m_signalTracking;
        private IFrequencyParameter m_startOffset;
        private IFrequencyParameter m_stopOffset;
        private IDoubleParameter m_rbw;
        private IDoubleParameter m_vbw;
        private IDoubleParameter m_vbwRbwRatio;
        private IBooleanParameter m_vbwRbwRatioAuto;
        private IDoubleParameter m_spanRbwRatio;
        private IBooleanParameter m_spanRbwRatioAuto;
        private IEnumParameterArray m_traceTypeArray;
        private IDoubleParameter m_smoothing;
        private IEnumParameter m_measType;
        private IIntParameter m_fftNumFactor;
        private IBooleanParameter m_cancellation;
        private IDoubleParameter m_threshold;
        private IIntParameter m_refTrace;
        private IDoubleParameter m_trackingSpan;
        private IFrequencyParameter m_preSelectorAdjust;
        /// <summary>
        /// Polarity is inverted in use. LogPlotListValue's NFE argument and
        /// m_macMeas.NoiseCorrections both receive true when this parameter is Off. Initialize and
        /// OnSetup null-check it, and some other uses do not.
        /// </summary>
        private IOnOffParameter m_noiseFloorExtension;
        /// <summary>
        /// Set true by AutoTune and copied to m_macMeas.AutoTune in OnSetup, which then resets it
        /// to false. Each request therefore affects exactly one setup.
        /// </summary>
        private IBooleanParameter m_autoTune;
        /// <summary>
        /// The "Span" parameter. It is not a user span here, only an input to the
        /// carrier-frequency, attenuation and band dependency rules.
        /// </summary>
        private IFrequencyParameter m_dummySpan;
        private IEnumParameter m_preadjustAtten;
        private IDoubleParameter m_mechAtten;
        private IDoubleParameter m_elecAtten;
        private IDoubleParameter m_secondInputAtten;
        private IDoubleParameter m_totalAtten;
        private IBooleanParameter m_amRejection;
        private IBooleanParameter m_internalPreampOnOff;
        private IEnumParameter m_internalPreampBand;
        private IBooleanParameterArray m_markerStateArray;
        private IListParameterArray m_traceArray;
        private IListParameterArray _limitTraceArray;
        private IBooleanParameter m_resultsUpdated;
        private IEnumParameter m_refOscSrc;
        private IFrequencyParameter m_refFreq;
        private IEnumParameter m_inputCoupling;
        private IEnumParameter m_rfSignalInput;
        private IListParameter _spuriousOffsetFrequencyList;
        private IListParameter _spuriousPowerList;
        private IListParameter _spuriousJitterList;
        private IListParameter _spuriousYPositionList;

        // RFFE Cal params
        private IRelativeAmplitudeParameter m_extGainPreamp;
        private IEnumParameter m_extGainValueSelection;
        /// <summary>
        /// Connected in PrepareResources and disconnected in ReleaseResources, so its events are
        /// active only while resources are held.
        /// </summary>
        private readonly EventConnectionManager _eventConnMgr = new EventConnectionManager(false, false);
        private PreselectorParamEvents _preselectorEvents;
        private TriggerParamEvents _triggerParamEvents;
        private DiagAcqParamEventHandlers m_diagDataAcqEventHandlers;

        //Trace copy function
        protected ImmediateAction m_traceCopy;

        //Trace exchange function
        protected ImmediateAction m_traceExchange;

        // MAC Engine to do auto ranging/make is sync
        protected MAC.IMacSyncEngine m_commonIQAcq;

        // Flag to specify whether to do Auto Power ranging
        protected bool m_isAutoRangingEnabled;

        // Auto power ranging operation available throughout this measurement
        protected BriroDor.Measurements.MeasurementOperation.AutoPowerRanging m_AutoPowerRangingMop;

        /// <summary>
        /// Reads the shared platform database and message service, sets names and the help context,
        /// and creates the fetch handler and the two serializers. It calls Initialize last, once
        /// the serializers exist.
        /// </summary>
        public LogPlotMeasurement(string name, IApplication parent, Xsa.Measurement.Core.LogPlotMeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            // The parent application must expose its data dictionary through IDataContainer with a
            // Hashtable under this key. Otherwise the cast throws during construction.
            m_platformDB = (Hashtable)(((IDataContainer)parent).DataDictionary["PlatformDatabase"]);
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            ScpiName = "LPLot";
            DisplayName = "Log Plot";

            HelpContext = 19001;

            // Registers UpdateMeasReadFetchData as the source for eight fetch results. Its switch
            // serves indexes 1 to 8 and returns NaN for any other index.
            _measReadFetch = new MeasReadFetch(ScpiName, 8, false, UpdateMeasReadFetchData );

            // Parameter names passed to both serializers. These values are stored with exported
            // results and traces alongside the data.
            string[] listNamesToSave = {
                                           "Center Frequency",
                                           NameStrings.StartOffset,
                                           NameStrings.StopOffset,
                                           "Mechanical Atten",
                                           "Electrical Atten State",
                                           "Electrical Atten",
                                           "MechanicalAttenStepEnum",
                                           "Preselector Adjust",
                                           "Internal Preamp",
                                           "Internal Preamp Band",
                                           "ExtGainPreampDb",
                                           "ExternalGainValueSelection",
                                           NameStrings.TraceType,
                                           "Average Number",
                                           "Average State",
                                           "Average Mode",
                                           NameStrings.MeasType,
                                           NameStrings.Smoothing,
                                           NameStrings.Cancellation,
                                           NameStrings.RefTrace,
                                           NameStrings.Threshold,
                                           NameStrings.EnableAMRejection,
                                           NameStrings.Overdrive,
                                           NameStrings.AllowZeroAtten,
                                           "TriggerSource", 
                                           "Line Trigger Slope",
                                           "Line Trigger Delay",
                                           "Line Trigger Delay State",
                                           "External Array Trigger Level",
                                           "External Array Trigger Slope",
                                           "External Array Trigger Delay",
                                           "External Array Trigger Delay State",
                                           "RFBurst Trigger Level Abs", 
                                           "RFBurst Trigger Level Rel",
                                           "RFBurst Trigger Level Type",
                                           "RFBurst Trigger Slope",
                                           "RFBurst Trigger Delay",
                                           "RFBurst Trigger Delay State", 
                                           "Periodic Timer Period",
                                           "Periodic Timer Offset",                                           
                                           "Periodic Timer Reset Offset Display", 
                                           "Periodic Timer Sync Source", 
                                           "Periodic Timer Trigger Delay",
                                           "Periodic Timer Trigger Delay State", 
                                           "Automatic Trigger Time",
                                           "Automatic Trigger Time State", 
                                           "Trigger Holdoff", 
                                           "Trigger Holdoff State", 
                                           "Input Port"
                                       };
            // Both serializers receive SyncRoot, which is m_lock. It is already set by its field
            // initializer, even though this runs before Initialize.
            LogPlotResultSerializer resultSerializer = new LogPlotResultSerializer(SyncRoot, listNamesToSave, (Keysight.SA.Data.DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName, LogPlotScpiShortFormName, this);
            DataSerializers.Add(DataContainerType.Results, resultSerializer);
            LogPlotTraceSerializer traceSerializer = new LogPlotTraceSerializer(SyncRoot, listNamesToSave, (Keysight.SA.Data.DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName, LogPlotScpiShortFormName);
            DataSerializers.Add(DataContainerType.Trace, traceSerializer);
            // Initialize is an override, so it runs after the serializers are registered. It looks
            // up Limit and Trace serializers that depend on this ordering.
            Initialize();
        }
        
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected override void Initialize()
        {
            // The base class must run first, since the code below relies on objects it sets up,
            // such as AverageState, ScpiExtender and DataDictionary.
            base.Initialize();
            _viewAdapter.InitializeDisplayTitle("Log Plot", MeasurementViewAdapter.DisplayTitleScpi.Stock);

            // ViewAdapter definition
            ViewAdapter.Add("Normal", new IntParameter
            {
                Key = "Normal",
                MinValue = 1,
                MaxValue = 1,
                DefaultValue = 1,
                Value = 1,
                SaveRecallType = global::Common.SavableState.None
            });

            // Each view entry is a fixed-range integer with SaveRecallType None, so view
            // selections are never saved with the state. "Normal" is pinned to 1, while the two
            // table views allow 1 or 2.
            ViewAdapter.Add("Decade Table", new IntParameter
            {
                Key = "Decade Table",
                MinValue = 1,
                MaxValue = 2,
                DefaultValue = 1,
                Value = 1,
                SaveRecallType = global::Common.SavableState.None
            });

            ViewAdapter.Add("Marker Table", new IntParameter
            {
                Key = "Marker Table",
                MinValue = 1,
                MaxValue = 2,
                DefaultValue = 1,
                Value = 1,
                SaveRecallType = global::Common.SavableState.None
            });

            // The shared averaging parameters are made recall-only and rebound to LPLot-specific
            // SCPI paths, so the base parameters answer to this measurement's commands.
            AverageState.SaveRecallType = global::Common.SavableState.RecallOnly;
            ScpiExtender.SetScpiCommand(AverageState, "[:SENSe]:LPLot:AVERage[:STATe]");
            ScpiExtender.SetScpiQuery(AverageState, "[:SENSe]:LPLot:AVERage[:STATe]");

            AverageCounter.FormatString = "{0:A4}";

            AverageNumber.DisplayName = "Avg/Hold Number";
            AverageNumber.FormatString = "{0:G}";
            // Averaging defaults to 10 traces, within a range of 1 to 1000. TraceAverage reads the
            // running count from AverageCounter, not from this limit.
            AverageNumber.DefaultValue = 10;
            AverageNumber.MinValue = 1;
            AverageNumber.MaxValue = 1000;
            AverageNumber.SaveRecallType = global::Common.SavableState.RecallOnly;
            ScpiExtender.SetScpiCommand(AverageNumber, "[:SENSe]:LPLot:AVERage:COUNt");
            ScpiExtender.SetScpiQuery(AverageNumber, "[:SENSe]:LPLot:AVERage:COUNt");

            AverageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Expandable;
            AverageMode.SaveRecallType = global::Common.SavableState.RecallOnly;
            ScpiExtender.SetScpiCommand(AverageMode, "[:SENSe]:LPLot:AVERage:TCONtrol");
            ScpiExtender.SetScpiQuery(AverageMode, "[:SENSe]:LPLot:AVERage:TCONtrol");

            // The factories create the parameters that every SafeGet below relies on. Any lookup
            // must come after the factory that defines the name has been added.
            var factories = new StateFactoryManager(DataDictionary, ScpiExtender);
            factories.Add(new LogPlotStateFactory(DataDictionary, ParentApplication), true); // true is for adding dependency infos
            factories.Add(new AttenParamFactory(DataDictionary), true);

            // Default to auto atten off for Log Plot
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;
            // Runs after UseMechAttenAuto is forced off and after AttenParamFactory has created
            // its parameters, so the events attach to the final objects.
            AttenParamFactory.InitializeEvents(this);

            factories.Add(new MicrowavePathStateFactory(DataDictionary), true);
            TriggerParamFactory triggerFactory = new TriggerParamFactory(DataDictionary, ScpiName, false, false, MeasConfig.SupportBBIQ); // file-based trigger support is disabled, since currently this measurement does not support multiple capture
            // File triggering is shown but disabled for this measurement, independent of the flags
            // passed to the trigger factory above.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.File, TriggerUtils.MeasurementSupportLevel.DisabledButVisible);
            factories.Add(triggerFactory, true);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);

            factories.Add(new PreselectorParamStateFactory(DataDictionary), true);
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);
            factories.Add(new PhaseNoiseCommonStateFactory(DataDictionary), true);

            // The marker handler is built before its state factory because the factory is
            // constructed with it, and the later providers and spur actions all reference this
            // same instance.
            m_markerDataHandler = new LogPlotMarkerDataHandler(NUM_OF_MARKER, DataDictionary);
            factories.Add(new LogPlotMarkerStateFactory(NUM_OF_MARKER, m_markerDataHandler), true);

            // The limits handler receives this measurement, and the limit factory then creates
            // NUM_LIMIT limit lines driven by it.
            _limitsHandler = new LogPlotLimitsHandler(this);
            var limitFactory = new LogPlotLimitParamFactory(DataDictionary, _limitsHandler, ScpiName, NUM_LIMIT);
            factories.Add(limitFactory, true);

            var selectedLimitParam = DataDictionary.SafeGet<IIntParameter>("SelectedLimit");
            // Caps limit selection at the three limit lines this measurement creates.
            selectedLimitParam.MaxValue = NUM_LIMIT;

            // Removes the generic LimitTest entry before the measurement-specific limit serializer
            // is registered. That serializer shares SyncRoot like the other two.
            DataDictionary.Remove("LimitTest");
            LogPlotLimitSerializer limitSerializer = new LogPlotLimitSerializer((Keysight.SA.Data.DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName, LogPlotScpiShortFormName);
            limitSerializer.SyncRoot = this.SyncRoot;
            this.DataSerializers.Add(DataContainerType.Limit, limitSerializer);

            factories.Add(new DiagAcqParamFactory(DataDictionary, ScpiName, null), true);
            // Gating parameters exist only when option BFP is licensed. Later code that uses
            // gating, such as GateStateDepInfo and OnSetup's pulse settings, is behind the same
            // check.
            if (PhaseNoiseLicenseUtils.IsOptionBFPLicensed)
            {
                factories.Add(new GateParamFactory(DataDictionary, ScpiName, false, null, false, false, /*isPhaseNoiseCommon */ false, /*isLogPlotMeas*/true), true);
            }

            // Raises UpdateDiagAcqData when diagnostic acquisition settings change. The handler
            // copies them to the engine and restarts.
            m_diagDataAcqEventHandlers = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);
            m_diagDataAcqEventHandlers.UpdateDiagAcqData += new EventHandler(DiagDataAcqParamGroup_UpdateDiagAcqData);

            // For each marker, attaches step and knob providers. Marker X steps by 0.1, while band
            // span, right and left step by 0.05. The band edges reuse the marker-X provider
            // classes with their own step size.
            for (int i = 0; i < NUM_OF_MARKER; i++)
            {
                DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i].FormatString = "{0:A3}Hz";
                DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i].StepProvider =
                    new LogPlotMarkerXStepProvider(i, DataDictionary, m_markerDataHandler, 0.1);
                DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i].RpgProvider =
                    new LogPlotMarkerXRpgProvider(i, DataDictionary, m_markerDataHandler);

                DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandSpan)[i].StepProvider =
                    new LogPlotBandSpanStepProvider(i, DataDictionary, m_markerDataHandler, 0.05);
                DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandSpan)[i].RpgProvider =
                    new LogPlotBandSpanRpgProvider(i, DataDictionary, m_markerDataHandler);

                DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandRight)[i].StepProvider =
                    new LogPlotMarkerXStepProvider(i, DataDictionary, m_markerDataHandler, 0.05);
                DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandRight)[i].RpgProvider =
                    new LogPlotMarkerXRpgProvider(i, DataDictionary, m_markerDataHandler);

                DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandLeft)[i].StepProvider =
                    new LogPlotMarkerXStepProvider(i, DataDictionary, m_markerDataHandler, 0.05);
                DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerBandLeft)[i].RpgProvider =
                    new LogPlotMarkerXRpgProvider(i, DataDictionary, m_markerDataHandler);
            }

            // Handlers are initialized only after every parameter they read has been created by
            // the factories above.
            m_markerDataHandler.Initialize();
            _limitsHandler.Initialize();
            _limitsHandler.SubscribeEvents(this.EventsManager);
            // Publishes the limits handler so that other components can look it up by interface
            // type.
            InterfaceDictionary.Add(typeof(ILogPlotLimitsHandler), _limitsHandler);

            // Cached parameter references used for the life of the measurement. SafeGet is assumed
            // to find each name, because the factories added above created them.
            m_centerFrequency = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            m_carrierPower = DataDictionary.SafeGet<IAmplitudeParameter>(NameStrings.CarrierPower);
            m_signalTracking = DataDictionary.SafeGet<IBooleanParameter>("SignalTracking");
            m_startOffset = DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.StartOffset);
            m_stopOffset = DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.StopOffset);
            m_rbw = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.Rbw);
            m_vbw = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.Vbw);
            m_vbwRbwRatio = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.VbwRbwRatio);
            m_vbwRbwRatioAuto = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.VbwRbwRatioAuto);
            m_spanRbwRatio = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SpanRbwRatio);
            m_spanRbwRatioAuto = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.SpanRbwRatioAuto);
            m_traceTypeArray = DataDictionary.SafeGet<IEnumParameterArray>(NameStrings.TraceType);
            m_smoothing = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.Smoothing);
            m_measType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.MeasType);
            m_cancellation = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.Cancellation);
            m_threshold = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.Threshold);
            m_refTrace = DataDictionary.SafeGet<IIntParameter>(NameStrings.RefTrace);
            m_trackingSpan = DataDictionary.SafeGet<IDoubleParameter>("TrackingSpan");
            m_preSelectorAdjust = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            m_noiseFloorExtension = DataDictionary.SafeGet<IOnOffParameter>("NoiseCorrections");
            m_autoTune = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoTune);
            m_markerStateArray = DataDictionary.SafeGet<IBooleanParameterArray>("MarkerState");

            m_dummySpan = DataDictionary.SafeGet<IFrequencyParameter>("Span");
            m_preadjustAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            m_mechAtten = DataDictionary.SafeGet<IDoubleParameter>("Mechanical Atten");
            m_elecAtten = DataDictionary.SafeGet<IDoubleParameter>("Electrical Atten");
            m_secondInputAtten = DataDictionary.SafeGet<IDoubleParameter>("SecondInputAtten");
            m_totalAtten = DataDictionary.SafeGet<IDoubleParameter>("TotalAtten");
            m_internalPreampOnOff = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            m_internalPreampBand = DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
            m_rfSignalInput = DataDictionary.SafeGet<IEnumParameter>("RF Signal Input");
            m_refOscSrc = DataDictionary.SafeGet<IEnumParameter>("Reference Oscillator");
            m_refFreq = DataDictionary.SafeGet<IFrequencyParameter>("Ext. FreqRef");
            m_inputCoupling = DataDictionary.SafeGet<IEnumParameter>("Input Coupling");
            _dirtyMarker = DataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");
            m_resultsUpdated = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.ResultsUpdated);
            
            m_fftNumFactor = DataDictionary.SafeGet<IIntParameter>(NameStrings.FftAvgNumFactor);
            m_amRejection = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.EnableAMRejection);
            _spuriousOffsetFrequencyList = DataDictionary.SafeGet<IListParameter>(NameStrings.SpuriousOffsetFrequencyList);
            _spuriousPowerList = DataDictionary.SafeGet<IListParameter>(NameStrings.SpuriousPowerList);
            _spuriousJitterList = DataDictionary.SafeGet<IListParameter>(NameStrings.SpuriousJitterList);
            _spuriousYPositionList = DataDictionary.SafeGet<IListParameter>(NameStrings.SpuriousYPositionList);

            var trackingSpanAutoParam = DataDictionary.SafeGet<IBooleanParameter>("TrackingSpanAuto");

            m_traceArray = DataDictionary.SafeGet<IListParameterArray>("ResultTraceArray");
            // Starts every result trace as an empty LogPlotListValue built from default offsets.
            // An empty trace is what fetch results 3 to 6 and IsCancellationDoable treat as "no
            // data".
            for (int i = 0; i < m_traceArray.Size; i++)
            {
                m_traceArray[i].Value = new LogPlotListValue(new double[0], m_startOffset.DefaultValue, m_stopOffset.DefaultValue, m_amRejection.DefaultValue, m_noiseFloorExtension.Value == OnOffValue.Off, m_measType.Value.Equals(MeasType.DANL));
            }

            _limitTraceArray = DataDictionary.SafeGet<IListParameterArray>(NameStrings.LimitTraceArray);
            // Limit traces start empty and are filled later by the limits handler.
            for (int i = 0; i < _limitTraceArray.Size; i++)
            {
                _limitTraceArray[i].Value = new SAListValue(new double[0]);
            }

            // Setup all of the Rffe Cal fields
            m_extGainPreamp = DataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
            // Uses as-casts, so either field may stay null when the parameter is missing.
            // GetExtGainValue checks both before reading them.
            m_extGainValueSelection = DataDictionary["ExternalGainValueSelection"] as IEnumParameter;

            // Touching this parameter calls PreAdjustAttenForMinClip, which forces automatic
            // attenuation optimization on the next run.
            IParameter adjustAtten = DataDictionary.SafeGet<IParameter>("Optimize Mechanical Atten Range");
            if (adjustAtten != null)
            {
                adjustAtten.DataTouched += new EventHandler(adjustAtten_DataTouched);
            }

            // Registered both as a SCPI command and in DataDictionary, so the UI and remote
            // control reach the same MarkerAOff call.
            var markerAOff = new ImmediateAction();
            markerAOff.CallbackDelegate = new Action(MarkerAOff);
            ScpiExtender.SetImmediateActionCommand(markerAOff, ":CALCulate:LPLot:MARKer<>:AOFF");
            DataDictionary.Add("AllOffAction", markerAOff);

            // The delegate decides the trace pair, not the variable name. For example, COPY12 runs
            // Copy12, which is CopyTrace(1, 2) and copies trace 1 into trace 2. COPY21 runs Copy21
            // and copies trace 2 into trace 1.
            var traceCopyTo2 = new ImmediateAction();
            traceCopyTo2.CallbackDelegate = new Action(Copy12);
            ScpiExtender.SetImmediateActionCommand(traceCopyTo2, ":CALCulate:LPLot:TRACe<>:COPY12");
            var traceCopyTo3 = new ImmediateAction();
            traceCopyTo3.CallbackDelegate = new Action(Copy13);
            ScpiExtender.SetImmediateActionCommand(traceCopyTo3, ":CALCulate:LPLot:TRACe<>:COPY13");
            var traceCopyTo1 = new ImmediateAction();
            traceCopyTo1.CallbackDelegate = new Action(Copy21);
            ScpiExtender.SetImmediateActionCommand(traceCopyTo1, ":CALCulate:LPLot:TRACe<>:COPY21");
            var traceCopyTo32 = new ImmediateAction();
            traceCopyTo32.CallbackDelegate = new Action(Copy23);
            ScpiExtender.SetImmediateActionCommand(traceCopyTo32, ":CALCulate:LPLot:TRACe<>:COPY23");
            var traceCopyTo31 = new ImmediateAction();
            traceCopyTo31.CallbackDelegate = new Action(Copy31);
            ScpiExtender.SetImmediateActionCommand(traceCopyTo31, ":CALCulate:LPLot:TRACe<>:COPY31");
            var traceCopyTo312 = new ImmediateAction();
            traceCopyTo312.CallbackDelegate = new Action(Copy32);
            ScpiExtender.SetImmediateActionCommand(traceCopyTo312, ":CALCulate:LPLot:TRACe<>:COPY32");

            // Swap commands follow the same pattern. SWAPxy calls ExchangeTrace(x, y), so SWAP12
            // and SWAP21 have the same effect.
            var traceExchangeTrace2 = new ImmediateAction();
            traceExchangeTrace2.CallbackDelegate = new Action(Exchange12);
            ScpiExtender.SetImmediateActionCommand(traceExchangeTrace2, ":CALCulate:LPLot:TRACe<>:SWAP12");
            var traceExchangeTrace3 = new ImmediateAction();
            traceExchangeTrace3.CallbackDelegate = new Action(Exchange13);
            ScpiExtender.SetImmediateActionCommand(traceExchangeTrace3, ":CALCulate:LPLot:TRACe<>:SWAP13");
            var traceExchangeTrace1 = new ImmediateAction();
            traceExchangeTrace1.CallbackDelegate = new Action(Exchange21);
            ScpiExtender.SetImmediateActionCommand(traceExchangeTrace1, ":CALCulate:LPLot:TRACe<>:SWAP21");
            var traceExchangeTrace32 = new ImmediateAction();
            traceExchangeTrace32.CallbackDelegate = new Action(Exchange23);
            ScpiExtender.SetImmediateActionCommand(traceExchangeTrace32, ":CALCulate:LPLot:TRACe<>:SWAP23");
            var traceExchangeTrace31 = new ImmediateAction();
            traceExchangeTrace31.CallbackDelegate = new Action(Exchange31);
            ScpiExtender.SetImmediateActionCommand(traceExchangeTrace31, ":CALCulate:LPLot:TRACe<>:SWAP31");
            var traceExchangeTrace312 = new ImmediateAction();
            traceExchangeTrace312.CallbackDelegate = new Action(Exchange32);
            ScpiExtender.SetImmediateActionCommand(traceExchangeTrace312, ":CALCulate:LPLot:TRACe<>:SWAP32");

            // Trace - Filtering Little
            var littleFiltering = new ImmediateAction();
            // Each filtering command sets only the Filtering parameter. Its effect depends on what
            // is bound to that parameter elsewhere.
            littleFiltering.CallbackDelegate = new Action(FilteringLittle);
            ScpiExtender.SetImmediateActionCommand(littleFiltering, "[:SENSe]:LPLot:FILTering:LITTle");
            
            // Trace - Filtering Maximum
            var maxFiltering = new ImmediateAction();
            maxFiltering.CallbackDelegate = new Action(FilteringMax);
            ScpiExtender.SetImmediateActionCommand(maxFiltering, "[:SENSe]:LPLot:FILTering:MAXimum");

            // Trace - Filtering Medium
            var mediumFiltering = new ImmediateAction();
            mediumFiltering.CallbackDelegate = new Action(FilteringMedium);
            ScpiExtender.SetImmediateActionCommand(mediumFiltering, "[:SENSe]:LPLot:FILTering:MEDium");

            // Trace - Filtering None
            var noneFiltering = new ImmediateAction();
            noneFiltering.CallbackDelegate = new Action(FilteringNone);
            ScpiExtender.SetImmediateActionCommand(noneFiltering, "[:SENSe]:LPLot:FILTering:NONE");

            // Create "Trace Copy" data command
            m_traceCopy = new ImmediateAction();
            // The parameterless CopyTrace and ExchangeTrace read the FromTrace and ToTrace
            // parameters, so the UI sets those before running these actions.
            m_traceCopy.CallbackDelegate = new Action(CopyTrace);
            DataDictionary.Add(NameStrings.TraceCopy, m_traceCopy);
            
            // Create "Trace Exchange" data command
            m_traceExchange = new ImmediateAction();
            m_traceExchange.CallbackDelegate = new Action(ExchangeTrace);
            DataDictionary.Add(NameStrings.TraceExchange, m_traceExchange);

            // The four spur-search actions exist only with option AFP. They share one
            // IntDataElement holding the marker number, and because IsArray is true the command's
            // suffix is delivered to the handler as that number.
            if (PhaseNoiseLicenseUtils.IsOptionAFPLicensed)
            {
                var peakSpurSearch = new ImmediateAction();
                peakSpurSearch.CallbackDelegate = new Action<int>(m_markerDataHandler.PeakSpurSearch);
                IntDataElement markerParam = new IntDataElement(1);
                peakSpurSearch.MethodParameters = new DataElement[] { markerParam };
                peakSpurSearch.IsArray = true;
                ScpiExtender.SetImmediateActionCommand(peakSpurSearch, ":CALCulate:LPLot:MARKer<12>:SPURious:MAXimum[:PEAK]");
                DataDictionary.Add(NameStrings.PeakSpurSearch, peakSpurSearch);

                var nextSpurSearch = new ImmediateAction();
                nextSpurSearch.CallbackDelegate = new Action<int>(m_markerDataHandler.NextSpurSearchFromScpi);
                nextSpurSearch.MethodParameters = new DataElement[] { markerParam };
                nextSpurSearch.IsArray = true;
                ScpiExtender.SetImmediateActionCommand(nextSpurSearch, ":CALCulate:LPLot:MARKer<12>:SPURious:MAXimum:NEXT");
                DataDictionary.Add(NameStrings.NextSpurSearch, nextSpurSearch);

                var nextSpurRight = new ImmediateAction();
                nextSpurRight.CallbackDelegate = new Action<int>(m_markerDataHandler.NextSpurRightFromScpi);
                nextSpurRight.MethodParameters = new DataElement[] { markerParam };
                nextSpurRight.IsArray = true;
                ScpiExtender.SetImmediateActionCommand(nextSpurRight, ":CALCulate:LPLot:MARKer<12>:SPURious:MAXimum:RIGHt");
                DataDictionary.Add(NameStrings.NextSpurRight, nextSpurRight);

                var nextSpurLeft = new ImmediateAction();
                nextSpurLeft.CallbackDelegate = new Action<int>(m_markerDataHandler.NextSpurLeftFromScpi);
                nextSpurLeft.MethodParameters = new DataElement[] { markerParam };
                nextSpurLeft.IsArray = true;
                ScpiExtender.SetImmediateActionCommand(nextSpurLeft, ":CALCulate:LPLot:MARKer<12>:SPURious:MAXimum:LEFT");
                DataDictionary.Add(NameStrings.NextSpurLeft, nextSpurLeft);
            }

            // Writes the engine's acquisition regions to a text file. It is registered for SCPI
            // only, not added to DataDictionary.
            var diagAcqQuery = new ImmediateAction();
            diagAcqQuery.CallbackDelegate = new Action(CreateDiagAcqParamQuery);
            ScpiExtender.SetImmediateActionCommand(diagAcqQuery, "DIAGnostic:LPLot:ACQuisition:PARameter");

            // A single handler for all five post-processing inputs: trace types, smoothing,
            // cancellation, threshold and reference trace. Changing any of them reprocesses
            // existing data instead of restarting the acquisition.
            EventHandler postProcEvent = new EventHandler(DoPostProcess);
            for (int i = 0; i < m_traceTypeArray.Size; i++)
            {
                m_traceTypeArray[i].ValueChanged += postProcEvent;
            }
            m_smoothing.ValueChanged += postProcEvent;
            m_cancellation.ValueChanged += postProcEvent;
            m_threshold.ValueChanged += postProcEvent;
            m_refTrace.ValueChanged += postProcEvent;

            // Dependency resolution takes the same data lock (DataObject.SyncRoot) that OnSetup,
            // ExitSetup, OnProcessResults and OnAbort hold while they disable and re-enable the
            // resolver.
            DependencyResolver.TracingOff();
            DependencyResolver.StateLock = DataObject.SyncRoot;
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, false, false, true, /*isLogPlotMeas*/true);
            DependencyResolver.Add(new RecallEventDepInfo(DataDictionary));

            DependencyResolver.Add(new CurrentCFMinMaxDepInfo(DataDictionary));
            DependencyResolver.Add(new EXMCFMinMaxDepInfo(DataDictionary));
            DependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "ExtMixBand", true));
            
            // Rules that keep the offsets consistent with each other and with the carrier
            // frequency. The external-mixer preset rules cover both offsets separately.
            DependencyResolver.Add(new StartOffsetDepInfo(m_startOffset, m_stopOffset));
            DependencyResolver.Add(new StopOffsetDepInfo(m_stopOffset, m_startOffset, m_centerFrequency));
            DependencyResolver.Add(new ExtMixPresetDepInfo(NameStrings.StartOffset, DataDictionary));
            DependencyResolver.Add(new ExtMixPresetDepInfo(NameStrings.StopOffset, DataDictionary));
            DependencyResolver.Add(new RbwVbwRatioDepInfo(m_vbwRbwRatio));
            DependencyResolver.Add(new RbwVbwRatioAutoDepInfo(m_vbwRbwRatioAuto, m_vbwRbwRatio));
            DependencyResolver.Add(new SpanRbwRatioDepInfo(m_spanRbwRatio, m_spanRbwRatioAuto));
            DependencyResolver.Add(new SpanRbwRatioAutoDepInfo(m_spanRbwRatioAuto, m_spanRbwRatio));
            
            DependencyResolver.Add(new TrackingSpanDepInfo(m_trackingSpan, trackingSpanAutoParam,
                                                            DataDictionary.SafeGetIfExists<IBooleanParameter>("GateState"),
                                                            DataDictionary.SafeGet<IDoubleParameter>("Periodic Timer Period")));
            DependencyResolver.Add(new TrackingSpanAutoDepInfo(trackingSpanAutoParam,
                                                            DataDictionary.SafeGetIfExists<IBooleanParameter>("GateState")));

            // The measurement type depends on the input port. The AM-rejection rule in turn
            // depends on the measurement type.
            DependencyResolver.Add(new MeasTypeDepInfo(m_measType, (IEnumParameter)DataDictionary["Input Port"]));
            DependencyResolver.Add(new AMRejectionDepInfo(m_amRejection, m_measType));

            // Trace rules, including the cancellation rules. CancellationMessageDepInfo receives
            // IsCancellationDoable, so the rule and UpdateTraces judge the reference trace by the
            // same test.
            DependencyResolver.Add(new TraceArrayDepInfo(m_traceArray));
            DependencyResolver.Add(new TraceTypeDepInfo(m_traceTypeArray));
            DependencyResolver.Add(new CancellationMessageDepInfo(m_cancellation, m_traceArray, m_refTrace, m_measType, IsCancellationDoable));
            DependencyResolver.Add(new CancellationDepInfo(m_cancellation, m_traceArray, m_traceTypeArray, m_refTrace));

            var markerTableParam = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.MarkerTable);
            var decadeTableParam = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.DecadeTable);
            var spurTableParam = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.SpurTable);

            // Each table rule takes the other two table switches, so the marker, decade and spur
            // tables are coordinated with one another.
            DependencyResolver.Add(new MarkerTableDepInfo(markerTableParam, decadeTableParam, spurTableParam));
            DependencyResolver.Add(new DecadeTableDepInfo(decadeTableParam, spurTableParam, markerTableParam));
            DependencyResolver.Add(new SpurTableDepInfo(spurTableParam, decadeTableParam, markerTableParam));

            DependencyResolver.Add(new MarkerCommonTraceArrayDepInfo(DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum"), DataDictionary.SafeGet<IIntParameterArray>(NameStrings.LogPlotMarkerTrace)));
            DependencyResolver.Add(new LogPlotMarkerTraceArrayDepInfo(DataDictionary.SafeGet<IIntParameterArray>(NameStrings.LogPlotMarkerTrace), DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum")));

            DependencyResolver.Add(new CarrierFreqDepInfo(m_centerFrequency, m_stopOffset));
            DependencyResolver.Add(new DummySpanDepInfo(m_dummySpan, m_stopOffset));
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            if (PhaseNoiseLicenseUtils.IsOptionBFPLicensed)
            {
                DependencyResolver.Add(new GateStateDepInfo(DataDictionary));
                DependencyResolver.Add(new GateSourceDepInfo(DataDictionary));
                DependencyResolver.Add( new GateMethodDepInfo(DataDictionary) );
                DependencyResolver.Add(new TrackingAccuracyDepInfo(DataDictionary.SafeGet<IEnumParameter>("TrackingAccuracy"), DataDictionary.SafeGet<IBooleanParameter>("GateState")));
            }
            DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));

            // Add atten-specific dependency infos
            var carrFreqParam = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            // The two type arrays name the dependency infos that the attenuation rules must
            // follow.
            AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver, carrFreqParam, m_dummySpan,
                                    DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"), 
                                    new Type[]{ typeof(CarrierFreqDepInfo), typeof(DummySpanDepInfo), typeof(InternalPreampOnOffDepInfo)}, 
                                    new Type[]{ typeof(CarrierFreqDepInfo), typeof(DummySpanDepInfo), typeof(ElecAttenOnDepInfo)}, 
                                    null);
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, m_dummySpan);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

            // LowBandSwitchBypassDepInfo is ordered after the preamp and carrier-frequency rules
            // listed here.
            Type[] aaDependentParamTypes = new Type[]{ typeof(InternalPreampOnOffDepInfo),
                                                       typeof(InternalPreampBandDepInfo),
                                                       typeof(CarrierFreqDepInfo)};

            MicrowavePathStateUtility.AddMACSpecificDepInfos(this.DependencyResolver, this, null, true, true, new LowBandSwitchBypassDepInfo(DataDictionary, aaDependentParamTypes));
            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, m_dummySpan, new Type[] { typeof(CarrierFreqDepInfo), typeof(DummySpanDepInfo) }));

            // View-switch rules exist only with option CFP. They link the view enum, its number
            // and the three table switches in both directions.
            if (PhaseNoiseLicenseUtils.IsOptionCFPLicensed)
            {
                IEnumParameter viewSwitchEnum = DataDictionary.SafeGet<IEnumParameter>(NameStrings.ViewSwitch);
                IIntParameter viewSwitchNum = DataDictionary.SafeGet<IIntParameter>(NameStrings.ViewSwitchNum);

                DependencyResolver.Add(new ViewSwitchDepInfo(viewSwitchEnum, decadeTableParam, spurTableParam));
                DependencyResolver.Add(new ViewSwitchEnumAndNumDepInfo(viewSwitchEnum, viewSwitchNum));
                DependencyResolver.Add(new ViewSwitchNumAndEnumDepInfo(viewSwitchNum, viewSwitchEnum));

                DependencyResolver.Add(new MarkerTableAndViewEnumDepInfo(markerTableParam, viewSwitchEnum));
                DependencyResolver.Add(new DecadeTableAndViewEnumDepInfo(decadeTableParam, viewSwitchEnum));
                DependencyResolver.Add(new SpurTableAndViewEnumDepInfo(spurTableParam, viewSwitchEnum));

                DependencyResolver.Add(new WpfLogPlotViewSwitchDepInfo(DataDictionary) { Measinfo = this.MeasurementInfo });
            }

            // Measurement Abort and Restart
            List<string> abortAndRestartParams = new List<string>
                                                     {
                                                         "Average State",
                                                         "Average Number",
                                                         "SignalTracking",
                                                         NameStrings.FftAvgNumFactor,
                                                         NameStrings.Overdrive,
                                                         NameStrings.AllowZeroAtten,
                                                         "TrackingAccuracy",
                                                         "ExtGainPreampDb",
                                                         "Internal Preamp Band",
                                                         "RF Signal Input",
                                                         "Reference Oscillator",
                                                         "Ext. FreqRef",
                                                         "Input Coupling",
                                                         "MinCarrierPower", 
                                                         NameStrings.RefLockBwCrossover,
                                                         NameStrings.AmRejectionOffset,
                                                         typeof(StartOffsetDepInfo).Name,
                                                         typeof(StopOffsetDepInfo).Name,
                                                         typeof(CarrierFreqDepInfo).Name, 
                                                         typeof(MeasTypeDepInfo).Name,
                                                         typeof(AMRejectionDepInfo).Name,
                                                         typeof(TrackingSpanDepInfo).Name,
                                                         typeof(TrackingSpanAutoDepInfo).Name,
                                                         typeof(TriggerRestartDepInfo).Name, 
                                                         typeof(InternalPreampOnOffDepInfo).Name, 
                                                         typeof(MicrowavePathControlDepInfo).Name
                                                     };

            // With option BFP, gating state, gate source and trace points also abort and restart
            // the measurement.
            if (PhaseNoiseLicenseUtils.IsOptionBFPLicensed)
            {
                abortAndRestartParams.Add(typeof(GateStateDepInfo).Name);
                abortAndRestartParams.Add(typeof(GateSourceDepInfo).Name);
                abortAndRestartParams.Add(NameStrings.TracePointsUI);
            }

            // The NFE rule and its restart entry are added only when the NoiseCorrections
            // parameter exists.
            if (m_noiseFloorExtension != null)
            {
                DependencyResolver.Add(new NoiseCorrectionDepInfo(DataDictionary));
                abortAndRestartParams.Add(typeof(NoiseCorrectionDepInfo).Name);
            }

            if ((bool) DataDictionary["AmpcorLLAllowed"])
            {
                AmplitudeCorrectionUtilities.AddDepInfos(this, _dependencyResolver);
            }

            // Adds a PureSuperiorDepInfo for each name in the restart list that is also a
            // DataDictionary key. This happens before the restart rule that uses the same list.
            AddPureSuperiorDepInfo(abortAndRestartParams);
            // Any change to a named parameter, or to the output of a named dependency-info type,
            // leads to this measurement's abort and restart. That restart is still subject to
            // m_suppressRestart.
            DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, abortAndRestartParams.ToArray()));

            // Called once, after every rule has been added.
            DependencyResolver.Init();

            SubscribeToFrequencyChangeEvents(m_centerFrequency, m_dummySpan);
            // After a preset, the measurement-type control is re-enabled or disabled for the
            // current input port.
            DataDictionary.Presetted += DataDictionary_Presetted;

            // This interface is shared between multiple mode specific measurements. This interface is meant to be implemented by 
            // all mode specific measurements so that shared UI (such as view menu) can access it.
            InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), m_markerDataHandler);
        }

        /// <summary>
        /// The measurement type is editable only when the input port is neither Baseband nor
        /// Preselector. A missing Input Port parameter leaves the enabled state unchanged.
        /// </summary>
        private void DataDictionary_Presetted(object sender, EventArgs e)
        {
            IEnumParameter inputPortParam = (IEnumParameter)DataDictionary["Input Port"];
            if (inputPortParam != null)
            {
                m_measType.Enabled = !inputPortParam.Value.Equals(SignalInput.Baseband) &&
                                     !inputPortParam.Value.Equals(SignalInput.Preselector);
            }
        }

        /// <summary>
        /// Add pure superior for those named params
        /// </summary>
        /// <param name="list">Name list</param>
        private void AddPureSuperiorDepInfo(List<string> list)
        {
            // Names without a DataDictionary entry are skipped, so the list may mix parameter
            // names and dependency-info type names.
            foreach (var s in list)
            {
                if (DataDictionary.Contains(s))
                {
                    DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, s, false));
                }
            }
        }

        #region MAC construction..sequencing

        /// <summary>
        /// Builds and configures the engine. The order is: create it, subscribe to its events, add
        /// setup operations, create the synchronous IQ engine and power-ranging operation, fill the
        /// hardware capability table, then call Initialize. PhysicsServerLocation must be set
        /// before Initialize.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            // Enable MAC immediately here.
            m_macFactory = BriroDor.MAC.MacMetaFactory.Create();
            m_macMeas = (BriroDor.MAC.LogPlot)m_macFactory.CreateMeasurement("BriroDor.MAC.LogPlot", appName, "MeasScience");
            BriroDor.InstInterfaces.IPhysicsRequestFactories physicsRequestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            
            m_macMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);
            m_macMeas.Newdata += OnMacNewData;
            // Dispose removes these two handlers before disposing the engine.
            m_macMeas.Completed += OnMacCompleted;

            m_setupAssistant = new SetupAssistant(this, m_macMeas);

            // Add Ampcor operation
            if ((bool) DataDictionary["AmpcorLLAllowed"])
            {
                m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, m_macMeas.AmpcorHandler));
            }

            // Add RF input power operation (used for second input option)
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }

            // May return null. Both the observer registration below and Dispose check for that.
            m_commonIQAcq = (MAC.IMacSyncEngine)m_macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", physicsRequestFactories.HostName);
            if (m_commonIQAcq != null)
            {
                m_commonIQAcq.AddParentArrayManagerObserver(this.ArrayManagerObserver);
            }

            // Auto power ranging is enabled only when RF input power ranging exists, and only then
            // is m_AutoPowerRangingMop created. AutoPowerRanging passes this flag on, and OnSetup
            // calls it under the same check.
            m_isAutoRangingEnabled = false;
            // Require Input Power ranging (Auto RF range, not gain range)
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_AutoPowerRangingMop = new BriroDor.Measurements.MeasurementOperation.AutoPowerRanging(m_commonIQAcq, DataDictionary);
                AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop in LogPlotMeas.", m_AutoPowerRangingMop != null);
                m_isAutoRangingEnabled = true;
            }


            // create an instance of LO altering mode
            int detectLoSwitchingValue = 0;
            // LO switching detection is on only when the registry value exists and equals exactly
            // 1. A missing value or any other number turns it off.
            if (Xsa.InstConfiguration.RegHelper.TryGetKeyValue<int>(Xsa.InstConfiguration.RegistryKeys.PnLogPlotMac, "DetectLOSwitchingValue", out detectLoSwitchingValue))
            {
                if (detectLoSwitchingValue == 1)
                {
                    m_macMeas.AutoDetectLOSwitchingFreq = true;
                }
                else
                {
                    m_macMeas.AutoDetectLOSwitchingFreq = false;
                }
            }
            else
            {
                m_macMeas.AutoDetectLOSwitchingFreq = false;
            }

            // Default diagnostic acquisition settings. DiagDataAcqParamGroup_UpdateDiagAcqData
            // later copies their current values to the engine.
            m_diagDataAcqEventHandlers.SimulationType = BriroDor.MAC.PhysicsEnums.SimulationType.NormalMeasurement;
            m_diagDataAcqEventHandlers.SignalInput = Types.SignalInput.RFInput;
            m_diagDataAcqEventHandlers.PhysicsSourceLocationType = BriroDor.MAC.PhysicsEnums.LocationType.Local;

            // Physics server location must be set before calling m_macMeas.Initialize which uses it.
            m_macMeas.PhysicsServerLocation = physicsRequestFactories.HostName;

            // Build LO Mode list
            IStringParameter loModeList = DataDictionary.SafeGet<IStringParameter>(NameStrings.LOModeList);
            
            Hashtable platformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            BriroDor.PlatformDatabase.ILoMapping loMapping = (BriroDor.PlatformDatabase.ILoMapping)platformDatabase["LOMapping"];
            
            List<BriroDor.MAC.PhysicsEnums.LOMode> recommendedLoModes = new List<MAC.PhysicsEnums.LOMode>();
            
            // Each phase-noise LO mode is appended with a trailing comma to the current string
            // value. For example, modes A and B turn an empty list into "A,B,". The same modes go
            // to the engine as its recommended list.
            foreach (Agilent.Physics.LOMode mode in loMapping.PhaseNoiseLOModeTable)
            {
                loModeList.Value = loModeList.Value + mode + ",";
                recommendedLoModes.Add(BriroDor.MAC.MacEnumConverter.ToMacEnum(mode));
            }

            // Pass Hardware recommended LO Modes to MAC
            m_macMeas.HwCapabilityTable.Add("HwRecommendedLoMode", recommendedLoModes);
          
            // With the phase-noise option, overdrive defaults on only if the LO mapping allows it,
            // the platform reports SingleAttenuator, and it does not report
            // SingleLimitedAttenuator. Without the option, overdrive defaults on and the switch
            // frequency is set to the maximum frequency.
            if ((bool)platformDatabase["PhaseNoiseOptAvail"])
            {
                m_macMeas.HwCapabilityTable.Add("HwLoModeSwitchFrequency", loMapping.BoundaryForBestPhaseNoise);
                DataDictionary.SafeGet<IBooleanParameter>(NameStrings.Overdrive).DefaultValue = loMapping.PhaseNoiseOverDrive && ((bool)platformDatabase["SingleAttenuator"] && !(bool)platformDatabase["SingleLimitedAttenuator"]);
                DataDictionary.SafeGet<IBooleanParameter>(NameStrings.Overdrive).Value = loMapping.PhaseNoiseOverDrive && ((bool)platformDatabase["SingleAttenuator"] && !(bool)platformDatabase["SingleLimitedAttenuator"]);
            }
            else
            {
                m_macMeas.HwCapabilityTable.Add("HwLoModeSwitchFrequency", (double)platformDatabase["FreqMax"]);
                m_macMeas.HwCapabilityTable.Add("HwMaxRBWWithPreFilter", 39e3);
                DataDictionary.SafeGet<IBooleanParameter>(NameStrings.Overdrive).DefaultValue = true;
                DataDictionary.SafeGet<IBooleanParameter>(NameStrings.Overdrive).Value = true;
            }
            // Hardware Info
            m_macMeas.MaxDriveLevel = loMapping.PhaseNoiseMaxDriveLevel;

            // These capability entries are read from the platform database once. Later changes to
            // that database are not copied.
            m_macMeas.HwCapabilityTable.Add("HwMaxFrequency", platformDatabase["FreqMax"]);
            m_macMeas.HwCapabilityTable.Add("HwMaxMechAtten", platformDatabase["MaxMechAttenuation"]);
            m_macMeas.HwCapabilityTable.Add("HwGaussianRbwNoiseTable", new SortedList((IDictionary)platformDatabase["RbwGaussianNoiseBwFactor"]));
            m_macMeas.HwCapabilityTable.Add("RFInputPowerRangingExists", IoUtils.RFInputPowerRangingAvailable);
            m_macMeas.HwCapabilityTable.Add("DifCapabilities", platformDatabase["DIFCapabilities"]);
            m_macMeas.Initialize(null);
        }

        /// <summary>
        /// Feeds m_macMeas.AmplitudeAdjustment in OnSetup. For example, with selection Measured and
        /// ExtGainPreampDb at 10, it returns 10. With any other selection, or if either parameter
        /// is missing, it returns 0.
        /// </summary>
        private double GetExtGainValue()
        {
            //This function returns the trace offset to be applied to a trace if it will be displayed.
            //If it will be internally compensated, then 0 is returned.
            //If it should not be internally compensated (for data transfer cases), then the value is returned.

            if ((m_extGainValueSelection != null) && (m_extGainPreamp != null) && (m_extGainValueSelection.Value.Equals(ExtGain.Measured)))
            {
                return m_extGainPreamp.Value;
            }
            return 0;
        }

        #endregion

        #region Scpi Tree

        /// <summary>
        /// This method overrides the MeasurementBase.AddScpi() method. This method uses facade methods
        /// added for Trace commands because they need to be different than UI parameters, i.e. they
        /// may need additional or different first level values. Their has been a lot of discussion in
        /// regards to this issue and the entire framework will eventually be modified to address this
        /// issue. This is an interim fix.
        /// </summary>
        /// <param name="theTree"></param>
        public override void AddScpi(ScpiTree theTree)
        {
            // Base commands are added first, so that FindNode can locate the MMEMory and TRACe
            // nodes that the helpers below attach to.
            base.AddScpi(theTree);

            if (theTree != null)
            {
                CreateTraceCommands(theTree);
                CreateMeasResultsChildExportCommand(theTree);

                if (PhaseNoiseLicenseUtils.IsOptionAFPLicensed)
                {
                    CreateTraceCompCommand(theTree);
                }
                CreateLimitCommands(theTree);
            }
        }

        private void CreateLimitCommands(ScpiTree tree)
        {
            // Requires the LimitFunctionality callbacks created by the limit factory in
            // Initialize. Both the legacy and the newer creator register limit-fail commands that
            // use the same LimitFail callback.
            var limitFunc = DataDictionary.SafeGet<LimitCommandsCallbacks>("LimitFunctionality");
            // Limit command based
            var legacyCommandCreator = new LegacyCommandCreator(tree, ScpiName);
            legacyCommandCreator.CreateLimitFailCommand(limitFunc.LimitFail);
            var spiderManCreator = new BriroDor.Measurements.StateFactories.SpidermanStandardCreator(tree, ScpiName, false);
            spiderManCreator.AddUpperNode();
            var allLimitValue = new ListValue(new double[0]);

            var upperData = new ListDataElement(allLimitValue);
            var dataAcc = new DoubleDataElement(0, AccuracyFactory.Relative(4));
            var yAxisDecParam = new Keysight.Ccl.Api.UI.Scpi.DecimalNumericParameter(dataAcc);
            // Upper-limit data is accepted only as an ASCII list and answered in ASCII, with
            // values formatted to four relative digits.
            var upperDataParam = new Keysight.Ccl.Api.UI.Scpi.ListParameter(upperData)
                                          {
                                              EnableAsciiListInput = true,
                                              EnableBlockInput = false,
                                              DoLittleEndian = false,
                                              OutputFormat = ListResponseFormat.Ascii,
                                              BlockElementType = typeof (byte),
                                              InputParameter = yAxisDecParam,
                                              OutputParameter = yAxisDecParam
                                          };
            spiderManCreator.CreateUpperDataCommand(limitFunc.UpperDataAction, limitFunc.UpperDataQuery, upperData, upperDataParam);

            // Number of Control Points
            var pointNumber = new IntDataElement(0);
            var pointNumberParam = new Keysight.Ccl.Api.UI.Scpi.DecimalNumericParameter<int>(pointNumber);
            // The control-point and upper-point queries share one integer element for their
            // answer.
            spiderManCreator.CreateControlPointsCommand(limitFunc.XPointsQuery, pointNumber, pointNumberParam);
            spiderManCreator.CreateUpperPointsCommand(limitFunc.UpperPointsQuery, pointNumber, pointNumberParam);

            // Limit Test
            spiderManCreator.CreateLimitFailCommand(limitFunc.LimitFail);

            // Trace Fail
            var traceCreator = new BriroDor.MeasCore.Common.StateFactories.Limit.CommandCreators.SpidermanTraceCreator(tree, ScpiName, NUM_LIMIT);
            // Registers a trace-fail query covering the NUM_LIMIT limit lines.
            traceCreator.CreateTraceFailCommand(limitFunc.TraceFailQuery);

            // Export/Import Command
            CreateExportImportCommand(tree);
        }

        private void CreateExportImportCommand(ScpiTree tree)
        {
            // Limit files can be exported and imported only when disk access is allowed.
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                var creator = new BriroDor.MeasCore.Common.StateFactories.Limit.CommandCreators.SpidermanExportImportCreator(tree, string.Empty);
                creator.CreateExportImportCommand(new ExportImportDelegate(ExportLimitFile), new ExportImportDelegate(ImportLimitFile), WhichLimit.Limit1);
            }
        }

        /// <summary>
        /// The limit number becomes the serializer index, so Limit1 selects index
        /// (int)WhichLimit.Limit1.
        /// </summary>
        private void ExportLimitFile(WhichLimit whichLimit, string filename)
        {
            ExportData(filename, DataContainerType.Limit, (int)whichLimit);
        }

        private void ImportLimitFile(WhichLimit whichLimit, string filename)
        {
            ImportData(filename, DataContainerType.Limit, (int)whichLimit);
        }

        private void CreateMeasResultsChildExportCommand(ScpiTree theTree)
        {
            // One string element carries the file name for both MMEMory:STORe:RESults children.
            // Both commands are added only if that node exists and the enhanced license for the
            // logarithmic plot is present.
            var element = new StringDataElement("");
            var parameter = new Keysight.Ccl.Api.UI.Scpi.StringParameter(element);

            var measResultStorNode = theTree.FindNode("MMEMory:STORe:RESults");
            if (measResultStorNode != null && PhaseNoiseLicenseUtils.CheckEnhancedLicense(PhaseNoiseType.PhaseNoiseLogarithmicPlot))
            {
                CreateMarkerTableNode(element, parameter, measResultStorNode);
                CreateDataNode(element, parameter, measResultStorNode);
            }
        }

        private void CreateMarkerTableNode(StringDataElement strElement, Keysight.Ccl.Api.UI.Scpi.StringParameter strParameter, ScpiNode resultsNode)
        {
            // Adds MMEMory:STORe:RESults:MTABle, which saves the marker table to the named file.
            var uiAction = new CommandUIAction(new MmemStorMarkerTableDelegate(DoMmemStorResultMarkerTable), null, strElement);
            var cmd = new Keysight.Ccl.Api.UI.Scpi.ScpiCommand(new ScpiParameter[] { strParameter }, uiAction);
            resultsNode.AddChild(new Keysight.Ccl.Api.UI.Scpi.ScpiNode("MTABle", cmd, null));
        }

        private void CreateDataNode(StringDataElement strElement, Keysight.Ccl.Api.UI.Scpi.StringParameter strParameter, ScpiNode resultsNode)
        {
            var uiAction = new CommandUIAction(new MmemStorMarkerTableDelegate(DoMmemStorResultData), null, strElement);
            var cmd = new Keysight.Ccl.Api.UI.Scpi.ScpiCommand(new ScpiParameter[] { strParameter }, uiAction);
            resultsNode.AddChild(new Keysight.Ccl.Api.UI.Scpi.ScpiNode("DATA", cmd, null));
        }

        /// <summary>
        /// Refuses to save, and posts a mass-storage error instead, when the marker table is not
        /// shown. Otherwise it exports Results with index 2, while DoMmemStorResultData uses index
        /// 1 for the same container.
        /// </summary>
        private void DoMmemStorResultMarkerTable(string filename)
        {
            // Get app data dictionary
            IDataDictionary data = DataDictionary[LogPlotScpiShortFormName] as IDataDictionary;
            
            IBooleanParameter markerTableParam = data.SafeGet<IBooleanParameter>(NameStrings.MarkerTable);
            if (!markerTableParam.Value)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.MassStorageError, "Mkr Table must be on to save Mkr Table as Meas Results");
                return;
            }

            ExportData(filename, DataContainerType.Results, 2);
        }

        private void DoMmemStorResultData(string path)
        {
            ExportData(path, DataContainerType.Results, 1);
        }

        /// <summary>
        /// Path.Combine returns the second argument unchanged when it is rooted. For example, a
        /// full path passed as filename ignores the default directory, while "a.csv" is placed
        /// inside it.
        /// </summary>
        private void ExportData(string filename, DataContainerType type, int index)
        {
            var saveService = InstrumentServiceProvider.GetService<ISaveRecallService>();
            string path = System.IO.Path.Combine(saveService.GetDataDefaultDirectory(type, null), filename);
            saveService.DoExportDataToFile(ref path, type, index);
        }

        private void ImportData(string filename, DataContainerType type, int index)
        {
            var saveService = InstrumentServiceProvider.GetService<ISaveRecallService>();
            string path = System.IO.Path.Combine(saveService.GetDataDefaultDirectory(type, null), filename);
            saveService.DoImportDataFromFile(path, type, index);
        }

        /// <summary>
        /// The store and load trace commands exist only with disk access, and go under TRACe if
        /// that node exists. The COPY and EXCHange commands go under TRACe:LPLot whenever that node
        /// exists.
        /// </summary>
        private void CreateTraceCommands(ScpiTree theTree)
        {
            ScpiCommand autoCommand = CreateMmemStoreTraceCommand();
            ScpiNode autoNode = new ScpiNode("DATA", autoCommand, null);
            ScpiNode existingNode;
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                existingNode = theTree.FindNode("MMEMory:STORe:TRACe");
                if (existingNode != null)
                {
                    existingNode.AddChild(autoNode);
                }
                else
                {
                    // If MMEMory:STORe has no TRACe child yet, one is created to hold DATA. This
                    // relies on MMEMory:STORe itself existing.
                    existingNode = theTree.FindNode("MMEMory:STORe");
                    ScpiNode tempNode = new ScpiNode("TRACe");
                    tempNode.AddChild(autoNode);
                    existingNode.AddChild(tempNode);
                }

                autoCommand = CreateMmemLoadTraceCommand();
                autoNode = new ScpiNode("DATA", autoCommand, null);
                var loadDataNode = theTree.FindNode("MMEMory:LOAD:TRACe");
                if (loadDataNode != null)
                {
                    loadDataNode.AddChild(autoNode);
                }
                else
                {
                    loadDataNode = theTree.FindNode("MMEMory:LOAD");
                    ScpiNode tempNode = new ScpiNode("TRACe");
                    tempNode.AddChild(autoNode);
                    loadDataNode.AddChild(tempNode);
                }
            }

            // COPY and EXCHange share one command builder. Each is given a different delegate that
            // receives the source and destination trace names.
            autoCommand = CreateCopyExchangeTraceCommand(new TraceCopyeExchangeDelegate(CopyTrace));
            autoNode = new ScpiNode("COPY", autoCommand, null);

            existingNode = theTree.FindNode("TRACe:LPLot");
            if (existingNode != null)
            {
                existingNode.AddChild(autoNode);
            }

            autoCommand = CreateCopyExchangeTraceCommand(new TraceCopyeExchangeDelegate(ExchangeTrace));
            autoNode = new ScpiNode("EXCHange", autoCommand, null);

            existingNode = theTree.FindNode("TRACe:LPLot");
            if (existingNode != null)
            {
                existingNode.AddChild(autoNode);
            }
        }

        /// <summary>
        /// The command calls the trace serializer's ExportTrace directly with the chosen trace and
        /// file name. The trace defaults to Trace1.
        /// </summary>
        private ScpiCommand CreateMmemStoreTraceCommand()
        {
            var traceParam = new EnumDataElement(TraceNames.Trace1);
            var scpiTraceParam = new Keysight.Ccl.Api.UI.Scpi.EnumParameter(traceParam);
            var fileNameParam = new StringDataElement(string.Empty);
            var scpiFileNameParam = new Keysight.Ccl.Api.UI.Scpi.StringParameter(fileNameParam);
            var commandAction = new CommandUIAction(new TraceImportExportDelegate(((LogPlotTraceSerializer)DataSerializers[DataContainerType.Trace]).ExportTrace), null, traceParam, fileNameParam);
            return new ScpiCommand(new ScpiParameter[] { scpiTraceParam, scpiFileNameParam }, commandAction);
        }

        private ScpiCommand CreateMmemLoadTraceCommand()
        {
            var traceParam = new EnumDataElement(TraceNames.Trace1);
            var scpiTraceParam = new Keysight.Ccl.Api.UI.Scpi.EnumParameter(traceParam);
            var fileNameParam = new StringDataElement(string.Empty);
            var scpiFileNameParam = new Keysight.Ccl.Api.UI.Scpi.StringParameter(fileNameParam);
            var commandAction = new CommandUIAction(new TraceImportExportDelegate(((LogPlotTraceSerializer)DataSerializers[DataContainerType.Trace]).ImportTrace), null, traceParam, fileNameParam);
            return new ScpiCommand(new ScpiParameter[] { scpiTraceParam, scpiFileNameParam }, commandAction);
        }

        /// <summary>
        /// Source defaults to Trace1 and destination to Trace2 when the command omits them.
        /// </summary>
        private ScpiCommand CreateCopyExchangeTraceCommand(Delegate del)
        {
            var sourceTrace = new EnumDataElement(TraceNames.Trace1);
            var scpiSourceTrace = new Keysight.Ccl.Api.UI.Scpi.EnumParameter(sourceTrace);
            var destinationTrace = new EnumDataElement(TraceNames.Trace2);
            var scpiDestinationTrace = new Keysight.Ccl.Api.UI.Scpi.EnumParameter(destinationTrace);

            var commandAction = new CommandUIAction(del, null, sourceTrace, destinationTrace);
            return new ScpiCommand(new ScpiParameter[] { scpiSourceTrace, scpiDestinationTrace }, commandAction);
        }

        /// <summary>
        /// Adds CALCulate:LPLot:TRACe:COMPare?, which takes two 1-based trace numbers and answers
        /// Above, Below or Cross from TraceCompareQuery.
        /// </summary>
        private void CreateTraceCompCommand(ScpiTree theTree)
        {
            IntDataElement num1DataElement = new IntDataElement(1);
            Keysight.Ccl.Api.UI.Scpi.DecimalNumericParameter<int> num1ScpiParam = new Keysight.Ccl.Api.UI.Scpi.DecimalNumericParameter<int>(num1DataElement);

            IntDataElement num2DataElement = new IntDataElement(1);
            Keysight.Ccl.Api.UI.Scpi.DecimalNumericParameter<int> num2ScpiParam = new Keysight.Ccl.Api.UI.Scpi.DecimalNumericParameter<int>(num2DataElement);

            EnumDataElement resultDataElement = new EnumDataElement(TraceComp.Cross);
            Keysight.Ccl.Api.UI.Scpi.EnumParameter resultScpiParam = new Keysight.Ccl.Api.UI.Scpi.EnumParameter(resultDataElement);

            QueryUIAction action = new QueryUIAction(new Func<int, int, TraceComp>(TraceCompareQuery), resultDataElement, num1DataElement, num2DataElement);
            Keysight.Ccl.Api.UI.Scpi.ScpiQuery comp = new Keysight.Ccl.Api.UI.Scpi.ScpiQuery(new ScpiParameter[] { num1ScpiParam, num2ScpiParam }, action, new ScpiParameter[] { resultScpiParam });
            ScpiNode compNode = new ScpiNode("COMPare", null, comp);

            ScpiNode calcNode = theTree.FindNode("CALCulate:LPLot:TRACe");
            if (calcNode != null)
            {
                calcNode.AddChild(compNode);
            }
        }

        /// <summary>
        /// compare two data points from the specified indexes of two traces
        /// </summary>
        /// <param name="num1"></param>
        /// <param name="num2"></param>
        /// <returns></returns>
        private TraceComp TraceCompareQuery(int num1, int num2)
        {
            // Numbers above the trace count answer Below rather than raising an error.
            if (num1 > m_traceArray.Size || num2 > m_traceArray.Size)
            {
                return TraceComp.Below;
            }

            LogPlotListValue t1 = (LogPlotListValue)m_traceArray[num1 - 1].Value;
            LogPlotListValue t2 = (LogPlotListValue)m_traceArray[num2 - 1].Value;

            // Traces that differ in offsets, are null, or do not have DISPLAY_POINTS points are
            // not compared and also answer Below.
            if (t1 == null || t2 == null || t1.Length != DISPLAY_POINTS || t2.Length != DISPLAY_POINTS || t1.StartOffset != t2.StartOffset || t1.StopOffset != t2.StopOffset)
            {
                return TraceComp.Below;
            }

            // Below means trace 1 is at or under trace 2 at every point, Above means it is
            // strictly over at every point, and Cross means neither holds. For example, t1 = [1,
            // 2, 3] and t2 = [2, 2, 2] start Below and become Cross at index 2.
            TraceComp compare = TraceComp.Below;
            if ((double)t1[0] > (double)t2[0])
            {
                compare = TraceComp.Above;
            }
            for (int i = 1; i < t1.Length; i++)
            {
                if (compare == TraceComp.Below)
                {
                    if ((double)t1[i] > (double)t2[i])
                    {
                        compare = TraceComp.Cross;
                        break;
                    }
                }
                else if (compare == TraceComp.Above)
                {
                    if ((double)t1[i] <= (double)t2[i])
                    {
                        compare = TraceComp.Cross;
                        break;
                    }
                }
            }
            return compare;
        }

        #endregion

        #region Dispose pattern

        /// <summary>
        /// Engine events are detached before the engine is disposed. The references are cleared
        /// whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_macMeas != null)
				{
					m_macMeas.Newdata -= OnMacNewData;
					m_macMeas.Completed -= OnMacCompleted;

					m_macMeas.Dispose();
				}

                if (m_commonIQAcq != null)
                {
                    m_commonIQAcq.Dispose();
                }
			}

            m_macMeas = null;
            m_commonIQAcq = null;
            
            base.Dispose(disposing);
		}

        #endregion

        /// <summary>
        /// The same object as m_lock, so outside users that lock SyncRoot are serialized with trace
        /// processing and trace copy/exchange.
        /// </summary>
        public object SyncRoot
        {
            get { return m_lock; }
        }

        public LogPlotMarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        /// <summary>
        /// Read live from the AmRejectionOffset parameter. It is the offset where the trace is
        /// split for smoothing, and it caps the offset used by GetStartFrequency.
        /// </summary>
        public double MaxOffsetForFfts
        {
            get { return DataDictionary.SafeGet<IDoubleParameter>(NameStrings.AmRejectionOffset).Value; }
        }
        
        /// <summary>
        /// Enables the engine, clears the forced automatic-attenuation flag, allocates buffers and
        /// connects events. PrepareTraces must run before any trace processing, since the buffers
        /// are null until then.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();

            // Enable the mac engine on this new thread
            m_macMeas.Enabled = true;
			// Remove this from the active dependency list since it should only be cause an abort and restart when dirty
			DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten").Value = false;
            PrepareTraces();
            _eventConnMgr.ConnectEvents();

            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Every buffer is sized to the current DISPLAY_POINTS. The smoothing buffer and
        /// m_tempArray start at double.MinValue, meaning "no data". m_avgTrace starts at zero here
        /// and is reset to double.MinValue in OnSetup.
        /// </summary>
        private void PrepareTraces()
        {
            m_bufferForSmoothing = new double[DISPLAY_POINTS];
            m_bufferForSpurRejection = new double[DISPLAY_POINTS];
            for (int i = 0; i < m_bufferForSmoothing.Length; i++)
            {
                m_bufferForSmoothing[i] = double.MinValue;
            }

            m_latestTrace = new double[DISPLAY_POINTS];
            m_prevTrace = new double[DISPLAY_POINTS];
            m_tempArray = new double[DISPLAY_POINTS];
            for (int i = 0; i < m_tempArray.Length; i++)
            {
                m_tempArray[i] = double.MinValue;
            }
            m_refTraceBuffer = new double[DISPLAY_POINTS];

            for (int i = 0; i < m_avgTrace.Length; i++)
            {
                m_avgTrace[i] = new double[DISPLAY_POINTS];
            }

            // Prepares the shared buffer manager for the same trace count and length that
            // PackValues uses later.
            LogPlotTraceBufferManager.PrepareResources(TRACE_NUM, DISPLAY_POINTS);
        }

        /// <summary>
        /// Mirror of PrepareResources. The engine is disabled, buffers are dropped and events
        /// disconnected.
        /// </summary>
        public override void ReleaseResources()
        {
            base.ReleaseResources();

            // Disable the mac engine on this new thread
            m_macMeas.Enabled = false;

            ReleaseTraces();
            _eventConnMgr.DisconnectEvents();
        }

        /// <summary>
        /// Also clears m_drawingTrace, so UpdateTraces allocates a new one on its next use.
        /// </summary>
        private void ReleaseTraces()
        {
            m_bufferForSmoothing = null;
            m_bufferForSpurRejection = null;
            m_latestTrace = null;
            m_drawingTrace = null;
            m_prevTrace = null;
            m_tempArray = null;
            m_refTraceBuffer = null;

            for (int i = 0; i < m_avgTrace.Length; i++)
            {
                m_avgTrace[i] = null;
            }

            LogPlotTraceBufferManager.ReleaseResources();
        }

        #region General methods

        /// <summary>
        /// Decides whether to range from the platform, the _EnforceAutoAtten flag, the pre-adjust
        /// method and m_isAutoRangingEnabled. When ranging is not needed, it returns the peak power
        /// stored by an earlier ranging. OnSetup ignores the return value.
        /// </summary>
        protected double AutoPowerRanging()
        {
            Hashtable platformDB = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            var enforceAutoAttenParam = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            bool requirePowerRanging = AttenParamFactory.AutoPowerRangingRequired(platformDB, enforceAutoAttenParam.Value, (PreAdjustAttenMethod)m_preadjustAtten.Value, m_isAutoRangingEnabled);
            double peakPower;

            if (requirePowerRanging)
            {
                peakPower = DoPowerRanging();

                // Clear the flag after doing a power ranging to avoid repeated auto ranging on restart
                enforceAutoAttenParam.Value = false;
            }
            else
            {
                // Do not need to do a power ranging so use the peak power from the previous power ranging
                // without doing the power ranging
                peakPower = DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            }

            return peakPower;
        }

        /// <summary>
        /// Setup of the ranging operation happens under the data lock, using the current tracking
        /// span and RF center frequency. Operate runs after the lock is released. The measured peak
        /// is then stored in AutoCalcRFInputPowerRange.
        /// </summary>
        private double DoPowerRanging()
        {
            BriroDor.Measurements.MeasurementOperation.AutoPowerRanging.AutoRangeResults results;
            lock (DataObject.SyncRoot)
            {
                double mop_span = DataDictionary.SafeGet<IDoubleParameter>("TrackingSpan").Value;
                m_AutoPowerRangingMop.GeneralSetup(MeasMode.SAMS, m_centerFrequency.GetRFValue(), false, mop_span); // Use same span as current meas
                m_AutoPowerRangingMop.AcquisitionTime = 0.010; // A little bit longer than Uses 5 frames for log plot auto power ranging.
                m_AutoPowerRangingMop.PowerRangingMode = MAC.PowerRangingMode.AutoRangeViaGain; // We are able to account affect of step attens using RF_RNG transaction, so use the fastest mode.
            }
            results = m_AutoPowerRangingMop.Operate();

            DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange").Value = results.PeakPower;
			
            return results.PeakPower;
        }

        /// <summary>
        /// Only Span coupling turns tracking-span auto on. Any other coupling type turns it off.
        /// The advisory message is posted only when turning on and when a message service was
        /// found.
        /// </summary>
        public override void DoAutoCouple(CoupleType option)
        {
            bool show = (option == CoupleType.Span);
            var setTrackingSpanAutoParam = DataDictionary.SafeGet<IBooleanParameter>("TrackingSpanAuto");
            setTrackingSpanAutoParam.Value = show;

            if( m_messageService != null & show )
            {
                m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.Coupled));
            }
        }

        /// <summary>
        /// Stores the attenuations present before the run, so that OnSetup can restore them and the
        /// OnlyOptimize and DANL paths can write them back.
        /// </summary>
        protected override void ExitIdle()
        {
            m_initialEAttenValue = m_elecAtten.Value;
            m_initialMAttenValue = m_mechAtten.Value;
        }

        /// <summary>
        /// Runs optional power ranging, then, under the data lock: checks NFE against the reference
        /// trace, restores attenuations, runs the setup operations, and copies every setting into
        /// the engine. After releasing the lock it calls Setup on the engine and clears the traces,
        /// averages and spur lists for the new run.
        /// </summary>
        protected override void OnSetup()
        {
			if (IoUtils.RFInputPowerRangingAvailable)
            {
                AutoPowerRanging();
            }

            lock (DataObject.SyncRoot)
            {
                // With cancellation on, the NFE setting is forced to match the one stored in the
                // reference trace. Since NfeEnabled is true when NoiseCorrections was Off, a
                // reference trace with NfeEnabled and a current value of On sets NoiseCorrections
                // Off. When a change is made, setup returns here without configuring the engine.
                if (m_noiseFloorExtension != null && m_cancellation.Value)
                {
                    LogPlotListValue refTrace = m_traceArray[m_refTrace.Value - 1].Value as LogPlotListValue;
                    if (refTrace != null)
                    {
                        IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                        if (refTrace.NfeEnabled && m_noiseFloorExtension.Value == OnOffValue.On)
                        {
                            m_noiseFloorExtension.Value = OnOffValue.Off;
                            messageService.PostAdvisoryMsg(
                                "Ref Trace has NFE On (not recommended); NFE forced to On");
                            return;
                        }
                        else if (!refTrace.NfeEnabled && m_noiseFloorExtension.Value == OnOffValue.Off)
                        {
                            m_noiseFloorExtension.Value = OnOffValue.On;
                            messageService.PostAdvisoryMsg(
                                "Ref Trace has NFE Off (recommended); NFE forced to Off");
                            return;
                        }
                    }
                }

                // Due to execution tree changes to automatically control preselector bypass, the code below that accesses OverdriveMAtten, MechAtten, Attenuation and PreSelectorOffset and Atten State ordering changed.
                m_suppressRestart = true;
                // Attenuations are restored with the resolver disabled and restarts suppressed, so
                // these writes do not set off dependency rules or a new abort and restart. The
                // total attenuation is computed at carrier frequency plus stop offset.
                DependencyResolver.Disable();
                m_elecAtten.Value = m_initialEAttenValue;
                m_mechAtten.Value = m_initialMAttenValue;

                CommonUtils.SetTotalAttenValues(DataDictionary, m_mechAtten.Value, m_elecAtten.Value, m_secondInputAtten.Value, m_centerFrequency.Value + m_stopOffset.Value);
                DependencyResolver.Enable();

                m_suppressRestart = false;
                // The setup operations run after attenuations are restored, so they see the run's
                // starting values.
                m_setupAssistant.Run();

                InputOutputUtility.SetOutputValues(_dataDictionary, m_macMeas);

                ActiveDatabase activeDB = DataDictionary.SafeGet<ActiveDatabase>("ActiveDB");
                m_macMeas.HWStartFrequency = (double)activeDB["CurrentCfHwMin"];
                m_macMeas.HWStopFrequency = (double)activeDB["CurrentCfHwMax"];

                Hashtable platformDB = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                m_macMeas.LicensedMaxIFBw = (double)platformDB["MaxIFBW"];
                m_macMeas.CenterFrequency = m_centerFrequency.Value;
                m_macMeas.StartOffset = m_startOffset.Value;
                m_macMeas.StopOffset = m_stopOffset.Value;
                m_macMeas.AMRejection = m_amRejection.Value;
                m_macMeas.AutoTune = m_autoTune.Value;

                // Search span and capture span are both taken from TrackingSpan.
                m_macMeas.SearchSpan = m_macMeas.CaptureSpan = DataDictionary.SafeGet<IDoubleParameter>("TrackingSpan").Value;
                m_macMeas.CarrierTracking = m_signalTracking.Value;
                m_macMeas.AverageNumber = DataDictionary.SafeGet<IIntParameter>("Average Number").Value;
                m_macMeas.SpurThresholdFactor = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SpurThresholdFactor).Value;
                m_macMeas.SpurMinThreshold = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SpurMinThreshold).Value;
                m_macMeas.SpurSearchState = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.SpurSearchState).Value;
                
                if (m_noiseFloorExtension != null)
                {
				   m_macMeas.NoiseCorrections = m_noiseFloorExtension.Value.Equals(OnOffValue.Off);
                }

                m_macMeas.UsePreselector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
                m_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);
                
                m_macMeas.AmplitudeAdjustment = GetExtGainValue();
                
                IEnumParameter trackingAccModeParam = DataDictionary.SafeGet<IEnumParameter>("TrackingAccuracy");
                // Any value other than Low, Medium or High leaves the engine's current
                // SearchAccuracy unchanged.
                switch((PhaseNoiseCommonStateFactory.TrackingAccuracy)trackingAccModeParam.Value)
                {
                    case PhaseNoiseCommonStateFactory.TrackingAccuracy.Low:
                        m_macMeas.SearchAccuracy = MAC.CarrierTrackingEngine.Accuracy.Low;
                        break;

                    case PhaseNoiseCommonStateFactory.TrackingAccuracy.Medium:
                        m_macMeas.SearchAccuracy = MAC.CarrierTrackingEngine.Accuracy.Medium;
                        break;

                    case PhaseNoiseCommonStateFactory.TrackingAccuracy.High:
                        m_macMeas.SearchAccuracy = MAC.CarrierTrackingEngine.Accuracy.High;
                        break;
                }


                // Baseband input turns off preselector offset, attenuation, overdrive and preamp,
                // and always uses OnlyOptimize. A DANL run on baseband also resets the stored
                // initial attenuations to zero.
                if (_inputSignal.Value.Equals(SignalInput.Baseband))
                {
                    m_macMeas.PreSelectorOffset = 0;
                    m_macMeas.ElecAtten = 0;
                    m_macMeas.MechAtten = 0;
                    
                    m_macMeas.ElecAttenEnable = false;
                    m_macMeas.OverdriveMAtten = false;
                    m_macMeas.MinMAttenValue = 0;

                    // set up atten optimize mode
                    m_macMeas.AttenAdjustMethod = MAC.CarrierTrackingEngine.AdjustMethod.OnlyOptimize;

                    if (m_measType.Value.Equals(MeasType.PhaseNoise))
                    {
                        m_macMeas.MeasurementType = MAC.LogPlot.MeasType.PhaseNoise;
                    }
                    else
                    {
                        m_macMeas.MeasurementType = MAC.LogPlot.MeasType.DANL;
                        m_initialEAttenValue = 0;
                        m_initialMAttenValue = 0;
                    }
                    m_macMeas.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.Disable;
                }
                else
                {
                    m_macMeas.PreSelectorOffset = m_preSelectorAdjust.Value;
                    m_macMeas.ElecAtten = ((IDoubleParameter)DataDictionary["Electrical Atten"]).Value;
                    m_macMeas.MechAtten = ((IDoubleParameter)DataDictionary["Mechanical Atten"]).Value;

                    m_macMeas.ElecAttenEnable = ((IBooleanParameter) DataDictionary["Electrical Atten State"]).Value;
                    m_macMeas.MechAttenStepSize = ((IDoubleParameter) DataDictionary["Mechanical Atten Step Size"]).Value;
                    m_macMeas.OverdriveMAtten = ((IBooleanParameter) DataDictionary[NameStrings.Overdrive]).Value;
                    // With AllowZeroAtten on, the engine may go down to 0 dB mechanical
                    // attenuation. Otherwise its minimum is DEFAULT_MIN_M_ATTEN (6 dB).
                    m_macMeas.MinMAttenValue = ((IBooleanParameter) DataDictionary[NameStrings.AllowZeroAtten]).Value ? 0 : DEFAULT_MIN_M_ATTEN;

                    // Do Auto optimization if requested from user interface
                    if (DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten").Value)
                    {
                        m_macMeas.AttenAdjustMethod = MAC.CarrierTrackingEngine.AdjustMethod.AutoOptimize;
                    }
                    else
                    {
                        // otherwise use preselector pre-adjust setting
                        bool preselectorPresent = false;
                        Hashtable platformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                        // OptimizeNone becomes AutoOptimize when the platform reports
                        // SingleAttenuator as true, and OptimizeMech otherwise. A missing entry
                        // counts as false.
                        if (platformDatabase.Contains("SingleAttenuator"))
                        {
                            preselectorPresent = (bool)platformDatabase["SingleAttenuator"];
                        }

                        // Pre-adjust values not listed here leave the engine's AttenAdjustMethod
                        // as it was.
                        switch ((PreAdjustAttenMethod)m_preadjustAtten.Value)
                        {
                            case PreAdjustAttenMethod.Auto:
                                m_macMeas.AttenAdjustMethod = MAC.CarrierTrackingEngine.AdjustMethod.AutoOptimize;
                                break;
                            case PreAdjustAttenMethod.OptimizeNone:
                                if (preselectorPresent)
                                {
                                    m_macMeas.AttenAdjustMethod = MAC.CarrierTrackingEngine.AdjustMethod.AutoOptimize;
                                }
                                else
                                {
                                    m_macMeas.AttenAdjustMethod = MAC.CarrierTrackingEngine.AdjustMethod.OptimizeMech;
                                }
                                break;
                            case PreAdjustAttenMethod.OnlyOptimize:
                                m_macMeas.AttenAdjustMethod = MAC.CarrierTrackingEngine.AdjustMethod.OnlyOptimize;
                                break;
                        }
                    }

                    if (m_measType.Value.Equals(MeasType.PhaseNoise))
                    {
                        m_macMeas.MeasurementType = MAC.LogPlot.MeasType.PhaseNoise;
                    }
                    else
                    {
                        m_macMeas.MeasurementType = MAC.LogPlot.MeasType.DANL;
                        m_initialEAttenValue = ((IDoubleParameter)DataDictionary["Electrical Atten"]).Value;
                        m_initialMAttenValue = ((IDoubleParameter)DataDictionary["Mechanical Atten"]).Value;
                    }

                    // With the internal preamp on, the Low band selects the Low preamp mode and
                    // every other band selects MidHigh.
                    if (m_internalPreampOnOff.Value)
                    {
                        if (m_internalPreampBand.Value.Equals(PreampBand.Low))
                        {
                            m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.Low;
                        }
                        else
                        {
                            m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.MidHigh;
                        }
                    }
                    else
                    {
                        m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.Disable;
                    }
                }

                // For setting a secondary input attenuator
                if (InputOutputUtility.IsRfInput2SupportedByMeas(DataDictionary))
                {
                    // When the second RF input is supported, this overrides the choices above: the
                    // method becomes OnlyOptimize and overdrive is off.
                    m_macMeas.SecondInputAtten = m_secondInputAtten.Value;
                    m_macMeas.AttenAdjustMethod = MAC.CarrierTrackingEngine.AdjustMethod.OnlyOptimize;
                    m_macMeas.OverdriveMAtten = false;
                }

                m_macMeas.FftAvgNumFactor = m_fftNumFactor.Value;
                double bucketLimit = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.DisplayBucketWidthLimit).Value;
                m_macMeas.DisplayBucketWidthLimit = bucketLimit;

                // Trigger parameters
                m_macMeas.MinCarrierPower = DataDictionary.SafeGetValue<double>("MinCarrierPower");
                TriggerUtils.SetMacParameters(m_macMeas, DataDictionary);

                // Set LO Mode
                m_macMeas.StaticLoMode = (BriroDor.MAC.LogPlot.StaticLoModeType)(DataDictionary.SafeGet<IEnumParameter>(NameStrings.StaticLoMode).Value);
                m_macMeas.SignalIDEnable = DataDictionary.SafeGet<IBooleanParameter>("SigID").Value;

                m_macMeas.CombineFFTRegZeroAndOne = DataDictionary.SafeGetValue<bool>(NameStrings.CombineFftRegionZeroAndOne);
                m_macMeas.LowPassFilterState = DataDictionary.SafeGetValue<bool>(NameStrings.LowPassFilterState);
                m_macMeas.LowPassFilterMargin = DataDictionary.SafeGetValue<double>(NameStrings.LowPassFilterMargin);
                m_macMeas.LowPassFilterMode = DataDictionary.SafeGetValue<LowPassFilterMode>(NameStrings.LowPassFilterMode);
                
                m_macMeas.AmRejectionOffset = DataDictionary.SafeGetValue<double>(NameStrings.AmRejectionOffset);    

                if (PhaseNoiseLicenseUtils.IsOptionBFPLicensed)
                {
                    // Gating related parameters
                    m_macMeas.MinCarrierPower = DataDictionary.SafeGetValue<double>("MinCarrierPower");        
                    m_macMeas.IsPulseMode = DataDictionary.SafeGetValue<bool>("GateState");

                    // Trace points
                    m_macMeas.PulseMaxOffset = 1 / DataDictionary.SafeGetValue<double>("Periodic Timer Period") / 2;
                    int tracePoints = DataDictionary.SafeGetValue<int>(NameStrings.TracePointsUI);
                    // Ratio of UI trace intervals to engine trace intervals. For example, 1201 UI
                    // points against 601 engine points gives 1200 / 600 = 2.
                    m_macMeas.TracePointsMagnifyRatio = (double)(tracePoints - 1) / (double)(m_macMeas.TracePoints - 1);                   

                    // A new trace-point count rebuilds every buffer at the new size and clears all
                    // result traces. DISPLAY_POINTS is static, so the new count also changes the
                    // static index/frequency conversions for every instance.
                    if (DISPLAY_POINTS != tracePoints)
                    {
                        DISPLAY_POINTS = tracePoints;
                        ReleaseTraces();
                        PrepareTraces();

                        for (int i = 0; i < m_traceArray.Size; i++)
                        {
                            m_traceArray[i].Value = new LogPlotListValue(new double[0], m_startOffset.Value, m_stopOffset.Value, m_amRejection.Value, m_noiseFloorExtension.Value == OnOffValue.Off, m_measType.Value.Equals(MeasType.DANL));
                        }
                    }

                    // Check for incompatible trace points (ref trace length must be same use of Cancellation at ExecMeasurement)
                    if (m_macMeas.ReferenceTrace == null || m_macMeas.ReferenceTrace.Length != tracePoints)
                    {
                        // A stored reference trace of a different length is dropped, so
                        // cancellation never uses a reference trace that does not match the
                        // current point count.
                        m_macMeas.ReferenceTrace = null;
                    }
                }

                // Only with a DdsLoopLoMapping is the crossover frequency passed on. It is
                // truncated to an integer, and a value of 0 turns the optimization off.
                if( HasDdsLoopLo(DataDictionary) )
                {
                    int crossoverFreq = (int) DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.RefLockBwCrossover).Value;
                    m_macMeas.IsOptimizeExtRefLockBWType = (crossoverFreq != 0);
                    m_macMeas.ExtRefLockSwitchFreq = crossoverFreq;
                }

				// The auto-tune request has been copied to the engine above, so it is cleared and
				// applies to this one setup.
				m_autoTune.Value = false;

                _limitsHandler.ResetNumberOfLimitTracePoints();
            }//end of datalock

            // Runs outside the data lock, after every engine property has been set.
            m_macMeas.Setup();
			
            m_markerDataHandler.SpurTable.Clear();
            // Traces marked View keep their content. Every other trace is emptied, and the running
            // average is reset to double.MinValue for the new run.
            for (int i = 0; i < TRACE_NUM; i++)
            {
                if (!m_traceTypeArray[i].Value.Equals(TraceType.View))
                {
                    m_traceArray[i].Value = new LogPlotListValue(new double[0], m_startOffset.Value, m_stopOffset.Value, m_amRejection.Value, m_noiseFloorExtension.Value == OnOffValue.Off, m_measType.Value.Equals(MeasType.DANL));
                }

                for (int j = 0; j < m_avgTrace[i].Length; j++)
                {
                    m_avgTrace[i][j] = double.MinValue;
                }
            }

            for (int j = 0; j < m_tempArray.Length; j++)
            {
                m_tempArray[j] = double.MinValue;
            }

            for (int j = 0; j < m_bufferForSmoothing.Length; j++)
            {
                m_bufferForSmoothing[j] = double.MinValue;
            }

            // The spurious lists are emptied until UpdateSpuriousList refills them from the next
            // results.
            _spuriousOffsetFrequencyList.Value = new ListValue(new double[] { });
            _spuriousPowerList.Value = new ListValue(new double[] { });
            _spuriousJitterList.Value = new ListValue(new double[] { });
            _spuriousYPositionList.Value = new ListValue(new double[] { });

            // Markers are marked dirty, and results are marked not updated, until OnProcessResults
            // has real data.
            _dirtyMarker.Value = true;
            m_resultsUpdated.Value = false;
		}

        /// <summary>
        /// Clears the forced automatic-attenuation flag, publishes status bits and, if a carrier
        /// was found, writes the engine's settings back into parameters. It always pulses
        /// m_autoTuneLock at the end, found or not, so a waiting AutoTune is released.
        /// </summary>
        protected override void ExitSetup()
        {
            //Save "Attenuator AUTO to MANual" state after auto atten setting
            DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten").Value = false;

            ((IStatusBitsManager)_statusBitsManager).SetStatusBits(m_macMeas.StatusBits);

            // DANL keeps the current attenuation parameters as the new starting values. Other
            // measurement types take the engine's chosen attenuations.
            if (m_macMeas.CarrierFound)
            {
                if (m_measType.Value.Equals(MeasType.DANL))
                {
                    m_initialEAttenValue = m_elecAtten.Value;
                    m_initialMAttenValue = m_mechAtten.Value;
                }
                else
                {
                    m_initialEAttenValue = m_macMeas.ElecAtten;
                    m_initialMAttenValue = m_macMeas.MechAtten;
                }

                // The span ratio and attenuations are written with the resolver disabled. Center
                // frequency, carrier power, RBW and VBW are written after it is re-enabled, but
                // while restarts are still suppressed, so dependency rules run but cannot restart
                // the measurement.
                lock (DataObject.SyncRoot)
                {
                    // Do NOT do PLOTs from the default preset for the below parameters because 
                    // those params are newly added and those doesn't have a value stored in registry
                    m_suppressRestart = true;
                    DependencyResolver.Disable();
                    m_spanRbwRatio.Value = m_macMeas.SpanRbwRatio;

                    m_mechAtten.Value = m_macMeas.MechAtten;
                    m_elecAtten.Value = m_macMeas.ElecAtten;
                    CommonUtils.SetTotalAttenValues(DataDictionary, m_macMeas.MechAtten, m_macMeas.ElecAtten, m_macMeas.SecondInputAtten, m_centerFrequency.Value + m_stopOffset.Value);
                    DependencyResolver.Enable();

                    m_centerFrequency.Value = m_macMeas.CenterFrequency;
                    m_carrierPower.Value = m_macMeas.CarrierPower;
                    m_rbw.Value = m_macMeas.Rbw;
                    m_vbw.Value = m_macMeas.Vbw;

                    m_suppressRestart = false;
                }
            }

            // AutoTune holds this lock from before its restart until Monitor.Wait releases it, so
            // this Pulse cannot arrive before the waiter is waiting.
            lock (m_autoTuneLock)
            {
                Monitor.Pulse(m_autoTuneLock);
            }
        }

        /// <summary>
        /// A real acquisition always ends reprocessing, so the next OnProcessResults treats the
        /// data as fresh and may clear the dirty marker.
        /// </summary>
        protected override void OnAcquisition()
        {
            m_isReprocess = false;
            m_macMeas.Execute();
        }

        /// <summary>
        /// Nothing is updated when the engine found no carrier, so traces and parameters keep their
        /// previous values. Otherwise attenuations, carrier frequency and power are written back,
        /// and then the full trace range is processed as a final (non-partial) update.
        /// </summary>
        protected override void OnProcessResults()
        {
            ((IStatusBitsManager)_statusBitsManager).SetStatusBits(m_macMeas.StatusBits);

            lock (m_lock)
            {
                if (m_macMeas.CarrierFound)
                {
                    lock (DataObject.SyncRoot)
                    {
                        //Save current atten state after auto atten has been done
                        m_suppressRestart = true;

                        DependencyResolver.Disable();

                        // AutoOptimize takes both attenuations from the engine. OptimizeMech takes
                        // only the electrical one and keeps the initial mechanical value.
                        // OnlyOptimize keeps both initial values.
                        switch (m_macMeas.AttenAdjustMethod)
                        {
                            case MAC.CarrierTrackingEngine.AdjustMethod.AutoOptimize:
                                m_elecAtten.Value = m_macMeas.ElecAtten;
                                m_mechAtten.Value = m_macMeas.MechAtten;
                                break;
                            case MAC.CarrierTrackingEngine.AdjustMethod.OptimizeMech:
                                m_elecAtten.Value = m_macMeas.ElecAtten;
                                m_mechAtten.Value = m_initialMAttenValue;
                                break;
                            case MAC.CarrierTrackingEngine.AdjustMethod.OnlyOptimize:
                                m_elecAtten.Value = m_initialEAttenValue;
                                m_mechAtten.Value = m_initialMAttenValue;
                                break;
                        }

                        // A DANL run always ends with the initial attenuations, whatever the
                        // adjust method chose.
                        if (m_macMeas.MeasurementType == MAC.LogPlot.MeasType.DANL)
                        {
                            // restore the original attens for DANL
                            m_elecAtten.Value = m_initialEAttenValue;
                            m_mechAtten.Value = m_initialMAttenValue;
                        }

                        CommonUtils.SetTotalAttenValues(DataDictionary, m_mechAtten.Value, m_elecAtten.Value, m_secondInputAtten.Value, m_centerFrequency.Value + m_stopOffset.Value);

                        m_centerFrequency.Value = m_macMeas.CenterFrequency;

                        m_carrierPower.Value = m_macMeas.CarrierPower;

                        DependencyResolver.Enable();
                        m_suppressRestart = false;
                    }

                    // Update trace
                    UpdateTraces(0, m_macMeas.RawTrace.Length - 1, false);
                    
                    // Runs after the trace update, so the spur table and Y positions match the raw
                    // trace just processed.
                    UpdateSpuriousList();

                    // Update dirty marker status
                    if (!m_isReprocess)
                    {
                        // Only a real acquisition marks markers clean. Reprocessing keeps whatever
                        // dirty state is current.
                        _dirtyMarker.Value = false;
                    }

                    m_resultsUpdated.Value = true;
                }
            }
        }

        /// <summary>
        /// Builds parallel lists of offset, power and jitter from the engine's peak dictionary,
        /// relying on its Keys and Values being enumerated in the same order. It then fills the
        /// marker spur table by bucket under that table's lock.
        /// </summary>
        private void UpdateSpuriousList()
        {
            double[] offsetArray = m_macMeas.PeakOffsetFreqAndResultsDictionary.Keys.ToArray();
            double[] powerArray = m_macMeas.PeakOffsetFreqAndResultsDictionary.Values.Select(elem => elem.Power).ToArray();
            double[] jitterArray = m_macMeas.PeakOffsetFreqAndResultsDictionary.Values.Select(elem => elem.Jitter).ToArray();

            _spuriousOffsetFrequencyList.Value = new ListValue(offsetArray);
            _spuriousPowerList.Value = new ListValue(powerArray);
            _spuriousJitterList.Value = new ListValue(jitterArray);
            double[] yPosArray = new double[offsetArray.Length];

            lock (((ICollection)m_markerDataHandler.SpurTable).SyncRoot)
            {
                m_markerDataHandler.SpurTable.Clear();
                for (int i = 0; i < offsetArray.Length; i++)
                {
                    // Spurs are keyed by rounded bucket, so two spurs that round to the same
                    // bucket leave only the later power in the spur table. Both still appear in
                    // the three lists.
                    int bucketPosition = m_macMeas.GetRoundedBucketFromOffsetFreq(offsetArray[i]);
                    m_markerDataHandler.SpurTable[bucketPosition] = powerArray[i];
                    yPosArray[i] = m_macMeas.RawTrace[bucketPosition];
                }
            }

            _spuriousYPositionList.Value = new ListValue(yPosArray);

        }

        /// <summary>
        /// The engine is aborted first. The attenuation values then follow the same rules as in
        /// OnProcessResults, applied without any carrier check.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // Call MAC engine to abort
            m_macMeas.Abort();

            lock (DataObject.SyncRoot)
            {
                m_suppressRestart = true;
                DependencyResolver.Disable();
                switch (m_macMeas.AttenAdjustMethod)
                {
                    case MAC.CarrierTrackingEngine.AdjustMethod.AutoOptimize:
                        m_elecAtten.Value = m_macMeas.ElecAtten;
                        m_mechAtten.Value = m_macMeas.MechAtten;
                        break;
                    case MAC.CarrierTrackingEngine.AdjustMethod.OptimizeMech:
                        m_elecAtten.Value = m_macMeas.ElecAtten;
                        m_mechAtten.Value = m_initialMAttenValue;
                        break;
                    case MAC.CarrierTrackingEngine.AdjustMethod.OnlyOptimize:
                        m_elecAtten.Value = m_initialEAttenValue;
                        m_mechAtten.Value = m_initialMAttenValue;
                        break;
                }

                if (m_macMeas.MeasurementType == MAC.LogPlot.MeasType.DANL)
                {
                    // restore the original attens for DANL
                    m_elecAtten.Value = m_initialEAttenValue;
                    m_mechAtten.Value = m_initialMAttenValue;
                }

                CommonUtils.SetTotalAttenValues(DataDictionary, m_mechAtten.Value, m_elecAtten.Value, m_secondInputAtten.Value, m_centerFrequency.Value + m_stopOffset.Value);
                
                DependencyResolver.Enable();
                m_suppressRestart = false;
            }
        }

        /// <summary>
        /// Partial data during a sweep: the traces are redrawn from what the engine holds, without
        /// committing the average (isPartialUpdate true).
        /// </summary>
        private void OnMacNewData(object sender, EventArgs args)
        {
            // Returns without drawing while the engine has no raw trace yet.
            if (m_macMeas.RawTrace != null)
            {
                UpdateTraces(0, m_macMeas.RawTrace.Length - 1, true);
            }
        }

        /// <summary>
        /// The engine's completion only signals the state machine. Processing happens later in
        /// OnProcessResults.
        /// </summary>
        private void OnMacCompleted(object sender, EventArgs args)
        {
            SignalMeasControlEv(MeasControlEv.DataComplete);
        }

        #region Process results

        /// <summary>
        /// Create output trace in an array of XYTrace. It's the format of "CALCulate::DATA[:DATA]?" command.
        /// </summary>
        /// <param name="trace"></param>
        /// <returns></returns>
        private double[] CreateResultTrace(LogPlotListValue trace)
        {
            // Output alternates offset frequency and value. For example, index 0 gives
            // (StartOffset, value), and index 300 of a 10 Hz to 10 MHz, 601-point trace gives
            // (10000, value).
            double[] resultTrace = new double[trace.Length * 2];
            // Trace points limited to 15 significant digits (to align with 64 bit double precision)
            // Rounding frequency to 4 decimal digits so that floating point error is not introduced.
            for (int i = 0; i < trace.Length; i++)
            {
                resultTrace[i * 2] = Math.Round(ConvertIndexToFreq(trace.StartOffset, trace.StopOffset, i), 4);
                resultTrace[i * 2 + 1] = Math.Round((double)trace[i], 2);
            }

            return resultTrace;
        }

        #endregion
        /// <summary>
        /// Picks the input (averaged, raw, or a recalled Raw trace when reprocessing), applies
        /// phase-noise cancellation or undoes reference compensation, then fills each Raw or
        /// Smoothed trace slot and runs the limit check. View slots are never written here.
        /// </summary>
        private void UpdateTraces(int startIndex, int stopIndex, bool isPartialUpdate)
        {
            if (m_macMeas.RawTrace == null)
            {
                return;
            }

            // With averaging on, m_latestTrace becomes m_tempArray from TraceAverage. With
            // averaging off, it refers to the engine's RawTrace directly.
            if (!m_isReprocess)
            {
                if (AverageState.Value)
                {
                    m_latestTrace = TraceAverage(0, m_macMeas.RawTrace, startIndex, stopIndex, isPartialUpdate);
                }
                else
                {
                    m_latestTrace = m_macMeas.RawTrace;
                }
            }
            else
            {
                // It is re-process. we need to find which trace we should work on.
                int validTrace = -1;
                // The loop runs downward and keeps overwriting validTrace, so it ends holding the
                // lowest-numbered trace that is Raw and recalled.
                for (int i = TRACE_NUM - 1; i >= 0; i--)
                {
                    LogPlotListValue trace = (LogPlotListValue)m_traceArray[i].Value;
                    // take only RAW data trace loaded from saved file.
                    if (m_traceTypeArray[i].Value.Equals(TraceType.Raw) && trace.IsRecalledTrace)
                    {
                        validTrace = i;
                    }
                }

                if (validTrace != -1)
                {
                    LogPlotListValue trace = (LogPlotListValue)m_traceArray[validTrace].Value;

                    // Copies into whatever array m_latestTrace already refers to. If no recalled
                    // Raw trace exists, m_latestTrace keeps its earlier content.
                    trace.CopyTo(m_latestTrace, 0); // Copy all trace because trace may have never come through trace average
                }
            }
            
            // ---- process cancellation
            if (m_cancellation.Value)
            {
                // Cancellation is applied only to PhaseNoise. With cancellation on for DANL, or
                // with a reference trace that fails IsCancellationDoable, m_drawingTrace is not
                // refreshed in this block and keeps its previous contents.
                if (m_measType.Value.Equals(MeasType.PhaseNoise))
                {
                    m_macMeas.Threshold = m_threshold.Value;
                    LogPlotListValue refTrace = (LogPlotListValue)m_traceArray[m_refTrace.Value - 1].Value;
                    if (IsCancellationDoable(refTrace))
                    {
                        refTrace.CopyTo(m_refTraceBuffer, 0);

                        // AM compensation applies only when the plot starts below
                        // AmRejectionOffset and the reference trace was not itself taken with AM
                        // rejection. The IsAMCompensatedRefTrace flag ensures the 3.01 dB is
                        // applied or removed once, not on every pass.
                        if (m_startOffset.Value < m_macMeas.AmRejectionOffset && !refTrace.AMRejection)
                        {
                            if (m_macMeas.AMRejection && !refTrace.IsAMCompensatedRefTrace)
                            {
                                //DIF/Ref trace on, and not compensated, so compensate it.
                                for (int offsetIndex = 0; offsetIndex <= m_macMeas.GetBucketFromOffsetFreq(m_macMeas.AmRejectionOffset); offsetIndex++)
                                {
                                    // For example, if AmRejectionOffset falls in bucket 120,
                                    // buckets 0 to 120 inclusive are lowered by 3.01 dB, and a new
                                    // compensated trace value replaces the stored reference trace.
                                    m_refTraceBuffer[offsetIndex] -= GAIN_OF_AM_REJECTION;
                                }

                                refTrace = new LogPlotListValue(m_refTraceBuffer, refTrace.StartOffset, refTrace.StopOffset,
                                                                refTrace.AMRejection, refTrace.NfeEnabled,
                                                                refTrace.IsDanlTrace);
                                refTrace.IsAMCompensatedRefTrace = true;

                            }
                            else if (!m_macMeas.AMRejection && refTrace.IsAMCompensatedRefTrace)
                            {
                                //DIF/Ref trace off and compensated, so decompensate it.
                                for (int offsetIndex = 0; offsetIndex <= m_macMeas.GetBucketFromOffsetFreq(m_macMeas.AmRejectionOffset); offsetIndex++)
                                {
                                    m_refTraceBuffer[offsetIndex] += GAIN_OF_AM_REJECTION; //raise back
                                }

                                refTrace = new LogPlotListValue(m_refTraceBuffer, refTrace.StartOffset, refTrace.StopOffset,
                                                                refTrace.AMRejection, refTrace.NfeEnabled,
                                                                refTrace.IsDanlTrace);
                                refTrace.IsAMCompensatedRefTrace = false;
                            }

                            m_traceArray[m_refTrace.Value - 1].Value = refTrace;

                        }

                        // The engine receives the working buffer, not the stored trace value. It
                        // then cancels the latest trace into CancelledTrace.
                        m_macMeas.ReferenceTrace = m_refTraceBuffer;

                        m_macMeas.DoDANLCancellation(m_latestTrace);
                        if (m_macMeas.CancelledTrace != null)
                        {
                            if (m_drawingTrace == null || m_drawingTrace.Length != m_macMeas.CancelledTrace.Length)
                            {
                                m_drawingTrace = new double[m_macMeas.CancelledTrace.Length];
                            }
                            Array.Copy(m_macMeas.CancelledTrace, m_drawingTrace, m_drawingTrace.Length);
                        }
                        else
                        {
                            // A failed cancellation leaves every trace slot unchanged and also
                            // skips the limit check below.
                            return; // return if cancellation is failed
                        }
                    }
                    else
                    {
                        // A reference trace that fails IsCancellationDoable clears the engine's
                        // reference trace.
                        m_macMeas.ReferenceTrace = null;
                    }
                }
            }
            else
            {
                // With cancellation off, a reference trace left compensated is raised back by 3.01
                // dB and stored uncompensated. The latest trace is then drawn as is.
                LogPlotListValue refTrace = (LogPlotListValue)m_traceArray[m_refTrace.Value - 1].Value;

                if (refTrace.IsAMCompensatedRefTrace)
                {
                    refTrace.CopyTo(m_refTraceBuffer, 0);

                    //DIF/Ref trace off and compensated, so decompensate it.
                    for (int offsetIndex = 0; offsetIndex <= m_macMeas.GetBucketFromOffsetFreq(m_macMeas.AmRejectionOffset); offsetIndex++)
                    {
                        m_refTraceBuffer[offsetIndex] += GAIN_OF_AM_REJECTION; //raise back
                    }

                    refTrace = new LogPlotListValue(m_refTraceBuffer, refTrace.StartOffset, refTrace.StopOffset,
                                                    refTrace.AMRejection, refTrace.NfeEnabled, refTrace.IsDanlTrace);
                    refTrace.IsAMCompensatedRefTrace = false;

                    m_traceArray[m_refTrace.Value - 1].Value = refTrace;
                }

                if (m_drawingTrace == null || m_drawingTrace.Length != m_latestTrace.Length)
                {
                    m_drawingTrace = new double[m_latestTrace.Length];
                }
                Array.Copy(m_latestTrace, m_drawingTrace, m_drawingTrace.Length);
            }

            // apply smoothing and put result to each trace
            bool updateSmoothedTrace = !AverageState.Value || (AverageState.Value && AverageCounter.Value != 0); // this must be true if averaging is off
            // updateSmoothedTrace is passed to SmoothTrace as its spur-rejection switch. It is
            // true when averaging is off, or when averaging is on and the counter is non-zero.
            for (int i = 0; i < TRACE_NUM; i++)
            {
                if (m_traceTypeArray[i].Value.Equals(TraceType.Raw))
                {
                    if (m_drawingTrace != null)
                    {
                        // Raw slots receive the drawn trace, tagged with the engine's offsets, AM
                        // rejection, noise-correction and DANL state.
                        m_traceArray[i].Value = LogPlotTraceBufferManager.PackValues(m_drawingTrace, i, m_macMeas.StartOffset, m_macMeas.StopOffset, m_macMeas.AMRejection, m_macMeas.NoiseCorrections, m_macMeas.MeasurementType == MAC.LogPlot.MeasType.DANL);
                    }
                }
                else if (m_traceTypeArray[i].Value.Equals(TraceType.Smoothed))
                {
                    // LogPlot requires an exception with separate calls to SmoothTrace for spans greater than 1MHz.
                    // Because the SAT team has determined the FFT's will only be produced up to 1MHz for DD3 Bundle.
                    // The smoothing has to be a combination of FFT trace below 1MHz and sweep trace above.
                    if ((m_startOffset.Value < MaxOffsetForFfts) && (m_stopOffset.Value > MaxOffsetForFfts))
                    {
                        // When the plot spans AmRejectionOffset, the trace is smoothed in two
                        // halves split at that offset's bucket. DoSmoothing keeps each kernel on
                        // its own side, and the first half stays in m_bufferForSmoothing while the
                        // second half is written.
                        int bucketForMaxOffset = m_macMeas.GetBucketFromOffsetFreq(MaxOffsetForFfts);

                        SmoothTrace(0, bucketForMaxOffset, m_latestTrace, updateSmoothedTrace);
                        SmoothTrace(bucketForMaxOffset + 1, DISPLAY_POINTS - 1, m_latestTrace, updateSmoothedTrace);
                        
                        if (m_cancellation.Value && m_measType.Value.Equals(MeasType.PhaseNoise) && IsCancellationDoable((LogPlotListValue)m_traceArray[m_refTrace.Value - 1].Value))
                        {
                            // cancellation must be applied after smoothing
                            // ---- process cancellation
                            m_macMeas.ReferenceTrace = m_refTraceBuffer;
                            m_macMeas.DoDANLCancellation(m_bufferForSmoothing);

                            int copyLength = m_bufferForSmoothing.Length;
                            // On a partial update that has not yet reached the split offset, only
                            // the lower part of the cancelled trace is copied back into the
                            // smoothed buffer.
                            if( isPartialUpdate && m_macMeas.GetOffsetFreqFromBucket(stopIndex, 1) <= MaxOffsetForFfts )
                            {
                                copyLength = m_macMeas.GetBucketFromOffsetFreq(MaxOffsetForFfts);
                            }
                            Array.Copy(m_macMeas.CancelledTrace, m_bufferForSmoothing, copyLength);
                        }

                        m_traceArray[i].Value = LogPlotTraceBufferManager.PackValues(m_bufferForSmoothing, i, m_macMeas.StartOffset, m_macMeas.StopOffset, m_macMeas.AMRejection, m_macMeas.NoiseCorrections, m_macMeas.MeasurementType == MAC.LogPlot.MeasType.DANL);
                    }
                    else
                    {
                        SmoothTrace(0, DISPLAY_POINTS - 1, m_latestTrace, updateSmoothedTrace);

                        if (m_cancellation.Value && m_measType.Value.Equals(MeasType.PhaseNoise) && IsCancellationDoable((LogPlotListValue)m_traceArray[m_refTrace.Value - 1].Value))
                        {
                            // cancellation must be applied after smoothing
                            // ---- process cancellation
                            m_macMeas.ReferenceTrace = m_refTraceBuffer;
                            m_macMeas.DoDANLCancellation(m_bufferForSmoothing);
                            Array.Copy(m_macMeas.CancelledTrace, m_bufferForSmoothing, m_bufferForSmoothing.Length);
                        }
                        
                        m_traceArray[i].Value = LogPlotTraceBufferManager.PackValues(m_bufferForSmoothing, i, m_macMeas.StartOffset, m_macMeas.StopOffset, m_macMeas.AMRejection, m_macMeas.NoiseCorrections, m_macMeas.MeasurementType == MAC.LogPlot.MeasType.DANL);
                    }
                    
                }
            }

            // Runs on every completed pass, full or partial, except when cancellation fails.
            _limitsHandler.CheckPassFail();
        }

        /// <summary>
        /// Cancellation needs a non-empty reference trace stored as a View trace, with start and
        /// stop offsets exactly equal to the current ones. Any change to either offset disables it
        /// until a new reference trace is taken.
        /// </summary>
        public bool IsCancellationDoable(LogPlotListValue refTrace)
        {
            return refTrace.Length != 0 &&
                   m_traceTypeArray[m_refTrace.Value - 1].Value.Equals(TraceType.View) &&
                   refTrace.StartOffset == m_startOffset.Value && refTrace.StopOffset == m_stopOffset.Value;
        }

        /// <summary>
        /// trace based moving average
        /// </summary>
        /// <param name="traceNum">0-based</param>
        /// <param name="input"></param>
        /// <returns></returns>
        private double[] TraceAverage(int traceNum, double[] input, int startIndex, int stopIndex, bool isPartialUpdate)
        {
            // A partial update uses the count one higher than the current counter, without
            // committing it. Only final updates copy the result into m_avgTrace.
            int avgCount = AverageCounter.Value;

            // Copy the last average state back into the previous array in preparation for the update
            Array.Copy(m_avgTrace[traceNum], m_prevTrace, m_prevTrace.Length);

            if (isPartialUpdate)
            {
                avgCount++;
            }

            // Averaging is done on linear values. For example, -10 dB becomes 10^(-1) = 0.1 and
            // converts back to 10 * log10(0.1) = -10.
            ConvertDbmToWatt(startIndex, stopIndex, input, m_tempArray);
            Averaging.DoAverage(m_tempArray, m_prevTrace, startIndex, stopIndex, avgCount, Averaging.AverageType.Scalar);
            // Map back the outputs to avg array only on final update
            if (false == isPartialUpdate)
            {
                // The committed average changes only on a final update, so repeated partial
                // redraws within one sweep do not count as extra averages.
                Array.Copy(m_prevTrace, m_avgTrace[traceNum], m_prevTrace.Length);
            }

            ConvertWattToDBm(startIndex, stopIndex, m_prevTrace, m_tempArray);

            // Returns the shared m_tempArray, so the caller's m_latestTrace aliases it until the
            // next call overwrites it.
            return m_tempArray;
        }


        #region Smoothing

        /// <summary>
        /// Least square straight matching
        /// </summary>
        /// <param name="trace">Position x of i-th data is 'trace[i]' if isXYTrace is false, 'trace[i*2]' if isXYTrace is true </param>
        /// <param name="startBucket"></param>
        /// <param name="stopBucket"></param>
        /// <param name="isXYTrace"></param>
        /// <returns>array with two elements</returns>
        /// <remarks>
        /// az = bx + c
        /// az, bx: slope, correction value(intercept)
        /// x: frequency
        /// z: amplitude
        /// </remarks>
        private double[] DoLeastSquareMethod(double[] trace, int startBucket, int stopBucket, bool isXYTrace)
        {
            // Fits z = a*x + b by ordinary least squares and returns {a, b}. For example, the
            // points (0,1) and (1,3) give n = 2, sums x = 1, z = 4, xz = 3, xx = 1, so a =
            // (6-4)/(2-1) = 2 and b = (4-3)/1 = 1.
            double a = 0;
            double b = 0;

            double xz = 0;
            double sumX = 0;
            double sumZ = 0;
            double sumXX = 0;

            int numOfData = 0;
            // The stop index is exclusive. With isXYTrace, each index i reads the pair at
            // positions 2i and 2i+1.
            for (int i = startBucket; i < stopBucket; i++)
            {
                double x = isXYTrace ? trace[i * 2] : i;
                double z = isXYTrace ? trace[i * 2 + 1] : trace[i];

                xz += x * z;
                sumX += x;
                sumZ += z;
                sumXX += MathUtilities.Square(x);

                numOfData++;
            }
            // If all x values are equal, or only one point is used, the denominator is zero and
            // the results are NaN or infinite. SmoothTrace checks for NaN and then falls back to
            // the smoothed value.
            a = (numOfData * xz - sumX * sumZ) / (numOfData * sumXX - MathUtilities.Square(sumX));
            b = (sumXX * sumZ - xz * sumX) / (numOfData * sumXX - MathUtilities.Square(sumX));

            return new double[] { a, b };
        }

        /// <summary>
        /// smoohting
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="stopIndex"></param>
        /// <param name="trace"></param>
        /// <param name="doSpurRejection"></param>
        /// <returns></returns>
        private double[] SmoothTrace(int startIndex, int stopIndex, double[] trace, bool doSpurRejection)
        {
            // Serialized on m_lock because the output goes to the shared m_bufferForSmoothing.
            // Only indexes from startIndex to stopIndex are written, so a second call over the
            // other half keeps the first half's result.
            lock (m_lock)
            {
                // validate # of valid data point
                if (trace != null)
                {
                    // process spur rejection
                    if (doSpurRejection)
                    {
                        // The spur-rejection pass smooths a copy lightly, measures the RMS
                        // deviation from it, marks points that stand out, widens short gaps
                        // between them, and replaces each marked run with a line fitted to its
                        // neighbours. It then smooths the edited copy with the user's setting.
                        int numOfPointsWithoutClip = stopIndex - startIndex + 1;

                        // copy input to m_bufferForSpurRejection and do peak comparison
                        Array.Copy(trace, m_bufferForSpurRejection, trace.Length);

                        // The reference curve uses a fixed 10 percent kernel, independent of the
                        // user's smoothing setting, and is written into m_bufferForSmoothing.
                        DoSmoothing(startIndex, stopIndex, m_bufferForSpurRejection,
                                    SPUR_REJECTION_SMOOTHING_PCT_FOR_RERERENCE);
                        double rmsStdDev = 0;
                        for (int i = startIndex; i <= stopIndex; ++i)
                        {
                            rmsStdDev += MathUtilities.Square(m_bufferForSmoothing[i] - trace[i]);
                        }
                        // RMS deviation of the trace from the reference curve over the requested
                        // range. For example, deviations of 1, -1, 1 and -1 give sqrt(4/4) = 1.
                        rmsStdDev = Math.Sqrt(rmsStdDev / numOfPointsWithoutClip);

                        // 1. Find out indexes of points which (peak - ref_smooth) is more than k*RMSStdDev.
                        m_spurList.Clear();
                        // A point counts as a spur only when it lies more than this factor times
                        // the RMS above the reference curve. For example, with an RMS of 1 dB and
                        // a factor of 3, a point must be more than 3 dB above the curve.
                        int numOfRMS = DataDictionary.SafeGet<IIntParameter>(NameStrings.SpurRejectnFactor).Value;
                        for (int i = startIndex; i <= stopIndex; ++i)
                        {
                            if (trace[i] - m_bufferForSmoothing[i] > rmsStdDev * numOfRMS)
                            {
                                m_spurList.Add(i, i);
                            }
                        }

                        // Add terminators to spur list
                        m_spurList.Add(-1, -1);
                        // Sentinels at -1 and stopIndex+1 let spurs two or three buckets from
                        // either end be joined to the range edge by the gap filling below. They
                        // are removed again afterwards.
                        m_spurList.Add(stopIndex + 1, stopIndex + 1);

                        // 1/2: If a spur is not recorded at 1, extend spur list width to fill spur corresponding to adjacent points in the left side
                        if (m_spurList.Count > 1)
                        {
                            m_addList.Clear();
                            // A gap of 2 or 3 between neighbouring keys is filled. For example,
                            // keys 10 and 13 add 11 and 12, while keys 10 and 14 stay separate.
                            for (int i = 1; i < m_spurList.Count; ++i)
                            {
                                int index = m_spurList.Keys[i];
                                int indexPrev = m_spurList.Keys[i - 1];
                                int dif = index - indexPrev;
                                if (2 <= dif && dif <= 3)
                                {
                                        for (int j = indexPrev + 1; j < indexPrev + dif; ++j)
                                        {
                                            m_addList.Add(j);
                                        }
                                }
                            }

                            // update spur list with the extended buckets
                            foreach (var d in m_addList)
                            {
                                m_spurList.Add(d, d);
                            }
                        }
                        // remove terminators
                        m_spurList.Remove(-1);
                        // The sentinels are removed before the run scan, which therefore sees only
                        // real spur buckets.
                        m_spurList.Remove(stopIndex + 1);

                        // The copy is reset to the untouched trace, so the replacement below
                        // starts from real data rather than the reference curve.
                        Array.Copy(trace, m_bufferForSpurRejection, trace.Length);
						
                        m_spurIndexes.Clear();
                        // 2. Fill missing points using least square method and derive smoothed function in the region
                        //    using input array before spur smoothing(2 points in each side and 1 point for center).
                        int tail = -1;
                        foreach (var spurItem in m_spurList)
                        {
                            // Keys inside a run that is already handled are skipped, so each run
                            // of consecutive spur buckets is treated once.
                            if( spurItem.Key > tail )
                            {
                                // Find tail of spur.
                                tail = spurItem.Key + 1;
                                // tail ends at the first bucket after the run that is not a spur,
                                // or at stopIndex. The replacement and peak search both include
                                // tail itself.
                                tail = Math.Min(tail, stopIndex);
                                int offset = spurItem.Key;
                                double maxval = double.MinValue;
                                while (tail < stopIndex)
                                {
                                    if (m_spurList.ContainsKey(tail) == false)
                                    {
                                        break;
                                    }
                                    ++tail;
                                }

                                // Find maximum spur
                                for (int spIndex = spurItem.Key; spIndex <= tail; spIndex++)
                                {
                                    // The highest point of each run is recorded in m_spurIndexes.
                                    if (trace[spIndex] > maxval)
                                    {
                                        offset = spIndex;
                                        maxval = trace[spIndex];
                                    }
                                }

                                m_spurIndexes.Add(offset);

                                // Treat spur if is due to noise skirt.
                                m_pointsForSpurReject.Clear();

                                // if the above point find spur start(end)
                                if (spurItem.Key == startIndex)
                                {
                                    // A run starting at startIndex has no left neighbours, so only
                                    // the three points from tail onward are used for the fit.
                                    for (int i = 0; i < 3; ++i)
                                    {
                                        int index = tail + i;
                                        m_pointsForSpurReject.Add(index);
                                        m_pointsForSpurReject.Add(trace[index]);
                                    }
                                }
                                else if (tail < stopIndex)
                                {
                                    // Inside the range, up to three points before the run and up
                                    // to three from tail onward are used. Points outside the range
                                    // are dropped, so fewer than six pairs are possible.
                                    for (int i = 0; i < 3; ++i)
                                    {
                                        int index = spurItem.Key - 3 + i;
                                        if (index >= startIndex)
                                        {
                                            m_pointsForSpurReject.Add(index);
                                            m_pointsForSpurReject.Add(trace[index]);
                                        }
                                        index = tail + i;
                                        if (index <= stopIndex)
                                        {
                                            m_pointsForSpurReject.Add(index);
                                            m_pointsForSpurReject.Add(trace[index]);
                                        }
                                    }
                                }
                                // if the trace ends
                                else
                                {
                                    // A run reaching stopIndex has no right neighbours. Each of
                                    // the three left points is paired with a padded point after
                                    // the run that reuses that left point's value.
                                    for (int i = 0; i < 3; ++i)
                                    {
                                        int index = spurItem.Key - 3 + i;
                                        m_pointsForSpurReject.Add(index);
                                        m_pointsForSpurReject.Add(trace[index]);
                                        index = tail + 1 + i;
                                        m_pointsForSpurReject.Add(index);
                                        m_pointsForSpurReject.Add(m_pointsForSpurReject[m_pointsForSpurReject.Count - 2]);
                                    }
                                }

                                // Perform least square method using selected 6 
                                double[] coeff = DoLeastSquareMethod(m_pointsForSpurReject.ToArray(), 0, m_pointsForSpurReject.Count / 2, true);

                                // Save results in buffer
                                for (int i = spurItem.Key; i <= tail; ++i)
                                {
                                    // The fitted value at bucket i is capped at the reference
                                    // curve plus one RMS. If either coefficient is NaN, the
                                    // reference curve value is used instead.
                                    double value = coeff[0] * i + coeff[1];
                                    bool bError = double.IsNaN(coeff[0]) || double.IsNaN(coeff[1]);

                                    // copy m_bufferForSpurRejection in to m_bufferForSmoothing after spur rejection
                                    value = bError ? m_bufferForSmoothing[i] : Math.Min(m_bufferForSmoothing[i] + rmsStdDev, value);
                                    m_bufferForSpurRejection[i] = value;
                                }
                            }
                        }

                        // The final smoothing reads the spur-cleaned copy, and its result replaces
                        // the reference curve in m_bufferForSmoothing.
                        DoSmoothing(startIndex, stopIndex, m_bufferForSpurRejection, m_smoothing.Value);
                    }
                    else
                    {
                        DoSmoothing(startIndex, stopIndex, trace, m_smoothing.Value);
                    }

                    // Returns the shared buffer, not a copy. UpdateTraces packs it before the next
                    // call can change it.
                    return m_bufferForSmoothing;
                }
                return null;
            }
        }


        /// <summary>
        /// In:  trace
        /// Out: m_bufferForSmoothing
        /// </summary>
        /// <param name="startIndex"></param>
        /// <param name="stopIndex"></param>
        /// <param name="trace"></param>
        /// <param name="smoothingPct"></param>
        private void DoSmoothing(int startIndex, int stopIndex, double[] trace, double smoothingPct)
        {
            // The kernel is a percentage of the trace length, at least 1. For example, 601 points
            // at 10 percent gives round(60.1) = 60, at 0.5 percent gives round(3.005) = 3, and at
            // 0 percent gives 1.
            int kernelSize = (int)Math.Max(1, Math.Round((double)trace.Length * (smoothingPct / 100)));

            // correctly handle remainder
            int numOfPointsWithoutClip = stopIndex - startIndex + 1;

            // check whether log plot start offset is more that 1 MHz and stop offset is less that 1 MHz
            int minIndexToConsider = 0;
            int maxIndexToConsider = DISPLAY_POINTS - 1;
            // When the plot spans the split offset, indexes on the far side of its bucket are
            // excluded from each kernel. The bucket itself belongs to both sides.
            if (m_startOffset.Value < MaxOffsetForFfts && m_stopOffset.Value > MaxOffsetForFfts)
            {
                int bucketForMaxOffset = m_macMeas.GetBucketFromOffsetFreq(MaxOffsetForFfts);

                if (startIndex < bucketForMaxOffset)
                {
                    maxIndexToConsider = bucketForMaxOffset;
                }

                if (stopIndex > bucketForMaxOffset)
                {
                    minIndexToConsider = bucketForMaxOffset;
                }
            }

            // Points holding double.MinValue or NaN are skipped and keep their old smoothed value,
            // which is double.MinValue after OnSetup's reset.
            for (int i = startIndex; i < startIndex + numOfPointsWithoutClip; ++i)
            {
                if (trace[i] != double.MinValue && !double.IsNaN(trace[i]))
                {
                    // derive sum of values in moving average(# of data smaller than kernelsize) and obtain clipIndex for least square method
                    int n = kernelSize;
                    double sum = 0;
                    int maxIndex = 0;
                    int minIndex = DISPLAY_POINTS;
                    for (int j = 0; j < kernelSize; ++j)
                    {
                        // The window runs from i + kernelSize/2 down to i + kernelSize/2 -
                        // kernelSize + 1. For example, a kernel of 3 at i = 50 reads 51, 50 and
                        // 49, and a kernel of 60 reads 80 down to 21.
                        int index = i + kernelSize / 2 - j;
                        if (index < minIndexToConsider || index > maxIndexToConsider || trace[index] == double.MinValue)
                        {
                            --n;
                            continue;
                        }
                        if (index > maxIndex)
                        {
                            maxIndex = index;
                        }
                        if (index < minIndex)
                        {
                            minIndex = index;
                        }
                        sum += trace[index];
                    }

                    // Above 1 percent, a line is fitted to the window and evaluated at i. At 1
                    // percent or less, the plain mean of the accepted points is used.
                    if (smoothingPct > 1) // least-square line fitting when smoothing kernel size > 1 percent
                    {
                        // least square using all available points and retrieve correction value
                        double[] coeff = DoLeastSquareMethod(trace, minIndex, maxIndex, false);
                        // The fit runs from the lowest accepted index up to, but not including,
                        // the highest one.
                        m_bufferForSmoothing[i] = coeff[0] * i + coeff[1];
                    }
                    else
                    {
                        // n counts only accepted points. For example, a 3-point window with one
                        // double.MinValue neighbour averages the other two.
                        m_bufferForSmoothing[i] = sum / n;
                    }
                }
            }
        }

        #endregion
        #endregion
        #region Implementation of IFetchRetrieval Members

        /// <summary>
        /// Get the numeric value of the underlying object
        /// </summary>
        /// <param name="index">integer index specifying the result to query</param>
        /// <returns>ListValue</returns>
        public ListValue UpdateMeasReadFetchData(int index)
        {
            // Serves fetch indexes 1 to 8 as registered in the constructor. Empty traces and
            // unknown indexes answer a single NaN.
            switch (index)
            {
                // Reports seven values from the first Smoothed trace: carrier power, carrier
                // frequency, RMS phase noise in degrees and radians, RMS frequency, and the first
                // and last trace values.
                case 1:
                    double[] logPlotMeasArr = new double[7];
                    LogPlotListValue smoothTrace = null;

                    // Update logPlotMeasArr according to the first SMOOTH trace
                    for (int i = 0; i < m_traceTypeArray.Size; i++)
                    {
                        if (m_traceTypeArray[i].Value.Equals(TraceType.Smoothed))
                        {
                            smoothTrace = m_traceArray[i].Value as LogPlotListValue;
                            break;
                        }
                    }

                    if (smoothTrace != null && smoothTrace.Length != 0)
                    {
                        // Overwrites the trace's stored offsets with the engine's before the RMS
                        // integrals use them.
                        smoothTrace.StartOffset = m_macMeas.StartOffset;
                        smoothTrace.StopOffset = m_macMeas.StopOffset;

                        double rmsNoiseRadian = m_markerDataHandler.GetRMSNoiseRadianFromTrace(smoothTrace, m_macMeas.StartOffset, m_macMeas.StopOffset);
                        logPlotMeasArr[0] = Math.Round(m_carrierPower.Value, 2); // [dBm]
                        logPlotMeasArr[1] = m_centerFrequency.Value; // [Hz]
                        logPlotMeasArr[2] = rmsNoiseRadian * MathUtilities.RADIAN_TO_DEGREE; // [Deg]
                        logPlotMeasArr[3] = rmsNoiseRadian; // [Rad]
                        logPlotMeasArr[4] = m_markerDataHandler.GetRMSFreqFromTrace(smoothTrace, m_macMeas.StartOffset, m_macMeas.StopOffset); // [Hz]
                        logPlotMeasArr[5] = Math.Round((double)smoothTrace[0], 2); // [dBc]
                        // The last value is read at the engine's raw-trace length minus one, so it
                        // assumes the smoothed trace has at least that many points.
                        logPlotMeasArr[6] = Math.Round((double)smoothTrace[m_macMeas.RawTrace.Length - 1], 2); // [dBc]
                        return new ListValue(logPlotMeasArr);
                    }

                    return new ListValue(double.NaN);
                // Returns the point count of each of the three traces, with 0 for an empty trace.
                case 2:
                    double[] nrArr = new double[3];

                    nrArr[0] = m_traceArray[0].Value.Length;
                    nrArr[1] = m_traceArray[1].Value.Length;
                    nrArr[2] = m_traceArray[2].Value.Length;

                    return new ListValue(nrArr);

                // Cases 3 to 5 return trace 1, 2 or 3 as offset/value pairs from
                // CreateResultTrace.
                case 3:
                    LogPlotListValue trace1 = (LogPlotListValue)m_traceArray[0].Value;
                    if (trace1.Length != 0)
                        return new ListValue(CreateResultTrace(trace1));

                    return new ListValue(double.NaN);
                case 4:
                    LogPlotListValue trace2 = (LogPlotListValue)m_traceArray[1].Value;
                    if (trace2.Length != 0)
                        return new ListValue(CreateResultTrace(trace2));

                    return new ListValue(double.NaN);
                case 5:
                    LogPlotListValue trace3 = (LogPlotListValue)m_traceArray[2].Value;
                    if (trace3.Length != 0)
                        return new ListValue(CreateResultTrace(trace3));

                    return new ListValue(double.NaN);
                case 6:
                    // decade table: offset frequency followed by the value of each trace at that offset
                    var traceArr = new ArrayList();
                    double decadeOffset = 0;
                    int decade = 0;

                    // Rows are taken at start times 10^k, with the last row clamped to the stop
                    // offset. Each row holds the offset followed by three trace values. For
                    // example, 10 Hz to 500 kHz gives rows at 10, 100, 1e3, 1e4, 1e5 and 5e5,
                    // making 24 numbers.
                    while (decadeOffset < m_stopOffset.Value)
                    {
                        decadeOffset = m_startOffset.Value * Math.Pow(10, decade);
                        decade++;

                        if (decadeOffset > m_stopOffset.Value)
                        {
                            decadeOffset = m_stopOffset.Value;
                        }

                        traceArr.Add(decadeOffset);

                        for (int i = 0; i < TRACE_NUM; i++)
                        {
                            if (m_traceArray[i].Value.Length != 0)
                            {
                                // The offset is mapped to the nearest bucket of the current
                                // start/stop grid, not the grid stored in each trace.
                                int bucket = (int)Math.Round(ConvertFreqToIndex(m_startOffset.Value, m_stopOffset.Value, decadeOffset));
                                double val = (double)m_traceArray[i].Value[bucket];

                                // The no-data marker double.MinValue is reported as NaN. An empty
                                // trace gives NaN too.
                                if (val != double.MinValue)
                                {
                                    traceArr.Add(Math.Round(val, 2));
                                }
                                else
                                {
                                    traceArr.Add(double.NaN);
                                }
                            }
                            else
                            {
                                traceArr.Add(double.NaN);
                            }
                        }
                    }

                    double[] retArray = new double[traceArr.Count];         // convert to double array
                    traceArr.CopyTo(retArray);
                    return new ListValue(retArray);
                // Spur count, returned as a one-element list.
                case 7:
                    return new ListValue(_spuriousOffsetFrequencyList.Value.Length);
                // One row per spur: offset, power and jitter, read by index from the three
                // parallel lists.
                case 8:
                    int spurCount = _spuriousOffsetFrequencyList.Value.Length;
                    double[] spurTable = new double[spurCount * 3];
                    for (int i = 0; i < spurCount; ++i)
                    {
                        spurTable[i * 3] = (double)_spuriousOffsetFrequencyList.Value[i];
                        spurTable[i*3 + 1] = (double)_spuriousPowerList.Value[i];
                        spurTable[i*3 + 2] = (double)_spuriousJitterList.Value[i];
                    }
                    return new ListValue(spurTable);
                default:
                    return new ListValue(double.NaN);
            }
        }

        #endregion

        // CALC:DATA commands
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
        {
            // Only CALC:DATA indexes 0 to 6 are served, never in Memory or Math form, with
            // unscaled x and real data.
            xMagnifier = 1.0;
            isComplex = false;

            bool retVal;
            if (index >= 0 && index <= 6) retVal = true;
            else retVal = false;

            if (commandType == CalcDataCommandType.Memory || commandType == CalcDataCommandType.Math) retVal = false;

            return retVal;
        }

        /// <summary>
        /// Post-process
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoPostProcess(object sender, EventArgs e)
        {
            // Sets the flag before signalling, so the processing that follows sees m_isReprocess
            // as true.
            m_isReprocess = true;
            SignalMeasControlEv(MeasControlEv.Reprocess);
        }

        private void AbortAndRestart(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

        public override void AbortAndRestart()
        {
            // Besides honouring m_suppressRestart, each accepted restart marks markers dirty.
            // AutoTune, PreAdjustAttenForMinClip and the auto-tune path call the base version
            // directly, bypassing the suppression check.
            if (!m_suppressRestart)
            {
                _dirtyMarker.Value = true;
                base.AbortAndRestart();
            }
        }

        /// <summary>
        /// Used for setting single mode when auto tune, set continuous mode off here and make this as pending
        /// </summary>
        public void SetToSingleMode()
        {
            // Only acts when continuous mode is on. It then switches continuous mode off and marks
            // a restart as pending on the state machine.
            if (ContinuousMode.Value)
            {
                ContinuousMode.Value = false;
                _measSM.RestartPending = true;
            }
        }

        /// <summary>
        /// Get the startFrequency from our "Stop Offset" value,
        /// covering Freqeuncy range of interest
        /// </summary>
        /// <param name="cf">Center frequency</param>
        /// <returns>The start frequency used to setup the signal analyzer</returns>
        protected override double GetStartFrequency(double cf)
        {
            // The start frequency sits below the carrier by the smaller of the stop offset and
            // AmRejectionOffset. For example, a 1 GHz carrier, a 10 MHz stop offset and a 1 MHz
            // AM-rejection offset give 999 MHz.
            var startFreqParam = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.StopOffset);

            double offset = Math.Min(MaxOffsetForFfts, startFreqParam.Value);

            return (cf - offset);
        }

        #region Trace conversion util methods

        /// <summary>
        /// Converts dB values to linear power over the inclusive range. For example, 0 becomes 1,
        /// and -30 becomes 0.001.
        /// </summary>
        private void ConvertDbmToWatt(int startIndex, int stopIndex, double[] input, double[] output)
        {
            for (int i = startIndex; i <= stopIndex; i++)
            {
                output[i] = Math.Pow(10, input[i] / 10);
            }
        }

        /// <summary>
        /// Inverse of ConvertDbmToWatt. The inputs must be positive, since log10 of 0 is negative
        /// infinity.
        /// </summary>
        private void ConvertWattToDBm(int startIndex, int stopIndex, double[] input, double[] output)
        {
            for (int i = startIndex; i <= stopIndex; i++)
            {
                output[i] = 10 * Math.Log10(input[i]);
            }
        }

        #endregion
        // set as static but it's better to do it as just non-static methods
        public static int DISPLAY_POINTS = 601;

        /// <summary>
        /// Maps a frequency to a fractional bucket on a log grid of DISPLAY_POINTS points. For
        /// example, start 10 Hz, stop 10 MHz and freq 10 kHz gives log base 1e6 of 1e3 = 0.5, so
        /// 0.5 * 600 = 300.
        /// </summary>
        public static double ConvertFreqToIndex(double start, double stop, double freq)
        {
            return Math.Log(freq / start, stop / start) * (DISPLAY_POINTS - 1);
        }

        /// <summary>
        /// Inverse of ConvertFreqToIndex. For example, 10 * (1e6)^(300/600) = 10 * 1000 = 10 kHz.
        /// </summary>
        public static double ConvertIndexToFreq(double start, double stop, double index)
        {
            return start * Math.Pow(stop / start, index / (DISPLAY_POINTS - 1));
        }


		/// <summary>
		/// Triggered by the Optimize Mechanical Atten Range parameter wired in Initialize.
		/// </summary>
		private void adjustAtten_DataTouched(object sender, EventArgs e)
        {
            PreAdjustAttenForMinClip();
        }

        #region Trace copy/exchange PNLOG specific

        /// <summary>
        /// Delegate shapes that bind the SCPI command actions to the copy/exchange, limit file,
        /// results store and trace file handlers.
        /// </summary>
        private delegate void TraceCopyeExchangeDelegate(TraceNames source, TraceNames dest);

        private delegate void ExportImportDelegate(WhichLimit trace, string fileName);

        private delegate void MmemStorMarkerTableDelegate(string path);

        private delegate void TraceImportExportDelegate(TraceNames trace, string fileName);

        /// <summary>
        /// Takes FromTrace and ToTrace as 1-based trace numbers.
        /// </summary>
        public void CopyTrace()
        {
            lock (m_lock)
            {
                var source = ((IIntParameter)DataDictionary[NameStrings.FromTrace]).Value;
                var dest = ((IIntParameter)DataDictionary[NameStrings.ToTrace]).Value;
                CopyTrace(source, dest);
            }
        }

        private void CopyTrace(TraceNames source, TraceNames dest)
        {
            CopyTrace((int)source, (int)dest);
        }

        private void CopyTrace(int from, int to)
        {
            lock (m_lock)
            {
                // The destination becomes View, so later runs neither overwrite nor clear it.
                // Changing the trace type may also raise ValueChanged, which DoPostProcess handles
                // with a reprocess.
                m_traceTypeArray[to - 1].Value = TraceType.View;
                m_traceArray[to - 1].Value = ((LogPlotListValue)m_traceArray[from - 1].Value).Clone();
                m_resultsUpdated.Value = true;
                // Update sync root time stamps to fire EVENT
                UpdateDisplaySyncRootTimeStamp();
            }
        }

        /// <summary>
        /// Reads the trace pair the same way as CopyTrace, then swaps instead of copying.
        /// </summary>
        public void ExchangeTrace()
        {
            lock (m_lock)
            {
                var source = DataDictionary.SafeGet<IIntParameter>(NameStrings.FromTrace).Value;
                var dest = DataDictionary.SafeGet<IIntParameter>(NameStrings.ToTrace).Value;
                ExchangeTrace(source, dest);
            }
        }

        private void ExchangeTrace(TraceNames source, TraceNames dest)
        {
            ExchangeTrace((int)source, (int)dest);
        }

        private void ExchangeTrace(int from, int to)
        {
            lock (m_lock)
            {
                m_traceTypeArray[from - 1].Value = TraceType.View;
                m_traceTypeArray[to - 1].Value = TraceType.View;
                // Both sides are cloned and both trace types are set to View, so neither slot
                // shares an object with the other or is refreshed by new data.
                var source = ((LogPlotListValue)m_traceArray[from - 1].Value).Clone();
                m_traceArray[from - 1].Value = ((LogPlotListValue)m_traceArray[to - 1].Value).Clone();
                m_traceArray[to - 1].Value = source;
                m_resultsUpdated.Value = true;

                // Update sync root time stamps to fire EVENT
                UpdateDisplaySyncRootTimeStamp();
            }
        }

        /// <summary>
        /// Requests auto tune, restarts directly (skipping the suppression check), then blocks for
        /// up to 10 seconds until ExitSetup pulses. After the timeout it returns anyway.
        /// </summary>
        public void AutoTune()
        {
            lock (m_autoTuneLock)
            {
                m_autoTune.Value = true;
                _dirtyMarker.Value = true;
                base.AbortAndRestart(true);
                Monitor.Wait(m_autoTuneLock, 10 * 1000);
            }
        }

        #endregion

        /// <summary>
        /// The following six actions bind fixed 1-based trace pairs for the SCPI COPY commands. The
        /// first number is the source.
        /// </summary>
        private void Copy12()
        {
            CopyTrace(1, 2);
        }

        private void Copy13()
        {
            CopyTrace(1, 3);
        }

        private void Copy21()
        {
            CopyTrace(2, 1);
        }

        private void Copy23()
        {
            CopyTrace(2, 3);
        }

        private void Copy31()
        {
            CopyTrace(3, 1);
        }

        private void Copy32()
        {
            CopyTrace(3, 2);
        }

        /// <summary>
        /// Fixed pairs for the SCPI SWAP commands. Swapping is symmetric, so 12 and 21 have the
        /// same effect.
        /// </summary>
        private void Exchange12()
        {
            ExchangeTrace(1, 2);
        }

        private void Exchange13()
        {
            ExchangeTrace(1, 3);
        }

        private void Exchange21()
        {
            ExchangeTrace(2, 1);
        }

        private void Exchange23()
        {
            ExchangeTrace(2, 3);
        }

        private void Exchange31()
        {
            ExchangeTrace(3, 1);
        }

        private void Exchange32()
        {
            ExchangeTrace(3, 2);
        }

        /// <summary>
        /// Each filtering action sets only the Filtering parameter.
        /// </summary>
        private void FilteringLittle()
        {
            DataDictionary.SafeGet<IEnumParameter>(NameStrings.Filtering).Value = Filtering.Little;
        }

        private void FilteringMax()
        {
            DataDictionary.SafeGet<IEnumParameter>(NameStrings.Filtering).Value = Filtering.Maximum;
        }

        private void FilteringMedium()
        {
            DataDictionary.SafeGet<IEnumParameter>(NameStrings.Filtering).Value = Filtering.Medium;
        }

        private void FilteringNone()
        {
            DataDictionary.SafeGet<IEnumParameter>(NameStrings.Filtering).Value = Filtering.None;
        }

        /// <summary>
        /// Forces automatic attenuation optimization for the next setup. ExitSetup, and
        /// PrepareResources, set the flag back to false.
        /// </summary>
        public void PreAdjustAttenForMinClip()
        {
            //Set "Attenuator AUTO to MANual" to auto when the atten parameters are changed in SA and execute auto measurement
            DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten").Value = true;
			
            _dirtyMarker.Value = true;
            base.AbortAndRestart(true);
        }

        /// <summary>
        /// Switches every marker off through the marker handler.
        /// </summary>
        public void MarkerAOff()
        {
            MarkerDataHandler.MarkerAllOff();
        }

		/// <summary>
        /// Event handler for Diagnostic Data Acquisition parameter events (uses Meas physics properties set here to drive Mac correctly)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            // The event arguments must be EventArgsDiagAcq, or the cast throws. The new physics
            // settings take effect through the restart that follows.
            EventArgsDiagAcq diagAcqArgs = (EventArgsDiagAcq)e;

            // Use measuremetn physics properties to drive Mac
            m_macMeas.PhysicsLocationType = diagAcqArgs.PhysicsSourceLocationType;
            m_macMeas.PhysicsSourceLocation = diagAcqArgs.PhysicsSourceLocation;
            m_macMeas.PhysicsSimulationType = diagAcqArgs.SimulationType;

            // Goes through the override, so the restart is skipped while m_suppressRestart is set.
            AbortAndRestart();
        }

        #region Trace convert work for recall

        /// <summary>
        /// Adapts recalled state before it is applied. Start/Stop Frequency entries are renamed to
        /// the offset names, and numeric YRefPosition values 1 and 2 become 5 and 10. Any other
        /// value is left unchanged.
        /// </summary>
        public override void RecallingState(Hashtable data)
        {
            SwapKey(data, "Start Frequency", NameStrings.StartOffset);
            SwapKey(data, "Stop Frequency", NameStrings.StopOffset);
            if (data.Contains("YRefPosition"))
            {
                // convert YRefPosition type because there are no integers in there for PN Logplot y-axis types
                int val = 0;
                // Only values that parse as an integer are converted.
                if (int.TryParse(data["YRefPosition"].ToString(), out val))
                {
                    if (val == 1) //for decade
                    {
                        data["YRefPosition"] = 5;
                    }
                    else if (val == 2) // for fixed
                    {
                        data["YRefPosition"] = 10;
                    }
                }
            }
        }

        /// <summary>
        /// When both keys exist, the old value overwrites the new one, and the old key is removed.
        /// </summary>
        private void SwapKey(Hashtable data, string oldKey, string newKey)
        {
            if (data.Contains(oldKey))
            {
                data[newKey] = data[oldKey];
                data.Remove(oldKey);
            }
        }
        #endregion
        
        /// <summary>
        /// Writes every FFT region and then every sweep region to a fixed text file, numbering them
        /// in one sequence. For example, two FFT regions and one sweep region are written as
        /// Region:1(FFT), Region:2(FFT) and Region:3(Sweep).
        /// </summary>
        private void CreateDiagAcqParamQuery()
        {
            string filePath = @"C:\temp\LogPlotAcqParam.txt";
            FileMode fileMode;

            // An existing file is truncated and a missing one is created, so each query replaces
            // the previous file.
            if (File.Exists(filePath))
            {
                fileMode = FileMode.Truncate;
            }
            else
            {
                fileMode = FileMode.Create;
            }

            using (Stream stream = File.Open(filePath, fileMode))
            using (StreamWriter writer = new StreamWriter(stream))
            {
                // The region number is not reset between the two lists.
                int regionNum = 1;
                if (m_macMeas.IqAcqConditionList.Count != 0)
                {
                    foreach (var acqCondition in m_macMeas.IqAcqConditionList)
                    {
                        writer.WriteLine("Region:" + regionNum + "(FFT)");
                        writer.Write(acqCondition);
                        writer.Write(", RegionStartFreq:" + (m_macMeas.GetOffsetFreqFromBucket(acqCondition.StartBucket, 1)));
                        writer.WriteLine(", RegionStopFreq:" + (m_macMeas.GetOffsetFreqFromBucket(acqCondition.StopBucket, 1)));
                        regionNum++;
                    }
                }

                if (m_macMeas.SweepAcqConditionList.Count != 0)
                {
                    foreach (var acqCondition in m_macMeas.SweepAcqConditionList)
                    {
                        writer.WriteLine("Region:" + regionNum + "(Sweep)");
                        writer.Write(acqCondition);
                        writer.Write(", RegionStartFreq:" + (m_macMeas.GetOffsetFreqFromBucket(acqCondition.StartBucket, 1)));
                        writer.WriteLine(", RegionStopFreq:" + (m_macMeas.GetOffsetFreqFromBucket(acqCondition.StopBucket, 1)));
                        regionNum++;
                    }
                }
            }
        }

		/// <summary>
		/// After being swapped in, the valid microwave-path settings are refreshed from the
		/// platform's implemented paths.
		/// </summary>
		protected override void SwappedIn()
        {
            base.SwappedIn();

			Hashtable implmentedMicrowavePath = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, implmentedMicrowavePath);
        }

        /// <summary>
        /// Rounds to significant digits. For example, 12345 with 3 digits gives exponent 4, then
        /// 1.2345 rounded to 1.23, then 12300. Zero returns zero, because log10(0) is undefined.
        /// </summary>
        public static double RoundValue(double val, int significantDigits)
        {
            if (val == 0d)
            {
                return 0d;
            }

            // The exponent is taken from the absolute value, so negative inputs round the same
            // way. For example, -0.004567 with 2 digits gives -0.0046.
            double e = Math.Floor(Math.Log10(Math.Abs(val)));
            double tens = Math.Pow(10, e);
            return Math.Round(val/tens, significantDigits - 1)*tens;
        }

        /// <summary>
        /// True only when the platform database's LOMapping entry is a DdsLoopLoMapping. OnSetup
        /// uses this to decide whether the reference-lock crossover is passed to the engine.
        /// </summary>
        public static bool HasDdsLoopLo( IDataDictionary data )
        {
            Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            return platformDatabase["LOMapping"] is DdsLoopLoMapping;
        }
    }
}
