/*
 * Runs a Bluetooth transmit analysis measurement. It registers parameters, dependency rules and
 * SCPI bindings in the shared data dictionary, then drives a MAC TransmitAnalysis object through
 * the base measurement state machine. OnSetup copies dictionary values into the MAC object, first
 * running an auto-attenuation, front-end gain or power-ranging operation on a separate sync engine
 * when needed to set trigger levels. OnAcquisition starts the MAC, and its Completed event signals
 * acquisition done; OnProcessResults then pulls results, applies hold, average type and limit
 * tests. ConstructRelationWithMac must run before PrepareResources, because it creates the MAC
 * object and results manager that the later calls use.
 */
using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InstInterfaces;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using Keysight.Ccl.Api;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using System;
using System.Collections;
using Xsa.Measurement.Core;
using CaptureBufferEnums = BriroDor.MAC.CaptureBufferEnums;
using BTEnums = BriroDor.MAC.BTEnums;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
using MiscEnums = BriroDor.MAC.MiscEnums;

namespace BriroDor.Measurements.TransmitAnalysisMeasurement
{
	/// <summary>
	/// Attenuation and diagnostic edits abort and restart a full acquisition. Limit, hold and IQ
	/// compensation edits only request a processing pass on the data already held, and they do so
	/// only while the dirty marker is clear.
	/// </summary>
	public class TransmitAnalysisMeasurement : MeasurementBase, IIQCaptureMeasurement
	{
		/// <summary>
		/// Boxed bool. OnMacCompleted sets it to true, and OnProcessResults reads and clears it
		/// under DataObject.SyncRoot, so MAC results are fetched once per completed acquisition.
		/// </summary>
		private object m_JustDidAcq = (object)false;
		/// <summary>
		/// Set by RestartCalculateAndProcessResults and cleared by OnProcessResults after
		/// ReprocessResults runs. A processing pass therefore recomputes MAC results with the new
		/// IQ compensation only when that setting changed.
		/// </summary>
		private bool m_NeedReprocess;
		/// <summary>
		/// Platform database fetched in the constructor. ConstructRelationWithMac hands it to the
		/// MAC, and DoPowerRanging uses it to decide whether power ranging is required.
		/// </summary>
		private Hashtable m_platformDB;
		private BluetoothResultsManager m_bluetoothResultsManager;
		private BriroDor.MAC.TransmitAnalysis m_macMeas;
		private SetupAssistant m_setupAssistant;
		private BluetoothMarkerDataHandler m_markerDataHandler;
		/// <summary>
		/// Starts true, but ConstructRelationWithMac sets it back to false and then sets it true
		/// again only when it creates a ranging or attenuation operator.
		/// </summary>
		private bool m_isAutoAttenEquipped = true;
		/// <summary>
		/// Set to true at the end of every OnProcessResults pass. Nothing in this class sets it
		/// back to false, so a reader that wants to spot the next update must clear it through the
		/// setter.
		/// </summary>
		private bool m_resultsUpdated;
		private IFrequencyParameter m_span;

		private IFrequencyParameter m_centerFreq;

		private IBooleanParameter m_internalPreampState;

		private IFrequencyParameter m_preselAdjust;

		private IRelativeAmplitudeParameter m_totalAttenuation;

		private IEnumParameter m_optAttenMinClip;

		private IBooleanParameter m_enforceAutoAtten;

		private IFrequencyParameter m_infoBw;

		private IBooleanParameter m_ifGainState;

		private IBooleanParameter m_ifGainAutoState;

		private IEnumParameter m_signalInput;

		private IEnumParameter m_inputCoupling;

		private DiagAcqParamEventHandlers m_diagDataAcqEventHandlers;

		private IEnumParameter m_ViewSelect;

		private IIntParameter m_ViewSelectNum;

		private AutoAttenuator m_autoAttenMop;

		private IBooleanParameter m_PacketTypeDetectAuto;

		private IMacSyncEngine m_commonIQAcq;

		private PreselectorParamEvents _preselectorEvents;

		private TriggerParamEvents _triggerParamEvents;

		private IRelativeAmplitudeParameter m_FeGain;

		private IEnumParameter m_FeGainMode;

		private AutoFeGain m_AutoFeGainMop;

		/// <summary>
		/// Last result returned by the front-end gain operator. AutoFeGain reads the gain, the
		/// preamp state and the peak power from it.
		/// </summary>
		private AutoFeGain.AutoRangeResults m_AutoRangeResults;

		private AutoPowerRanging m_AutoPowerRangingMop;

		private IRelativeAmplitudeParameter m_MixerLevelOffset;

		private IBooleanParameter m_MPAdapterPreamp;

		private IBooleanParameter m_limitTestState;

		private IAmplitudeParameter m_AvgPowerUpper;

		private IAmplitudeParameter m_AvgPowerLower;

		private IAmplitudeParameter m_PeakPowerUpper;

		private IRelativeAmplitudeParameter m_PeakPowerUpperRel;

		private IFrequencyParameter m_ICFTUpper;

		private IFrequencyParameter m_ICFTLower;

		private IFrequencyParameter m_DF1AvgUpper;

		private IFrequencyParameter m_DF1AvgLower;

		private IFrequencyParameter m_DF2MaxLower;

		private IDoubleParameter m_DF2DF1RatioLower;

		private IFrequencyParameter m_DH1DriftUpper;

		private IFrequencyParameter m_DH1DriftLower;

		private IFrequencyParameter m_DH1DriftRateUpper;

		private IFrequencyParameter m_DH1DriftRateLower;

		private IFrequencyParameter m_DH3DriftUpper;

		private IFrequencyParameter m_DH3DriftLower;

		private IFrequencyParameter m_DH3DriftRateUpper;

		private IFrequencyParameter m_DH3DriftRateLower;

		private IFrequencyParameter m_DH5DriftUpper;

		private IFrequencyParameter m_DH5DriftLower;

		private IFrequencyParameter m_DH5DriftRateUpper;

		private IFrequencyParameter m_DH5DriftRateLower;

		private IFrequencyParameter m_LEDriftUpper;

		private IFrequencyParameter m_LEDriftLower;

		private IFrequencyParameter m_LEDriftRateUpper;

		private IFrequencyParameter m_LEDriftRateLower;

		private IRelativeAmplitudeParameter m_RelPowerUpper;

		private IRelativeAmplitudeParameter m_RelPowerLower;

		private IFrequencyParameter m_FreqOffsetWIUpper;

		private IFrequencyParameter m_FreqOffsetWILower;

		private IFrequencyParameter m_FreqOffsetWOUpper;

		private IFrequencyParameter m_FreqOffsetWOLower;

		private IFrequencyParameter m_TotalFreqOffsetUpper;

		private IFrequencyParameter m_TotalFreqOffsetLower;

		private IDoubleParameter m_RmsDevmDQPSKUpper;

		private IDoubleParameter m_RmsDevmD8PSKUpper;

		private IDoubleParameter m_PeakDevmDQPSKUpper;

		private IDoubleParameter m_PeakDevmD8PSKUpper;

		private IDoubleParameter m_Pcnt99DevmDQPSKUpper;

		private IDoubleParameter m_Pcnt99DevmD8PSKUpper;

		private IBooleanParameter m_IQCompensation;

		private IEnumParameter m_averageType;

		private IEnumParameter m_holdResult;

		private IEnumParameter m_dataSource;

		private IBooleanParameter m_isCaptureBufferValid;

		/// <summary>
		/// Reports false when ConstructRelationWithMac could not create the IQ sync engine, because
		/// no ranging operator exists in that case.
		/// </summary>
		public bool IsAutoAttenEquipped => m_isAutoAttenEquipped;

		public bool ResultsUpdated
		{
			get
			{
				return m_resultsUpdated;
			}
			set
			{
				m_resultsUpdated = value;
			}
		}

		/// <summary>
		/// Marker handler for the 12 markers. It is also registered under ICommonMarkerDataHandler
		/// in the interface dictionary.
		/// </summary>
		public BluetoothMarkerDataHandler MarkerDataHandler => m_markerDataHandler;

		public TransmitAnalysisMeasurement(string name, IApplication parent, MeasConfig measConfig)
			: base(name, parent, measConfig)
		{
			// The SCPI name also prefixes the MeasReadFetch commands and the AVERage commands set
			// in InitializeComponent.
			base.ScpiName = "TX";
			base.DisplayName = TaResources.MeasurementName;
			base.HelpContext = 36403;
			// Read before Initialize runs, so the platform database must already be in the
			// dictionary when this measurement is built.
			m_platformDB = (Hashtable)base.DataDictionary.SafeGet("PlatformDatabase");
			m_JustDidAcq = false;
			// Initialize must come before InitializeComponent. GetObjectReference, which
			// Initialize calls, fills _averageMode, _averageState, _averageNumber and
			// _averageCounter, and InitializeComponent dereferences them.
			Initialize();
			InitializeComponent();
			IPhysicsRequestFactories service = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
			InitializeMeasResultSerializer();
			// The IQ pairs serializer is added only when the parent application exposes a capture
			// buffer. Other parents get only the measurement results serializer.
			IIQCaptureApplication iQCaptureApplication = base.ParentApplication as IIQCaptureApplication;
			if (iQCaptureApplication != null)
			{
				// The serializer reads the "DataFloat" entry of the capture application's IQ
				// table. StoreRawdataToCaptureBuffer points that entry at the native capture
				// buffer.
				CaptureBufferSerializerBase value = new CaptureBufferSerializerBase(base.ParentApplication.ApplicationInfo.ScpiName, iQCaptureApplication, "DataFloat");
				base.DataSerializers.Add(DataContainerType.IQPairs, value);
			}
		}

		protected override void Initialize()
		{
			base.Initialize();
			// Order matters here. CreateDataObjects creates the parameters that GetObjectReference
			// looks up, InitializeDR passes those references to the dependency infos, and
			// InitializeEvents subscribes to them last.
			_viewAdapter.InitializeDisplayTitle(base.Name, MeasurementViewAdapter.DisplayTitleScpi.None);
			_dataDictionary["ActiveIFDB"] = new ActiveIFDatabase(_dataDictionary, IFPathSelection.WideBandwidth3, false);
			_measReadFetch = new MeasReadFetch(base.ScpiName, 9, needPrefixUnit: true, UpdateMeasReadFetchData);
			// Built before CreateDataObjects because BTMarkerFunctionStateFactory takes this
			// handler. The handler is initialized only after the dependency resolver and events
			// are in place.
			m_markerDataHandler = new BluetoothMarkerDataHandler(12, _dataDictionary);
			CreateDataObjects();
			GetObjectReference();
			InitializeDR();
			InitializeEvents();
			m_markerDataHandler.Initialize();
			base.InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), m_markerDataHandler);
			IStringParameter stringParameter = base.DataDictionary.SafeGet<IStringParameter>("ActiveViewName");
			// Only the default value is changed, so a view name already set or recalled stays as
			// it is until a preset.
			stringParameter.DefaultValue = "TxAnalysisQuadView";
		}

		protected override void Dispose(bool disposing)
		{
			// The MAC object and the sync engine are disposed only on an explicit dispose. Both
			// references are cleared on every path so later calls cannot reach a released object.
			if (disposing)
			{
				if (m_macMeas != null)
				{
					((DisposableMarshalByRefBase)m_macMeas).Dispose();
				}
				if (m_commonIQAcq != null)
				{
					((IDisposable)m_commonIQAcq).Dispose();
				}
			}
			m_macMeas = null;
			m_commonIQAcq = null;
			base.Dispose(disposing);
		}

		private void CreateDataObjects()
		{
			// The manager gathers every state factory added below. It is disposed at the end of
			// this method, after the last factory has been added.
			StateFactoryManager stateFactoryManager = new StateFactoryManager(_dataDictionary, base.ScpiExtender);
			stateFactoryManager.Add(new DiagAcqParamFactory(_dataDictionary, base.ScpiName, null), enableOnly: true);
			m_diagDataAcqEventHandlers = new DiagAcqParamEventHandlers(base.DataDictionary, base.ScpiName);
			Hashtable hashtable = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			// The platform database must hold both keys as booleans, otherwise the casts throw
			// during construction.
			bool flag = (bool)hashtable["RFBurst Trigger Available"];
			bool flag2 = (bool)hashtable["Periodic Timer Available"];
			// Without an RF burst trigger, only the video and external aux sources are offered.
			TriggerSource[] availableTriggerSources = flag ? TriggerUtils.StandardRFBurstTriggerSources : new TriggerSource[2]
			{
				TriggerSource.Video,
				TriggerSource.ExternalAux
			};
			// Periodic timer match is offered as the sync source only when both the periodic timer
			// and the RF burst trigger exist. Otherwise the trigger event is the sync source.
			PeriodTrigSyncSource availableTriggerSyncSource = (flag2 && flag) ? PeriodTrigSyncSource.PeriodicTimerMatch : PeriodTrigSyncSource.TriggerEvent;
			stateFactoryManager.Add(new TriggerParamFactory(base.DataDictionary, base.ScpiName, useVideoTrigger: true, useRfBurstLevelRelative: true, base.MeasConfig.SupportBBIQ, availableTriggerSources, availableTriggerSyncSource, defaultAutoTrigState: false, supportTriggerHoldoffType: true, false, true), enableOnly: true);
			// Marks the RF burst and periodic timer sources as supported or not for this
			// measurement, using the same platform flags.
			TriggerUtils.SetMeasurementSupportsTriggerSource(base.DataDictionary, TriggerSource.RFBurst, flag);
			TriggerUtils.SetMeasurementSupportsTriggerSource(base.DataDictionary, TriggerSource.PeriodicTimer, flag2);
			_triggerParamEvents = new TriggerParamEvents(base.DataDictionary, base.EventsManager);
			stateFactoryManager.Add(new StateFactoryIF(base.DataDictionary, this), enableOnly: true);
			stateFactoryManager.Add(new AttenParamFactory(base.DataDictionary), enableOnly: true);
			stateFactoryManager.Add(new FeGainStateFactory(base.DataDictionary), enableOnly: true);
			m_FeGain = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
			m_FeGainMode = _dataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
			m_MPAdapterPreamp = _dataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");
			m_MixerLevelOffset = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset");
			((IParameter<bool>)(base.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto"))).DefaultValue = false;
			((IParameter<bool>)(base.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto"))).Value = false;
			stateFactoryManager.Add(new PreselectorParamStateFactory(base.DataDictionary), enableOnly: true);
			_preselectorEvents = new PreselectorParamEvents(base.DataDictionary, base.EventsManager);
			stateFactoryManager.Add(new MicrowavePathStateFactory(base.DataDictionary), enableOnly: true);
			// The IF path selection state is created here only when the parent dictionary does not
			// already hold "IFPathMode". This avoids a second definition of a parameter the
			// application already owns.
			if (!_dataDictionary.Parent.Contains("IFPathMode"))
			{
				stateFactoryManager.Add(new IFPathSelectionStateFactory(_dataDictionary, createScpi: false), enableOnly: true);
			}
			stateFactoryManager.Add(new BtCFStateFactory(_dataDictionary, (ApplicationBase)base.ParentApplication, base.MeasConfig.SupportBBIQ), enableOnly: true);
			stateFactoryManager.Add(new ResultStateFactory(_dataDictionary), enableOnly: true);
			stateFactoryManager.Add(new ParameterStateFactory(_dataDictionary, (ApplicationBase)base.ParentApplication, base.ScpiName), enableOnly: true);
			stateFactoryManager.Add(new LimitStateFactory(_dataDictionary, (ApplicationBase)base.ParentApplication, base.ScpiName), enableOnly: true);
			stateFactoryManager.Add(new BTMarkerFunctionStateFactory(12, m_markerDataHandler), enableOnly: true);
			// Twelve markers, the same count given to BluetoothMarkerDataHandler and
			// BTMarkerFunctionStateFactory. Each marker's X value and band edges get step and knob
			// providers that scale with the current Span and FftPoints, and X values are formatted
			// in Hz.
			for (int i = 0; i < 12; i++)
			{
				IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
				IIntParameter fftPoints = _dataDictionary.SafeGet<IIntParameter>("FftPoints");
				((INumericParameter)(base.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i])).FormattedValueSuffix = "Hz";
				((INumericParameter)(base.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i])).StepProvider = new MarkerXStepProvider(span);
				((INumericParameter)(base.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue")[i])).RpgProvider = new MarkerXRpgProvider(span, fftPoints);
				((INumericParameter)(base.DataDictionary.SafeGet<IDoubleParameterArray>(CBluetoothNames.MarkerBandSpan)[i])).StepProvider = new MarkerWidthStepProvider(span, fftPoints);
				((INumericParameter)(base.DataDictionary.SafeGet<IDoubleParameterArray>(CBluetoothNames.MarkerBandSpan)[i])).RpgProvider = new MarkerWidthRpgProvider(span, fftPoints);
				((INumericParameter)(base.DataDictionary.SafeGet<IDoubleParameterArray>(CBluetoothNames.MarkerBandRight)[i])).StepProvider = new MarkerWidthStepProvider(span, fftPoints);
				((INumericParameter)(base.DataDictionary.SafeGet<IDoubleParameterArray>(CBluetoothNames.MarkerBandRight)[i])).RpgProvider = new MarkerWidthRpgProvider(span, fftPoints);
				((INumericParameter)(base.DataDictionary.SafeGet<IDoubleParameterArray>(CBluetoothNames.MarkerBandLeft)[i])).StepProvider = new MarkerWidthStepProvider(span, fftPoints);
				((INumericParameter)(base.DataDictionary.SafeGet<IDoubleParameterArray>(CBluetoothNames.MarkerBandLeft)[i])).RpgProvider = new MarkerWidthRpgProvider(span, fftPoints);
			}
			stateFactoryManager.Add(new BBIQRangeParamFactory(_dataDictionary, false, base.ScpiName), enableOnly: true);
			stateFactoryManager.Dispose();
		}

		private void GetObjectReference()
		{
			// The averaging parameters are base-class fields. Their limits are set here: 1 to
			// 10000 averages with a default of 10, and the counter's maximum follows the number's
			// maximum.
			_averageMode = base.DataDictionary.SafeGet<IExpRepeatParameter>("Average Mode");
			_averageState = base.DataDictionary.SafeGet<IBooleanParameter>("Average State");
			_averageNumber = base.DataDictionary.SafeGet<IIntParameter>("Average Number");
			_averageCounter = base.DataDictionary.SafeGet<IIntParameter>("Average Counter");
			_averageNumber.DisplayName = "Avg/Hold Number";
			_averageNumber.MaxValue = 10000;
			_averageNumber.MinValue = 1;
			_averageNumber.DefaultValue = 10;
			_averageCounter.MaxValue = _averageNumber.MaxValue;
			m_PacketTypeDetectAuto = _dataDictionary.SafeGet<IBooleanParameter>("PacketTypeDetectAuto");
			m_span = _dataDictionary.SafeGet<IFrequencyParameter>("Span");
			m_centerFreq = (IFrequencyParameter)base.DataDictionary.SafeGet("Center Frequency");
			m_totalAttenuation = (IRelativeAmplitudeParameter)base.DataDictionary.SafeGet("TotalAtten");
			m_enforceAutoAtten = (IBooleanParameter)base.DataDictionary.SafeGet("_EnforceAutoAtten");
			m_optAttenMinClip = (IEnumParameter)base.DataDictionary.SafeGet("Optimize Mechanical Atten Range");
			// When the dictionary has no "Optimize Mechanical Atten Range", a standalone parameter
			// takes its place. InitializeEvents looks up the dictionary key again, so no
			// DataTouched handler is attached to this fallback.
			if (m_optAttenMinClip == null)
			{
				m_optAttenMinClip = CreatePowRagneOptCommand();
			}
			m_internalPreampState = (IBooleanParameter)base.DataDictionary.SafeGet("Internal Preamp");
			m_preselAdjust = (IFrequencyParameter)base.DataDictionary.SafeGet("Preselector Adjust");
			m_signalInput = (IEnumParameter)base.DataDictionary.SafeGet("RF Signal Input");
			m_inputCoupling = (IEnumParameter)base.DataDictionary.SafeGet("Input Coupling");
			// Uses the indexer with "as", unlike the SafeGet calls around it. These two may be
			// null when the keys are absent or of another type, and SetupDiagAcqParams null-checks
			// m_isCaptureBufferValid before using it.
			m_dataSource = (base.DataDictionary["DataSource"] as IEnumParameter);
			m_isCaptureBufferValid = (base.DataDictionary["IsCaptureBufferValid"] as IBooleanParameter);
			m_infoBw = _dataDictionary.SafeGet<IFrequencyParameter>("InfoBw");
			m_ifGainState = (IBooleanParameter)base.DataDictionary.SafeGet("IFGain");
			m_ifGainAutoState = (IBooleanParameter)base.DataDictionary.SafeGet("IFGainAuto");
			m_ViewSelect = base.DataDictionary.SafeGet<IEnumParameter>("ViewSelect");
			m_ViewSelectNum = base.DataDictionary.SafeGet<IIntParameter>("ViewSelectNum");
			m_IQCompensation = (IBooleanParameter)base.DataDictionary.SafeGet("IQCompensation");
			m_averageType = (IEnumParameter)base.DataDictionary.SafeGet("AverageType");
			m_holdResult = base.DataDictionary.SafeGet<IEnumParameter>("HoldResultType");
			m_limitTestState = (IBooleanParameter)base.DataDictionary.SafeGet("LimitTestState");
			m_AvgPowerUpper = (IAmplitudeParameter)base.DataDictionary.SafeGet("AvgPowerUpper");
			m_AvgPowerLower = (IAmplitudeParameter)base.DataDictionary.SafeGet("AvgPowerLower");
			m_PeakPowerUpper = (IAmplitudeParameter)base.DataDictionary.SafeGet("PeakPowerUpper");
			m_PeakPowerUpperRel = (IRelativeAmplitudeParameter)base.DataDictionary.SafeGet("PeakPowerRel");
			m_ICFTUpper = (IFrequencyParameter)base.DataDictionary.SafeGet("ICFTUpper");
			m_ICFTLower = (IFrequencyParameter)base.DataDictionary.SafeGet("ICFTLower");
			m_DF1AvgUpper = (IFrequencyParameter)base.DataDictionary.SafeGet("DF1AvgUpper");
			m_DF1AvgLower = (IFrequencyParameter)base.DataDictionary.SafeGet("DF1AvgLower");
			m_DF2MaxLower = (IFrequencyParameter)base.DataDictionary.SafeGet("DF2MaxLower");
			m_DF2DF1RatioLower = (IDoubleParameter)base.DataDictionary.SafeGet("DF2DF1RatioLower");
			m_DH1DriftUpper = (IFrequencyParameter)base.DataDictionary.SafeGet("DH1DriftUpper");
			m_DH1DriftLower = (IFrequencyParameter)base.DataDictionary.SafeGet("DH1DriftLower");
			m_DH1DriftRateUpper = (IFrequencyParameter)base.DataDictionary.SafeGet("DH1DriftRateUpper");
			m_DH1DriftRateLower = (IFrequencyParameter)base.DataDictionary.SafeGet("DH1DriftRateLower");
			m_DH3DriftUpper = (IFrequencyParameter)base.DataDictionary.SafeGet("DH3DriftUpper");
			m_DH3DriftLower = (IFrequencyParameter)base.DataDictionary.SafeGet("DH3DriftLower");
			m_DH3DriftRateUpper = (IFrequencyParameter)base.DataDictionary.SafeGet("DH3DriftRateUpper");
			m_DH3DriftRateLower = (IFrequencyParameter)base.DataDictionary.SafeGet("DH3DriftRateLower");
			m_DH5DriftUpper = (IFrequencyParameter)base.DataDictionary.SafeGet("DH5DriftUpper");
			m_DH5DriftLower = (IFrequencyParameter)base.DataDictionary.SafeGet("DH5DriftLower");
			m_DH5DriftRateUpper = (IFrequencyParameter)base.DataDictionary.SafeGet("DH5DriftRateUpper");
			m_DH5DriftRateLower = (IFrequencyParameter)base.DataDictionary.SafeGet("DH5DriftRateLower");
			m_LEDriftUpper = (IFrequencyParameter)base.DataDictionary.SafeGet("DH5DriftUpper");
			m_LEDriftLower = (IFrequencyParameter)base.DataDictionary.SafeGet("DH5DriftLower");
			m_LEDriftRateUpper = (IFrequencyParameter)base.DataDictionary.SafeGet("DH5DriftRateUpper");
			m_LEDriftRateLower = (IFrequencyParameter)base.DataDictionary.SafeGet("DH5DriftRateLower");
			m_RelPowerUpper = (IRelativeAmplitudeParameter)base.DataDictionary.SafeGet("RelPowerUpper");
			m_RelPowerLower = (IRelativeAmplitudeParameter)base.DataDictionary.SafeGet("RelPowerLower");
			m_FreqOffsetWIUpper = (IFrequencyParameter)base.DataDictionary.SafeGet("FreqOffsetWIUpper");
			m_FreqOffsetWILower = (IFrequencyParameter)base.DataDictionary.SafeGet("FreqOffsetWILower");
			m_FreqOffsetWOUpper = (IFrequencyParameter)base.DataDictionary.SafeGet("FreqOffsetWOUpper");
			m_FreqOffsetWOLower = (IFrequencyParameter)base.DataDictionary.SafeGet("FreqOffsetWOLower");
			m_TotalFreqOffsetUpper = (IFrequencyParameter)base.DataDictionary.SafeGet("TotalFreqOffsetUpper");
			m_TotalFreqOffsetLower = (IFrequencyParameter)base.DataDictionary.SafeGet("TotalFreqOffsetLower");
			m_RmsDevmDQPSKUpper = (IDoubleParameter)base.DataDictionary.SafeGet("RmsDevmDQPSKUpper");
			m_RmsDevmD8PSKUpper = (IDoubleParameter)base.DataDictionary.SafeGet("RmsDevmD8PSKUpper");
			m_PeakDevmDQPSKUpper = (IDoubleParameter)base.DataDictionary.SafeGet("PeakDevmDQPSKUpper");
			m_PeakDevmD8PSKUpper = (IDoubleParameter)base.DataDictionary.SafeGet("PeakDevmD8PSKUpper");
			m_Pcnt99DevmDQPSKUpper = (IDoubleParameter)base.DataDictionary.SafeGet("Pcnt99DevmDQPSKUpper");
			m_Pcnt99DevmD8PSKUpper = (IDoubleParameter)base.DataDictionary.SafeGet("Pcnt99DevmD8PSKUpper");
		}

		private void InitializeDR()
		{
			// The resolver locks on the same DataObject.SyncRoot used for setup and processing, so
			// dependency updates and MAC setup do not interleave.
			base.DependencyResolver.StateLock = DataObject.SyncRoot;
			_dependencyResolver.Add(new TXAbortRestartDepInfo(this, _dataDictionary));
			TriggerDepFactory.AddDeps(_dependencyResolver, base.DataDictionary, useVideoTrig: true, supportTriggerHoldoffType: true, useExt3: true, useExt4: true);
			base.DependencyResolver.Add(new ViewEnumDepInfo(m_ViewSelect, m_ViewSelectNum));
			base.DependencyResolver.Add(new ViewNumDepInfo(m_ViewSelectNum, m_ViewSelect));
			_dependencyResolver.Add(new IfGainAutoManDepInfo(m_ifGainAutoState));
			// The IF gain state rule depends on attenuation, preamp, center frequency and info
			// bandwidth, so it is given all of those parameters.
			_dependencyResolver.Add(new IfGainStateDepInfo(m_ifGainState, m_ifGainAutoState, m_totalAttenuation, m_internalPreampState, m_centerFreq, m_infoBw));
			_dependencyResolver.Add(new InternalPreampOnOffDepInfo(base.DataDictionary));
			_dependencyResolver.Add(new InternalPreampBandDepInfo(base.DataDictionary));
			_dependencyResolver.Add(new SignalInputPortDepInfo(base.DataDictionary));
			_dependencyResolver.Add(new SignalInputDepInfo(base.DataDictionary));
			_dependencyResolver.Add(new InputCouplingDepInfo(base.DataDictionary));
			DependencyResolver.Add(new RefOscDepInfo(base.DataDictionary));
			DependencyResolver.Add(new ExtFreqRefDepInfo(base.DataDictionary));
			DependencyResolver.Add(new ExtGainPreampDepInfo(base.DataDictionary));
			// The two Type arrays name the other dependency infos that AttenParamFactory groups
			// with the attenuation rules. The center frequency rule appears in both groups.
			AttenParamFactory.AddAttenDepInfos(base.DataDictionary, DependencyResolver, m_infoBw, new Type[2]
			{
				typeof(BTCenterFrequencyDepInfo),
				typeof(InternalPreampOnOffDepInfo)
			}, new Type[2]
			{
				typeof(BTCenterFrequencyDepInfo),
				typeof(ElecAttenOnDepInfo)
			});
			AttenParamFactory.AddPreAdjustAutoAttenDepInfos(base.DataDictionary, DependencyResolver, m_infoBw);
			AttenParamFactory.AddAttenAbortAndRestartDepInfos(base.DataDictionary, DependencyResolver, this, preAdjustAutoAttenAvailable: true);
			// Front-end gain dependency and restart rules are registered only on hardware that has
			// front-end gain.
			if (IoUtils.FeGainAvailable())
			{
				FeGainStateFactory.AddFeGainDepInfo(base.DataDictionary, DependencyResolver);
				FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(base.DataDictionary, DependencyResolver, this);
			}
			Type[] otherDepInfosInAMap = new Type[1]
			{
				typeof(BTCenterFrequencyDepInfo)
			};
			_dependencyResolver.Add(new CommonPreselectorAdjustDepInfo(base.DataDictionary, m_infoBw, otherDepInfosInAMap));
			DependencyResolver.Add(new IsBandZeroDepInfo(base.DataDictionary, m_infoBw, new Type[1]
			{
				typeof(BTCenterFrequencyDepInfo)
			}));
			Type[] bypassCFSpanCheckDepInfos = new Type[3]
			{
				typeof(InternalPreampOnOffDepInfo),
				typeof(InternalPreampBandDepInfo),
				typeof(BTCenterFrequencyDepInfo)
			};
			// The low-band switch bypass rule lets the listed preamp and center frequency rules
			// skip the center frequency and span check.
			MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, lnpImplemented: true, mpbImplemented: true, new LowBandSwitchBypassCFSpanDepInfo(base.DataDictionary, bypassCFSpanCheckDepInfos));
			m_preselAdjust = (IFrequencyParameter)base.DataDictionary.SafeGet("Preselector Adjust");
			_dependencyResolver.Add(new PreSelectDepInfo(base.DataDictionary));
			BluetoothModeDepFactory.AddDependencyInfo(_dependencyResolver, base.DataDictionary, this);
			_dependencyResolver.Add(new AcquisitionTimeDepInfo(_dataDictionary));
			_dependencyResolver.Add(new CenterOfAcquisitionTimeDefInfo(_dataDictionary));
			_dependencyResolver.Add(new SpanDepInfo(_dataDictionary, _messageServiceRef));
			_dependencyResolver.Add(new IfBWDepInfo(_dataDictionary));
			_dependencyResolver.Add(new LimitsDepInfo(_dataDictionary));
			_dependencyResolver.Add(new XScaleRefLevelDemodDepInfo(_dataDictionary));
			_dependencyResolver.Add(new XScaleDivDemodDepInfo(_dataDictionary));
			_dependencyResolver.Add(new XScaleRefPosDemodDepInfo(_dataDictionary));
			_dependencyResolver.Add(new XAutoScalingDemodDepInfo(_dataDictionary));
			_dependencyResolver.Add(new DemodTimeDepInfo(_dataDictionary));
			_dependencyResolver.Add(new XScaleRefLevelRfEnvDepInfo(_dataDictionary));
			_dependencyResolver.Add(new XScaleDivRfEnvDepInfo(_dataDictionary));
			_dependencyResolver.Add(new XScaleRefPosRfEnvDepInfo(_dataDictionary));
			_dependencyResolver.Add(new XAutoScalingRfEnvDepInfo(_dataDictionary));
			_dependencyResolver.Add(new YScaleRefLevelRfEnvDepInfo(_dataDictionary));
			_dependencyResolver.Add(new YScaleDivRfEnvDepInfo(_dataDictionary));
			_dependencyResolver.Add(new YScaleRefPosRfEnvDepInfo(_dataDictionary));
			_dependencyResolver.Add(new YAutoScalingRfEnvDepInfo(_dataDictionary));
			_dependencyResolver.Add(new YScaleRefLevelDemodDepInfo(_dataDictionary));
			_dependencyResolver.Add(new YScaleDivDemodDepInfo(_dataDictionary));
			_dependencyResolver.Add(new YScaleRefPosDemodDepInfo(_dataDictionary));
			_dependencyResolver.Add(new YAutoScalingDemodDepInfo(_dataDictionary));
			_dependencyResolver.Add(new DoYAutoScaleDemodDepInfo(_dataDictionary));
			_dependencyResolver.Add(new YScaleRefLevelRfFFTDepInfo(_dataDictionary));
			_dependencyResolver.Add(new YScaleDivRfFFTDepInfo(_dataDictionary));
			_dependencyResolver.Add(new YScaleRefPosRfFFTDepInfo(_dataDictionary));
			_dependencyResolver.Add(new YAutoScalingRfFFTDepInfo(_dataDictionary));
			_dependencyResolver.Add(new AverageModeDepInfo(_dataDictionary));
			_dependencyResolver.Add(new AverageStateDepInfo(_dataDictionary));
			_dependencyResolver.Add(new AverageNumberDepInfo(_dataDictionary));
			_dependencyResolver.Add(new BurstSyncDepInfo(_dataDictionary));
			_dependencyResolver.Add(new OutputPowerStartMarkerDepInfo(_dataDictionary));
			_dependencyResolver.Add(new OutputPowerStopMarkerDepInfo(_dataDictionary));
			_dependencyResolver.Add(new GFSKStartMarkerDepInfo(_dataDictionary));
			_dependencyResolver.Add(new GFSKStopMarkerDepInfo(_dataDictionary));
			_dependencyResolver.Add(new DPSKStartMarkerDepInfo(_dataDictionary));
			_dependencyResolver.Add(new DPSKStopMarkerDepInfo(_dataDictionary));
			_dependencyResolver.Add(new DeviceTypeDepInfo(_dataDictionary));
			_dependencyResolver.Add(new UIPacketTypeDepInfo(_dataDictionary));
			_dependencyResolver.Add(new TXRadioStdDepInfo(_dataDictionary, this));
			_dependencyResolver.Add(new PacketTypeDetectAutoDepInfo(_dataDictionary));
			_dependencyResolver.Add(new IQCompensationDepInfo(_dataDictionary));
			_dependencyResolver.Add(new Limit8DPSKDepInfo(_dataDictionary));
			_dependencyResolver.Add(new LimitDQPSKDepInfo(_dataDictionary));
			AmplitudeCorrectionUtilities.AddDepInfos(base.MeasConfig, this, DependencyResolver);
			AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(base.MeasConfig, this, DependencyResolver);
			_dependencyResolver.Add(new BbiqSignalInputDepInfo(base.DataDictionary));
			BBIQRangeParamFactory.AddBbiqRangeDepInfos(base.DataDictionary, _dependencyResolver);
			BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(base.DataDictionary, _dependencyResolver, this);
			// Init must come after every Add, so any new dependency info has to be registered
			// above this line.
			_dependencyResolver.Init();
		}

		private void InitializeEvents()
		{
			// Any attenuation change or diagnostic acquisition change goes through
			// DoAbortAndRestart, which marks the results dirty before restarting.
			EventHandler eventHandler = DoAbortAndRestart;
			AttenParamFactory.RestartAttenParameterValueChanged += eventHandler;
			AttenParamFactory.InitializeEvents(this);
			m_diagDataAcqEventHandlers.UpdateDiagAcqData += eventHandler;
			IFrequencyParameter freqParm = _dataDictionary["Center Frequency"] as IFrequencyParameter;
			IFrequencyParameter freqSpanParam = _dataDictionary["InfoBw"] as IFrequencyParameter;
			// Center frequency and info bandwidth are passed together so the base class can react
			// to frequency changes of either one.
			SubscribeToFrequencyChangeEvents(freqParm, freqSpanParam);
			IEnumParameter enumParameter = base.DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
			if (enumParameter != null)
			{
				((IDataObject)enumParameter).DataTouched += optAttenMinClip_DataTouched;
			}
			// Changing the data source between hardware and capture buffer restarts the
			// measurement.
			RegisterWithRestartHandler(m_dataSource);
			InitializePostProcessEvents();
		}

		protected override void OnPresetting(object sender, EventArgs e)
		{
			base.OnPresetting(sender, e);
			// Electrical attenuation state is enabled before the base preset runs, so the preset
			// can write its default.
			IBooleanParameter booleanParameter = base.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
			booleanParameter.Enabled = true;
		}

		protected override void OnPresetted(object sender, EventArgs e)
		{
			base.OnPresetted(sender, e);
			IBooleanParameter booleanParameter = base.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
			// After a preset, IQ compensation is disabled. Without an EDR license the DH/DM packet
			// type choice is also disabled.
			m_IQCompensation.Enabled = false;
			IEnumParameter enumParameter = _dataDictionary.SafeGet<IEnumParameter>("UIacketType");
			if (!BluetoothUtilities.IsLicensed(BluetoothType.ModeBluetoothEdr))
			{
				enumParameter.GetEnumMemberInfo(BTEnums.PacketTypeEnum.DhxDmx).Enabled = false;
			}
		}

		private void DoAbortAndRestart(object sender, EventArgs e)
		{
			// Setting the dirty marker first makes OnLimit_ValueChanged and
			// RestartCalculateAndProcessResults ignore edits until OnProcessResults clears it, so
			// a restart is not followed by a stale-data processing pass.
			_dirtyMarker.Value = true;
			AbortAndRestart();
		}

		private void InitializePostProcessEvents()
		{
			EventHandler value = RestartCalculateAndProcessResults;
			// IQ compensation needs the MAC to recompute its results, so it uses the reprocess
			// handler. Limits, hold and average type only need the results manager to run again.
			m_IQCompensation.ValueChanged += value;
			EventHandler value2 = OnLimit_ValueChanged;
			m_averageType.ValueChanged += value2;
			m_limitTestState.ValueChanged += value2;
			m_holdResult.ValueChanged += value2;
			m_AvgPowerUpper.ValueChanged += value2;
			m_AvgPowerLower.ValueChanged += value2;
			m_PeakPowerUpper.ValueChanged += value2;
			m_PeakPowerUpperRel.ValueChanged += value2;
			m_ICFTUpper.ValueChanged += value2;
			m_ICFTLower.ValueChanged += value2;
			m_DF1AvgUpper.ValueChanged += value2;
			m_DF1AvgLower.ValueChanged += value2;
			m_DF2MaxLower.ValueChanged += value2;
			m_DF2DF1RatioLower.ValueChanged += value2;
			m_DH1DriftUpper.ValueChanged += value2;
			m_DH1DriftLower.ValueChanged += value2;
			m_DH1DriftRateUpper.ValueChanged += value2;
			m_DH1DriftRateLower.ValueChanged += value2;
			m_DH3DriftUpper.ValueChanged += value2;
			m_DH3DriftLower.ValueChanged += value2;
			m_DH3DriftRateUpper.ValueChanged += value2;
			m_DH3DriftRateLower.ValueChanged += value2;
			m_DH5DriftUpper.ValueChanged += value2;
			m_DH5DriftLower.ValueChanged += value2;
			m_DH5DriftRateUpper.ValueChanged += value2;
			m_DH5DriftRateLower.ValueChanged += value2;
			m_LEDriftUpper.ValueChanged += value2;
			m_LEDriftLower.ValueChanged += value2;
			m_LEDriftRateUpper.ValueChanged += value2;
			m_LEDriftRateLower.ValueChanged += value2;
			m_RelPowerUpper.ValueChanged += value2;
			m_RelPowerLower.ValueChanged += value2;
			m_FreqOffsetWIUpper.ValueChanged += value2;
			m_FreqOffsetWILower.ValueChanged += value2;
			m_FreqOffsetWOUpper.ValueChanged += value2;
			m_FreqOffsetWOLower.ValueChanged += value2;
			m_TotalFreqOffsetUpper.ValueChanged += value2;
			m_TotalFreqOffsetLower.ValueChanged += value2;
			m_RmsDevmDQPSKUpper.ValueChanged += value2;
			m_RmsDevmD8PSKUpper.ValueChanged += value2;
			m_PeakDevmDQPSKUpper.ValueChanged += value2;
			m_PeakDevmD8PSKUpper.ValueChanged += value2;
		}

		private void OnLimit_ValueChanged(object sender, EventArgs e)
		{
			// When the marker is dirty, a restart is already under way, and its own
			// OnProcessResults pass will run the limit test with the new values.
			if (!_dirtyMarker.Value)
			{
				SignalMeasControlEv(MeasControlEv.MeasControlEvProcess);
			}
		}

		private void RestartCalculateAndProcessResults(object sender, EventArgs e)
		{
			// When the marker is dirty, the flag stays unset because SetParametersToMac passes the
			// current IQCompensation value to the MAC during the restart's setup.
			if (!_dirtyMarker.Value)
			{
				m_NeedReprocess = true;
				SignalMeasControlEv(MeasControlEv.MeasControlEvProcess);
			}
		}

		/// <summary>
		/// Touching the optimize-range parameter forces an auto-attenuation on the next setup.
		/// SetupAutoAttenAndTriggerParams sees _EnforceAutoAtten as true, runs the operator and
		/// clears the flag.
		/// </summary>
		private void optAttenMinClip_DataTouched(object sender, EventArgs e)
		{
			IBooleanParameter booleanParameter = base.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
			booleanParameter.Value = true;
			AbortAndRestart(forceRestart: true);
		}

		/// <summary>
		/// Averaging defaults to repeat mode and off. State and count get the TX AVERage SCPI
		/// commands, while the counter is saved only as result data and has no SCPI command or
		/// query.
		/// </summary>
		private void InitializeComponent()
		{
			_averageMode.SaveRecallType = SaveRecallType.AllStates;
			_averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
			_averageMode.Value = ExpRepeatParameter.ExpRepeat.Repeat;
			_averageState.SaveRecallType = SaveRecallType.AllStates;
			_averageState.DefaultValue = false;
			_averageState.Value = false;
			base.ScpiExtender.SetScpiCommand(_averageState, "[:SENSe]:TX:AVERage[:STATe]");
			base.ScpiExtender.SetScpiQuery(_averageState, "[:SENSe]:TX:AVERage[:STATe]");
			_averageNumber.SaveRecallType = SaveRecallType.AllStates;
			base.ScpiExtender.SetScpiCommand(_averageNumber, "[:SENSe]:TX:AVERage:COUNt");
			base.ScpiExtender.SetScpiQuery(_averageNumber, "[:SENSe]:TX:AVERage:COUNt");
			_averageCounter.SaveRecallType = SaveRecallType.ResultData;
			base.ScpiExtender.SetScpiCommand(_averageCounter, null);
			base.ScpiExtender.SetScpiQuery(_averageCounter, null);
		}

		private void InitializeMeasResultSerializer()
		{
			// Dictionary keys the results serializer writes as columns. Each key must exist in the
			// data dictionary under that exact name.
			string[] columns = new string[]
			{
				"Center Frequency",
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
				"Trigger Holdoff Type",
				"External1 Trigger Zero Span Delay Comp",
				"External2 Trigger Zero Span Delay Comp",
				"RFBurst Trigger Zero Span Delay Comp",
				"Span",
				"IFGain",
				"IFGainAuto",
				"InfoBw",
				"IFFilterType",
				"BTModeAcqTime",
				"ChannelNum",
				"DeviceType",
				"Geography",
				"LMHChannel",
				"RadioMode",
				"UIacketType",
				"DetectPacketType",
				"HoldResultType",
				"OutputPowerStartMarker",
				"OutputPowerStopMarker",
				"GFSKStartMarker",
				"GFSKStopMarker",
				"DPSKStartMarker",
				"DPSKStopMarker",
				"IQCompensation",
				"LimitTestState",
				"AvgPowerUpper",
				"AvgPowerTestLower",
				"AvgPowerTestUpper",
				"AvgPowerLower",
				"PeakPowerUpper",
				"PeakPowerTestUpper",
				"AvgPowerLimitFailStatus",
				"PeakPowerLimitFailStatus",
				"ICFTUpper",
				"ICFTTestUpper",
				"ICFTTestLower",
				"ICFTLower",
				"ICFTLimitFailStatus",
				"DF1AvgUpper",
				"DF1AvgTestUpper",
				"DF1AvgTestLower",
				"DF1AvgLower",
				"DF2MaxLower",
				"DF2MaxTestLower",
				"DF2DF1RatioLower",
				"DF2DF1RatioTestLower",
				"ModCharLimitFailStatus",
				"DF1AvgLimitFailStatus",
				"DF2MaxLimitFailStatus",
				"DF2DF1RatioLimitFailStatus",
				"DH1DriftUpper",
				"DriftTestUpper",
				"DriftTestLower",
				"DH1DriftLower",
				"DH1DriftRateUpper",
				"DriftRateTestUpper",
				"DriftRateTestLower",
				"DH1DriftRateLower",
				"DH3DriftUpper",
				"DH3DriftLower",
				"DH3DriftRateUpper",
				"DH3DriftRateLower",
				"DH5DriftUpper",
				"DH5DriftLower",
				"DH5DriftRateUpper",
				"DH5DriftRateLower",
				"CarrierDriftLimitFailStatus",
				"FreqDriftLimitFailStatus",
				"DriftRateLimitFailStatus",
				"RelPowerUpper",
				"RelPowerTestUpper",
				"RelPowerTestLower",
				"RelPowerLower",
				"RelPowerLimitFailStatus",
				"FreqOffsetWIUpper",
				"FreqOffsetWITestUpper",
				"FreqOffsetWITestLower",
				"FreqOffsetWILower",
				"FreqOffsetWOUpper",
				"FreqOffsetWOTestUpper",
				"FreqOffsetWOTestLower",
				"FreqOffsetWOLower",
				"TotalFreqOffsetUpper",
				"TotalFreqOffsetTestUpper",
				"TotalFreqOffsetTestLower",
				"TotalFreqOffsetLower",
				"RmsDevmDQPSKUpper",
				"RmsDevmTest",
				"RmsDevmD8PSKUpper",
				"PeakDevmDQPSKUpper",
				"PeakDevmTest",
				"PeakDevmD8PSKUpper",
				"Pcnt99DevmDQPSKUpper",
				"Pcnt99DevmTest",
				"Pcnt99DevmD8PSKUpper",
				"FDriftModCharLimitFailStatus",
				"FreqOffsetWILimitFailStatus",
				"FreqOffsetWOLimitFailStatus",
				"TotalFreqLimitFailStatus",
				"PeakDevmLimitFailStatus",
				"RmsDevmLimitFailStatus",
				"Pcnt99DevmLimitFailStatus"
			};
			// The serializer shares DataObject.SyncRoot, so exporting results does not overlap
			// OnProcessResults.
			TransmitAnalysisMeasResultSerializer value = new TransmitAnalysisMeasResultSerializer(DataObject.SyncRoot, columns, (DataDictionary)base.DataDictionary, base.ParentApplication.ApplicationInfo.ScpiName, "TX", this);
			base.DataSerializers.Add(DataContainerType.MeasurementResults, value);
		}

		private IEnumParameter CreatePowRagneOptCommand()
		{
			// Standalone parameter with default None that is neither saved nor recalled.
			// GetObjectReference uses it only when the dictionary lacks the optimize-range key.
			IEnumParameter enumParameter = new EnumParameter<PowRfRangeOptCommandType>(trimComplexMemberNames: true, null);
			enumParameter.DefaultValue = PowRfRangeOptCommandType.None;
			enumParameter.Key = "Optimize Mechanical Atten Range";
			enumParameter.Value = enumParameter.DefaultValue;
			enumParameter.SaveRecallType = SaveRecallType.None;
			return enumParameter;
		}

		public void ConstructRelationWithMac(string appName, System.Reflection.Assembly assembly)
		{
			IPhysicsRequestFactories service = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
			MacFactory macFactory = MacMetaFactory.Create();
			// Creates the MAC measurement by type name through the factory. The cast fails if the
			// factory returns a different type.
			m_macMeas = (BriroDor.MAC.TransmitAnalysis)macFactory.CreateMeasurement("BriroDor.MAC.TransmitAnalysis", appName, assembly);
			m_macMeas.AddParentArrayManagerObserver(base.ArrayManagerObserver);
			// The results manager reads results from this MAC object through the float and double
			// array managers, so it has to be created after the MAC object.
			m_bluetoothResultsManager = new BluetoothResultsManager(_dataDictionary, m_macMeas, _messageServiceRef, GetArrayManagerMac<float>(), GetArrayManagerMac<double>(), this);
			// This becomes true when an auto-attenuator or power-ranging operator is created
			// below, which the auto-attenuator always is.
			m_isAutoAttenEquipped = false;
			// The sync engine is a separate IQ acquisition handler on the same host. The ranging
			// and attenuation operators run their own short acquisitions through it, apart from
			// the main MAC measurement.
			m_commonIQAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", service.HostName);
			if (m_commonIQAcq != null)
			{
				m_commonIQAcq.AddParentArrayManagerObserver(base.ArrayManagerObserver);
				// At most one of front-end gain and power ranging gets an operator, and front-end
				// gain wins when both are available.
				if (IoUtils.AutoFeGainAvailable())
				{
					m_AutoFeGainMop = new AutoFeGain(m_commonIQAcq, base.DataDictionary);
				}
				else if (IoUtils.RFInputPowerRangingAvailable)
				{
					m_AutoPowerRangingMop = new AutoPowerRanging(m_commonIQAcq, base.DataDictionary);
					AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop in ChpMeas.", m_AutoPowerRangingMop != null);
					m_isAutoAttenEquipped = true;
				}
				{
					m_autoAttenMop = new AutoAttenuator(m_commonIQAcq, base.DataDictionary);
					m_isAutoAttenEquipped = true;
				}
			}
			// The location set here is the default. SetupDiagAcqParams replaces it with the
			// diagnostic location on each setup.
			m_macMeas.DataSourceLocation = service.HostName;
			m_macMeas.PlatformDatabase = m_platformDB;
			m_macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
			m_macMeas.Initialize(null);
			// The setup assistant runs its operations inside SetParametersToMac, just before the
			// MAC Setup call. Only the ampcor, multiport adapter ampcor and RF input power range
			// operations that apply are added.
			m_setupAssistant = new SetupAssistant(this, m_macMeas);
			if (base.MeasConfig.SupportAmpcor)
			{
				m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, m_macMeas.AmpcorHandler));
			}
			if (base.MeasConfig.SupportMPAdapterAmpcor)
			{
				m_setupAssistant.AddOperation(new MPAdapterAmpcorAssignOperation(m_setupAssistant, m_macMeas.MPAdapterAmpcorHandler));
			}
			if (IoUtils.RFInputPowerRangingAvailable)
			{
				m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
			}
		}

		public override void PrepareResources()
		{
			base.PrepareResources();
			// Averaging is forced back to repeat mode each time the measurement becomes active.
			_averageMode.Value = ExpRepeatParameter.ExpRepeat.Repeat;
			m_bluetoothResultsManager.PrepareResources();
			m_macMeas.PrepareResources();
			m_macMeas.Enabled = true;
			// This subscription pairs with the unsubscription in ReleaseResources. Calling
			// PrepareResources twice without a release would add the handler twice, and each
			// acquisition would then signal completion twice.
			m_macMeas.Completed += OnMacCompleted;
			BindTriggerLevelsToScalePerDiv();
			// Saves the BBIQ range auto state here, and ReleaseResources restores it, so changes
			// made while this measurement runs do not carry over.
			BBIQRangeParamFactory.SaveRangeAutoShadow(_dataDictionary);
			_triggerParamEvents.PrepareResources();
		}

		public override void ReleaseResources()
		{
			m_macMeas.ReleaseResources();
			m_macMeas.Enabled = false;
			m_macMeas.Completed -= OnMacCompleted;
			// The integrity status bits this measurement may raise are cleared on release, so they
			// do not stay set after switching away.
			_messageServiceRef.ClearStatusBit(StatusQuestionableIntegritySignal.DemodError);
			_messageServiceRef.ClearStatusBit(StatusQuestionableIntegritySignal.SyncError);
			_messageServiceRef.ClearStatusBit(StatusQuestionableIntegritySignal.BurstNotFound);
			_messageServiceRef.ClearStatusBit(StatusQuestionableIntegrity.SettingsAlert);
			m_bluetoothResultsManager.ReleaseResources();
			BBIQRangeParamFactory.RestoreRangeAutoFromShadow(_dataDictionary);
			base.ReleaseResources();
		}

		protected override void OnSetup()
		{
			SetParametersToMac();
		}

		protected override void OnAcquisition()
		{
			// Computed just before Execute, so it reflects the averaging counter at the start of
			// this acquisition.
			m_macMeas.Init99DEVM = Get99DEVMInitValue();
			m_macMeas.Execute();
		}

		private void OnMacCompleted(object sender, EventArgs e)
		{
			// Sets the flag before signalling, so the processing step the signal leads to finds it
			// set.
			m_JustDidAcq = true;
			SignalMeasControlEv(MeasControlEv.MeasControlEvAcquisitionDone);
		}

		protected override void OnProcessResults()
		{
			lock (DataObject.SyncRoot)
			{
				// Reprocessing comes before fetching, so results pulled below already reflect the
				// new IQ compensation setting.
				if (m_NeedReprocess)
				{
					m_macMeas.IQCompensation = m_IQCompensation.Value;
					m_macMeas.ReprocessResults();
					m_NeedReprocess = false;
				}
				// Fresh MAC results and status bits are fetched only after a new acquisition. A
				// limit-only pass reuses the results already held by the manager.
				if ((bool)m_JustDidAcq)
				{
					m_JustDidAcq = false;
					m_bluetoothResultsManager.GetResultsOnMacComplete();
					((IStatusBitsManager)_statusBitsManager).SetStatusBits(m_macMeas.StatusBits);
				}
				// Hold, average type and limit testing run on every pass, in this order, so the
				// limit test sees the held and averaged values.
				m_bluetoothResultsManager.SetHoldValues();
				m_bluetoothResultsManager.UpdateforAvgType();
				m_bluetoothResultsManager.LimitTest();
				IBooleanParameter booleanParameter = _dataDictionary["DirtyMarker"] as IBooleanParameter;
				// Clearing the dirty marker here re-enables the limit and IQ compensation handlers
				// for the results now on hand.
				booleanParameter.Value = false;
			}
			ResultsUpdated = true;
		}

		protected override void OnAbort(MeasStateMachine.MeasState lastState)
		{
			m_macMeas.Abort();
		}

		private void BindTriggerLevelsToScalePerDiv()
		{
			// Binds the step and knob increments of each BBIQ trigger level to a display scale per
			// division. Magnitude levels use the RF scale, and I/Q levels use the linear IQ scale.
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Mag Trigger Level", "ScalePerDivision_RF");
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ I Trigger Level", "YScalePerDivisionIQ", useLogScalingForGraph: false);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Q Trigger Level", "YScalePerDivisionIQ", useLogScalingForGraph: false);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ I Input Trigger Level", "YScalePerDivisionIQ", useLogScalingForGraph: false);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Q Input Trigger Level", "YScalePerDivisionIQ", useLogScalingForGraph: false);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Aux Mag Trigger Level", "ScalePerDivision_RF");
		}

		/// <summary>
		/// True when averaging is off, or when averaging is on and the counter is still 0. False
		/// only once at least one average has been counted.
		/// </summary>
		private bool Get99DEVMInitValue()
		{
			if (!_averageState.Value)
			{
				return true;
			}
			if (_averageCounter.Value == 0)
			{
				return true;
			}
			return false;
		}

		private void SetParametersToMac()
		{
			// Setup runs in three stages. First, plain values are copied under the lock; next, the
			// ranging and trigger helpers run outside it; last, attenuation and preamp values are
			// copied under the lock, and then the setup assistant, MAC Setup and the memory check
			// run.
			Hashtable platformDB = _dataDictionary["PlatformDatabase"] as Hashtable;
			lock (DataObject.SyncRoot)
			{
				m_macMeas.Impedance = _dataDictionary.SafeGet<IImpedanceParameter>("Impedance").Value;
				m_macMeas.ADCDither = PhysicsEnums.AdcDither.Auto;
				m_macMeas.AcquisitionTime = _dataDictionary.SafeGet<ITimeParameter>("BTModeAcqTime").Value;
				AssignOperationUtility.SetupCenterFrequency(m_macMeas, _dataDictionary["Center Frequency"] as IFrequencyParameter);
				m_macMeas.BurstSyncType = (MAC.PvT.BurstSyncType)_dataDictionary.SafeGet<IEnumParameter>("BurstSyncType").Value;
				m_macMeas.Span = _dataDictionary.SafeGet<IFrequencyParameter>("Span").Value;
				m_macMeas.OutputPowerStartMarker = _dataDictionary.SafeGet<IDoubleParameter>("OutputPowerStartMarker").Value;
				m_macMeas.OutputPowerStopMarker = _dataDictionary.SafeGet<IDoubleParameter>("OutputPowerStopMarker").Value;
				m_macMeas.GFSKStartMarker = _dataDictionary.SafeGet<IDoubleParameter>("GFSKStartMarker").Value;
				m_macMeas.GFSKStopMarker = _dataDictionary.SafeGet<IDoubleParameter>("GFSKStopMarker").Value;
				m_macMeas.DPSKStartMarker = _dataDictionary.SafeGet<IDoubleParameter>("DPSKStartMarker").Value;
				m_macMeas.DPSKStopMarker = _dataDictionary.SafeGet<IDoubleParameter>("DPSKStopMarker").Value;
				m_macMeas.VideoDecimationMode = PhysicsEnums.AutoManual.Manual;
				// Video decimation is fixed at manual with a factor of 1 for this measurement.
				m_macMeas.VideoDecimation = 1;
				m_macMeas.PacketTypeInput = (BTEnums.PacketTypeEnum)_dataDictionary.SafeGet<IEnumParameter>("UIacketType").Value;
				m_macMeas.IQCompensation = _dataDictionary.SafeGet<IBooleanParameter>("IQCompensation").Value;
				m_macMeas.LOMode = LOModeUtilities.LOModeForDemodMeas(_dataDictionary, PhaseNoiseOpt.OptOff);
				// The 99 percent DEVM limits reach the MAC here as floats, converted from the
				// dictionary's doubles.
				m_macMeas.Limit8DPSK = (float)_dataDictionary.SafeGet<IDoubleParameter>("Pcnt99DevmD8PSKUpper").Value;
				m_macMeas.LimitDQPSK = (float)_dataDictionary.SafeGet<IDoubleParameter>("Pcnt99DevmDQPSKUpper").Value;
				// The basic BFP license is granted by either the EDR or the Low Energy license,
				// while the 3FP license needs EDR.
				m_macMeas.LicensedBluetoothBFP = (BluetoothUtilities.IsLicensed(BluetoothType.ModeBluetoothEdr) || BluetoothUtilities.IsLicensed(BluetoothType.ModeBluetoothLowEnergy));
				m_macMeas.LicensedBluetooth3FP = BluetoothUtilities.IsLicensed(BluetoothType.ModeBluetoothEdr);
			}
			// The helpers run outside the lock, so SyncRoot is free while the ranging operators
			// acquire. An exception is only debug-asserted, and the final stage still runs with
			// whatever the helpers managed to set.
			try
			{
				SetupIFBwParameters();
				SetupAutoAttenAndTriggerParams();
				SetupIFGain();
				SetupDiagAcqParams();
			}
			catch (Exception ex)
			{
				AssertUtil.DebugAssert("TransmitAnalysisMeasurement.SetParametersToMac()", condition: false, string.Empty, string.Empty, ex);
			}
			lock (DataObject.SyncRoot)
			{
				m_macMeas.PreFilterEnable = (PhysicsEnums.PreFilterEnable)0;
				// Attenuation is read after SetupAutoAttenAndTriggerParams, so values chosen by
				// auto-attenuation are already in the dictionary.
				m_macMeas.ElecAttenuation = DDUtil.ExtractDoubleVal(_dataDictionary, "Electrical Atten");
				m_macMeas.ElecAttBypass = DDUtil.ExtractBoolVal(_dataDictionary, "Electrical Atten Bypass");
				m_macMeas.MechAttenuation = DDUtil.ExtractDoubleVal(_dataDictionary, "Mechanical Atten");
				// Front-end gain is read after AutoFeGain may have written m_FeGain, so the MAC
				// gets the ranged value.
				m_macMeas.FeGain = m_FeGain.Value;
				m_macMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;
				// Preamp mapping: off gives Off, the High3G band gives LowBandPreampOption, and
				// any other band gives Normal.
				if (_dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp").Value)
				{
					if ((PreampBand)_dataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band").Value == PreampBand.High3G)
					{
						m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.LowBandPreampOption;
					}
					else
					{
						m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Normal;
					}
				}
				else
				{
					m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Off;
				}
				m_macMeas.PreSelectorOffset = DDUtil.ExtractDoubleVal(_dataDictionary, "Preselector Adjust");
				// External gain becomes negative external attenuation. For example, an external
				// gain of 10 dB sets ExternalAtten to -10.
				m_macMeas.ExternalAtten = 0.0 - InputOutputUtility.GetExtGainValue(_dataDictionary, useExtGainBtsMs: false);
				m_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(_dataDictionary);
				m_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(_dataDictionary);
				// The assistant operations must run before MAC Setup so their assignments are part
				// of that setup.
				m_setupAssistant.Run();
				m_macMeas.Setup();
				// Runs after Setup because it needs the MAC's SampleInterval for the new
				// configuration.
				MemoryLimitCheck();
			}
		}

		private void SetupIFBwParameters()
		{
			// Manual IF type with no arbitrary sample rate, so the MAC uses the info bandwidth and
			// filter shape from the dictionary as given.
			m_macMeas.IFTypeAuto = MiscEnums.IFAutomationType.Manual;
			m_macMeas.ArbitrarySampleRate = false;
			m_macMeas.IFBW = _dataDictionary.SafeGet<IFrequencyParameter>("InfoBw").Value;
			m_macMeas.FilterShape = (PhysicsEnums.RBWType)((IDataObject)_dataDictionary.SafeGet<IEnumParameter>("IFFilterType")).Value;
			IEnumParameter enumParameter = _dataDictionary.SafeGet<IEnumParameter>("BBIQ I Range");
			IEnumParameter enumParameter2 = _dataDictionary.SafeGet<IEnumParameter>("BBIQ Q Range");
			m_macMeas.BbiqIRange = (BbiqGainRange)((IDataObject)enumParameter).Value;
			m_macMeas.BbiqQRange = (BbiqGainRange)((IDataObject)enumParameter2).Value;
		}

		private void SetupIFGain()
		{
			if (DDUtil.ExtractBoolVal(_dataDictionary, "IFGain"))
			{
				// IF gain on sends 10.0 to the MAC, and off sends 0.0.
				m_macMeas.IFGain = 10.0;
			}
			else
			{
				m_macMeas.IFGain = 0.0;
			}
		}

		private void SetupDiagAcqParams()
		{
			PhysicsEnums.SimulationType simulationType = (PhysicsEnums.SimulationType)DDUtil.ExtractEnumVal(_dataDictionary, "DiagAcq_PhysicsSourceSimulationType");
			string value = _dataDictionary.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
			PhysicsEnums.LocationType locationType = (PhysicsEnums.LocationType)DDUtil.ExtractEnumVal(_dataDictionary, "DiagAcq_PhysicsSourceLocationType");
			m_macMeas.DataSourceSimulationType = simulationType;
			m_macMeas.DataSourceLocation = value;
			m_macMeas.DataSourceLocationType = locationType;
			// The sync engine gets the same simulation type and location as the MAC, so ranging
			// acquisitions read from the same source as the measurement.
			if (m_commonIQAcq != null)
			{
				m_commonIQAcq.Variables["DataSourceSimulationType"].Value = simulationType;
				m_commonIQAcq.Variables["DataSourceLocation"].Value = value;
				m_commonIQAcq.Variables["DataSourceLocationType"].Value = locationType;
			}
			m_macMeas.DataSource = GetDataSourceTypeValue((DataSourceSoapp)(m_dataSource.Value));
			// In capture buffer mode, the buffer and IQ table are handed to the MAC only when the
			// parent supports capture and the buffer is flagged valid. Otherwise the data source
			// is set to CaptureBuffer but no buffer is passed in this call.
			if ((DataSourceSoapp)((IDataObject)m_dataSource).Value == DataSourceSoapp.CaptureBuffer)
			{
				IIQCaptureApplication iQCaptureApplication = base.ParentApplication as IIQCaptureApplication;
				if (iQCaptureApplication != null && m_isCaptureBufferValid != null && m_isCaptureBufferValid.Value)
				{
					m_macMeas.CaptureBuffer = iQCaptureApplication.CaptureBuffer;
					m_macMeas.SaveCaptureResults(iQCaptureApplication.IQDataTable);
				}
			}
		}

		private void SetupAutoAttenAndTriggerParams()
		{
			IBooleanParameter booleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
			IBooleanParameter booleanParameter2 = _dataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
			IBooleanParameter booleanParameter3 = _dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
			IBooleanParameter booleanParameter4 = _dataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
			IEnumParameter enumParameter = _dataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
			// Three cases by front-end gain mode. Off may run auto-attenuation. Manual uses the
			// stored RF burst peak level. Any other mode may run power ranging and then front-end
			// gain ranging. In each case TriggerUtils.SetMacParameters gets a peak power for the
			// trigger setup.
			if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Off)
			{
				// AutoAttenRequired decides from the electrical attenuation availability and
				// state, the enforce flag, the pre-adjust method and the preamp state whether to
				// measure now.
				bool flag = AttenParamFactory.AutoAttenRequired(_dataDictionary.SafeGet<Hashtable>("PlatformDatabase"), booleanParameter.Value, booleanParameter3.Value, booleanParameter2.Value, (PreAdjustAttenMethod)enumParameter.Value, booleanParameter4.Value, true);
				if (flag)
				{
					AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(booleanParameter.Value, booleanParameter3.Value, booleanParameter2.Value, (PreAdjustAttenMethod)enumParameter.Value);
					DoAutoAttenation(attCombType);
					// The enforce flag is cleared after one forced run, so later setups fall back
					// to the stored peak level unless the flag is set again.
					booleanParameter2.Value = false;
					return;
				}
				// Without auto-attenuation, the trigger levels come from the last stored RF burst
				// peak level.
				double value = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
				TriggerUtils.SetMacParameters(m_macMeas, _dataDictionary, value);
				return;
			}
			else if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Manual)
			{
				double value2 = _dataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value;
				TriggerUtils.SetMacParameters(m_macMeas, base.DataDictionary, value2);
				return;
			}
			else if (IoUtils.RFInputPowerRangingAvailable)
			{
				bool flag2 = AttenParamFactory.AutoPowerRangingRequired(m_platformDB, booleanParameter2.Value, (PreAdjustAttenMethod)enumParameter.Value, true);
				if (flag2)
				{
					DoPowerRanging();
					booleanParameter2.Value = false;
				}
				else
				{
					double value3 = base.DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
					TriggerUtils.SetMacParameters(m_macMeas, _dataDictionary, value3);
				}
			}
			// When both power ranging and front-end gain ranging are available, SetMacParameters
			// is called twice, and the front-end gain peak power is the one the MAC keeps.
			if (IoUtils.AutoFeGainAvailable())
			{
				AutoFeGain();
			}
		}

		private void DoAutoAttenation(AttenCombinationType attCombType)
		{
			lock (DataObject.SyncRoot)
			{
				m_autoAttenMop.MAttenInitValue = DDUtil.ExtractDoubleVal(_dataDictionary, "Mechanical Atten");
				m_autoAttenMop.InfoBw = DDUtil.ExtractDoubleVal(_dataDictionary, "InfoBw");
			}
			m_autoAttenMop.AcqDataType = AcquisitionDataType.IQPairs;
			m_autoAttenMop.PowerSearchMode = PowerSearchModeType.modePEAK;
			// For a per-input frequency parameter, the RF input's own frequency is used.
			if (m_centerFreq is InputFreqSetParameter)
			{
				m_autoAttenMop.CentFreq = ((FrequencySetParameter)m_centerFreq).GetFreqParm(SignalInput.RFIn).Value;
			}
			else
			{
				m_autoAttenMop.CentFreq = m_centerFreq.Value;
			}
			// The ranging acquisition uses a fixed 25 MHz IF bandwidth and 5 ms of IQ data,
			// independent of the measurement's span and acquisition time.
			m_autoAttenMop.IfBw = 25000000.0;
			m_autoAttenMop.IqAcqTime = 0.005;
			m_autoAttenMop.IfGainHigh = (DicUtil.SafeBind(_dataDictionary, "IFGain", typeof(IBooleanParameter)) as IBooleanParameter).Value;
			m_autoAttenMop.AttenCombination = attCombType;
			m_autoAttenMop.IsDitherOn = false;
			m_autoAttenMop.IsPartialCalc = false;
			m_autoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;
			m_autoAttenMop.PeakToMeanRatio = 0.1;
			m_autoAttenMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(_dataDictionary, useExtGainBtsMs: false);
			AutoAttenuator.AttenAndMaxPowerValueResult attenAndMaxPowerValueResult = m_autoAttenMop.Operate();
			lock (DataObject.SyncRoot)
			{
				IEnumParameter enumParameter = (IEnumParameter)_dataDictionary.SafeGet("Pre-Adjust Atten");
				IBooleanParameter booleanParameter = (IBooleanParameter)_dataDictionary.SafeGet("_EnforceAutoAtten");
				// Computed attenuation values are stored only when pre-adjust is enabled or a
				// forced run was requested. Either way, the measured peak power still sets the
				// trigger parameters.
				if (!enumParameter.Value.Equals(PreAdjustAttenMethod.Off) || booleanParameter.Value)
				{
					((IDoubleParameter)(IDoubleParameter)_dataDictionary.SafeGet("AutoCalcElecAttenValue")).Value = attenAndMaxPowerValueResult.EAttenValue;
					((IDoubleParameter)(IDoubleParameter)_dataDictionary.SafeGet("AutoCalcMechAttenValue")).Value = attenAndMaxPowerValueResult.MAttenValue;
				}
			}
			TriggerUtils.SetMacParameters(m_macMeas, _dataDictionary, attenAndMaxPowerValueResult.PeakPower);
		}

		protected void AutoFeGain()
		{
			// The operator exists only when ConstructRelationWithMac found front-end gain
			// available, so the guard returns without changing gain.
			if (m_AutoFeGainMop == null)
			{
				AssertUtil.DebugAssert("Unable to Create the m_AutoFeGainMop in the TransmitAnalysis Meas of BlueTooth. ", condition: false);
				return;
			}
			lock (DataObject.SyncRoot)
			{
				m_AutoFeGainMop.CentFreq = m_centerFreq.Value;
				m_AutoFeGainMop.IfBw = 25000000.0;
				m_AutoFeGainMop.IfGainHigh = m_ifGainState.Value;
				m_AutoFeGainMop.InfoBw = DDUtil.ExtractDoubleVal(_dataDictionary, "InfoBw");
				m_AutoFeGainMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(_dataDictionary, useExtGainBtsMs: false);
			}
			m_AutoFeGainMop.AcqDataType = AcquisitionDataType.IQPairs;
			m_AutoFeGainMop.IqAcqTime = 0.005;
			m_AutoRangeResults = m_AutoFeGainMop.Operate();
			bool rangeSuccess = m_AutoRangeResults.RangeSuccess;
			// The ranged gain and the multiport adapter preamp state are written back to their
			// parameters. SetParametersToMac then passes the gain to the MAC.
			m_FeGain.Value = m_AutoRangeResults.FeGain;
			m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;
			TriggerUtils.SetMacParameters(m_macMeas, _dataDictionary, m_AutoRangeResults.PeakPower);
		}

		private void DoPowerRanging()
		{
			lock (DataObject.SyncRoot)
			{
				// The whole operation, including Operate, runs while holding DataObject.SyncRoot.
				if (m_AutoPowerRangingMop == null)
				{
					AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop.", m_AutoPowerRangingMop != null);
					return;
				}
				m_AutoPowerRangingMop.GeneralSetup(MeasMode.BLUETOOTH, m_centerFreq.Value, m_ifGainState.Value, m_infoBw.Value);
				m_AutoPowerRangingMop.IfTypeAuto = MiscEnums.IFAutomationType.Auto;
				// The operator is given the user's RangeInDbm as its starting peak power. The
				// ranged peak is stored in AutoCalcRFInputPowerRange and also drives the trigger
				// setup.
				m_AutoPowerRangingMop.PeakPower = base.DataDictionary.SafeGetValue<double>("RangeInDbm");
				AutoPowerRanging.AutoRangeResults autoRangeResults = m_AutoPowerRangingMop.Operate();
				IDoubleParameter doubleParameter = _dataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
				doubleParameter.Value = autoRangeResults.PeakPower;
				TriggerUtils.SetMacParameters(m_macMeas, _dataDictionary, autoRangeResults.PeakPower);
			}
		}

		private void MemoryLimitCheck()
		{
			ITimeParameter timeParameter = _dataDictionary.SafeGet<ITimeParameter>("BTModeAcqTime");
			double sampleInterval = m_macMeas.SampleInterval;
			// The point count is acquisition time times sample rate. For example, with a 100 ns
			// sample interval and 0.1 s, the count is 1,000,000. If MaxIQPoints were 1,000,000,
			// the half-limit of 500,000 would be exceeded, an error would be posted, and the time
			// would be cut to (1,000,000 - 2) × 100 ns / 2, about 0.05 s.
			double num = 1.0 / m_macMeas.SampleInterval;
			double num2 = timeParameter.Value * num;
			if (num2 > (double)(BriroDor.MAC.TransmitAnalysis.MaxIQPoints / 2))
			{
				_messageServiceRef.PostErrorMsg(ScpiStatusNumber.OutOfMemory, "Memory limit caused Data Acquisition to be truncated");
				double num3 = (double)((BriroDor.MAC.TransmitAnalysis.MaxIQPoints - 2) * sampleInterval / 2.0);
				// The shortened time is written to both the parameter and the MAC, so the display
				// and the acquisition agree.
				timeParameter.Value = num3;
				m_macMeas.AcquisitionTime = num3;
			}
		}

		private string UDTH_OneDimDoubleArray(MeasurementInfo info)
		{
			// Appendix layout: [0] array key, [1] element index, optional [2] unit suffix,
			// optional [3] sentinel meaning no result. Without a sentinel the default is NaN, and
			// NaN never compares equal, so "---" is returned only when a sentinel is supplied.
			object[] array = (object[])info.Appendix;
			string text = (string)array[0];
			int index = (int)array[1];
			double num = double.NaN;
			if (array.Length > 3)
			{
				num = (double)array[3];
			}
			IParameter parameter = base.DataDictionary.SafeGet<IParameterArray>(text)[index];
			if ((double)((IDataObject)parameter).Value == num)
			{
				return "---";
			}
			string text2 = "";
			// The unit suffix is read whenever the appendix has at least three items. A three-item
			// appendix adds a suffix with the default sentinel.
			if (array.Length > 2)
			{
				text2 = " " + (string)array[2];
			}
			return parameter.FormattedValue + text2;
		}

		private string UDTH_OneDimIntArray(MeasurementInfo info)
		{
			object[] array = (object[])info.Appendix;
			string text = (string)array[0];
			int index = (int)array[1];
			// Same layout as the double version, but the default sentinel is -1. For example, with
			// a sentinel of 0, an element equal to 0 shows "---" and any other value shows its
			// formatted value plus the optional suffix.
			double num = -1.0;
			if (array.Length > 3)
			{
				num = (int)array[3];
			}
			IParameter parameter = base.DataDictionary.SafeGet<IParameterArray>(text)[index];
			if ((int)((IDataObject)parameter).Value == num)
			{
				return "---";
			}
			string text2 = "";
			if (array.Length > 2)
			{
				text2 = " " + (string)array[2];
			}
			return parameter.FormattedValue + text2;
		}

		private string UDTH_OneDimEnumArray(MeasurementInfo info)
		{
			object[] array = (object[])info.Appendix;
			string text = (string)array[0];
			int index = (int)array[1];
			// Same layout. When no sentinel is supplied, @enum stays null.
			Enum @enum = null;
			if (array.Length > 3)
			{
				@enum = (Enum)array[3];
			}
			IParameter parameter = base.DataDictionary.SafeGet<IParameterArray>(text)[index];
			if ((Enum)((IDataObject)parameter).Value == @enum)
			{
				return "---";
			}
			string text2 = "";
			if (array.Length > 2)
			{
				text2 = " " + (string)array[2];
			}
			return parameter.FormattedValue + text2;
		}

		public SAListValue UpdateMeasReadFetchData(int index)
		{
			// Index 0 returns the raw acquisition data, or a single NaN before any acquisition.
			// Indexes 1, 6 and 7 come from the results manager, and the rest are trace parameters
			// read from the dictionary. Any index outside 0 to 9 returns null.
			switch (index)
			{
			case 0:
				if (m_macMeas.AcqData != null)
				{
					return ListValueUtil.GetSAListValue(m_macMeas.AcqData);
				}
				return new SAListValue(double.NaN);
			case 1:
				return new SAListValue(m_bluetoothResultsManager.ScpiIndex1Results);
			case 2:
				return ((SAListParameter<float>)_dataDictionary["DemodWaveform"]).Value;
			case 3:
				return ((SAListParameter<float>)_dataDictionary["BlockFreqErrorTrace"]).Value;
			case 4:
				return ((SAListParameter<float>)_dataDictionary["RmsDevmTrace"]).Value;
			case 5:
				return ((SAListParameter<float>)_dataDictionary["PeakDevmTrace"]).Value;
			case 6:
				return new SAListValue(m_bluetoothResultsManager.ScpiIndex6Results);
			case 7:
				return new SAListValue(m_bluetoothResultsManager.ScpiIndex7Results);
			case 8:
				return ((SAListParameter<float>)_dataDictionary["DemodBitsTrace"]).Value;
			case 9:
				return ((SAListParameter<float>)_dataDictionary["LEAdvATrace"]).Value;
			default:
				return null;
			}
		}

		private CaptureBufferEnums.DataSourceType GetDataSourceTypeValue(DataSourceSoapp dataSourceUi)
		{
			// Only the current signal source maps to hardware. Every other UI value maps to the
			// capture buffer.
			if (dataSourceUi == DataSourceSoapp.FromCurrentSignalSource)
			{
				return CaptureBufferEnums.DataSourceType.HardwareSource;
			}
			return CaptureBufferEnums.DataSourceType.CaptureBuffer;
		}

		public void StoreRawdataToCaptureBuffer()
		{
			// Each return path below calls Resume, so the pause is always balanced.
			Pause();
			IIQCaptureApplication iQCaptureApplication = base.ParentApplication as IIQCaptureApplication;
			if (iQCaptureApplication == null)
			{
				Resume();
				return;
			}
			if (m_macMeas.IQAcquisitionTable == null)
			{
				Resume();
				return;
			}
			// The table is assigned before the key checks, so the parent keeps the new table even
			// when an early return follows.
			iQCaptureApplication.IQDataTable = m_macMeas.IQAcquisitionTable;
			if (!m_macMeas.IQAcquisitionTable.Contains("DataFloat") || !m_macMeas.IQAcquisitionTable.Contains("ActualAcquisitionPoints"))
			{
				Resume();
				return;
			}
			float[] array = m_macMeas.IQAcquisitionTable["DataFloat"] as float[];
			int num = (int)m_macMeas.IQAcquisitionTable["ActualAcquisitionPoints"];
			// Two floats per acquisition point are copied. For example, 1000 actual points need at
			// least 2000 floats, and the buffer is created or resized to exactly 2000 before the
			// copy.
			if (array != null && array.Length >= num * 2)
			{
				if (iQCaptureApplication.CaptureBuffer == null)
				{
					iQCaptureApplication.CaptureBuffer = new SingleArray(num * 2);
				}
				((NativeArray<float>)iQCaptureApplication.CaptureBuffer).Resize(num * 2);
				NativeArray.CopyFrom((NativeArray<float>)iQCaptureApplication.CaptureBuffer, array, 0, 0, num * 2, false);
				// The table's "DataFloat" entry is replaced by the native buffer, so later readers
				// of the table see the capture buffer rather than the MAC's array.
				iQCaptureApplication.IQDataTable["DataFloat"] = iQCaptureApplication.CaptureBuffer;
			}
			Resume();
		}

		protected override void SwappedIn()
		{
			base.SwappedIn();
			// On swap-in, the valid microwave path settings are refreshed against what the
			// hardware implements.
			Hashtable microwavePathImplemented = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
			MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, microwavePathImplemented);
		}
	}
}
