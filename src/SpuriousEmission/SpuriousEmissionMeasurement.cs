/*
 * Builds and tears down a multi-range spurious emission measurement on top of MeasurementBase, and
 * exposes its parameters. The constructor chain sets the SCPI and display identity, then runs
 * InitializeComponent, CreateMembers and Initialize in that order, and finally registers the
 * marker data handler under ICommonMarkerDataHandler. Per-range settings are reached in two ways:
 * some through cached fields, others by a name lookup in DataDictionary on every access. Dispose
 * first unhooks the four engine event handlers, then disposes the engine and both acquisition
 * engines, and clears those references whether or not disposing is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Input;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.Serialize;
using BriroDor.Utility;
using BriroDor.WpfControls;
using Keysight.SA.Data;
using Keysight.SAPhysics;
using OpenFileDialog = BriroDor.WpfControls.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using BriroDor.Data;

namespace BriroDor.Measurements.SpuriousEmission {
	/// <summary>
	/// SEM.
	/// </summary>
	public partial class SpuriousEmissionMeasurement : MeasurementBase, IResultRecords {
		/// <summary>
		/// One point count shared by the zero-span trace and the merged trace.
		/// </summary>
		private const int ZERO_SPAN_AND_MERGED_TRACE_LENGTH = 2001;

		#region Member Variables
		/// <summary>
		/// Set once by the constructor and exposed read-only through MeasurementMode.
		/// </summary>
		protected MeasMode m_measMode;
		IDataDictionary m_appDataDictionary;
		Hashtable m_platformDatabase;

		/// <summary>
		/// Volatile, so a value written through IsResultsReady on one thread is seen by readers on
		/// other threads without a lock.
		/// </summary>
		private volatile bool m_isResultsReady;

		private bool                                m_isRangeHold;
		private bool					 			m_isReprocess;

		protected MAC.SpuriousEmission m_spuriousEmissionEngine;

		protected BriroDor.Measurements.SetupAssistant m_setupAssistant;

		ParamGroupDiagAcq m_DiagDataAcqParamGroup;
		protected SpuriousEmissionRadioStandardDefaultSettings m_RadioStandardSettings;
		protected SpuriousEmissionMarkerDataHandler m_markerDataHandler;
		protected bool m_isAutoRangingEnabled;

		/// <summary>
		/// Each of these arrays has one slot per range, sized by the range count from
		/// SpuriousEmissionRangeParamStateFactory, so a range index can address trace 1, trace 2
		/// and the limit line alike.
		/// </summary>
		protected ArraySegmentEx<float>[] m_trace1HolderArray = new ArraySegmentEx<float>[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
		protected ArraySegmentEx<float>[] m_trace2HolderArray = new ArraySegmentEx<float>[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
		protected ArraySegmentEx<float>[] m_limitLine = new ArraySegmentEx<float>[SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges];
		/// <summary>
		/// The zero-span, sync and merged segments and the zero-span holder are created with the
		/// object, so none of these fields is null after construction.
		/// </summary>
		protected ArraySegmentEx<float> m_zeroSpanTraceSegment = new ArraySegmentEx<float>();
		protected ArraySegmentEx<float> m_zeroSpanSyncTraceSegment = new ArraySegmentEx<float>();
		protected ZeroSpanTraceHolder m_zeroSpanTraceHolder = new ZeroSpanTraceHolder();
		ArraySegmentEx<float> m_mergedTraceSegment = new ArraySegmentEx<float>();
		ArraySegmentEx<float> m_mergedLimitTraceSegment = new ArraySegmentEx<float>();

		/// This dictionary represent the table that holds the result records
		/// containing the locations and levels of the peaks.
		/// The key is the unique range index and the value is the array of 
		/// SwDSP_EscRequest.  This array is actually a region of memory within the
		/// m_result hook.
		private Dictionary<int, ArrayList> m_rangeResultsTable = new Dictionary<int, ArrayList>();

		protected IBooleanParameter m_inExecute;
		protected MeasMode m_ampcorEnabledMeasMode;
		protected PreselectorParamEvents _preselectorEvents;
		protected TriggerParamEvents _triggerParamEvents;
		protected EscMeasLocalParamEvents _escMeasLocalParamEvents;
		protected GateParamEvents m_gateParamEvents;

		//board parameters
		protected IBooleanParameter m_limitTestResult;
		IBooleanParameter m_internalPreampState;
		IEnumParameter m_internalPreampBand;
		IRelativeAmplitudeParameter m_refLevelOffset;

		protected IRelativeAmplitudeParameter m_mechAtten;
		protected IBooleanParameter m_mechAttenAuto;
		protected IRelativeAmplitudeParameter m_elecAtten;

		//second mechanical input attenuation.
		protected IRelativeAmplitudeParameter m_secondInputAtten;

		protected IEnumParameter m_adjustAttenMinClip;

		protected IEnumParameter m_preAdjustAtten;
		protected IBooleanParameter m_rfInputAutoRange;
		protected IBooleanParameter m_elecAttBypass;
		protected IEnumParameter m_radioStandard;

		// Parameter list for SwPreSelector
		protected IListParameter m_rangeStateList;

		// Parameters for Spurious Sweep Range
		protected IBooleanParameterArray m_rangeStateArray;
		protected IFrequencyParameterArray m_rangeStartFrequencyArray;
		protected IFrequencyParameterArray m_rangeStopFrequencyArray;
		protected IFrequencyParameterArray _rangeCenterFrequencyArray;
		protected IFrequencyParameterArray _RangeSpanArray;

		//for radio standard
		protected IFrequencyParameterArray m_rangeResBwArray;
		protected IBooleanParameterArray	 m_rangeResBwModeArray;
		protected IFrequencyParameterArray m_rangeVideoBwArray;
		protected IBooleanParameterArray   m_rangeVideoBwModeArray;
		protected IEnumParameterArray	 m_rangeFilterTypeArray;
		protected IListParameter       m_rangeFilterTypeList;

		protected IAmplitudeParameterArray	 m_rangeStartLimitArray;
		protected IAmplitudeParameterArray	 m_rangeStopLimitArray;
		protected IBooleanParameterArray		 m_rangeLimitModeArray;

		protected IRelativeAmplitudeParameterArray m_rangePeakExcursionArray;
		protected IAmplitudeParameterArray		 m_rangePeakThresholdArray;
		protected IRelativeAmplitudeParameterArray m_rangeAttenuationArray;
		protected IBooleanParameterArray			 m_rangeAttenuationModeArray;
		protected IAmplitudeParameterArray		 m_rangeRfPowerRangeArray;
		protected IBooleanParameterArray			 m_rangeRfPowerRangeModeArray;
		protected IEnumParameterArray           m_rangeDetector1Array;
		protected IListParameter				 m_rangeDetector1List;
		protected IEnumParameterArray              m_rangeDetector2Array;
		protected IListParameter                   m_rangeDetector2List;
		protected IBooleanParameterArray			 m_rangeSweepTimeModeArray;
        protected IIntParameterArray			 m_rangePointsArray;
        protected IEnumParameter               m_autoSweepTimeRules;
	
		protected ImmediateAction              m_markerAllOff;
		protected IBooleanParameter        m_isAnyMarkerOn;
		protected IBooleanParameterArray   m_isMarkerFctnOnArray;
		protected ImmediateAction              m_markerMax;
		protected ImmediateAction              m_markerNextLower;
		protected ImmediateAction              m_markerNextLeft;
		protected ImmediateAction              m_markerNextRight;
		protected ImmediateAction              m_markerMin;
		protected ImmediateAction              m_markerPkToPk;
		protected IBooleanParameterArray m_ContinuousPeakSearch;

		protected IEnumParameter m_refOscSrc;
		protected IFrequencyParameter m_refFreq;

		protected IEnumParameter m_rfSignalInput;
		protected IEnumParameter m_inputCoupling;

		protected IRelativeAmplitudeParameter m_extGainPreamp;
		protected IRelativeAmplitudeParameter m_extGainMS;
		protected IRelativeAmplitudeParameter m_extGainBTS;
		protected IEnumParameter m_extGainValueSelection;
		protected IFrequencyParameter m_span;

		protected SAListParameter<float> m_zeroSpanTrace;
		protected SAListParameter<float> m_zeroSpanSyncTrace;

		/// <summary>
		/// The four handlers are kept as fields so Dispose can remove the same delegate instances
		/// from the engine's NewData, Completed, SyncTraceReady and ZeroSpanTraceReady events.
		/// </summary>
		EventHandler m_engineNewDataEventHandler;
		EventHandler m_engineCompletedEventHandler;
		EventHandler m_preExecuteCompletedEventHandler;
		EventHandler m_zeroSpanCompletedEventHandler;

		protected BriroDor.MAC.IMacSyncEngine m_commonIQAcq;
		protected BriroDor.MAC.IMacSyncEngine m_commonSweepAcq;

		/// <summary>
		/// The list constructor copies the MeasResultKeys entries, so changes to this list leave
		/// MeasResultKeys untouched.
		/// </summary>
		protected List<string> m_MeasResultKeysList = new List<string>(MeasResultKeys);

		protected IRelativeAmplitudeParameter m_peakToMeanRatio;
		protected BriroDor.Measurements.MeasurementOperation.AutoAttenuator m_autoAttenMop;
		protected BriroDor.Measurements.MeasurementOperation.AutoPowerRanging m_autoPowerRangingMop;

		private TraceType[] _activeTraceTypes;

        protected IMessageService m_messageService;

		/// <summary>
		/// Constructor
		/// </summary>
		public SpuriousEmissionMeasurement(IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode) : this("SPUR", parent, measConfig, measMode) { }

		/// <summary>
		/// Constructor
		/// Added for OBW, but can be called by other measurements. The name and measmode are used by the inherited measurement.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="measMode"></param>
		public SpuriousEmissionMeasurement(string name, IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode)
			: base(name, parent, measConfig) {
			// Runs first, creating the limit-test result and the marker actions and setting the
			// averaging parameter ranges and SCPI bindings, before CreateMembers and Initialize
			// run.
			InitializeComponent();
			m_measMode = measMode;

			// Starts as an empty list rather than null, so callers can enumerate ResultRecords
			// before any result exists.
			ResultRecords = new ArrayList();  //initialize to empty

			// The message service is resolved once here and held for the life of the measurement.
			m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

			// Every overload assigns these identity values, including a derived measurement that
			// passes its own name to this constructor.
			ScpiName = "SPURious";
			DisplayName = "Spurious|Emissions";
			HelpContext = 8500;

			// CreateMembers is virtual, so an override in a derived measurement runs here, before
			// that derived constructor's own body has run.
			CreateMembers();
			Initialize();

		    // Assigned after Initialize, so SAMS is the value in place once construction ends,
		    // whatever the earlier steps set.
		    m_ampcorEnabledMeasMode = MeasMode.SAMS;

		    // Registers whatever the earlier construction steps left in m_markerDataHandler, so
		    // other components can find it by the ICommonMarkerDataHandler interface type.
		    InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), m_markerDataHandler);
		}

		/// <summary>
		/// Follows the dispose pattern: engines are unhooked and disposed only when disposing is
		/// true, while the reference clearing and the base call run on both paths.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing) {
				if(m_spuriousEmissionEngine != null) {
					// Handlers are removed before the engine is disposed, so no engine event can
					// call back into this measurement during or after teardown.
					m_spuriousEmissionEngine.NewData -= m_engineNewDataEventHandler;
					m_spuriousEmissionEngine.Completed -= m_engineCompletedEventHandler;
					m_spuriousEmissionEngine.SyncTraceReady -= m_preExecuteCompletedEventHandler;
					m_spuriousEmissionEngine.ZeroSpanTraceReady -= m_zeroSpanCompletedEventHandler;
					m_spuriousEmissionEngine.Dispose();
				}

				// Each acquisition engine is checked for null first, so Dispose also works when
				// construction never assigned one.
				if(m_commonIQAcq != null)
				{
					m_commonIQAcq.Dispose();
				}
				if (m_commonSweepAcq != null)
				{
					m_commonSweepAcq.Dispose();
				}
			}

			// Clearing the fields means a second Dispose call finds null references and skips the
			// engine work.
			m_spuriousEmissionEngine = null;
			m_commonIQAcq = null;
			m_commonSweepAcq = null;

			// The base class is disposed last, after this class has released what it owns.
			base.Dispose(disposing);
		}

		public MeasMode MeasurementMode {
			get { return m_measMode; }
		}

		/// <summary>
		/// When external mixing is not supported, the method returns without adding anything.
		/// Otherwise it adds the internal range start and stop frequency names and the three UI
		/// range frequency names to DataDictionary.NonClippingList.
		/// </summary>
		public void AddNonClippingParameters(bool supportsExternalMixing) {
			// Check if the mode supports external mixing.
			// If not, don't add any of the nonclipping parameters.
			if(!supportsExternalMixing) {
				return;
			}

			DataDictionary.NonClippingList.Add( SpuriousEmissionNameStrings.RangeStartFrequencyArray);
			DataDictionary.NonClippingList.Add( SpuriousEmissionNameStrings.RangeStopFrequencyArray);

			DataDictionary.NonClippingList.Add( SpuriousEmissionNameStrings.RangeStartFrequencyUIArray );
			DataDictionary.NonClippingList.Add( SpuriousEmissionNameStrings.RangeStopFrequencyUIArray );
			DataDictionary.NonClippingList.Add( SpuriousEmissionNameStrings.RangeCenterFrequencyUIArray );
		}

		/// <summary>
		/// Plain access to the volatile flag. It adds no locking, so a check followed by a set is
		/// not atomic.
		/// </summary>
		public bool IsResultsReady {
			get { return m_isResultsReady; }
			set { m_isResultsReady = value; }
		}

		public IBooleanParameter LimitTestResult {
			get { return m_limitTestResult; }
		}

		/// <summary>
		/// Holds the Trace data from the latest IQTrigger
		/// </summary>
		public ZeroSpanTraceHolder ZeroSpanTrace {
			get { return m_zeroSpanTraceHolder; }
		}

		public IBooleanParameter InternalPreampState {
			get { return m_internalPreampState; }
		}

		public IEnumParameter InternalPreampBand {
			get { return m_internalPreampBand; }
		}

		public IRelativeAmplitudeParameter MechAtten {
			get { return m_mechAtten; }
		}

		public IBooleanParameter MechAttenAuto {
			get { return m_mechAttenAuto; }
		}

		public IRelativeAmplitudeParameter ElecAtten {
			get { return m_elecAtten; }
		}

		public IRelativeAmplitudeParameter SecondInputAtten {
			get { return m_secondInputAtten; }
		}

		public IEnumParameter PreAdjustAtten {
			get { return m_preAdjustAtten; }
		}

		/// <summary>
		/// RangeStateArray returns the cached field, whereas the range frequency getters below look
		/// the parameter up by name on every call.
		/// </summary>
		public IBooleanParameterArray RangeStateArray {
			get { return m_rangeStateArray; }
		}
		/// <summary>
		/// Each call looks the parameter up by name through DataDictionary.SafeGet, so the result
		/// reflects whatever DataDictionary currently holds under that name rather than a stored
		/// reference.
		/// </summary>
		public IFrequencyParameterArray RangeStartFrequencyArray {
			get { return DataDictionary.SafeGet<IFrequencyParameterArray>( SpuriousEmissionNameStrings.RangeStartFrequencyArray ); }
		}
		public IFrequencyParameterArray RangeStopFrequencyArray {
			get { return DataDictionary.SafeGet<IFrequencyParameterArray>( SpuriousEmissionNameStrings.RangeStopFrequencyArray ); }
		}
		public IFrequencyParameterArray RangeCenterFrequencyArray {
			get { return DataDictionary.SafeGet<IFrequencyParameterArray>( SpuriousEmissionNameStrings.RangeCenterFrequencyArray ); }
		}
		public IFrequencyParameterArray RangeSpanArray {
			get { return DataDictionary.SafeGet<IFrequencyParameterArray>( SpuriousEmissionNameStrings.RangeSpanArray ); }
		}

		public IFrequencyParameterArray RangeResolutionBandwidthArray {
			get { return DataDictionary.SafeGet<IFrequencyParameterArray>( SpuriousEmissionNameStrings.RangeResBwArray ); }
		}

		public IBooleanParameterArray RangeResolutionBandwidthModeArray {
			get { return DataDictionary.SafeGet<IBooleanParameterArray>( SpuriousEmissionNameStrings.RangeResBwModeArray ); }
		}

		public IBooleanParameterArray RangeVideoBandwidthModeArray {
			get { return DataDictionary.SafeGet<IBooleanParameterArray>( SpuriousEmissionNameStrings.RangeVideoBwModeArray ); }
		}

		/// <summary>
		/// Unlike the bandwidth getters around it, the filter type, peak excursion, peak threshold
		/// and detector getters return cached fields, so they depend on those fields having been
		/// assigned during construction.
		/// </summary>
		public IEnumParameterArray RangeFilterTypeArray {
			get { return m_rangeFilterTypeArray; }
		}

		public IAmplitudeParameterArray RangeStartLimitArray {
			get { return DataDictionary.SafeGet<IAmplitudeParameterArray>( SpuriousEmissionNameStrings.RangeStartLimitArray ); }
		}
		public IAmplitudeParameterArray RangeStopLimitArray {
			get { return DataDictionary.SafeGet<IAmplitudeParameterArray>( SpuriousEmissionNameStrings.RangeStopLimitArray ); }
		}

		public IBooleanParameterArray RangeLimitModeArray {
			get { return DataDictionary.SafeGet<IBooleanParameterArray>( SpuriousEmissionNameStrings.RangeLimitModeArray ); }
		}

		public IRelativeAmplitudeParameterArray RangePeakExcursion {
			get { return m_rangePeakExcursionArray; }
		}
		public IAmplitudeParameterArray RangePeakThreshold {
			get { return m_rangePeakThresholdArray; }
		}

		public IEnumParameterArray RangeDetector1 {
			get { return m_rangeDetector1Array; }
		}

		public IEnumParameterArray RangeDetector2 {
			get { return m_rangeDetector2Array; }
		}

		public IBooleanParameterArray RangeSweepTimeModeArray {
			get { return DataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeSweepTimeModeArray ); }
		}

		public IIntParameterArray RangePointsArray {
			get { return DataDictionary.SafeGet<IIntParameterArray>(SpuriousEmissionNameStrings.RangePointsArray ); }
		}

        /// <summary>
        /// Looked up by name just like RangePointsArray. It has no backing field in this class.
        /// </summary>
        public IBooleanParameterArray RangePointsModeArray
        {
            get { return DataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangePointsModeArray); }
        }

        public IEnumParameter AutoSweepTimeRules
        {
            get {return m_autoSweepTimeRules;}
        }

		public SpuriousEmissionMarkerDataHandler MarkerDataHandler {
			get {return m_markerDataHandler;}
		}
		public IBooleanParameterArray MarkerContinuousPeakSearch {
			get {return m_ContinuousPeakSearch;}
		}

		/// <summary>
		/// Only this class and derived classes can replace the list; outside callers can still
		/// change its contents through the reference.
		/// </summary>
		public ArrayList ResultRecords { get; protected set; }


		#endregion


		/// <summary>
		/// This sets up all the controls in the sidebar as well as the 
		/// Measurement Panel
		/// </summary>
		private void InitializeComponent() {
		    m_limitTestResult = new BooleanParameter();
		    m_markerAllOff = new ImmediateAction();
		    m_markerMax = new ImmediateAction();
		    m_markerNextLower = new ImmediateAction();
		    m_markerNextLeft = new ImmediateAction();
		    m_markerNextRight = new ImmediateAction();
		    m_markerMin = new ImmediateAction();
		    m_markerPkToPk = new ImmediateAction();
		    ScpiExtender.SetScpiCommand( _averageMode, "[:SENSe]:SPURious:AVERage:TCONtrol" );
		    ScpiExtender.SetScpiQuery( _averageMode, "[:SENSe]:SPURious:AVERage:TCONtrol" );
		    ScpiExtender.SetScpiCommand( _averageState, "[:SENSe]:SPURious:AVERage[:STATe]" );
		    ScpiExtender.SetScpiQuery( _averageState, "[:SENSe]:SPURious:AVERage[:STATe]" );
		    _averageNumber.DefaultValue = 10;
		    _averageNumber.DisplayName = "Avg/Hold Number";
		    _averageNumber.FormatString = "{0:G}";
		    _averageNumber.MaxValue = 10000;
		    _averageNumber.MinValue = 1;
		    ScpiExtender.SetScpiCommand( _averageNumber, "[:SENSe]:SPURious:AVERage:COUNt" );
		    ScpiExtender.SetScpiQuery( _averageNumber, "[:SENSe]:SPURious:AVERage:COUNt" );
		    _averageNumber.Value = 10;
		    _averageCounter.MaxValue = _averageNumber.MaxValue;

		    ScpiExtender.SetScpiCommand( _averageCounter, null );
		    ScpiExtender.SetScpiQuery( _averageCounter, null );

		    _numSetPoints.MaxValue = 20;
		    _numSetPoints.MinValue = 1;

		    ScpiExtender.SetScpiCommand( _numSetPoints, null );
		    ScpiExtender.SetScpiQuery( _numSetPoints, null );

		    ScpiExtender.SetScpiCommand( _setPointCounter, null );
		    ScpiExtender.SetScpiQuery( _setPointCounter, null );

		    ///
		    /// Global Limit test status            
		    /// 
		    m_limitTestResult.CustomerVisible = true;
		    m_limitTestResult.DisabledErrorMessage = "";
		    m_limitTestResult.DisplayName = string.Empty;
		    m_limitTestResult.FormatProvider = null;
		    m_limitTestResult.FormattedValue = "Off";
		    m_limitTestResult.Key = "m_limitTestResult";
		    m_limitTestResult.SaveRecallType = SaveRecallTypes.NonNumeric;
			ScpiExtender.SetScpiCommand(m_limitTestResult, null);
			ScpiExtender.SetScpiQuery(m_limitTestResult, null);
		    m_limitTestResult.Value = false;
		    m_limitTestResult.WrapAround = true;

		    /////
		    ///// MARKERS
		    ///// 

		    m_markerAllOff.CallbackDelegate = null;
		    m_markerAllOff.CustomerVisible = true;
		    m_markerAllOff.DisabledErrorMessage = "";
		    m_markerAllOff.IsArray = false;
		    m_markerAllOff.MethodParameters = null;
		    m_markerAllOff.ScpiParameters = null;

		    m_markerMax.CallbackDelegate = null;
		    m_markerMax.CustomerVisible = true;
		    m_markerMax.DisabledErrorMessage = "";
		    m_markerMax.IsArray = true;
		    m_markerMax.MethodParameters = null;
		    m_markerMax.ScpiParameters = null;

		    m_markerNextLower.CallbackDelegate = null;
		    m_markerNextLower.CustomerVisible = true;
		    m_markerNextLower.DisabledErrorMessage = "";
		    m_markerNextLower.IsArray = true;
		    m_markerNextLower.MethodParameters = null;
		    m_markerNextLower.ScpiParameters = null;

		    m_markerNextLeft.CallbackDelegate = null;
		    m_markerNextLeft.CustomerVisible = true;
		    m_markerNextLeft.DisabledErrorMessage = "";
		    m_markerNextLeft.IsArray = true;
		    m_markerNextLeft.MethodParameters = null;
		    m_markerNextLeft.ScpiParameters = null;

		    m_markerNextRight.CallbackDelegate = null;
		    m_markerNextRight.CustomerVisible = true;
		    m_markerNextRight.DisabledErrorMessage = "";
		    m_markerNextRight.IsArray = true;
		    m_markerNextRight.MethodParameters = null;
		    m_markerNextRight.ScpiParameters = null;

            m_markerMin.CallbackDelegate = null;
		    m_markerMin.CustomerVisible = true;
		    m_markerMin.DisabledErrorMessage = "";
		    m_markerMin.IsArray = true;
		    m_markerMin.MethodParameters = null;
		    m_markerMin.ScpiParameters = null;

		    m_markerPkToPk.CallbackDelegate = null;
		    m_markerPkToPk.CustomerVisible = true;
		    m_markerPkToPk.DisabledErrorMessage = "";
		    m_markerPkToPk.IsArray = true;
		    m_markerPkToPk.MethodParameters = null;
		    m_markerPkToPk.ScpiParameters = null;
		}

		// Create the data members that make up this measurement
		protected virtual void CreateMembers() {
			// The StateFactoryManager is disposed as soon as CreateDataObject returns, so it
			// exists only while the application-specific parameters are being built.
			using(StateFactoryManager smgr = new StateFactoryManager(DataDictionary, ScpiExtender)) {
				// Create all the application specific Parameter objects
				CreateDataObject(smgr);
			}
			// Create all the common Parameter objects
			CreateCommonObjects();
			// Configure the objects based upon porject specific settings
			ConfigureObjects();
			// Runs last, after the data objects are created, the common objects are added and
			// their configuration is applied.
			MappingYAxisUnitParam();
		}
	}
}
