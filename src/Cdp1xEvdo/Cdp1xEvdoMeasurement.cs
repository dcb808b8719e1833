/*
 * Drives a code domain power measurement: it copies user parameters from the data dictionary into
 * a MAC demodulation object, runs it, and publishes its traces and scalar results into result
 * parameters. The constructor looks up every parameter and wires the state factories, restart
 * handlers, parameter events and the dependency resolver. ConstructRelationWithMac must then
 * create the MAC objects before resources are prepared or any setup runs. Each cycle goes OnSetup
 * (ranging, SetupParametersToMac, snapshot), then OnAcquisition (full demodulation), then
 * OnProcessResults, which re-runs only post-demodulation while the snapshot is stale and then
 * copies results under _lock. Post-processing parameter changes mark markers dirty and signal
 * MeasTypeUpdated instead of re-acquiring, while RF, input and trigger changes abort and restart.
 */
namespace BriroDor.Measurements.Cdp1xEvdo
{
	using System;
	using System.Collections;

	using Agilent.Common.MemoryManager;
	using BriroDor.Application;
	using BriroDor.Application.CDMA1XEVDO;
	using BriroDor.Application.ResourceCatalog.files.Common;
	using BriroDor.InstInterfaces;
	using BriroDor.Instrument.Shared.Utils;
	using BriroDor.Measurements;
	using BriroDor.Measurements.MarkerDepInfos;
	using BriroDor.Measurements.MeasurementOperation;
	using BriroDor.Measurements.Misc;
	using BriroDor.MAC;
	using BriroDor.MAC.CaptureBufferEnums;
	using BriroDor.MAC.EVDO;
	using BriroDor.MAC.MiscEnums;
	using BriroDor.MAC.PhysicsEnums;
	using BriroDor.Serialize;
	using BriroDor.StateMachine;
	using BriroDor.Vsa.HardwareExtensions.Interfaces;
	using BriroDor.Types;
	using BriroDor.Utils;
	using Agilent.TMFrameworkInternal;
	using Agilent.TMFrameworkInternal.DataAnalysis;

	using global::Common.DR;

	using Keysight.Ccl.Api;
	using Keysight.Ccl.Api.UI;
	using Keysight.SA.Data;
	using Keysight.NativeMemory.Arrays;

	/// <summary>
	/// Keeps two kinds of state: parameter references fetched from the data dictionary during
	/// construction, and MAC objects created later in ConstructRelationWithMac. Nearly every method
	/// dereferences both, so the construction order in the constructor and ConstructRelationWithMac
	/// must be kept.
	/// </summary>
	public class Cdp1xEvdoMeasurement : MeasurementBase, IIQCaptureMeasurement  
	{
		/// <summary>
		/// Exposes the same lock object that OnProcessResults and OnMacCompleted take. The result
		/// serializer receives it in ConstructMeasResult, so a serializer reading results cannot
		/// interleave with a result copy.
		/// </summary>
		public object SyncRoot { get { return _lock; } } 
		private object _lock = new object();

		/// <summary>
		/// Raised from OnProcessResults at most once per restarted cycle, after results have been
		/// copied. OnSetup arms it by setting _isRestartedCycle.
		/// </summary>
		public event EventHandler RestartedDepInfoOnChangedEvent;

		/// <summary>
		/// Holds the scalar values packed by PackScalarResults. Positions 0 to 20 are all written
		/// each time, and the array is then wrapped into trace index CDM_VRES_SCALAR_RESULTS.
		/// </summary>
		private double[] _traceScalarResults = new double[21];
		public const int NUM_OF_X_DIVS = 10;
		/// <summary>
		/// Used as the allocated capacity of the per-slot copy buffers (channel type, slot power,
		/// modulation format, preamble length, MAC index).
		/// </summary>
		public const int MAX_CAPTURE_INTERVAL = 32;

		//==================
		// Physics Variables
		//==================
		private BriroDor.MAC.Cdp1xEvdoDownlink _macMeas;

		/// <summary>
		/// Obtained from the service provider in the constructor and possibly null. OnSetup and
		/// DoAutoCouple check it before posting messages.
		/// </summary>
		private IMessageService _messageService;
		/// <summary>
		/// Created in ConstructRelationWithMac around _macMeas and run in OnSetup just before the
		/// MAC setup call.
		/// </summary>
		private SetupAssistant _setupAssistant;
		/// <summary>
		/// Serializer for the standard data container, built in ConstructMeasResult over the
		/// parameter key list declared there.
		/// </summary>
		private CdpMeasResultSerializer _xsb;
		/// <summary>
		/// Snapshot of the post-processing parameters last pushed to the MAC.
		/// IsPostprocessParamGroupConsistent compares live values against it, and
		/// MeasTypeValueChanged reads the previous MeasType from it to decide whether scale values
		/// need converting.
		/// </summary>
		private PostProcessParameterGroup _postProcessParamGroup;

		/// <summary>
		/// Created in CreateStateFactories. The field is not read elsewhere in this class.
		/// </summary>
		private PreselectorParamEvents _preselectorEvents;
		/// <summary>
		/// Created in CreateStateFactories; PrepareResources forwards to it each time resources are
		/// prepared.
		/// </summary>
		private TriggerParamEvents _triggerParamEvents;

		/// <summary>
		/// Synchronous IQ acquisition engine used only by the auto attenuation and power ranging
		/// operators. It can be null when the factory returns nothing, in which case auto ranging
		/// is switched off.
		/// </summary>
		private IMacSyncEngine _commonIqAcq;
		/// <summary>
		/// Only one of _autoAttenMop and _autoPowerRangingMop is created, chosen by whether RF
		/// input power ranging is available. The matching OnSetup branch uses whichever one exists.
		/// </summary>
		private AutoAttenuator _autoAttenMop;
		private AutoPowerRanging _autoPowerRangingMop;
		/// <summary>
		/// Last power ranging result; its PeakPower is copied into _peakPowerHolder and the
		/// AutoCalcRFInputPowerRange parameter.
		/// </summary>
		private AutoPowerRanging.AutoRangeResults _autoPowerRangingResults;
		/// <summary>
		/// Last auto attenuation result; it supplies the computed electrical and mechanical
		/// attenuation and the peak power used for trigger setup.
		/// </summary>
		private AutoAttenuator.AttenAndMaxPowerValueResult _attenAndMaxPower;

		//==============
		// Arrays
		//==============
		private ArraySegmentEx<double> _iqRawDataTrace_Copy = new ArraySegmentEx<double>();
		/// <summary>
		/// Each copy segment receives a MAC result vector through CopyAndGetSAListValue in
		/// GetResultsFromMac. Its capacity is reserved in OnAllocateArraySegments, and it is shrunk
		/// to zero length (capacity kept) in PrepareResources and ReleaseResources so stale traces
		/// are not shown.
		/// </summary>
		private ArraySegmentEx<double> _chipPowerVr_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _iqSymbolVr_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _packedMuxDataDemodBitLis_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _muxDataDemodBitList_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _packedChanDataDemodBitLis_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _chanDataDemodBitList_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _codeDomainIQPowerVr_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _symbolRateVr_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _activeStateData_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _codeDomainErrorVr_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _symbolWidthVr_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _channelType_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _slotPower_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _modFormatResult_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _preambleLengthTrace_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> _macIndexTrace_Copy = new ArraySegmentEx<double>();

		//==============
		// Parameters
		//==============
		//RF
		private IDataDictionary _appDataDictionary;
		/// <summary>
		/// Platform database taken from the application dictionary by GetAppDatabase. It is read
		/// for MaxIFBW and auto attenuation decisions and passed to InputStateFactory, so it must
		/// be fetched before CreateStateFactories runs.
		/// </summary>
		private Hashtable _platform;
		private IFrequencyParameter _centerFreq;
		private IFrequencyParameter _centerFreqStep;
		private IBooleanParameter _centerFreqStepState;
		private IRelativeAmplitudeParameter _mechanicalAtten;
		private IDoubleParameter _autoCalcMechAtten;
		private IBooleanParameter _enableElectricalAtten;
		private IRelativeAmplitudeParameter _electricalAtten;
		private IDoubleParameter _autoCalcElecAtten;
		private IBooleanParameter _elecAttBypass;
		private IBooleanParameter _internalPreamp;
		private IEnumParameter _internalPreampBand;

		private IEnumParameter _preAdjustAtten;
		private IEnumParameter _optAttenMinClip;
		private IBooleanParameter _enforceAutoAtten;
		private IRelativeAmplitudeParameter _peakToMeanRatio;
		/// <summary>
		/// Set true in OnSetup and cleared at the end of OnProcessResults, so
		/// RestartedDepInfoOnChangedEvent fires only for the first completed result after a setup.
		/// </summary>
		private bool _isRestartedCycle;
		/// <summary>
		/// Read only by AutoAtten when deciding whether and how to auto attenuate.
		/// </summary>
		private IBooleanParameter _elecAttenAvailable;		
		private IEnumParameter _refOscSrc;
		private IFrequencyParameter _refFreq;
		private IEnumParameter _rfSignalInput;
		private IEnumParameter _inputCoupling;
		private IBooleanParameter _isAutoRangingEnabled;
		/// <summary>
		/// Holds the peak power handed to TriggerUtils.SetMacParameters. AutoAtten and
		/// AutoPowerRanging write -999 into it when no ranging was done.
		/// </summary>
		private IDoubleParameter _peakPowerHolder;
		/// <summary>
		/// Its value decides the OnSetup branch: Auto runs AutoAtten, Manual reuses the held peak
		/// power, and any other value may run power ranging.
		/// </summary>
		private IEnumParameter _feGainMode;
		private IEnumParameter _dataSource;

		//Trigger Group
		private IEnumParameter _trigger1OutMode;
		private IEnumParameter _trigger1OutPolarity;
		private IEnumParameter _trigger2OutMode;
		private IEnumParameter _trigger2OutPolarity;
		private IEnumParameter _triggerSource;

		//External Gains
		private IRelativeAmplitudeParameter _extGainPreamp;
		private IRelativeAmplitudeParameter _extGainMs;
		private IRelativeAmplitudeParameter _extGainBts;
		private IEnumParameter _extGainValueSelection;

		//Bandwidth
		private IFrequencyParameter _infoBw;

		//Diag_ACQ
		private ParamGroupDiagAcq _aiagAcqParams;

		//Hardware
		private IEnumParameter<RadioDevice> _radioDevice;

		/// <summary>
		/// Registered as a restart trigger and copied to the MAC as the preselector offset.
		/// </summary>
		private IFrequencyParameter _preselAdjust;

		//Mode Setup
		private IEnumParameter _measType;
		private IEnumParameter _chanType;
		private IIntParameter _walshCodeNum;
		private IEnumParameter _iqBranch;
		private IIntParameter _measInterval;
		private IIntParameter _measOffset;
		private IIntParameter _pnOffset;
		private IIntParameter _syncStartSlot;
		private IEnumParameter _dataModScheme;
		private IIntParameter _preambleLength;
		private IEnumParameter _activeDataChannel;
		/// <summary>
		/// Number of slots captured, passed to the MAC as TotalNumSlots. IsResultReady uses it plus
		/// one to compute the minimum acquisition length.
		/// </summary>
		private IIntParameter _captureInterval;
		private IBooleanParameter _demodBitsTriState;
		private IEnumParameter _spectrum;
		private IDoubleParameter _activeSetThreshold;
		private IDoubleParameter _filterAlpha;
		private IFrequencyParameter _chipRate;
		private IBooleanParameter _ifGainAuto;
		private IBooleanParameter _ifGainState;
		private IBooleanParameter _syncStartFlag;
		private IBooleanParameter _preambleSetFlag;
		private IBooleanParameter _activeSetFlag;
		private IEnumParameter _subType;
		private IEnumParameter _packedMode;
		private IEnumParameter _macPosition;
		//sample rate for capture interval
		private IDoubleParameter _sampleRate;

		/// <summary>
		/// Standalone flag, not fetched from the dictionary: true between OnPresetting and
		/// OnPresetted. It is passed to every Y and X auto-scale dependency info.
		/// </summary>
		private IBooleanParameter _isPresetting;

		//==============
		// Display Variables
		//==============
		private IEnumParameter _viewSwitch;
		/// <summary>
		/// Paired with _viewSwitch through ViewEnumDepInfo and ViewNumDepInfo so the enum and its
		/// number stay consistent.
		/// </summary>
		private IIntParameter _viewSwitchNum;
		private IDoubleParameter _yScaleDivChipPower, _yScaleDivSlotPower1, _yScaleDivSlotPower2;
		private IDoubleParameter _yScaleRefChipPower, _yScaleRefSlotPower1, _yScaleRefSlotPower2;
		private IBooleanParameter _yScaleAutoChipPower, _yScaleAutoSlotPower1, _yScaleAutoSlotPower2;
		private IDoubleParameter _yScaleDivCodeDomainPower1, _yScaleDivCodeDomainPower2, _yScaleDivCodeDomainPower3, _yScaleDivCodeDomainPower4, _yScaleDivCodeDomainError;
		private IDoubleParameter _yScaleRefCodeDomainPower1, _yScaleRefCodeDomainPower2, _yScaleRefCodeDomainPower3, _yScaleRefCodeDomainPower4, _yScaleRefCodeDomainError;
		private IBooleanParameter _yScaleAutoCodeDomainPower1, _yScaleAutoCodeDomainPower2, _yScaleAutoCodeDomainPower3, _yScaleAutoCodeDomainPower4, _yScaleAutoCodeDomainError;

		private IDoubleParameter _xScaleDivChipPower, _xScaleDivSlotPower1, _xScaleDivSlotPower2;
		private IDoubleParameter _xScaleRefChipPower, _xScaleRefSlotPower1, _xScaleRefSlotPower2;
		private IBooleanParameter _xScaleAutoChipPower, _xScaleAutoSlotPower1, _xScaleAutoSlotPower2;

		//==============
		// Trace Variables
		//==============
		public const int CDM_VRES_IQ_TRACE_DATA = 0;	             
		/// <summary>
		/// The CDM_VRES constants are positions in _traceArray. GetResultsFromMac fills most of
		/// them from MAC vectors, and PackScalarResults fills index 1. Positions 11 to 20 are also
		/// reused as slot numbers inside _traceScalarResults.
		/// </summary>
		public const int CDM_VRES_SCALAR_RESULTS = 1;

		public const int CDM_VRES_CODE_DOMAIN_POWER = 2;
		public const int CDM_VRES_SYMBLE_RATE = 3;
		public const int CDM_VRES_ACTIVE_STATUS = 4;

		public const int CDM_VRES_IQ_SYMBLE_TRACE = 5;
	    public const int CDM_VRES_CHIP_POWER = 6;

		public const int CDM_VRES_SLOT_POWER = 7;
		public const int CDM_VRES_CODE_DOMAIN_ERR = 8;
		public const int CDM_VRES_CODE_CHANNEL_BITS = 9;
		public const int CDM_VRES_MULTI_BITS = 10;

		public const int CDM_VRES_MODULATION_SCHEME = 11;
		public const int CDM_VRES_SLOT_CHAN_START_POINT = 12;
		public const int CDM_VRES_SLOT_CHAN_BITS_LEHGTH = 13;
		public const int CDM_VRES_SLOT_MULTI_START_POINT = 14;
		public const int CDM_VRES_SLOT_MULTI_BITS_LENGTH = 15;
		
		/// <summary>
		/// Positions 19 to 24 hold packed demodulation bit lists and their slot boundaries.
		/// UpdateMeasReadFetchData returns them in place of indices 9, 10 and 12 to 15 when packed
		/// mode is PKM1.
		/// </summary>
		public const int CDM_VRES_PREAMBLE_LENGTH = 16;
		public const int CDM_VRES_MAC_INDEX = 17;
		public const int CDM_VRES_CHAN_TYPE = 18;
		public const int CDM_VRES_PACKAGE_CHAN_DEMOD_BITS = 19;
		public const int CDM_VRES_PACKAGE_DATA_DEMOD_BITS = 20;	
		public const int CDM_VRES_SLOT_PACKAGE_CHAN_START_POINT = 21;
		public const int CDM_VRES_SLOT_PACKAGE_CHAN_BITS_LEHGTH = 22;
		public const int CDM_VRES_SLOT_PACKAGE_MULTI_START_POINT = 23;
		public const int CDM_VRES_SLOT_PACKAGE_MULTI_BITS_LENGTH = 24;

		/// <summary>
		/// Count of trace indices handed to CdpMeasReadFetch and the upper bound checked in
		/// GetCalcDataParameters. The packed positions 19 to 24 are reached only through the
		/// remapping in UpdateMeasReadFetchData.
		/// </summary>
		private const int NUM_OF_MEAS_TRACES = 19;
		/// <summary>
		/// Result trace list parameter. Results are written into it by GetResultsFromMac and
		/// PackScalarResults, and read by the marker dependency infos and by remote queries.
		/// </summary>
		private SAListParameterArray<double> _traceArray;
		/// <summary>
		/// Receives the symbol width vector, which is kept outside _traceArray.
		/// </summary>
		private IListParameter _traceSymbolWidth;
		private IEnumParameter _codeOrder;
		private IBooleanParameter _iqCombined;
		private IDoubleParameter _totalPower;
		private IDoubleParameter _totalActivePow;
		private IDoubleParameter _maxactivePow;
		private IDoubleParameter _avgactivePow;
		private IDoubleParameter _maxInactivePow;
		private IDoubleParameter _avgInactivePow;
		private IIntParameter _nofActiveChannel;
		private IDoubleParameter _iAvgActivePow;
		private IDoubleParameter _iMaxInActivePow;
		private IDoubleParameter _qAvgActivePow;
		private IDoubleParameter _qMaxInActivePow;
		private IIntParameter _outPreambleLength;
		private IIntParameter _macIndex;
		private IDoubleParameter _minActivePow;
		private IDoubleParameter _iMaxActivePow;
		private IDoubleParameter _iMinActivePow;
		private IDoubleParameter _qMaxActivePow;
		private IDoubleParameter _qMinActivePow;
		private IIntParameter _firstSlotNum;
		private IIntParameter _outDataModScheme;
		private IIntParameter _frameOffset;

		//==============
		// Marker variables 
		//==============
		private IIntParameter _selectedMarker;
		/// <summary>
		/// Marker arrays are fetched after MarkerStateFactory is registered. They are shared with
		/// the marker dependency infos and edited directly by IqCombinedValueChanged and
		/// CodeOrderValueChanged.
		/// </summary>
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
		private IDoubleParameter _fakeCenterFreq;
		private IDoubleParameter _fakeSpan;
		/// <summary>
		/// Indexed per marker and passed to the marker dependency infos together with the real
		/// marker trace array.
		/// </summary>
		private IIntParameterArray _fakeMarkerTraceArray;

		/// <summary>
		/// Exposes the view selector parameter fetched in InitializeDisplayParameters.
		/// </summary>
		public IEnumParameter ViewSwitch
		{
			get { return _viewSwitch; }
		}

		/// <summary>
		/// Enables the MAC measurement and empties every result copy so the first display after
		/// preparation does not show old data. It then rebinds the trigger level step providers and
		/// saves the BBIQ range auto settings. ReleaseResources restores those settings, so the two
		/// calls must stay paired.
		/// </summary>
		public override void PrepareResources()
		{
			// Base preparation runs first, before the MAC is enabled and buffers are cleared.
			base.PrepareResources();

			_macMeas.Enabled = true;

			// Resize(0) only sets the logical length; the capacity reserved in
			// OnAllocateArraySegments is kept for the next copy.
			_iqRawDataTrace_Copy.Resize(0);
			_chipPowerVr_Copy.Resize(0);
			_iqSymbolVr_Copy.Resize(0);
			_muxDataDemodBitList_Copy.Resize(0);
			_packedMuxDataDemodBitLis_Copy.Resize(0);
			_chanDataDemodBitList_Copy.Resize(0);
			_packedChanDataDemodBitLis_Copy.Resize(0);
			_channelType_Copy.Resize(0);
			_slotPower_Copy.Resize(0);
			_modFormatResult_Copy.Resize(0);
			_preambleLengthTrace_Copy.Resize(0);
			_macIndexTrace_Copy.Resize(0);
			_codeDomainIQPowerVr_Copy.Resize(0);
			_symbolRateVr_Copy.Resize(0);
			_activeStateData_Copy.Resize(0);
			_codeDomainErrorVr_Copy.Resize(0);
			_symbolWidthVr_Copy.Resize(0);

			//Bind stepcontrols with correct YScalePerDivision :
			BindTriggerLevelsToScalePerDiv();

			// Saves the range auto state to a shadow that ReleaseResources restores from, so edits
			// made while this measurement is active do not outlive it.
			BBIQRangeParamFactory.SaveRangeAutoShadow(base.DataDictionary);
			// Trigger event handling is re-armed each time resources are prepared.
			_triggerParamEvents.PrepareResources();
		}

		/// <summary>
		/// Mirrors PrepareResources in reverse: it disables the MAC, empties the copies and
		/// restores the saved BBIQ range auto state before calling the base release last.
		/// </summary>
		public override void ReleaseResources()
		{
			_macMeas.Enabled = false;
			_iqRawDataTrace_Copy.Resize(0);
			_chipPowerVr_Copy.Resize(0);
			_iqSymbolVr_Copy.Resize(0);
			_muxDataDemodBitList_Copy.Resize(0);
			_packedMuxDataDemodBitLis_Copy.Resize(0);
			_chanDataDemodBitList_Copy.Resize(0);
			_packedChanDataDemodBitLis_Copy.Resize(0);
			_channelType_Copy.Resize(0);
			_slotPower_Copy.Resize(0);
			_modFormatResult_Copy.Resize(0);
			_preambleLengthTrace_Copy.Resize(0);
			_macIndexTrace_Copy.Resize(0);
			_codeDomainIQPowerVr_Copy.Resize(0);
			_symbolRateVr_Copy.Resize(0);
			_activeStateData_Copy.Resize(0);
			_codeDomainErrorVr_Copy.Resize(0);
			_symbolWidthVr_Copy.Resize(0);

			// Restoring before base.ReleaseResources keeps the dictionary consistent while the
			// base class tears down.
			BBIQRangeParamFactory.RestoreRangeAutoFromShadow(base.DataDictionary);
			base.ReleaseResources();
		}

        /// <summary>
        /// The constructor only looks up parameters and wires events. The MAC objects do not exist
        /// until ConstructRelationWithMac is called, so nothing here may touch _macMeas.
        /// </summary>
        public Cdp1xEvdoMeasurement(string name, IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig) : base(name, parent, measConfig)
		{
			_messageService = InstrumentServiceProvider.GetService<IMessageService>();
			ScpiName = "CDPower";
			_scpiAliasNames.Add ("CDPower:BTS");
			DisplayName = "Forward Link|Code Domain";
			HelpContext = 28112;
			_postProcessParamGroup = new PostProcessParameterGroup();
			// Must run before CreateStateFactories, because InputStateFactory and the auto
			// attenuation checks need _platform.
			GetAppDatabase();
			ConnectWithScpiAndSaveRecall();
		   
			// Base initialization also sets the display title, and it runs before the parameters
			// are looked up.
			Initialize();

			// Fetches nearly every parameter field. InitializeRefs, InitializeDataObjectHandlers
			// and SubscribeEventToParameter all dereference these fields, so this call must come
			// before them.
			CreateStateFactories();
			InitializeRefs();

			// Registers restart paths and ends by building the dependency resolver, which needs
			// the display, marker and result fields set above.
			InitializeDataObjectHandlers();

			// The read and fetch handler calls back into UpdateMeasReadFetchData for trace data
			// and into the measure, read and fetch commands for query aliases.
			CreateMeasReadFetch();
			// Subscribed last, so value changes made during construction do not trigger
			// reprocessing.
			SubscribeEventToParameter ();
		}

		/// <summary>
		/// Routes post-processing parameters to handlers that only re-run demodulation analysis.
		/// MeasType, ChannelType, IQCombined, CodeOrder and SubType get dedicated handlers that
		/// first adjust scales, limits or markers; the rest go straight to ReProcessMeas.
		/// CaptureInterval, SyncStartSlot and SyncStartFlag are not listed here because they are
		/// registered as restart triggers instead.
		/// </summary>
		private void SubscribeEventToParameter()
		{
			this._measType.ValueChanged += MeasTypeValueChanged;
			this._chanType.ValueChanged += ChanTypeValueChanged;
			this._walshCodeNum.ValueChanged += ReProcessMeas;
			this._iqBranch.ValueChanged += ReProcessMeas;
			this._measInterval.ValueChanged += ReProcessMeas;
			this._measOffset.ValueChanged += ReProcessMeas;
			this._pnOffset.ValueChanged += ReProcessMeas;
			this._dataModScheme.ValueChanged += ReProcessMeas;
			this._preambleLength.ValueChanged += ReProcessMeas;
			this._activeDataChannel.ValueChanged += ReProcessMeas;
			this._demodBitsTriState.ValueChanged += ReProcessMeas;
			this._spectrum.ValueChanged += ReProcessMeas;
			this._activeSetThreshold.ValueChanged += ReProcessMeas;
			this._filterAlpha.ValueChanged += ReProcessMeas;
			this._chipRate.ValueChanged += ReProcessMeas;
			this._ifGainAuto.ValueChanged += ReProcessMeas;
			this._ifGainState.ValueChanged += ReProcessMeas;
			this._activeSetFlag.ValueChanged += ReProcessMeas;
			this._preambleSetFlag.ValueChanged += ReProcessMeas;
			// IQCombined changes marker step sizes before reprocessing, so it cannot share
			// ReProcessMeas.
			this._iqCombined.ValueChanged += IqCombinedValueChanged;
			this._codeOrder.ValueChanged += CodeOrderValueChanged;
			this._subType.ValueChanged += SubTypeValueChanged;
			this._macPosition.ValueChanged += ReProcessMeas;
		}

		/// <summary>
		/// Managed cleanup runs only when disposing. Both MAC references are cleared either way, so
		/// later calls see null rather than a disposed object.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_macMeas != null)
				{
					// Unsubscribing first stops a completion arriving during disposal from calling
					// back into this measurement.
					this._macMeas.Completed -= this.OnMacCompleted;
					_macMeas.Dispose();
				}

				if (_commonIqAcq != null)
				{
					_commonIqAcq.Dispose();
				}

			}

			// Cleared outside the disposing check so finalizer-path disposal also drops the
			// references.
			_macMeas = null;
			_commonIqAcq = null;

			base.Dispose(disposing);
		}

		protected void BindTriggerLevelsToScalePerDiv()
		{
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Mag Trigger Level", "YScalePerDivisionMag",true);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ I Trigger Level", "YScalePerDivisionIQ", false);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Q Trigger Level", "YScalePerDivisionIQ", false);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ I Input Trigger Level", "YScalePerDivisionIQ", false);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Q Input Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Aux Mag Trigger Level", "YScalePerDivisionMag", true);	
		}

		/// <summary>
		/// get database from where application running, it use for communicate with MAC
		/// </summary>
		private void GetAppDatabase()
		{
			// An explicit cast throws InvalidCastException for a parent that is not an
			// IDataContainer, so the else branch is reached when _parentApp is null.
			IDataContainer appcontainer = (IDataContainer)_parentApp;
			if (appcontainer != null)
			{
				_appDataDictionary = appcontainer.DataDictionary;
				// The platform database is stored under the "PlatformDatabase" key of the
				// application dictionary as a Hashtable.
				_platform = (Hashtable)_appDataDictionary["PlatformDatabase"];
			}
			else
			{
				throw new Exception("Could not cast _parentApp into IDataContainer");
			}
		}

		/// <summary>
		/// Creates every StateFactory required by this Measurement and registers
		/// them with the StateFactoryManager.
		/// </summary>
		private void CreateStateFactories()
		{
			// Registers each state factory with a temporary StateFactoryManager and fetches the
			// parameters each factory creates right after it, since a parameter exists only once
			// its factory is added. The manager is disposed at the end, and the fetched references
			// stay in fields. Fallback objects are created for Pre-Adjust Atten and Radio Device
			// when they are missing from the dictionary.
			StateFactoryManager sfm;

			sfm = new StateFactoryManager(DataDictionary, ScpiExtender);

			_aiagAcqParams = new ParamGroupDiagAcq("CDPower[:BTS]");
			_aiagAcqParams.ConnectScpi(this.ScpiExtender);
			_aiagAcqParams.UpdateDiagAcqData += DiagDataAcqParamGroupUpdateDiagAcqData;

			// Trigger
			sfm.Add(new TriggerParamFactory(DataDictionary, "CDPower[:BTS]", true, true, this.MeasConfig.SupportBBIQ, new TriggerSource[1], PeriodTrigSyncSource.SweepOrMeasurement, false, true, false), true);

			// Trigger parameter events need the trigger parameters, so this follows the
			// TriggerParamFactory registration.
			_triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);

			// The binding needs the BBIQ trigger level parameters that TriggerParamFactory has
			// just created.
			BindTriggerLevelsToScalePerDiv();

			TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, true, true, true);
			_triggerSource = base.DataDictionary.SafeGet<IEnumParameter>("TriggerSource");

			// Default and current value are both set, so a preset and the current state agree on
			// the periodic timer period; likewise the sync source below is forced to Measurement.
			ITimeParameter periodicTimerPeriod = (ITimeParameter)DDUtil.NullCheck(_dataDictionary, "Periodic Timer Period");
			periodicTimerPeriod.DefaultValue = 0.02666666666666667;
			periodicTimerPeriod.Value = 0.02666666666666667;
			IEnumParameter periodicTimerSyncSource = _dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
			periodicTimerSyncSource.DefaultValue = PeriodTrigSyncSource.Measurement;
			periodicTimerSyncSource.Value = PeriodTrigSyncSource.Measurement;

			// Input
			sfm.Add(new InputStateFactory(_platform, base.ScpiName), true);

			//add mode setup
			_measType = base.DataDictionary.SafeGet<IEnumParameter>("MeasType");
			// Mode setup parameters are fetched by key; these keys must match the ones listed in
			// ConstructMeasResult and the dependency infos.
			_chanType = base.DataDictionary.SafeGet<IEnumParameter>("ChannelType");
			_walshCodeNum = base.DataDictionary.SafeGet<IIntParameter>("WalshCodeNum");
			_iqBranch = base.DataDictionary.SafeGet<IEnumParameter>("IQBranch");
			_measInterval = base.DataDictionary.SafeGet<IIntParameter>("MeasInterval");
			_measOffset = base.DataDictionary.SafeGet<IIntParameter>("MeasOffset");
			_pnOffset = base.DataDictionary.SafeGet<IIntParameter>("PNOffset");
			_syncStartSlot = base.DataDictionary.SafeGet<IIntParameter>("SyncStartSlot");
			_dataModScheme = base.DataDictionary.SafeGet<IEnumParameter>("DataModScheme");
			_preambleLength = base.DataDictionary.SafeGet<IIntParameter>("PreambleLength");
			_activeDataChannel = base.DataDictionary.SafeGet<IEnumParameter>("ActiveDataChannel");
			_captureInterval = base.DataDictionary.SafeGet<IIntParameter>("CaptureInterval");
			_demodBitsTriState = base.DataDictionary.SafeGet<IBooleanParameter>("DemodBitsTriState");
			// The key is spelled "Spcetrum" in the dictionary; it is used the same way in
			// ConstructMeasResult and the snapshot group.
			_spectrum = base.DataDictionary.SafeGet<IEnumParameter>("Spcetrum");
			_activeSetThreshold = base.DataDictionary.SafeGet<IDoubleParameter>("ActiveSetThreshold");
			_filterAlpha = base.DataDictionary.SafeGet<IDoubleParameter>("FilterAlpha");
			_chipRate = base.DataDictionary.SafeGet<IFrequencyParameter>("ChipRate");
			_ifGainAuto = base.DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
			_ifGainState = base.DataDictionary.SafeGet<IBooleanParameter>("IFGain");
			_syncStartFlag=base.DataDictionary.SafeGet<IBooleanParameter>("SyncStartFlag");
			_preambleSetFlag = base.DataDictionary.SafeGet<IBooleanParameter>("PreambleSetFlag");
			_activeSetFlag = base.DataDictionary.SafeGet<IBooleanParameter>("ActiveSetFlag");
			// Sub type value 0, 1 or 2 drives the Walsh code limits, the code width used for
			// reordering, and EVDODownSubtype (1, 2 or 3).
			_subType = base.DataDictionary.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");
			//add sample Rate
			_sampleRate = base.DataDictionary.SafeGet<IDoubleParameter>("SampleRate");
			_packedMode = base.DataDictionary.SafeGet<IEnumParameter>("PackedMode");
			_macPosition = base.DataDictionary.SafeGet<IEnumParameter>("MacPosition");

			//add atten state factory
			sfm.Add(new AttenParamFactory(base.DataDictionary), true);
			// The front end gain factory creates the "FrontEnd Gain Mode" parameter that OnSetup
			// branches on.
			sfm.Add(new FeGainStateFactory(base.DataDictionary), true);

			//set mechanical atten auto to false causes ignoring of the pre-adjust settings
			base.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
			base.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;

			_electricalAtten = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
			// The AutoCalc parameters receive the attenuation computed by DoAutoAttenation.
			_autoCalcElecAtten = base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
			_enableElectricalAtten = base.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
			_elecAttBypass = base.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");

			_mechanicalAtten = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
			_autoCalcMechAtten = base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
			base.DataDictionary.SafeGet<IBooleanParameter>("Mechanical Atten Auto");
			base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");
			base.DataDictionary.SafeGet<IEnumParameter>("MechanicalAttenStepEnum");
			base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");

			_enforceAutoAtten = base.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
			_elecAttenAvailable = base.DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
			_preAdjustAtten = base.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
			// When the dictionary has no Pre-Adjust Atten parameter, a detached enum parameter is
			// used so AutoAtten and AutoPowerRanging can still read a value.
			if (_preAdjustAtten == null)
			{
				_preAdjustAtten = new EnumParameter<PreAdjustAttenMethod>(true, null);
			}

			_peakToMeanRatio = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
			_optAttenMinClip = base.DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");

			_isAutoRangingEnabled = base.DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
			// Auto ranging needs both the peak to mean ratio and the optimize range parameter, so
			// missing either turns auto ranging off.
			if ((_peakToMeanRatio == null) || (_optAttenMinClip == null))
			{
				_isAutoRangingEnabled.Value = false;
			}

			_feGainMode = base.DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");			
			_peakPowerHolder = base.DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");

			_infoBw = base.DataDictionary.SafeGet<IFrequencyParameter>("InfoBw");

			//add Radio Device state factory
			_radioDevice = base.DataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
			// The fallback Radio Device parameter is configured by hand but is not added to the
			// dictionary, so OnSetup, which looks it up by key, would not see it.
			if (_radioDevice == null)
			{
				_radioDevice = new EnumParameter<RadioDevice>(true, null);
				_radioDevice.AllowReentrantCalls = false;
				_radioDevice.CustomerVisible = true;
				_radioDevice.DefaultValue = RadioDevice.Default;
				_radioDevice.DisabledErrorMessage = "";
				_radioDevice.FormatProvider = null;
				_radioDevice.Key = "Radio Device";
				_radioDevice.Value = RadioDevice.Default;
				_radioDevice.WrapAround = true;
				_radioDevice.SaveRecallType = SaveRecallType.Yes;      
			}

			_radioDevice.Value = RadioDevice.Default; //force it to the default value, since the HW is always network mode for EVDO.

			//add Microwave Path state factory
			_centerFreq = base.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
			_centerFreqStep = base.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
			_centerFreqStepState = base.DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
			_internalPreamp = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
			_internalPreampBand = DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
			// Preselector parameters come from this factory; Preselector Adjust and its event
			// helper are fetched after it.
			sfm.Add(new PreselectorParamStateFactory(DataDictionary), true);
			_preselAdjust = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
			_preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

			//add display state factory
			sfm.Add(new DisplayStateFactory(), true);
			// Display parameters must exist before the code order and IQ combined parameters are
			// read, since they come from the same display factory.
			InitializeDisplayParameters();
			this._codeOrder = DataDictionary.SafeGet<IEnumParameter>("CodeOrder");
			this._iqCombined = DataDictionary.SafeGet<IBooleanParameter>("IQCombined");

			//add Maker state factory
			sfm.Add(new MarkerStateFactory(this), true);
			// Marker arrays are fetched after MarkerStateFactory, which is constructed with this
			// measurement as its owner.
			_markerXArray = base.DataDictionary.SafeGet<IDoubleParameterArray>(NameStringMarker.MarkerXPosition);
			_markerAbsXArray = base.DataDictionary.SafeGet<IDoubleParameterArray>(NameStringMarker.MarkerAbsXPosition);
			_markerXIndexArray = base.DataDictionary.SafeGet<IDoubleParameterArray>(NameStringMarker.MarkerXIndex);
			_markerYArray = base.DataDictionary.SafeGet<IDoubleParameterArray>(NameStringMarker.MarkerYPosition);
			_selectedMarker = base.DataDictionary.SafeGet<IIntParameter>(NameStringMarker.SelectedMarker);
			_markerType = base.DataDictionary.SafeGet<IEnumParameterArray>(NameStringMarker.MarkerType);
			_markerTrace = base.DataDictionary.SafeGet<IEnumParameterArray>(NameStringMarker.MarkerTrace);
			_fakeMarkerTraceArray = base.DataDictionary.SafeGet<IIntParameterArray>(NameStringMarker.FakeMarkerTrace);
			_markerRefArray = base.DataDictionary.SafeGet<IIntParameterArray>(NameStringMarker.MarkerRefTrace);
			_markerStateArray = base.DataDictionary.SafeGet<IBooleanParameterArray>(NameStringMarker.MarkerState);
			_markerCoupling = base.DataDictionary.SafeGet<IBooleanParameter>(NameStringMarker.MarkerCoupling);
			_isAnyMarkerOn = base.DataDictionary.SafeGet<IBooleanParameter>(NameStringMarker.IsAnyMarkerOn);
			_markerInSymbol = base.DataDictionary.SafeGet<IDoubleParameterArray>(NameStringMarker.MarkerInSymbol);
			_isMarkerFctnOnArray = base.DataDictionary.SafeGet<IBooleanParameterArray>(NameStringMarker.IsMarkerFctnOn);
			_fakeCenterFreq = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringMarker.FakeCenterFreq);
			_fakeSpan = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringMarker.FakeSpan);

			//add Result state factory
			sfm.Add(new ResultStateFactory(), true);
			// _traceArray and _traceSymbolWidth come from the result factory and are written by
			// GetResultsFromMac.
			_traceArray = base.DataDictionary.SafeGet<SAListParameterArray<double>>(NameStringResults.TraceArray);
			_traceSymbolWidth = base.DataDictionary.SafeGet<IListParameter>(NameStringResults.TraceSymbolWidth);
			_totalPower = base.DataDictionary.SafeGet<IDoubleParameter>("TotalPower");
			_totalActivePow = base.DataDictionary.SafeGet<IDoubleParameter>("TotalActivePow");
			_maxactivePow = base.DataDictionary.SafeGet<IDoubleParameter>("MaxactivePow");
			_avgactivePow = base.DataDictionary.SafeGet<IDoubleParameter>("AvgactivePow");
			_maxInactivePow = base.DataDictionary.SafeGet<IDoubleParameter>("MaxInactivePow");
			_avgInactivePow = base.DataDictionary.SafeGet<IDoubleParameter>("AvgInactivePow");
			_nofActiveChannel = base.DataDictionary.SafeGet<IIntParameter>("NofActiveChannel");
			_iAvgActivePow = base.DataDictionary.SafeGet<IDoubleParameter>("IAvgActivePow");
			_iMaxInActivePow = base.DataDictionary.SafeGet<IDoubleParameter>("IMaxInActivePow");
			_qAvgActivePow = base.DataDictionary.SafeGet<IDoubleParameter>("QAvgActivePow");
			_qMaxInActivePow = base.DataDictionary.SafeGet<IDoubleParameter>("QMaxInActivePow");
			_outPreambleLength = base.DataDictionary.SafeGet<IIntParameter>("OutPreambleLength");
			_macIndex = base.DataDictionary.SafeGet<IIntParameter>("MacIndex");
			_minActivePow = base.DataDictionary.SafeGet<IDoubleParameter>("MinActivePow");
			_iMaxActivePow = base.DataDictionary.SafeGet<IDoubleParameter>("IMaxActivePow");
			_iMinActivePow = base.DataDictionary.SafeGet<IDoubleParameter>("IMinActivePow");
			_qMaxActivePow = base.DataDictionary.SafeGet<IDoubleParameter>("QMaxActivePow");
			_qMinActivePow = base.DataDictionary.SafeGet<IDoubleParameter>("QMinActivePow");
			_firstSlotNum = base.DataDictionary.SafeGet<IIntParameter>("FirstSlotNum");
			_outDataModScheme = base.DataDictionary.SafeGet<IIntParameter>("OutDataModScheme");
			_frameOffset = base.DataDictionary.SafeGet<IIntParameter>("FrameOffset");

			//add DataSource
			_dataSource = base.DataDictionary.SafeGet<IEnumParameter>("DataSource");
			// The microwave path and BBIQ range factories are added last; the range factory uses
			// the tag "CDP".
			sfm.Add(new MicrowavePathStateFactory(base.DataDictionary), true);
			sfm.Add(new BBIQRangeParamFactory(_dataDictionary, false, "CDP"), true);

			// Created here, outside the dictionary, so it is not saved or recalled; only the
			// presetting handlers change it.
			_isPresetting = new BooleanParameter() { Value = false };

			// Disposing the manager does not release the parameters; the fields fetched above keep
			// their references.
			sfm.Dispose();
		}

		/// <summary>
		/// Fetches the scale parameters for the chip power trace, two slot power traces, four code
		/// domain power traces and the code domain error trace by concatenating a scale kind with a
		/// trace name. Reference position lookups are made but not kept in fields.
		/// </summary>
		private void InitializeDisplayParameters()
		{
			this._viewSwitch = base.DataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
			this._viewSwitchNum = base.DataDictionary.SafeGet<IIntParameter>("ViewSwitchNum");

			this._yScaleDivChipPower = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleDiv + NameStringDisplay.ChipPower);
			this._yScaleDivSlotPower1 = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleDiv + NameStringDisplay.SlotPower1);
			this._yScaleDivSlotPower2 = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleDiv + NameStringDisplay.SlotPower2);
			this._yScaleRefChipPower = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleRef + NameStringDisplay.ChipPower);
			this._yScaleRefSlotPower1 = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleRef + NameStringDisplay.SlotPower1);
			this._yScaleRefSlotPower2 = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleRef + NameStringDisplay.SlotPower2);
			base.DataDictionary.SafeGet<IEnumParameter>(NameStringDisplay.YScaleRefPos + NameStringDisplay.ChipPower);
			base.DataDictionary.SafeGet<IEnumParameter>(NameStringDisplay.YScaleRefPos + NameStringDisplay.SlotPower1);
			base.DataDictionary.SafeGet<IEnumParameter>(NameStringDisplay.YScaleRefPos + NameStringDisplay.SlotPower2);
			this._yScaleAutoChipPower = base.DataDictionary.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAuto + NameStringDisplay.ChipPower);
			this._yScaleAutoSlotPower1 = base.DataDictionary.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAuto + NameStringDisplay.SlotPower1);
			this._yScaleAutoSlotPower2 = base.DataDictionary.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAuto + NameStringDisplay.SlotPower2);
			this._yScaleDivCodeDomainPower1 = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower1);
			this._yScaleDivCodeDomainPower2 = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower2);
			this._yScaleDivCodeDomainPower3 = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower3);
			this._yScaleDivCodeDomainPower4 = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainPower4);
			this._yScaleDivCodeDomainError = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleDiv + NameStringDisplay.CodeDomainError);
			this._yScaleRefCodeDomainPower1 = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower1);
			this._yScaleRefCodeDomainPower2 = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower2);
			this._yScaleRefCodeDomainPower3 = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower3);
			this._yScaleRefCodeDomainPower4 = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainPower4);
			this._yScaleRefCodeDomainError = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.YScaleRef + NameStringDisplay.CodeDomainError);
			this._yScaleAutoCodeDomainPower1 = base.DataDictionary.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainPower1);
			this._yScaleAutoCodeDomainPower2 = base.DataDictionary.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainPower2);
			this._yScaleAutoCodeDomainPower3 = base.DataDictionary.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainPower3);
			this._yScaleAutoCodeDomainPower4 = base.DataDictionary.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainPower4);
			this._yScaleAutoCodeDomainError = base.DataDictionary.SafeGet<IBooleanParameter>(NameStringDisplay.YScaleAuto + NameStringDisplay.CodeDomainError);
			base.DataDictionary.SafeGet<IEnumParameter>(NameStringDisplay.YScaleRefPos + NameStringDisplay.CodeDomainPower1);
			base.DataDictionary.SafeGet<IEnumParameter>(NameStringDisplay.YScaleRefPos + NameStringDisplay.CodeDomainPower2);
			base.DataDictionary.SafeGet<IEnumParameter>(NameStringDisplay.YScaleRefPos + NameStringDisplay.CodeDomainPower3);
			base.DataDictionary.SafeGet<IEnumParameter>(NameStringDisplay.YScaleRefPos + NameStringDisplay.CodeDomainPower4);
			base.DataDictionary.SafeGet<IEnumParameter>(NameStringDisplay.YScaleRefPos + NameStringDisplay.CodeDomainError);

			this._xScaleDivChipPower = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.XScaleDiv + NameStringDisplay.ChipPower);
			this._xScaleDivSlotPower1 = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.XScaleDiv + NameStringDisplay.SlotPower1);
			this._xScaleDivSlotPower2 = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.XScaleDiv + NameStringDisplay.SlotPower2);
			this._xScaleRefChipPower = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.XScaleRef + NameStringDisplay.ChipPower);
			this._xScaleRefSlotPower1 = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.XScaleRef + NameStringDisplay.SlotPower1);
			this._xScaleRefSlotPower2 = base.DataDictionary.SafeGet<IDoubleParameter>(NameStringDisplay.XScaleRef + NameStringDisplay.SlotPower2);
			base.DataDictionary.SafeGet<IEnumParameter>(NameStringDisplay.XScaleRefPos + NameStringDisplay.ChipPower);
			base.DataDictionary.SafeGet<IEnumParameter>(NameStringDisplay.XScaleRefPos + NameStringDisplay.SlotPower1);
			base.DataDictionary.SafeGet<IEnumParameter>(NameStringDisplay.XScaleRefPos + NameStringDisplay.SlotPower2);
			this._xScaleAutoChipPower = base.DataDictionary.SafeGet<IBooleanParameter>(NameStringDisplay.XScaleAuto + NameStringDisplay.ChipPower);
			this._xScaleAutoSlotPower1 = base.DataDictionary.SafeGet<IBooleanParameter>(NameStringDisplay.XScaleAuto + NameStringDisplay.SlotPower1);
			this._xScaleAutoSlotPower2 = base.DataDictionary.SafeGet<IBooleanParameter>(NameStringDisplay.XScaleAuto + NameStringDisplay.SlotPower2);
		}

		/// <summary>
		/// Makes the base set point count and counter parameters saved and recalled and exposed as
		/// SCPI command and query, and assigns their keys.
		/// </summary>
		private void ConnectWithScpiAndSaveRecall()
		{
			this._numSetPoints.SaveRecallType = SaveRecallType.Yes;
			this.ScpiExtender.SetScpiCommand(_numSetPoints);
			this.ScpiExtender.SetScpiQuery(_numSetPoints);
			this._numSetPoints.Key = "Number of Set Points";

			this._setPointCounter.SaveRecallType = SaveRecallType.Yes;
			this.ScpiExtender.SetScpiCommand(_setPointCounter);
			this.ScpiExtender.SetScpiQuery(_setPointCounter);
			this._setPointCounter.Key = "Set Point Counter";
		}

		/// <summary>
		/// Copies the current post-processing parameter values into _postProcessParamGroup. It is
		/// called after OnSetup and preset, and inside the OnProcessResults loop, so the group
		/// always describes what was last sent to the MAC.
		/// </summary>
		private void TakeSnapShotPostprocessParamGroup()
		{
			this._postProcessParamGroup.MeasType.Value = this._measType.Value;
			this._postProcessParamGroup.ChanType.Value = this._chanType.Value;
			this._postProcessParamGroup.WalshCodeNum.Value = this._walshCodeNum.Value;
			this._postProcessParamGroup.IQBranch.Value = this._iqBranch.Value;
			this._postProcessParamGroup.MeasInterval.Value = this._measInterval.Value;
			this._postProcessParamGroup.MeasOffset.Value = this._measOffset.Value;
			this._postProcessParamGroup.PNOffset.Value = this._pnOffset.Value;
			this._postProcessParamGroup.SyncStartSlot.Value = this._syncStartSlot.Value;
			this._postProcessParamGroup.DataModScheme.Value = this._dataModScheme.Value;
			this._postProcessParamGroup.PreambleLength.Value = this._preambleLength.Value;
			this._postProcessParamGroup.ActiveDataChannel.Value = this._activeDataChannel.Value;
			this._postProcessParamGroup.CaptureInterval.Value = this._captureInterval.Value;
			this._postProcessParamGroup.DemodBitsTriState.Value = this._demodBitsTriState.Value;
			this._postProcessParamGroup.Spcetrum.Value = this._spectrum.Value;
			this._postProcessParamGroup.ActiveSetThreshold.Value = this._activeSetThreshold.Value;
			this._postProcessParamGroup.FilterAlpha.Value = this._filterAlpha.Value;
			this._postProcessParamGroup.ChipRate.Value = this._chipRate.Value;
			this._postProcessParamGroup.IFGainAuto.Value = this._ifGainAuto.Value;
			this._postProcessParamGroup.IFGainState.Value = this._ifGainState.Value;
			this._postProcessParamGroup.SyncStartFlag.Value = this._syncStartFlag.Value;
			this._postProcessParamGroup.PreambleSetFlag.Value = this._preambleSetFlag.Value;
			this._postProcessParamGroup.ActiveSetFlag.Value = this._activeSetFlag.Value;
			this._postProcessParamGroup.IQCombined.Value = this._iqCombined.Value;
			this._postProcessParamGroup.CodeOrder.Value = this._codeOrder.Value;
			this._postProcessParamGroup.SubType.Value = this._subType.Value;
			this._postProcessParamGroup.MacPos.Value = this._macPosition.Value;
		}
		/// <summary>
		/// Returns false on the first field that differs from the snapshot. CaptureInterval and
		/// SyncStartFlag are compared too, although they normally restart the measurement instead
		/// of reprocessing it.
		/// </summary>
		private bool IsPostprocessParamGroupConsistent()
		{
			if ((MeasResultsType)this._measType.Value != (MeasResultsType)this._postProcessParamGroup.MeasType.Value)
			{
				return false;
			}
			if ((BurstType)this._chanType.Value != (BurstType)this._postProcessParamGroup.ChanType.Value)
			{
				return false;
			}
			if (this._walshCodeNum.Value != this._postProcessParamGroup.WalshCodeNum.Value)
			{
				return false;
			}
			if ((IQBranch)this._iqBranch.Value != (IQBranch)this._postProcessParamGroup.IQBranch.Value)
			{
				return false;
			}
			if (this._measInterval.Value != this._postProcessParamGroup.MeasInterval.Value)
			{
				return false;
			}
			if (this._measOffset.Value != this._postProcessParamGroup.MeasOffset.Value)
			{
				return false;
			}

			if (this._syncStartSlot.Value != this._postProcessParamGroup.SyncStartSlot.Value)
			{
				return false;
			}
			if ((DataModSchemeType)this._dataModScheme.Value != (DataModSchemeType)this._postProcessParamGroup.DataModScheme.Value)
			{
				return false;
			}
			if (this._preambleLength.Value != this._postProcessParamGroup.PreambleLength.Value)
			{
				return false;
			}
			if ((ActiveDataChannel)this._activeDataChannel.Value != (ActiveDataChannel)this._postProcessParamGroup.ActiveDataChannel.Value)
			{
				return false;
			}
			if (this._captureInterval.Value != this._postProcessParamGroup.CaptureInterval.Value)
			{
				return false;
			}
			if (this._demodBitsTriState.Value != this._postProcessParamGroup.DemodBitsTriState.Value)
			{
				return false;
			}
			if ((Spectrum)this._spectrum.Value != (Spectrum)this._postProcessParamGroup.Spcetrum.Value)
			{
				return false;
			}
			// Double-valued parameters are compared after rounding to float, so differences below
			// single precision count as equal: 1228800.0 and 1228800.01 both round to 1228800f and
			// match.
			if ((float) (double)this._activeSetThreshold.Value != (float) (double)this._postProcessParamGroup.ActiveSetThreshold.Value)
			{
				return false;
			}
			if ((float)(double)this._filterAlpha.Value != (float)(double)this._postProcessParamGroup.FilterAlpha.Value)
			{
				return false;
			}
			if ((float)(double)this._chipRate.Value != (float)(double)this._postProcessParamGroup.ChipRate.Value)
			{
				return false;
			}
			if (this._ifGainAuto.Value != this._postProcessParamGroup.IFGainAuto.Value)
			{
				return false;
			}
			if (this._ifGainState.Value != this._postProcessParamGroup.IFGainState.Value)
			{
				return false;
			}
			if (this._syncStartFlag.Value != this._postProcessParamGroup.SyncStartFlag.Value)
			{
				return false;
			}
			if (this._preambleSetFlag.Value != this._postProcessParamGroup.PreambleSetFlag.Value)
			{
				return false;
			}
			if (this._activeSetFlag.Value != this._postProcessParamGroup.ActiveSetFlag.Value)
			{
				return false;
			}
			if (this._iqCombined.Value != this._postProcessParamGroup.IQCombined.Value)
			{
				return false;
			}
			if ((CodeOrder)this._codeOrder.Value != (CodeOrder)this._postProcessParamGroup.CodeOrder.Value)
			{
				return false;
			}
			if ((CodeOrder)this._subType.Value != (CodeOrder)this._postProcessParamGroup.SubType.Value)
			{
				return false;
			}
			if (this._pnOffset.Value != this._postProcessParamGroup.PNOffset.Value)
			{
				return false;
			}
			if ((int)this._macPosition.Value != (int)this._postProcessParamGroup.MacPos.Value)
			{
				return false;
			}
            
			return true;
		}

		/// <summary>
		/// Copies the MAC's last IQ acquisition into the application capture buffer while the
		/// measurement is paused, then raises CaptureBufferDepInfoOnChangedEvent so dependents
		/// refresh. The early returns on missing table entries or a zero sample interval skip both
		/// the event and Resume.
		/// </summary>
		public void StoreRawdataToCaptureBuffer()
		{
		   base.Pause();
			((IIQCaptureApplication)this.ParentApplication).IQDataTable = ((FwdDemodMacBase)_macMeas).IqAcquisitionTable;	
			if (((FwdDemodMacBase)_macMeas).IqAcquisitionTable["DataFloat"] == null || ((FwdDemodMacBase)_macMeas).IqAcquisitionTable["ActualAcquisitionPoints"] == null
				|| ((FwdDemodMacBase)_macMeas).IqAcquisitionTable["SampleInterval"] == null)
			{
				return;
			}
			double SampleInterval = (double)((FwdDemodMacBase)_macMeas).IqAcquisitionTable["SampleInterval"];
			// A zero interval would make the sample rate infinite, so the copy stops here;
			// otherwise the rate is 1 / interval, e.g. 1e-7 s gives 10 MHz.
			if (SampleInterval == 0)
			{
				return;
			}  
			//update sampleRate value
			_sampleRate.Value = 1.0F / SampleInterval;
			//update capturebuffer
			float[] dataFloat = ((FwdDemodMacBase)_macMeas).IqAcquisitionTable["DataFloat"] as float[];
			// Each acquisition point contributes two floats, so the buffer holds twice the point
			// count: 1000 points need at least 2000 floats.
			int lnActualAcquisitionPoint = (int)((FwdDemodMacBase)_macMeas).IqAcquisitionTable["ActualAcquisitionPoints"];

			if (dataFloat != null && dataFloat.Length >= lnActualAcquisitionPoint * 2)
			{
				// The capture buffer is created lazily at the needed size, then resized on each
				// call to the current acquisition length.
				if (((IIQCaptureApplication)ParentApplication).CaptureBuffer == null)
				{
					((IIQCaptureApplication)ParentApplication).CaptureBuffer = new SingleArray(lnActualAcquisitionPoint * 2);
				}
				((IIQCaptureApplication)ParentApplication).CaptureBuffer.Resize(lnActualAcquisitionPoint * 2);
				// Copies the interleaved floats from index 0 of both arrays, then the table's
				// DataFloat entry is pointed at the capture buffer instead of the MAC array.
				NativeArray.CopyFrom(((IIQCaptureApplication)ParentApplication).CaptureBuffer, dataFloat, 0, 0, lnActualAcquisitionPoint * 2);
				((IIQCaptureApplication)ParentApplication).IQDataTable["DataFloat"] = ((IIQCaptureApplication)ParentApplication).CaptureBuffer;
			}

            // Subscribers are notified even when the float data was too short to copy, as long as
            // the table entries were present.
            if (CaptureBufferDepInfoOnChangedEvent != null)
			{
				CaptureBufferDepInfoOnChangedEvent(this, null);
			}

		  // Resume pairs with the Pause above; it is reached only when no early return was taken.
		  base.Resume();
		}

		/// <summary>
		/// Builds the read and fetch helper for NUM_OF_MEAS_TRACES traces with
		/// UpdateMeasReadFetchData as the list provider.
		/// </summary>
		private void CreateMeasReadFetch()
		{
			_measReadFetch = new CdpMeasReadFetch(base.ScpiName, "BTS", NUM_OF_MEAS_TRACES, true, new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));

			var macMeasReadFetch = _measReadFetch as CdpMeasReadFetch;
			// The query aliases are routed to the measure, read and fetch commands of this
			// measurement.
			macMeasReadFetch.OnMeasureQueryAlias += this.MeasCommand;
			macMeasReadFetch.OnReadQueryAlias += this.ReadCommand;
			macMeasReadFetch.OnFetchQueryAlias += this.FetchCommand;
		}
		/// <summary>
		///  NOTE:These numbers should all match those assigned as trace constants above.
		/// </summary>
		/// <param name="commandType"></param>
		/// <param name="index"></param>
		/// <param name="xMagnifier"></param>
		/// <param name="isComplex"></param>
		/// <returns></returns>
		protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index,
													  out double xMagnifier, out bool isComplex)
		{
			// The magnifier and complex flag are computed for any index, even ones rejected below.
			xMagnifier = this.GetXMagnifierOfTrace(index);
			isComplex = this.IsComplexTrace(index);
			
			// Valid indices are 0 to 18.
			bool isOkay = ((index >= 0) && (index < NUM_OF_MEAS_TRACES));

			bool isScalarResults = (index == CDM_VRES_SCALAR_RESULTS);
			bool isScalarResultsOrTraceData = isScalarResults || (index == CDM_VRES_IQ_TRACE_DATA);
			// CALCulate supports only the scalar results trace, while READ supports the scalar
			// results and raw IQ traces; e.g. index 2 with ReadTrace returns false.
			isOkay &= ((commandType == CalcDataCommandType.CalculateTrace) && isScalarResults)
				|| ((commandType == CalcDataCommandType.ReadTrace) && isScalarResultsOrTraceData);

			return isOkay;
		}

		/// <summary>
		/// The raw IQ trace is scaled by 1 / SampleTime, e.g. a 1e-7 s sample time gives 1e7; every
		/// other trace uses 1.
		/// </summary>
		protected virtual double GetXMagnifierOfTrace(int index)
		{
			switch (index)
			{
				case CDM_VRES_IQ_TRACE_DATA:
					return 1.0 / this._macMeas.SampleTime;
				default:
					return 1.0;
			}
		}

		protected virtual bool IsComplexTrace(int index)
		{
			switch (index)
			{
				case CDM_VRES_IQ_TRACE_DATA:
					return true;
				case CDM_VRES_SCALAR_RESULTS:
					return false;
				case CDM_VRES_CODE_DOMAIN_POWER:
					return IsIqCombined() ? false : true;
				case CDM_VRES_SYMBLE_RATE:
					return IsIqCombined() ? false : true;
				case CDM_VRES_ACTIVE_STATUS:
					return IsIqCombined() ? false : true;
				case CDM_VRES_IQ_SYMBLE_TRACE:
					return true;
				case CDM_VRES_CHIP_POWER:
					return false;
				case CDM_VRES_SLOT_POWER:
					return false;
				case CDM_VRES_CODE_DOMAIN_ERR:
					return IsIqCombined() ? false : true;
				case CDM_VRES_CODE_CHANNEL_BITS:
					return false;
				case CDM_VRES_MULTI_BITS:
					return false;
				case CDM_VRES_MODULATION_SCHEME:
					return false;
				case CDM_VRES_SLOT_CHAN_START_POINT:
					return false;
				case CDM_VRES_SLOT_CHAN_BITS_LEHGTH:
					return false;
				case CDM_VRES_SLOT_MULTI_START_POINT:
					return false;
				case CDM_VRES_SLOT_MULTI_BITS_LENGTH:
					return false;
				case CDM_VRES_PREAMBLE_LENGTH:
					return false;
				case CDM_VRES_MAC_INDEX:
					return false;
				case CDM_VRES_CHAN_TYPE:
					return false;
				default:
					return false;
			}
		}

		/// <summary>
		/// Forwards the diagnostic data source location, type and simulation type to the MAC
		/// measurement and to the IQ acquisition engine, then restarts so the next acquisition uses
		/// the new source.
		/// </summary>
		private void DiagDataAcqParamGroupUpdateDiagAcqData(object sender, EventArgs e)
		{
			DiagAcqEventArgs physicsSource = e as DiagAcqEventArgs;
			_macMeas.DataSourceLocationType = physicsSource.PhysicsSourceLocationType;
			_macMeas.DataSourceLocation = physicsSource.PhysicsSourceLocation;
			_macMeas.DataSourceSimulationType = physicsSource.SimulationType;

			// The acquisition engine can be null when its creation failed, so only the MAC
			// measurement is updated then.
			if (_commonIqAcq != null)
			{
				_commonIqAcq.Variables["DataSourceLocation"].Value = physicsSource.PhysicsSourceLocation;
				_commonIqAcq.Variables["DataSourceLocationType"].Value = physicsSource.PhysicsSourceLocationType;
				_commonIqAcq.Variables["DataSourceSimulationType"].Value = physicsSource.SimulationType;
			}

			AbortAndRestart();
		}

		/// <summary>
		/// Initialize dependency resolver
		/// </summary>
		private void InitDependencyResolver()
		{
			// Builds the dependency graph while the data object lock is in use. Each dependency
			// info is added once, TracingOff is called, and Init must be the final call. It runs
			// from InitializeDataObjectHandlers during construction.
			DependencyResolver.StateLock = DataObject.SyncRoot;

			IIQCaptureApplication iqApp = this.ParentApplication as IIQCaptureApplication;

			//add RF tune dependency info
			IFrequencyParameter dummySpan = new FrequencyParameter();
			// A detached span parameter satisfies CenterFreqIqMeasDepInfo, since this measurement
			// has no span of its own; it is excluded from save and recall.
			dummySpan.Key = "dummySpan";
			dummySpan.SaveRecallType = SaveRecallType.No;
			DependencyResolver.Add(new CenterFreqIqMeasDepInfo(_centerFreq, this._centerFreqStep, dummySpan));

			DependencyResolver.Add(new InfoBwDepInfo(_infoBw, _centerFreq));

			DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
			DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));

			//add IF automation dependency info
			DependencyResolver.Add(new IfGainAutoManDepInfo(_ifGainAuto));
			DependencyResolver.Add(new IfGainStateDepInfo(_ifGainState, _ifGainAuto, DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten"), _internalPreamp, _centerFreq, _infoBw));

			DependencyResolver.Add(new ViewEnumDepInfo(_viewSwitch, _viewSwitchNum));
			DependencyResolver.Add(new ViewNumDepInfo(_viewSwitchNum, _viewSwitch));

			// The type lists passed here and to the attenuation helpers name dependency infos this
			// one is ordered after.
			_dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, _infoBw, new[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo) }));

			DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
			DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
			DependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary)); // Cannot be called from PrepareResources
			// Adds attenuation dependency infos. The two type lists name the infos the mechanical
			// and electrical attenuation steps follow.
			AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver, _infoBw,
				new[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo), typeof(InternalPreampOnOffDepInfo) },
				new[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo), typeof(ElecAttenOnDepInfo) });
			AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, this._infoBw);
			AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

			// Front end gain dependencies are added only when the hardware reports front end gain
			// support.
			if (Utils.IoUtils.FeGainAvailable())
			{
				FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);
				FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, DependencyResolver, this);
			}

			// Mode-wide EV-DO dependencies are added through the shared helper, followed by the
			// preamble length dependency.
			CDMA1XEVDO_Mode_DepInfo_Helper.AddModeDependencyInfo(DependencyResolver, this.DataDictionary, this, false);
			DependencyResolver.Add(new PreambleLengthDepInfo(DataDictionary));

			//Y auto scaling	          
			this.DependencyResolver.Add(new YAutoScalingChipPowDepInfo(this._yScaleAutoChipPower, this.DataDictionary, this._isPresetting));
			// Each displayed trace gets three Y scale infos: auto, per division and reference. The
			// auto infos also receive _isPresetting so they can tell preset from user changes.
			this.DependencyResolver.Add(new YScaleDivChipPowDepInfo(this._yScaleDivChipPower));
			this.DependencyResolver.Add(new YScaleRefChipPowDepInfo(this._yScaleRefChipPower));
			this.DependencyResolver.Add(new YAutoScalingSlotPow1DepInfo(this._yScaleAutoSlotPower1, this.DataDictionary, this._isPresetting));
			this.DependencyResolver.Add(new YScaleDivSlotPow1DepInfo(this._yScaleDivSlotPower1));
			this.DependencyResolver.Add(new YScaleRefSlotPow1DepInfo(this._yScaleRefSlotPower1));
			this.DependencyResolver.Add(new YAutoScalingSlotPow2DepInfo(this._yScaleAutoSlotPower2, this.DataDictionary, this._isPresetting));
			this.DependencyResolver.Add(new YScaleDivSlotPow2DepInfo(this._yScaleDivSlotPower2));
			this.DependencyResolver.Add(new YScaleRefSlotPow2DepInfo(this._yScaleRefSlotPower2));
			this.DependencyResolver.Add(new YAutoScalingCDP1DepInfo(this._yScaleAutoCodeDomainPower1, this.DataDictionary, this._isPresetting));
			this.DependencyResolver.Add(new YScaleDivCDP1DepInfo(this._yScaleDivCodeDomainPower1));
			this.DependencyResolver.Add(new YScaleRefCDP1DepInfo(this._yScaleRefCodeDomainPower1));
			this.DependencyResolver.Add(new YAutoScalingCDP2DepInfo(this._yScaleAutoCodeDomainPower2, this.DataDictionary, this._isPresetting));
			this.DependencyResolver.Add(new YScaleDivCDP2DepInfo(this._yScaleDivCodeDomainPower2));
			this.DependencyResolver.Add(new YScaleRefCDP2DepInfo(this._yScaleRefCodeDomainPower2));
			this.DependencyResolver.Add(new YAutoScalingCDP3DepInfo(this._yScaleAutoCodeDomainPower3, this.DataDictionary, this._isPresetting));
			this.DependencyResolver.Add(new YScaleDivCDP3DepInfo(this._yScaleDivCodeDomainPower3));
			this.DependencyResolver.Add(new YScaleRefCDP3DepInfo(this._yScaleRefCodeDomainPower3));
			this.DependencyResolver.Add(new YAutoScalingCDP4DepInfo(this._yScaleAutoCodeDomainPower4, this.DataDictionary, this._isPresetting));
			this.DependencyResolver.Add(new YScaleDivCDP4DepInfo(this._yScaleDivCodeDomainPower4));
			this.DependencyResolver.Add(new YScaleRefCDP4DepInfo(this._yScaleRefCodeDomainPower4));
			this.DependencyResolver.Add(new YAutoScalingCDEDepInfo(this._yScaleAutoCodeDomainError, this.DataDictionary, this._isPresetting));
			this.DependencyResolver.Add(new YScaleDivCDEDepInfo(this._yScaleDivCodeDomainError));
			this.DependencyResolver.Add(new YScaleRefCDEDepInfo(this._yScaleRefCodeDomainError));

			// X scale infos exist only for the chip power and two slot power traces, since code
			// domain traces have no X scale parameters here.
			this.DependencyResolver.Add(new XScaleAutoChipPowerDepInfo(this._xScaleAutoChipPower, this.DataDictionary,this. _isPresetting));
			this.DependencyResolver.Add(new XScaleDivChipPowerDepInfo(this._xScaleDivChipPower));
			this.DependencyResolver.Add(new XScaleRefChipPowerDepInfo(this._xScaleRefChipPower));
			this.DependencyResolver.Add(new XScaleAutoSlotPower1DepInfo(this._xScaleAutoSlotPower1, this.DataDictionary, this._isPresetting));
			this.DependencyResolver.Add(new XScaleDivSlotPower1DepInfo(this._xScaleDivSlotPower1));
			this.DependencyResolver.Add(new XScaleRefSlotPower1DepInfo(this._xScaleRefSlotPower1));
			this.DependencyResolver.Add(new XScaleAutoSlotPower2DepInfo(this._xScaleAutoSlotPower2, this.DataDictionary, this._isPresetting));
			this.DependencyResolver.Add(new XScaleDivSlotPower2DepInfo(this._xScaleDivSlotPower2));
			this.DependencyResolver.Add(new XScaleRefSlotPower2DepInfo(this._xScaleRefSlotPower2));

			//add Marker Depinfo			
			this._dependencyResolver.Add(new ResultTraceDepInfo(this._traceArray));
			// Marker infos share the marker arrays and _traceArray. Several also take _iqCombined
			// because marker X positions use half steps in non-combined code domain traces.
			this._dependencyResolver.Add(new MarkerCouplingDepInfo(this._markerAbsXArray, this._markerStateArray, this._markerCoupling));
			this._dependencyResolver.Add(new FakeMarkerTraceArrayDepInfo(this._markerTrace, this._fakeMarkerTraceArray, this._markerXArray, this._iqCombined));
			this._dependencyResolver.Add(new MarkerTraceArrayDepInfo(this._fakeMarkerTraceArray));
			this._dependencyResolver.Add(new MarkerStateArrayDepInfo(this._markerStateArray, this._markerYArray, this._markerXIndexArray, this._markerType));
			this._dependencyResolver.Add(new IsAnyMarkerOnDepInfo(this._isAnyMarkerOn, this._markerStateArray));
			this._dependencyResolver.Add(new CdpMarkerYDepInfo(this._traceArray, this._markerYArray, this._markerAbsXArray, this._fakeMarkerTraceArray, this._markerStateArray, this._markerType, this._markerRefArray, this._isMarkerFctnOnArray, this._isAnyMarkerOn, this._fakeCenterFreq, this._fakeSpan, this._iqCombined));
			this._dependencyResolver.Add(new CdpMarkerTypeArrayDepInfo(this._markerType, this._markerAbsXArray, this._markerXArray, this._markerRefArray, this._markerStateArray, this._markerCoupling, this._fakeCenterFreq, this._markerTrace));
			this._dependencyResolver.Add(new CdpMarkerAbsXArrayDepInfo(this._markerAbsXArray, this._markerXArray, this._markerXIndexArray, this._markerStateArray, this._fakeMarkerTraceArray, this._markerType, this._traceArray, this._markerRefArray, this._fakeCenterFreq, this._fakeSpan, this._iqCombined));
			this._dependencyResolver.Add(new MarkerRelXArrayDepInfo(this._markerXArray, this._markerAbsXArray, this._markerType, this._markerRefArray));
			this._dependencyResolver.Add(new MarkerRelAbsResolveDepInfo(this._markerAbsXArray, this._markerXArray, this._markerType, this._markerRefArray));
			this._dependencyResolver.Add(new CdpMarkerXIndexArrayDepInfo(this._markerXIndexArray, this._markerAbsXArray, this._markerStateArray, this._fakeMarkerTraceArray, this._traceArray, this._isAnyMarkerOn, this._fakeCenterFreq, this._fakeSpan, this._iqCombined));
			this._dependencyResolver.Add(new RelativeToArrayDepInfo(this._markerRefArray));
			this._dependencyResolver.Add(new MarkerInSymbolDepInfo(this._chanType, this._measInterval, this._markerInSymbol, this._fakeMarkerTraceArray));
			this._dependencyResolver.Add(new CdpMarkerStateArrayDepInfo(this._markerStateArray));
			this._dependencyResolver.Add(new CdpMarkerXArrayDepInfo(this._markerStateArray,this._markerXArray));
			this._dependencyResolver.Add(new DataSourceDepInfo(this._dataSource));
			this._dependencyResolver.Add(new CaptureBufferDepInfo(this));
			// Capture interval, measurement interval and measurement offset constrain each other
			// through these three infos, and the first also uses the data source, sample rate and
			// sync start flag.
			this._dependencyResolver.Add(new CaptureIntervalScpiDepInfo(this._captureInterval, this._measInterval, this._measOffset,_dataSource, iqApp, this._sampleRate, this._syncStartFlag));

			this._dependencyResolver.Add(new MeasIntervalDepInfo(this._measInterval, this._measOffset, this._captureInterval));
			this._dependencyResolver.Add(new MeasOffsetDepInfo(this._measInterval, this._measOffset, this._captureInterval));

			//low band switch temporary bypass strategy
			var stepsMightBeAffect = new Type[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFreqIqMeasDepInfo) };
			// Adds microwave path dependencies plus the low band switch bypass info, ordered after
			// the preamp and center frequency steps listed above.
			MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this,
				null,
				true,
				true,
				new LowBandSwitchBypassDepInfo(DataDictionary, stepsMightBeAffect));

			_dependencyResolver.Add(new AdcDitherStateDepInfo(DataDictionary));

			_dependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));

			_dependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));

			_dependencyResolver.Add(new IfBwDepInfo(DataDictionary));

			// BBIQ range infos and their abort-and-restart counterparts are added together.
			BBIQRangeParamFactory.AddBbiqRangeDepInfos(_dataDictionary, _dependencyResolver);
			BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(_dataDictionary, _dependencyResolver, this);

			// MeasRestarted
			DependencyResolver.Add(new MeasRestartedDepInfo(this));
			// Restart infos are added last, before tracing is turned off and the resolver is
			// initialized.
			DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, typeof(TriggerRestartDepInfo)));
			DependencyResolver.TracingOff();
			
			DependencyResolver.Init();
		}

		/// <summary>
		/// Creates the MAC demodulation measurement and the synchronous IQ acquisition engine for
		/// the given application and wires them to this measurement. It must run after construction
		/// and before PrepareResources or OnSetup, since those dereference _macMeas and
		/// _setupAssistant. It also adds the standard and, for IQ capture applications, capture
		/// buffer serializers.
		/// </summary>
		public void ConstructRelationWithMac(string appName)
		{
			// Both MAC objects come from the same factory instance and share the physics server
			// host name.
			var macFactory = MacMetaFactory.Create();
			var physicsserveraddr = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

			//constuct MAC process MAC communicate
			_macMeas = (Cdp1xEvdoDownlink)macFactory.CreateMeasurement("BriroDor.MAC.Cdp1xEvdoDownlink", appName, "MeasScience");
			// Completion notifications from the MAC drive OnMacCompleted, which signals the state
			// machine that the measurement is done.
			_macMeas.Completed += this.OnMacCompleted;

			// Fetched again here, since construction may have replaced or switched off the
			// reference.
			_isAutoRangingEnabled = base.DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");

			// Failure to obtain the acquisition engine is handled below by disabling auto ranging
			// instead of throwing.
			_commonIqAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", physicsserveraddr.HostName);

			if (_commonIqAcq != null)
			{
				_commonIqAcq.AddParentArrayManagerObserver(base.ArrayManagerObserver);

				// Power ranging replaces auto attenuation when RF input power ranging is
				// available; only one operator exists, matching the branch OnSetup takes.
				if (Utils.IoUtils.RFInputPowerRangingAvailable)
				{
					_autoPowerRangingMop = new AutoPowerRanging(_commonIqAcq, base.DataDictionary);
				}
				else
				{
					_autoAttenMop = new AutoAttenuator(_commonIqAcq, base.DataDictionary);
				}
			}
			else
			{
				// Without an acquisition engine neither operator exists, so auto ranging is forced
				// off.
				_isAutoRangingEnabled.Value = false;
			}

			_macMeas.PhysicsServerLocation = physicsserveraddr.HostName;
			this._macMeas.PlatformDatabase = this._dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			

			// The MAC is initialized only after its server location and platform database are set.
			_macMeas.Initialize(null);

			// The setup assistant wraps _macMeas and gets the RF input power range operation when
			// that feature is available.
			this._setupAssistant = new SetupAssistant(this, _macMeas);
			if (Utils.IoUtils.RFInputPowerRangingAvailable)
			{
				_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
			}
			// Both MAC objects report to the base array manager observer, which the copy segments
			// allocated in OnAllocateArraySegments also go through.
			_macMeas.AddParentArrayManagerObserver(base.ArrayManagerObserver);
			// The standard result serializer is registered here rather than in the constructor,
			// because it belongs with the MAC wiring.
			ConstructMeasResult();

			// The capture buffer serializer is added only for parent applications that support IQ
			// capture.
			if (this.ParentApplication as IIQCaptureApplication != null)
			{
				CaptureBufferSerializerBase captureBufferDataSerializer = new CaptureBufferSerializerBase(base.ParentApplication.ApplicationInfo.ScpiName,
																 (IIQCaptureApplication)this.ParentApplication,"DataFloat");
				base.DataSerializers.Add(DataContainerType.CaptureBuffer, (IDataSerializer)captureBufferDataSerializer);
			}
		}
		//define these dependencyList in an array which can prevent 
		//programmer's typo
		private void ConstructMeasResult()
		{
			// Keys of the parameters stored with results by CdpMeasResultSerializer. Each must
			// match a dictionary key exactly, e.g. "Spcetrum" as spelled in CreateStateFactories.
			string[] Parameters =  
						{"Radio Device","Hsdpa Enable","Center Frequency","TotalAtten","Electrical Atten Bypass","Electrical Atten"
						, "Electrical Atten Auto", "Electrical Atten State", "Mechanical Atten", "Mechanical Atten Auto"
						, "IFGain","IFGainAuto","Internal Preamp","Internal Preamp Band","Internal Preamp Mode" ,"PreampHighBandGainDb"
						, "PreampLowBandGainDb","TriggerSource","Video Trigger Delay","Video Trigger Delay State","Video Trigger Level"
						, "Video Trigger Slope","Line Trigger Delay","Line Trigger Delay State","Line Trigger Level","Line Trigger Slope"
						, "External1 Trigger Delay","External1 Trigger Delay State","External1 Trigger Level","External1 Trigger Slope","External2 Trigger Delay"
						, "External2 Trigger Delay State","External2 Trigger Level","External2 Trigger Slope","RFBurst Trigger Delay","RFBurst Trigger Delay State"
						, "RFBurst Trigger Level Abs","RFBurst Trigger Level Rel","RFBurst Trigger Level Type","RFBurst Trigger Slope","Periodic Timer Offset"
						, "Periodic Timer Period","Periodic Timer Sync Source","Periodic Timer Trigger Delay","Periodic Timer Trigger Delay State","Automatic Trigger Time"
						, "Automatic Trigger Time State","Trigger Holdoff","Trigger Holdoff State","Trigger Holdoff Type","MeasType"
						, "ChannelType","WalshCodeNum","IQBranch","MeasInterval","MeasOffset","PNOffset","SyncStartSlot"
						,"DataModScheme","PreambleLength","ActiveDataChannel","CaptureInterval","DemodBitsTriState","Spcetrum"
						,"MeasPreset","ActiveSetThreshold","FilterAlpha","ChipRate","IFGainAuto","IFGain","CodeDomainComposite"
						,"SyncStartFlag","PreambleSetFlag","ActiveSetFlag","SampleRate"};

			// The serializer gets SyncRoot so it reads results under the same lock
			// OnProcessResults holds while writing them.
			this._xsb = new CdpMeasResultSerializer(this.SyncRoot, Parameters, (DataDictionary)this.DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName, "CDPower");
			base.DataSerializers.Add(DataContainerType.Standard, _xsb);
		}

		/// <summary>
		/// Adds the display title after base initialization.
		/// </summary>
		protected override void Initialize()
		{			
			base.Initialize();

			_viewAdapter.InitializeDisplayTitle("Forward Link Code Domain", MeasurementViewAdapter.DisplayTitleScpi.NoForceOff);
		}

		/// <summary>
		/// Allocates Trace resources that need to be resized every time the
		/// Measurements sweep points change.
		/// Allocates Numeric resource that are dependent on sweep points.
		/// 
		/// Note: Measurements should only be allocate this way if they do NOT
		/// add RBW/VBW/Average count factors to the allocation size.  Measurements
		/// that add these factors should allocate this way in
		/// OnDetermineArraySizes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		protected override void OnAllocateArraySegments(object sender, EventArgs args)
		{
			// Reserves the maximum capacity each copy segment can need, then sets its length to
			// zero; later copies resize within that capacity. The sizes are: 1380256 for raw IQ,
			// 65536 * 2 = 131072 for chip power, 81920 * 4 = 327680 for multiplexed bits, 5120 * 4
			// = 20480 for channel bits, 256 for per-code vectors, and 32 for per-slot vectors.
			base.OnAllocateArraySegments(sender, args);
			//set values to max which depends on measurement settings 
			base.AllocSegment(_iqRawDataTrace_Copy, 1380256).Resize(0);
			base.AllocSegment(_iqSymbolVr_Copy, 8192).Resize(0);
			base.AllocSegment(_chipPowerVr_Copy, 65536 * 2).Resize(0);
			base.AllocSegment(_packedMuxDataDemodBitLis_Copy, 65536).Resize(0);
			base.AllocSegment(_muxDataDemodBitList_Copy, 81920 * 4).Resize(0);
			base.AllocSegment(_chanDataDemodBitList_Copy, 5120 * 4).Resize(0);
			base.AllocSegment(_codeDomainIQPowerVr_Copy, 256).Resize(0);
			base.AllocSegment(_symbolRateVr_Copy, 256).Resize(0);
			base.AllocSegment(_activeStateData_Copy, 256).Resize(0);
			base.AllocSegment(_codeDomainErrorVr_Copy, 256).Resize(0);
			base.AllocSegment(_symbolWidthVr_Copy, 256).Resize(0);

			// Packed channel bits need 16384 / 4 = 4096 entries.
			base.AllocSegment(_packedChanDataDemodBitLis_Copy, 16384 / 4).Resize(0);
			// Per-slot vectors hold one value per captured slot, so MAX_CAPTURE_INTERVAL bounds
			// them.
			base.AllocSegment(_channelType_Copy, MAX_CAPTURE_INTERVAL).Resize(0);
			base.AllocSegment(_slotPower_Copy, MAX_CAPTURE_INTERVAL).Resize(0);
			base.AllocSegment(_modFormatResult_Copy, MAX_CAPTURE_INTERVAL).Resize(0);
			base.AllocSegment(_preambleLengthTrace_Copy, MAX_CAPTURE_INTERVAL).Resize(0);
			base.AllocSegment(_macIndexTrace_Copy, MAX_CAPTURE_INTERVAL).Resize(0);
		}
		/// <summary>
		/// Fetches reference, input and trigger output parameters used as restart triggers, plus
		/// the external gain parameters, which may be null.
		/// </summary>
		private void InitializeRefs()
		{
			IDataDictionary dd = this.DataDictionary;
			this._refOscSrc = dd.SafeGet<IEnumParameter>("Reference Oscillator");
			this._refFreq = dd.SafeGet<IFrequencyParameter>("Ext. FreqRef");
			this._rfSignalInput = dd.SafeGet<IEnumParameter>("RF Signal Input");
			this._inputCoupling = dd.SafeGet<IEnumParameter>("Input Coupling");
			this._trigger1OutMode = dd.SafeGet<IEnumParameter>("Trig1Out");
			this._trigger1OutPolarity = dd.SafeGet<IEnumParameter>("Trig1OutPolarity");
			this._trigger2OutMode = dd.SafeGet<IEnumParameter>("Trig2Out");
			this._trigger2OutPolarity = dd.SafeGet<IEnumParameter>("Trig2OutPolarity");

			GetReferenceOfExtGains();
		}

		/// <summary>
		/// This method initializes all restart relationships between the associated
		/// data objects and their hardware settings exposed by this Measurement.
		/// </summary>
		private void InitializeDataObjectHandlers()
		{
			//add paths to produce logical meas restart
			this.RegisterWithRestartHandler(this._captureInterval);
			// Registered parameters restart the measurement logically on change, covering capture,
			// bandwidth, IF gain, preamp, preselector, sync start and center frequency settings.
			this.RegisterWithRestartHandler(this._infoBw);
			this.RegisterWithRestartHandler(this._ifGainState);
			this.RegisterWithRestartHandler(this._internalPreamp);
			this.RegisterWithRestartHandler(this._internalPreampBand);
			this.RegisterWithRestartHandler(this._preselAdjust);
			this.RegisterWithRestartHandler(this._syncStartSlot);
			this.RegisterWithRestartHandler(this._centerFreq);
			this.RegisterWithRestartHandler(this._syncStartFlag);
			this.RegisterWithRestartHandler(this._syncStartSlot);

			// Touching the optimize range setting forces a fresh auto attenuation through
			// OptAttenMinClipDataTouched.
			if (this._optAttenMinClip != null)
			{
				this._optAttenMinClip.DataTouched += this.OptAttenMinClipDataTouched;
			}

			// Attenuation, input, trigger output and reference oscillator changes all abort and
			// restart and mark markers dirty.
			AttenParamFactory.RestartAttenParameterValueChanged += AbortAndRestartMeas;
			AttenParamFactory.InitializeEvents(this);
			this._rfSignalInput.ValueChanged += AbortAndRestartMeas;
			this._inputCoupling.ValueChanged += AbortAndRestartMeas;
			this._trigger1OutMode.ValueChanged += AbortAndRestartMeas;
			this._trigger1OutPolarity.ValueChanged += AbortAndRestartMeas;
			this._trigger2OutMode.ValueChanged += AbortAndRestartMeas;
			this._trigger2OutPolarity.ValueChanged += AbortAndRestartMeas;
			this._refOscSrc.ValueChanged += AbortAndRestartMeas;
			// The data source is registered as a restart trigger, so switching between live and
			// capture buffer reacquires data.
			this.RegisterWithRestartHandler(this._dataSource);

			// External gain handlers are attached only when the selection parameter exists.
			InitializeExtGainEvents();
			this._refFreq.ValueChanged += AbortAndRestartMeas;

			// Frequency change events are subscribed for center frequency and information
			// bandwidth.
			SubscribeToFrequencyChangeEvents(this._centerFreq, this._infoBw);
			
			// The center frequency step provider captures the step value at this moment; later
			// step changes do not update this provider.
			this._centerFreq.StepProvider = new ConstantStepProvider(this._centerFreqStep.Value);

			// The dependency resolver is built last, after all fields and events are in place.
			InitDependencyResolver();
		}

		/// <summary>
		/// Prepares one acquisition. It warns if the radio device is in network mode, arms the
		/// restarted-cycle flag, sets output ports, and picks auto attenuation, held peak power, or
		/// power ranging by front end gain mode. It then pushes all parameters to the MAC, runs the
		/// setup assistant and MAC setup, and snapshots the post-processing parameters so
		/// OnProcessResults starts consistent.
		/// </summary>
		protected override void OnSetup()
		{
			IEnumParameter<RadioDevice> radioDevice = base.DataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
			// The settings conflict message is only posted; setup continues.
			if (radioDevice.Value == RadioDevice.Network && _messageService != null)
			{
				_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
					ApplicationResourceHelper.GetResourceManager(CommonResources.STANDARD_NOT_SAVED),
					CommonResources.STANDARD_NOT_SAVED);
			}


			// The first OnProcessResults after this setup raises RestartedDepInfoOnChangedEvent.
			this._isRestartedCycle = true;

			// Input and output settings go to the MAC before ranging, so ranging sees the current
			// ports.
			InputOutputUtility.SetOutputValues(_dataDictionary, this._macMeas);
			
			// Auto runs auto attenuation, which also sets trigger parameters; Manual reuses
			// _peakPowerHolder; any other mode runs power ranging when available and then sets
			// trigger parameters from the possibly updated holder.
			if ((ManualAutoOff) this._feGainMode.Value == ManualAutoOff.Auto)
			{
				AutoAtten();
			}
			else if ((ManualAutoOff)this._feGainMode.Value == ManualAutoOff.Manual)
			{
				TriggerUtils.SetMacParameters(this._macMeas, this._dataDictionary, this._peakPowerHolder.Value);
			}
			else
			{
				if (Utils.IoUtils.RFInputPowerRangingAvailable)
				{
					AutoPowerRanging();
				}
				TriggerUtils.SetMacParameters(this._macMeas, this._dataDictionary, this._peakPowerHolder.Value);
			}

			// Full parameter transfer, ending with a MAC setup call of its own.
			SetupParametersToMac();

			//this is the default setting.
			this._macMeas.DemodExecutionMode = DemodExecutionMode.InitializeDemodMacSettingAndMakeCompleteTrace;

			// The setup assistant runs after parameters are set, then the MAC is set up again so
			// the assistant's changes take effect.
			this._setupAssistant.Run();
			this._macMeas.Setup();

			// The snapshot must follow the transfer; otherwise OnProcessResults would redo the
			// transfer and reanalyze needlessly.
			TakeSnapShotPostprocessParamGroup();
		}

		/// <summary>
		/// In order to decouple relationship between GUI data and mac measurement ,we seperate the parameters from setup,
		/// so this function provide a general parameter provider interface for GUI data with MAC data .
		/// </summary>
		private void SetupParametersToMac()
		{
			// Pushes every dictionary setting the MAC needs: data source, RF path, IF,
			// attenuation, preamp, demodulation controls, burst selection, sub type and BBIQ
			// ranges, then calls MAC setup. OnProcessResults also calls it under the data object
			// lock when post-processing parameters changed, so it must not depend on acquisition
			// state.
			this._macMeas.DataSource = GetDataSourceTypeValue((DataSourceSoapp)this._dataSource.Value);
			// The capture buffer and its sampling frequency are used only when capture buffer is
			// selected and both the buffer and a SampleInterval exist; otherwise the MAC keeps its
			// previous values.
			if ((DataSourceSoapp)this._dataSource.Value == DataSourceSoapp.CaptureBuffer && ((IIQCaptureApplication)ParentApplication).CaptureBuffer != null
					&& (((IIQCaptureApplication)ParentApplication).IQDataTable["SampleInterval"] != null))
			{
				this._macMeas.CaptureBuffer = ((IIQCaptureApplication)ParentApplication).CaptureBuffer;
				double SampleInterval = (double)((IIQCaptureApplication)ParentApplication).IQDataTable["SampleInterval"];
				this._macMeas.SamplingFrequency = 1.0 / SampleInterval;
			}
			// Center frequency setup is delegated to the shared utility, which receives the center
			// frequency parameter itself.
			AssignOperationUtility.SetupCenterFrequency((MacEngineBase)_macMeas, this.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"));
			// IF automation, pre-filter bandwidth and disable state, and filter shape are fixed
			// values, not user settings.
			this._macMeas.IFTypeAuto = IFAutomationType.AnalogOptimized;
			this._macMeas.IFBW = this._infoBw.Value;
			this._macMeas.PreFilterBW = 6.7e6;  //6.7MHz			
			this._macMeas.PreFilterEnable = PreFilterEnable.PreFilterDisable;
			this._macMeas.FilterShape = RBWType.MIL_STD_461e;
			

			// Control the Micro path internal switch setting manually
			this._macMeas.ElecAttBypass = this._elecAttBypass.Value;
			// Mechanical and electrical attenuation are taken from the parameters; in auto mode
			// those were updated earlier by the dependency infos.
			this._macMeas.MechAttenuation = (double)this._mechanicalAtten.Value;
			this._macMeas.ElecAttenuation = (double)this._electricalAtten.Value;
			// External gain is passed as negative attenuation, e.g. a 10 dB preamp gain gives
			// ExternalAtten -10; it is set again near the end of this method.
			this._macMeas.ExternalAtten = -this.GetExtGainValue();
			
			// With IF gain on, the MAC gets the platform's MaxIfGainInDb; off gives 0 dB.
			if (this._ifGainState.Value)
			{
				Hashtable platformAccess = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
					this._macMeas.IFGain = platformAccess.SafeGet<double>("MaxIfGainInDb"); 
			}
			else
			{
				this._macMeas.IFGain = 0;
			}

			// Preamp off maps to bypass; on maps to the low band mode for PreampBand.Low and to
			// the high band mode for any other band.
			if (_internalPreamp.Value)
			{
				if (_internalPreampBand.Value.Equals(PreampBand.Low))
				{
					this._macMeas.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.PreampLowband;
				}
				else
				{
					this._macMeas.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.PreampHighband;
				}
			}
			else
			{
				this._macMeas.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.PreampBypass;
			}

			this._macMeas.PreSelectorOffset = (double)this._preselAdjust.Value;
            this._macMeas.LOMode = LOModeUtilities.LOModeForDemodMeas(_dataDictionary, PhaseNoiseOpt._12);
            // Capture interval sets the slot count, and the measurement interval and offset select
            // the analyzed part.
            this._macMeas.TotalNumSlots = _captureInterval.Value;

            //for advance bandwidth
            this._macMeas.MeasInterval = this._measInterval.Value;
           
			this._macMeas.SignalChipRate = (float)this._chipRate.Value;

			this._macMeas.MeasType = (MAC.EVDO.MeasResultsType)this._measType.Value;
			this._macMeas.MacPos = (int)this._macPosition.Value;
			// Spectrum value 0 turns on spectral inversion; any other value turns it off.
			if (0 == (int)(Spectrum)this._spectrum.Value)
			{
				this._macMeas.SpectralInversion = true;
			}
			else
			{
				this._macMeas.SpectralInversion = false;
			}
			this._macMeas.PnOffset = this._pnOffset.Value;

			// Modulation format detection starts at mode 0 (auto) and is changed to 9 below only
			// for Data bursts with a fixed scheme.
			this._macMeas.ModFormatIDMode = 0;
			this._macMeas.EVDOPreambleAutoDetect = this._preambleSetFlag.Value;
			this._macMeas.EVDOPreambleLength = this._preambleLength.Value;
			this._macMeas.MeasOffset = this._measOffset.Value;
			this._macMeas.Alpha = (float)this._filterAlpha.Value;

			// ActiveIDMode is 2 when active set detection is off and 0 when on; the burst switch
			// below may override it.
			if (!this._activeSetFlag.Value)
			{
				this._macMeas.ActiveIDMode = 2;
			}
			else
			{
				this._macMeas.ActiveIDMode = 0;
			}
			this._macMeas.ActiveIDPowerThresholdInDB = (float)this._activeSetThreshold.Value;

			// Sync start off gives analysis mode 0; on gives mode 1 and starts at the user's slot
			// index.
			if (!this._syncStartFlag.Value)
			{
				this._macMeas.AnalysisMode = 0;
			}
			else
			{
				this._macMeas.AnalysisMode = 1;
				this._macMeas.DesiredSlotIndex = this._syncStartSlot.Value;
			}

			this._macMeas.WalshCodeNum = this._walshCodeNum.Value;
			this._macMeas.IQBranchv = (MAC.EVDO.IQBranch)this._iqBranch.Value;
			this._macMeas.DispCodeOrder = (MAC.EVDO.CodeOrder)this._codeOrder.Value;
			if (this._demodBitsTriState.Value)
			{
				this._macMeas.DemodBitsTriState = true;
			}
			else
			{
				this._macMeas.DemodBitsTriState = false;
			}

			// Burst type selects the analyzed channel and can override the active ID and
			// modulation format settings made above.
			switch ((BurstType)this._chanType.Value)
			{
				case BurstType.Data:
					this._macMeas.BurstSelection = "Data";
					// Active data channel 0 repeats the active set flag choice; any other value
					// forces ActiveIDMode 9 with user entry 1.
					if ((int)this._activeDataChannel.Value == 0)
					{
						if (!this._activeSetFlag.Value)
						{
							this._macMeas.ActiveIDMode = 2;
						}
						else
						{
							this._macMeas.ActiveIDMode = 0;
						}

					}
					else
					{
						this._macMeas.ActiveIDMode = 9;
						this._macMeas.ActiveFlagUserEntryV = 1;

					}

					// Auto leaves modulation format detection automatic. A fixed scheme uses mode
					// 9 with a user entry of 20, 22, 32 or 34 for QPSK, OPSK, QAM16 or QAM64; any
					// other value leaves the entry at 0.
					if ((DataModSchemeType)this._dataModScheme.Value == DataModSchemeType.Auto)
					{
						this._macMeas.ModFormatIDMode = 0;
						this._macMeas.ModFormatUserEntryV = 0;
					}
					else
					{
						float modSchemeValue = 0.0F;

						this._macMeas.ModFormatIDMode = 9;
						switch ((DataModSchemeType)this._dataModScheme.Value)
						{
							case DataModSchemeType.QPSK:
								modSchemeValue = 20.0F;
								break;
							case DataModSchemeType.OPSK:
								modSchemeValue = 22.0F;
								break;
							case DataModSchemeType.QAM16:
								modSchemeValue = 32.0F;
								break;
							case DataModSchemeType.QAM64:
								modSchemeValue = 34.0F;
								break;
						}

						_macMeas.ModFormatUserEntryV = modSchemeValue;
					}

					break;
				case BurstType.MAC:
					this._macMeas.BurstSelection = "MAC";
					break;
				case BurstType.Pilot:
					this._macMeas.BurstSelection = "Pilot";
					break;
				case BurstType.Preamble:
					this._macMeas.BurstSelection = "Preamble";
					// Preamble bursts always use ActiveIDMode 2; the threshold is the user value
					// when active set detection is off and -10 dB when it is on.
					this._macMeas.ActiveIDMode = 2;
					if (!this._activeSetFlag.Value)
					{
						this._macMeas.ActiveIDPowerThresholdInDB = (float)this._activeSetThreshold.Value;
					}
					else
					{
						this._macMeas.ActiveIDPowerThresholdInDB = -10.0F;
					}

					break;
			}

			// Sub type values 0, 1 and 2 map to EVDODownSubtype 1, 2 and 3; anything else falls
			// back to 1.
			switch ((int)this._subType.Value)
			{
				case 0:
					this._macMeas.EVDODownSubtype = 1;
					break;
				case 1:
					this._macMeas.EVDODownSubtype = 2;
					break;
				case 2:
					this._macMeas.EVDODownSubtype = 3;
					break;
				default:
					this._macMeas.EVDODownSubtype = 1;
					break;
			}

			this._macMeas.UseMultiChannelEstimator = false;
			this._macMeas.EvmIncludingIQOffset = true;
			this._macMeas.EnableMultiChannelTimingCompensation = false;

			// The MAC's IQCombined follows the display parameter, which also controls which scalar
			// results GetResultsFromMac publishes.
			if (this.IsIqCombined())
			{
				this._macMeas.IQCombined = true;
			}
			else
			{
				this._macMeas.IQCombined = false;
			}

			//change MACmeas.DataFormat to DataFloat so that it is the only format delivered to CaptureBuffer
			this._macMeas.DataFormat = Agilent.SAPhysics.SweptBuckets.DataFormat.DataFloat;
			// Repeated after DataFormat is set, with the same negated external gain as above.
			this._macMeas.ExternalAtten = -GetExtGainValue();

			// Preselector use and low band switch bypass are decided by the microwave path utility
			// from the dictionary.
			this._macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(this.DataDictionary);
			this._macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(this.DataDictionary);

			IEnumParameter bbiqRangeIVal = _dataDictionary.SafeGet<IEnumParameter>("BBIQ I Range");
			IEnumParameter bbiqRangeQVal = _dataDictionary.SafeGet<IEnumParameter>("BBIQ Q Range");
			_macMeas.BbiqIRange = (BbiqGainRange)bbiqRangeIVal.Value;
			_macMeas.BbiqQRange = (BbiqGainRange)bbiqRangeQVal.Value;
			// ADC dither is manual when the EV-DO dither state is on and off otherwise.
			if (_dataDictionary.SafeGet<IBooleanParameter>("EVDO Cdp AdcDitherState").Value)
			{
				_macMeas.ADCDither = MAC.PhysicsEnums.AdcDither.Manual;
			}
			else
			{
				_macMeas.ADCDither = MAC.PhysicsEnums.AdcDither.Off;
			}

			//call device setup
			this._macMeas.Setup();
		}

		/// <summary>
		/// Asks AttenParamFactory whether auto attenuation is needed. If so, it measures and stores
		/// the new attenuation, clears the enforce flag and sets trigger parameters from the
		/// measured peak power. Otherwise it records the -999 sentinel and sets trigger parameters
		/// from the detected RF burst peak level instead.
		/// </summary>
		private void AutoAtten()
		{
			bool autoAttenRequired;

			// The decision takes platform data, electrical attenuator availability and state, the
			// enforce flag, the pre-adjust method, preamp state and auto ranging enable.
			autoAttenRequired = AttenParamFactory.AutoAttenRequired
				(_platform, this._elecAttenAvailable.Value,
				this._enableElectricalAtten.Value, this._enforceAutoAtten.Value,
				(PreAdjustAttenMethod)this._preAdjustAtten.Value, _internalPreamp.Value,_isAutoRangingEnabled.Value);

			if (autoAttenRequired == true)
			{
				AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(this._elecAttenAvailable.Value,
					this._enableElectricalAtten.Value, this._enforceAutoAtten.Value,
					(PreAdjustAttenMethod)this._preAdjustAtten.Value);
				// The combination type chooses which attenuators the operator may adjust.
				DoAutoAttenation(attCombType);
				// The enforce flag is one-shot; clearing it stops the next setup from repeating a
				// forced attenuation.
				this._enforceAutoAtten.Value = false;
				this._peakPowerHolder.Value = this._attenAndMaxPower.PeakPower;
				TriggerUtils.SetMacParameters(_macMeas, this._dataDictionary, this._peakPowerHolder.Value);
			}
			else
			{
				this._peakPowerHolder.Value = -999; //-999 to indicate not using auto power ranging
				// Without auto attenuation the trigger setup uses the detected RF burst peak
				// level, while _peakPowerHolder keeps -999.
				double peakPower = this._dataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
				TriggerUtils.SetMacParameters(this._macMeas, this._dataDictionary, peakPower);
			}
		}

		/// <summary>
		/// Configures the auto attenuator with IQ pair acquisition, average power search, the
		/// center frequency, platform maximum IF bandwidth and the current attenuation and gain
		/// state. It then runs it and stores the computed electrical and mechanical attenuation
		/// into the AutoCalc parameters. Calling it requires _autoAttenMop, which exists only when
		/// power ranging is unavailable.
		/// </summary>
		private void DoAutoAttenation(AttenCombinationType attCombType)
		{
			this._autoAttenMop.AcqDataType = AcquisitionDataType.IQPairs;
			this._autoAttenMop.PowerSearchMode = PowerSearchModeType.modeAVG;
			// The plain center frequency is set first and then replaced by the input-specific
			// frequency when the parameter is an InputFreqSetParameter.
			this._autoAttenMop.CentFreq = (double)this._centerFreq.Value;

			InputFreqSetParameter inputCenterfreq = _centerFreq as InputFreqSetParameter;
			if (inputCenterfreq != null)
			{
				this._autoAttenMop.CentFreq = (double)((FrequencySetParameter)inputCenterfreq).GetFreqParm(SignalInput.RfIfAll).Value;
			}
			else
			{
				this._autoAttenMop.CentFreq = (double)this._centerFreq.Value;
			}
			// The platform table must hold MaxIFBW as a boxed double; the cast fails otherwise.
			this._autoAttenMop.IfBw = (double)this._platform["MaxIFBW"];
			this._autoAttenMop.IqAcqTime = 0.006668;
			this._autoAttenMop.MAttenInitValue = (double)this._mechanicalAtten.Value;
			this._autoAttenMop.IfGainHigh = this._ifGainState.Value;
			this._autoAttenMop.InfoBw = (double)this._infoBw.Value;
			this._autoAttenMop.AttenCombination = attCombType;
			this._autoAttenMop.IsDitherOn = false;
			this._autoAttenMop.ExtAttenValue = 0;
			this._autoAttenMop.IsPartialCalc = true;

			// Calculation offset and interval are fixed values passed unchanged to the operator.
			this._autoAttenMop.CalcTimeOffset = 6.666666666666667e-07;
			this._autoAttenMop.CalcTimeInterval = 0.0009986666666666666;

			this._autoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;
			this._autoAttenMop.PeakToMeanRatio = (double)this._peakToMeanRatio.Value;

			// External gain is passed as an amplitude adjustment here, while SetupParametersToMac
			// passes its negative as attenuation.
			this._autoAttenMop.AmplitudeAdjustment = GetExtGainValue();

			// The result is kept in _attenAndMaxPower so AutoAtten can read its peak power.
			this._attenAndMaxPower = this._autoAttenMop.Operate();
			this._autoCalcElecAtten.Value = this._attenAndMaxPower.EAttenValue;
			this._autoCalcMechAtten.Value = this._attenAndMaxPower.MAttenValue;
		}

		/// <summary>
		/// Runs power ranging only when AttenParamFactory says it is required. On success it clears
		/// the enforce flag and stores the measured peak; otherwise it stores -999. OnSetup then
		/// uses _peakPowerHolder for trigger setup.
		/// </summary>
		private void AutoPowerRanging()
		{
			Hashtable platformAccess = this._dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

			IBooleanParameter enforceAutoAtten = _dataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
			IEnumParameter preAdjustAtten = base.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");

			// The decision uses platform data, the enforce flag, the pre-adjust method and the
			// auto ranging enable.
			bool autoPowerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(platformAccess, enforceAutoAtten.Value, (PreAdjustAttenMethod)preAdjustAtten.Value, _isAutoRangingEnabled.Value);

			if (autoPowerRangingRequired == true)
			{
				DoPowerRanging();
				enforceAutoAtten.Value = false;
				this._peakPowerHolder.Value = this._autoPowerRangingResults.PeakPower;
			}
			else
			{
				this._peakPowerHolder.Value = -999; //-999 to indicate not using auto power ranging
			}
		}

		/// <summary>
		/// Reads the center frequency and range settings under the data object lock so they form
		/// one consistent set, then runs the operator outside the lock and writes its peak power to
		/// AutoCalcRFInputPowerRange.
		/// </summary>
		private void DoPowerRanging()
		{
			IDoubleParameter autoCalcRFInputPowerRangeParm;

			// Only parameter reads and operator configuration happen under the lock; the possibly
			// long Operate call does not hold it.
			lock (DataObject.SyncRoot)
			{
				double centerFreq = 0;
				InputFreqSetParameter inputCenterfreq = _centerFreq as InputFreqSetParameter;
				if (inputCenterfreq != null)
				{
					centerFreq = (double)((FrequencySetParameter)inputCenterfreq).GetFreqParm(SignalInput.RfIfAll).Value;
				}
				else
				{
					centerFreq = (double)this._centerFreq.Value;
				}

				this._autoPowerRangingMop.GeneralSetup(MeasMode.CDMA1XEVDO, centerFreq, false, this._infoBw.Value);

				this._autoPowerRangingMop.AcquisitionTime = 0.006668;
				this._autoPowerRangingMop.PeakPower = this._dataDictionary.SafeGetValue<double>("RangeInDbm");
			}
			// Requires _autoPowerRangingMop, which exists only when power ranging is available.
			this._autoPowerRangingResults = this._autoPowerRangingMop.Operate();
			autoCalcRFInputPowerRangeParm = this._dataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
			autoCalcRFInputPowerRangeParm.Value = this._autoPowerRangingResults.PeakPower;
		}

		/// <summary>
		/// Abort is forwarded to the MAC whatever the last state was.
		/// </summary>
		protected override void OnAbort(MeasStateMachine.MeasState lastState)
		{
			this._macMeas.Abort();
		}

		/// <summary>
		/// Acquisition always runs the full demodulation mode; OnProcessResults later switches to
		/// the partial reanalysis mode when needed.
		/// </summary>
		protected override void OnAcquisition()
		{
			//do complete demodulation and get complete trace in here
			this._macMeas.DemodExecutionMode = DemodExecutionMode.InitializeDemodMacSettingAndMakeCompleteTrace;
			// Completion comes back through OnMacCompleted.
			this._macMeas.Execute();
		}

		/// <summary>
		/// Brings MAC results in line with current parameters and copies them out. While any
		/// post-processing parameter differs from the snapshot, it pushes parameters, resnapshots
		/// and reruns only the partial analysis. It then returns early if too few points were
		/// acquired, or copies traces and scalars and clears the marker dirty flag.
		/// </summary>
		protected override void OnProcessResults()
		{
			// Holding _lock keeps OnMacCompleted and the result serializer from interleaving with
			// a result copy.
			lock (this._lock)
			{
				// It loops instead of checking once, because a parameter can change again during
				// Execute; the loop ends only when a snapshot matches the live values.
				while (!this.IsPostprocessParamGroupConsistent())
				{
					this._dirtyMarker.Value = true;
					// The data object lock is taken inside _lock, so parameter values cannot
					// change between pushing them and snapshotting them.
					lock (DataObject.SyncRoot)
					{
						this.SetupParametersToMac();
						this.TakeSnapShotPostprocessParamGroup();
					}

					//do only partial postdemodulation in here
					this._macMeas.DemodExecutionMode = DemodExecutionMode.ReanalyzeDemodMacAndMeasurementOnlyWithoutComplete;
					// Partial reanalysis reuses the acquired data, so parameter changes do not
					// cause a new acquisition.
					this._macMeas.Execute();
				}

				// The early return leaves _dirtyMarker as set and _isRestartedCycle true, so the
				// restarted event waits for a later complete result.
				if (!this.IsResultReady())
				{
					return;
				}

				// Trace copies come before PackScalarResults, which reads the scalar parameters
				// GetResultsFromMac just set.
				this.GetResultsFromMac();
				this.PackScalarResults();
			}

			// Clearing the dirty flag after the copy lets markers update from the new traces.
			this._dirtyMarker.Value = false;
			// Raised only on the first complete result after OnSetup.
			if (this._isRestartedCycle && null != this.RestartedDepInfoOnChangedEvent)
			{
				this.RestartedDepInfoOnChangedEvent(this, null);
			}
			this._isRestartedCycle = false;
		}


		/// <summary>
		/// calculate get length if macmeasurement and compare it with current length 
		/// to make sure.
		/// </summary>
		/// <returns></returns>
		private bool IsResultReady()
		{
			// The MAC must have acquired at least (capture interval + 1) * 2048 * (sampling
			// frequency / chip rate) points. E.g. a capture interval of 15 with sampling at twice
			// the chip rate needs 16 * 2048 * 2 = 65536 points; fewer means the result is not
			// ready.
			Double bit_Sample_Rate_Ratio = this._macMeas.SamplingFrequency / this._chipRate.Value;
			// The product is truncated to an integer, so a fractional ratio rounds the requirement
			// down.
			int Measurement_length = (int)(((this._captureInterval.Value + 1) * 2048) * bit_Sample_Rate_Ratio);

			if (this._macMeas.ActualAcquisitionPointsSr < Measurement_length)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Any option other than Manual turns on center frequency step auto and IF gain auto.
		/// Manual turns both off and clears the message line instead of posting the advisory.
		/// </summary>
		public override void DoAutoCouple(CoupleType option)
		{
			//# only T and R are applicable
			bool isChecked = option == CoupleType.Manual ? false : true;

			// Deferring resolution applies both value changes before dependents resolve once.
			this.DependencyResolver.DeferResolve();
			this._centerFreqStepState.Value = isChecked;
			this._ifGainAuto.Value = isChecked;
			this.DependencyResolver.Resolve();

			// Messages are skipped when no message service was available at construction.
			if (this._messageService != null)
			{
				if (isChecked)
				{
					this._messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.STANDARD_NEEDS_SAVING));
				}
				else
				{
					this._messageService.ClearMsgLine();
				}
			}
		}


		/// <summary>
		/// Called from the MAC when execution completes. It copies the MAC status bits and signals
		/// completion to the state machine under _lock, so it cannot overlap a result copy in
		/// OnProcessResults.
		/// </summary>
		private void OnMacCompleted(object sender, EventArgs e)
		{
			lock (this._lock)
			{
				this._statusBitsManager.SetStatusBitsWithCustomMessage(this._macMeas.StatusBits);
				this.SignalMeasControlEv(MeasControlEv.MeasCompleted);
			}
		}

		/// <summary>
		/// Marks presetting so the auto-scale dependency infos treat scale changes as preset
		/// values. It enables the electrical attenuation state parameter so the preset can reach
		/// it.
		/// </summary>
		protected override void OnPresetting(object sender, EventArgs e)
		{
			base.OnPresetting(sender, e);
			this._isPresetting.Value = true;
			IBooleanParameter elecAttenState = base.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
			elecAttenState.Enabled = true;  //This is for presetset. It need to call OnallowcombinationChanged
		}

		/// <summary>
		/// Clears the presetting flag, selects marker 1 and resnapshots the post-processing
		/// parameters, so preset values are not treated as user changes that need reanalysis.
		/// </summary>
		protected override void OnPresetted(object sender, EventArgs e)
		{
			base.OnPresetted(sender, e);
			this._isPresetting.Value = false; //use to calculate max,min and range
			this._selectedMarker.Value = 1;   //update marker to trace 1 after presetting
			this.TakeSnapShotPostprocessParamGroup();
		}

		/// <summary>
		/// Only Live maps to a live source; every other value, including unknown ones, selects the
		/// capture buffer.
		/// </summary>
		private MAC.CaptureBufferEnums.DataSourceType GetDataSourceTypeValue(DataSourceSoapp dataSourceUi)
		{
			switch (dataSourceUi)
			{
				case DataSourceSoapp.Live:
					return MAC.CaptureBufferEnums.DataSourceType.Live;
				default:
					return MAC.CaptureBufferEnums.DataSourceType.CaptureBuffer;
			}
		}

		/// <summary>
		///  get reference for three external gain, it may be null.
		/// </summary>
		private void GetReferenceOfExtGains()
		{
			// Any of these may be null; GetExtGainValue and InitializeExtGainEvents check each
			// before use.
			_extGainPreamp = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
			_extGainMs = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainMsDb");
			_extGainBts = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainBtsDb");
			_extGainValueSelection = base.DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection");
		}
		
		/// <summary>
		/// Get the external gain value according to external gain selection
		/// </summary>
		/// <returns></returns>
		private double GetExtGainValue()
		{
			// Returns the gain of the selected external device: Preamp, BTSAmp, or otherwise MS.
			// It returns 0 when the selection parameter or the selected gain parameter is missing.
			if (_extGainValueSelection != null)
			{
				if ((ExtGain)_extGainValueSelection.Value == ExtGain.Preamp)
				{
					if ( _extGainPreamp == null)
					{
						return 0;
					}
					return _extGainPreamp.Value;
				}
				else if ((ExtGain)_extGainValueSelection.Value == ExtGain.BTSAmp)
				{
					if (_extGainBts == null)
					{
						return 0;
					}
					return _extGainBts.Value;
				}
				else
				{
					if (_extGainMs == null)
					{
						return 0;
					}
					return _extGainMs.Value;
				}
			}
			return 0;
		}

		/// <summary>
		/// define external gains preamp, ms and bts changed event
		/// </summary>
		private void InitializeExtGainEvents()
		{
			// Handlers are attached only when the selection exists, because each handler reads the
			// selection value.
			if (_extGainValueSelection != null)
			{
				if (_extGainPreamp != null)
				{
					_extGainPreamp.ValueChanged += ExtGainPreampValueChanged;
				}
				if (_extGainMs != null)
				{
					_extGainMs.ValueChanged += ExtGainMsValueChanged;
				}
				if (_extGainBts != null)
				{
					_extGainBts.ValueChanged += ExtGainBtsValueChanged;
				}
			}
		}

		/// <summary>
		/// A gain change restarts only when that gain is the selected one; editing an unselected
		/// gain does nothing.
		/// </summary>
		private void ExtGainPreampValueChanged(object sender, EventArgs e)
		{
			if ((ExtGain)_extGainValueSelection.Value == ExtGain.Preamp)
			{
				AbortAndRestart();
			}
		}

		private void ExtGainMsValueChanged(object sender, EventArgs e)
		{
			if ((ExtGain)_extGainValueSelection.Value == ExtGain.MS)
			{
				AbortAndRestart();
			}
		}

		private void ExtGainBtsValueChanged(object sender, EventArgs e)
		{
			if ((ExtGain)_extGainValueSelection.Value == ExtGain.BTSAmp)
			{
				AbortAndRestart();
			}
		}

		/// <summary>
		/// Callback function to restart the meas, typical parameter is Preselector Adjust, External freq Ref etc
		/// that parameter and measurement restart is not necessary to restart sweep
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void AbortAndRestartMeas(object sender, EventArgs e)
		{
			// Marks markers dirty after requesting the restart so they recompute from the new
			// results.
			AbortAndRestart();
			((IParameter<bool>)this._dirtyMarker).Value = true;
		}

		/// <summary>
		/// Callback function to call by OptAttenMinClip parameter when it is touched
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OptAttenMinClipDataTouched(object sender, EventArgs e)
		{
			// Setting the enforce flag makes the next AutoAtten call measure again even if its
			// other conditions would skip it.
			this._enforceAutoAtten.Value = true;
			AbortAndRestart(true);
		}

		/// <summary>
		/// Changes handled here only need reanalysis of the acquired data, so marking markers dirty
		/// and signaling is enough.
		/// </summary>
		private void ReProcessMeas(object sender, EventArgs e)
		{
			this._dirtyMarker.Value = true;
			SignalMeasControlEv(MeasControlEv.MeasTypeUpdated); //use this event which could lead to calcmaxPower , but not to reAcquire data.
		}

		/// <summary>
		/// Keeps code domain Y scales valid when the result type switches between linear and log.
		/// Manual scale values are converted only when the previous snapshot type was in the other
		/// domain and auto scaling of the first code domain trace is off. Limits and unit suffixes
		/// are then set for the new type. Abs and Rel are replaced by AbsoluteLog and RelativeLog,
		/// which calls this handler again through the value change.
		/// </summary>
		private void MeasTypeValueChanged(object sender, EventArgs e)
		{
			// Log to linear conversion: division becomes 10^(-div/10) and reference 10^(ref/10).
			// E.g. a 10 dB division gives 0.1 and a 0 dB reference gives 1.
			if ((MeasResultsType)_measType.Value == MeasResultsType.AbsoluteLinear)
			{
				if ((MeasResultsType)_postProcessParamGroup.MeasType.Value == MeasResultsType.AbsoluteLog
						|| (MeasResultsType)_postProcessParamGroup.MeasType.Value == MeasResultsType.RelativeLog)
				{
					// One auto flag, the first code domain power trace's, guards conversion of all
					// five code domain scales.
					if (!_yScaleAutoCodeDomainPower1.Value)
					{
						this._yScaleDivCodeDomainPower1.Value = (double)(Math.Pow((double)10.0, -(double)this._yScaleDivCodeDomainPower1.Value / 10.0));
						this._yScaleRefCodeDomainPower1.Value = (double)(Math.Pow((double)10.0, (double)this._yScaleRefCodeDomainPower1.Value / 10.0));
						this._yScaleDivCodeDomainPower2.Value = (double)(Math.Pow((double)10.0, -(double)this._yScaleDivCodeDomainPower2.Value / 10.0));
						this._yScaleRefCodeDomainPower2.Value = (double)(Math.Pow((double)10.0, (double)this._yScaleRefCodeDomainPower2.Value / 10.0));
						this._yScaleDivCodeDomainPower3.Value = (double)(Math.Pow((double)10.0, -(double)this._yScaleDivCodeDomainPower3.Value / 10.0));
						this._yScaleRefCodeDomainPower3.Value = (double)(Math.Pow((double)10.0, (double)this._yScaleRefCodeDomainPower3.Value / 10.0));
						this._yScaleDivCodeDomainPower4.Value = (double)(Math.Pow((double)10.0, -(double)this._yScaleDivCodeDomainPower4.Value / 10.0));
						this._yScaleRefCodeDomainPower4.Value = (double)(Math.Pow((double)10.0, (double)this._yScaleRefCodeDomainPower4.Value / 10.0));
						this._yScaleDivCodeDomainError.Value = (double)(Math.Pow((double)10.0, -(double)this._yScaleDivCodeDomainError.Value / 10.0));
						this._yScaleRefCodeDomainError.Value = (double)(Math.Pow((double)10.0, (double)this._yScaleRefCodeDomainError.Value / 10.0));
					}
				}
				// Linear division limits are 1e-06 to 2000 for every code domain scale.
				this._yScaleDivCodeDomainPower1.MinValue = 1e-06;
				this._yScaleDivCodeDomainPower1.MaxValue = 2000.0;
				this._yScaleDivCodeDomainPower1.FormattedValueSuffix = "mW";
				this._yScaleRefCodeDomainPower1.FormattedValueSuffix = "mW";

				this._yScaleDivCodeDomainPower2.MinValue = 1e-06;
				this._yScaleDivCodeDomainPower2.MaxValue = 2000.0;
				this._yScaleDivCodeDomainPower2.FormattedValueSuffix = "mW";
				this._yScaleRefCodeDomainPower2.FormattedValueSuffix = "mW";

				this._yScaleDivCodeDomainPower3.MinValue = 1e-06;
				this._yScaleDivCodeDomainPower3.MaxValue = 2000.0;
				this._yScaleDivCodeDomainPower3.FormattedValueSuffix = "mW";
				this._yScaleRefCodeDomainPower3.FormattedValueSuffix = "mW";

				this._yScaleDivCodeDomainPower4.MinValue = 1e-06;
				this._yScaleDivCodeDomainPower4.MaxValue = 2000.0;
				this._yScaleDivCodeDomainPower4.FormattedValueSuffix = "mW";
				this._yScaleRefCodeDomainPower4.FormattedValueSuffix = "mW";

				this._yScaleDivCodeDomainError.MinValue = 1e-06;
				this._yScaleDivCodeDomainError.MaxValue = 2000.0;
				this._yScaleDivCodeDomainError.FormattedValueSuffix = "mW";
				this._yScaleRefCodeDomainError.FormattedValueSuffix = "mW";
			}
			else if ((MeasResultsType)_measType.Value == MeasResultsType.RelativeLog)
			{
				// Linear to log conversion passes the reciprocal of the division and the reference
				// itself to TranslateVoltSqrToDb.
				if ((MeasResultsType)_postProcessParamGroup.MeasType.Value == MeasResultsType.AbsoluteLinear
						|| (MeasResultsType)_postProcessParamGroup.MeasType.Value == MeasResultsType.RelativeLinear)
				{
					if (!_yScaleAutoCodeDomainPower1.Value)
					{
						this._yScaleDivCodeDomainPower1.Value = MAC.Utilities.TranslateVoltSqrToDb(1.0 / (double)this._yScaleDivCodeDomainPower1.Value);
						this._yScaleRefCodeDomainPower1.Value = MAC.Utilities.TranslateVoltSqrToDb((double)this._yScaleRefCodeDomainPower1.Value);
						this._yScaleDivCodeDomainPower2.Value = MAC.Utilities.TranslateVoltSqrToDb(1.0 / (double)this._yScaleDivCodeDomainPower2.Value);
						this._yScaleRefCodeDomainPower2.Value = MAC.Utilities.TranslateVoltSqrToDb((double)this._yScaleRefCodeDomainPower2.Value);
						this._yScaleDivCodeDomainPower3.Value = MAC.Utilities.TranslateVoltSqrToDb(1.0 / (double)this._yScaleDivCodeDomainPower3.Value);
						this._yScaleRefCodeDomainPower3.Value = MAC.Utilities.TranslateVoltSqrToDb((double)this._yScaleRefCodeDomainPower3.Value);
						this._yScaleDivCodeDomainPower4.Value = MAC.Utilities.TranslateVoltSqrToDb(1.0 / (double)this._yScaleDivCodeDomainPower4.Value);
						this._yScaleRefCodeDomainPower4.Value = MAC.Utilities.TranslateVoltSqrToDb((double)this._yScaleRefCodeDomainPower4.Value);
						this._yScaleDivCodeDomainError.Value = MAC.Utilities.TranslateVoltSqrToDb(1.0 / (double)this._yScaleDivCodeDomainError.Value);
						this._yScaleRefCodeDomainError.Value = MAC.Utilities.TranslateVoltSqrToDb((double)this._yScaleRefCodeDomainError.Value);
					}
				}
				this._yScaleDivCodeDomainPower1.FormattedValueSuffix = "dB";
				this._yScaleRefCodeDomainPower1.FormattedValueSuffix = "dB";

				this._yScaleDivCodeDomainPower2.FormattedValueSuffix = "dB";
				this._yScaleRefCodeDomainPower2.FormattedValueSuffix = "dB";

				this._yScaleDivCodeDomainPower3.FormattedValueSuffix = "dB";
				this._yScaleRefCodeDomainPower3.FormattedValueSuffix = "dB";

				this._yScaleDivCodeDomainPower4.FormattedValueSuffix = "dB";
				this._yScaleRefCodeDomainPower4.FormattedValueSuffix = "dB";

				// Only the code domain error division gets a new minimum in relative log mode; the
				// power divisions keep their previous limits.
				this._yScaleDivCodeDomainError.MinValue = 1e-06;
				this._yScaleDivCodeDomainError.FormattedValueSuffix = "dB";
				this._yScaleRefCodeDomainError.FormattedValueSuffix = "dB";
			}
			else if ((MeasResultsType)_measType.Value == MeasResultsType.AbsoluteLog)
			{
				if ((MeasResultsType)_postProcessParamGroup.MeasType.Value == MeasResultsType.AbsoluteLinear
						|| (MeasResultsType)_postProcessParamGroup.MeasType.Value == MeasResultsType.RelativeLinear)
				{
					if (!_yScaleAutoCodeDomainPower1.Value)
					{
						this._yScaleDivCodeDomainPower1.Value = MAC.Utilities.TranslateVoltSqrToDb(1.0 / (double)this._yScaleDivCodeDomainPower1.Value);
						this._yScaleRefCodeDomainPower1.Value = MAC.Utilities.TranslateVoltSqrToDb((double)this._yScaleRefCodeDomainPower1.Value);
						this._yScaleDivCodeDomainPower2.Value = MAC.Utilities.TranslateVoltSqrToDb(1.0 / (double)this._yScaleDivCodeDomainPower2.Value);
						this._yScaleRefCodeDomainPower2.Value = MAC.Utilities.TranslateVoltSqrToDb((double)this._yScaleRefCodeDomainPower2.Value);
						this._yScaleDivCodeDomainPower3.Value = MAC.Utilities.TranslateVoltSqrToDb(1.0 / (double)this._yScaleDivCodeDomainPower3.Value);
						this._yScaleRefCodeDomainPower3.Value = MAC.Utilities.TranslateVoltSqrToDb((double)this._yScaleRefCodeDomainPower3.Value);
						this._yScaleDivCodeDomainPower4.Value = MAC.Utilities.TranslateVoltSqrToDb(1.0 / (double)this._yScaleDivCodeDomainPower4.Value);
						this._yScaleRefCodeDomainPower4.Value = MAC.Utilities.TranslateVoltSqrToDb((double)this._yScaleRefCodeDomainPower4.Value);
						this._yScaleDivCodeDomainError.Value = MAC.Utilities.TranslateVoltSqrToDb(1.0 / (double)this._yScaleDivCodeDomainError.Value);
						this._yScaleRefCodeDomainError.Value = MAC.Utilities.TranslateVoltSqrToDb((double)this._yScaleRefCodeDomainError.Value);
					}
				}
				// Absolute log uses dB for divisions and dBm for references.
				this._yScaleDivCodeDomainPower1.FormattedValueSuffix = "dB";
				this._yScaleRefCodeDomainPower1.FormattedValueSuffix = "dBm";

				this._yScaleDivCodeDomainPower2.FormattedValueSuffix = "dB";
				this._yScaleRefCodeDomainPower2.FormattedValueSuffix = "dBm";

				this._yScaleDivCodeDomainPower3.FormattedValueSuffix = "dB";
				this._yScaleRefCodeDomainPower3.FormattedValueSuffix = "dBm";

				this._yScaleDivCodeDomainPower4.FormattedValueSuffix = "dB";
				this._yScaleRefCodeDomainPower4.FormattedValueSuffix = "dBm";

				this._yScaleDivCodeDomainError.FormattedValueSuffix = "dB";
				this._yScaleRefCodeDomainError.FormattedValueSuffix = "dBm";
			}
			else if ((MeasResultsType)_measType.Value == MeasResultsType.RelativeLinear)
			{
				if ((MeasResultsType)_postProcessParamGroup.MeasType.Value == MeasResultsType.AbsoluteLog
						|| (MeasResultsType)_postProcessParamGroup.MeasType.Value == MeasResultsType.RelativeLog)
				{
					if (!_yScaleAutoCodeDomainPower1.Value)
					{
						this._yScaleDivCodeDomainPower1.Value = (double)(Math.Pow((double)10.0, -(double)this._yScaleDivCodeDomainPower1.Value / 10.0));
						this._yScaleRefCodeDomainPower1.Value = (double)(Math.Pow((double)10.0, (double)this._yScaleRefCodeDomainPower1.Value / 10.0));
						this._yScaleDivCodeDomainPower2.Value = (double)(Math.Pow((double)10.0, -(double)this._yScaleDivCodeDomainPower2.Value / 10.0));
						this._yScaleRefCodeDomainPower2.Value = (double)(Math.Pow((double)10.0, (double)this._yScaleRefCodeDomainPower2.Value / 10.0));
						this._yScaleDivCodeDomainPower3.Value = (double)(Math.Pow((double)10.0, -(double)this._yScaleDivCodeDomainPower3.Value / 10.0));
						this._yScaleRefCodeDomainPower3.Value = (double)(Math.Pow((double)10.0, (double)this._yScaleRefCodeDomainPower3.Value / 10.0));
						this._yScaleDivCodeDomainPower4.Value = (double)(Math.Pow((double)10.0, -(double)this._yScaleDivCodeDomainPower4.Value / 10.0));
						this._yScaleRefCodeDomainPower4.Value = (double)(Math.Pow((double)10.0, (double)this._yScaleRefCodeDomainPower4.Value / 10.0));
						this._yScaleDivCodeDomainError.Value = (double)(Math.Pow((double)10.0, -(double)this._yScaleDivCodeDomainError.Value / 10.0));
						this._yScaleRefCodeDomainError.Value = (double)(Math.Pow((double)10.0, (double)this._yScaleRefCodeDomainError.Value / 10.0));
					}
				}
				// Relative linear values have no unit suffix.
				this._yScaleDivCodeDomainPower1.FormattedValueSuffix = "";
				this._yScaleRefCodeDomainPower1.FormattedValueSuffix = "";

				this._yScaleDivCodeDomainPower2.FormattedValueSuffix = "";
				this._yScaleRefCodeDomainPower2.FormattedValueSuffix = "";

				this._yScaleDivCodeDomainPower3.FormattedValueSuffix = "";
				this._yScaleRefCodeDomainPower3.FormattedValueSuffix = "";

				this._yScaleDivCodeDomainPower4.FormattedValueSuffix = "";
				this._yScaleRefCodeDomainPower4.FormattedValueSuffix = "";

				this._yScaleDivCodeDomainError.FormattedValueSuffix = "";
				this._yScaleRefCodeDomainError.FormattedValueSuffix = "";
			}
			else if ((MeasResultsType)_measType.Value == MeasResultsType.Abs)  
			{
				// Assigning the value raises this handler again, which then runs the AbsoluteLog
				// branch.
				this._measType.Value = MeasResultsType.AbsoluteLog;
			}
			else if ((MeasResultsType)_measType.Value == MeasResultsType.Rel)  
			{
				this._measType.Value = MeasResultsType.RelativeLog;
			}

			// Markers are marked dirty and reanalysis is signaled for every result type.
			this._dirtyMarker.Value = true;
			SignalMeasControlEv(MeasControlEv.MeasTypeUpdated);//use this event which could lead to calcmaxPower , but not to reAcquire data.
		}

		/// <summary>
		/// Sets the largest allowed Walsh code for the selected burst type: 15 for Data, 31 for
		/// Pilot, 63 or 127 for MAC by sub type, and 31, 63 or 127 for Preamble by sub type.
		/// SubTypeValueChanged applies the same table, so the two must be kept identical.
		/// </summary>
		private void ChanTypeValueChanged(object sender, EventArgs e)
		{
			switch ((BurstType)this._chanType.Value)
			{
                case BurstType.Data:
                    this._walshCodeNum.MaxValue = 15;
                    break;
                case BurstType.MAC:
                    // MAC bursts allow 63 for sub type 0 and any unknown value, and 127 for sub
                    // types 1 and 2.
                    Int32 subTmpVal = (Int32)this._subType.Value;
                    switch (subTmpVal)
					{
						case 0:
							this._walshCodeNum.MaxValue = 63;
							break;
						case 1:
						case 2:
							this._walshCodeNum.MaxValue = 127;
							break;
						default:
							this._walshCodeNum.MaxValue = 63;
							break;
					}
					break;
				case BurstType.Pilot:
					this._walshCodeNum.MaxValue = 31;
					break;
				case BurstType.Preamble:
					Int32 preambleIndicator = (Int32)this._subType.Value;
					switch (preambleIndicator)
					{
						case 0:
							this._walshCodeNum.MaxValue = 31;
							break;
						case 1:
							this._walshCodeNum.MaxValue = 63;
							break;
						case 2:
							this._walshCodeNum.MaxValue = 127;
							break;
						default:
							this._walshCodeNum.MaxValue = 31;
							break;
					}
					break;
			}

			this._dirtyMarker.Value = true;
			SignalMeasControlEv(MeasControlEv.MeasTypeUpdated);
		}

		private void IqCombinedValueChanged(object sender , EventArgs e)
		{
			// CDM_VRES_SLOT_CHAN_START_POINT is used here as the marker count, 12.
			for (int i = 0; i < CDM_VRES_SLOT_CHAN_START_POINT; i++)
			{
				double stepSize;
				if (((MarkerTrace)this._markerTrace[i].Value == MarkerTrace.CodeDomainPower ||
					(MarkerTrace)this._markerTrace[i].Value == MarkerTrace.CodeDomainError)
					&& !IsIqCombined())
				{
					stepSize = 0.5;
				}
				else
				{
					stepSize = 1;
					// NaN positions are left alone, since truncating NaN has no integer result.
					if (!double.IsNaN(this._markerXArray[i].Value))
						this._markerXArray[i].Value = (double)(int)this._markerXArray[i].Value;
				}
				// Step and knob providers get the same step, so key and knob moves match.
				this._markerXArray[i].StepProvider = new ConstantStepProvider(stepSize);
				this._markerXArray[i].RpgProvider = new ConstantStepProvider(stepSize);
			}

			this._dirtyMarker.Value = true;
			SignalMeasControlEv(MeasControlEv.MeasTypeUpdated);
		}

		private void CodeOrderValueChanged(object sender, EventArgs e)
		{
			this._dirtyMarker.Value = true;
			// Stays 0 for an unrecognized burst type.
			int codewidth = 0; 
			switch ((BurstType)this._chanType.Value)
			{
				case BurstType.Pilot:
					codewidth = 5; //cover 32 codes
					break;
				case BurstType.MAC:
					codewidth = 7;  //covers 128 codes
					if ((int)this._subType.Value == 0)
					{
						codewidth = 6;//covers 64 codes
					}
					break;
				case BurstType.Data:
					codewidth = 4;  //covers 16 codes
					break;
				case BurstType.Preamble:
					codewidth = 5; //cover 32 codes
					if ((int)this._subType.Value == 1)
					{
						codewidth = 6;//covers 64 codes
					}
					else if ((int)this._subType.Value == 2)
					{
						codewidth = 7;
					}
					break; 
			}

			// Loops over the first twelve markers, but the trace test reads the selected marker,
			// so all enabled markers are remapped or none.
			for (int codecounter = 0; codecounter < CDM_VRES_SLOT_CHAN_START_POINT; codecounter++)
			{
				if (this._markerStateArray[codecounter].Value) 
				{
					if (
						(MarkerTrace)this._markerTrace[this._selectedMarker.Value - 1].Value == MarkerTrace.CodeDomainPower ||
						(MarkerTrace)this._markerTrace[this._selectedMarker.Value - 1].Value == MarkerTrace.CodeDomainError)
					{
						// The fraction is split off first, e.g. X 5.5 gives 0.5; the integer 5 is
						// reordered within codewidth bits and 0.5 is added back.
						double tmpz = Math.Abs(this._markerXArray[codecounter].Value - Math.Floor(this._markerXArray[codecounter].Value));
						this._markerXArray[codecounter].Value = CalculateUtil.ReverseOrder(codewidth,(int)this._markerXArray[codecounter].Value) + tmpz;
					}
				}
			}
			this.SignalMeasControlEv(MeasControlEv.MeasTypeUpdated);
		}

		/// <summary>
		/// Reapplies the Walsh code limit table from ChanTypeValueChanged, since the limit depends
		/// on both burst type and sub type, then requests reanalysis.
		/// </summary>
		private void SubTypeValueChanged(object sender, EventArgs e)
		{
			switch ((BurstType)this._chanType.Value)
			{
                case BurstType.Data:
                    this._walshCodeNum.MaxValue = 15;
                    break;
                case BurstType.MAC:
                    Int32 subTmpVal = (Int32)this._subType.Value;
                    switch (subTmpVal)
					{
						case 0:
							this._walshCodeNum.MaxValue = 63;
							break;
						case 1:
						case 2:
							this._walshCodeNum.MaxValue = 127;
							break;
						default:
							this._walshCodeNum.MaxValue = 63;
							break;
					}
					break;
				case BurstType.Pilot:
					this._walshCodeNum.MaxValue = 31;
					break;
				case BurstType.Preamble:
					Int32 preambleIndicator = (Int32)this._subType.Value;
					switch (preambleIndicator)
					{
						case 0:
							this._walshCodeNum.MaxValue = 31;
							break;
						case 1:
							this._walshCodeNum.MaxValue = 63;
							break;
						case 2:
							this._walshCodeNum.MaxValue = 127;
							break;
						default:
							this._walshCodeNum.MaxValue = 31;
							break;
					}
					break;
			}

			this._dirtyMarker.Value = true;
			SignalMeasControlEv(MeasControlEv.MeasTypeUpdated);
		}

		////////////////////////////////////////////////////marker
		internal event MarkerStateFactory.PeakSearchDelegate OnMarkerMax;
		/// <summary>
		/// Each marker search method raises its event only when MarkerStateFactory or another
		/// component has subscribed; with no subscriber the call does nothing.
		/// </summary>
		public void MarkerMax(int markerNum)
		{
			if (this.OnMarkerMax != null)
			{
				this.OnMarkerMax(markerNum);
			}
		}

		internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextLower;
		public void MarkerNextLower(int markerNum)
		{
			if (this.OnMarkerNextLower != null)
			{
				this.OnMarkerNextLower(markerNum);
			}
		}

		internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextHigher;
		public void MarkerNextHigher(int markerNum)
		{
			if (this.OnMarkerNextHigher != null)
			{
				this.OnMarkerNextHigher(markerNum);
			}
		}

		internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextLeft;
		public void MarkerNextLeft(int markerNum)
		{
			if (this.OnMarkerNextLeft != null)
			{
				this.OnMarkerNextLeft(markerNum);
			}
		}

		internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextRight;
		public void MarkerNextRight(int markerNum)
		{
			if (this.OnMarkerNextRight != null)
			{
				this.OnMarkerNextRight(markerNum);
			}
		}

		internal event MarkerStateFactory.PeakSearchDelegate OnMarkerMin;
		public void MarkerMin(int markerNum)
		{
			if (this.OnMarkerMin != null)
			{
				this.OnMarkerMin(markerNum);
			}
		}

		internal event MarkerStateFactory.PeakSearchDelegate OnMarkerPkToPk;
		public void MarkerPkToPk(int markerNum)
		{
			if (this.OnMarkerPkToPk != null)
			{
				this.OnMarkerPkToPk(markerNum);
			}
		}
		/// <summary>
		/// Sets every marker's type to Off.
		/// </summary>
		public void MarkerAOff()
		{
			foreach (IEnumParameter markertype in this._markerType)
			{
				markertype.Value = MarkerType.Off;
			}
		}

		internal event MarkerStateFactory.MarkerDespreadDelegate OnMarkerDespread;
		/// <summary>
		/// Despread requests go to the subscriber that handles them, as with the search events.
		/// </summary>
		public void MarkerDespread(int markerNum)
		{
			if (this.OnMarkerDespread != null)
			{
				this.OnMarkerDespread(markerNum);
			}
		}


		/// <summary>
		/// Raised after StoreRawdataToCaptureBuffer updates the capture buffer;
		/// CaptureBufferDepInfo takes this measurement in InitDependencyResolver.
		/// </summary>
		public event EventHandler CaptureBufferDepInfoOnChangedEvent;

		///Provide an interface to update measReadFetch result
		private ListValue UpdateMeasReadFetchData(int index)
		{
			// Returns the list value for a READ or FETCH trace index. Index 0 is copied fresh from
			// the MAC. In packed mode indices 9, 10 and 12 to 15 are served from positions 19 to
			// 24. MAC index and channel type have placeholder values replaced with NaN. Any empty
			// or null trace returns a single 0.
			if (index == CDM_VRES_IQ_TRACE_DATA)
			{
				ListValue tracelist = this.CopyIqRawData();
				return tracelist;
			}

			// In packed mode an index outside this set falls through to the normal lookup below.
			if (IsPacked())
			{
				switch (index)
				{
					// Each packed case returns a single 0 when its trace is empty instead of
					// falling back to the unpacked trace.
					case 9: // read :TRACe3? //channel data demodbitList
						if (this._traceArray[19].Value != null && this._traceArray[19].Value.Length > 0)
						{
							return this._traceArray[19].Value;
						}
						return new ListValue(0d);
					case 10://read :TRACe4? //muxdata demodbitList
						if (_traceArray[20].Value != null && this._traceArray[20].Value.Length > 0)
						{
							return this._traceArray[20].Value;
						}
						return new ListValue(0d);
					case 12://read :TRACe6? //SLOT_CHAN_START_POINT
						if (this._traceArray[21].Value != null && this._traceArray[21].Value.Length > 0)
						{
							return this._traceArray[21].Value;
						}
						return new ListValue(0d);
					case 13:
						if (this._traceArray[22].Value != null && this._traceArray[22].Value.Length > 0)
						{
							return this._traceArray[22].Value;
						}
						return new ListValue(0d);
					case 14:
						if (this._traceArray[23].Value != null && this._traceArray[23].Value.Length > 0)
						{
							return this._traceArray[23].Value;
						}
						return new ListValue(0d);
					case 15:
						if (this._traceArray[24].Value != null && this._traceArray[24].Value.Length > 0)
						{
							return this._traceArray[24].Value;
						}
						return new ListValue(0d);
				}
			}

			// MAC index uses -1 for slots with no value; these become NaN in a new array, so the
			// stored trace keeps -1.
			if (index == CDM_VRES_MAC_INDEX)
			{
				if (this._traceArray[CDM_VRES_MAC_INDEX].Value != null && this._traceArray[CDM_VRES_MAC_INDEX].Value.Length > 0)
				{
					ListValue listValue = this._traceArray[CDM_VRES_MAC_INDEX].Value;
					double[] doubleArray_macIndex = (double[])listValue.ToArray();
					for (int count = 0; count < this._traceArray[CDM_VRES_MAC_INDEX].Value.Length; count++)
					{
						if (doubleArray_macIndex[count] == -1)
						{
							doubleArray_macIndex[count] = double.NaN;
						}
					}
					return new ListValue(doubleArray_macIndex);
				}
				else
				{
					return new ListValue(0d);
				}
			}
			else if (index == CDM_VRES_CHAN_TYPE)
			{
				// Channel type uses 0 for slots with no value; these become NaN, e.g. [2, 0, 3] is
				// returned as [2, NaN, 3].
				if (this._traceArray[CDM_VRES_CHAN_TYPE].Value != null && this._traceArray[CDM_VRES_CHAN_TYPE].Value.Length > 0)
				{
					ListValue listValue = this._traceArray[CDM_VRES_CHAN_TYPE].Value;
					double[] doubleArray_chantype = (double[])listValue.ToArray();
					for (int count = 0; count < this._traceArray[CDM_VRES_CHAN_TYPE].Value.Length; count++)
					{
						if (doubleArray_chantype[count] == 0)
						{
							doubleArray_chantype[count] = double.NaN;
						}
					}
					return new ListValue(doubleArray_chantype);
				}
				else
				{
					return new ListValue(0d);
				}
			}
			else
			{
				// Indices beyond the trace list are not checked here; callers rely on the read and
				// fetch helper's bound.
				if (this._traceArray[index].Value != null && this._traceArray[index].Value.Length > 0)
				{
					return this._traceArray[index].Value;
				}
				return new ListValue(0d);
			}
		}

		/// <summary>
		/// Copies the MAC's raw IQ vector into its reserved segment. A missing vector empties the
		/// copy and returns one zero sample, so callers always get a non-empty list.
		/// </summary>
		private SAListValue<double> CopyIqRawData()
		{
			if (this._macMeas.IqRawDataVr == null)
			{
                this._iqRawDataTrace_Copy.Resize(0);

                return new SAListValue<double>(new double[1]);
			}
			return BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(this._macMeas.IqRawDataVr, this._iqRawDataTrace_Copy);
		}

		/// <summary>
		/// True only for PackedMode.PKM1.
		/// </summary>
		private bool IsPacked()
		{
			if ((PackedMode)this._packedMode.Value == PackedMode.PKM1)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Reads the IQ combined display parameter.
		/// </summary>
		private bool IsIqCombined()
		{
			if (this._iqCombined.Value)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// corresponding to read
		/// </summary>
		private void GetResultsFromMac()
		{
			// Copies every MAC result vector into its reserved segment and assigns it to its trace
			// position, then copies the scalar results. OnProcessResults calls it under _lock. The
			// slot start and length vectors are wrapped directly without the copy segments.
			this._traceArray[CDM_VRES_IQ_TRACE_DATA].Value = this.CopyIqRawData();

			// CopyAndGetSAListValue fills the given copy segment, so the trace refers to the
			// segment rather than to MAC memory.
			this._traceArray[CDM_VRES_CODE_DOMAIN_POWER].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(_macMeas.CodeDomainIQPowerVr, this._codeDomainIQPowerVr_Copy);
			this._traceArray[CDM_VRES_SYMBLE_RATE].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(_macMeas.SymbolRateVr, this._symbolRateVr_Copy);
			this._traceArray[CDM_VRES_ACTIVE_STATUS].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(_macMeas.ActiveStateData, this._activeStateData_Copy);
			this._traceArray[CDM_VRES_MODULATION_SCHEME].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(_macMeas.ModFormatResultList, this._modFormatResult_Copy);
			this._traceArray[CDM_VRES_IQ_SYMBLE_TRACE].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(_macMeas.IQSymble, this._iqSymbolVr_Copy);
			this._traceArray[CDM_VRES_CHIP_POWER].Value =  BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(_macMeas.ChipPower, this._chipPowerVr_Copy);
			this._traceArray[CDM_VRES_SLOT_POWER].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(_macMeas.SlotPower, this._slotPower_Copy);
			this._traceArray[CDM_VRES_CODE_DOMAIN_ERR].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(_macMeas.CodeDomainErrorVr, this._codeDomainErrorVr_Copy);
			this._traceArray[CDM_VRES_CODE_CHANNEL_BITS].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(_macMeas.ChanDemodBitList, this._chanDataDemodBitList_Copy);
			this._traceArray[CDM_VRES_MULTI_BITS].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(_macMeas.MuxDataDemodBitList, this._muxDataDemodBitList_Copy);
			this._traceArray[CDM_VRES_PACKAGE_CHAN_DEMOD_BITS].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(_macMeas.PackedChanDemodBitList, this._packedChanDataDemodBitLis_Copy);
			this._traceArray[CDM_VRES_PACKAGE_DATA_DEMOD_BITS].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(_macMeas.PackedMuxDataDemodBitList, this._packedMuxDataDemodBitLis_Copy);
			// Start and length vectors have no copy segment and are wrapped in new list values
			// each time.
			this._traceArray[CDM_VRES_SLOT_CHAN_START_POINT].Value = new SAListValue<double>(_macMeas.ChanDemodBitStartp);
			this._traceArray[CDM_VRES_SLOT_CHAN_BITS_LEHGTH].Value = new SAListValue<double>(_macMeas.ChanDemodBitLength);
			this._traceArray[CDM_VRES_SLOT_MULTI_START_POINT].Value = new SAListValue<double>(_macMeas.MuxDataDemodBitStartp);
			this._traceArray[CDM_VRES_SLOT_MULTI_BITS_LENGTH].Value = new SAListValue<double>(_macMeas.MuxDataDemodBitLength);
			this._traceArray[CDM_VRES_SLOT_PACKAGE_CHAN_START_POINT].Value = new SAListValue<double>(_macMeas.PackedChanDemodBitStartp);
			this._traceArray[CDM_VRES_SLOT_PACKAGE_CHAN_BITS_LEHGTH].Value = new SAListValue<double>(_macMeas.PackedChanDemodBitLength);
			this._traceArray[CDM_VRES_SLOT_PACKAGE_MULTI_START_POINT].Value = new SAListValue<double>(_macMeas.PackedMuxDataDemodBitStartp);
			this._traceArray[CDM_VRES_SLOT_PACKAGE_MULTI_BITS_LENGTH].Value = new SAListValue<double>(_macMeas.PackedMuxDataDemodBitLength);
			this._traceArray[CDM_VRES_PREAMBLE_LENGTH].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(_macMeas.PreambleLengthTrace, this._preambleLengthTrace_Copy);
			this._traceArray[CDM_VRES_MAC_INDEX].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(_macMeas.MacIndexTrace, this._macIndexTrace_Copy);
			this._traceArray[CDM_VRES_CHAN_TYPE].Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(_macMeas.ChannelType, this._channelType_Copy);
			// The symbol width goes to its own parameter instead of _traceArray.
			this._traceSymbolWidth.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue(_macMeas.SymbolWidthVr, this._symbolWidthVr_Copy);

			// These scalars are published in both I/Q modes.
			this._totalPower.Value = this._macMeas.TotalPower;
			this._totalActivePow.Value = this._macMeas.TotalActivePow;
			this._nofActiveChannel.Value = this._macMeas.NofActiveChannel;
			this._outPreambleLength.Value = this._macMeas.PreambleLength;
			this._macIndex.Value = this._macMeas.MacIndex;
			this._firstSlotNum.Value = this._macMeas.FirstSlotNum;
			this._outDataModScheme.Value = this._macMeas.DataModScheme;
			this._frameOffset.Value = this._macMeas.FrameOffset;
			if (this.IsIqCombined())
			{
				this._maxactivePow.Value = this._macMeas.MaxactivePow;
				this._avgactivePow.Value = this._macMeas.AvgactivePow;
				this._maxInactivePow.Value = this._macMeas.MaxInactivePow;
				this._avgInactivePow.Value = this._macMeas.AvgInactivePow;
				this._minActivePow.Value = this._macMeas.MinActivePow;
				this._iAvgActivePow.Value = Double.NegativeInfinity;
				this._iMaxInActivePow.Value = Double.NegativeInfinity;
				this._qAvgActivePow.Value = Double.NegativeInfinity;
				this._qMaxInActivePow.Value = Double.NegativeInfinity;
				this._iMaxActivePow.Value = Double.NegativeInfinity;
				this._iMinActivePow.Value = Double.NegativeInfinity;
				this._qMaxActivePow.Value = Double.NegativeInfinity;
				this._qMinActivePow.Value = Double.NegativeInfinity;
			}
			else
			{
				this._iAvgActivePow.Value = this._macMeas.IAvgActivePow;
				this._iMaxInActivePow.Value = this._macMeas.IMaxInactivePow;
				this._qAvgActivePow.Value = this._macMeas.QAvgActivePow;
				this._qMaxInActivePow.Value = this._macMeas.QMaxInactivePow;
				this._iMaxActivePow.Value = this._macMeas.IMaxActivePow;
				this._iMinActivePow.Value = this._macMeas.IMinActivePow;
				this._qMaxActivePow.Value = this._macMeas.QMaxActivePow;
				this._qMinActivePow.Value = this._macMeas.QMinActivePow;
				this._maxactivePow.Value = Double.NegativeInfinity;
				this._avgactivePow.Value = Double.NegativeInfinity;
				this._maxInactivePow.Value = Double.NegativeInfinity;
				this._avgInactivePow.Value = Double.NegativeInfinity;
				this._minActivePow.Value = Double.NegativeInfinity;
			}
		}

		/// <summary>
		/// Builds the 21-value scalar trace from the result parameters, turning "no result" markers
		/// into NaN. The markers are negative infinity for most values, positive or negative
		/// infinity for the minimum powers, -1 for MAC index, and -1 or -999 for frame offset.
		/// Positions 0 to 10 use literals and 11 to 20 reuse trace constants with those values.
		/// </summary>
		private void PackScalarResults()
		{
			// E.g. a total power of negative infinity is stored as NaN in position 0, so it reads
			// as no value instead of an infinite power.
			if (this._totalPower.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[0] = double.NaN;
			}
			else
			{
				this._traceScalarResults[0] = this._totalPower.Value;
			}

			if (this._totalActivePow.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[1] = double.NaN;
			}
			else
			{
				this._traceScalarResults[1] = this._totalActivePow.Value;
			}

			if (this._maxactivePow.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[2] = double.NaN;
			}
			else
			{
				this._traceScalarResults[2] = this._maxactivePow.Value;
			}

			if (this._avgactivePow.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[3] = double.NaN;
			}
			else
			{
				this._traceScalarResults[3] = this._avgactivePow.Value;
			}

			if (this._maxInactivePow.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[4] = double.NaN;
			}
			else
			{
				this._traceScalarResults[4] = this._maxInactivePow.Value;
			}

			if (this._avgInactivePow.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[5] = double.NaN;
			}
			else
			{
				this._traceScalarResults[5] = this._avgInactivePow.Value;
			}

			if (this._nofActiveChannel.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[6] = double.NaN;
			}
			else
			{
				this._traceScalarResults[6] = this._nofActiveChannel.Value;
			}

			if (this._iAvgActivePow.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[7] = double.NaN;
			}
			else
			{
				this._traceScalarResults[7] = this._iAvgActivePow.Value;
			}

			if (this._iMaxInActivePow.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[8] = double.NaN;
			}
			else
			{
				this._traceScalarResults[8] = this._iMaxInActivePow.Value;
			}

			if (this._qAvgActivePow.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[9] = double.NaN;
			}
			else
			{
				this._traceScalarResults[9] = this._qAvgActivePow.Value;
			}

			if (this._qMaxInActivePow.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[10] = double.NaN;
			}
			else
			{
				this._traceScalarResults[10] = this._qMaxInActivePow.Value;
			}

			// Position 11 is the preamble length, written via the constant with value 11.
			if (this._outPreambleLength.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[CDM_VRES_MODULATION_SCHEME] = double.NaN;
			}
			else
			{
				this._traceScalarResults[CDM_VRES_MODULATION_SCHEME] = this._outPreambleLength.Value;
			}

			// Position 12 is the MAC index, with -1 meaning none.
			if (this._macIndex.Value == -1)
			{
				this._traceScalarResults[CDM_VRES_SLOT_CHAN_START_POINT] = double.NaN;
			}
			else
			{
				this._traceScalarResults[CDM_VRES_SLOT_CHAN_START_POINT] = this._macIndex.Value;
			}

			// Minimum powers treat both infinities as no value; maximum and average powers check
			// only negative infinity.
			if (this._minActivePow.Value == double.PositiveInfinity || this._minActivePow.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[CDM_VRES_SLOT_CHAN_BITS_LEHGTH] = double.NaN;
			}
			else
			{
				this._traceScalarResults[CDM_VRES_SLOT_CHAN_BITS_LEHGTH] = this._minActivePow.Value;
			}

			if (this._iMaxActivePow.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[CDM_VRES_SLOT_MULTI_START_POINT] = double.NaN;
			}
			else
			{
				this._traceScalarResults[CDM_VRES_SLOT_MULTI_START_POINT] = this._iMaxActivePow.Value;
			}

			if (this._iMinActivePow.Value == double.PositiveInfinity || this._iMinActivePow.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[CDM_VRES_SLOT_MULTI_BITS_LENGTH] = double.NaN;
			}
			else
			{
				this._traceScalarResults[CDM_VRES_SLOT_MULTI_BITS_LENGTH] = this._iMinActivePow.Value;
			}

			if (this._qMaxActivePow.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[CDM_VRES_PREAMBLE_LENGTH] = double.NaN;
			}
			else
			{
				this._traceScalarResults[CDM_VRES_PREAMBLE_LENGTH] = this._qMaxActivePow.Value;
			}

			if (this._qMinActivePow.Value == double.PositiveInfinity || this._qMinActivePow.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[CDM_VRES_MAC_INDEX] = double.NaN;
			}
			else
			{
				this._traceScalarResults[CDM_VRES_MAC_INDEX] = this._qMinActivePow.Value;
			}

			if (this._firstSlotNum.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[CDM_VRES_CHAN_TYPE] = double.NaN;
			}
			else
			{
				this._traceScalarResults[CDM_VRES_CHAN_TYPE] = this._firstSlotNum.Value;
			}

			if (this._outDataModScheme.Value == double.NegativeInfinity)
			{
				this._traceScalarResults[CDM_VRES_PACKAGE_CHAN_DEMOD_BITS] = double.NaN;
			}
			else
			{
				this._traceScalarResults[CDM_VRES_PACKAGE_CHAN_DEMOD_BITS] = this._outDataModScheme.Value;
			}

			// Frame offset treats both -1 and -999 as no value, giving NaN in position 20.
			if (this._frameOffset.Value == -1 || this._frameOffset.Value == -999)
			{
				this._traceScalarResults[CDM_VRES_PACKAGE_DATA_DEMOD_BITS] = double.NaN;
			}
			else
			{
				this._traceScalarResults[CDM_VRES_PACKAGE_DATA_DEMOD_BITS] = this._frameOffset.Value;
			}

			// A new list value wraps the shared array each time.
			this._traceArray[CDM_VRES_SCALAR_RESULTS].Value = new SAListValue<double>(_traceScalarResults);
		}

		/// <summary>
		/// Updates the valid microwave path settings when the measurement is swapped in.
		/// </summary>
		protected override void SwappedIn()
		{
			// After the base swap-in, the microwave path settings valid for the implemented
			// hardware are refreshed from the "Microwave Path Implemented" table.
			base.SwappedIn();
			var microwavePathAvail = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
			MicrowavePathStateUtility.UpdateValidSettings(this._dataDictionary, microwavePathAvail);
		}
	}

}
