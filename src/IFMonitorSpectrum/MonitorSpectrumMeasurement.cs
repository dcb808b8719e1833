/*
 * Runs an IF-mode monitor-spectrum measurement. It pushes data-dictionary parameters into a MAC
 * measurement object, runs it, and turns the results into bargraph detector powers and three
 * display traces. Each trace can be normal, max hold, min hold or averaged. Initialize, called by
 * the constructor, builds state factories, event handlers, dependency infos and serializers.
 * ConstructRelationWithMac must run next to create the MAC object, results generator and setup
 * assistant that the state handlers use. The state machine then calls OnSetup, OnAcquisition and
 * OnProcessResults in turn. A blocking measure-at-center-frequency path reuses the same MAC and
 * waits on an AutoResetEvent.
 */
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.Types;
using Agilent.SAPhysics;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using Agilent.Physics;
using BriroDor.Measurements.VSA;
using CoupleType = BriroDor.Types.CoupleType;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    using TraceType = BriroDor.Types.TraceType;
	/// <summary>
	/// Measurement class that also serves as the IBWCC and IEMIMeasurement implementation, so other
	/// EMI code can reach its spans, limits, markers and traces through those interfaces.
	/// </summary>
	public class MonitorSpectrumMeasurement : MeasurementBase, IBWCC, IEMIMeasurement
	{
		#region Interfaces
		/// <summary>
		/// Built in CreateDataObjects over the same data dictionary as the limit parameters.
		/// </summary>
		public EmiLimitUiFunctionality EmiLimitUiFunctionality { get; set; }
		#endregion

		#region Delegates
		/// <summary>
		/// Signature bound to the SCPI COPY node by AddScpi; both arguments are 1-based trace enum
		/// values that CopyTrace turns into 0-based indexes.
		/// </summary>
		private delegate void TraceCopyExchangeDelegate(MarkerTraceEnum source, MarkerTraceEnum dest);
		#endregion

		#region Constants, Events

		// Data Events			
		public event EventHandler ResultsChanged;
		#endregion

		#region Attributes
		/// <summary>
		/// Sizes every per-trace array below; indexes 0 to 2 are the main trace and the two
		/// auxiliary traces, and the same count is reused to walk the three measure-at-CF
		/// detectors.
		/// </summary>
		public const int TRACE_NUM = 3;    // 1xMain trace + 2xAux trace (2 attributes TraceData and CopyTrace)
		/// <summary>
		/// Three bargraph detectors; UpdateResult needs the MAC Tvector result to hold at least 3 +
		/// 3 + 1 = 7 values before it reads any of them.
		/// </summary>
		public static readonly int BARGRAPH_NUM = 3;    // 1 xMain graph + 2xAux graph (without Avg)
		/// <summary>
		/// Point limit handed to ResultsGenerator in ConstructRelationWithMac; 4194304 is 4 * 1024
		/// * 1024.
		/// </summary>
		public const int ACQ_POINTS_MEM_LIMIT = 4194304;
		public static readonly int MARKER_NUM = 12;
		public static readonly int MAX_ZOOM_NUM = 5;
		/// <summary>
		/// Capacity of each spectrum trace segment allocated in OnAllocateArraySegments; the usable
		/// length is set later by Resize.
		/// </summary>
		public const int MaxTracePts = 4096;
		/// <summary>
		/// Length PrepareResources gives each current trace, filled with -1000, so a display or
		/// query before the first sweep still sees data.
		/// </summary>
		public const int TRACE_POINTS = 2001;
		/// <summary>
		/// Capacity of the full-scan arrays: 4 * 1000 * 1000 + 1 = 4,000,001 points.
		/// </summary>
		public const int MAX_TRACE_POINT_FS = (1000 * 1000 * 4) + 1;
		/// <summary>
		/// Only read and written through the AttenCounter property in this class.
		/// </summary>
		private int m_attenCounter = 0;
		/// <summary>
		/// Set by OnMacOverload so one overload is handled once per setup; OnSetup clears it, and
		/// ProcessAutorange does nothing while it is true.
		/// </summary>
		private bool m_isMacOverload = false;
		/// <summary>
		/// Counts autorange rounds in which the signal stayed well below the collected peak;
		/// attenuation is lowered or the preamp enabled only after enough such rounds.
		/// </summary>
		private int m_noOverloadCounter = 0;
		private IBooleanParameter m_meterAutoRange;
		private IBooleanParameter m_meterAutoPreamp;
		private IBooleanParameter m_meterMinAtten;
		/// <summary>
		/// Largest bargraph value seen during the peak-collection rounds; OnMacOverload resets it
		/// to -999 so a fresh peak is gathered after restart.
		/// </summary>
		private double m_autorangeUpPeak;
		/// <summary>
		/// Peak-collection rounds done so far; only OnMacOverload resets it, so once it reaches the
		/// wait round the collected peak stays fixed.
		/// </summary>
		private int m_autorangeUpPeakCounter = 0;
		/// <summary>
		/// Both wait-round counts are recomputed from the measurement time on every
		/// ProcessAutorange call.
		/// </summary>
		private int m_overloadWaitRound;
		private int m_autorangeUpPeakWaitRound;		

		private IBooleanParameter m_preampState;
		private IEnumParameter    m_preampBand;

		/// <summary>
		/// OnSetup locks this and then calls SetupParametersToMac, which locks DataObject.SyncRoot;
		/// a C# lock is reentrant on the same thread, so the nesting cannot block itself.
		/// </summary>
		private object m_stateLock = DataObject.SyncRoot;

		/// <summary>
		/// Null until ConstructRelationWithMac creates it; AbortAndRestart, the state handlers and
		/// the setup assistant all dereference it.
		/// </summary>
		private MonitorSpectrumIFMode m_macMeas;
		/// <summary>
		/// Holds an ordered list of parameter-copy operations for the MAC; Run is called before
		/// every MAC Setup in OnSetup and DoMeasAtCf.
		/// </summary>
		private SetupAssistant m_setupAssistant;

		// Result Controllers
		private ResultsGenerator m_resultsGenerator;

		// Measurement State Controllers
		private bool m_restartPendingState = false;
		private IBooleanParameter m_cont;	// additinal attribute from where CONT will be read

		// thread sync objects
		private volatile bool m_resultsUpdated;

		// Scpi Tree
		private ScpiTree m_scpiTree;
		// State factories
		private IMessageService m_messageService;
		/// <summary>
		/// These factories stay in fields because AddScpi connects them to the SCPI tree after the
		/// StateFactoryManager that registered them has been disposed.
		/// </summary>
		private MeasSetupStateFactory m_measSetupStateFactory;
		private FrequencyStateFactory m_frequencyStateFactory;
		private MarkerStateFactory m_markerStateFactory;
		private ResultsStateFactory m_resultStateFactory;
		private EmiLimitsStateFactory m_limitStateFactory;
		private MeasAtCfStateFactory m_measAtCfStateFactory;

		// Parameters ----------------------------------------------------------
		private IFrequencyParameter m_centerFrequency;
		/// <summary>
		/// User-facing center frequency: a change rebuilds all limit lines, and its value is
		/// recorded as the frequency of each new bargraph maximum.
		/// </summary>
		private IFrequencyParameter m_centerFrequencyUI;
		private IFrequencyParameter m_span;
		/// <summary>
		/// Its UpdateDiagAcqData event points the MAC at another data source and restarts the
		/// measurement.
		/// </summary>
		protected ParamGroupDiagAcq m_DiagParamGroup;
		/// <summary>
		/// Set to 0 on abort-and-restart and on resource release so the display leaves any expanded
		/// zoom.
		/// </summary>
		private IIntParameter m_markerZoomNum;

		// Marker vars
		private MarkerDataHandler m_markerDataHandler;

		/// <summary>
		/// One element per bargraph detector; maxima are reset to -1000 by DoResetMaxPower and set
		/// to NaN while a detector is disabled.
		/// </summary>
		private IAmplitudeParameterArray m_maxPower;
		private IFrequencyParameterArray m_maxPowerFreq;
		private IAmplitudeParameterArray m_currPower;
		/// <summary>
		/// Second set of bargraph values, taken from the upper half of the Tvector result or
		/// mirrored from the main powers.
		/// </summary>
		private IAmplitudeParameterArray m_maxBarPower;
		private IAmplitudeParameterArray m_currBarPower;

		/// <summary>
		/// Unit that UpdateMeasReadFetchData converts every dBm value into before returning it.
		/// </summary>
		private IAmplitudeUnitParameter m_yUnit;
		/// <summary>
		/// When true, detector powers, trace values and measure-at-CF values are converted to
		/// per-MHz values using an RBW.
		/// </summary>
		private IBooleanParameter _perMHzState;
		
		/// <summary>
		/// RBW used for per-MHz conversion of bargraph and measure-at-CF values.
		/// </summary>
		private IFrequencyParameter _metersRbw;
		/// <summary>
		/// Set by UpdateResult from the MAC FFT RBW, or to NaN when results are too short.
		/// </summary>
		private ITimeParameter m_captureTime;


		/// <summary>
		/// One frequency axis shared by all three traces; GetMacResults refills it, and
		/// UpdateMeasReadFetchData pairs it with each trace.
		/// </summary>
		private Agilent.Common.MemoryManager.ArraySegmentEx<double> m_traceX = new Agilent.Common.MemoryManager.ArraySegmentEx<double>();
		/// <summary>
		/// Displayed copy of each trace; CopyTrace copies between these.
		/// </summary>
		private Agilent.Common.MemoryManager.ArraySegmentEx<float>[] m_traceY = new Agilent.Common.MemoryManager.ArraySegmentEx<float>[TRACE_NUM];
		/// <summary>
		/// Latest raw result per trace as returned by GetMacResults, before hold or averaging is
		/// applied.
		/// </summary>
		private Agilent.Common.MemoryManager.ArraySegmentEx<float>[] m_traceYCurrent = new Agilent.Common.MemoryManager.ArraySegmentEx<float>[TRACE_NUM];
		/// <summary>
		/// Running accumulator per trace for max hold, min hold and averaging, in dBm or in linear
		/// units depending on the average type.
		/// </summary>
		private Agilent.Common.MemoryManager.ArraySegmentEx<float>[] m_traceYPrevious = new Agilent.Common.MemoryManager.ArraySegmentEx<float>[TRACE_NUM];
		private Agilent.Common.MemoryManager.ArraySegmentEx<float>[] m_traceYAvg = new Agilent.Common.MemoryManager.ArraySegmentEx<float>[TRACE_NUM];
		/// <summary>
		/// Scratch buffer holding linear power or voltage values during power and voltage
		/// averaging.
		/// </summary>
		private Agilent.Common.MemoryManager.ArraySegmentEx<float>[] m_traceYTmp = new Agilent.Common.MemoryManager.ArraySegmentEx<float>[TRACE_NUM];
			/// <summary>
			/// Per-trace mode read by UpdateTracesAccordingToTraceType to choose normal, max hold,
			/// min hold or average.
			/// </summary>
			private IEnumParameterArray m_traceTypeArray;
		private SAListParameter<double> m_traceXVector;
		private SAListParameterArray<float> m_traceYVector;
		/// <summary>
		/// Per-trace flag for whether each sweep writes new data into the trace; CopyTrace clears
		/// it on the destination so the copy is kept.
		/// </summary>
		private IBooleanParameterArray m_traceUpdate;
		/// <summary>
		/// Toggled false then true in several places purely to force a display refresh.
		/// </summary>
		private IBooleanParameterArray m_traceDisplay;
		/// <summary>
		/// Set to 3 on a center-frequency change and decremented once per OnProcessResults. While
		/// it is above 0, traces are not marked as updated once, so hold and averaging restart. At
		/// 1 the sweep engine is set up again.
		/// </summary>
		private int m_traceUpdateCounterForCF = 0;

		private IEnumParameter m_averageType;
		private IAmplitudeParameter m_maxRefLevel;
		/// <summary>
		/// Mechanical attenuation that OnMacOverload raises and ProcessAutorange lowers.
		/// </summary>
		private IRelativeAmplitudeParameter m_atten;

		/// <summary>
		/// Full-scan axis and traces copied from the parent application in PrepareResources when
		/// its full-scan data is valid.
		/// </summary>
		private Agilent.Common.MemoryManager.ArraySegmentEx<double> m_FSTraceX = new Agilent.Common.MemoryManager.ArraySegmentEx<double>();
		private Agilent.Common.MemoryManager.ArraySegmentEx<float>[] m_FSSpectrumTraceArray = new Agilent.Common.MemoryManager.ArraySegmentEx<float>[TRACE_NUM];

		//Bargraph
		// Note: bargraph full span external gain
		protected IRelativeAmplitudeParameter m_extGainPreamp;
		// Note: bargraph sweep span external gain
		protected IRelativeAmplitudeParameter m_extGainMS;
		// Note: bargraph between full span and sweep 
		protected IRelativeAmplitudeParameter m_extGainBTS;
		// Note: bargraph external gain selection
		protected IEnumParameter m_extGainValueSelection;

		/// <summary>
		/// A change resets the bargraph maxima and restarts, since results taken before the
		/// adjustment are no longer comparable.
		/// </summary>
		private IFrequencyParameter m_preselAdjust;

		private PreselectorParamEvents _preselectorEvents;
		private TriggerParamEvents _triggerParamEvents;
		/// <summary>
		/// Handed to the MAC in ConstructRelationWithMac.
		/// </summary>
		private Hashtable m_platformDatabase; 

		/// <summary>
		/// False means the next result for that trace seeds it fresh instead of combining with held
		/// or averaged data. OnSetup and ResetTraceStateWhenCFChanged clear it for updating traces;
		/// OnProcessResults sets it once the CF counter is 0.
		/// </summary>
		private bool[] m_traceUpdatedOnce =
		{ 
			false,  //"Main TraceData"
			false,  //"Aux TraceData1"
			false   //"Aux TraceData2"
		};

		/// <summary>
		/// Guards Dispose so the MAC and base are disposed only once.
		/// </summary>
		private bool _disposed;

		/// <summary>
		/// Count of enabled detectors from CalculateNumDetectors; the MAC is given at least 1 and
		/// ProcessAutorange scans this many entries.
		/// </summary>
		private int m_numDetectors;
		/// <summary>
		/// The first m_numDetectors entries hold the indexes of enabled detectors in order; later
		/// entries keep whatever an earlier call stored, starting at 0.
		/// </summary>
		private int[] m_activeDetectorIdx = new int[TRACE_NUM];
		private IEnumParameterArray m_detectorMode;
		private IBooleanParameterArray m_detectorState;

		/// <summary>
		/// Parent cast to ApplicationBase and passed to the signal list handler.
		/// </summary>
		private ApplicationBase m_app;
		/// <summary>
		/// Created in ConstructRelationWithMac with the MAC's amplitude correction handler;
		/// ClearListAndRestart empties it.
		/// </summary>
		private SignalListDataHandler m_signalListDataHandler;

		// Limits
		private MonitorSpectrumLimitHandler m_limitHandler;
		/// <summary>
		/// Each limit parameter array has one element per limit; InitEventHandlers subscribes
		/// element by element, and each handler finds its index with FindIndex on the sender.
		/// </summary>
		private IBooleanParameterArray m_limitDisplay;
		private IIntParameterArray m_limitTrace;
		private IListParameterArray m_limitUpper;
		private IListParameterArray m_limitX;
		private IBooleanParameterArray m_limitMarginState;
		private IRelativeAmplitudeParameterArray m_limitMarginVal;
		private IBooleanParameterArray m_limitRelToCF;
		private IBooleanParameterArray m_limitRelToRL;
		private IDoubleParameterArray m_limitXOffset;
		private IDoubleParameterArray m_limitYOffset;
		private IEnumParameterArray m_limitAmptdInterpolate;
		private IEnumParameterArray m_limitControlInterpolate;
		/// <summary>
		/// Reference level copied into every limit's RL by RefLevel_ValueChanged.
		/// </summary>
		private IAmplitudeParameter m_relLevel;
		/// <summary>
		/// Its value is passed straight to the limit handler's TestLimits.
		/// </summary>
		private IBooleanParameter m_testLimits;

		// Profiling
		private IBooleanParameter m_profiling;
		/// <summary>
		/// Times OnSetup, OnAcquisition, OnProcessResults and OnAbort when Profiling is on; each
		/// elapsed time is appended to the file at m_fileName.
		/// </summary>
		private Stopwatch m_stopWatch;
		private string m_fileName;

		// LISN
		private IEnumParameter m_lisnType;
		/// <summary>
		/// When the LISN type is not Off, DoMeasAtCf copies the port line and protective-earth
		/// setting into the measure-at-CF result parameters.
		/// </summary>
		private IEnumParameter m_userPortLine;
		private IEnumParameter m_lisnPEarth;
		private IBooleanParameter prescan_HighPassFilterMode;
		/// <summary>
		/// Copied into the MAC SetupOnly flag at the end of SetupParametersToMac, then cleared
		/// after MAC Setup in OnSetup and DoMeasAtCf, so it applies to a single setup.
		/// </summary>
		private IBooleanParameter m_setupOnly;

		// Measure at center frequency
		private IBooleanParameter m_macfWindow;
		/// <summary>
		/// Frequency shown for the last measure-at-CF result; DoMeasAtCf sets it from the center
		/// frequency.
		/// </summary>
		private IFrequencyParameter m_macfFreq;
		/// <summary>
		/// Measure-at-CF arrays are indexed by detector 0 to 2; -999 in a value or delta means no
		/// result.
		/// </summary>
		private IEnumParameterArray m_macfDetType;
		private IAmplitudeParameterArray m_macfDetValue;
		private IRelativeAmplitudeParameterArray m_macfDetDelta;
		private IIntParameterArray m_macfDetLLine;
		private IEnumParameter m_macfPhase;
		private IEnumParameter m_macfPE;
		/// <summary>
		/// Longest dwell among non-Off measure-at-CF detectors, used as the MAC sweep time; stays
		/// -999 if every detector is Off.
		/// </summary>
		private double longestDwellTime = -999;
		/// <summary>
		/// DoMeasAtCf waits on this; OnMacCompleted sets it once valid detector values are stored,
		/// and OnAbort sets it when a measure-at-CF run is aborted.
		/// </summary>
		private AutoResetEvent m_macfAutoReset = new AutoResetEvent(false);
		/// <summary>
		/// Set by OnIdle in single mode after aborting acquisition; OnReady consumes it and calls
		/// acquisition Setup when averaging is on.
		/// </summary>
		private bool m_forcePhysicsAbort;
		/// <summary>
		/// True only while DoMeasAtCf is running; it makes OnMacCompleted store detector values
		/// instead of signalling sweep completion, and makes OnAbort release the waiting thread.
		/// </summary>
		private bool m_isMacf;
		/// <summary>
		/// Created in the constructor after Initialize, because its callback is attached to the
		/// factory that Initialize creates.
		/// </summary>
		private MeasAtCf m_measAtCf;
		#endregion

		#region Properties
		/// <summary>
		/// Exposes the MAC object; null until ConstructRelationWithMac runs.
		/// </summary>
		public MonitorSpectrumIFMode MonitorSpectrumIFModeMac
		{
			get
			{
				return m_macMeas;
			}
		}

		/// <summary>
		/// Backed by a volatile field because OnProcessResults sets it while other threads read it;
		/// nothing here sets it back to false.
		/// </summary>
		public bool ResultsUpdated
		{
			get { return m_resultsUpdated; }
			set { m_resultsUpdated = value; }
		}

		/// <summary>
		/// Same object as DisplaySyncRoot; OnProcessResults holds it while updating traces, and
		/// SetSerializer hands it to the trace serializer.
		/// </summary>
		public object SyncRoot
		{
			get { return DisplaySyncRoot; }
		}

		public int AttenCounter
		{
			get { return m_attenCounter; }
			set { m_attenCounter = value; }
		}

		/// <summary>
		/// Read and cleared by the autorange logic; exposed so other code can inspect the overload
		/// latch.
		/// </summary>
		public bool IsMacOverload
		{
			get { return m_isMacOverload; }
			set { m_isMacOverload = value; }
		}
		public MarkerDataHandler MarkerDataHandler
		{
			get { return m_markerDataHandler; }
		}
		public SignalListDataHandler SignalListDataHandler
		{
			get { return m_signalListDataHandler; }
		}
		/// <summary>
		/// Six-entry limit handler built in CreateDataObjects; the Get* helpers below index it by
		/// limit number 0 to 5.
		/// </summary>
		public MonitorSpectrumLimitHandler LimitHandler
		{
			get { return m_limitHandler; }
			set { m_limitHandler = value; }
		}
		/// <summary>
		/// Created in CreateDataObjects; its MeasureAtCf callback is wired in the constructor.
		/// </summary>
		public MeasAtCfStateFactory MeasAtCfStateFactory
		{
			get { return m_measAtCfStateFactory; }
			set { m_measAtCfStateFactory = value; }
		}
		#endregion

		#region Constructor(s) & Initialization methods
		/// <summary>
		/// Constructor for the monitor spectrum measurement
		/// </summary>
		/// <param name="name">name of the measurement</param>
		/// <param name="parent">reference to the creating instance of the measurement</param>
		/// <param name="measConfig">doesn't support anymore</param>
        public MonitorSpectrumMeasurement(string name, IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base(name, parent, measConfig)
		{
			// Names are set before Initialize because CreateDataObjects passes ScpiName into many
			// factories.
			ScpiName = name;
			DisplayName = "Monitor|Spectrum|(IF Mode)";
			HelpContext = 47500;

			// Get application reference
            m_app = parent as ApplicationBase;
			m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

			// initializes TraceState block with default traces.
			Initialize();

			// Must follow Initialize, since m_measAtCfStateFactory is created there; the factory's
			// MeasureAtCf callback then runs MeasAtCf.Execute.
			m_measAtCf = new MeasAtCf(this);
			m_measAtCfStateFactory.MeasureAtCf.CallbackDelegate = new MeasAtCf.DoMeasAtCfDelegate(m_measAtCf.Execute);
			
			// Marks the marker display dirty so markers are redrawn on the first results.
			_dirtyMarker.Value = true;

			m_stopWatch = new Stopwatch();
			// Output file for profiling times; each profiled handler creates it if missing and
			// appends to it.
			m_fileName = @"C:\temp\EMCMonitorSpectrumProfile_Meas.txt";
		}

		/// <summary>
		/// Disposes the MAC only on the disposing path, clears the reference on both paths, then
		/// lets the base class finish.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// A second call returns at once, so the MAC is never disposed twice.
			if (_disposed) return;

			if (disposing)
			{
				if (m_macMeas != null)
				{
					m_macMeas.Dispose();
				}
			}
			// Cleared even when not disposing, so later code sees null instead of a disposed
			// object.
			m_macMeas = null;

			base.Dispose(disposing);
			_disposed = true;
		}

		/// <summary>
		/// Order matters: the base creates the average parameters adjusted here, CreateDataObjects
		/// fetches the parameters that InitEventHandlers subscribes to, and InitDependencyResolver
		/// adds its dependency infos before calling Init.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			_viewAdapter.InitializeDisplayTitle("Monitor Spectrum",
				MeasurementViewAdapter.DisplayTitleScpi.IncludeDisplayTitleInterface);


			// Average count ranges 1 to 10000, defaults to 10 and steps by 1 for both keys and the
			// knob, at 48 ticks per revolution.
			_averageNumber.MaxValue = 10000;
			_averageNumber.MinValue = 1;
			_averageNumber.DefaultValue = 10;
			_averageNumber.RpgProvider = new ConstantStepProvider(1.0);
			_averageNumber.StepProvider = new ConstantStepProvider(1.0);
			_averageNumber.RpgTicksPerRevolution = 48;

			// Exposes the average count under the same SCPI path for both setting and querying.
			ScpiExtender.SetScpiCommand(_averageNumber, "[:SENSe]:MONitor:AVERage:COUNt");
			ScpiExtender.SetScpiQuery(_averageNumber, "[:SENSe]:MONitor:AVERage:COUNt");

			// The running counter can never exceed the largest allowed average count.
			_averageCounter.MaxValue = _averageNumber.MaxValue;
			_averageCounter.SaveRecallType = 2;
			
			//objects that were formerly in measurement parameters dictionary
			CreateDataObjects();
			// Runs after CreateDataObjects because every handler added here needs a parameter
			// field that CreateDataObjects filled.
			InitEventHandlers();
			InitDependencyResolver();
			AddNonClippingForSaveRecall();
			SetSerializer();
		}

		/// <summary>
		/// Registers every state factory in a StateFactoryManager over DataDictionary and
		/// ScpiExtender, then caches the parameters the measurement reads. Factories needed later
		/// are also stored in fields. The manager is disposed once all factories are added.
		/// </summary>
		void CreateDataObjects()
		{
			StateFactoryManager factories = new StateFactoryManager(DataDictionary, ScpiExtender);

			factories.Add(new PreselectorParamStateFactory(DataDictionary), true);
			// Preselector and trigger event helpers are given EventsManager so their own handlers
			// are tracked with the rest.
			_preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);
			
			m_preselAdjust = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
			factories.Add(new TriggerParamFactory(DataDictionary, ScpiName, false), true);
			_triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);

			//configure 5G triggering support as not available by default for this app
			TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.FiByte, false);
			// Only these three trigger sources are marked unsupported here.
			TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.MsgBus, false);
			TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.DigitalRf, false);

			// Trigger dependencies.
			TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, false, true, true);

			factories.Add(new AmplitudeStateFactory(DataDictionary, ScpiName), true);
			factories.Add(new BWStateFactory(DataDictionary), true);

			factories.Add(new MarkerZoomStateFactory(this, DataDictionary, ScpiName, ScpiExtender), true);
			factories.Add(new SpanStateFactory(DataDictionary, this), true);
            factories.Add(new DisplayStateFactory(DataDictionary), true);

			// Kept in a field so AddScpi can connect it to the SCPI tree.
			m_measSetupStateFactory = new MeasSetupStateFactory(this, DataDictionary, ScpiName);
			factories.Add(m_measSetupStateFactory, true);
			m_averageType = DataDictionary.SafeGet<IEnumParameter>("Average Type");
			m_profiling = DataDictionary.SafeGet<IBooleanParameter>("Profiling");


			factories.Add(new TraceDetStateFactory(DataDictionary, this, ScpiName), true);
			
			// Shares the parent array manager observer so its trace arrays follow the same
			// allocation notices as this measurement.
			m_resultStateFactory = new ResultsStateFactory(DataDictionary, this, EventsManager);
            m_resultStateFactory.AddParentArrayManagerObserver(ArrayManagerObserver);
			factories.Add(m_resultStateFactory, true);
			
			m_limitStateFactory = new EmiLimitsStateFactory(DataDictionary, ScpiName);
			factories.Add(m_limitStateFactory, true);

			factories.Add(new AttenParamFactory(DataDictionary), true);

			factories.Add(new IQCommonParamFactory(DataDictionary), true);

			factories.Add(new EmiImportExportDataStateFactory(DataDictionary), true);

			// Created before the constructor runs, so the constructor can wire its MeasureAtCf
			// callback.
			m_measAtCfStateFactory = new MeasAtCfStateFactory(this, DataDictionary, ScpiName);
			factories.Add(m_measAtCfStateFactory, true);

			EmiLimitUiFunctionality = new EmiLimitUiFunctionality(_dataDictionary);

			// Built for 6 limits; the CF, span and reference-level handlers loop over exactly 6
			// indexes, so the count must stay in step.
			m_limitHandler = new MonitorSpectrumLimitHandler(DataDictionary, this, 6);
			m_limitDisplay = DataDictionary.SafeGet<IBooleanParameterArray>("LimitDisplay");
			m_limitTrace = DataDictionary.SafeGet<IIntParameterArray>("LimitTrace");
			m_limitUpper = DataDictionary.SafeGet<IListParameterArray>("LimitUpper");
			m_limitX = DataDictionary.SafeGet<IListParameterArray>("LimitX");
			m_limitMarginState = DataDictionary.SafeGet<IBooleanParameterArray>("LimitMarginState");
			m_limitMarginVal = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("LimitMarginVal");
			m_limitRelToCF = DataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToCF");
			m_limitRelToRL = DataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL");
			m_limitXOffset = DataDictionary.SafeGet<IDoubleParameterArray>("LimitXOffset");
			m_limitYOffset = DataDictionary.SafeGet<IDoubleParameterArray>("LimitYOffset");
			m_limitAmptdInterpolate = DataDictionary.SafeGet<IEnumParameterArray>("LimitAmplitudeInterpolate");
			m_limitControlInterpolate = DataDictionary.SafeGet<IEnumParameterArray>("LimitControlInterpolate");

			m_relLevel = DataDictionary.SafeGet<IAmplitudeParameter>(NameStrings.ReferenceLevel);
			m_testLimits = DataDictionary.SafeGet<IBooleanParameter>("LimitTest");

			// Turns on the Frequency Offset parameter for the frequency factory.
			Hashtable markerparams = new Hashtable() { { "Frequency Offset", true } };
			m_frequencyStateFactory = new FrequencyStateFactory(this, _parentApp, markerparams, ScpiName);
			factories.Add(m_frequencyStateFactory, true);

			// The handler must exist before MarkerStateFactory, which takes it, and is initialized
			// only after that factory is added.
			m_markerDataHandler = new MarkerDataHandler(this, DataDictionary, GetArrayManagerMeas<double>());
			m_markerStateFactory = new MarkerStateFactory(this, DataDictionary, m_markerDataHandler, ScpiName);
			factories.Add(m_markerStateFactory, true);
			m_markerDataHandler.Initialize();

			factories.Add(new PeakSearchStateFactory(DataDictionary, ScpiName), true);

			// Makes the marker handler available to other code as ICommonMarkerDataHandler.
			InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), m_markerDataHandler);

			factories.Dispose();

			// Serves 6 result indexes, each built on demand by UpdateMeasReadFetchData.
			_measReadFetch = new MeasReadFetch(
				ScpiName, 6, false, UpdateMeasReadFetchData);

			m_maxPower = DataDictionary.SafeGet<IAmplitudeParameterArray>(Names.MaxDetectorPower);
			m_maxPowerFreq = DataDictionary.SafeGet<IFrequencyParameterArray>(Names.MaxDetectorPowerFreq);
			m_currPower = DataDictionary.SafeGet<IAmplitudeParameterArray>(Names.CurrDetectorPower);
            m_maxBarPower = DataDictionary.SafeGet<IAmplitudeParameterArray>(Names.MaxDetectorBarPower);
            m_currBarPower = DataDictionary.SafeGet<IAmplitudeParameterArray>(Names.CurrDetectorBarPower);

			m_yUnit = DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
			_perMHzState = DataDictionary.SafeGet<IBooleanParameter>("PerMHzState");
			_metersRbw = DataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");

            m_captureTime = DataDictionary.SafeGet<ITimeParameter>(NameStrings.CaptureTime);

			m_traceXVector = DataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
			m_traceYVector = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.DataTrace);
			m_traceUpdate = DataDictionary.SafeGet<IBooleanParameterArray>("Trace Update");
			m_traceDisplay = DataDictionary.SafeGet<IBooleanParameterArray>("Trace Display");
			

			m_meterAutoRange = DataDictionary.SafeGet<IBooleanParameter>(Names.AutoRange);
			m_meterAutoPreamp = DataDictionary.SafeGet<IBooleanParameter>(Names.AutoPreamp);
			m_meterMinAtten = DataDictionary.SafeGet<IBooleanParameter>(Names.AutoRangeAttenProtection);

			m_maxRefLevel = DataDictionary.SafeGet<IAmplitudeParameter>(NameStrings.MaxReferenceLevel);
			m_atten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");

			m_preampState = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
			m_preampBand = DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");

			// Handed to the MAC object once it is created.
			m_platformDatabase = DataDictionary.SafeGet <Hashtable>("PlatformDatabase");

			m_centerFrequency = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
			m_centerFrequencyUI = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI");
			m_span = DataDictionary.SafeGet<IFrequencyParameter>("Span");

			m_markerZoomNum = DataDictionary.SafeGet<IIntParameter>(NameStrings.MarkerZoomNum);
			// Read from the Continuous Mode parameter.
			m_cont = DataDictionary.SafeGet<IBooleanParameter>("Continuous Mode");	// additinal attribute from where CONT will be read
			
			// Bargraph external gain
            m_extGainPreamp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
			m_extGainMS = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainMsDb");
			m_extGainBTS = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainBtsDb");
			m_extGainValueSelection = DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection");

			// Bargraph DiagAcq Parameter Group
			m_DiagParamGroup = new ParamGroupDiagAcq(ScpiName);
			// Diagnostic acquisition settings get their own SCPI nodes; a change is routed to
			// DiagParamGroup_UpdateDiagAcqData.
			m_DiagParamGroup.ConnectScpi(ScpiExtender);
			m_DiagParamGroup.UpdateDiagAcqData += DiagParamGroup_UpdateDiagAcqData;

			// EMC Detector state and dependency
			m_detectorMode = DataDictionary.SafeGet<IEnumParameterArray>(Names.BargraphDetector);
			m_detectorState = DataDictionary.SafeGet<IBooleanParameterArray>(Names.BargraphState);

			// AUX Trace dependencies
			m_traceTypeArray =
				DataDictionary.SafeGet<IEnumParameterArray>("Trace Type");

			// LISN
			m_lisnType = DataDictionary.SafeGet<IEnumParameter>("LISNType");
			m_lisnPEarth = DataDictionary.SafeGet<IEnumParameter>("LISNPEarth");
			m_userPortLine = DataDictionary.SafeGet<IEnumParameter>("UserPortLine");

			// Prescan -------------------------------------------------------
			prescan_HighPassFilterMode = DataDictionary.SafeGet<IBooleanParameter>("HighPassFilterMode");
			m_setupOnly = DataDictionary.SafeGet<IBooleanParameter>("SetupOnly");

			// Measure-at-CF parameters read and written by DoMeasAtCf and OnMacCompleted.
			m_macfWindow = _dataDictionary.SafeGet<IBooleanParameter>("MAMWindow");
			m_macfFreq = _dataDictionary.SafeGet<IFrequencyParameter>("MAMFrequency");
			m_macfDetType = _dataDictionary.SafeGet<IEnumParameterArray>("MAMDetector");
			m_macfDetValue = _dataDictionary.SafeGet<IAmplitudeParameterArray>("MAMDetValue");
			m_macfDetDelta = _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("MAM Detector Delta");
			m_macfDetLLine = _dataDictionary.SafeGet<IIntParameterArray>("MAM Limit For Delta");
			m_macfPhase = _dataDictionary.SafeGet<IEnumParameter>("MAM Phase");
			m_macfPE = _dataDictionary.SafeGet<IEnumParameter>("MAM PE");
		}

		/// <summary>
		/// Wires parameter and factory events to handlers; most setting changes end in
		/// AbortAndRestart so the next sweep uses them.
		/// </summary>
		private void InitEventHandlers()
		{
			// Attenuation changes raised through AttenParamFactory force a full restart.
			AttenParamFactory.RestartAttenParameterValueChanged += ForceRestart;
			AttenParamFactory.InitializeEvents(this);

			// External Gain Event Handlers
			if (m_extGainValueSelection != null)
			{
				// External gain handlers are added only when the selection parameter exists, since
				// each handler reads it.
				if (m_extGainPreamp != null)
					EventsManager.Add(m_extGainPreamp, ExtGainPreamp_ValueChanged);
				if (m_extGainMS != null)
					EventsManager.Add(m_extGainMS, ExtGainMs_ValueChanged);
				if (m_extGainBTS != null)
					EventsManager.Add(m_extGainBTS, ExtGainBts_ValueChanged);
			}

			if (m_preselAdjust != null)
				EventsManager.Add(m_preselAdjust, PreselAdjust_ValueChanged);

			// A new average count or type makes the running averages meaningless, so the
			// measurement restarts.
			EventsManager.Add(_averageNumber, AbortAndRestartMeas);
			EventsManager.Add(m_averageType, AbortAndRestartMeas);
			EventsManager.Add(_perMHzState, PerMHzStateChanged);

			// A new frequency axis arrives after each sweep and reruns the limit evaluation.
			EventsManager.Add(m_traceXVector, TraceX_ValueChanged);
			EventsManager.Add(m_centerFrequencyUI, CentFreqOrSpan_ValueChanged);
			EventsManager.Add(m_span, CentFreqOrSpan_ValueChanged);

			// Each element of each limit array gets its own subscription; the handlers recover the
			// limit index from the sender.
			for (int i = 0; i < m_limitHandler.NumLimits; i++)
			{
				EventsManager.Add(m_limitDisplay[i], LimitDisplay_ValueChanged);
				EventsManager.Add(m_limitTrace[i], LimitTrace_ValueChanged);
				EventsManager.Add(m_limitUpper[i], Upper_ValueChanged);
				EventsManager.Add(m_limitX[i], LimitX_ValueChanged);
				EventsManager.Add(m_limitMarginState[i], MarginState_ValueChanged);
				EventsManager.Add(m_limitMarginVal[i], MarginVal_ValueChanged);
				EventsManager.Add(m_limitRelToCF[i], RelToCF_ValueChanged);
				EventsManager.Add(m_limitRelToRL[i], RelToRL_ValueChanged);
				EventsManager.Add(m_limitXOffset[i], LimitXOffset_ValueChanged);
				EventsManager.Add(m_limitYOffset[i], LimitYOffset_ValueChanged);
				EventsManager.Add(m_limitAmptdInterpolate[i], LimitAmptdInterpolate_ValueChanged);
				EventsManager.Add(m_limitControlInterpolate[i], LimitControlInterpolate_ValueChanged);
			}

			EventsManager.Add(m_relLevel, RefLevel_ValueChanged);
			EventsManager.Add(m_testLimits, TestLimits_ValueChanged);
			
			// Passes the raw center frequency and span to the base frequency-change subscription.
			SubscribeToFrequencyChangeEvents(m_centerFrequency, m_span);
		}

		/// <summary>
		/// Adds every dependency info to the resolver and calls Init only after all of them are in
		/// place.
		/// </summary>
		private void InitDependencyResolver()
		{
			AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);
			AmplitudeCorrectionUtilities.AddAmpCorGroupDepInfos(this, _dependencyResolver);

			// Any change to these LISN and high-pass settings aborts and restarts the measurement
			// through GeneralAbortAndRestartDepInfo.
			List<string> globalRestartParams = new List<string>
			{
				"LISNType",
				"LISNPEarth",
				"UserPortLine",
				"HighPassFilterMode",
				"LISN Data 0",
				"LISN Data 1",
				"LISN Data 2",
				"LISN Data 3",
				"LISN Data 4",
				"LISN Data 5",
				"LISN Data 6",
				"LISN Data 7"
			};

			DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, globalRestartParams.ToArray()));

			// Call initialize for the completed emi measurements
			EmiUtilities.AddDependencyInfo(DependencyResolver, DataDictionary, this);

            // IF power monitor specific dep infos
            DependencyResolver.Add(new EMICenterFrequencyUIDepInfo(DataDictionary));
			DependencyResolver.Add(new CFStepAutoDepInfo(DataDictionary));
			// EmiCFStepDepInfo is given the meters RBW and CF step auto dependency types it is
			// declared to follow.
			var lstDependcy = new Type[] { typeof(MetersRBWDepInfo), typeof(CFStepAutoDepInfo) };
			DependencyResolver.Add(new EmiCFStepDepInfo(DataDictionary, lstDependcy));
            DependencyResolver.Add(new EMICurrentCFMinMaxDepInfo(DataDictionary, this));

            DependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));
            DependencyResolver.Add(new RefLevelDepInfo(DataDictionary));
			DependencyResolver.Add(new ScalePerDivDepInfo(DataDictionary));
			DependencyResolver.Add(new RefLevelOffsetDepInfo(DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset"), DataDictionary, NameStrings.ReferenceLevel, true));
			DependencyResolver.Add(new RefLevelOffsetStateDepInfo(DataDictionary));
			DependencyResolver.Add(new GridBottomDepInfo(DataDictionary));
			DependencyResolver.Add(new GridTopDepInfo(DataDictionary));
			DependencyResolver.Add(new MechAttenDepInfo(DataDictionary,this));

            DependencyResolver.Add(new AutoRangeDepInfo(DataDictionary));
            DependencyResolver.Add(new AutorangeMinAttenDepInfo(DataDictionary));
            DependencyResolver.Add(new MaxRefLevelDepInfo(DataDictionary));
            DependencyResolver.Add(new MetersRBWDepInfo(DataDictionary));
            DependencyResolver.Add(new MetersRBWXDepInfo(DataDictionary));
            DependencyResolver.Add(new IFRBWDepInfo(DataDictionary));
            DependencyResolver.Add(new IFRBW3dBDepInfo(DataDictionary));
            DependencyResolver.Add(new RbwModeDepInfo(DataDictionary));
            DependencyResolver.Add(new SpanDepInfo(DataDictionary, this, EventsManager));
            DependencyResolver.Add(new DeEmphasisDepInfo(DataDictionary));

            DependencyResolver.Add(new MonitorSpectrumRestartDepInfo(this, EventsManager, DataDictionary));
            DependencyResolver.Add(new MonitorSpectrumCFResetTraceDepInfo(this));
            DependencyResolver.Add(new ViewTypeDepInfo(DataDictionary));
            DependencyResolver.Add(new IFSpecViewStateDepInfo(DataDictionary));
            DependencyResolver.Add(new LimitLineTableViewDepInfo(DataDictionary));
            DependencyResolver.Add(new IFSpecFSViewStateDepInfo(DataDictionary));
			
			DependencyResolver.Add(new TraceTypeDepInfo(DataDictionary));
			DependencyResolver.Add(new TraceUpdateDepInfo(DataDictionary));

			DependencyResolver.Add(new FreqScanGraphOnDepInfo(DataDictionary));

            // Peak search
            DependencyResolver.Add(new PeakExcursionDepInfo(DataDictionary));
            DependencyResolver.Add(new PeakThresholdLineStateDepInfo(DataDictionary));
            DependencyResolver.Add(new PeakThresholdOnDepInfo(DataDictionary));

            DependencyResolver.Add(new MarkerCommonTraceArrayDepInfo(DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum"), DataDictionary.SafeGet<IIntParameterArray>(NameStrings.MarkerIntTraceArray)));
            DependencyResolver.Add(new MeasTraceArrayDepInfo(DataDictionary.SafeGet<IIntParameterArray>(NameStrings.MarkerIntTraceArray), DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum")));
            DependencyResolver.Add(new AnalogOutDemodTypeDepInfo(_dataDictionary, "DemodType"));

            // Noise correction is handled only when the parameter exists and is not null.
            if (DataDictionary.Contains("NoiseCorrections") && DataDictionary.SafeGet<IOnOffParameter>("NoiseCorrections") != null)
            {
                DependencyResolver.Add(new NoiseCorrectionDepInfo(DataDictionary));
            }

            DependencyResolver.Add(new ProfilingDepInfo(DataDictionary));

            DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            DependencyResolver.Add(new EmiInternalPreampWarningDepInfo(DataDictionary));
            EmiUtilities.AddLISNDepInfos(this, DependencyResolver);

			DependencyResolver.Add(new SetupOnlyDepInfo(this, DataDictionary));
            // even if the limit line is on/off,
            // when limit line array is updated, it changes display.
			DependencyResolver.Add(new UseLimitLineDepInfo(_dataDictionary, this));
			// PerMHzState, MAMWindow and the expand-meters flag are added as pure superior
			// dependencies.
			DependencyResolver.Add(new PureSuperiorDepInfo(_dataDictionary, "PerMHzState", false));
			DependencyResolver.Add(new EmiUpperDepInfo(_dataDictionary, this));
			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "MAMWindow", false));

			DependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, NameStrings.ExpandMetersFlag, false));

			// Maps the two view menu entries to the view names Normal and Scan.
			DependencyResolver.Add(new MonSpecWpfViewSelectionDepInfo(DataDictionary)
			{
                Measinfo = MeasurementInfo,
				ViewSwitchDataKey = "ViewMenu",
				ViewNameTable = new Dictionary<Enum, string>
				{
					{MonitorSpectrumViewMenu.NormalView, "Normal"},
					{MonitorSpectrumViewMenu.ScanView, "Scan"}
				}
			});

			DependencyResolver.Add(new MonSpecScpiViewSwitchDepInfo(DataDictionary));

			// Init is called once, after every info is added.
			DependencyResolver.Init();
		}

		/// <summary>
		/// Adds Span to the save/recall non-clipping list, guarding against a duplicate entry.
		/// </summary>
		private void AddNonClippingForSaveRecall()
		{
			var nonClippingList = ((ISaveRecallable)DataDictionary).NonClippingList;

			if (!nonClippingList.Contains("Span"))
				nonClippingList.Add("Span");
		}

		// Init Necessary Serializers
		private void SetSerializer()
		{
			// The trace serializer shares SyncRoot with OnProcessResults and is registered under
			// the MON name for traces.
			MonitorSpectrumTraceSerializer traces = new MonitorSpectrumTraceSerializer(
				SyncRoot, (DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "MON", this);
			traces.AddParentArrayManagerObserver(ArrayManagerObserver);

			DataSerializers.Add(DataContainerType.Traces, traces);

			// Limit line save and recall goes through a LimitLineSerializer wrapping the EMI limit
			// serializer.
			EmiLimitSerializer emiSerializer = new EmiLimitSerializer(this);
			LimitLineSerializer limitLineSerializer = new LimitLineSerializer(emiSerializer,
																			  ScpiName,
																			  this);
			DataSerializers.Add(DataContainerType.LimitLine, limitLineSerializer);
		}
		#endregion

		#region Physics Methods

		/// <summary>
		/// Creates the MAC measurement by type name, hooks its events, initializes it, then builds
		/// the results generator, signal list handler and setup assistant that depend on it. Until
		/// this runs, m_macMeas and the objects built from it are null.
		/// </summary>
		public void ConstructRelationWithMac(string appName)
		{
			MacFactory factory = MacMetaFactory.Create();
			// The factory returns a general measurement that is cast to MonitorSpectrumIFMode; a
			// different type name would make the cast throw.
			m_macMeas = (MonitorSpectrumIFMode)factory.CreateMeasurement(
				"BriroDor.MAC.MonitorSpectrumIFMode", appName, "MeasScience");

			m_macMeas.AddParentArrayManagerObserver(ArrayManagerObserver);

			m_macMeas.PlatformDatabase = m_platformDatabase;

			// Completed drives OnMacCompleted; both overload events go to the same OnMacOverload
			// handler.
			EventsManager.Add(m_macMeas, OnMacCompleted, "Completed");
			// for Bargraph overload status update
			EventsManager.Add(m_macMeas, EventHandlerFactory.Create(OnMacOverload, true),
				"ADCOverload");
			// for Bargraph overload preselector status update
			EventsManager.Add(m_macMeas, EventHandlerFactory.Create(OnMacOverload, true),
				"RFPreselOverload");

			IPhysicsRequestFactories prf = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
			// The MAC must know the physics server host before Initialize.
			m_macMeas.PhysicsServerLocation = prf.HostName;

			m_macMeas.Initialize(null);

			// The results generator reads from the MAC, so it can only be built after the MAC
			// exists.
			m_resultsGenerator = new ResultsGenerator(this, m_macMeas, _dataDictionary, _statusBitsManager, true, ACQ_POINTS_MEM_LIMIT, GetArrayManagerMeas<double>(), GetArrayManagerMeas<float>());
			
			m_signalListDataHandler = new SignalListDataHandler(DataDictionary, m_app, m_macMeas.AmpcorHandler, m_macMeas);
			m_signalListDataHandler.SubscribeEvents(EventsManager);

			// Setup routing helper as we need to setup mac in far more places than just SetupParametersTomAC()
			m_setupAssistant = new SetupAssistant(this, m_macMeas);
            // 1. System Params Setup
			m_setupAssistant.AddOperation(new SystemParameterAssignOperation());

            // 2. Diag Acq Setup
			m_setupAssistant.AddOperation(new DiagAcqParameterAssignOperation(m_DiagParamGroup));
            // 3. Monitor Spec Setup
            m_setupAssistant.AddOperation(new MonitorSpecAssignOperation());

            // 4. Amp Cor Setup
			m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, (IAmpcorHandler)m_macMeas.AmpcorHandler, NameStrings.Span));

            // 5. Amp Cor Group Setup
			m_setupAssistant.AddOperation(new AmpcorGroupAssignOperation(m_setupAssistant, m_macMeas.AmpcorGroupHandler, "Span", EventsManager));

            // Run executes the operations in the order they are added, so path control and the NFE
            // settings are applied after the amplitude correction steps.
            m_setupAssistant.AddOperation(new PathControlParameterAssignOperation());            

            m_setupAssistant.AddOperation(new NfeParameterAssignOperation());
		}

		/// <summary>
		/// Aborts current measurement and restart
		/// all the mac will be resetup
		/// </summary>
		public override void AbortAndRestart()
		{
			m_markerZoomNum.Value = 0; // if sweep expands, make sure to return to normal display
			// Traces are cleared and the acquisition aborted before the base restart, so the next
			// sweep starts from empty traces.
			ClearTraces();
			m_macMeas.AcqHandler.Abort();
			base.AbortAndRestart();
		}

		private void AbortAndRestartMeas(object sender, EventArgs e)
		{
			// Event-handler wrapper so parameter changes can trigger AbortAndRestart.
			AbortAndRestart();
		}

		public void ClearTraces()
		{
			m_resultsGenerator.ClearTraces();
		}

		/// <summary>
		/// Resets every bargraph maximum to -1000 and its frequency to NaN, so the next
		/// UpdateResult takes the first real power as the new maximum.
		/// </summary>
		public void DoResetMaxPower()
		{
			for (int i = 0; i < BARGRAPH_NUM; i++)
			{
				if (m_maxPower != null)
					m_maxPower[i].Value = -1000;
				if (m_maxBarPower != null)
					m_maxBarPower[i].Value = -1000;
				m_maxPowerFreq[i].Value = double.NaN;
			}
		}

		/// <summary>
		/// Ignored while the measurement is inactive; otherwise converts bargraph powers, traces
		/// and measure-at-CF values to or from per-MHz form.
		/// </summary>
		public void PerMHzStateChanged(object sender, EventArgs e)
		{
			if (IsActive == false)
			{
				return;
			}

			PerMHzUtilities.PerMHzAdjustDetectorCurrentPowerAndMaxPower(_dataDictionary);
			PerMHzAdjustTrace();
			PerMHzAdjustMacfValue();
		}

		// Dependency
        /// <summary>
        /// Called from TraceTypeDepInfo
        /// </summary>
        public int GetTraceYLength(int traceNum)
        {
            // Length of the displayed trace segment for the given 0-based trace.
            return m_traceY[traceNum].Length;
        }
        /// <summary>
        /// Called from TraceTypeDepInfo
        /// </summary>
        public int SyncAndGetTraceXLength()
        {
            // In continuous sweep mode, x trace gets changed without notifying and this is to sync it.
            if (!m_traceX.IsAllocated)
            {
                // Before allocation there is no axis to copy, so 0 is reported.
                return 0;
            }
            // Copies the current axis into the parameter first, so the returned length matches
            // what the MAC last wrote.
            m_traceXVector.Value = ListValueUtil.GetSAListValue(m_traceX);
            return m_traceXVector.Value.Length;

        }

		/// <summary>
		/// Re-applies per-MHz scaling to each trace. Traces still updating, or not yet updated
		/// once, are refetched from the MAC. Frozen but displayed traces are converted in place
		/// from their stored values.
		/// </summary>
		private void PerMHzAdjustTrace()
		{
			for (int i = 0; i < TRACE_NUM; i++)
			{
				if (m_traceUpdate[i].Value || m_traceUpdatedOnce[i] == false)
				{
					m_resultsGenerator.GetMacResults(ref m_traceX, ref m_traceYCurrent[i]);
					UpdateTracesAccordingToTraceType(i, false);
				}
				if (m_traceUpdate[i].Value == false && m_traceDisplay[i].Value)
				{
                    IFrequencyParameter rbw = DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.IFRBW);

					ListValueUtil.Copy(m_traceYVector[i].Value, m_traceYCurrent[i]);
					// Converts the stored values according to the new PerMHzState, since a frozen
					// trace will not be refetched.
					PerMHzUtilities.ConvertToOrFromPerMHzValue(rbw.Value, m_traceYCurrent[i], m_traceYCurrent[i].Length, 0, _perMHzState.Value);
					UpdateTracesAccordingToTraceType(i, false);
					// This trace display refresh is needed for when the trace is turned off 
					// and back on in which case if we don't reload it from physics we don't get a pic per mhz trace
					m_traceDisplay[i].Value = false;
					m_traceDisplay[i].Value = true;
				}
			}
		}

		/// <summary>
		/// Converts each measure-at-CF value that holds a result; the -999 marker for no result is
		/// left unchanged.
		/// </summary>
		private void PerMHzAdjustMacfValue()
		{
			for (int detNum = 0; detNum < TRACE_NUM; detNum++)
			{
				if (m_macfDetValue[detNum].Value != -999)
				{
					m_macfDetValue[detNum].Value = PerMHzUtilities.ConvertToOrFromPerMHzValue(_metersRbw.Value, m_macfDetValue[detNum].Value, _perMHzState.Value);
				}
			}
		}

		/// <summary>
		/// Runs one blocking measurement at the center frequency with the measure-at-CF detectors.
		/// It stores each detector value and its delta to a chosen limit, then restarts the normal
		/// measurement. The calling thread waits until OnMacCompleted or OnAbort signals.
		/// </summary>
		public void DoMeasAtCf()
		{
            // Set for the whole run and cleared just before the final restart.
            _measSM.SkipInitiate = true;
			Abort();
			SetupParametersToMac(true);

			double delta;

			m_macfWindow.Value = true;
			// The result is reported at the current raw center frequency.
			m_macfFreq.Value = m_centerFrequency.Value;

			// All values and deltas start at -999, so a detector that gets no result keeps the
			// no-result marker.
			m_macfDetValue[0].Value = -999;
			m_macfDetValue[1].Value = -999;
			m_macfDetValue[2].Value = -999;
			m_macfDetDelta[0].Value = -999;
			m_macfDetDelta[1].Value = -999;
			m_macfDetDelta[2].Value = -999;

			// Same order as OnSetup: setup assistant first, then MAC Setup with the parameters
			// written by SetupParametersToMac.
			m_setupAssistant.Run();
			m_macMeas.Setup();

			m_setupOnly.Value = false;
			// Must be set before Execute, so the Completed event is routed to the measure-at-CF
			// branch of OnMacCompleted.
			m_isMacf = true;

			m_macMeas.Execute();

			// This blocks the calling thread until OnMacCompleted stores valid detector values, or
			// an abort releases it with the values still at -999.
			m_macfAutoReset.WaitOne();	// Waits till persistence is done

			for (int detNum = 0; detNum < TRACE_NUM; detNum++)
			{
				// The limit line numbers are 1-based in the parameter, so 1 is subtracted. A delta
				// is only computed when that limit is on, the detector is not Off and it has a value.
				if (m_limitHandler[m_macfDetLLine[detNum].Value - 1].On
				&& ((DetectorMAM)m_macfDetType[detNum].Value != DetectorMAM.Off) && m_macfDetValue[detNum].Value != -999)
				{
					// Example: a value of 52 dBuV against a limit of 46 dBuV at that frequency
					// gives a delta of 6.
					delta = GetDetLimitDelta(m_macfFreq.Value, m_macfDetValue[detNum].Value, m_macfDetLLine[detNum].Value - 1);
				}
				else
				{
					delta = -999;
				}

				m_macfDetDelta[detNum].Value = delta;
			}

			// LISN phase and protective-earth results are filled only when a LISN is in use.
			if (((LISNType)m_lisnType.Value) != LISNType.Off)
			{
				m_macfPhase.Value = m_userPortLine.Value;
				// With a P-only LISN, the protective-earth result is always reported as On.
				m_macfPE.Value = ((LISNType)m_lisnType.Value == LISNType.P_Only ? (object)LISNPEarthNoOFF.On : m_lisnPEarth.Value);
			}

            _measSM.SkipInitiate = false;
			m_isMacf = false;

            // Returns to the regular sweep with the normal detector setup.
            AbortAndRestart(true);
		}

		/// <summary>
		/// Builds the SCPI read or fetch result for index 1 to 6, with every amplitude converted
		/// from dBm into the current Y unit. Any other index returns a single NaN.
		/// </summary>
		private ListValue UpdateMeasReadFetchData(int index)
		{
			double[] data;
			IImpedanceParameter impedance = DataDictionary.SafeGet<IImpedanceParameter>("Impedance");

			// Index 1 gives current powers, 2 maximum powers, 3 to 5 a trace as frequency and
			// amplitude pairs, and 6 the maximum-power frequencies.
			if ((index > 0) && (index <= 6))
			{
				switch (index)
				{
					case 1:
					{	// [ N1, N2, N3 ]
						data = new double[BARGRAPH_NUM];
						for (int i = 0; i < BARGRAPH_NUM; ++i)
						{
							// A disabled detector holds NaN, which is reported as -1000 dBm
							// converted to the current unit.
							if (double.IsNaN(m_currPower[i].Value))
							{
								data[i] = YAxisConversion.ConvertFromDbm(-1000, m_yUnit, impedance);
							}
							else
							{
								data[i] = YAxisConversion.ConvertFromDbm(m_currPower[i].Value, m_yUnit, impedance);
							}
						}
						return new ListValue(data);
					}
					case 2:
					{	// [ N1, N2, N3 ]
						data = new double[BARGRAPH_NUM];
						for (int i = 0; i < BARGRAPH_NUM; ++i)
						{
							if (double.IsNaN(m_maxPower[i].Value))
							{
								data[i] = YAxisConversion.ConvertFromDbm(-1000, m_yUnit, impedance);
							}
							else
							{
								data[i] = YAxisConversion.ConvertFromDbm(m_maxPower[i].Value, m_yUnit, impedance);
							}
						}
						return new ListValue(data);
					}
					case 3:
					{	// [ f1, N1, f2, N2, ...]
						// Pairs are interleaved; two points give [x0, y0, x1, y1]. The loop length
						// comes from the trace, and x is read at the same index.
						ListValue lv = m_traceYVector[0].Value;
						data = new double[(lv.Length * 2)];
						for (int i = 0; i < lv.Length; ++i)
						{
							data[(2 * i)] = m_traceXVector.Value[i];
							data[(2 * i) + 1] = YAxisConversion.ConvertFromDbm((double)(float)lv[i], m_yUnit, impedance);
						}
						return new ListValue(data);
					}
					case 4:
					{	// [ f1, N1, f2, N2, ...]
						ListValue lv = m_traceYVector[1].Value;
						data = new double[(lv.Length * 2)];
						for (int i = 0; i < lv.Length; ++i)
						{
							data[(2 * i)] = m_traceXVector.Value[i];	// X[] shared by each traces
							data[(2 * i) + 1] = YAxisConversion.ConvertFromDbm((double)(float)lv[i], m_yUnit, impedance);
						}
						return new ListValue(data);
					}
					case 5:
					{	// [ f1, N1, f2, N2, ...]
						ListValue lv = m_traceYVector[2].Value;
						data = new double[(lv.Length * 2)];
						for (int i = 0; i < lv.Length; ++i)
						{
							data[(2 * i)] = m_traceXVector.Value[i];	// X[] shared by each traces
							data[(2 * i) + 1] = YAxisConversion.ConvertFromDbm((double)(float)lv[i], m_yUnit, impedance);
						}
						return new ListValue(data);
					}
					// Only index 6 reaches this case, because the range check admits 1 to 6 and 1
					// to 5 are handled above.
					default:
					{	// [ N1, N2, N3 ]
						data = new double[BARGRAPH_NUM];
						for (int i = 0; i < BARGRAPH_NUM; ++i)
						{
							data[i] = m_maxPowerFreq[i].Value;
						}
						return new ListValue(data);
					}
				}
			}
			else
			{
				// Out-of-range indexes get a single NaN instead of an exception.
				return new SAListValue<float>(new float[] { float.NaN });
			}
		}

		public void SetLimitHandler(int index, bool state)
		{
			// The index is the 0-based limit number.
			LimitHandler[index].On = state;
		}

		// Dependency
		public double GetLimitYAtFreq(int limit, double centerFreq)
		{
			int positionIndex = -1; // Default to -1 for the case where the array length is 0			
			// Both arrays are read fresh from the dictionary, so the latest table edits are used.
			double[] limitX = (double[])_dataDictionary.SafeGet<IListParameterArray>("LimitX")[limit].Value.ToArray();
			double[] limitUpper = (double[])_dataDictionary.SafeGet<IListParameterArray>("LimitUpper")[limit].Value.ToArray();

			// Array is empty, ignore
			if (limitX.Length == 0)
			{
				// An empty table passes position -1 and leaves the result to SegmentYAtX.
				return LimitHandler[limit].SegmentYAtX(positionIndex, centerFreq);
			}

			// Special case: start of array
			if ((limitX[0] == centerFreq) && (limitX.Length == 1) && (limitUpper.Length == 1))
			{
				// A single point sitting exactly at the frequency returns its amplitude directly.
				return limitUpper[0];
			}

			// Other cases
			for (int i = 0; i < limitX.Length; i++)
			{
				// found a value that is !less than before checked value, 
				// so preceding one is the position index
				if (limitX[i] >= centerFreq)
				{
					// Example with X = [1 MHz, 2 MHz, 3 MHz]: 2.5 MHz stops at i = 2 and gives
					// index 1; exactly 1 MHz gives 0; 0.5 MHz gives -1; and 4 MHz matches nothing
					// and stays -1.
					positionIndex = ((limitX[i] == centerFreq) && (i == 0)) ? i : i - 1;
					break;
				}
			}

			return LimitHandler[limit].SegmentYAtX(positionIndex, centerFreq);
		}

		public List<int> GetDisplayRegion(int index)
		{
			// Display regions as computed by the limit entry.
			return LimitHandler[index].DisplayRegions;
		}

		public int GetTraceNum(int index)
		{
			// 0-based trace number set through LimitTrace_ValueChanged.
			return LimitHandler[index].TraceNum;
		}

		public bool GetLimitOn(int index)
		{
			return LimitHandler[index].On;
		}

        /// <summary>
        /// Used by OnProcessResults to obtain current power and peak
        /// </summary>
        private bool UpdateResult()
		{
			// Reads the MAC Tvector result, packed per enabled detector. Entries from 0 hold main
			// powers and entries from index 3 hold bar values. Returns true when an infinite value
			// means the result is unusable, which makes OnProcessResults skip autorange.
			bool needRestart = false;

			// Needs at least 7 values; a shorter result sets every current power to NaN instead.
			if (m_macMeas.TraceResults[(int)DataTrace.Tvector].Length >= BARGRAPH_NUM + BARGRAPH_NUM + 1)
			{
				// Advances only for enabled detectors, so with detectors 0 and 2 on, detector 2
				// reads entry 1.
				int traceIndex = 0;

				// check each detector
				for (int i = 0; i < BARGRAPH_NUM; i++)
				{
					// An infinite main power stops the loop with needRestart set; detectors after
					// it keep their previous values.
					if (double.IsInfinity(m_macMeas.TraceResults[(int)DataTrace.Tvector][traceIndex]))
					{
						needRestart = true;
						break;
					}

					if (m_detectorState[i].Value)
					{
						// Per-MHz conversion happens before the maximum comparison, so maxima are
						// held in the same form as current powers.
						m_currPower[i].Value = m_macMeas.TraceResults[(int)DataTrace.Tvector][traceIndex++];
						if (_perMHzState.Value)
						{
							m_currPower[i].Value = PerMHzUtilities.ConvertToPerMHzValue(_metersRbw.Value, m_currPower[i].Value);
						}

						//Update Max for current Detector
						if (double.IsNaN(m_maxPower[i].Value) || m_currPower[i].Value > m_maxPower[i].Value)
						{
							// A NaN maximum, from a disabled or reset detector, is replaced by the
							// first current value; each new maximum records the user center
							// frequency.
							m_maxPower[i].Value = m_currPower[i].Value;
							m_maxPowerFreq[i].Value = m_centerFrequencyUI.Value;
						}
					}
					else
					{
						// Disabled detectors show NaN everywhere.
						m_currPower[i].Value = double.NaN;
						m_maxPower[i].Value = double.NaN;
						m_maxPowerFreq[i].Value = double.NaN;
					}
				}

				// The bar values start at entry 3 and only advance when an upper-half entry is
				// consumed.
				traceIndex = BARGRAPH_NUM;
				for (int i = 0; i < BARGRAPH_NUM; i++)
				{
					// An infinite upper-half entry leaves all remaining bar values unchanged.
					if (double.IsInfinity(m_macMeas.TraceResults[(int)DataTrace.Tvector][traceIndex]))
					{
						// there is nothing to align with
						break;
					}

					else if (double.IsInfinity(m_macMeas.TraceResults[(int)DataTrace.Tvector][traceIndex - BARGRAPH_NUM]))
					{	// there is nothing to align with; only the lower bar will appear
						// The matching lower entry is infinite, so the bar takes the upper-half
						// value with its own maximum tracking.
						if (m_detectorState[i].Value)
						{
							m_currBarPower[i].Value = m_macMeas.TraceResults[(int)DataTrace.Tvector][traceIndex++];
							if (double.IsNaN(m_maxBarPower[i].Value) || m_currBarPower[i].Value > m_maxBarPower[i].Value)
							{
								m_maxBarPower[i].Value = m_currBarPower[i].Value;
								m_maxPowerFreq[i].Value = m_centerFrequencyUI.Value;
							}
						}
						else
						{
							m_currBarPower[i].Value = double.NaN;
							m_maxBarPower[i].Value = double.NaN;
							m_maxPowerFreq[i].Value = double.NaN;
						}
					}
					else if (m_detectorState[i].Value)
					{
						// Otherwise the bar mirrors the main detector and its maximum, so the
						// following comparison only fires when the maximum is NaN.
						m_currBarPower[i].Value = m_currPower[i].Value;
						m_maxBarPower[i].Value = m_maxPower[i].Value;
						if (double.IsNaN(m_maxBarPower[i].Value) || m_currBarPower[i].Value > m_maxBarPower[i].Value)
						{
							m_maxBarPower[i].Value = m_currBarPower[i].Value;
							m_maxPowerFreq[i].Value = m_centerFrequencyUI.Value;
						}
					}
					else
					{
						m_currBarPower[i].Value = double.NaN;
						m_maxBarPower[i].Value = double.NaN;
						m_maxPowerFreq[i].Value = double.NaN;
					}
				}

				// Example: an FFT RBW of 1000 Hz gives 1.8258373701281112 / 1000, about 1.83 ms.
				m_captureTime.Value =
					(1.8258373701281112 / m_macMeas.FFTSpectrumRBW);
			}
			else
			{
				// Results too short for three detectors blank the current values; maxima are kept.
				for (int i = 0; i < BARGRAPH_NUM; i++)
				{
					m_currPower[i].Value = double.NaN;
					m_currBarPower[i].Value = double.NaN;
				}
				m_captureTime.Value = double.NaN;
			}

			return needRestart;
		}

		private void SetupAnalogDemod()
		{
			// Audio demodulation settings are sent straight to the MAC; this needs no full MAC
			// setup, so OnProcessResults calls it every pass.
			DemodType selected = (DemodType)DataDictionary.SafeGet<IEnumParameter>("DemodType").Value;
			if (selected != DemodType.Off)
			{
				m_macMeas.AD_AudioEnable = true;

				m_macMeas.AD_RBW3dB = DataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").Value;
				m_macMeas.AD_Continuous = true;

				Deemphasis deemp = (Deemphasis)DataDictionary.SafeGet<IEnumParameter>("Deemphasis").Value;
				// De-emphasis is enabled for any setting but Off, and its time constant comes from
				// PhysicsTypeRules.
				m_macMeas.AD_DeEmphasisEnable = (deemp != Deemphasis.Off) ? true : false;
				m_macMeas.AD_DeEmphasis = PhysicsTypeRules.DeEmphasisToTime(deemp);
				m_macMeas.AD_DemodType = selected;
			}
			else
			{
				m_macMeas.AD_AudioEnable = false;
			}
		}

		private double GetDetLimitDelta(double freq, double amptd, int limitNum)
		{
			// 9kHz and 150kHz overlaps. 
			// For CISPR16 (2007ver.), it is specified to use 150kHz value if gets same value in overlap of 9kHz and 150kHz.
			// (figure 2 - p22, figure 3 - p30, figure 4 - p31)
			double limitY = LimitHandler[limitNum].GetFixedFrequencyLimit(freq);

			// The handler returns 1000 or more when no limit segment covers the frequency, and
			// that is reported as no delta.
			if (limitY >= 1000)	// no segment found
			{
				return -999;
			}
			else
			{
				// The delta is amplitude minus limit, so a positive value is above the limit;
				// example: 40 dBuV against 46 dBuV gives -6.
				return amptd - LimitHandler[limitNum].GetFixedFrequencyLimit(freq);
			}
		}

        protected override void OnAllocateArraySegments(object sender, EventArgs args)
        {
            // Creates any missing segment objects, then lets the base allocate each one to its
            // full capacity and shrinks it to length 0, so later Resize calls never grow past
            // capacity.
            base.OnAllocateArraySegments(sender, args);

            for (int k = 0; k < TRACE_NUM; k++)
			{
				if (m_traceY[k] == null)
				{
					m_traceY[k] = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
				}
				if (m_traceYCurrent[k] == null)
				{
					m_traceYCurrent[k] = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
				}
				if (m_traceYPrevious[k] == null)
				{
					m_traceYPrevious[k] = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
				}
				if (m_traceYAvg[k] == null)
				{
					m_traceYAvg[k] = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
				}
				if (m_traceYTmp[k] == null)
				{
					m_traceYTmp[k] = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
				}
				if (m_FSSpectrumTraceArray[k] == null)
				{
					m_FSSpectrumTraceArray[k] = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
				}
				// Spectrum arrays get MaxTracePts capacity and full-scan arrays get
				// MAX_TRACE_POINT_FS.
				base.AllocSegment(m_traceY[k], MaxTracePts).Resize(0);
				base.AllocSegment(m_traceYCurrent[k], MaxTracePts).Resize(0);
				base.AllocSegment(m_traceYPrevious[k], MaxTracePts).Resize(0);
				base.AllocSegment(m_traceYAvg[k], MaxTracePts).Resize(0);
				base.AllocSegment(m_traceYTmp[k], MaxTracePts).Resize(0);
				base.AllocSegment(m_FSSpectrumTraceArray[k], MAX_TRACE_POINT_FS).Resize(0);
			}
			base.AllocSegment(m_traceX, MaxTracePts).Resize(0);
			base.AllocSegment(m_FSTraceX, MAX_TRACE_POINT_FS).Resize(0);
        }

		public override void AddScpi(ScpiTree theTree)
		{
			base.AddScpi(theTree);

			// Stored so it can be checked for null before any node is added.
			m_scpiTree = theTree;
			if (m_scpiTree != null)
			{
				// producing scpi tree
				ScpiCommand cmd = CreateCopyExchangeTraceCommand(new TraceCopyExchangeDelegate(CopyTrace));
				ScpiNode copyNode = new ScpiNode("COPY", cmd, null);

				// Find the TRACe node which is the parent node for trace TraceState
				ScpiNode traceNode = theTree.FindNode("TRACe:MONitor");
				// If the TRACe:MONitor node is absent, COPY is skipped, but the factories are
				// still connected.
				if (traceNode != null)
				{
					traceNode.AddChild(copyNode);
				}

				// The factories kept in fields are connected here, since the manager that created
				// them is already disposed.
				m_measSetupStateFactory.ConnectScpi(theTree);
				m_frequencyStateFactory.ConnectScpi(theTree);
				m_markerStateFactory.ConnectScpi(theTree);
				m_resultStateFactory.ConnectScpi(theTree);
				m_measAtCfStateFactory.ConnectScpi(theTree);
			}
		}

		protected override void SwappedIn()
		{
            base.SwappedIn();
			// The full-scan view takes the current reference level and twice the scale per
			// division; example: 10 dB per division becomes 20 in the full-scan view.
			IAmplitudeParameter refLevelFS = DataDictionary.SafeGet<IAmplitudeParameter>(NameStrings.ReferenceLevelFS);
			IRelativeAmplitudeParameter scalePerDivFS = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.ScalePerDivisonFS);

			refLevelFS.Value = DataDictionary.SafeGet<IAmplitudeParameter>(NameStrings.ReferenceLevel).Value;
			scalePerDivFS.Value = 2 * DataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.ScalePerDivison).Value;
		}

		public override void PrepareResources()
		{
			base.PrepareResources();

			// Subscribes to alignment requests while resources are held; ReleaseResources removes
			// the same handler.
			IAlignmentService alignService = InstrumentServiceProvider.GetService<IAlignmentService>();
			alignService.AlignmentRequestEnqueued += AlignService_AlignmentRequestEnqueued;

			m_traceX.Resize(0);
			m_FSTraceX.Resize(0);
			// Empties every buffer, then seeds each current trace with -1000 values and publishes
			// it, so the display starts from a defined floor.
			for (int t = 0; t < TRACE_NUM; t++)
			{
				m_traceY[t].Resize(0);
				m_traceYPrevious[t].Resize(0);
				m_traceYAvg[t].Resize(0);
				m_traceYTmp[t].Resize(0);
				m_FSSpectrumTraceArray[t].Resize(0);
				// Set initial properties to avoid empty results
				m_traceYCurrent[t].Resize(TRACE_POINTS);
				for (int i = 0; i < TRACE_POINTS; i++)
				{
					m_traceYCurrent[t][i] = -1000f;
				}

				m_traceYVector[t].Value = ListValueUtil.GetSAListValue(m_traceYCurrent[t]);
			}

			// handles FS measurement results after CF dependency
			SAListParameterArray<float> fsSpectrumTraceArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.FSSpectrumTraceArray);
			SAListParameter<double> traceFSX = DataDictionary.SafeGet<SAListParameter<double>>(NameStrings.FSTraceX);
			// Full-scan traces and the axis are copied from the parent application only when it
			// reports them valid.
			IEMIReceiverApp iBWCCApp = ParentApplication as IEMIReceiverApp;
			if (iBWCCApp.FSCTraceDataValid)
			{
				for (int t = 0; t < TRACE_NUM; t++)
				{
					iBWCCApp.TraceData[t].CopyTo(m_FSSpectrumTraceArray[t]);
					fsSpectrumTraceArray[t].Value = ListValueUtil.GetSAListValue(m_FSSpectrumTraceArray[t]);
				}
				iBWCCApp.TraceXData.CopyTo(m_FSTraceX);
				traceFSX.Value = ListValueUtil.GetSAListValue(m_FSTraceX);

			}

			// handles FS measurement results after trace display dependency.
			if (iBWCCApp.TraceDisplayFreqScan.Size != 0)
			{
				var traceDisplayFS = DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceDisplayFS);
				// Trace display states of the full-scan view follow the parent application's
				// frequency scan display flags.
				for (int t = 0; t < traceDisplayFS.Size; t++)
				{
					traceDisplayFS[t].Value = iBWCCApp.TraceDisplayFreqScan[t].Value;
				}
			}

			// The MAC is enabled before its own PrepareResources, and the results generator and
			// trigger events are prepared after it.
			m_macMeas.Enabled = true;
			m_macMeas.PrepareResources();
			m_resultsGenerator.PrepareResources();
			_triggerParamEvents.PrepareResources();
		}

		public override void ReleaseResources()
		{
			base.ReleaseResources();

			IAlignmentService alignService = InstrumentServiceProvider.GetService<IAlignmentService>();
			// Unsubscribes the same handler added in PrepareResources.
			alignService.AlignmentRequestEnqueued -= AlignService_AlignmentRequestEnqueued;

			// The MAC and results generator release first, then every buffer is emptied and marker
			// zoom is reset.
			m_macMeas.Enabled = false;
			m_macMeas.ReleaseResources();
			m_resultsGenerator.ReleaseResources();

			m_traceX.Resize(0);
			m_FSTraceX.Resize(0);
			for (int t = 0; t < TRACE_NUM; t++)
			{
				m_traceY[t].Resize(0);
				m_traceYCurrent[t].Resize(0);
				m_traceYPrevious[t].Resize(0);
				m_traceYAvg[t].Resize(0);
				m_traceYTmp[t].Resize(0);
				m_FSSpectrumTraceArray[t].Resize(0);
			}

			m_markerZoomNum.Value = 0;
		}

		public override void SetupSystemParamsStepRpgProviders()
		{
			base.SetupSystemParamsStepRpgProviders();

			// Set up the special case logic for Ext Gain
			SetupExtGainStepRpgProviders("YScalePerDiv");

			// set up RBW
			IFrequencyParameter rbwObj = DataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
            // RBW steps and knob moves walk the meters RBW table.
            rbwObj.StepProvider = new TableStepRpgProvider(DataDictionary, MonSpecTables.MetersRBWTable);
            rbwObj.RpgProvider = new TableStepRpgProvider(DataDictionary, MonSpecTables.MetersRBWTable);

			// center frequency
			IFrequencyParameter centerFreqStepObj = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
			// CF step uses EMI-specific step and knob providers.
			centerFreqStepObj.StepProvider = new EmiCFStepProvider(_dataDictionary, _parentApp);
			centerFreqStepObj.RpgProvider = new CFStepRpgProvider(_dataDictionary, _parentApp);
		}

		public override void DoAutoCouple(CoupleType option)
		{
			// Auto turns on both CF step auto and RBW auto mode; any other option turns both off.
			bool rbwAuto = option == CoupleType.Auto;

			// Resolution is deferred so both parameters change before dependencies are resolved
			// once.
			DependencyResolver.DeferResolve();

			DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State").Value = rbwAuto;
			DataDictionary.SafeGet<IBooleanParameter>("RbwMode").Value = rbwAuto;

			DependencyResolver.Resolve();

			// Auto coupling posts an advisory message; any other option clears the message line.
			if (m_messageService != null)
			{
				if (rbwAuto)
				{
					m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.AutoCouplingIsOnTxt));
				}
				else
				{
					m_messageService.ClearMsgLine();
				}
			}
		}

		public override void Start()
		{
			base.Start();

			// Limit swapping for per-MHz state runs with resolution deferred and is resolved once
			// afterward.
			DependencyResolver.DeferResolve();

			//sets up Y Axis after a change of limit line in use to PerMHzState off or whatnot
			PerMHzUtilities.SwapLimitsIfNeeded(_dataDictionary);

			DependencyResolver.Resolve();
		}
		// States
		protected override void OnSetup()
		{
			// Resets traces due to refresh, copies maxima into the bar maxima, clears the overload
			// latch, sets up demodulation, runs the setup assistant, writes MAC parameters and
			// calls MAC Setup, all under the state lock.
			if (m_profiling.Value)
			{
				m_stopWatch.Reset();
				m_stopWatch.Start();
			}

			lock (m_stateLock)
			{
				// Updating traces restart their hold and averaging on the first result after
				// setup.
				for (int i = 0; i < TRACE_NUM; i++)
				{
					if (m_traceUpdate[i].Value)
					{
						m_traceUpdatedOnce[i] = false;
					}
				}

                // Bar maxima start each setup from the main maxima.
                for (int detNum = 0; detNum < BARGRAPH_NUM; detNum++)
				{
					m_maxBarPower[detNum].Value = m_maxPower[detNum].Value;
				}

				// Clearing the latch lets a new overload be handled again.
				m_isMacOverload = false;
				m_noOverloadCounter = 0;

				// Setup Trace Demod
				SetupAnalogDemod();

				// Setup routing helper as we need to setup mac in far more places than just SetupParametersTomAC()
				m_setupAssistant.Run();

				// Runs after the setup assistant, so the values written here take effect on the
				// following MAC Setup.
				SetupParametersToMac(false);
				m_macMeas.Setup();

				// Cleared after MAC Setup, so the SetupOnly value already passed to the MAC
				// applies to this one setup.
				m_setupOnly.Value = false;
			}


			if (m_profiling.Value)
			{
				m_stopWatch.Stop();
				// The file is created if missing and then appended with a timestamp and the
				// elapsed milliseconds.
				if (!File.Exists(m_fileName))
				{
					// Create a file to write to.
					StreamWriter sw = File.CreateText(m_fileName);
					sw.Close();
				}
				{
					// This text is always added, making the file longer over time
					// if it is not deleted.
					StreamWriter sw = File.AppendText(m_fileName);
					sw.Write("\n");
					sw.Write(DateTime.Now);
					sw.Write("\n");
					sw.Write("OnSetup: ");
					sw.Write(m_stopWatch.Elapsed.TotalMilliseconds);
					sw.Write("\n");
					sw.Close();
				}
			}

		}

		private void SetupParametersToMac(bool isMacf = false)
		{
			lock (DataObject.SyncRoot)
			{	// Setup Parameters To MAC -----------------------------------
				// Copies frequency, RBW, detector, attenuation, preamp, analog out, trigger and
				// noise correction settings into the MAC under DataObject.SyncRoot.
				m_macMeas.Profiling = m_profiling.Value;

				m_macMeas.MeasurementContinuousMode = ContinuousMode.Value;

				m_macMeas.MeasRepeatCount = -1;

				m_macMeas.UsePrefilter = false;

				// Span and center frequency come from the raw parameters, not the UI center
				// frequency.
				m_macMeas.Span = _dataDictionary.SafeGet<IFrequencyParameter>("Span").Value;
				m_macMeas.CenterFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
				m_macMeas.ResolutionBW3dB = _dataDictionary.SafeGet<IFrequencyParameter>("Gaussian3dBRbw").Value;
				m_macMeas.ResolutionBW = _dataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").Value;
				m_macMeas.ResolutionBWType = "Gaussian";
				m_macMeas.FFTSpectrumRBW = _dataDictionary.SafeGet<IFrequencyParameter>(NameStrings.IFRBW3dB).Value;
				m_macMeas.EmcStandard = (EmcStandard)_dataDictionary.SafeGet<IEnumParameter>(Names.EmcStandard).Value;

                // Calculate num of detectors
				CalculateNumDetectors(isMacf);
				// Example: with every detector disabled, the count is 0 but the MAC still gets 1.
				m_macMeas.NumDetectors = (m_numDetectors < 1) ? 1 : m_numDetectors;

				if (isMacf)
				{
					var timesDwell =
						_dataDictionary.SafeGet<ITimeParameterArray>("MAMDetDwell");

					// Example: detectors with dwells 0.1 s, Off and 0.5 s give a sweep time of 0.5
					// s; all Off leaves -999.
					longestDwellTime = -999;
					for (int i = 0; i < TRACE_NUM; i++)
					{
						if ((DetectorMAM)m_macfDetType[i].Value != DetectorMAM.Off &&
							timesDwell[i].Value > longestDwellTime)
						{
							longestDwellTime = timesDwell[i].Value;
						}
					}

					m_macMeas.SweepTime = longestDwellTime;
					// The three MAC detector slots take the types of the active detectors in
					// order, read through m_activeDetectorIdx.
					m_macMeas.DetectorMode = EnumMappingUtils.SetDetectorType((DetectorMAM)m_macfDetType[m_activeDetectorIdx[0]].Value);
					m_macMeas.Detector2Mode = EnumMappingUtils.SetDetectorType((DetectorMAM)m_macfDetType[m_activeDetectorIdx[1]].Value);
					m_macMeas.Detector3Mode = EnumMappingUtils.SetDetectorType((DetectorMAM)m_macfDetType[m_activeDetectorIdx[2]].Value);
				}
				else
				{
					// Outside measure-at-CF, the measurement time sets the sweep time and the
					// bargraph detector modes set the detector types.
					m_macMeas.SweepTime = _dataDictionary.SafeGet<ITimeParameter>(BriroDor.Names.MeasTime).Value;
					m_macMeas.DetectorMode = EnumMappingUtils.SetDetectorType((Detector)m_detectorMode[m_activeDetectorIdx[0]].Value);
					m_macMeas.Detector2Mode = EnumMappingUtils.SetDetectorType((Detector)m_detectorMode[m_activeDetectorIdx[1]].Value);
					m_macMeas.Detector3Mode = EnumMappingUtils.SetDetectorType((Detector)m_detectorMode[m_activeDetectorIdx[2]].Value);
				}

				m_macMeas.IFFFTDetectorMode = (PhysicsEnums.DetectorMode)
					PhysicsEnums.DetectorMode.PeakDetector;

				m_macMeas.SimultaneousTraces = 2;

				m_macMeas.VbwAvgType = AverageType.Linear;
				m_macMeas.VbwAvgType2 = AverageType.Linear;
				m_macMeas.VbwAvgType3 = AverageType.Linear;

				// Band lock and filter tuning follow the center frequency; OnProcessResults
				// rechecks the band lock each pass.
				m_macMeas.RFPresel_BandLock =
					FftBucketProviderEmcTime.GetBandLock(m_macMeas.CenterFrequency);
				m_macMeas.RFPresel_FilterTuningFrequency = m_macMeas.CenterFrequency;
				m_macMeas.PreSelectorOffset = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust").Value;

				m_macMeas.MechanicalAttenuation = DataDictionary.SafeGet<IDoubleParameter>("Mechanical Atten").Value;
				m_macMeas.ElectricalAttenuationBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;
				m_macMeas.ElectricalAttenuation = DataDictionary.SafeGet<IDoubleParameter>("Electrical Atten").Value;
				
				// Setting internal preamp
				if (DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp").Value)
				{
					// The below-3.6 GHz preamp band selects Low mode; every other band selects
					// High.
					if (Equals(DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band").Value,
							PreampBand.Below3p6G))
					{
						m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Low;
					}
					else
					{
						m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.High;
					}
				}
				else
				{
					m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Off;
				}
				
				DemodType demodType =
					(DemodType)DataDictionary.SafeGet<IEnumParameter>("DemodType").Value;
				AnalogOutMode analogOutMode =
					(AnalogOutMode)DataDictionary.SafeGet<IEnumParameter>("Analog Out").Value;

				// Analog out is switched to zero span whenever any demodulation is on; the Analog
				// Out parameter read above is not used for this choice.
				if (demodType == DemodType.Off)
				{
					m_macMeas.SAInputOutputs.AnalogOut = AnalogOutMode.Off;
				}
				else
				{
					m_macMeas.SAInputOutputs.AnalogOut = AnalogOutMode.ZeroSpan;
				}
                //Trigger
				TriggerUtils.SetMacParameters(m_macMeas, DataDictionary, -999);
				m_macMeas.PhaseNoiseOpt = 2;	// Hide this from UI (force it to high perform)

                // Noise corrections are set only when the parameter exists.
                if (DataDictionary.SafeGet<IOnOffParameter>("NoiseCorrections") != null)
				{
					m_macMeas.NoiseCorrections = DataDictionary.SafeGet<IOnOffParameter>("NoiseCorrections").Value.Equals(OnOffValue.On);
				}
			}

			// Set after the lock is released, from the flag that OnSetup or DoMeasAtCf clears
			// after MAC Setup.
			m_macMeas.SetupOnly = m_setupOnly.Value;
		}

		private void CalculateNumDetectors(bool isMacf = false)
		{
			// Collects the indexes of enabled detectors into m_activeDetectorIdx and stores the
			// count. Example: states [false, true, true] give indexes 1 and 2 and a count of 2.
			int k = 0;

			if (isMacf)
			{
				for (int i = 0; i < TRACE_NUM; i++)
				{
					if ((DetectorMAM)m_macfDetType[i].Value != DetectorMAM.Off)
					{
						m_activeDetectorIdx[k++] = i;
					}
				}
			}
			else
			{
				for (int i = 0; i < m_detectorState.Size; i++)
				{
					if (m_detectorState[i].Value)
					{
						m_activeDetectorIdx[k++] = i;
					}
				}
			}

			m_numDetectors = k;
		}


		public void ResetTraceStateWhenCFChanged()
		{
			// Three processing passes must run before traces are marked updated once again; the
			// sweep engine is set up again on the last of them.
			m_traceUpdateCounterForCF = 3;
			for (int i = 0; i < TRACE_NUM; i++)
			{
				if (m_traceUpdate[i].Value)
				{
					m_traceUpdatedOnce[i] = false;
				}
			}

			// Forces markers to be redrawn against the reset traces.
			_dirtyMarker.Value = true;
		}

		protected override void OnAcquisition()
		{
            if (m_profiling.Value)
			{
				m_stopWatch.Reset();
				m_stopWatch.Start();
			}

			// A restart request raised before this acquisition is dropped, since the new Execute
			// uses current settings.
			m_restartPendingState = false;

			m_macMeas.Execute();

			if (m_profiling.Value)
			{
				m_stopWatch.Stop();
				if (!File.Exists(m_fileName))
				{
					// Create a file to write to.
					StreamWriter sw = File.CreateText(m_fileName);
					sw.Close();
				}
				{
					// This text is always added, making the file longer over time
					// if it is not deleted.
					StreamWriter sw = File.AppendText(m_fileName);
					sw.Write("\n");
					sw.Write(DateTime.Now);
					sw.Write("\n");
					sw.Write("OnAcquisition: ");
					sw.Write(m_stopWatch.Elapsed.TotalMilliseconds);
					sw.Write("\n");
					sw.Close();
				}
			}
		}

        protected override void OnProcessResults()
		{
            if (m_profiling.Value)
			{
				m_stopWatch.Reset();
				m_stopWatch.Start();
			}
            

			// Status bits from the MAC are mapped first, so they reflect this result.
			EmiUtilities.ProcessStatusBits(m_macMeas.StatusBits, _statusBitsManager);

			// Averaging state is refreshed every pass, because the average type may have changed
			// it.
			_measSM.AverageState = _averageState.Value;	// Average may be changed by average type changes

			m_macMeas.CenterFrequency = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            // check for band change, and re-do the measurement if necessary; not reliably done by DepInfos
			if (m_macMeas.RFPresel_BandLock != FftBucketProviderEmcTime.GetBandLock(m_macMeas.CenterFrequency))
            {
				// A new band needs a full setup, so the band lock is updated and the measurement
				// restarted.
				m_macMeas.RFPresel_BandLock =
					FftBucketProviderEmcTime.GetBandLock(m_macMeas.CenterFrequency);
                AbortAndRestart();
            }
			m_macMeas.RFPresel_FilterTuningFrequency = m_macMeas.CenterFrequency;
			
			//Setup Analog Demodulation - does not require full mac setup
			SetupAnalogDemod();
			// Counts down the passes after a CF change; at 1 the sweep engine is set up again,
			// since the trace length may have changed.
			if (m_traceUpdateCounterForCF > 0)
            {
                if (m_traceUpdateCounterForCF == 1)
                {
                    // trace length might have been changed
                    m_macMeas.AcqHandler.SweepEngine.Setup();
                }
                m_traceUpdateCounterForCF--;
            }

			// Update the current and possibly since min results and refresh the results to the display
			// If a change in our measurement state requires a restart it set by restart.. We cannot abort
			// from here within the OnProcessResults so we need to wait abit longer
			lock (SyncRoot)
			{
				// When a restart is pending, this result is skipped and the flag cleared instead.
				if (!m_restartPendingState)
				{
					// Bargraph powers are updated before the traces, and an unusable result skips
					// autorange below.
					bool needRestart = UpdateResult();

					// A trace is processed if it updates every sweep or has not been seeded yet; a
					// frozen trace takes one result after a reset.
					for (int i = 0; i < TRACE_NUM; i++)
					{
						if (m_traceUpdate[i].Value || m_traceUpdatedOnce[i] == false)
						{
							m_resultsGenerator.GetMacResults(ref m_traceX, ref m_traceYCurrent[i]);
							UpdateTracesAccordingToTraceType(i, m_traceUpdatedOnce[i]);

							// The flag is set only once the CF counter is 0, so traces keep
							// reseeding during the passes after a CF change.
							if (m_traceUpdateCounterForCF == 0 && m_traceUpdatedOnce[i] == false)
							{
								m_traceUpdatedOnce[i] = true;
							}
						}
					}

					// The shared axis is published after all traces, so listeners see the final
					// length.
					if (m_traceX != null)
					{
						m_traceXVector.Value = ListValueUtil.GetSAListValue(m_traceX);
					}

				    // Autorange runs only on a usable result.
				    if (!needRestart)
				    {
				        ProcessAutorange();
				    }
                }
				else
				{
					m_restartPendingState = false;
				}
			
				// why use ResultsUpdated?
				// the front panel markers use IMonitorSpectrum
				// to see if we have data so we can display at start up
				// we need some way to check the current data exists
				// Note: this value isn't cleared anywhere, but since there are no
				// current plans to write a clear trace command, this shouldn't be
				// an issue until that's implemented.
				ResultsUpdated = true;

				// Send all trace available event
				EventHelper.SafeInvokeEvent(ResultsChanged, this, EventArgs.Empty);
			}
            if (m_profiling.Value)
			{
				m_stopWatch.Stop();
				if (!File.Exists(m_fileName))
				{
					// Create a file to write to.
					StreamWriter sw = File.CreateText(m_fileName);
					sw.Close();
				}
				{
					// This text is always added, making the file longer over time
					// if it is not deleted.
					StreamWriter sw = File.AppendText(m_fileName);
					sw.Write("\n");
					sw.Write(DateTime.Now);
					sw.Write("\n");
					sw.Write("OnProcessResults: ");
					sw.Write(m_stopWatch.Elapsed.TotalMilliseconds);
					sw.Write("\n");
					sw.Close();
				}
			}
		}

		protected override void ExitProcessResults()
		{
			base.ExitProcessResults();
			// Keeps the marker display dirty while more than one CF-reset pass remains.
			if (m_traceUpdateCounterForCF > 1)
			{
				_dirtyMarker.Value = true;
			}
		}

		protected override void OnMeasOff()
		{
			base.OnMeasOff();

			// On measurement off, a raised preamp warning is cleared with the preamp minimum
			// frequency.
			IBooleanParameter warning = DataDictionary.SafeGet<IBooleanParameter>("InternalPreampWarning");
			if (warning.Value)
            {
				EmiInternalPreampWarningDepInfo.ClearPreampWarning(warning, EmiInternalPreampWarningDepInfo.GetPreampMinFreqObj(EmiInternalPreampWarningDepInfo.GetPreampMinFreq(DataDictionary)));
            }
		}

		protected override void ExitMeasOff()
		{
			base.ExitMeasOff();
			// Runs the virtual global check before the preamp warning check.
			ValidateMeasGlobals();

			//set the warning - it gets cleared by setting it false elsewhere
			if (DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp").Value)
			{
				double CF = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI").Value;
				double span = DataDictionary.SafeGet<IFrequencyParameter>("Span").Value;
                
				double preampMinFreq = EmiInternalPreampWarningDepInfo.GetPreampMinFreq(DataDictionary);

				// Example: CF 10 MHz and span 20 MHz give a start of 0 Hz; if that is below the
				// preamp minimum, the warning is raised.
				double startFreq = CF - (span / 2.0);

				if (startFreq < preampMinFreq)
				{
					IBooleanParameter warning = DataDictionary.SafeGet<IBooleanParameter>("InternalPreampWarning");
					EmiInternalPreampWarningDepInfo.SetPreampWarning(warning, EmiInternalPreampWarningDepInfo.GetPreampMinFreqObj(preampMinFreq));
				}
			}
		}

		protected override void OnIdle()
		{
			base.OnIdle();
            // Only single mode aborts acquisition here; continuous mode keeps sweeping.
            if (!DataDictionary.SafeGet<IBooleanParameter>(
					"Continuous Mode").Value)
			{
				// in single sweep mode, callings Instrument.Abort()
				m_macMeas.AcqHandler.Abort();
				// Any Aborts done in Idle require follow on Setup call for Monitor Spectrum due to
				// Average mode handling of aborts. Onready will check flag to determine
				// if followup Setup for Monitor spectrum Single Shot mode was needed due to Idle abort.
				//  OnReady will also be triggered from OnIdle finishing
				m_forcePhysicsAbort = true;
			}
		}

		protected override void OnReady()
		{
			base.OnReady();

			// The follow-up acquisition Setup runs only when averaging is on; otherwise the flag
			// stays set.
			if (m_forcePhysicsAbort && _measSM.AverageState == true)
			{	// Reset Abort flag
				m_forcePhysicsAbort = false;
				//calling Instrument.Setup() after Idle
				m_macMeas.AcqHandler.Setup();
			}
		}

		// External methods
		protected virtual void ValidateMeasGlobals()
		{
		}

		// Common
		public void UpdateTracesAccordingToTraceType(int i, bool traceUpdateOnce)
		{
			// First trace updated event will update all traces anyway
			// and it is exactly same behavior with 2000-style.
			if (!traceUpdateOnce)
			{
				// When the trace is not yet seeded, the new result becomes both the displayed
				// trace and the accumulator, with no hold or averaging.
				m_traceYVector[i].Value = ListValueUtil.CopyAndGetSAListValue(m_traceYCurrent[i], m_traceY[i]);

				// Pre-copy for averaging calculation
				m_traceYPrevious[i].Resize(m_traceYCurrent[i].Length);
				m_traceYCurrent[i].CopyTo(m_traceYPrevious[i]); // basically this is the spectrum trace

				if ((TraceType)m_traceTypeArray[i].Value == TraceType.Average)
				{
					m_traceYTmp[i].Resize(m_traceYCurrent[i].Length);
					// For power or voltage averaging, the accumulator is seeded in linear units,
					// which the averaging branches expect; log power averaging keeps dBm.
					if (Equals(m_averageType.Value, AverageType.Power))
					{
						ConvertDbmToPower(m_traceYCurrent[i], m_traceYPrevious[i]);
					}
					else if (Equals(m_averageType.Value, AverageType.Voltage))
					{
						ConvertDbmToVoltage(m_traceYCurrent[i], m_traceYPrevious[i]);
					}
				}
				return;
			}

			// And following is only applicable to plot-traces

			// pre-operation for further detector calculation
			if (m_traceYPrevious[i] == null || m_traceYPrevious[i].Length != m_traceYCurrent[i].Length)
			{
                // If the accumulator length no longer matches, it is resized to the axis length
                // before use.
                m_traceYPrevious[i].Resize(m_traceX.Length);
			}
			switch ((TraceType)m_traceTypeArray[i].Value)
			{
				// Normal shows the new result and keeps it as the accumulator.
				case TraceType.Normal:	// PosPeak
					m_traceYVector[i].Value = ListValueUtil.CopyAndGetSAListValue(m_traceYCurrent[i], m_traceY[i]);
					m_traceYCurrent[i].CopyTo(m_traceYPrevious[i]);
					break;

                case TraceType.MaxHold: // MaxDetector
					// The hold result stays in m_traceYPrevious, is shown, and is copied back into
					// the current trace.
					Averaging.DoAverage(m_traceYCurrent[i], m_traceYPrevious[i], 2, Averaging.AverageType.Maximum);
					m_traceYVector[i].Value = ListValueUtil.CopyAndGetSAListValue(m_traceYPrevious[i], m_traceY[i]);
					m_traceYPrevious[i].CopyTo(m_traceYCurrent[i]);
					break;

                case TraceType.MinHold: // MinDetector
					// Same flow as max hold, using the minimum.
					Averaging.DoAverage(m_traceYCurrent[i], m_traceYPrevious[i], 2, Averaging.AverageType.Minimum);
					m_traceYVector[i].Value = ListValueUtil.CopyAndGetSAListValue(m_traceYPrevious[i], m_traceY[i]);
					m_traceYPrevious[i].CopyTo(m_traceYCurrent[i]);
					break;

                case TraceType.Average:	// LogAverager/RMSAverager
					// Log power averages the dBm values directly, with the running counter as the
					// average count.
					if (Equals(m_averageType.Value, AverageType.LogPower))
					{
						Averaging.DoAverage(m_traceYCurrent[i],
											m_traceYPrevious[i], m_traceX.Length, _averageCounter.Value, Averaging.AverageType.Scalar);

						m_traceYVector[i].Value = ListValueUtil.CopyAndGetSAListValue(m_traceYPrevious[i], m_traceY[i]);
					}
					else if (Equals(m_averageType.Value, AverageType.Power))
					{
						// Power averaging: dBm to linear power, average in linear units, then back
						// to dBm for display; -10 dBm is 0.1 in linear units.
						ConvertDbmToPower(m_traceYCurrent[i], m_traceYTmp[i]);
						Averaging.DoAverage(m_traceYTmp[i],
											m_traceYPrevious[i], m_traceX.Length, _averageCounter.Value, Averaging.AverageType.Scalar);

						// write back average results to spectrum trace
						ConvertPowerToDbm(m_traceYPrevious[i], m_traceYTmp[i]);
						m_traceYVector[i].Value = ListValueUtil.CopyAndGetSAListValue(m_traceYTmp[i], m_traceY[i]);
					}
					else
					{
						// Voltage averaging follows the same path in voltage units; -20 dBm
						// becomes 0.1.
						ConvertDbmToVoltage(m_traceYCurrent[i], m_traceYTmp[i]);
						Averaging.DoAverage(m_traceYTmp[i],
											m_traceYPrevious[i], m_traceX.Length, _averageCounter.Value, Averaging.AverageType.Scalar);
						// write back average results to spectrum trace
						ConvertVoltageToDbm(m_traceYPrevious[i], m_traceYTmp[i]);
						m_traceYVector[i].Value = ListValueUtil.CopyAndGetSAListValue(m_traceYTmp[i], m_traceY[i]);
					}
					break;
			}
		}

		protected override void OnAbort(MeasStateMachine.MeasState lastState)
		{
            if (m_profiling.Value)
			{
				m_stopWatch.Reset();
				m_stopWatch.Start();
			}

			// The MAC is aborted first, then a waiting measure-at-CF run is released with its
			// values still at -999.
			m_macMeas.Abort();
			// An aborted sweep never completes, so a measure-at-CF waiting for it is released.
			if (m_isMacf)
				m_macfAutoReset.Set();

            // Timing is appended to the profiling file as in the other handlers.
            if (m_profiling.Value)
			{
				m_stopWatch.Stop();
				if (!File.Exists(m_fileName))
				{
					// Create a file to write to.
					StreamWriter sw = File.CreateText(m_fileName);
					sw.Close();
				}
				{
					// This text is always added, making the file longer over time
					// if it is not deleted.
					StreamWriter sw = File.AppendText(m_fileName);
					sw.Write("\n");
					sw.Write(DateTime.Now);
					sw.Write("\n");
					sw.Write("OnAbort: ");
					sw.Write(m_stopWatch.Elapsed.TotalMilliseconds);
					sw.Write("\n");
					sw.Close();
				}
			}
		}

		/// <summary>
		/// Catching the full sweep complete event 
		/// </summary>
		private void OnMacCompleted(object sender, EventArgs e)
		{
			// Outside measure-at-CF, completion is passed to the state machine; during it, the
			// packed detector results are checked and stored.
			if (!m_isMacf)
			{
				SignalMeasControlEv(MeasControlEv.ToCompleted);
			}
			else
			{
				double[] tmpValue = new double[TRACE_NUM];
				bool isInvalidValue = false;

				// Only the first m_numDetectors packed entries are checked; an infinite or NaN
				// value rejects the whole result.
				for (int i = 0; i < m_numDetectors; i++)
				{
					tmpValue[i] = m_macMeas.TraceResults[(int)DataTrace.Tvector][i];
					if (double.IsInfinity(tmpValue[i]) || double.IsNaN(tmpValue[i]))
					{
						isInvalidValue = true;
						break;
					}
				}

				if (isInvalidValue == false)
				{
					int k = 0;
					// Packed values go to the non-Off detectors in order; example: with detector 0
					// Off, entries 0 and 1 go to detectors 1 and 2.
					for (int i = 0; i < TRACE_NUM; i++)
					{
						if ((DetectorMAM)m_macfDetType[i].Value != DetectorMAM.Off)
						{
							// if PerMHzState is turned on, adjust Det#.Value according to RBW.
							m_macfDetValue[i].Value = tmpValue[k++];
							if (_perMHzState.Value)
							{
								m_macfDetValue[i].Value = PerMHzUtilities.ConvertToPerMHzValue(_metersRbw.Value, m_macfDetValue[i].Value);
							}
						}
					}
					// Signalling here unblocks the WaitOne in DoMeasAtCf. If every execute returns
					// invalid values, that wait ends only at an abort (OnAbort).
					m_macfAutoReset.Set();		// Persistence should be required
				}
				else
				{
					// An invalid result reruns the MAC, so only a valid result or an abort ends
					// the wait in DoMeasAtCf.
					m_macMeas.Execute();
				}
			}
		}

		private void OnMacOverload(object sender, EventArgs e)
		{		// handle Auto Range in overload condition (not done regularly for performance)
			// Acts only with autorange on and no overload already latched; the latch holds until
			// OnSetup clears it.
			if (m_meterAutoRange.Value && !m_isMacOverload)
			{
				m_isMacOverload = true;

				// Example: 6 dB becomes 8 dB; at 10 dB or more, an auto-managed preamp that is on
				// is turned off, otherwise attenuation rises by 10 dB.
				if (m_atten.Value < 10)
				{
					m_atten.Value = m_atten.Value + 2;
				}
				else if (m_meterAutoPreamp.Value && m_preampState.Value)
				{	// autorange logic occurs when preamp is turned on
					m_preampState.Value = false;
				}
				else
				{
					m_atten.Value = m_atten.Value + 10;
				}

				// Refresh the autorange values as we are aborting
				// and restarting to recalculate the updated values.
				m_autorangeUpPeakCounter = 0;
				// Peak collection starts over after the restart.
				m_autorangeUpPeak = -999;
				// Abort measurement from OnMacOverload event handler will stop Watchdog so reset watchdog under restart
				AbortAndRestart(true);
			}
		}

		private void DiagParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
		{
			// The new physics source location, its type and the simulation type go straight to the
			// MAC before the restart.
			DiagAcqEventArgs dgea = (DiagAcqEventArgs)e;
			m_macMeas.DataSourceLocationType = dgea.PhysicsSourceLocationType;
			m_macMeas.DataSourceLocation = dgea.PhysicsSourceLocation;
			m_macMeas.DataSourceSimulationType = dgea.SimulationType;
			//restart as a different mac is now in play
			AbortAndRestart();
		}

		//Event Handlers
		private void ForceRestart(object sender, EventArgs e)
		{
			AbortAndRestart();
		}

		private void ExtGainPreamp_ValueChanged(object sender, EventArgs e)
		{
			// Each gain change resets maxima and restarts only when its own gain is the selected
			// one.
			if ((ExtGain)m_extGainValueSelection.Value == ExtGain.PreampLo)
			{
				DoResetMaxPower();
				AbortAndRestart();
			}
		}

		private void ExtGainMs_ValueChanged(object sender, EventArgs e)
		{
			if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Mid)
			{
				DoResetMaxPower();
				AbortAndRestart();
			}
		}

		private void ExtGainBts_ValueChanged(object sender, EventArgs e)
		{
			if ((ExtGain)m_extGainValueSelection.Value == ExtGain.High)
			{
				DoResetMaxPower();
				AbortAndRestart();
			}
		}

		private void PreselAdjust_ValueChanged(object sender, EventArgs e)
		{
			// Maxima are reset before the restart, because they were measured with the old
			// preselector adjustment.
			DoResetMaxPower();
			AbortAndRestart();
		}

		private void CentFreqOrSpan_ValueChanged(object sender, EventArgs e)
		{
			// Every limit line is rebuilt from its points, since relative limits depend on center
			// frequency and span.
			for (int i = 0; i < 6; i++)
			{
				m_limitHandler[i].BuildFromXY();
			}
		}

		// This gets called when sweep is finished
		private void TraceX_ValueChanged(object sender, EventArgs e)
		{
			// Runs limit evaluation against the new sweep's axis.
			m_limitHandler.Execute();
		}

		private void LimitDisplay_ValueChanged(object sender, EventArgs e)
		{
			// FindIndex recovers which limit's parameter raised the event.
			int i = m_limitDisplay.FindIndex(sender);
			m_limitHandler[i].On = m_limitDisplay[i].Value;
		}

		private void LimitTrace_ValueChanged(object sender, EventArgs e)
		{
			int i = m_limitTrace.FindIndex(sender);
			// LimitTrace holds a 1-based trace number, and the handler stores it 0-based.
			m_limitHandler.SetTraceNum(i, m_limitTrace[i].Value - 1);
		}

		private void Upper_ValueChanged(object sender, EventArgs e)
		{
			int i = m_limitUpper.FindIndex(sender);
			UpdateLimitTrace(i, true);
		}

		private void LimitX_ValueChanged(object sender, EventArgs e)
		{
			int i = m_limitX.FindIndex(sender);
			UpdateLimitTrace(i, true);
		}

		private void UpdateLimitTrace(int index, bool upper)
		{
			// Both callers pass true, so the limit is always treated as an upper limit here.
			m_limitHandler[index].Upper = upper;
			double[] limitX = (double[])m_limitX[index].Value.ToArray();
			double[] limitUpper = (double[])m_limitUpper[index].Value.ToArray();

			// Length is not changed by changing Value, the change is canceled
			// No propagation of the change to the LimitUpper
			if (limitX.Length != limitUpper.Length)
			{	// Ignore change from LimitUpper if not same length
				// Tables of unequal length are ignored, leaving the previous limit in place until
				// both arrays match.
				return;
			}

			// The list is built with 1000 for upper and -1000 for lower; GetDetLimitDelta treats
			// limit values of 1000 or more as no segment.
			XYList xyList = new XYList((upper) ? 1000 : -1000);
			for (int i = 0; i < limitX.Length; ++i)
			{
				xyList.Add(new XYPair(limitX[i], limitUpper[i]));
			}
			// Assigning XY replaces the limit's whole point list.
			m_limitHandler[index].XY = xyList;
		}

		private void MarginState_ValueChanged(object sender, EventArgs e)
		{
			int i = m_limitMarginState.FindIndex(sender);
			// Margin is the absolute value when enabled and 0 when off; example: -3 dB gives 3.
			m_limitHandler[i].Margin = (m_limitMarginState[i].Value) 
                ? Math.Abs(m_limitMarginVal[i].Value) : default(double);
		}

		private void MarginVal_ValueChanged(object sender, EventArgs e)
		{
			int i = m_limitMarginVal.FindIndex(sender);
			// Same rule as the state handler, so either change leaves the margin consistent.
			m_limitHandler[i].Margin = (m_limitMarginState[i].Value) 
                ? Math.Abs(m_limitMarginVal[i].Value) : default(double);
		}

		private void RelToCF_ValueChanged(object sender, EventArgs e)
		{
			int i = m_limitRelToCF.FindIndex(sender);
			m_limitHandler[i].RelToCF = m_limitRelToCF[i].Value;
		}

		private void RelToRL_ValueChanged(object sender, EventArgs e)
		{
			int i = m_limitRelToRL.FindIndex(sender);
			m_limitHandler[i].RelToRL = m_limitRelToRL[i].Value;
		}

		private void LimitXOffset_ValueChanged(object sender, EventArgs e)
		{
			int i = m_limitXOffset.FindIndex(sender);
			m_limitHandler[i].XOffset = m_limitXOffset[i].Value;
		}

		private void LimitYOffset_ValueChanged(object sender, EventArgs e)
		{
			int i = m_limitYOffset.FindIndex(sender);
			m_limitHandler[i].YOffset = m_limitYOffset[i].Value;
		}

		private void LimitAmptdInterpolate_ValueChanged(object sender, EventArgs e)
		{
			int i = m_limitAmptdInterpolate.FindIndex(sender);
			// Log amplitude interpolation is on only for the Log setting.
			m_limitHandler[i].LogAmpl = ((EnumLogLin)m_limitAmptdInterpolate[i].Value == EnumLogLin.Log);
		}

		private void LimitControlInterpolate_ValueChanged(object sender, EventArgs e)
		{
			int i = m_limitControlInterpolate.FindIndex(sender);
			// Log frequency interpolation is on only for the Log setting.
			m_limitHandler[i].LogFreq = ((EnumLogLin)m_limitControlInterpolate[i].Value == EnumLogLin.Log);
		}

		private void RefLevel_ValueChanged(object sender, EventArgs e)
		{
			// Loops over exactly 6 limits, matching the count the handler was built with.
			for (int i = 0; i < 6; i++)
			{
				m_limitHandler[i].RL = m_relLevel.Value;
			}
		}

		private void TestLimits_ValueChanged(object sender, EventArgs e)
		{
			// Applies to the whole handler, not one limit.
			m_limitHandler.TestLimits = m_testLimits.Value;
		}

		#region Alignment event handling

		private void AlignService_AlignmentRequestEnqueued(object sender, EventArgs e)
		{
			// if there is an alignment and not idle and in continuous mode then
			// take current measurement, abort and restart
			if (_measSM.CurState != BriroDor.StateMachine.MeasStateMachine.MeasState.Idle
				&& DataDictionary.SafeGet<IBooleanParameter>(
					"Continuous Mode").Value == true)
			{
				// do a partial restart, just re-ARM
				m_macMeas.AcqHandler.SweepEngine.Abort();
				// Only the sweep engine is aborted and executed again; no MAC setup is repeated.
				m_macMeas.AcqHandler.SweepEngine.Execute();
			}
		}

		#endregion

		public void SetSpan(double val)
		{
			IFrequencyParameter span = DataDictionary.SafeGet<IFrequencyParameter>("Span");

			// An out-of-range value posts a clip warning, and the value is still written to the
			// parameter.
			if (val < span.MinValue)
			{
				EmiUtilities.PostWarningValueClippedToMin(val, span.MinValue);
			}
			else if (val > span.MaxValue)
			{
				EmiUtilities.PostWarningValueClippedToMax(val, span.MaxValue);
			}

			span.Value = val;
		}

		public double GetSpan()
		{
			IFrequencyParameter span = DataDictionary.SafeGet<IFrequencyParameter>("Span");
			// Reads the raw Span parameter.
			return span.Value;
		}

		public void MarkerNormalStateUIAction(int intSuffix, bool bState)
		{
            var markerType =
                DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			// Marker suffixes are 1-based, so suffix 1 addresses element 0.
			if (bState)
			{
				markerType[intSuffix - 1].Value = MarkerType.Normal;
			}
			else
			{
				markerType[intSuffix - 1].Value = MarkerType.Off;
			}
		}

		public bool MarkerNormalStateQueryUIAction(int intSuffix)
		{
		    var markerType = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			// True only for a Normal marker; any other type, Off included, returns false.
			if (markerType[intSuffix - 1].Value.Equals(MarkerType.Normal))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		public void markerNormalXNodeUIAction(int intSuffix, double value)
		{
            var markerType = DataDictionary.SafeGet<IEnumParameterArray>(
				"MarkerTypeEnum");

            // Setting X first makes the marker Normal if it is not.
            if (
				!markerType[intSuffix - 1].Value.Equals(MarkerType.Normal))
			{
                markerType[intSuffix - 1].Value = MarkerType.Normal;
			}

            var markerXValue = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");

			markerXValue[intSuffix - 1].Value = value;
		}
		public double markerNormalXQueryUIAction(int intSuffix)
		{
		    var markerType = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			// Even this query switches the marker to Normal, so querying changes marker state.
			if (!markerType[intSuffix - 1].Value.Equals(MarkerType.Normal))
			{
				markerType[intSuffix - 1].Value = MarkerType.Normal;
			}

		    var markerXValue = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");

			return markerXValue[intSuffix - 1].Value;
		}

		public double markerNormalYQueryUIAction(int intSuffix)
		{
		    var markerType = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			if (!markerType[intSuffix - 1].Value.Equals(MarkerType.Normal))
			{
				markerType[intSuffix - 1].Value = MarkerType.Normal;
			}

			// Y comes from the marker factory's SCPI query for the same 1-based suffix.
			return m_markerStateFactory.QueryScpiY(intSuffix);
		}

		public void MarkerDeltaStateUIAction(int intSuffix, bool bState)
		{
            var markerType =
                DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			// Turning the state on makes the marker Delta; turning it off makes it Off, whatever
			// its type was.
			if (bState)
			{
				markerType[intSuffix - 1].Value = MarkerType.Delta;
			}
			else
			{
				markerType[intSuffix - 1].Value = MarkerType.Off;
			}
		}

		public bool MarkerDeltaStateQueryUIAction(int intSuffix)
		{
            var markerType = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			if (markerType[intSuffix - 1].Value.Equals(MarkerType.Delta))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		public void markerDeltaXNodeUIAction(int intSuffix, double value)
		{
		    var markerType = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			// Setting X first makes the marker Delta if it is not.
			if (!markerType[intSuffix - 1].Value.Equals(MarkerType.Delta))
			{
				markerType[intSuffix - 1].Value = MarkerType.Delta;
			}

		    var markerXValue = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");

			markerXValue[intSuffix - 1].Value = value;
		}
		public double markerDeltaXQueryUIAction(int intSuffix)
		{
		    var markerType = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			// This query also switches the marker to Delta as a side effect.
			if (!markerType[intSuffix - 1].Value.Equals(MarkerType.Delta))
			{
				markerType[intSuffix - 1].Value = MarkerType.Delta;
			}

		    var markerXValue = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");

			return markerXValue[intSuffix - 1].Value;
		}

		public double markerDeltaYQueryUIAction(int intSuffix)
		{
		    var markerType = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			if (!markerType[intSuffix - 1].Value.Equals(MarkerType.Delta))
			{
			    markerType[intSuffix - 1].Value = MarkerType.Delta;
			}

			// The Y value comes from the same SCPI query as for normal markers.
			return m_markerStateFactory.QueryScpiY(intSuffix);
		}

		public void DoLoadTrace(EmiWhichTrace traceNum, ListValue traceData)
		{
			// Convert enum
			WhichTrace n;
			// Maps the EMI trace enum to the results factory enum; Single and unknown values load
			// nothing.
			switch (traceNum)
			{
				case EmiWhichTrace.Trace1:
					n = WhichTrace.Trace1;
					break;
				case EmiWhichTrace.Trace2:
					n = WhichTrace.Trace2;
					break;
				case EmiWhichTrace.Trace3:
					n = WhichTrace.Trace3;
					break;
				default:
					return;
			}
			m_resultStateFactory.DoLoadTrace(n, traceData);
		}

		public ListValue TraceQueryCallback(EmiWhichTrace traceNum)
		{
			// Convert enum
			WhichTrace n;
			// Unlike loading, Single is accepted for queries; an unknown value returns a single 0.
			switch (traceNum)
			{
				case EmiWhichTrace.Trace1:
					n = WhichTrace.Trace1;
					break;
				case EmiWhichTrace.Trace2:
					n = WhichTrace.Trace2;
					break;
				case EmiWhichTrace.Trace3:
					n = WhichTrace.Trace3;
					break;
				case EmiWhichTrace.Single:
					n = WhichTrace.Single;
					break;
				default:
					return new SAListValue<double>(new double[] { default(double) });
			}
			return m_resultStateFactory.TraceQueryCallback(n);
		}

		//Scpi Command Methods

		/// <summary>
		/// Builds the SCPI command taking a source and a destination trace.
		/// </summary>
		private ScpiCommand CreateCopyExchangeTraceCommand(Delegate del)
		{
			// Trace1 and Trace2 are the starting source and destination of the two SCPI
			// parameters.
			EnumDataElement sourceElement = new EnumDataElement(MarkerTraceEnum.Trace1);
			Keysight.Ccl.Api.UI.Scpi.EnumParameter sourceParam = new Keysight.Ccl.Api.UI.Scpi.EnumParameter(sourceElement);
			EnumDataElement destElement = new EnumDataElement(MarkerTraceEnum.Trace2);
			Keysight.Ccl.Api.UI.Scpi.EnumParameter destParam = new Keysight.Ccl.Api.UI.Scpi.EnumParameter(destElement);
			CommandUIAction action = new CommandUIAction(del, (IScpiSetting)null, new IScpiSetting[] { sourceElement, destElement });
			return new ScpiCommand(new ScpiParameter[] { sourceParam, destParam }, action);
		}

		/// <summary>
		/// Execute copy trace and other operation after switching trace.
		/// </summary>
		public void CopyTrace(MarkerTraceEnum source, MarkerTraceEnum dest)
		{
			// Example: source Trace1 and destination Trace3 give indexes 0 and 2.
			int sIndex = (int)source - 1;
			int dIndex = (int)dest - 1;

			// The destination's updates are then turned off, so the next sweep does not overwrite
			// the copy.
			m_traceY[sIndex].CopyTo(m_traceY[dIndex]);
			// Turn-off UPDATE key
			m_traceUpdate[dIndex].Value = false;
			// Refresh display to update information summary as Trace NUMBER normal;
			m_traceDisplay[dIndex].Value = false;
			// The off-then-on toggle forces the display to redraw the copied trace.
			m_traceDisplay[dIndex].Value = true;
		}
		#endregion 

		#region Local methods

		/// <summary>
		/// Process Autorange
		/// </summary>
		private void ProcessAutorange()
		{
			// Runs after each usable result with autorange on and no latched overload. It first
			// gathers a peak over several rounds. It then lowers attenuation by 10 dB down to a
			// floor when the signal stays more than 15 dB below that peak. At the floor it may
			// turn on the preamp when the signal is more than 25 dB below.
			if ((m_isMacOverload == false) && (m_meterAutoRange.Value == true))
			{
				double measTime = DataDictionary.SafeGet<ITimeParameter>(Names.MeasTime).Value;
				// The attenuation floor is 10 dB with minimum-attenuation protection on, otherwise
				// 0.
				double delayForMarginInUnitSecond = (m_meterMinAtten.Value == true) ? 10 : 0;

				// you can adjust the waitRound value without erasing all traces
				if (measTime < 0.1)
				{
					// Example: 0.5 s gives 3 / 0.5 = 6 rounds, and 2 s gives 1.5, so the minimum
					// of 3 rounds is used.
					m_overloadWaitRound = 20;
					m_autorangeUpPeakWaitRound = 20;
				}
				else if (measTime > 5)
				{
					m_overloadWaitRound = 1;
					m_autorangeUpPeakWaitRound = 10;
				}
				else
				{
					// overload wait durations at 3 seconds or more
					m_overloadWaitRound = ((3 / measTime) > 3) ? (int)(3 / measTime) : 3;
					m_autorangeUpPeakWaitRound = 10;
				}

				// find the max of the current bargraph
				double max = -999;
				// Only the enabled detectors, listed in m_activeDetectorIdx, are scanned.
				for (int i = 0; i < m_numDetectors; i++)
				{
					// Only enabled detectors count; -999 stays if none has a value above it.
					if (m_currPower[m_activeDetectorIdx[i]].Value > max)
					{
						max = m_currPower[m_activeDetectorIdx[i]].Value;
					}
				}
				if (max == -999)
				{
					return;	// there is no current detector values (do nothing)
				}
				// checks the recent rounds to check the max value of the waveform
				// or if the peak is moving up, then expand the round to get max of the waveform
				if (m_autorangeUpPeakCounter < m_autorangeUpPeakWaitRound)
				{
					// Collection rounds keep the highest value seen.
					m_autorangeUpPeak = Math.Max(m_autorangeUpPeak, max);

					++m_autorangeUpPeakCounter;
				}
				else
				{
					// Example: peak -20, current -40 and attenuation 16 with floor 10; after the
					// wait rounds, 16 - 10 = 6 is below the floor, so attenuation becomes 10.
					if ((max < m_autorangeUpPeak - 15) && (m_atten.Value > delayForMarginInUnitSecond))
					{
						if (m_noOverloadCounter >= ((m_overloadWaitRound - 1)))
						{
							if (m_atten.Value - 10 < delayForMarginInUnitSecond)
							{
								m_atten.Value = delayForMarginInUnitSecond;
							}
							else
							{
								m_atten.Value = m_atten.Value - 10;
							}
						}
						else
						{
							++m_noOverloadCounter;
						}
					}
					else if (max < (m_autorangeUpPeak - 25))
					{
						// This branch is reached only when the signal is more than 25 dB below the
						// peak and attenuation is already at or below the floor.
						if (m_meterAutoPreamp.Value)
						{
							if (m_noOverloadCounter >= ((m_overloadWaitRound - 1)))
							{
								if (!m_preampState.Value)
								{
									// The preamp band is chosen by center frequency, with 3.6 GHz
									// as the dividing line.
									if (m_centerFrequency.Value > 3.6e9)
									{
										m_preampBand.Value = PreampBand.Above3p6G;
									}
									else
									{
										m_preampBand.Value = PreampBand.Below3p6G;
									}
									m_preampState.Value = true;

								}
							}
							else
							{
								// The counter grows only when attenuation sits exactly at the
								// floor; any other value restarts the count.
								if (m_atten.Value == delayForMarginInUnitSecond)
								{
									++m_noOverloadCounter;
								}
								else
								{
									m_noOverloadCounter = 0;
								}
							}
						}
					}
					else
					{
						// A signal near its peak restarts the low-signal count.
						m_noOverloadCounter = 0;
					}
				}
			}
		}

		private void ConvertDbmToVoltage(Agilent.Common.MemoryManager.ArraySegmentEx<float> input, Agilent.Common.MemoryManager.ArraySegmentEx<float> output)
		{
			// Example: -20 dBm becomes 10^(-20/20) = 0.1.
			for (int i = 0; i < input.Length; i++)
			{
				double A = Math.Pow(10.0, (float)input[i] / 20.0);
				output[i] = (float)A;
			}
		}

		private void ConvertVoltageToDbm(Agilent.Common.MemoryManager.ArraySegmentEx<float> input, Agilent.Common.MemoryManager.ArraySegmentEx<float> output)
		{
			for (int i = 0; i < input.Length; i++)
			{
				// Example: 0.1 becomes 20 * log10(0.1) = -20; a 0 input gives negative infinity.
				double A = 20.0 * Math.Log10(Convert.ToDouble((float)input[i]));
				output[i] = (float)A;
			}
		}

		private void ConvertDbmToPower(Agilent.Common.MemoryManager.ArraySegmentEx<float> input, Agilent.Common.MemoryManager.ArraySegmentEx<float> output)
		{
			for (int i = 0; i < input.Length; i++)
			{
				// Example: -10 dBm becomes 10^(-10/10) = 0.1.
				double A = Math.Pow(10.0, (float)input[i] / 10.0);
				output[i] = (float)A;
			}
		}

		private void ConvertPowerToDbm(Agilent.Common.MemoryManager.ArraySegmentEx<float> input, Agilent.Common.MemoryManager.ArraySegmentEx<float> output)
		{
			for (int i = 0; i < input.Length; i++)
			{
				// Example: 0.01 becomes -20; a 0 input gives negative infinity.
				double A = 10.0 * Math.Log10(Convert.ToDouble((float)input[i]));
				output[i] = (float)A;			
			}
		}

		public void TurnOnGraphDirtyMarker()
		{
			// Lets outside code force markers to redraw.
			_dirtyMarker.Value = true;
		}

		public void ClearListAndRestart()
		{
			// Empties the signal list, resets zoom, clears traces and aborts acquisition. It then
			// calls the base restart overload directly instead of this class's AbortAndRestart.
			m_signalListDataHandler.DeleteAll(false);
			m_markerZoomNum.Value = 0;
			ClearTraces();
			m_macMeas.AcqHandler.Abort();
			base.AbortAndRestart(true);
		}
		#endregion
	}
}
