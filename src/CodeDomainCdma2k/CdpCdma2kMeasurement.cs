/*
 * Runs a cdma2000 code domain power measurement. It collects its settings from data-dictionary
 * parameters, registers the rules and change handlers that tie them together, pushes the settings
 * into a measurement engine (_macMeas), and copies the engine's traces and scalar results back
 * into result parameters. The state machine drives the cycle: OnSetup (auto ranging, parameter
 * push, engine setup), then OnAcquisition (full execution), then OnProcessResults.
 * OnProcessResults checks the data lengths, reruns post-processing while the post-process snapshot
 * differs from the live settings, and publishes results and events. Settings that change the
 * acquisition abort and restart the measurement, while post-processing settings only signal new
 * view data. ConstructRelationWithMac must run before the first setup, because _macMeas is null
 * until then and OnSetup uses it without a check.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using Keysight.NativeMemory.Arrays;

using Agilent.Common.MemoryManager;

using BriroDor.Application;
using Xsa.Measurement.Core;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Common.DR;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.CaptureBufferEnums;
using BriroDor.MAC.Cdma2kDemodCommon;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using static BriroDor.MAC.WcdmaDemodCommon;

using RelAmptd = System.Double;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
	/// <summary>
	/// Implements IIQCaptureMeasurement, so the raw IQ acquired by the engine can be copied into
	/// the parent application's capture buffer, and its SyncRoot is the same lock that guards
	/// result publication.
	/// </summary>
	public class CdpCdma2kMeasurement : MeasurementBase, IIQCaptureMeasurement
	{
		#region Const Definition

		// Constants for results
		public const int BASE_CODE_LENGTH_DOWNLINK = 64;
		/// <summary>
		/// Base code lengths are 64 for downlink (BTS) and 32 for uplink. IsMacAndResultValid
		/// requires the same numbers as minimum code domain power array lengths, and
		/// DeviceSelection_ValueChanged uses 32 as the fixed uplink base length.
		/// </summary>
		public const int BASE_CODE_LENGTH_UPLINK = 32;
		public const int DEFAULT_CODE_RANGE = 64;

		/// <summary>
		/// IsMacAndResultValid uses this to compute the IQ length it expects: (capture slots + 1) *
		/// 1536 chips * samples per chip.
		/// </summary>
		public const int NUM_OF_CHIPS_IN_SLOT = 1536;

		public const int NUM_OF_MERGIN_SLOTS = 4;
		public const int NUM_OF_SLOTS_IN_FRAME = 15;

		/// <summary>
		/// Selected by device in SetupParametersToMac and passed as CodeLevelForPkCDE: level 6 for
		/// a base station, level 5 for a mobile.
		/// </summary>
		public const int PEAK_CDE_CODE_LEVEL_DOWNLINK = 6;
		public const int PEAK_CDE_CODE_LEVEL_UPLINK = 5;

		public const double SLOT_INTERVAL_IN_SEC = 1.25e-3;  // 1.25 msec

		/// <summary>
		/// A level is log2 of the code length, because SetupParametersToMac derives levels with
		/// Math.Log(x, 2). The BTS range 2..7 therefore spans code lengths 4..128 and the MS range
		/// 1..5 spans 2..32, which matches the code-length limits set in
		/// DeviceSelection_ValueChanged.
		/// </summary>
		public const int MIN_SPREADING_CODE_LEVEL_BS = 2;
		public const int MIN_SPREADING_CODE_LEVEL_MS = 1;

		/// <summary>
		/// Returned by MaxSpreadingCodeLevel and passed as the downlink or uplink maximum code
		/// level, depending on the radio device.
		/// </summary>
		public const int MAX_SPREADING_CODE_LEVEL_BS = 7;
		public const int MAX_SPREADING_CODE_LEVEL_MS = 5;

		/// <summary>
		/// A capture-interval limit, counted in slots like the value that SetupParametersToMac
		/// passes as TotalNumSlots.
		/// </summary>
		public const int MAX_CAPTURE_INTERVAL = 32;

		/// <summary>
		/// AdjustMarkerForDeviceSelection walks the same count of markers through its own local
		/// MAXMARKERS constant.
		/// </summary>
		public const int MARKER_NUM = 12;

		/// <summary>
		/// Division counts handed to the X and Y scale dependency rules; auto scaling spreads each
		/// trace over these divisions.
		/// </summary>
		public const int NUM_OF_X_DIVS = 10;
		public const int NUM_OF_Y_DIVS = 10;
		
		/// <summary>
		/// Equals the count of CDM_VRES indices 0..12. It sizes the MeasReadFetch list and bounds
		/// the valid index range in GetCalcDataParameters.
		/// </summary>
		public const int NUM_OF_MEAS_TRACES = 13;
		public const int NUM_OF_INTERNAL_TRACES = 1;
		/// <summary>
		/// The same 1 ms capture time is used by all three ranging helpers (auto attenuation, FE
		/// gain and RF input power ranging), so ranging stays short compared with a real
		/// acquisition.
		/// </summary>
		public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 0.001; // units in seconds		
		public const double PEAK_SEARCH_PERIOD_IN_SEC = 1e-3;	// Period of peak search in second
		public const int MAX_ACQ_POINTS = 700000;
		public const int MAX_TRACE_POINTS = 30000;
		public const int MAX_CHIP_POINTS = 60000;
		/// <summary>
		/// Indices into _traceArray. UpdateMeasReadFetchData, IsComplexTrace and
		/// CopyMeasResultsFromMac must agree on this numbering; some of them use the literal
		/// numbers instead of these names.
		/// </summary>
		public const int CDM_VRES_RAW_DATA = 0;				
		public const int CDM_VRES_SCALAR_RESULTS = 1;		
		public const int CDM_VRES_CODE_POWERS = 2;			
		public const int CDM_VRES_CODE_RATE = 3;			
		public const int CDM_VRES_CODE_ACTIVE = 4;			
		public const int CDM_VRES_SYM_EVM = 5;				
		public const int CDM_VRES_SYM_MAG_ERR = 6;			
		public const int CDM_VRES_SYM_PHASE_ERR = 7;		
		public const int CDM_VRES_CORRECTED_IQ = 8;			
		public const int CDM_VRES_SYM_POWER_VS_TIME = 9;	
		public const int CDM_VRES_CHIP_POWER_VS_TIME = 10;  
		public const int CDM_VRES_DECODED_BITS = 11;          
		public const int CDM_VRES_CODE_ERRORS = 12;
		/// <summary>
		/// Reused buffer of 19 scalars. PackScalarResults fills it in a fixed order and publishes
		/// it as trace CDM_VRES_SCALAR_RESULTS, so remote reads of trace 1 depend on that index
		/// order.
		/// </summary>
		private float[] _traceScalarResults = new float[19];

		#endregion

		#region Events
		// TRACE_UPDATED
		public event EventHandler TraceUpdataDepInfoOnChangedEvent ;

		// MEAS RESTARTED
		public event EventHandler RestartedDepInfoOnChangedEvent;
		// Event delegate for new marker stuff
		internal event MarkerStateFactory.PeakSearchDelegate OnMarkerMax;
		/// <summary>
		/// The peak-search events below are raised only through the public Marker* methods near the
		/// end of the class; each method does nothing when no handler is attached.
		/// </summary>
		internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextLower;
		internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextHigher;
		internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextLeft;
		internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextRight; 
		internal event MarkerStateFactory.PeakSearchDelegate OnMarkerMin;
		internal event MarkerStateFactory.PeakSearchDelegate OnMarkerPkToPk;
		internal event MarkerStateFactory.MarkerDespreadDelegate OnMarkerDespread;
		// CAPTURE_BUFFER_DEP_INFO
		public event EventHandler CaptureBufferDepInfoOnChangedEvent;
		#endregion

		#region Variables
		/// <summary>
		/// Held for the whole of OnProcessResults and returned as SyncRoot, so code that locks
		/// SyncRoot never sees a result set that is only partly copied.
		/// </summary>
		private object _lockValue = new object();
		/// <summary>
		/// Volatile flag: SetStatusForUpdate raises it, and GetStatusForUpdate reads it and clears
		/// it in one call, so each raise is seen by only one poll.
		/// </summary>
		private volatile bool _statusForUpdate;

		/// <summary>
		/// Measurement engine created in ConstructRelationWithMac. It is null before that call and
		/// again after Dispose.
		/// </summary>
		private CdpCdma2k _macMeas;
		/// <summary>
		/// Platform table taken from the parent's data dictionary. ConnectWithScpiAndSaveRecall
		/// casts its frequency-limit entries to double, so those entries must hold doubles.
		/// </summary>
		private Hashtable _platformDB;
		
		private IDataDictionary _data;
		private IMessageService _messageService;
		//For product team to add business logic using AV
		private SetupAssistant _setupAssistant;
		/// <summary>
		/// Starts true in the constructor, is cleared in OnSetup and set again in OnAbort.
		/// OnProcessResults checks it before publishing and after each post-process pass, so an
		/// aborted cycle publishes nothing.
		/// </summary>
		private volatile bool _isAborted;
		/// <summary>
		/// Set in OnSetup and cleared after the first successful result, so
		/// RestartedDepInfoOnChangedEvent fires only for the first result after each restart.
		/// </summary>
		private bool _isRestartedCycle;
		private ParamGroupDiagAcq _diagDataAcqParamGroup;
		// Select Marker Switcher
		private SelectMarkerSwitcher _selectMarkerSwitcher;	
		/// <summary>
		/// Snapshot of the radio device, taken after each engine setup. IsModeParameterChanged
		/// compares it with the live value to decide whether the engine needs a state-change
		/// re-initialization.
		/// </summary>
		private ModeParameterGroup _modeParameterGroup;
		/// <summary>
		/// Snapshot of every post-process setting as last pushed to the engine.
		/// IsPostprocessParamGroupConsistent compares it with the live parameters to decide whether
		/// to rerun post-processing.
		/// </summary>
		private PostProcessParameterGroup _postProcessParamGroup;

		private IBooleanParameter _adcDitherState;
		private PreselectorParamEvents _preselectorEvents;
		private TriggerParamEvents _triggerParamEvents;
		private IBooleanParameter _dirtyFlag;
		private IDoubleParameter _sampleRate;
		private IIntParameter _presetThreshold;
		private IEnumParameter<RadioDevice> _radioDevice;
		private InputFreqSetParameter m_centerFrequency;
		private IFrequencyParameter _centerFrequencyStep;
		private IBooleanParameter _centerFrequencyStepAuto;
		private IFrequencyParameter _ifBw;
		private IEnumParameter _syncTypeBs;
		private IDoubleParameter _filterAlpha;
		private IFrequencyParameter _chipRate;
		private IIntParameter _captureInterval;
		private IIntParameter _pnOffset;
		private IIntParameter _walshCodeQOF;
		private IDoubleParameter _longCodeMaskMs;
		private IEnumParameter _measType;
		private IIntParameter _codeLength;
		private IIntParameter _codeNumber;
		private IEnumParameter _iqBranch;
		private IIntParameter _measInterval;
		private IIntParameter _measOffset;
		private IEnumParameter _spectrum;
		private IDoubleParameter _activeSetThreshold;
		private IBooleanParameter _activeSetThresholdAuto;

		// Attenuation and gain
		private IRelativeAmplitudeParameter _elecAtten;
		private IDoubleParameter _autoCalcElecAtten;
		private IBooleanParameter _elecAttenEnable;
		private IRelativeAmplitudeParameter _mechAtten;
		private IDoubleParameter _autoCalcMechAtten;
		private IBooleanParameter _mechAttenAuto;
		private IRelativeAmplitudeParameter _mechAttenStep;
		private IEnumParameter _mechAttenStepEnum;
		private IBooleanParameter _rfInputRange;
		private IEnumParameter _optAttenMinClip;
		private IEnumParameter _preAdjustAtten;
		private IRelativeAmplitudeParameter _totalAttenuation;
		private IBooleanParameter _isAutoRangingEnabled;
		/// <summary>
		/// IQ acquisition engine shared by the auto-attenuation, FE gain and power-ranging helpers.
		/// When its creation yields null, auto ranging is switched off in ConstructRelationWithMac.
		/// </summary>
		private IMacSyncEngine _commonIQAcq;
		/// <summary>
		/// Receives the peak power from whichever ranging step ran last. OnSetup passes it to
		/// TriggerUtils.SetMacParameters.
		/// </summary>
		private IDoubleParameter _peakPowerHolder;
		private AutoAttenuator _autoAttenMop;
		private IRelativeAmplitudeParameter _peakToMeanRatio;
		/// <summary>
		/// Result of the last DoAutoAttenation. AutoAtten copies its PeakPower into
		/// _peakPowerHolder.
		/// </summary>
		private AutoAttenuator.AttenAndMaxPowerValueResult _attenAndMaxPower;
		private IBooleanParameter _elecAttenAvailable;
		private IBooleanParameter _enforceAutoAtten;
		private IBooleanParameter _elecAttBypass;
		private IRelativeAmplitudeParameter _feGain;
		private IEnumParameter _feGainMode;
		private AutoFeGain _autoFeGainMop;
		private AutoFeGain.AutoRangeResults _autoRangeResults;
		private IBooleanParameter _mpAdapterPreamp;
		private AutoPowerRanging _autoPowerRangingMop;
		private AutoPowerRanging.AutoRangeResults _autoPowerRangingResults;
		/// <summary>
		/// Protected rather than private; created locally in CreateDataObjects instead of being
		/// fetched from a factory.
		/// </summary>
		protected IBooleanParameter _internalPreampOnOff;
		protected IEnumParameter _internalPreampBand;
		private IFrequencyParameter _preselAdjust;

		// Markers
		private IIntParameter _selectedMarker;
		private IEnumParameterArray _markerType;
		private IEnumParameterArray _markerTrace;
		private IIntParameterArray _markerRefArray;
		private IDoubleParameterArray _markerYArray;
		private IDoubleParameterArray _markerXArray;
		private IBooleanParameterArray _markerStateArray;
		private IDoubleParameterArray _markerXIndexArray;
		private IBooleanParameter _markerCoupling;
		private IDoubleParameterArray _markerInSymbol;
		private IDoubleParameterArray _markerAbsXArray;
		private IBooleanParameterArray _isMarkerFctnOnArray;
		private IBooleanParameter _isAnyMarkerOn;
		/// <summary>
		/// Fake center frequency and span are shared with the marker X, Y and code-span rules,
		/// which use them to place markers on code and time axes.
		/// </summary>
		private IDoubleParameter _fakeCenterFreq;
		private IDoubleParameter _fakeSpan;
		private IIntParameterArray _fakeMarkerTraceArray;
		private IBooleanParameterArray _continuousPeakSearch;

		// Display
		private IEnumParameter _viewSwitch;
		private IIntParameter _viewSwitchNum;
		private IDoubleParameter _yScaleDivMagError;
		private IDoubleParameter _yScaleDivPhaseError;
		private IDoubleParameter _yScaleDivSymbolEvm;
		private IDoubleParameter _yScaleDivSymbolPower1;
		private IDoubleParameter _yScaleDivSymbolPower2;
		private IDoubleParameter _yScaleRefMagError;
		private IDoubleParameter _yScaleRefPhaseError;
		private IDoubleParameter _yScaleRefSymbolEvm;
		private IDoubleParameter _yScaleRefSymbolPower1;
		private IDoubleParameter _yScaleRefSymbolPower2;
		private IEnumParameter _yScaleRefPosMagError;
		private IEnumParameter _yScaleRefPosPhaseError;
		private IEnumParameter _yScaleRefPosSymbolEvm;
		private IEnumParameter _yScaleRefPosSymbolPower1;
		private IEnumParameter _yScaleRefPosSymbolPower2;
		private IBooleanParameter _yScaleAutoMagError;
		private IBooleanParameter _yScaleAutoPhaseError;
		private IBooleanParameter _yScaleAutoSymbolEvm;
		private IBooleanParameter _yScaleAutoSymbolPower1;
		private IBooleanParameter _yScaleAutoSymbolPower2;
		private IDoubleParameter _yScaleDivCodeDomainPower1;
		private IDoubleParameter _yScaleDivCodeDomainPower2;
		private IDoubleParameter _yScaleDivCodeDomainPower3;
		private IDoubleParameter _yScaleDivCodeDomainPower4;
		private IDoubleParameter _yScaleDivCodeDomainError;
		private IDoubleParameter _yScaleRefCodeDomainPower1;
		private IDoubleParameter _yScaleRefCodeDomainPower2;
		private IDoubleParameter _yScaleRefCodeDomainPower3;
		private IDoubleParameter _yScaleRefCodeDomainPower4;
		private IDoubleParameter _yScaleRefCodeDomainError;
		private IDoubleParameter _xScaleDivMagError;
		private IDoubleParameter _xScaleDivPhaseError;
		private IDoubleParameter _xScaleDivSymbolEvm;
		private IDoubleParameter _xScaleDivSymbolPower1;
		private IDoubleParameter _xScaleDivSymbolPower2;
		private IDoubleParameter _xScaleRefMagError;
		private IDoubleParameter _xScaleRefPhaseError;
		private IDoubleParameter _xScaleRefSymbolEvm;
		private IDoubleParameter _xScaleRefSymbolPower1;
		private IDoubleParameter _xScaleRefSymbolPower2;
		private IEnumParameter _xScaleRefPosMagError;
		private IEnumParameter _xScaleRefPosPhaseError;
		private IEnumParameter _xScaleRefPosSymbolEvm;
		private IEnumParameter _xScaleRefPosSymbolPower1;
		private IEnumParameter _xScaleRefPosSymbolPower2;
		private IBooleanParameter _xScaleAutoMagError;
		private IBooleanParameter _xScaleAutoPhaseError;
		private IBooleanParameter _xScaleAutoSymbolEvm;
		private IBooleanParameter _xScaleAutoSymbolPower1;
		private IBooleanParameter _xScaleAutoSymbolPower2;
		private IIntParameter _codeSpanStartCodeNumber;
		private IIntParameter _codeSpanStopCodeNumber;
		private IBooleanParameter _chipPowerComposite;
		private IEnumParameter _codeOrder;
		private IIntParameter _baseCodeLength;
		private IEnumParameter _baseCodeLengthFP;
		private IBooleanParameter _consolidatedMarker;

		// External gain and inputs
		private IRelativeAmplitudeParameter _extGainPreamp;
		private IRelativeAmplitudeParameter _extGainMS;
		private IRelativeAmplitudeParameter _extGainBTS;
		private IEnumParameter _extGainValueSelection;
		private IEnumParameter _refOscSrc;
		private IFrequencyParameter _refFreq;
		private IEnumParameter _rfSignalInput;
		private IEnumParameter _inputCoupling;
		private IEnumParameter _dataSource;
		private IBooleanParameter _ifGainAutoMan;
		private IBooleanParameter _ifGainState;

		// Results
		private SAListParameterArray<float> _traceArray;
		/// <summary>
		/// Symbol-width and demodulated-bit results are kept outside _traceArray, so MeasReadFetch
		/// does not expose them.
		/// </summary>
		private SAListParameter<float> _traceSymbolWidth;
		private SAListParameter<float> _traceDemodBits;
		private IDoubleParameter _sresSymbolEvmRms;
		private IDoubleParameter _sresSymbolEvmPeak;
		private IDoubleParameter _sresSymbolMagError;
		private IDoubleParameter _sresSymbolPhaseError;
		private IDoubleParameter _sresTotalPowerByChip;
		private IDoubleParameter _sresAvgChannelPower;
		private IDoubleParameter _sresTotalPowerByCdp;
		private IDoubleParameter _sresTotalActivePower;
		private IDoubleParameter _sresPilotPower;
		private IDoubleParameter _sresMaxActivePower;
		private IDoubleParameter _sresAvgActivePower;
		private IDoubleParameter _sresMaxInactivePower;
		private IDoubleParameter _sresAvgInactivePower;
		private IIntParameter _sresNumOfActiveChannel;
		private IDoubleParameter _sresPSchPower;
		private IDoubleParameter _sresSSchPower;
		private IDoubleParameter _sresIChanAvgActivePower;
		private IDoubleParameter _sresIChanMaxInactivePower;
		private IDoubleParameter _sresQChanAvgActivePower;
		private IDoubleParameter _sresQChanMaxInactivePower;
		private IIntParameter _sresModScheme;
		private IDoubleParameter _sresChannelCde;
		private IDoubleParameter _sresTimeOffset;
		private IDoubleParameter _sresIChanAvgInactivePower;
		private IDoubleParameter _sresQChanAvgInactivePower;
		private IIntParameter _sresNumPilotBits;
		private IDoubleParameter _sresSampleRate;
		private IIntParameter _sresCodeLevel;
		private IIntParameter _sresCodeNumber;
		private IEnumParameter _sresIqPart;
		private IIntParameter _sresMeasOffset;
		private IIntParameter _sresMeasInterval;
		private IBooleanParameter _sresCodeDomainComposite;
		private IIntParameter _sresCodeDomainCompositeSymbolRate;
		private IIntParameter _sresBaseCodeLength;

		// Array segments
		public ArraySegmentEx<float> _iqRawData = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> _symbolEvm = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> _symbolMagError = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> _symbolPhaseError = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> _symbolPower = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> _correctedIqVr = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> _chipPowerVr = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> _demodBitsIorQVr = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> _demodBitsAllVr = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> _demodBitsVr = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> _codeDomainPowerVr = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> _symbolRateVr = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> _activeStateVr = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> _codeDomainErrorVr = new ArraySegmentEx<float>();
		public ArraySegmentEx<float> _symbolWidthVr = new ArraySegmentEx<float>();

		#endregion

		/// <summary>
		/// Construction order matters. The data objects are created, fetched and configured before
		/// Initialize runs, because Initialize subscribes handlers and registers rules on fields
		/// that must already be set, such as _viewSwitch from InitializeDisplayParameters.
		/// </summary>
		public CdpCdma2kMeasurement(string name, IApplication parent, MeasConfig measConfig)
			: base(name, parent, measConfig)
		{
			// To follow the name of appication and scpi
			ScpiName = "CDPower";
			DisplayName = "Code Domain";
			HelpContext = 26150;

			// A cast failure here throws. A missing table only fails later, when
			// ConnectWithScpiAndSaveRecall indexes it.
			_platformDB = (Hashtable)((IDataContainer)parent).DataDictionary["PlatformDatabase"];

			// Runs first so the inherited averaging parameters lose their SCPI mapping before the
			// SCPI connections below are made.
			InitializeComponent();			


			// The factories registered in CreateDataObjects create the parameters that
			// InitializeDataObject then fetches by name, so the two calls cannot swap.
			this.CreateDataObjects();
			this.InitializeDataObject();
			// To connect scpi, factorty and recall value
			ConnectWithScpiAndSaveRecall();

			// Kept for later messages; DoAutoCouple fetches its own service instance instead of
			// using this field.
			_messageService = InstrumentServiceProvider.GetService<IMessageService>();

			// Remote fetches of index 0..12 are answered by UpdateMeasReadFetchData, which
			// supplies a placeholder for empty traces.
			_measReadFetch = new MeasReadFetch(ScpiName,
				NUM_OF_MEAS_TRACES, true,
				new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));
			
			//create diag acquistion scpi.
			_diagDataAcqParamGroup = new ParamGroupDiagAcq("CDPower");
			// Diagnostic acquisition commands are exposed under the same CDPower SCPI name.
			// Changes arrive through DiagDataAcqParamGroup_UpdateDiagAcqData.
			_diagDataAcqParamGroup.ConnectScpi(ScpiExtender);
			_diagDataAcqParamGroup.UpdateDiagAcqData += new EventHandler(DiagDataAcqParamGroup_UpdateDiagAcqData);

			_modeParameterGroup = new ModeParameterGroup();
			_postProcessParamGroup = new PostProcessParameterGroup();
			
			// Attenuator and display parameter fields must be set before Initialize, because
			// SubscribeEventToParameter and InitalizeDependencyResolver use them.
			InitializeAttenuatorParameters();
		    InitializeDisplayParameters();
			// Marked as aborted until OnSetup runs, so a processing callback before the first
			// setup publishes nothing.
			this._isAborted = true;
			this.Initialize();
			// Scalar-result serialization uses the static key list _keysInParameterArray, which
			// the language initializes before any instance is built.
			CdpCdma2kMeasResultSerializer measScalarSerializer = new CdpCdma2kMeasResultSerializer(SyncRoot, _keysInParameterArray,
				(Keysight.SA.Data.DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "CDPower");
			DataSerializers.Add(DataContainerType.MeasurementScalarResults, measScalarSerializer);

			BindTriggerLevelsToScalePerDiv();

			// The capture-buffer serializer is added only when the parent supports IQ capture;
			// otherwise there is no buffer to serialize.
			IIQCaptureApplication iqo = ParentApplication as IIQCaptureApplication;
			if (iqo != null)
			{
				//serializer
				CaptureBufferSerializerBase captureBufferSerializer = new CaptureBufferSerializerBase(ParentApplication.ApplicationInfo.ScpiName, iqo, "DataFloat");
				DataSerializers.Add(DataContainerType.CaptureBuffer, captureBufferSerializer);
			}
		}
		
		/// <summary>
		/// The Completed handler is removed before the engine is disposed, so a completion arriving
		/// late cannot signal the state machine. Both references are cleared whether or not
		/// disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_macMeas != null)
				{
					_macMeas.Completed -= new EventHandler(OnMacCompleted);
					_macMeas.Dispose();
				}

				if (_commonIQAcq != null)
				{
					((IDisposable)_commonIQAcq).Dispose();
				}
			}
			// shouldn't need it to dispose since the MeasurementBase dispose will handle it
			_macMeas = null;
			_commonIQAcq = null;
			
			base.Dispose(disposing);
		}

		/// <summary>
		/// Averaging parameters inherited from the base stay in save/recall but get null SCPI
		/// commands and queries, so generic averaging is not reachable remotely. The two counters
		/// are typed as Result rather than MeasSetup.
		/// </summary>
		private void InitializeComponent()
		{
			_averageMode.SaveRecallType = SaveRecallAndHeaderType.MeasSetup;
			ScpiExtender.SetScpiCommand(_averageMode, null);
			ScpiExtender.SetScpiQuery(_averageMode, null);

			_averageState.SaveRecallType = SaveRecallAndHeaderType.MeasSetup;
			ScpiExtender.SetScpiCommand(_averageState, null);
			ScpiExtender.SetScpiQuery(_averageState, null);

			_averageNumber.SaveRecallType = SaveRecallAndHeaderType.MeasSetup;
			ScpiExtender.SetScpiCommand(_averageNumber, null);
			ScpiExtender.SetScpiQuery(_averageNumber, null);

			_averageCounter.SaveRecallType = SaveRecallAndHeaderType.Result;
			ScpiExtender.SetScpiCommand(_averageCounter, null);
			ScpiExtender.SetScpiQuery(_averageCounter, null);

			_numSetPoints.SaveRecallType = SaveRecallAndHeaderType.MeasSetup;
			ScpiExtender.SetScpiCommand(_numSetPoints, null);
			ScpiExtender.SetScpiQuery(_numSetPoints, null);

			_setPointCounter.SaveRecallType = SaveRecallAndHeaderType.Result;
			ScpiExtender.SetScpiCommand(_setPointCounter, null);
			ScpiExtender.SetScpiQuery(_setPointCounter, null);			
		}


		#region Data Objects
		/// <summary>
		/// Adds the state factories that create and register parameters in DataDictionary, then
		/// fetches the marker parameters those factories made. A parameter can only be fetched
		/// after its factory has been added, and the microwave path factory has to come last.
		/// </summary>
		private void CreateDataObjects()
		{
			// Initialize StateFactoryManager
			// Any paramters created via statefactory was taken snapshot by stack. 
			// We took a snapshot directly using datedictionary. Factories couldn't be used.
			StateFactoryManager factoryManager = new StateFactoryManager(DataDictionary, ScpiExtender);

			// Center frequency and related parameters.
			m_centerFrequency = InputFreqSetParameter.CreateInputFreqSetParameter("[:SENSe]:FREQuency",
				":CENTer", _platformDB, "CDPower:CF");
			// center frequency step
			_centerFrequencyStep = new FrequencyParameter();
			_centerFrequencyStepAuto = new BooleanParameter();						

			factoryManager.Add(new MeasureSetupStateFactory(), true);
			factoryManager.Add(new AttenParamFactory(DataDictionary),true);
			factoryManager.Add(new FeGainStateFactory(DataDictionary),true);
			// Both the default and the current value are set, so resetting the parameter to its
			// default still leaves mechanical atten auto off.
			DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
			DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;
			// Internal Preamp

			// Note: When the CalAdapter is in place, the InternalPreampAvailable parameter
			// will no longer be needed.
			_internalPreampOnOff = new BooleanParameter();
			_internalPreampBand = new EnumParameter<PreampBand>(true, null);		

			// Note: The Pre-selector inputs will likely be moved in these order when the 
			// microwave path state factory gets rolled out.
			factoryManager.Add(new PreselectorParamStateFactory(DataDictionary),true);
			// Fetched right after its factory is added. SubscribeEventToParameter attaches a
			// restart handler to it.
			_preselAdjust = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
			_preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

			factoryManager.Add(new TriggerParamFactory(this.DataDictionary, this.ScpiName, MeasConfig.SupportBBIQ),true);
			_triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);

			TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, false, true, true);

			// The marker factory receives this measurement, and the marker parameters below are
			// looked up by name once it has registered them.
			factoryManager.Add(new MarkerStateFactory(this), true);
			_markerXArray = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXPosition");
			_markerAbsXArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerAbsXPosition);
			_markerXIndexArray = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
			_markerYArray = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerYValue");
			_selectedMarker = DataDictionary.SafeGet<IIntParameter>("SelectedMarker");
			_markerType = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			_markerTrace = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
			_fakeMarkerTraceArray = DataDictionary.SafeGet<IIntParameterArray>(NameStrings.FakeMarkerTrace);
			_markerRefArray = DataDictionary.SafeGet<IIntParameterArray>("ReferenceTo");
			_markerStateArray = DataDictionary.SafeGet<IBooleanParameterArray>("MarkerState");
			_markerCoupling = DataDictionary.SafeGet<IBooleanParameter>("CoupleMarkers");
			_isAnyMarkerOn = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsAnyMarkerOn);
			_markerInSymbol = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerInSymbol);
			_isMarkerFctnOnArray = DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.IsMarkerFctnOn);
			_fakeCenterFreq = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.FakeCenterFreq);
			_fakeSpan = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.FakeSpan);
			// Maker : Distance From Peak Setup and Calculation functions
			_continuousPeakSearch = DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.ContinuousPeakSearch);

			factoryManager.Add(new DisplayParameterStateFactory("DisplayParameterStateFactory"), true);

      // IF gain parameters are created locally; ConnectWithScpiAndSaveRecall gives them keys and,
      // when the hardware has IF gain, SCPI commands.
      _ifGainAutoMan = new BooleanParameter();
			_ifGainState = new BooleanParameter();

			factoryManager.Add(new CdpResultStateFactory(), true);
			factoryManager.Add(new BBIQRangeParamFactory(DataDictionary, false, "CDP"), true);

			// Microwave Path State Factory
			// The following statements must be put behind the itemfactory statement
			factoryManager.Add(new MicrowavePathStateFactory(DataDictionary), true);
			
			// Aliases the inherited IsDirty parameter.
			_dirtyFlag = IsDirty;			
		}

		/// <summary>
		/// The base initialization runs first. Then the dictionary is cached into _data, which
		/// InitalizeDependencyResolver's preamp and oscillator rules use, then handlers are
		/// subscribed and rules registered. The marker switcher is built last, from marker
		/// parameters fetched in CreateDataObjects.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			_viewAdapter.InitializeDisplayTitle("Code Domain", MeasurementViewAdapter.DisplayTitleScpi.NoDisplayTitleScpi);

			IDataContainer dataContainer = this;
			_data = dataContainer.DataDictionary;

			SubscribeEventToParameter();

			InitalizeDependencyResolver();

			this._selectMarkerSwitcher = new SelectMarkerSwitcher(_selectedMarker, _markerStateArray, _markerType);
		}

		/// <summary>
		/// Handlers fall into two groups. Settings that change the acquisition call
		/// AbortAndRestart. Settings kept in the post-process snapshot only signal NewViewData, so
		/// OnProcessResults can reprocess the existing capture.
		/// </summary>
		private void SubscribeEventToParameter()
		{
			this._radioDevice.ValueChanged +=new EventHandler(DeviceSelection_ValueChanged);

			this.m_centerFrequency.ValueChanged += new EventHandler(CenterFrequency_ValueChanged);

			 //used by SignalMeasControlEv(2) Equal to view switch
			this._viewSwitch.ValueChanged += new EventHandler(ViewSwitch_ValueChanged);
			// The view-switch number shares the view-switch handler, so both only raise the update
			// flag.
			this._viewSwitchNum.ValueChanged += ViewSwitch_ValueChanged;

			this._measType.ValueChanged += new EventHandler(measType_ValueChanged);
			this._codeNumber.ValueChanged += new EventHandler(codeNumber_ValueChanged);
			this._codeLength.ValueChanged += new EventHandler(codeLength_ValueChanged);
			this._iqBranch.ValueChanged += new EventHandler(iqBranch_ValueChanged);
			this._measInterval.ValueChanged += new EventHandler(measInterval_ValueChanged);
			this._measOffset.ValueChanged += new EventHandler(measOffset_ValueChanged);
			_syncTypeBs.ValueChanged += syncTypeBs_ValueChanged;
			_pnOffset.ValueChanged += pnOffset_ValueChanged;
			_walshCodeQOF.ValueChanged += walshCodeQOF_ValueChanged;
			_longCodeMaskMs.ValueChanged += longCodeMask_ValueChanged;
			_captureInterval.ValueChanged += captureInterval_ValueChanged;
			_spectrum.ValueChanged += spectrum_ValueChanged;
			_activeSetThreshold.ValueChanged += activeSetThreshold_ValueChanged;
			_activeSetThresholdAuto.ValueChanged += activeSetThresholdAuto_ValueChanged;
			_filterAlpha.ValueChanged += filterAlpha_ValueChanged;
			_chipRate.ValueChanged += chipRate_ValueChanged;
			_codeOrder.ValueChanged += codeOrder_ValueChanged;
			this._baseCodeLength.ValueChanged += new EventHandler(baseCodeLength_ValueChanged);
		
			this._consolidatedMarker.ValueChanged += new EventHandler(consolidatedMarker_ValueChanged);

			// The optimize-range parameter may be missing, and InitializeDataObject has already
			// disabled auto ranging in that case.
			if (_optAttenMinClip != null)
				_optAttenMinClip.DataTouched += new EventHandler(optAttenMinClip_DataTouched);

			// Subscribed through the AttenParamFactory type rather than through an instance.
			AttenParamFactory.RestartAttenParameterValueChanged += AbortAndRestartMeas;
			AttenParamFactory.InitializeEvents(this);

			_internalPreampOnOff.ValueChanged += IntPreamp_ValueChanged;
			_internalPreampBand.ValueChanged += IntPreamp_ValueChanged;
			_preselAdjust.ValueChanged += AbortAndRestartMeas;
			_ifGainAutoMan.ValueChanged += new EventHandler(ForceRestart);
			_ifGainState.ValueChanged += new EventHandler(ForceRestart);
			_rfSignalInput.ValueChanged += AbortAndRestartMeas;
			_inputCoupling.ValueChanged += AbortAndRestartMeas;
			
			// FE Gain Ref Oscillator
			_refOscSrc.ValueChanged += AbortAndRestartMeas;
			_refFreq.ValueChanged += AbortAndRestartMeas;
			// External Gain
			InitializeExtGainEvents();
			// The base class also watches center frequency and IF bandwidth for its own
			// frequency-change handling.
			base.SubscribeToFrequencyChangeEvents(m_centerFrequency, _ifBw);
			_dataSource.ValueChanged += AbortAndRestartMeas;
		}

		private void InitalizeDependencyResolver()
		{
			// The state lock is set before any rule is added, so resolution runs under the data
			// object's lock.
			DependencyResolver.StateLock = DataObject.SyncRoot;
			
			DependencyResolver.Add(new RecallEventDepInfo(DataDictionary));
			DependencyResolver.Add(new TraceUpdatedDepInfo(this));
			DependencyResolver.Add(new MeasRestartedDepInfo(this));
			// The general restart rule receives the trigger-restart rule type.
			DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, 
				typeof(TriggerRestartDepInfo)
				));
			DependencyResolver.Add(new PureSuperiorCenterFrequencyDepInfo(this.m_centerFrequency));
			DependencyResolver.Add(new DataSourceDepInfo(_dataSource));
			DependencyResolver.Add(new CaptureBufferDepInfo(this));
			IIQCaptureApplication iqApp = ParentApplication as IIQCaptureApplication;
			// The capture-interval rule also receives the sample rate and the IQ application (null
			// when the parent has no IQ capture), so it can relate the interval to the available
			// capture data.
			DependencyResolver.Add(new CaptureIntervalDepInfo(_captureInterval, _measInterval,
				_measOffset, _dataSource, iqApp, _sampleRate)); // _sampleRate not shown in GUI
			// Measurement interval and offset rules both see the capture interval, so the two
			// settings are kept within the captured slots.
			DependencyResolver.Add(new MeasIntervalDepInfo(this._measInterval, this._measOffset,
				_captureInterval));
			DependencyResolver.Add(new MeasOffsetDepInfo(this._measInterval, this._measOffset,
				_captureInterval));
			DependencyResolver.Add(new FilterAlphaDepInfo(this._filterAlpha));
			DependencyResolver.Add(new CodeLengthDepInfo(this._codeLength));
			DependencyResolver.Add(new CodeNumberDepInfo(this._codeNumber, this._codeLength));
			DependencyResolver.Add(new BaseCodeLengthDepInfo(this._baseCodeLengthFP,
				this._baseCodeLength));
			DependencyResolver.Add(new BaseCodeLengthFpDepInfo(this._baseCodeLengthFP,
				this._baseCodeLength));
			DependencyResolver.Add(new ActiveSetThresholdBafAutoDepInfo(this._activeSetThresholdAuto,
				this._activeSetThreshold));
			DependencyResolver.Add(new ActiveSetThresholdBafDepInfo(this._activeSetThreshold));
			DependencyResolver.Add(new PresetThresholdDepInfo(_presetThreshold,
				this._activeSetThreshold));
			// The view switch and its numeric twin each see both view parameters, the QOF Walsh
			// code and the radio device.
			DependencyResolver.Add(new ViewSwitchDepInfo(this._viewSwitch, this._viewSwitchNum,
				this._walshCodeQOF, _radioDevice));
			DependencyResolver.Add(new ViewSwitchNumDepInfo(this._viewSwitch, this._viewSwitchNum,
				this._walshCodeQOF, _radioDevice));
			DependencyResolver.Add(new WalshCodeQOFDepInfo(this._walshCodeQOF));
			
			// Marker related items
			DependencyResolver.Add(new ResultTraceDepInfo(_traceArray));
			DependencyResolver.Add(new MarkerCouplingDepInfo(_markerAbsXArray, _markerStateArray, _markerCoupling));
			DependencyResolver.Add(new FakeMarkerTraceArrayDepInfo(_markerTrace, _fakeMarkerTraceArray, _markerXArray, _radioDevice));
			DependencyResolver.Add(new MarkerTraceArrayDepInfo(_fakeMarkerTraceArray));
			DependencyResolver.Add(new MarkerStateArrayDepInfo(_markerStateArray, _markerYArray, _markerXIndexArray, _markerType));
			DependencyResolver.Add(new IsAnyMarkerOnDepInfo(_isAnyMarkerOn, _markerStateArray));
			DependencyResolver.Add(new CdpMarkerYDepInfo(_traceArray, _markerYArray, _markerAbsXArray,
				_fakeMarkerTraceArray, _markerStateArray, _markerType, _markerRefArray, _isMarkerFctnOnArray,
				_isAnyMarkerOn, _fakeCenterFreq, _fakeSpan, _radioDevice));
			DependencyResolver.Add(new CdpMarkerTypeArrayDepInfo(_markerType, _markerAbsXArray,
				_markerXArray, _markerRefArray, _markerStateArray, _markerCoupling, _fakeCenterFreq,
				_markerTrace));
			DependencyResolver.Add(new CdpMarkerAbsXArrayDepInfo(_markerAbsXArray, _markerXArray,
				_markerXIndexArray, _markerStateArray, _fakeMarkerTraceArray, _markerType,
				_traceArray, _markerRefArray, _fakeCenterFreq, _fakeSpan, _radioDevice));
			DependencyResolver.Add(new MarkerRelXArrayDepInfo(_markerXArray, _markerAbsXArray,
				_markerType, _markerRefArray, _markerTrace, _radioDevice));
			DependencyResolver.Add(new MarkerRelAbsResolveDepInfo(_markerAbsXArray, _markerXArray,
				_markerType, _markerRefArray));
			DependencyResolver.Add(new CdpMarkerXIndexArrayDepInfo(_markerXIndexArray,
				_markerAbsXArray, _markerStateArray, _fakeMarkerTraceArray, _traceArray, 
				_isAnyMarkerOn, _fakeCenterFreq, _fakeSpan, _radioDevice));
			DependencyResolver.Add(new RelativeToArrayDepInfo(_markerRefArray));
			DependencyResolver.Add(new MarkerInSymbolDepInfo(_markerInSymbol));
			// code span
			DependencyResolver.Add(new CodeSpanStartCodeNumberDefInfo(_codeSpanStartCodeNumber,
				_codeSpanStopCodeNumber, _radioDevice, _markerAbsXArray, _selectedMarker,
				_markerType, _markerTrace));
			DependencyResolver.Add(new CodeSpanStopCodeNumberDefInfo(_codeSpanStartCodeNumber,
				_codeSpanStopCodeNumber, _radioDevice, _markerAbsXArray, _selectedMarker,
				_markerType, _markerTrace));

			// mag error
			DependencyResolver.Add(new YScaleAutoMagErrorDepInfo(_yScaleAutoMagError));
			DependencyResolver.Add(new YScaleDivMagErrorDepInfo(_yScaleDivMagError, _yScaleAutoMagError,
				_symbolMagError, NUM_OF_Y_DIVS, _yScaleRefPosMagError, _yScaleRefMagError, YScalingCouplingRuleType.CenterZero));
			DependencyResolver.Add(new YScaleRefMagErrorDepInfo(_yScaleRefMagError,
				_yScaleRefPosMagError, _yScaleDivMagError, _yScaleAutoMagError,
				_symbolMagError, NUM_OF_Y_DIVS, YScalingCouplingRuleType.CenterZero));
			DependencyResolver.Add(new YScaleRefPosMagErrorDepInfo(_yScaleRefPosMagError));

			DependencyResolver.Add(new XScaleAutoMagErrorDepInfo(_xScaleAutoMagError));
			DependencyResolver.Add(new XScaleDivMagErrorDepInfo(this._xScaleDivMagError,
				this._xScaleAutoMagError, _symbolMagError, NUM_OF_X_DIVS));
			DependencyResolver.Add(new XScaleRefMagErrorDepInfo(this._xScaleRefMagError,
				this._xScaleRefPosMagError, this._xScaleAutoMagError, _symbolMagError));
			DependencyResolver.Add(new XScaleRefPosMagErrorDepInfo(_xScaleRefPosMagError));

			// phase error
			DependencyResolver.Add(new YScaleAutoPhaseErrorDepInfo(this._yScaleAutoPhaseError));
			DependencyResolver.Add(new YScaleDivPhaseErrorDepInfo(this._yScaleDivPhaseError,
				this._yScaleAutoPhaseError, _symbolPhaseError, NUM_OF_Y_DIVS, _yScaleRefPhaseError,
				 _yScaleRefPosPhaseError, YScalingCouplingRuleType.CenterZero));
			DependencyResolver.Add(new YScaleRefPhaseErrorDepInfo(this._yScaleRefPhaseError,
				this._yScaleRefPosPhaseError, this._yScaleDivPhaseError, this._yScaleAutoPhaseError,
				_symbolPhaseError, NUM_OF_Y_DIVS, YScalingCouplingRuleType.CenterZero));
			DependencyResolver.Add(new YScaleRefPosPhaseErrorDepInfo(this._yScaleRefPosPhaseError));

			DependencyResolver.Add(new XScaleAutoPhaseErrorDepInfo(this._xScaleAutoPhaseError));
			DependencyResolver.Add(new XScaleDivPhaseErrorDepInfo(this._xScaleDivPhaseError,
				this._xScaleAutoPhaseError, _symbolPhaseError, NUM_OF_X_DIVS));
			DependencyResolver.Add(new XScaleRefPhaseErrorDepInfo(this._xScaleRefPhaseError,
				this._xScaleRefPosPhaseError, this._xScaleAutoPhaseError, _symbolPhaseError));
			DependencyResolver.Add(new XScaleRefPosPhaseErrorDepInfo(this._xScaleRefPosPhaseError));

			// symbol evm
			DependencyResolver.Add(new YScaleAutoEvmDepInfo(this._yScaleAutoSymbolEvm));
			DependencyResolver.Add(new YScaleDivEvmDepInfo(this._yScaleDivSymbolEvm,
				this._yScaleAutoSymbolEvm, _symbolEvm, NUM_OF_Y_DIVS, _yScaleRefSymbolEvm,
				this._yScaleRefPosSymbolEvm, YScalingCouplingRuleType.BottomZero));
			DependencyResolver.Add(new YScaleRefEvmDepInfo(this._yScaleRefSymbolEvm,
				this._yScaleRefPosSymbolEvm, this._yScaleDivSymbolEvm, this._yScaleAutoSymbolEvm,
				_symbolEvm, NUM_OF_Y_DIVS, YScalingCouplingRuleType.BottomZero));
			DependencyResolver.Add(new YScaleRefPosEvmDepInfo(this._yScaleRefPosSymbolEvm));

			DependencyResolver.Add(new XScaleAutoEvmDepInfo(this._xScaleAutoSymbolEvm));
			DependencyResolver.Add(new XScaleDivEvmDepInfo(this._xScaleDivSymbolEvm,
				this._xScaleAutoSymbolEvm, _symbolEvm, NUM_OF_X_DIVS));
			DependencyResolver.Add(new XScaleRefEvmDepInfo(this._xScaleRefSymbolEvm,
				this._xScaleRefPosSymbolEvm, this._xScaleAutoSymbolEvm, _symbolEvm));
			DependencyResolver.Add(new XScaleRefPosEvmDepInfo(this._xScaleRefPosSymbolEvm));

			// symbol power 1
			DependencyResolver.Add(new YScaleAutoDualSymbolPower1DepInfo(_yScaleAutoSymbolPower1));
			// The symbol power Y rules also read _chipPowerVr, so auto scaling covers both the
			// symbol and chip power traces shown in that window.
			DependencyResolver.Add(new YScaleDivDualSymbolPower1DepInfo(_yScaleDivSymbolPower1,
				_yScaleAutoSymbolPower1, _symbolPower, _chipPowerVr, NUM_OF_Y_DIVS,
				_yScaleRefSymbolPower1, _yScaleRefPosSymbolPower1, YScalingCouplingRuleType.MinMax));
			DependencyResolver.Add(new YScaleRefDualSymbolPower1DepInfo(_yScaleRefSymbolPower1,
				_yScaleRefPosSymbolPower1, _yScaleDivSymbolPower1, _yScaleAutoSymbolPower1,
				_symbolPower, _chipPowerVr, NUM_OF_Y_DIVS, YScalingCouplingRuleType.MinMax));
			DependencyResolver.Add(new YScaleRefPosDualSymbolPower1DepInfo(_yScaleRefPosSymbolPower1));
			DependencyResolver.Add(new XScaleAutoSymbolPower1DepInfo(this._xScaleAutoSymbolPower1));
			DependencyResolver.Add(new XScaleDivSymbolPower1DepInfo(_xScaleDivSymbolPower1,
				_xScaleAutoSymbolPower1, _symbolPower, NUM_OF_X_DIVS));
			DependencyResolver.Add(new XScaleRefSymbolPower1DepInfo(_xScaleRefSymbolPower1,
				_xScaleRefPosSymbolPower1, _xScaleAutoSymbolPower1, _symbolPower));
			DependencyResolver.Add(new XScaleRefPosSymbolPower1DepInfo(_xScaleRefPosSymbolPower1));

			// symbol power 2
			DependencyResolver.Add(new YScaleAutoDualSymbolPower2DepInfo(_yScaleAutoSymbolPower2));
			DependencyResolver.Add(new YScaleDivDualSymbolPower2DepInfo(_yScaleDivSymbolPower2,
				_yScaleAutoSymbolPower2, _symbolPower, _chipPowerVr, NUM_OF_Y_DIVS,
				_yScaleRefSymbolPower2, _yScaleRefPosSymbolPower2, YScalingCouplingRuleType.MinMax));
			DependencyResolver.Add(new YScaleRefDualSymbolPower2DepInfo(_yScaleRefSymbolPower2,
				_yScaleRefPosSymbolPower2, _yScaleDivSymbolPower2, _yScaleAutoSymbolPower2,
				_symbolPower, _chipPowerVr, NUM_OF_Y_DIVS, YScalingCouplingRuleType.MinMax));
			DependencyResolver.Add(new YScaleRefPosDualSymbolPower2DepInfo(_yScaleRefPosSymbolPower2));
			DependencyResolver.Add(new XScaleAutoSymbolPower2DepInfo(_xScaleAutoSymbolPower2));
			DependencyResolver.Add(new XScaleDivSymbolPower2DepInfo(_xScaleDivSymbolPower2,
				_xScaleAutoSymbolPower2, _symbolPower, NUM_OF_X_DIVS));
			DependencyResolver.Add(new XScaleRefSymbolPower2DepInfo(_xScaleRefSymbolPower2,
				_xScaleRefPosSymbolPower2, _xScaleAutoSymbolPower2, _symbolPower));
			DependencyResolver.Add(new XScaleRefPosSymbolPower2DepInfo(_xScaleRefPosSymbolPower2));

			// Attenuator Parameter
			Type[] autoAttRestartTypes = 
				{
					typeof(PureSuperiorCenterFrequencyDepInfo),
					typeof(InternalPreampOnOffDepInfo),
				};

			// Rule types whose changes restart auto attenuation: frequency and preamp for the
			// mechanical path, frequency and electrical-atten state for the electrical path.
			Type[] ElecAttAutoAttRestartTypes = 
				{
					typeof(PureSuperiorCenterFrequencyDepInfo),
					typeof(ElecAttenOnDepInfo),
				};

			// See iqMeas
			DependencyResolver.Add(new InternalPreampOnOffDepInfo(_data));
			// Preamp band and external preamp gain rules use the cached _data dictionary set in
			// Initialize.
			DependencyResolver.Add(new InternalPreampBandDepInfo(_data));
			//Measurement level rules
			DependencyResolver.Add(new ExtGainPreampDepInfo(_data));

			// FE gain rules and their restart rules are added only when the hardware reports FE
			// gain.
			if (BriroDor.Utils.IoUtils.FeGainAvailable()) 
			{
				FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);
				FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, DependencyResolver, this);
			}
			 
			// Attenuator rules are tied to IF bandwidth and restart auto attenuation on the rule
			// types in the two arrays above.
			AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver, _ifBw,
				autoAttRestartTypes, ElecAttAutoAttRestartTypes);
			AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, _ifBw);
			AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

			DependencyResolver.Add(new RefOscDepInfo(_data));
			DependencyResolver.Add(new ExtFreqRefDepInfo(_data));
			// The band-zero rule watches IF bandwidth and also reacts to the center-frequency
			// rule.
			_dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, _ifBw, typeof(PureSuperiorCenterFrequencyDepInfo)));

			// IF Gain
			DependencyResolver.Add(new IfGainAutoManDepInfo(this._ifGainAutoMan));
			DependencyResolver.Add(new IfGainStateDepInfo(this._ifGainState,this._ifGainAutoMan, DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten"),_internalPreampOnOff, m_centerFrequency, _ifBw));

			_dependencyResolver.Add(new IfBwDepInfo(DataDictionary));

			_dependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
			_dependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));
			BBIQRangeParamFactory.AddBbiqRangeDepInfos(_dataDictionary, _dependencyResolver);
			BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(_dataDictionary, _dependencyResolver, this);
			_dependencyResolver.Add(new CdpAdcDitherStateDepInfo(DataDictionary));

			// Changes from these rules restart the low-band switch bypass rule passed to the
			// microwave path helper below.
			Type[] lowBandSwitchBypassRestartTypes = 
				{
					typeof(InternalPreampOnOffDepInfo),
					typeof(InternalPreampBandDepInfo),
					typeof(CenterFreqIqMeasDepInfo),
				};
			MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, 
				new LowBandSwitchBypassDepInfo(DataDictionary, lowBandSwitchBypassRestartTypes));

			// Init runs only after every rule has been added.
			DependencyResolver.Init();
		}

		/// <summary>
		/// Fetches measurement, result and external-gain parameters by name.
		/// SubscribeEventToParameter, SetupParametersToMac and CopyMeasResultsFromMac use most of
		/// them without null checks, so the factories must have created them all.
		/// </summary>
		private void InitializeDataObject()
		{
			this._radioDevice = DataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
			this._measType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.MeasType);
			this._codeLength = DataDictionary.SafeGet<IIntParameter>(NameStrings.CodeLength);
			this._codeNumber = DataDictionary.SafeGet<IIntParameter>(NameStrings.CodeNumber);
			this._iqBranch = DataDictionary.SafeGet<IEnumParameter>(NameStrings.IqBranch);
			this._measInterval = DataDictionary.SafeGet<IIntParameter>(NameStrings.MeasInterval);
			this._measOffset = DataDictionary.SafeGet<IIntParameter>(NameStrings.MeasOffset);
			this._syncTypeBs = DataDictionary.SafeGet<IEnumParameter>(NameStrings.SyncTypeBs);
			this._walshCodeQOF = DataDictionary.SafeGet<IIntParameter>(NameStrings.WalshCodeQOF);
			this._longCodeMaskMs = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.LongCodeMask);
			this._captureInterval = DataDictionary.SafeGet<IIntParameter>(NameStrings.CapturalInterval);
			this._pnOffset = DataDictionary.SafeGet<IIntParameter>(NameStrings.PNOffset);
			this._spectrum = DataDictionary.SafeGet<IEnumParameter>(NameStrings.Spectrum);
			this._activeSetThreshold = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.ActiveSetThreshold);
			this._activeSetThresholdAuto = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.ActiveSetThresholdAuto);
			this._filterAlpha = DataDictionary.SafeGet<IDoubleParameter>("Filter Alpha");
			this._chipRate = DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.ChipRate);
			this._ifBw = DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.IfBw);
			this._sampleRate = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SampleRate);
			this._presetThreshold = DataDictionary.SafeGet<IIntParameter>(NameStrings.PresetThreshold);
			this._traceArray = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.TraceArray);
			this._traceSymbolWidth = DataDictionary.SafeGet<SAListParameter<float>>(NameStrings.TraceSymbolWidth);
			this._traceDemodBits = DataDictionary.SafeGet<SAListParameter<float>>(NameStrings.TraceDemodBits);

			this._sresSymbolEvmRms = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresSymbolEvmRms);
			this._sresSymbolEvmPeak = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresSymbolEvmPeak);
			this._sresSymbolMagError = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresSymbolMagError);
			this._sresSymbolPhaseError = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresSymbolPhaseError);
			this._sresTotalPowerByChip = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresTotalPowerByChip);
			this._sresAvgChannelPower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresAvgChannelPower);
			this._sresTotalPowerByCdp = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresTotalPowerByCdp);
			this._sresTotalActivePower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresTotalActivePower);
			this._sresPilotPower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresPilotPower);
			this._sresMaxActivePower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresMaxActivePower);
			this._sresAvgActivePower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresAvgActivePower);
			this._sresMaxInactivePower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresMaxInactivePower);
			this._sresAvgInactivePower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresAvgInactivePower);
			this._sresNumOfActiveChannel = DataDictionary.SafeGet<IIntParameter>(NameStrings.SresNumOfActiveChannel);
			this._sresPSchPower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresPSchPower);
			this._sresSSchPower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresSSchPower);

			this._sresTimeOffset = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresTimeOffset);
			this._sresIChanAvgActivePower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresIChanAvgActivePower);
			this._sresIChanMaxInactivePower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresIChanMaxInactivePower);
			this._sresQChanAvgActivePower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresQChanAvgActivePower);
			this._sresQChanMaxInactivePower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresQChanMaxInactivePower);
			this._sresModScheme = DataDictionary.SafeGet<IIntParameter>(NameStrings.SresModScheme);
			this._sresChannelCde = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresChannelCde);

			this._sresIChanAvgInactivePower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresIChanAvgInactivePower);
			this._sresQChanAvgInactivePower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresQChanAvgInactivePower);
			this._sresNumPilotBits = DataDictionary.SafeGet<IIntParameter>(NameStrings.SresNumPilotBits);
			this._sresSampleRate = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SresSampleRate);
			this._sresBaseCodeLength = DataDictionary.SafeGet<IIntParameter>(NameStrings.SresBaseCodeLength);
			this._sresCodeLevel = DataDictionary.SafeGet<IIntParameter>(NameStrings.SresCodeLevel);
			this._sresCodeNumber = DataDictionary.SafeGet<IIntParameter>(NameStrings.SresCodeNumber);
			this._sresIqPart = DataDictionary.SafeGet<IEnumParameter>(NameStrings.SresIqPart);
			this._sresMeasOffset = DataDictionary.SafeGet<IIntParameter>(NameStrings.SresMeasOffset);
			this._sresMeasInterval = DataDictionary.SafeGet<IIntParameter>(NameStrings.SresMeasInterval);
			this._sresCodeDomainComposite = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.SresCodeDomainComposite);
			this._sresCodeDomainCompositeSymbolRate = DataDictionary.SafeGet<IIntParameter>(NameStrings.SresCodeDomainCompositeSymbolRate);
			
			_peakToMeanRatio = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
			_optAttenMinClip = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");

			_isAutoRangingEnabled = this.DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
			// DoAutoAttenation reads the peak-to-mean ratio, so auto ranging is switched off when
			// either helper parameter is missing.
			if (_peakToMeanRatio == null || _optAttenMinClip == null) {
				_isAutoRangingEnabled.Value = false;
			}

			// Holds the detected peak level. AutoAtten, AutoFeGain and AutoPowerRanging overwrite
			// it, and OnSetup passes it to the trigger setup.
			this._peakPowerHolder = DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");

			// Must run before SubscribeEventToParameter, because InitializeExtGainEvents checks
			// these fields for null before subscribing.
			GetReferenceOfExtGains();
			this._refOscSrc  = DataDictionary.SafeGet<IEnumParameter>("Reference Oscillator");
			this._refFreq = DataDictionary.SafeGet<IFrequencyParameter>("Ext. FreqRef");
			this._rfSignalInput = DataDictionary.SafeGet<IEnumParameter>("RF Signal Input");
			this._inputCoupling = DataDictionary.SafeGet<IEnumParameter>("Input Coupling");
			this._dataSource = DataDictionary.SafeGet<IEnumParameter>("DataSource");
		}

		/// <summary>
		/// Empties every result segment so a new session cannot copy stale lengths. Called from
		/// PrepareResources and ReleaseResources.
		/// </summary>
		private void InitializeArrays()
		{
			_iqRawData.Resize(0);
			_symbolEvm.Resize(0);
			_symbolMagError.Resize(0);
			_symbolPhaseError.Resize(0);
			_symbolPower.Resize(0);
			_correctedIqVr.Resize(0);
			_chipPowerVr.Resize(0);
			_demodBitsIorQVr.Resize(0);
			_demodBitsAllVr.Resize(0);
			_demodBitsVr.Resize(0);
			_codeDomainPowerVr.Resize(0);
			_symbolRateVr.Resize(0);
			_activeStateVr.Resize(0);
			_codeDomainErrorVr.Resize(0);
			_symbolWidthVr.Resize(0);
		}

		/// <summary>
		/// Fetches attenuation, FE gain and preamp parameters by name. AutoAtten, DoAutoAttenation,
		/// AutoFeGain and SetupParametersToMac use them.
		/// </summary>
		private void InitializeAttenuatorParameters()
		{
			_elecAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
			_autoCalcElecAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
			_elecAttenEnable = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
			_mechAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
			_autoCalcMechAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
			_mechAttenAuto = DataDictionary.SafeGet<IBooleanParameter>("Mechanical Atten Auto");
			_mechAttenStep = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");
			_mechAttenStepEnum = DataDictionary.SafeGet<IEnumParameter>("MechanicalAttenStepEnum");
			_totalAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
			_preAdjustAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
			_feGain = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
			_feGainMode = DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
			_mpAdapterPreamp = DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");
			_rfInputRange = DataDictionary.SafeGet<IBooleanParameter>("RF Input Range");
			_elecAttenAvailable = DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
			_enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
			_elecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
		}

		/// <summary>
		/// Keys are built as an axis prefix plus a trace name and must match the names
		/// DisplayParameterStateFactory registered. The scale rules, the code-span rules and the
		/// view-switch handlers all depend on these fields.
		/// </summary>
		private void InitializeDisplayParameters()
		{
			// get instance of display parameters
			////////////////
			// Y Scale Div
			////////////////
			_yScaleDivMagError = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.MagErrorInSymbol);
			_yScaleDivPhaseError = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.PhaseErrorInSymbol);
			_yScaleDivSymbolEvm = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.EvmInSymbol);
			_yScaleDivSymbolPower1 = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower1);
			_yScaleDivSymbolPower2 = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.SymbolPower2);

			////////////////
			// Y Scale Ref
			////////////////
			_yScaleRefMagError = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.MagErrorInSymbol);
			_yScaleRefPhaseError = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.PhaseErrorInSymbol);
			_yScaleRefSymbolEvm = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.EvmInSymbol);
			_yScaleRefSymbolPower1 = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower1);
			_yScaleRefSymbolPower2 = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.SymbolPower2);

			//////////////////
			// Y Scale Ref Pos
			//////////////////
			this._yScaleRefPosMagError = DataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.MagErrorInSymbol);
			this._yScaleRefPosPhaseError = DataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol);
			this._yScaleRefPosSymbolEvm = DataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.EvmInSymbol);
			this._yScaleRefPosSymbolPower1 = DataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower1);
			this._yScaleRefPosSymbolPower2 = DataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.YScaleRefPos + DisplayNameStrings.SymbolPower2);

			//////////////////
			// Y Scale Auto
			//////////////////
			this._yScaleAutoMagError = DataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.MagErrorInSymbol);
			this._yScaleAutoPhaseError = DataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.PhaseErrorInSymbol);
			this._yScaleAutoSymbolEvm = DataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.EvmInSymbol);
			this._yScaleAutoSymbolPower1 = DataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower1);
			this._yScaleAutoSymbolPower2 = DataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.YScaleAuto + DisplayNameStrings.SymbolPower2);

			/////////////////////////////
			// Code Domain Y-axi Div
			/////////////////////////////
			this._yScaleDivCodeDomainPower1 = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower1);
			this._yScaleDivCodeDomainPower2 = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower2);
			this._yScaleDivCodeDomainPower3 = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower3);
			this._yScaleDivCodeDomainPower4 = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainPower4);
			this._yScaleDivCodeDomainError = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleDiv + DisplayNameStrings.CodeDomainError);

			///////////////////////////
			// Code Domain Y-axi Ref
			///////////////////////////
			this._yScaleRefCodeDomainPower1 = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower1);
			this._yScaleRefCodeDomainPower2 = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower2);
			this._yScaleRefCodeDomainPower3 = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower3);
			this._yScaleRefCodeDomainPower4 = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainPower4);
			this._yScaleRefCodeDomainError = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.YScaleRef + DisplayNameStrings.CodeDomainError);

			///////////////////////////
			// X Scale Div
			///////////////////////////
			this._xScaleDivMagError = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.MagErrorInSymbol);
			this._xScaleDivPhaseError = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.PhaseErrorInSymbol);
			this._xScaleDivSymbolEvm = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.EvmInSymbol);
			this._xScaleDivSymbolPower1 = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower1);
			this._xScaleDivSymbolPower2 = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower2);

			///////////////////////////
			// X Scale Ref
			///////////////////////////
			this._xScaleRefMagError = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.MagErrorInSymbol);
			this._xScaleRefPhaseError = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.PhaseErrorInSymbol);
			this._xScaleRefSymbolEvm = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.EvmInSymbol);
			this._xScaleRefSymbolPower1 = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower1);
			this._xScaleRefSymbolPower2 = DataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower2);

			////////////////////////
			// X Scale Ref Pos
			////////////////////////
			this._xScaleRefPosMagError = DataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.MagErrorInSymbol);
			this._xScaleRefPosPhaseError = DataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol);
			this._xScaleRefPosSymbolEvm = DataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.EvmInSymbol);
			this._xScaleRefPosSymbolPower1 = DataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower1);
			this._xScaleRefPosSymbolPower2 = DataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower2);

			/////////////////////
			// X Scale Auto
			/////////////////////
			this._xScaleAutoMagError = DataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.MagErrorInSymbol);
			this._xScaleAutoPhaseError = DataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.PhaseErrorInSymbol);
			this._xScaleAutoSymbolEvm = DataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.EvmInSymbol);
			this._xScaleAutoSymbolPower1 = DataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower1);
			this._xScaleAutoSymbolPower2 = DataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower2);

			/////////////////////
			// Code Span
			/////////////////////
			this._codeSpanStartCodeNumber = DataDictionary.SafeGet<IIntParameter>(DisplayNameStrings.CodeSpan + DisplayNameStrings.StartCodeNumber);
			this._codeSpanStopCodeNumber = DataDictionary.SafeGet<IIntParameter>(DisplayNameStrings.CodeSpan + DisplayNameStrings.StopCodeNumber);

			/////////////////////////
			// Chip Power Composite
			//////////////////////////
			this._chipPowerComposite = DataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.ChipPowerComposite);

			/////////////////////
			// Code Order
			/////////////////////
			//Display
			this._codeOrder = DataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.CodeOrder);

			//Display
			this._baseCodeLength = DataDictionary.SafeGet<IIntParameter>(DisplayNameStrings.BaseCodeLength);
			this._baseCodeLengthFP = DataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.BaseCodeLengthFP);

			//The Consolidated Marker
			this._consolidatedMarker = DataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.ConsolidatedMarker);

			// This is what retreives the viewswitch parameter
			this._viewSwitch = DataDictionary.SafeGet<IEnumParameter>(NameStrings.ViewSwitch);
			this._viewSwitchNum = DataDictionary.SafeGet<IIntParameter>(NameStrings.ViewSwitchNum);
		}
		#endregion

		// other functions

		protected void BindTriggerLevelsToScalePerDiv()
		{
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
				DataDictionary, "BBIQ Mag Trigger Level", NameStrings.TriggerStep, true);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
				_dataDictionary, "BBIQ I Trigger Level", NameStrings.TriggerStepLevel, false);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
				_dataDictionary, "BBIQ Q Trigger Level", NameStrings.TriggerStepLevel, false);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
				_dataDictionary, "BBIQ I Input Trigger Level", NameStrings.TriggerStepLevel, false);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
				_dataDictionary, "BBIQ Q Input Trigger Level", NameStrings.TriggerStepLevel, false);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
				_dataDictionary, "BBIQ Aux Mag Trigger Level", NameStrings.TriggerStep, true);
		}
		
		/// <summary>
		/// Configures the center frequency for both inputs from platform limits, plus the frequency
		/// step, ADC dither, preamp and IF gain parameters. Preamp and IF gain SCPI commands are
		/// added only when the hardware offers them.
		/// </summary>
		private void ConnectWithScpiAndSaveRecall()
		{
			double freqMin = (double)_platformDB["FreqMin"];
			double freqMax = (double)_platformDB["FreqMax"];
			double bbiqFreqMin = (double)_platformDB["BbiqFreqMin"];
			double bbiqFreqMax = (double)_platformDB["BbiqFreqMax"];
			double bbiqDefault = (double)_platformDB["BbiqCFDefault"];
			this.m_centerFrequency.Key = "Center Frequency";
			this.m_centerFrequency.Accuracy = (Accuracy)AccuracyFactory.Complex(11, 0);
			this.m_centerFrequency.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CenterFreq;
			this.m_centerFrequency.FormatString = "{0:A11}Hz";
			this.m_centerFrequency.StepProvider = new CellCommCenterFrequencyStepProvider(this.DataDictionary);
			this.m_centerFrequency.RpgProvider = new CellCommCenterFrequencyRpgProvider(this.DataDictionary, 1000);
			this.m_centerFrequency.SaveRecallType = SaveRecallAndHeaderType.MeasSetup;
			m_centerFrequency.CreateScpi(ScpiExtender);  
			IFrequencyParameter centerFreqInput = this.m_centerFrequency.GetFreqParm(SignalInput.Main);
			// Limits are pulled 5 Hz inside the platform range. With a platform FreqMin of 2 Hz,
			// the lowest accepted center is 7 Hz.
			centerFreqInput.MaxValue = freqMax - 5; // Hz
			centerFreqInput.MinValue = freqMin + 5; // Hz
			// The main input defaults to 1 GHz, while Input2 takes its default from the
			// BbiqCFDefault platform entry.
			centerFreqInput.DefaultValue = 1.0e9; // Hz
			centerFreqInput.Value = centerFreqInput.DefaultValue;

			IFrequencyParameter centerFreqInput2 = this.m_centerFrequency.GetFreqParm(SignalInput.Input2);
			centerFreqInput2.MaxValue = bbiqFreqMax - 5; // Hz
			centerFreqInput2.MinValue = bbiqFreqMin + 5; // Hz
			centerFreqInput2.DefaultValue = bbiqDefault;
			centerFreqInput2.Value = centerFreqInput2.DefaultValue; // Base station default Hz

			// center frequency step
			this._centerFrequencyStep.FormatString = "{0:A9}Hz";
			this._centerFrequencyStep.Accuracy = (Accuracy)AccuracyFactory.Complex(11, 0);
			this._centerFrequencyStep.Key = "Center Frequency Step";
			this._centerFrequencyStep.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CFStep;
			this._centerFrequencyStep.MaxValue = 1.0e9; // Hz
			this._centerFrequencyStep.MinValue = 1000; // Hz
			this._centerFrequencyStep.StepProvider = new ConstantStepProvider(10000);
			this._centerFrequencyStep.RpgProvider = new ConstantStepProvider(1000);
			this._centerFrequencyStep.DefaultValue = 5.0e6; // Default alway Hz
			this._centerFrequencyStep.SaveRecallType = SaveRecallAndHeaderType.MeasSetup;
			ScpiExtender.SetScpiCommand(_centerFrequencyStep, 
				"[:SENSe]:FREQuency:CENTer:STEP[:INCRement]");

			// center frequency step auto
			this._centerFrequencyStepAuto.DefaultValue = true;
			this._centerFrequencyStepAuto.Key = "Center Frequency Step State";
			this._centerFrequencyStepAuto.SaveRecallType = SaveRecallAndHeaderType.MeasSetup;
			ScpiExtender.SetScpiCommand(this._centerFrequencyStepAuto, 
				"[:SENSe]:FREQuency:CENTer:STEP:AUTO");

			// ADC dither defaults on. SetupParametersToMac reads the dither state from the data
			// dictionary under the same key and maps it to AdcDither.ON or OFF.
			_adcDitherState = new BooleanParameter();
			_adcDitherState.Key = NameStrings.AdcDitherState;
			_adcDitherState.DefaultValue = true;
			_adcDitherState.Value = _adcDitherState.DefaultValue;
			
			// Internal Preamp
			this._internalPreampOnOff.Key = "Internal Preamp";
			this._internalPreampOnOff.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(
				BriroDor.Application.ResourceCatalog.files.Common.CommonResources.ParameterNotAvailable);
			// The displayed text starts as Off, in step with the false default.
			this._internalPreampOnOff.FormattedValue = "Off";
			this._internalPreampOnOff.SaveRecallType = SaveRecallAndHeaderType.MeasSetup;
			_internalPreampOnOff.DefaultValue = false;
			_internalPreampOnOff.Value = _internalPreampOnOff.DefaultValue;
			// Without internal preamp hardware the parameter still exists, but it gets no SCPI
			// command or query.
			if (IoUtils.InternalPreampAvailable) 
			{
				//Note: the Sense Correction Rf Gain commands go to the physical layer.
				this.ScpiExtender.SetScpiCommand(_internalPreampOnOff, ScpiStrings.SensPowRfGainStat);
				this.ScpiExtender.SetScpiQuery(_internalPreampOnOff, ScpiStrings.SensPowRfGainStat);
			}

			// Internal Preamp Band
			this._internalPreampBand.Key = "Internal Preamp Band";
			this._internalPreampBand.DefaultValue = PreampBand.LowBand;
			this._internalPreampBand.Value = _internalPreampBand.DefaultValue;
			// The preamp band is not saved or recalled, unlike the on/off state.
			this._internalPreampBand.SaveRecallType = SaveRecallAndHeaderType.None;
			if (IoUtils.InternalPreampAvailable) 
			{
				this.ScpiExtender.SetScpiCommand(_internalPreampBand, ScpiStrings.SensPowRfGainBand);
				this.ScpiExtender.SetScpiQuery(_internalPreampBand, ScpiStrings.SensPowRfGainBand);
			}

			_ifGainAutoMan.Key = "IFGainAuto";
			_ifGainAutoMan.DefaultValue = false;
			_ifGainAutoMan.Value = false;
			_ifGainAutoMan.SaveRecallType = SaveRecallAndHeaderType.MeasSetup;
			// IF gain auto and state default off and get CDPower-specific SCPI only when IF gain
			// hardware exists. Both are subscribed to ForceRestart.
			if (IoUtils.IFGainIsAvailable)
			{
				ScpiExtender.SetScpiCommand(_ifGainAutoMan, "[:SENSe]:CDPower:IF:GAIN:AUTO[:STATe]");
				ScpiExtender.SetScpiQuery(_ifGainAutoMan, "[:SENSe]:CDPower:IF:GAIN:AUTO[:STATe]");
			}

			_ifGainState.Key = "IFGain";
			_ifGainState.DefaultValue = false;
			_ifGainState.Value = false;
			_ifGainState.SaveRecallType = SaveRecallAndHeaderType.MeasSetup;
			if (IoUtils.IFGainIsAvailable)
			{
				ScpiExtender.SetScpiCommand(_ifGainState, "[:SENSe]:CDPower:IF:GAIN[:STATe]");
				ScpiExtender.SetScpiQuery(_ifGainState, "[:SENSe]:CDPower:IF:GAIN[:STATe]");
			}
		}

		/// <summary>
		/// Adds nothing beyond the base SCPI tree.
		/// </summary>
		public override void AddScpi(ScpiTree theTree)
		{
			base.AddScpi(theTree);
		}

		private void PackScalarResults()
		{
			_traceScalarResults[0] = (float) _sresSymbolEvmRms.Value;
			_traceScalarResults[1] = (float) _sresSymbolEvmPeak.Value;
			_traceScalarResults[2] = (float) _sresSymbolMagError.Value;
			_traceScalarResults[3] = (float) _sresSymbolPhaseError.Value;
			_traceScalarResults[4] = (float) _sresTotalPowerByChip.Value;
			_traceScalarResults[5] = (float) _sresAvgChannelPower.Value;
			_traceScalarResults[6] = (float) _sresTotalActivePower.Value;
			_traceScalarResults[7] = (float) _sresPilotPower.Value;
			_traceScalarResults[8] = (float) _sresPSchPower.Value;
			_traceScalarResults[9] = (float) _sresMaxActivePower.Value;
			_traceScalarResults[10] = (float) _sresAvgActivePower.Value;
			_traceScalarResults[11] = (float) _sresMaxInactivePower.Value;
			_traceScalarResults[12] = (float) _sresAvgInactivePower.Value;
			_traceScalarResults[13] = (float) _sresNumOfActiveChannel.Value;
			_traceScalarResults[14] = (float) _sresIChanAvgActivePower.Value;
			_traceScalarResults[15] = (float) _sresIChanMaxInactivePower.Value;
			_traceScalarResults[16] = (float) _sresQChanAvgActivePower.Value;
			_traceScalarResults[17] = (float) _sresQChanMaxInactivePower.Value;
			_traceScalarResults[18] = (float)_sresTimeOffset.Value;
			_traceArray[CDM_VRES_SCALAR_RESULTS].Value = new SAListValue<float>(_traceScalarResults);
		}

		///<summary>
		/// UPdate Measuremens for the new Serial prompt approach
		///</summary>
		private ListValue UpdateMeasReadFetchData(int index)
		{
			// Traces 0 and 1 are returned as stored. Traces 2..12 return a one-element list
			// holding 0.0 when they are null or empty. Any other index returns -999.0.
			switch (index)
			{
				case 0:  // iqRawStats
					return _traceArray[0].Value;
				case 1:  // scalarStats
					return _traceArray[1].Value;
				case 2:  // codePower
					if (_traceArray[2].Value != null && _traceArray[2].Value.Length > 0)
						return _traceArray[2].Value;
					else
						return new ListValue(0.0);
				case 3:  // codeRate
					if (_traceArray[3].Value != null && _traceArray[3].Value.Length > 0)
						return _traceArray[3].Value;
					else
						return new ListValue(0.0);
				case 4:  // codeActive
					if (_traceArray[4].Value != null && _traceArray[4].Value.Length > 0)
						return _traceArray[4].Value;
					else
						return new ListValue(0.0);
				case 5:  // symEvm
					if (_traceArray[5].Value != null && _traceArray[5].Value.Length > 0)
						return _traceArray[5].Value;
					else
						return new ListValue(0.0);
				case 6:  // symMag
					if (_traceArray[6].Value != null && _traceArray[6].Value.Length > 0)
						return _traceArray[6].Value;
					else
						return new ListValue(0.0);
				case 7:  // symPhase
					if (_traceArray[7].Value != null && _traceArray[7].Value.Length > 0)
						return _traceArray[7].Value;
					else
						return new ListValue(0.0);
				case 8:  // corrVsTime
					if (_traceArray[8].Value != null && _traceArray[8].Value.Length > 0)
						return _traceArray[8].Value;
					else
						return new ListValue(0.0);
				case 9:  // symPowerVsTime
					if (_traceArray[9].Value != null && _traceArray[9].Value.Length > 0)
						return _traceArray[9].Value;
					else
						return new ListValue(0.0);
				case 10:  // chipPowerVsTime
					if (_traceArray[10].Value != null && _traceArray[10].Value.Length > 0)
						return _traceArray[10].Value;
					else
						return new ListValue(0.0);
				case 11:  // demodBits
					if (_traceArray[CDM_VRES_DECODED_BITS].Value != null && _traceArray[11].Value.Length > 0)
						return _traceArray[CDM_VRES_DECODED_BITS].Value;
					else
						return new ListValue(0.0);
				case 12:  // codeError
					if (_traceArray[12].Value != null && _traceArray[12].Value.Length > 0)
						return _traceArray[12].Value;
					else
						return new ListValue(0.0);
				default:  //Error
					return new ListValue(-999.0);
			}
		}

		/// <summary>
		/// Index 0..12 is valid, except that the scalar trace is refused for CodeDomainRange, and
		/// both raw data and scalars are refused for MarkerCorrelation. The out values are computed
		/// before validation, so they are set even for an invalid index.
		/// </summary>
		protected override bool GetCalcDataParameters(
			CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
		{
			xMagnifier = GetXMagnifierOfTrace(index);
			isComplex = IsComplexTrace(index);

			bool result = false;
			if (index >= 0 && index < NUM_OF_MEAS_TRACES)
			{
				result = true;
			}
			if (commandType == CalcDataCommandType.CodeDomainRange && index == CDM_VRES_SCALAR_RESULTS)
			{
				result = false;
			}
			if (commandType == CalcDataCommandType.MarkerCorrelation)
			{
				if (index == CDM_VRES_RAW_DATA || index == CDM_VRES_SCALAR_RESULTS)
				{
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// Only raw IQ uses the measured sample rate as its X magnifier; every other trace uses 1.
		/// </summary>
		protected virtual double GetXMagnifierOfTrace(int index)
		{
			return index == CDM_VRES_RAW_DATA ? _sresSampleRate.Value : 1;
		}

		protected virtual bool IsComplexTrace(int index)
		{
			switch (index)
			{
				case CDM_VRES_RAW_DATA:
					return true;
				case CDM_VRES_SCALAR_RESULTS:
					return false;
				case 2: return false;
				case 3: return false;
				case 4: return false;
				case 5: return false;
				case 6: return false;
				case 7: return false;
				case 8: return true;
				case 9: return false;
				case 10: return false;
				case CDM_VRES_DECODED_BITS:
					if ((DemodIqBranchType)_iqBranch.Value == DemodIqBranchType.IQ_COMBINED || IsBase())
						return true;
					else
						return false;

				case 12:
					if ((DemodIqBranchType)_iqBranch.Value == DemodIqBranchType.IQ_COMBINED || IsBase())
						return true;
					else
						return false;
				default:
					return false;
			}
		}

		#region For MAC
		/// <summary>
		/// Copies the diagnostic source location, location type and simulation type into the engine
		/// and, when it exists, into the IQ engine's variables. It then restarts through the base
		/// method, which skips raising the update flag.
		/// </summary>
		private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
		{
			DiagAcqEventArgs eventArgs = e as DiagAcqEventArgs;

			// Why not set the parameter dictionary associated with the MAC?
			// The UUT object mostly handles this parameter through both the Variable API to 
			// control results
			// The MAC-specific API to control results also
			// The disk file Load/save to control results
			// I chose to call each of these parts Variable API, MAC-specific API, and File API
			_macMeas.PhysicsLocationType = eventArgs.PhysicsSourceLocationType;
			_macMeas.PhysicsSourceLocation = eventArgs.PhysicsSourceLocation;
			_macMeas.PhysicsSimulationType = eventArgs.SimulationType;
			if (_commonIQAcq != null)
			{
				((IMacEngine)_commonIQAcq).Variables["DataSourceLocation"].Value = eventArgs.PhysicsSourceLocation;
				((IMacEngine)_commonIQAcq).Variables["DataSourceLocationType"].Value = eventArgs.PhysicsSourceLocationType;
				((IMacEngine)_commonIQAcq).Variables["DataSourceSimulationType"].Value = eventArgs.SimulationType;
			}
			
			base.AbortAndRestart(); 
		}

		/// <summary>
		/// Records the radio device after an engine setup, so a later change can be detected.
		/// </summary>
		private void TakeSnapShotModeParameterGroup()
		{
			this._modeParameterGroup.DeviceSelection.Value = this._radioDevice.Value;
		}

		/// <summary>
		/// True when the device differs from the last snapshot; OnSetup then re-initializes the
		/// engine in state-change mode.
		/// </summary>
		private bool IsModeParameterChanged()
		{
			if ((RadioDevice)_modeParameterGroup.DeviceSelection.Value != this._radioDevice.Value)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Captures all 13 post-process settings as pushed to the engine. OnSetup and the
		/// reprocessing loop call it right after SetupParametersToMac.
		/// </summary>
		private void TakeSnapShotPostprocessParamGroup()
		{
			this._postProcessParamGroup.MeasType.Value = this._measType.Value;
			this._postProcessParamGroup.CodeLength.Value = this._codeLength.Value;
			this._postProcessParamGroup.CodeNumber.Value = this._codeNumber.Value;
			this._postProcessParamGroup.PnOffset.Value = this._pnOffset.Value;
			this._postProcessParamGroup.LongCodeMask.Value = this._longCodeMaskMs.Value;
			this._postProcessParamGroup.IqBranch.Value = this._iqBranch.Value;
			this._postProcessParamGroup.MeasInterval.Value = this._measInterval.Value;
			this._postProcessParamGroup.MeasOffset.Value = this._measOffset.Value;
			this._postProcessParamGroup.ActiveSetThreshold.Value = this._activeSetThreshold.Value;
			this._postProcessParamGroup.ActiveSetThresholdAuto.Value = this._activeSetThresholdAuto.Value;
			this._postProcessParamGroup.CodeOrder.Value = this._codeOrder.Value;
			this._postProcessParamGroup.BaseCodeLength.Value = this._baseCodeLength.Value;
			this._postProcessParamGroup.WalshcodeQOF.Value = this._walshCodeQOF.Value;
		}

		/// <summary>
		/// Returns false at the first setting that differs from the snapshot. The long code mask is
		/// compared after truncation to long, so 5.2 and 5.7 both become 5 and count as equal.
		/// </summary>
		private bool IsPostprocessParamGroupConsistent()
		{
			if ((MeasResultsType)this._measType.Value != (MeasResultsType)this._postProcessParamGroup.MeasType.Value)
			{
				return  false;
			}
			if (this._codeNumber.Value != this._postProcessParamGroup.CodeNumber.Value)
			{
				return  false;
			}
			if (this._codeLength.Value != this._postProcessParamGroup.CodeLength.Value)
			{
				return  false;
			}
			if (this._pnOffset.Value != this._postProcessParamGroup.PnOffset.Value)
			{
				return  false;
			}
			if ((DemodIqBranchType)this._iqBranch.Value != (DemodIqBranchType)this._postProcessParamGroup.IqBranch.Value)
			{
				return  false;
			}
			if ((long)this._longCodeMaskMs.Value  != (long)this._postProcessParamGroup.LongCodeMask.Value)
			{
				return  false;
			}
			if (this._measInterval.Value != this._postProcessParamGroup.MeasInterval.Value)
			{
				return  false;
			}
			if (this._measOffset.Value != this._postProcessParamGroup.MeasOffset.Value)
			{
				return  false;
			}
			if (this._activeSetThreshold.Value != this._postProcessParamGroup.ActiveSetThreshold.Value)
			{
				return  false;
			}
			if (this._activeSetThresholdAuto.Value != this._postProcessParamGroup.ActiveSetThresholdAuto.Value)
			{
				return  false;
			}
			if ((CodeOrderType)this._codeOrder.Value != (CodeOrderType)this._postProcessParamGroup.CodeOrder.Value)
			{
				return  false;
			}
			if (this._baseCodeLength.Value != this._postProcessParamGroup.BaseCodeLength.Value)
			{
				return  false;
			}
			if (this._walshCodeQOF.Value != this._postProcessParamGroup.WalshcodeQOF.Value)
			{
				return  false;
			}
			return true;
		}

		/// <summary>
		/// The measurement is paused while the capture is copied, and every exit path resumes it.
		/// The sample rate is derived as 1/SampleInterval: an interval of 1e-7 s gives 10 MHz.
		/// </summary>
		public void StoreRawdataToCaptureBuffer()
		{
			// Disable measurement.
			Pause();
			IIQCaptureApplication iqCaptureApplication = ParentApplication as IIQCaptureApplication;
			if (iqCaptureApplication == null)
			{
				// Enable measurement.
				Resume();
				return; //for safeguard
			}

			if(this._macMeas.IQAcquisitionTable == null)
			{
				Resume();
				return;
			}
			// The IQ table is handed to the application before its keys are checked, so the
			// application holds the table even when a later check returns early.
			iqCaptureApplication.IQDataTable = this._macMeas.IQAcquisitionTable;

			if (!_macMeas.IQAcquisitionTable.Contains("DataFloat")
				|| !_macMeas.IQAcquisitionTable.Contains("ActualAcquisitionPoints")
				|| !_macMeas.IQAcquisitionTable.Contains("SampleInterval"))
			{
				Resume();
				return;
			}
			double timeSpace =(double)_macMeas.IQAcquisitionTable["SampleInterval"];
			if(timeSpace==0.0)
			{
				Resume();
				return;
			}
			_sampleRate.Value = 1/timeSpace;
			float[] rawData = _macMeas.IQAcquisitionTable["DataFloat"] as float[];
			int actualAcquisitionPoints = (int)_macMeas.IQAcquisitionTable["ActualAcquisitionPoints"];
			// DataFloat holds interleaved I/Q, so 2 * points floats are copied: 1000 acquired
			// points copy 2000 floats. When the data is shorter than that, nothing is copied, but
			// the change event below is still raised.
			if (rawData != null && rawData.Length >= (2 * actualAcquisitionPoints))
			{
				//create cpature.
				if (iqCaptureApplication.CaptureBuffer == null)
				{
					// The buffer is created once and afterwards only resized to the new length.
					iqCaptureApplication.CaptureBuffer = new SingleArray(2 * actualAcquisitionPoints);
				}
				iqCaptureApplication.CaptureBuffer.Resize(2 * actualAcquisitionPoints);
				NativeArray.CopyFrom(iqCaptureApplication.CaptureBuffer, rawData, 0, 0, 2 * actualAcquisitionPoints);
				//copy to IqDataTable
				iqCaptureApplication.IQDataTable["DataFloat"] = iqCaptureApplication.CaptureBuffer;
			}

			if (CaptureBufferDepInfoOnChangedEvent != null)
			{
				CaptureBufferDepInfoOnChangedEvent(this, null);
			}

			// Enable measurement.
			Resume();
		}
		#endregion
		/// <summary>
		/// True only for BTS (downlink); any other device is handled as a mobile with uplink
		/// settings.
		/// </summary>
		private bool IsBase()
		{
			RadioDevice radioDeviceValue = _radioDevice.Value;
			return (radioDeviceValue == RadioDevice.BTS);
		}


		/// <summary>
		/// For a mobile, code domain power and error markers step by 0.5 code. Every other marker,
		/// and BTS code markers, steps by 1 with its X position truncated to a whole number, so
		/// 12.5 becomes 12.
		/// </summary>
		private void AdjustMarkerForDeviceSelection()
		{
			const int MAXMARKERS = 12;
			for (int mi = 0; mi < MAXMARKERS; ++mi)
			{
				double multiple;

				if ((MarkerTrace)_markerTrace[mi].Value == MarkerTrace.CodeDomainPower || 
					(MarkerTrace)_markerTrace[mi].Value == MarkerTrace.CodeDomainError)
				{
					if (_radioDevice.Value == RadioDevice.MS) 
					{
						multiple = 0.5;
					}
					else 
					{
						multiple = 1.0;
						// zero out the fraction for Code Domain Power and error markers to
						// prevent their updates from changing the raw trace x positions
						_markerXArray[mi].Value = (int)_markerXArray[mi].Value;
					}
				}
				else 
				{
					multiple = 1.0;
					_markerXArray[mi].Value = (int)_markerXArray[mi].Value;
				}
				_markerXArray[mi].StepProvider = new ConstantStepProvider(multiple);
				_markerXArray[mi].RpgProvider = new ConstantStepProvider(multiple);
			}
		}
		#region for external gain
		private void GetReferenceOfExtGains()
		{
			this._extGainPreamp = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");

			this._extGainMS = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainMsDb");
			
			this._extGainBTS = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainBtsDb");

            this._extGainValueSelection = this.DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection");
		}

		/// <summary>
		/// Returns the external gain chosen by the selection: Preamp, BTS, or otherwise MS. A
		/// missing selection or gain parameter yields 0.
		/// </summary>
		private RelAmptd GetExtGainValue()
		{
			if (this._extGainValueSelection != null)
			{
				RelAmptd retVal;
				ExtGain extGainValueOption = (ExtGain)this._extGainValueSelection.Value;
				if (extGainValueOption == ExtGain.Preamp)
				{
					retVal = _extGainPreamp == null ? 0 : _extGainPreamp.Value;
				}
				else if (extGainValueOption == ExtGain.BTS)
				{
					retVal = _extGainBTS == null ? 0 : _extGainBTS.Value;
				}
				else
				{
					retVal = _extGainMS == null ? 0 : _extGainMS.Value;
				}
				return retVal;
			}
			return 0;
		}

		/// <summary>
		/// Nothing is subscribed when the selection parameter is missing, which keeps the handlers
		/// below from reading a null selection.
		/// </summary>
		private void InitializeExtGainEvents()
		{
			if (this._extGainValueSelection != null)
			{
				if (this._extGainPreamp != null)
				{
					this._extGainPreamp.ValueChanged
					  += new EventHandler(ExtGainPreamp_ValueChanged);
				}
				if (this._extGainMS != null)
				{
					this._extGainMS.ValueChanged
					 += new EventHandler(ExtGainMs_ValueChanged);
				}
				if (this._extGainBTS != null)
				{
					this._extGainBTS.ValueChanged
					 += new EventHandler(ExtGainBts_ValueChanged);
				}
			}
		}

		/// <summary>
		/// Restarts only when the preamp gain is the selected one; changes to an unselected gain
		/// are ignored.
		/// </summary>
		private void ExtGainPreamp_ValueChanged(object sender, EventArgs e)
		{
			if ((ExtGain)this._extGainValueSelection.Value == ExtGain.Preamp)
			{
				AbortAndRestart(); 
			}
		}

		private void ExtGainMs_ValueChanged(object sender, EventArgs e)
		{
			if ((ExtGain)this._extGainValueSelection.Value == ExtGain.MS)
			{
				AbortAndRestart(); 
			}
		}

		private void ExtGainBts_ValueChanged(object sender, EventArgs e)
		{
			if ((ExtGain)this._extGainValueSelection.Value == ExtGain.BTS)
			{
				AbortAndRestart(); 
			}
		}
		#endregion		



		/// <summary>
		/// MinSpreadingCodeLevel and MaxSpreadingCodeLevel pick the BS or MS level bound from the
		/// constants above.
		/// </summary>
		private int MinSpreadingCodeLevel(bool isBase)
		{
			return isBase ? MIN_SPREADING_CODE_LEVEL_BS : MIN_SPREADING_CODE_LEVEL_MS;
		}

		private int MaxSpreadingCodeLevel(bool isBase)
		{
			return isBase ? MAX_SPREADING_CODE_LEVEL_BS : MAX_SPREADING_CODE_LEVEL_MS;
		}

		/// <summary>
		/// Maps Forced to FORCED and every other sync type to NORMAL.
		/// </summary>
		private NextBopSyncModeDownlinkType SyncTypeIdForMacDownlink(DemodSyncTypeBs syncType)
		{
			if (syncType == DemodSyncTypeBs.Forced)
				return NextBopSyncModeDownlinkType.FORCED;
			else
				return NextBopSyncModeDownlinkType.NORMAL;
		}

		/// <summary>
		/// Reverses the string mapping in SetupParametersToMac. I_PART and Q_PART map to single
		/// branches; any other text, including IQ_PART, maps to IQ_COMBINED.
		/// </summary>
		private DemodIqBranchType ConvertIqPartSringToEnum(string iqPart)
		{
			if (iqPart == "I_PART")
				return DemodIqBranchType.I_PHASE;
			if (iqPart == "Q_PART")
				return DemodIqBranchType.Q_PHASE;
			return DemodIqBranchType.IQ_COMBINED;
		}


		#region for AutoPower
		/// <summary>
		/// Chooses the BTS or MS external gain by radio device rather than by the gain selection
		/// that GetExtGainValue uses.
		/// </summary>
		private double GetExternalGain()
		{
			double extGainValue;
			if (this.IsBase())
			{
				extGainValue = this._extGainBTS.Value;
			}
			else
			{
				extGainValue = this._extGainMS.Value;
			}
			return extGainValue;
		}

		/// <summary>
		/// Runs attenuation ranging only when AttenParamFactory decides it is required. It then
		/// clears the enforce flag, so an enforced ranging happens once, and stores the measured
		/// peak for trigger setup.
		/// </summary>
		private void AutoAtten()
		{
			bool autoAttenRequired = AttenParamFactory.AutoAttenRequired(
				_platformDB,
				this._elecAttenAvailable.Value,
				this._elecAttenEnable.Value,
				this._enforceAutoAtten.Value,
				(PreAdjustAttenMethod)this._preAdjustAtten.Value,
				this._internalPreampOnOff.Value,
				this._isAutoRangingEnabled.Value);

			if (autoAttenRequired)
			{
				AttenCombinationType attCombType;
				attCombType = AttenParamFactory.GetAttenCombinationType(
					this._elecAttenAvailable.Value,
					this._elecAttenEnable.Value,
					this._enforceAutoAtten.Value,
					(PreAdjustAttenMethod)this._preAdjustAtten.Value);

				this.DoAutoAttenation(attCombType);

				this._enforceAutoAtten.Value = false;
				this._peakPowerHolder.Value = _attenAndMaxPower.PeakPower;
			}
		}

		/// <summary>
		/// Configures the helper for a fast IQ-pair average-power search of 1 ms at the current
		/// center frequency and a 25 MHz IF. The external gain is applied as the amplitude
		/// adjustment.
		/// </summary>
		private void DoAutoAttenation(AttenCombinationType attCombType)
		{
			// We want to get the power of the IQ waveform as quickly as possible.
			// We need a reasonably accurate measurement of the peak power and the avg power.
			// Doing IQ or IQ pairs is fast.

			_autoAttenMop.AcqDataType = AcquisitionDataType.IQPairs;
			_autoAttenMop.PowerSearchMode = PowerSearchModeType.modeAVG;
			_autoAttenMop.CentFreq = this.m_centerFrequency.Value;

			// The physic layer will use the external IF path to acquire data, unless ...
			// It will use Internal path if the IF is below 25.0 MHz.
			// Set the IFBW to 25.0 MHz to ensure that the external IF path will be used.
			_autoAttenMop.IfBw = 25.0e6;  // units in Hz

			// The acquisition time is the duration that data is captured in the buffer.
			// Values between 1 microsecond and 10 seconds are valid.
			_autoAttenMop.IqAcqTime = AUTO_ATTEN_DEFAULT_ACQ_TIME; // in seconds
			_autoAttenMop.MAttenInitValue = _mechAtten.Value;
			_autoAttenMop.IfGainHigh = _ifGainState.Value; // boolean - high state or low state
			_autoAttenMop.InfoBw = _ifBw.Value;
			_autoAttenMop.AttenCombination = attCombType; // none, ATT only, ELEC ATT only, or both
			_autoAttenMop.IsDitherOn = false;
			_autoAttenMop.IsPartialCalc = false;
			_autoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;
			_autoAttenMop.PeakToMeanRatio = _peakToMeanRatio.Value;
			_autoAttenMop.AmplitudeAdjustment = GetExtGainValue();

			// The ranging acquisition runs outside the data lock. Only the write-back of the
			// computed attenuations takes the lock, and it happens only when pre-adjust is on or
			// auto atten is enforced.
			_attenAndMaxPower = _autoAttenMop.Operate();
			lock (DataObject.SyncRoot)
			{
				if (!_preAdjustAtten.Value.Equals(PreAdjustAttenMethod.PreAdjustOff) || _enforceAutoAtten.Value)
				{
					_autoCalcElecAtten.Value = _attenAndMaxPower.EAttenValue;
					_autoCalcMechAtten.Value = _attenAndMaxPower.MAttenValue;
				}
			}
		}

		/// <summary>
		/// AutoFeGain
		/// </summary>
		protected void AutoFeGain()
		{
			// Without the helper, this asserts in debug builds and returns without changing FE
			// gain.
			if (_autoFeGainMop == null)
			{
				AssertUtil.DebugAssert("Unable to create _AutoFeGainMop.",
					_autoFeGainMop != null);
				return;
			}
			// Frequency, IF and gain inputs are copied under the data lock. The acquisition itself
			// runs afterwards, outside the lock.
			lock (DataObject.SyncRoot)
			{
				_autoFeGainMop.CentFreq = m_centerFrequency.Value;
				_autoFeGainMop.IfBw = 25.0e6;
				_autoFeGainMop.IfGainHigh = _ifGainState.Value;
				_autoFeGainMop.InfoBw = _ifBw.Value;
				_autoFeGainMop.AmplitudeAdjustment = GetExtGainValue();
			}
			_autoFeGainMop.AcqDataType = AcquisitionDataType.IQPairs;
			_autoFeGainMop.IqAcqTime = AUTO_ATTEN_DEFAULT_ACQ_TIME;
			_autoRangeResults = _autoFeGainMop.Operate();
			Boolean rangeSuccess = _autoRangeResults.RangeSuccess;
			// Applies the ranged FE gain, the multiport adapter preamp state and the peak power
			// directly to the parameters.
			_feGain.Value = _autoRangeResults.FeGain;
			_mpAdapterPreamp.Value = _autoRangeResults.MpaPreAmpState;
			_peakPowerHolder.Value = _autoRangeResults.PeakPower;
		}

		/// <summary>
		/// Reads the same enforce and pre-adjust parameters as AutoAtten, through _data. After
		/// ranging it clears the enforce flag and stores the peak power.
		/// </summary>
		private void AutoPowerRanging()
		{
			Hashtable platformDB = _data.SafeGet<Hashtable>("PlatformDatabase");
			IBooleanParameter inputHwAttenOnlyChangeSince = _data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
			IEnumParameter inputHwAttenOnlyChanged = _data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
			bool autoPowerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(platformDB,
				inputHwAttenOnlyChangeSince.Value, (PreAdjustAttenMethod)inputHwAttenOnlyChanged.Value, 
				this._isAutoRangingEnabled.Value);

			if (autoPowerRangingRequired)
			{
				this.DoPowerRanging();
				inputHwAttenOnlyChangeSince.Value = false;
				_peakPowerHolder.Value = _autoPowerRangingResults.PeakPower;
			}
		}

		/// <summary>
		/// Sets up the helper under the data lock from the current center frequency, IF bandwidth
		/// and RangeInDbm, with a 1 ms acquisition. The ranged peak is written to
		/// AutoCalcRFInputPowerRange.
		/// </summary>
		private void DoPowerRanging()
		{
			// Adjust the autoPowerRangingMop to adapt to the new setting
			lock (DataObject.SyncRoot)
			{
				_autoPowerRangingMop.GeneralSetup(MeasMode.CDMA2K,
					m_centerFrequency.Value, false, _ifBw.Value);
				_autoPowerRangingMop.AcquisitionTime = AUTO_ATTEN_DEFAULT_ACQ_TIME;
				_autoPowerRangingMop.PeakPower = _data.SafeGetValue<double>("RangeInDbm");
			}
			_autoPowerRangingResults = _autoPowerRangingMop.Operate();
			IDoubleParameter rfPuRel = _data.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
			rfPuRel.Value = _autoPowerRangingResults.PeakPower;
		}
		#endregion

		#region IStatusUpdatable Members

		/// <summary>
		/// Raises the update flag; abort, marker, view-switch and result-processing paths all call
		/// it.
		/// </summary>
		public void SetStatusForUpdate()
		{
			_statusForUpdate = true;
		}

		/// <summary>
		/// Reads and clears the flag, so two polls after one raise see true and then false.
		/// </summary>
		public bool GetStatusForUpdate()
		{
			bool statusForUpdate = _statusForUpdate;
			_statusForUpdate = false;
			return statusForUpdate;
		}

		#endregion

		/// <summary>
		/// True only for a mobile whose engine was last set to I_PART or Q_PART.
		/// CopyMeasResultsFromMac uses it to choose the single-branch demodulated-bit vector.
		/// </summary>
		private bool IsResultOfIorQ()
		{
			if(!IsBase())
			{
				if(this._macMeas.DemodAnalysisIQPart == "I_PART" || this._macMeas.DemodAnalysisIQPart == "Q_PART")
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// InstIF maps to live hardware; every other UI choice maps to the capture buffer.
		/// </summary>
		private DataSourceType GetDataSourceTypeValue(DataSourceSoapp dataSourceUi)
		{
			if(dataSourceUi == DataSourceSoapp.InstIF)
			{
				return DataSourceType.Hardware;
			}
			else
			{
				return DataSourceType.CaptureBuffer;
			}
		}

		#region for mac
		/// <summary>
		/// Creates the measurement engine and the IQ acquisition engine, plus the ranging helpers
		/// when IQ acquisition exists. It then wires the completion callback, sets the server and
		/// platform data, runs the first-time initialization and builds the setup assistant. It
		/// must run before the first OnSetup.
		/// </summary>
		public void ConstructRelationWithMac(string appName)
		{
			MacFactory factory = MacMetaFactory.Create();
			IPhysicsRequestFactories physicsProxy = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
			_macMeas = (CdpCdma2k)factory.CreateMeasurement("BriroDor.MAC.CdpCdma2k", appName, "MeasScience");
			// Fetched again here so that it can be switched off below when there is no IQ engine.
			_isAutoRangingEnabled = this.DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
			_commonIQAcq = (IMacSyncEngine)factory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName,
				"MeasScience", new object[]{ physicsProxy.HostName } );
			if (_commonIQAcq != null)
			{
				((IArrayManager)_commonIQAcq).AddParentArrayManagerObserver(ArrayManagerObserver);
				// FE gain and RF input power ranging helpers are created when the hardware offers
				// them, and the attenuation helper always. Without an IQ engine, auto
				// ranging is disabled.
				if (IoUtils.AutoFeGainAvailable())
				{
					_autoFeGainMop = new AutoFeGain(_commonIQAcq, DataDictionary);
					AssertUtil.DebugAssert("Unable to create _AutoFeGainMop in CdpCdma2KMeas.",
						_autoFeGainMop != null);
				}
				if (IoUtils.RFInputPowerRangingAvailable)
				{
					_autoPowerRangingMop = new AutoPowerRanging(_commonIQAcq, DataDictionary);
				}
				{
					_autoAttenMop = new AutoAttenuator(_commonIQAcq, DataDictionary);
					AssertUtil.DebugAssert("Unable to create _autoAttenMop in CdpCdma2KMeas.",
						_autoAttenMop != null);
				}
			}
			else
			{
				this._isAutoRangingEnabled.Value = false;
			}

			// Engine completion reaches the state machine through OnMacCompleted, which Dispose
			// unsubscribes.
			this._macMeas.Completed += new EventHandler(OnMacCompleted);
			this._macMeas.PhysicsServerLocation = physicsProxy.HostName;
			this._macMeas.PlatformDatabase = this._platformDB;
			this._macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
			
			// The radio link must be set before the first-time Initialize, because it selects
			// downlink or uplink processing.
			this.SetupModeParameterWithMac();
			this._macMeas.InitializeMode = InitializeModeType.INITMEAS_FIRST_TIME_INIT;
			_macMeas.Initialize(null);
			
			_setupAssistant = new SetupAssistant(this, _macMeas);
			// The RF input power range assignment is added only when the hardware supports RF
			// input power ranging.
			if (IoUtils.RFInputPowerRangingAvailable)
			{
				_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
			}
			_macMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);
			
			// Snapshotting the device here keeps the first OnSetup from re-initializing the engine
			// for the same device.
			this.TakeSnapShotModeParameterGroup();
		}

		#endregion

		#region msc stuffs.
		
		/// <summary>
		/// BTS selects the downlink link and any other device the uplink link.
		/// </summary>
		public void SetupModeParameterWithMac()
		{
			bool isBase = IsBase();
			this._macMeas.RadioLink = isBase ? "cdma2kDownlink" : "cdma2kUplink";
			
		}

		/// <summary>
		/// Pushes every current setting into the engine: data source, RF path, attenuation and
		/// gain, code-level ranges, active-channel detection, sync or long-code setup, demodulation
		/// target and timing window. OnSetup calls it before engine setup, and OnProcessResults
		/// calls it before each post-process rerun.
		/// </summary>
		public void SetupParametersToMac()
		{
			#region using capture buffer

			_macMeas.DataSource = GetDataSourceTypeValue((DataSourceSoapp)_dataSource.Value);
			// With the capture buffer as source, the buffer and its sampling frequency are passed
			// only when both the buffer and SampleInterval exist; otherwise the engine keeps its
			// earlier values.
			if ((DataSourceSoapp)_dataSource.Value == DataSourceSoapp.CaptureBuffer)
			{
				IIQCaptureApplication iqCaptureApplication = ParentApplication as IIQCaptureApplication;
				if (iqCaptureApplication.CaptureBuffer != null &&
					iqCaptureApplication.IQDataTable ["SampleInterval"] != null)
				{
					_macMeas.CaptureBuffer = iqCaptureApplication.CaptureBuffer;
					double timeSpace = (double)(iqCaptureApplication.IQDataTable ["SampleInterval"]);
					_macMeas.SamplingFrequency = 1 / timeSpace;
				}
			}
			#endregion	
			// IF type, pre-filter and filter shape are fixed, and only the center frequency and IF
			// bandwidth come from the parameters.
			_macMeas.CenterFrequency = this.m_centerFrequency.Value;
			_macMeas.IFTypeAuto = IFAutomationType.TYPE_LOCK;
			_macMeas.PreFilterBW = 1e+7;
			_macMeas.PreFilterEnable = PreFilterEnable.OFF;
			_macMeas.IFBW = this._ifBw.Value;
			_macMeas.FilterShape = RBWType.NORMAL;
			
			if(IFPathStateHelpers.IsArbitrarySampleRateAvailable)
			{
				_macMeas.ArbitrarySampleRate = true;
			}

			_macMeas.ElecAttBypass = _elecAttBypass.Value;
			_macMeas.MechAttenuation = _mechAtten.Value;
			_macMeas.ElecAttenuation = _elecAtten.Value;
			// Gain is passed as negative attenuation: a selected external gain of 10 dB becomes
			// -10 dB of external attenuation.
			_macMeas.ExternalAtten = -this.GetExtGainValue();
			_macMeas.FeGain = _feGain.Value;
			_macMeas.FeGainMode = (ManualAutoOff)_feGainMode.Value;
			


			// IF gain on uses the platform's maximum IF gain in dB; off passes 0 dB.
			if (_ifGainState.Value)
			{
				Hashtable PlatformDB = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
				_macMeas.IFGain = (Double)PlatformDB[NameStrings.MaxIfGainInDb];
			}
			else
			{
				_macMeas.IFGain = 0.0;
			}

			// With the preamp on, the low band maps to LOW and any other band to HIGH; with it off
			// the mode is OFF.
			if (_internalPreampOnOff.Value)
			{
				if (_internalPreampBand.Value.Equals(PreampBand.LowBand))
				{
					_macMeas.PreAmpMode = PreAmpMode.LOW;
				}
				else
				{
					_macMeas.PreAmpMode = PreAmpMode.HIGH;
				}
			}
			else
			{
				_macMeas.PreAmpMode = PreAmpMode.OFF;
			}

			_macMeas.PreSelectorOffset = _preselAdjust.Value;

			_macMeas.LOMode = LOModeUtilities.LOModeForDemodMeas(_data, PhaseNoiseOpt.On);

			bool isBase = IsBase();
			// The capture interval is passed as the total slot count. It is also used below to
			// check the measurement window.
			int captureInterval = (int)_captureInterval.Value;
			_macMeas.TotalNumSlots = captureInterval;
			// Set up which Code Level to look at for the peak of code domain
			// find out base or mobile station
			int codeLevelForPkCDE = isBase ? PEAK_CDE_CODE_LEVEL_DOWNLINK : PEAK_CDE_CODE_LEVEL_UPLINK;
			_macMeas.CodeLevelForPkCDE = codeLevelForPkCDE;

			float chipRate = (float)_chipRate.Value;
			_macMeas.SignalChipRate = chipRate;
			
			MeasResultsType measType = (MeasResultsType)_measType.Value;
			_macMeas.MeasType = measType;
			SpectrumType spectrum = (SpectrumType)_spectrum.Value;
			_macMeas.SpectralInversion = (spectrum == SpectrumType.INVERT) ? true : false;
			
			int pnofs = _pnOffset.Value;
			_macMeas.PnOffset = pnofs;
			// The QOF Walsh code is passed only for a base station; the mobile path uses the long
			// code mask instead.
			if (isBase)
			{
				int qofFunction = _walshCodeQOF.Value;
				_macMeas.QofFunction = qofFunction;
			}

			int minimumCodeLevel = MinSpreadingCodeLevel(isBase);
			int maximumCodeLevel = MaxSpreadingCodeLevel(isBase);
			if (isBase)
			{
				_macMeas.MinimumCodeLevelDownlink = minimumCodeLevel;
				_macMeas.MaximumCodeLevelDownlink = maximumCodeLevel;
			}
			else
			{
				_macMeas.MinimumCodeLevelUplink = minimumCodeLevel;
				_macMeas.MaximumCodeLevelUplink = maximumCodeLevel;
			}
			
			// With auto on, channels count as active relative to the maximum inactive channel
			// power, with a fixed -19 dB threshold. With auto off, the user's threshold is used as
			// an absolute level.
			bool autoAdd = _activeSetThresholdAuto.Value;
			if (autoAdd)
			{
				// Active channels are identified relative to the maximum inactive channel power
				_macMeas.ActiveIDMode = ActiveIDModeType.WRT_MAX_INACTIVE_POWER;
				_macMeas.ActiveIDPowerThresholdInDB = -19;
			}
			else
			{
				// Manual active channel threshold
				_macMeas.ActiveIDMode = ActiveIDModeType.ABSOLUTE;
				_macMeas.ActiveIDPowerThresholdInDB = (float)_activeSetThreshold.Value;
			}
			_macMeas.ModFormatIDMode = ModFormatIDModeType.INACTIVE;

			if (isBase)
			{
				NextBopSyncModeDownlinkType syncTypeForMac = SyncTypeIdForMacDownlink(
					(DemodSyncTypeBs)_syncTypeBs.Value);
				_macMeas.SyncModeSelectionDownlink = (int)syncTypeForMac;
			}
			if (!isBase)
			{
				// The mask is truncated to long and expanded by CalculateUtil.GetBinLongCodeMask
				// into 42 integer digits; any nonzero digit becomes true in the array passed to
				// the engine.
				long mask = (long)_longCodeMaskMs.Value;
				int[] longMaskInInt32Array = new Int32[42];
				longMaskInInt32Array = CalculateUtil.GetBinLongCodeMask(mask);
				bool[] longMaskInBoolArray = new Boolean[42];
				for( int i = 0; i < 42; i++)
				{
					if(longMaskInInt32Array[i] == 0)
					{
						longMaskInBoolArray[i] = false;
					}
					else 
					{
						longMaskInBoolArray[i] = true;
					}
				}
				_macMeas.LongCodeMaskBitV = longMaskInBoolArray;
			}
			/* Per normal operation, Active Measurement filter will be on*/
			_macMeas.SkipRxFilter = false;
			float filterAlpha = (float)_filterAlpha.Value;
			_macMeas.Alpha = filterAlpha;
			_macMeas.EvmIncludingIQOffset = true;

			int code = _codeNumber.Value;
			// The code level is log2 of the code length, truncated to int: a length of 64 gives
			// level 6.
			int codeLevel = (int)Math.Log(_codeLength.Value, 2);
			_macMeas.DemodAnalysisCodeLevel = codeLevel;
			_macMeas.DemodAnalysisCodeIndex = code;
			
			string iqBranch;
			if(!isBase)
			{
				if ((DemodIqBranchType)_iqBranch.Value == DemodIqBranchType.I_PHASE)
				{
					iqBranch = "I_PART";
				}
				else if ((DemodIqBranchType)_iqBranch.Value == DemodIqBranchType.Q_PHASE)
				{
					iqBranch = "Q_PART";
				}
				else
				{
					iqBranch = "IQ_PART";
				}
			}
			else
			{
				iqBranch = "IQ_PART";
			}
			_macMeas.DemodAnalysisIQPart = iqBranch;

			int measOffset = _measOffset.Value;
			int measInterval = _measInterval.Value;
			// When offset plus interval exceeds the captured slots, the engine gets offset 0 and
			// interval 1 instead. For example, 8 captured slots with offset 5 and interval 4 needs
			// 9 > 8 and falls back. The parameters themselves keep the user's values.
			if (captureInterval < measOffset + measInterval)
			{
				measOffset = 0;
				measInterval = 1;
			}
			_macMeas.DemodAnalysisPCGInterval = measInterval;
			_macMeas.DemodAnalysisPCGOffset = measOffset;

			CodeOrderType codeOrder = (CodeOrderType)_codeOrder.Value;
			_macMeas.CodeOrder = codeOrder;

			if (IsBase())
			{
				// Base code length is passed as a level for a base station: 128 gives 7.
				_macMeas.BaseCodeLevelDownlink = (int)Math.Log(_baseCodeLength.Value, 2);
			}

			AssignOperationUtility.SetupCenterFrequency(this._macMeas, DataDictionary["Center Frequency"] as IFrequencyParameter);

			IEnumParameter iRangeParameter = (IEnumParameter)DataDictionary["BBIQ I Range"];
			IEnumParameter qRangeParameter = (IEnumParameter)DataDictionary["BBIQ Q Range"];
			_macMeas.BbiqIRange = (BbiqGainRange)iRangeParameter.Value;
			_macMeas.BbiqQRange = (BbiqGainRange)qRangeParameter.Value;
			if(_dataDictionary.SafeGet<IBooleanParameter>(NameStrings.AdcDitherState).Value)
				_macMeas.ADCDither = AdcDither.ON;
			else
				_macMeas.ADCDither = AdcDither.OFF;
			// Preselector use and low-band bypass come from the microwave path helper, not from
			// fields of this class.
			_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(this.DataDictionary);
			_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(this.DataDictionary);

			// for multi-channel estimation
			_macMeas.UseMultiChannelEstimator = true;
			_macMeas.EnableMultiChannelTimingCompensation = true;
		
		}

		
		/// <summary>
		/// Copies every engine vector into its pooled segment and publishes it as a trace, then
		/// copies the scalar results. PackScalarResults runs last because it reads the scalar
		/// parameters set just before it.
		/// </summary>
		private void CopyMeasResultsFromMac()
		{
			_traceArray[CDM_VRES_RAW_DATA].Value = _macMeas.IqRawDataVr.CopyAndGetSAListValue(_iqRawData);
			_traceArray[CDM_VRES_SYM_EVM].Value = _macMeas.SymbolEvmVr.CopyAndGetSAListValue(_symbolEvm);
			_traceArray[CDM_VRES_SYM_MAG_ERR].Value = _macMeas.SymbolMagErrorVr.CopyAndGetSAListValue(_symbolMagError);
			_traceArray[CDM_VRES_SYM_PHASE_ERR].Value = _macMeas.SymbolPhaseErrorVr.CopyAndGetSAListValue(_symbolPhaseError);
			_traceArray[CDM_VRES_CORRECTED_IQ].Value = _macMeas.CorrectedIqVr.CopyAndGetSAListValue(_correctedIqVr);
			_traceArray[CDM_VRES_SYM_POWER_VS_TIME].Value = _macMeas.SymbolPowerVr.CopyAndGetSAListValue(_symbolPower);
			_traceArray[CDM_VRES_CHIP_POWER_VS_TIME].Value = _macMeas.ChipPowerVr.CopyAndGetSAListValue(_chipPowerVr);
			
			// use different demodBits depending on the combination of BTS and IQPart
			// ref ihg 24.2.4
			if(IsResultOfIorQ())
			{
				_traceArray[CDM_VRES_DECODED_BITS].Value = _macMeas.DemodBitsIorQVr.CopyAndGetSAListValue(_demodBitsIorQVr);
			}
			else
			{
				_traceArray[CDM_VRES_DECODED_BITS].Value = _macMeas.DemodBitsAllVr.CopyAndGetSAListValue(_demodBitsAllVr);
			}

			_traceArray[CDM_VRES_CODE_POWERS].Value = _macMeas.CodeDomainPowerVr.CopyAndGetSAListValue(_codeDomainPowerVr);
			_traceArray[CDM_VRES_CODE_RATE].Value = _macMeas.SymbolRateVr.CopyAndGetSAListValue(_symbolRateVr);
			_traceArray[CDM_VRES_CODE_ACTIVE].Value = _macMeas.ActiveStateVr.CopyAndGetSAListValue(_activeStateVr);
			_traceArray[CDM_VRES_CODE_ERRORS].Value = _macMeas.CodeDomainErrorVr.CopyAndGetSAListValue(_codeDomainErrorVr);

			_traceSymbolWidth.Value = _macMeas.SymbolWidthVr.CopyAndGetSAListValue(_symbolWidthVr);

			// Get the results from the MAC
			// Level Results
			_sresSymbolEvmRms.Value = _macMeas.SymbolEvmRmsSr;
			_sresSymbolEvmPeak.Value = _macMeas.SymbolEvmPeakSr;
			_sresSymbolMagError.Value = _macMeas.SymbolMagErrorSr;
			_sresSymbolPhaseError.Value = _macMeas.SymbolPhaseErrorSr;
			_sresTotalPowerByChip.Value = _macMeas.TotalPowerByChipSr;
			_sresAvgChannelPower.Value = _macMeas.AvgChanPowerSr;
			_sresTotalPowerByCdp.Value = _macMeas.TotalPowerByCdpSr;
			_sresTotalActivePower.Value = _macMeas.TotalActivePowerSr;
			_sresPilotPower.Value = _macMeas.PilotPowerSr;
			_sresMaxActivePower.Value = _macMeas.MaxActivePowerSr;
			_sresAvgActivePower.Value = _macMeas.AvgActivePowerSr;
			_sresMaxInactivePower.Value = _macMeas.MaxInactivePowerSr;
			_sresAvgInactivePower.Value = _macMeas.AvgInactivePowerSr;
			_sresNumOfActiveChannel.Value = _macMeas.NumOfActiveChannelsSr;
			_sresPSchPower.Value = _macMeas.PSchPowerSr;
			_sresTimeOffset.Value = _macMeas.TimeOffsetSr;
			_sresIChanAvgActivePower.Value = _macMeas.IChanAvgActivePowerSr;
			_sresIChanMaxInactivePower.Value = _macMeas.IChanMaxInactivePowerSr;
			_sresQChanAvgActivePower.Value = _macMeas.QChanAvgActivePowerSr;
			_sresQChanMaxInactivePower.Value = _macMeas.QChanMaxInactivePowerSr;
			// The engine's modulation scheme is stored as an integer.
			_sresModScheme.Value = (int)_macMeas.ModSchemeSr;
			this._traceDemodBits.Value = this._macMeas.DemodBitsVr.CopyAndGetSAListValue(this._demodBitsVr);
			_sresIChanAvgInactivePower.Value = _macMeas.IChanAvgInactivePowerSr;
			_sresQChanAvgInactivePower.Value = _macMeas.QChanAvgInactivePowerSr;
			_sresNumPilotBits.Value = _macMeas.NumPilotBitsSr;
			_sresSampleRate.Value = _macMeas.SampleRateSr;
			double baseCodeLevel = _macMeas.BaseCodeLevelDownlink;
			// Base code length is turned back from the engine's level: level 7 gives 2^7 = 128.
			_sresBaseCodeLength.Value = (int)Math.Pow(2, baseCodeLevel);
			_sresCodeLevel.Value = _macMeas.DemodAnalysisCodeLevel;
			_sresCodeNumber.Value = _macMeas.DemodAnalysisCodeIndex;
			// The engine's IQ-part string is converted back to the branch enum for the result.
			_sresIqPart.Value = this.ConvertIqPartSringToEnum(_macMeas.DemodAnalysisIQPart);
			
			_sresMeasOffset.Value = _macMeas.DemodAnalysisPCGOffset;
			_sresMeasInterval.Value = _macMeas.DemodAnalysisPCGInterval;
			_sresCodeDomainComposite.Value = _macMeas.Composite;

			PackScalarResults();

		}
		#endregion

		/// <summary>
		/// Both AbortAndRestart overloads add the update flag to the base restart, so views refresh
		/// after a restart.
		/// </summary>
		public override void AbortAndRestart()
		{
			base.AbortAndRestart();
			SetStatusForUpdate();
		}

		public override void AbortAndRestart(bool isForced)
		{
			base.AbortAndRestart(isForced);
			SetStatusForUpdate();
		}

		/// <summary>
		/// AbortAndRestartMeas and ForceRestart are identical event-handler adapters, wired to
		/// different parameters in SubscribeEventToParameter.
		/// </summary>
		private void AbortAndRestartMeas(object sender, EventArgs e)
		{
			AbortAndRestart();
			SetStatusForUpdate();
		}

		private void ForceRestart(object sender, EventArgs e)
		{
			AbortAndRestart();
			SetStatusForUpdate();
		}

		/// <summary>
		/// Abort and reinitiates the measurement
		/// </summary>
		public void AbortAndInitiate()
		{
			// Restarts through the override, which raises the update flag, and then initiates a
			// new measurement.
			this.AbortAndRestart();
			this.InitiateMeasurement();
		}

		#region over ridden methods from iqMeas

		protected override void OnPresetted(object sender, EventArgs e)
		{
			// After the base preset, marker 1 becomes the selected marker.
			base.OnPresetted(sender, e);
			this._selectedMarker.Value = 1;
		}

		protected override void OnPresetting(object sender, EventArgs e)
		{
			// The base preset runs first, then the electrical atten state's SCPI is re-enabled.
			base.OnPresetting(sender, e); 
			// reset electical attenuator state
			IBooleanParameter electAttenState = this.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
			((IScpiFactoryObject)electAttenState).Enabled = true;
		}
		#endregion

		#region iresourcelessmeas stuffs

		/// <summary>
		/// Empties the result segments and enables the engine before trigger resources are
		/// prepared. The BBIQ range-auto state is saved so that ReleaseResources can restore it.
		/// </summary>
		public override void PrepareResources()
		{
			base.PrepareResources();

			this.InitializeArrays();
			_macMeas.Enabled = true;
			BBIQRangeParamFactory.SaveRangeAutoShadow(_dataDictionary);
			_triggerParamEvents.PrepareResources();
		}

		/// <summary>
		/// Mirrors PrepareResources: the arrays are emptied, the engine is disabled and the saved
		/// BBIQ range-auto state is restored before the base release.
		/// </summary>
		public override void ReleaseResources()
		{
			this.InitializeArrays();
			_macMeas.Enabled = false;
			BBIQRangeParamFactory.RestoreRangeAutoFromShadow(_dataDictionary);
			base.ReleaseResources();
		}
		#endregion

		#region imeasure stuffs

		/// <summary>
		/// Clears the abort flag and marks a restarted cycle, then runs ranging chosen by FE gain
		/// mode: Off runs attenuation ranging; any mode other than Off or Manual runs power ranging
		/// and FE gain when available; Manual runs none. Trigger setup follows, using the peak just
		/// measured.
		/// </summary>
		protected override void OnSetup()
		{
			this._isAborted = false;
			this._isRestartedCycle = true;
			InputOutputUtility.SetOutputValues(this._dataDictionary, this._macMeas);
			if((ManualAutoOff)this._feGainMode.Value == ManualAutoOff.Off)
			{
				this.AutoAtten();
			}
			else if ((ManualAutoOff)this._feGainMode.Value != ManualAutoOff.Manual)
			{
				if (IoUtils.RFInputPowerRangingAvailable)
				{
					this.AutoPowerRanging();
				} 
				if (IoUtils.AutoFeGainAvailable())
				{
					this.AutoFeGain();
				}   
			}

			TriggerUtils.SetMacParameters(_macMeas, this.DataDictionary, _peakPowerHolder.Value);
			{
				// The engine is re-initialized only when the device changed since the last
				// snapshot. The settings are pushed, the assistant runs and the engine is set up,
				// and the snapshots are taken last so they match what the engine received.
				if (this.IsModeParameterChanged())
				{
					this.SetupModeParameterWithMac();
					this._macMeas.InitializeMode = InitializeModeType.INITMEAS_STATE_CHANGE;
					this._macMeas.Initialize(null);
				}
				this.SetupParametersToMac();
				this._macMeas.DemodExecutionMode = DemodExecutionModeType.EXEC_FULL;
				this._setupAssistant.Run();
				this._macMeas.Setup();

				this.TakeSnapShotModeParameterGroup();
				this.TakeSnapShotPostprocessParamGroup();
			}
		}

		/// <summary>
		/// Each acquisition runs the engine in full mode; post-process-only reruns happen in
		/// OnProcessResults.
		/// </summary>
		protected override void OnAcquisition()
		{
			this._macMeas.DemodExecutionMode = DemodExecutionModeType.EXEC_FULL;
			this._macMeas.Execute();
		}

		/// <summary>
		/// Rejects results when the acquired length is short of (capture slots + 1) * 1536 *
		/// samples per chip. For 8 slots at 2 samples per chip that is 9 * 1536 * 2 = 27648. It
		/// also rejects a code domain power array shorter than 64 for a base station or 32 for a
		/// mobile.
		/// </summary>
		private bool IsMacAndResultValid()
		{
			int captureInterval = (int)_captureInterval.Value;

			double sampleForAChip = _macMeas.SampleRateSr / _chipRate.Value;
			int srcIqLength = (int)((captureInterval + 1) * NUM_OF_CHIPS_IN_SLOT * sampleForAChip);
			
			// First check whether the returned length is as we expected.
			// ActualAcquisitionPoints are as twice big as the real
			int realAcquiredLength = _macMeas.ActualAcquisitionPointsSr;
			if (realAcquiredLength < srcIqLength)
				return false;

			// then check CDP is valid
			float[] cdpArray = (float[])_macMeas.CodeDomainPowerVr;
			int cdpArrayNeeded = IsBase() ? 64 : 32;
			if(cdpArray == null || cdpArray.Length < cdpArrayNeeded)
				return false;

			return true;
			
		}

		/// <summary>
		/// Status bits are applied even when the cycle is then dropped as aborted or invalid. The
		/// remaining steps (reprocessing, copying and events) run under _lockValue.
		/// </summary>
		protected override void OnProcessResults()
		{
			lock (_lockValue)
			{
				if (_macMeas.StatusBits != null)
				{
					_statusBitsManager.SetStatusBits(_macMeas.StatusBits);
				}

				if (_isAborted)
				{
					return;
				}

				if (!IsMacAndResultValid())
				{
					return;
				}


				bool isPass = true;
				// Need postprocess measurement when any post process parameter was changed in the middle of
				// Inner loop
				while (!IsPostprocessParamGroupConsistent())
				{
					this.SetupParametersToMac();
					this.TakeSnapShotPostprocessParamGroup();

					this._macMeas.DemodExecutionMode = DemodExecutionModeType.EXEC_POSTPROCESS;
					this._macMeas.Execute();
					// Check whether post process measurement result is assumed
					isPass = _macMeas.IsPassOnPostProcess;

					if (_isAborted)
					{
						return;
					}
				}

				if (!isPass)
				{
					return;
				}

				this.CopyMeasResultsFromMac();
				// Update macs parameters for a better measurement
				// Must be executed before TraceUpdataDepInfoOnChangedEvent!
				// Status change might trigger SetParameter in depInfo.
				UpdateMacParametersByResult();

				if (TraceUpdataDepInfoOnChangedEvent != null)
				{
					TraceUpdataDepInfoOnChangedEvent(this, null);
				}

				if (_isRestartedCycle && this.RestartedDepInfoOnChangedEvent != null)
				{
					this.RestartedDepInfoOnChangedEvent(this, null);
				}

				// Workaround for autoMarker, autoViewAdapter and the Diag capture buffer.
				this.SetStatusForUpdate();
				// Cleared after a successful publish, so later iterations of the same run skip the
				// restarted event.
				_isRestartedCycle = false;

			}
		}

		protected override void OnAbort(MeasStateMachine.MeasState lastState)
		{
			// The flag is set before the engine abort, so a concurrent OnProcessResults that
			// checks it publishes nothing.
			this._isAborted = true;
			// Abort in physic layer. Not aborting caller is need.
			this._macMeas.Abort();
		}
		#endregion

		/// <summary>
		/// Adjusts the RF burst relative trigger only when that trigger is active and the platform
		/// lacks native relative RF burst support. The capture length is 1 ms of samples: 10 MHz
		/// gives 10000.
		/// </summary>
		private void UpdateMacParametersByResult()
		{
			// Update TriggerTime for RF Burst Rel
			if (TriggerUtils.IsRfBurstRel(DataDictionary))
			{
				Hashtable platformDB = _data.SafeGet("PlatformDatabase") as Hashtable;
				if (!(bool)platformDB["RFBurst Trigger Rel Available"])
				{
					// captureLength is the maximum number of stored IQ data
					int captureLength = (int)(_macMeas.SampleRateSr * 0.001);
					// Always do normalization, because the fixDataLength should not be
					// the capture length. Because that measurements are sync in zoomApp,
					// the capture length in zoomApp could be very different from the capture
					// in BBIQ (Zoom in a popup for zoominmultimeas report)
					TriggerUtils.AdjustRfBurstRel(_macMeas, DataDictionary, 
						_macMeas.IqRawDataVr, captureLength, true);
				}
			}
		}

		#region arrayPool
		/// <summary>
		/// Reserves each result segment at its maximum capacity and immediately empties it, so
		/// later copies reuse the pooled storage. Raw IQ gets 2 * 700000 floats for the I/Q pairs.
		/// </summary>
		protected override void OnAllocateArraySegments(object sender, EventArgs args)
		{
			base.OnAllocateArraySegments(sender, args);

			// Raw data - I/Q pairs for up to maxAcqPoints to prevent fragmentation.
			this.AllocSegment(_iqRawData, 2 * MAX_ACQ_POINTS).Resize(0);

			this.AllocSegment(_symbolEvm, MAX_TRACE_POINTS).Resize(0);
			this.AllocSegment(_symbolMagError, MAX_TRACE_POINTS).Resize(0);
			this.AllocSegment(_symbolPhaseError, MAX_TRACE_POINTS).Resize(0);
			this.AllocSegment(_symbolPower, MAX_TRACE_POINTS).Resize(0);
			this.AllocSegment(_correctedIqVr, MAX_CHIP_POINTS).Resize(0);
			this.AllocSegment(_chipPowerVr, MAX_CHIP_POINTS).Resize(0);
			this.AllocSegment(_demodBitsIorQVr, MAX_CHIP_POINTS).Resize(0);
			this.AllocSegment(_demodBitsAllVr, MAX_CHIP_POINTS).Resize(0);
			this.AllocSegment(_demodBitsVr, MAX_CHIP_POINTS).Resize(0);
			this.AllocSegment(_codeDomainPowerVr, MAX_CHIP_POINTS).Resize(0);
			this.AllocSegment(_symbolRateVr, MAX_CHIP_POINTS).Resize(0);
			this.AllocSegment(_activeStateVr, MAX_CHIP_POINTS).Resize(0);
			this.AllocSegment(_codeDomainErrorVr, MAX_CHIP_POINTS).Resize(0);
			this.AllocSegment(_symbolWidthVr, MAX_CHIP_POINTS).Resize(0);
		}
		#endregion

		#region callback

		/// <summary>
		/// Each engine completion becomes an IterationComplete event for the state machine.
		/// </summary>
		private void OnMacCompleted(object sender, EventArgs args)
		{
			SignalMeasControlEv(MeasControlEv.IterationComplete);
		}
		#endregion

		#region IIQCaptureMeasurement Members
	  /// <summary>
	  /// Hides the base SyncRoot and exposes the lock held during OnProcessResults.
	  /// </summary>
	  public new object SyncRoot
	  {
	    get { return _lockValue; }
	  }

		#endregion
		#region ICouplableUnresolvedMeasurement Members

		/// <summary>
		/// Resolution is deferred while the three auto flags are set, so the rules resolve once
		/// against the final state. Turning coupling on posts an advisory message; turning it off
		/// clears the message line.
		/// </summary>
		public override void DoAutoCouple(CoupleType option)
		{
			bool auto = (option == CoupleType.On);

			this.DependencyResolver.DeferResolve();
			this._centerFrequencyStepAuto.Value = auto;
			this._ifGainAutoMan.Value = auto;
			this._activeSetThresholdAuto.Value = auto;
			this.DependencyResolver.Resolve();

			IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();

			if (messageService != null)
			{
				if (auto)
				{
					messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(
						BriroDor.Application.ResourceCatalog.files.Common.CommonResources.CouplingInformation));
				}
				else
				{
					messageService.ClearMsgLine();
				}
			}
		}

		#endregion

		#region handlers.

		/// <summary>
		/// Rebuilds the code span and code-length limits for the new device, realigns marker steps
		/// and restarts. A BTS with base length 128 gets start max 64, stop 127 and stop min 63. A
		/// mobile uses base length 32: start fixed at 0, stop 31, code lengths 2..32 defaulting to
		/// 32.
		/// </summary>
		private void DeviceSelection_ValueChanged(object sender, EventArgs e)
		{
			int tempBaseCodeLength = _baseCodeLength.Value;
			int baseCodeLength =  IsBase() ? tempBaseCodeLength : 32;
			_codeSpanStartCodeNumber.MaxValue = IsBase() ? (baseCodeLength == 128 ? 64 : 0) : 0;
			_codeSpanStartCodeNumber.Value = 0;
			
			_codeSpanStopCodeNumber.MinValue = 0;
			_codeSpanStopCodeNumber.MaxValue = IsBase() ? (baseCodeLength - 1) : 31;
			_codeSpanStopCodeNumber.Value = baseCodeLength - 1;

			_codeSpanStopCodeNumber.MinValue = IsBase() ? 63 : 31;
			// The code length maximum is raised before the value is set, and the minimum
			// afterwards, so the new default lands inside the range for either device.
			this._codeLength.MaxValue = IsBase() ? 128 : 32;
			this._codeLength.Value = IsBase() ? 64 : 32;
			this._codeLength.MinValue = IsBase() ? 4 : 2;

			AdjustMarkerForDeviceSelection();

			AbortAndRestart();
		}

		private void CenterFrequency_ValueChanged(object sender, EventArgs e)
		{
			AbortAndRestart();
		}

		/// <summary>
		/// Selection of Zoom, Code only, Marker Table, FastTest
		/// </summary>
		private void ViewSwitch_ValueChanged(object sender, EventArgs e)
		{
			// A view change needs no new data; raising the update flag is enough for the views to
			// refresh.
			SetStatusForUpdate();
		}

		private void ViewSwitchNum_ValueChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Sync type, capture interval, spectrum inversion, chip rate and filter alpha are not in
		/// the post-process snapshot, so each of these handlers restarts the measurement.
		/// </summary>
		private void syncTypeBs_ValueChanged(object sender, EventArgs e)
		{
			AbortAndRestart();
		}
	
		private void captureInterval_ValueChanged(object sender, EventArgs e)
		{
			AbortAndRestart();
		}

		private void spectrum_ValueChanged(object sender, EventArgs e)
		{
			AbortAndRestart();
		}

		private void chipRate_ValueChanged(object sender, EventArgs e)
		{
			AbortAndRestart();
		}

		private void filterAlpha_ValueChanged(object sender, EventArgs e)
		{
			AbortAndRestart();
		}

		private void walshCodeQOF_ValueChanged(object sender, EventArgs e)
		{
			// Settings kept in the post-process snapshot only signal NewViewData. When results are
			// next processed, IsPostprocessParamGroupConsistent detects the change and reruns
			// post-processing on the existing capture.
			SignalMeasControlEv(MeasControlEv.NewViewData); 

		}

		private void measType_ValueChanged(object sender, EventArgs e)
		{
			SignalMeasControlEv(MeasControlEv.NewViewData); 
		}

		private void codeLength_ValueChanged(object sender, EventArgs e)
		{
			SignalMeasControlEv(MeasControlEv.NewViewData); 
		}

		private void codeNumber_ValueChanged(object sender, EventArgs e)
		{
			SignalMeasControlEv(MeasControlEv.NewViewData); 
		}

		private void pnOffset_ValueChanged(object sender, EventArgs e)
		{
			SignalMeasControlEv(MeasControlEv.NewViewData); 
		}

		private void iqBranch_ValueChanged(object sender, EventArgs e)
		{
			SignalMeasControlEv(MeasControlEv.NewViewData); 
		}

		private void longCodeMask_ValueChanged(object sender, EventArgs e)
		{
			SignalMeasControlEv(MeasControlEv.NewViewData); 
		}

		private void measInterval_ValueChanged(object sender, EventArgs e)
		{
			SignalMeasControlEv(MeasControlEv.NewViewData); 
		}

		private void measOffset_ValueChanged(object sender, EventArgs e)
		{
			SignalMeasControlEv(MeasControlEv.NewViewData); 
		}

		private void activeSetThreshold_ValueChanged(object sender, EventArgs e)
		{
			SignalMeasControlEv(MeasControlEv.NewViewData); 
		}

		private void activeSetThresholdAuto_ValueChanged(object sender, EventArgs e)
		{
			SignalMeasControlEv(MeasControlEv.NewViewData); 
		}

		private void codeOrder_ValueChanged(object sender, EventArgs e)
		{
			SignalMeasControlEv(MeasControlEv.NewViewData); 
		}

		private void baseCodeLength_ValueChanged(object sender, EventArgs e)
		{
			// Applies only to a base station. A base length of 64 pins the span to 0..63. Any
			// other length allows stop up to 127 and start up to 64: a length of 128 sets stop to
			// 127.
			if(this.IsBase())
			{
				int baseCodeLength = this._baseCodeLength.Value;
				//Increasing from 128 to 256 (or higher) will have to be done manually.
				if(baseCodeLength == 64)
				{
					// Set the value first and then set the range.
					this._codeSpanStopCodeNumber.Value = 63;
					this._codeSpanStopCodeNumber.MinValue = 63;
					this._codeSpanStopCodeNumber.MaxValue = 63;
					this._codeSpanStartCodeNumber.Value = 0;
					this._codeSpanStartCodeNumber.MinValue = 0;
					this._codeSpanStartCodeNumber.MaxValue = 0;
				}
				else
				{
					this._codeSpanStopCodeNumber.MaxValue = 127;
					this._codeSpanStopCodeNumber.Value = baseCodeLength - 1;
					this._codeSpanStartCodeNumber.Value = 0;
					this._codeSpanStartCodeNumber.MaxValue = 64;
				}
			}
			// Raised for any device, so the views reprocess even when the span was left unchanged.
			SignalMeasControlEv(MeasControlEv.NewViewData);
		}

		private void consolidatedMarker_ValueChanged(object sender, EventArgs e)
		{
			SignalMeasControlEv(MeasControlEv.NewViewData);
		}

		private void optAttenMinClip_DataTouched(object sender, EventArgs e)
		{
            // Touching the optimize-range setting forces auto attenuation, and the forced restart
            // lets DoAutoAttenation write new attenuations even when pre-adjust is off.
            _enforceAutoAtten.Value = true;
			AbortAndRestart(true);
		}

		private void IntPreamp_ValueChanged(object sender, EventArgs e)
		{
			AbortAndRestart();
		}

		#endregion

		#region Marker
		// Event handler for all markers
		public void MarkerValueChanged(object sender, EventArgs e)
		{
			// Any marker change only raises the update flag; marker positions are recomputed by
			// the marker rules.
			SetStatusForUpdate();
		}

		public void MarkerMax(int markerNum)
		{
			// Each marker command forwards the marker number to its subscribers and does nothing
			// when there are none.
			if (OnMarkerMax != null)
				OnMarkerMax(markerNum);            
		}

		public void MarkerNextLower(int markerNum)
		{
			if (OnMarkerNextLower != null)
				OnMarkerNextLower(markerNum);
		}

		public void MarkerNextHigher(int markerNum)
		{
			if (OnMarkerNextHigher != null)
				OnMarkerNextHigher(markerNum);
		}

		public void MarkerNextLeft(int markerNum)
		{
			if (OnMarkerNextLeft != null)
				OnMarkerNextLeft(markerNum);
		}

		public void MarkerNextRight(int markerNum)
		{
			if (OnMarkerNextRight != null)
				OnMarkerNextRight(markerNum);
		}

		public void MarkerMin(int markerNum)
		{
			if (OnMarkerMin != null)
				OnMarkerMin(markerNum);
		}

		public void MarkerPkToPk(int markerNum)
		{
			if (OnMarkerPkToPk != null)
				OnMarkerPkToPk(markerNum);
		}
		
		/// <summary>
		/// set marker type to off
		/// </summary>
		public void MarkerAOff()
		{
			// Turn all Markers Off
			foreach (IEnumParameter enumParameter in this._markerType)
			{
				// Every entry in the marker type array is set to Off, then the update flag is
				// raised once.
				enumParameter.Value = MarkerType.Off;    
			}
			SetStatusForUpdate();
		}

		public void MarkerDespread(int markerNum)
		{
			if (OnMarkerDespread != null)
				OnMarkerDespread(markerNum);
		}
		#endregion

		protected override void SwappedIn()
		{
			// After the base swap-in, valid microwave path settings are refreshed from the
			// implemented-path table.
			base.SwappedIn();

			Hashtable impl = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");

			MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, impl);
		}
		#region Variables
		/// <summary>
		/// Parameter keys handed to the scalar-result serializer in the constructor. As a static
		/// field it is initialized before any instance exists.
		/// </summary>
		private static readonly string[] _keysInParameterArray =
			{
				// MeasUIxx snapshot
				"Radio Device",

				//StateFactory_CfSupportingHighBand()
				"Center Frequency",

				// AttenuatorFactory NoGuiSetupAttenuatorParameter()
				"TotalAtten",
				"Electrical Atten Bypass", "Electrical Atten", "Electrical Atten Auto", "Electrical Atten State", "Mechanical Atten",
				"Mechanical Atten Auto", "FrontEnd Gain", "FrontEnd Gain Mode", "IFGain", "IFGainAuto", "Internal Preamp",
				"Internal Preamp Band", "Internal Preamp Mode", "PreampHighBandGainDb", "PreampLowBandGainDb",

				// TriggerParamFactory
				"TriggerSource",
				"Video Trigger Delay", "Video Trigger Delay State", "Video Trigger Level", "Video Trigger Slope",
				"Line Trigger Delay", "Line Trigger Delay State", "Line Trigger Level", "Line Trigger Slope",
				"External1 Trigger Delay", "External1 Trigger Delay State", "External1 Trigger Level", "External1 Trigger Slope",
				"External2 Trigger Delay", "External2 Trigger Delay State", "External2 Trigger Level", "External2 Trigger Slope",
				"RFBurst Trigger Delay", "RFBurst Trigger Delay State", "RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel",
				"RFBurst Trigger Level Type", "RFBurst Trigger Slope",
				 "Periodic Timer Offset", "Periodic Timer Period", "Periodic Timer Sync Source",
		"Periodic Timer Trigger Delay", "Periodic Timer Trigger Delay State",
		"Automatic Trigger Time", "Automatic Trigger Time State",
		"Trigger Holdoff", "Trigger Holdoff State",

				// iqMeas
				NameStrings.SyncTypeBs,
				"Filter Alpha", NameStrings.ChipRate, NameStrings.WalshCodeQOF,
				NameStrings.CapturalInterval, NameStrings.Spectrum, NameStrings.MeasType,
				NameStrings.CodeNumber, NameStrings.CodeLength, NameStrings.PNOffset,
				NameStrings.LongCodeMask, NameStrings.IqBranch, NameStrings.MeasInterval,
				NameStrings.MeasOffset, NameStrings.ActiveSetThreshold, NameStrings.ActiveSetThresholdAuto,

				// Trigger.cs
				NameStrings.TriggerStep, NameStrings.TriggerStepLevel
			};
		#endregion
		
	}
}
