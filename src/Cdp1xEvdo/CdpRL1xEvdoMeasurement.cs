/*
 * Runs a reverse-link code domain measurement by driving a demodulation MAC object from
 * data-dictionary parameters and publishing its results as traces, scalar results and SCPI query
 * data. The constructor gathers the parameters through state factories, wires their change events
 * and builds the dependency resolver, and ConstructRelationWithMac must then create the MAC, the
 * shared IQ acquisition engine and one auto-ranging helper before PrepareResources or OnSetup can
 * run. On each cycle OnSetup ranges the input and pushes every setting to the MAC, OnAcquisition
 * executes it, and OnMacCompleted signals completion. OnProcessResults then reruns demodulation
 * from the saved IQ data for as long as the post-process settings differ from the last snapshot,
 * and copies the results into m_traceArray. Parameter changes either restart acquisition or only
 * request reprocessing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;

using Common.DR;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.MAC;
using BriroDor.MAC.EVDO;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.TMFramework.DataAnalysis;

using Xsa.Measurement.Core;

using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces17;
using BriroDor.Measurements;
using Agilent.TMFrameworkInternal;
using BriroDor.Application.ResourceCatalog.files.Common;
using Agilent.SAPhysics.Interfaces13;
using BriroDor.Instrument.Shared;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.BackusDsp;

using Agilent.Common.MemoryManager;

using BriroDor.Measurements.WLAN;
using Keysight.Ccl.Api.UI;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC.MiscEnums;

namespace BriroDor.Measurements.Cdp1xEvdo
{
	/// <summary>
	/// Nomenclature:
	///
	/// LegacyCDP     = These mean the same thing:
	/// CDP           = Code Domain Power (or Code Domain Profile)
	///
	/// </summary>
	public class CdpRL1xEvdoMeasurement : MeasurementBase,IIQCaptureMeasurement
	{
		public const int NUM_OF_X_DIVS = 10;
		/// <summary>
		/// Upper Walsh code length limit for physical layer subtypes 1 and 2; subtype 0 and any
		/// other value use a fixed 16 instead, in SetupParametersToMac, WalshCodeLengthValueChanged
		/// and SubTypeValueChanged.
		/// </summary>
		public const int MAX_CAPTURE_INTERVAL = 32;
		#region Delegates and Events

		/// <summary>
		/// Demodulation MAC; ConstructRelationWithMac is the only place it is assigned, so every
		/// method that touches it (PrepareResources, OnSetup, OnAcquisition, OnProcessResults,
		/// GetXMagnifierOfTrace) needs that call to have run first. Dispose unhooks and releases
		/// it.
		/// </summary>
		private BriroDor.MAC.Cdp1xEvdoReverselink m_MacMeas;

		/// <summary>Configure message Post warning</summary>		
		private SetupAssistant m_setupAssistant;

		/// <summary>
		/// Fetched once in the constructor and may be null; OnSetup and DoAutoCouple check it
		/// before posting messages.
		/// </summary>
		private IMessageService m_messageService;

		/// <summary>
		/// Exposes m_lock, the lock that OnProcessResults holds while it reruns and copies results
		/// and that OnMacCompleted holds while it signals completion, so outside code can serialize
		/// with result processing.
		/// </summary>
		public object SyncRoot 
		{ 
			get 
			{ 
				return m_lock; 
			} 
		}

		/// <summary>
		/// Returns null until CreateStateFactories has called InitializeDisplayParameters, which is
		/// where m_ViewSwitch is fetched.
		/// </summary>
		public IEnumParameter ViewSwitch
		{
			get
			{
				return m_ViewSwitch;
			}
		}

		/// <summary>
		/// Standalone flag that is not fetched from the data dictionary; OnPresetting sets it and
		/// OnPresetted clears it, and every auto-scale dependency info receives it so it can tell
		/// when a preset is in progress.
		/// </summary>
		private IBooleanParameter m_IsPresetting;

		/// <summary>
		/// Raised with null event arguments at the end of OnProcessResults, only on the first
		/// successful result pass after OnSetup has set m_isRestartedCycle.
		/// </summary>
		public event EventHandler RestartedDepInfoOnChangedEvent;

		/// <summary>
		/// Holds the values of the post-process parameters as they were when the MAC last ran;
		/// TakeSnapShotPostprocessParamGroup writes it and IsPostprocessParamGroupConsistent
		/// compares against it.
		/// </summary>
		private RLPostProcessParameterGroup m_postProcessParamGroup;
		#endregion //End Delegates and Events

		#region Private member variables

		// parameter event monitor class
		private PreselectorParamEvents        _preselectorEvents;
		/// <summary>
		/// Created in CreateStateFactories; PrepareResources forwards to it on every activation.
		/// </summary>
		private TriggerParamEvents            _triggerParamEvents;

		/// <summary>
		/// Guards result processing and MAC completion handling; SyncRoot hands the same object
		/// out.
		/// </summary>
		private object m_lock = new object();
		/// <summary>
		/// Parent application's dictionary; GetAppDatabase reads the platform table from it.
		/// </summary>
		private IDataDictionary m_AppDataDictionary;
		/// <summary>
		/// Platform table read from the application dictionary; AutoAtten and the auto-ranging
		/// helpers read "MaxIFBW" from it, and RLInputStateFactory receives it during construction.
		/// </summary>
		private System.Collections.Hashtable m_Platform;
                
		// QA work-around 30 June 2004 - Insert message when center freq and sweep mode is out of range.
		bool m_isRestartedCycle = false;		

		/// <summary>
		/// Diagnostic acquisition group; its UpdateDiagAcqData event redirects the MAC data source
		/// and restarts the measurement.
		/// </summary>
		private ParamGroupDiagAcq m_DiagAcqParams;

		/// <summary>
		/// Twenty-two scalar result slots filled by PackScalarResults at fixed positions and
		/// published as the CDM_VRES_SCALAR_RESULTS trace; the same array is reused every cycle.
		/// </summary>
		private double[] m_traceScalarResults = new double[22];

		// Copies of the MAC result arrays
		private ArraySegmentEx<double> m_IQRawDataTrace_Copy = new ArraySegmentEx<double>();
		/// <summary>
		/// These buffers are sized in OnAllocateArraySegments, emptied in PrepareResources and
		/// ReleaseResources, and receive the float-to-double copies of the MAC vectors that
		/// GetResultsFromMac hands to the trace array, so each cycle overwrites the previous
		/// contents.
		/// </summary>
		private ArraySegmentEx<double> m_chipPowerVr_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_IQSymbolVr_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_PackedChanDataDemodBitLis_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_ChanDataDemodBitList_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_PackChanDataDemodBitList_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_TotalChanDataDemodBitList_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_ModSchemeSlotVr_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_SymbolEVMV_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_SymbolMagnitudeErrorV_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_SymbolPhaseErrorV_Copy = new ArraySegmentEx<double>();
		private ArraySegmentEx<double> m_SymbolPowerVr_Copy = new ArraySegmentEx<double>();
				
		#region Obtained from MeasParams

		/// <summary>
		/// Center frequency is registered with the restart handler, pushed to the MAC in
		/// SetupParametersToMac and read by the ranging helpers; its step value seeds the frequency
		/// step provider once during construction.
		/// </summary>
		private IFrequencyParameter m_CenterFreq;
		private IFrequencyParameter m_CenterFreqStep;
		private IBooleanParameter m_CenterFreqStepState;

		/// <summary>
		/// Attenuation settings fetched in CreateStateFactories; AutoAtten decides from them
		/// whether ranging runs, and the auto-calculated values receive its results.
		/// </summary>
		private IRelativeAmplitudeParameter m_MechanicalAtten;
		private IDoubleParameter m_autoCalcMechAtten;
		private IBooleanParameter m_EnableElectricalAtten;
		private IRelativeAmplitudeParameter m_ElectricalAtten;
		private IDoubleParameter m_autoCalcElecAtten;
		private IBooleanParameter m_ElecAttBypass; 
		private IBooleanParameter m_InternalPreamp; 
		private IEnumParameter m_InternalPreampBand; 
		private IEnumParameter m_PreAdjustAtten;
		private IEnumParameter m_OptAttenMinClip;
		private IBooleanParameter m_EnforceAutoAtten;
		/// <summary>
		/// When this or the optimize-range parameter is absent, CreateStateFactories turns auto
		/// ranging off, because DoAutoAttenation reads this value.
		/// </summary>
		private IRelativeAmplitudeParameter m_PeakToMeanRatio;
		private IBooleanParameter m_ElecAttenAvailable;

		/// <summary>
		/// Reference, input and trigger-output parameters from InitializeRefs; each change aborts
		/// and restarts acquisition rather than only reprocessing.
		/// </summary>
		private IEnumParameter m_refOscSrc;
		private IFrequencyParameter m_refFreq;
		private IEnumParameter m_rfSignalInput;
		private IEnumParameter m_inputCoupling;

		// Trigger control 
		private IEnumParameter m_trigger1OutMode;
		private IEnumParameter m_trigger1OutPolarity;
		private IEnumParameter m_trigger2OutMode;
		private IEnumParameter m_trigger2OutPolarity;

		// External gain
		private IRelativeAmplitudeParameter m_extGainPreamp;
		/// <summary>
		/// External gain values; GetExtGainValue returns the one that m_extGainValueSelection
		/// picks, and any of them may be null.
		/// </summary>
		private IRelativeAmplitudeParameter m_extGainMS;
		private IRelativeAmplitudeParameter m_extGainBTS;
		private IEnumParameter m_extGainValueSelection;

		// Used to set BW of FeGain MOP
		private IFrequencyParameter m_InfoBw;

		// Used in the Auto Range operations
		private IEnumParameter<RadioDevice> m_RadioDevice;

		/// <summary>
		/// Pushed to the MAC as PreSelectorOffset and registered with the restart handler.
		/// </summary>
		private IFrequencyParameter m_PreselAdjust;
		#endregion

		#region Result trace indices
		/// <summary>
		/// Positions in m_traceArray, also used as the SCPI data index for measure, read, fetch and
		/// calculate-data queries.
		/// </summary>
		public const int CDM_VRES_IQ_TRACE_DATA = 0;
		public const int CDM_VRES_SCALAR_RESULTS = 1;
		public const int CDM_VRES_CODE_DOMAIN_POWER = 2;
		public const int CDM_VRES_SYMBLE_RATE = 3;
		public const int CDM_VRES_ACTIVE_STATUS = 4;
		public const int CDM_VRES_SYMBOL_EVM = 5;
		public const int CDM_VRES_MAGNITUDE_ERR = 6;
		public const int CDM_VRES_PHASE_ERR = 7;
		public const int CDM_VRES_CORR_MEAS = 8;
		public const int CDM_VRES_SYMBOL_POW = 9;
		public const int CDM_VRES_CHIP_POW = 10;
		public const int CDM_VRES_DEMODE_BITS1 = 11;
		public const int CDM_VRES_DEMODE_BITS2 = 12;
		public const int CDM_VRES_CODE_DOMAIN_ERR = 13;
		public const int CDM_VRES_MODE_TYPE = 14;
		public const int CDM_VRES_PACKAGE_CHAN_DEMOD_BITS = 15;

		/// <summary>
		/// Upper bound, exclusive, for indices that GetCalcDataParameters accepts.
		/// </summary>
		private const int NUM_OF_MEAS_TRACES = 19;
		#endregion

		#region Results
		/// <summary>
		/// Result traces indexed by the CDM_VRES constants; GetResultsFromMac and PackScalarResults
		/// write them and UpdateMeasReadFetchData serves them.
		/// </summary>
		private SAListParameterArray<double> m_traceArray;
		private IListParameter m_traceSymbolWidth;
		private IListParameter m_traceSlotBitLength;
		private IEnumParameter m_CodeOrder;
		private IBooleanParameter m_IQCombined;
		/// <summary>
		/// Scalar results copied from the MAC by GetResultsFromMac and then packed into
		/// m_traceScalarResults, where a value of -999 becomes NaN.
		/// </summary>
		private IDoubleParameter m_sresSymbolEvmRms;
		private IDoubleParameter m_sresSymbolEvmPeak;
		private IDoubleParameter m_sresSymbolMagError;
		private IDoubleParameter m_sresSymbolPhaseError;
		private IDoubleParameter m_sresTotalPowerByChip;
		private IDoubleParameter m_sresTotalSlotPowerByChip;
		private IDoubleParameter m_sresAvgChannelPower;
		private IDoubleParameter m_sresTotalActivePower;
		private IDoubleParameter m_sresPilotPower;
		private IIntParameter m_sresNumOfActiveChannel;
		private IDoubleParameter m_sresIChanAvgActivePower;
		private IDoubleParameter m_sresIChanMaxInactivePower;
		private IDoubleParameter m_sresQChanAvgActivePower;
		private IDoubleParameter m_sresQChanMaxInactivePower;
		private IIntParameter m_sresModScheme;
		private IIntParameter m_sresFirstSlotNumber;
		private IDoubleParameter m_sresChannelCde;
		/// <summary>
		/// Fetched with the same key as m_sresFirstSlotNumber, so both fields refer to the
		/// parameter held under that key.
		/// </summary>
		private IIntParameter m_FirstSlotNum;
		#endregion

		#region Measurement setup parameters
		/// <summary>
		/// Post-process settings: most changes only signal reprocessing, and OnProcessResults
		/// reruns demodulation from the saved IQ data when any of them no longer matches the
		/// snapshot.
		/// </summary>
		private IEnumParameter m_MeasType;
		private IIntParameter m_WalshCodeLength;
		private IIntParameter m_WalshCodeNum;
		private IEnumParameter m_IQBranch;
		private IDoubleParameter m_MeasInterval;
		private IDoubleParameter m_MeasOffset;
		private IEnumParameter m_SyncType;
		private IDoubleParameter m_ILongCodeMask;
		private IDoubleParameter m_QLongCodeMask;
		private IEnumParameter m_ActiveCodeChannel;
		private IBooleanParameter m_PilotRRIChan;
		private IBooleanParameter m_Sub01DRCChan;
		private IBooleanParameter m_Sub01ACKChan;
		private IBooleanParameter m_Sub01DataChan;
		private IBooleanParameter m_Sub23PilotChan;
		private IBooleanParameter m_Sub23DRCChan;
		private IBooleanParameter m_Sub23RRIChan;
		private IBooleanParameter m_Sub23ACKDSCChan;
		private IBooleanParameter m_Sub23AuxPilotChan;
		private IEnumParameter m_Sub23DataChan;
		private IIntParameter m_SyncStartSlot;
		private IBooleanParameter m_SyncStartFlag;
		/// <summary>
		/// Registered with the restart handler; SetupParametersToMac sends twice its value to the
		/// MAC as the total slot count.
		/// </summary>
		private IIntParameter m_CaptureInterval;
		private IEnumParameter m_Spcetrum;
		private IEnumParameter m_PackedMode;
		private IDoubleParameter m_FilterAlpha;
		private IFrequencyParameter m_ChipRate;
		private IDoubleParameter m_ActiveSetThreshold;
		private IEnumParameter m_FreqErrTolerance;
		private IBooleanParameter m_FreqCompensation;
		private IBooleanParameter m_PhaseCompensation;
		private IBooleanParameter m_IFGainAuto;
		private IBooleanParameter m_IFGainState;
		private IBooleanParameter m_ActiveThresholdAuto;
		private IEnumParameter m_SubType;
		private IDoubleParameter m_sampleRate;
		#endregion

		#region Display parameters
		/// <summary>
		/// Display scale parameters fetched by InitializeDisplayParameters and bound to dependency
		/// infos in InitDependencyResolver.
		/// </summary>
		private IEnumParameter m_ViewSwitch;
		private IIntParameter m_ViewSwitchNum;
		private IDoubleParameter m_yScaleDivSymbolPower1;
		private IDoubleParameter m_yScaleDivSymbolPower2;
		private IDoubleParameter m_yScaleRefSymbolPower1;
		private IDoubleParameter m_yScaleRefSymbolPower2;
		private IBooleanParameter m_yScaleAutoSymbolPower1;
		private IBooleanParameter m_yScaleAutoSymbolPower2;
		private IDoubleParameter m_yScaleDivCodeDomainPower1;
		private IDoubleParameter m_yScaleDivCodeDomainPower2;
		private IDoubleParameter m_yScaleDivCodeDomainPower3;
		private IDoubleParameter m_yScaleDivCodeDomainPower4;
		private IDoubleParameter m_yScaleDivCodeDomainError;
		private IDoubleParameter m_yScaleRefCodeDomainPower1;
		private IDoubleParameter m_yScaleRefCodeDomainPower2;
		private IDoubleParameter m_yScaleRefCodeDomainPower3;
		private IDoubleParameter m_yScaleRefCodeDomainPower4;
		private IDoubleParameter m_yScaleRefCodeDomainError;
		private IDoubleParameter m_xScaleDivSymbolPower1;
		private IDoubleParameter m_xScaleDivSymbolPower2;
		private IDoubleParameter m_xScaleRefSymbolPower1;
		private IDoubleParameter m_xScaleRefSymbolPower2;
		private IBooleanParameter m_xScaleAutoSymbolPower1;
		private IBooleanParameter m_xScaleAutoSymbolPower2;
		private IDoubleParameter m_xScaleDivMagError;
		private IDoubleParameter m_xScaleDivPhaseError;
		private IDoubleParameter m_xScaleDivSymbolEvm;
		private IDoubleParameter m_xScaleRefMagError;
		private IDoubleParameter m_xScaleRefPhaseError;
		private IDoubleParameter m_xScaleRefSymbolEvm;
		private IBooleanParameter m_xScaleAutoMagError;
		private IBooleanParameter m_xScaleAutoPhaseError;
		private IBooleanParameter m_xScaleAutoSymbolEvm;
		private IDoubleParameter m_yScaleDivMagError;
		private IDoubleParameter m_yScaleDivPhaseError;
		private IDoubleParameter m_yScaleDivSymbolEvm;
		private IDoubleParameter m_yScaleRefMagError;
		private IDoubleParameter m_yScaleRefPhaseError;
		private IDoubleParameter m_yScaleRefSymbolEvm;
		private IBooleanParameter m_yScaleAutoMagError;
		private IBooleanParameter m_yScaleAutoPhaseError;
		private IBooleanParameter m_yScaleAutoSymbolEvm;
		#endregion

		#region Marker parameters
		/// <summary>
		/// Marker parameter arrays shared by the marker dependency infos; the code order and IQ
		/// combined handlers adjust their X positions and step sizes.
		/// </summary>
		private IIntParameter m_selectedMarker;
		private IEnumParameterArray m_markerType;
		private IEnumParameterArray m_markerTrace;
		private IIntParameterArray m_markerRefArray;
		private IDoubleParameterArray m_markerYArray;
		private IDoubleParameterArray m_markerXArray;
		private IBooleanParameterArray m_markerStateArray;
		private IDoubleParameterArray m_markerXIndexArray;
		private IBooleanParameter m_markerCoupling;
		private IDoubleParameterArray m_markerInSymbol;
		private IDoubleParameterArray m_markerAbsXArray;
		private IBooleanParameterArray m_isMarkerFctnOnArray;
		private IBooleanParameter m_isAnyMarkerOn;
		private IDoubleParameter m_fakeCenterFreq;
		private IDoubleParameter m_fakeSpan;
		private IIntParameterArray m_fakeMarkerTraceArray;
		#endregion

		#region Ranging
		/// <summary>
		/// Shared IQ acquisition engine created in ConstructRelationWithMac; the ranging helper
		/// that gets created there is built on it.
		/// </summary>
		private IMacSyncEngine m_CommonIqAcq;
		private IBooleanParameter m_MPAdapterPreamp;
		private IBooleanParameter m_isAutoRangingEnabled;
		/// <summary>
		/// Holds the detected peak power used for trigger setup; it is set to -999 when no ranging
		/// result applies and to the measured peak when ranging runs.
		/// </summary>
		private IDoubleParameter m_peakPowerHolder;
		private AutoAttenuator m_AutoAtten;
		private IRelativeAmplitudeParameter m_FeGain;
		private IEnumParameter m_FeGainMode;
		/// <summary>
		/// At most one of m_AutoFeGainMop, m_autoPowerRangingMop and m_AutoAtten is created, chosen
		/// by platform capability in ConstructRelationWithMac.
		/// </summary>
		private AutoFeGain m_AutoFeGainMop;
		private AutoFeGain.AutoRangeResults m_AutoRangeResults;
		private AutoPowerRanging m_autoPowerRangingMop;
		private AutoPowerRanging.AutoRangeResults m_autoPowerRangingResults;
		private AutoAttenuator.AttenAndMaxPowerValueResult m_AttenAndMaxPower;
		#endregion

		private TriggerSourceSetParameter m_triggerSource;
		private IEnumParameter m_dataSource;
		#endregion

		#region Constructors
		/// <summary>
		/// 
		/// </summary>
		/// <param name="name"></param>
		/// <param name="parent"></param>
		/// <param name="measConfig"></param>
		public CdpRL1xEvdoMeasurement(string name, IApplication parent, MeasConfig measConfig) : base(name, parent, measConfig)
		{
			// we'll need this from time to time...
            m_messageService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<IMessageService>();
			// Primary SCPI node name; the alias added next makes the same measurement answer to a
			// second node.
			this.ScpiName = "TCDPower";
			_scpiAliasNames.Add("CDPower:MS");

			this.DisplayName = "Reverse Link|Code Domain";
			this.HelpContext = 28581;

			// member initializations
			m_postProcessParamGroup = new RLPostProcessParameterGroup();
			// Must run before CreateStateFactories, which hands m_Platform to RLInputStateFactory.
			GetAppDatabase();
			ConnectWithScpiAndSaveRecall();
			Initialize();
			// Fetches nearly every parameter field, so InitializeRefs,
			// InitializeDataObjectHandlers and SubscribeEventToParameter, which dereference them,
			// have to follow it.
			CreateStateFactories();
			InitializeRefs();
			// Depends on InitializeRefs for the reference and trigger fields it subscribes to, and
			// ends by building the dependency resolver.
			InitializeDataObjectHandlers();
			CreateMeasReadFetch();
			SubscribeEventToParameter();
		}

		/// <summary>
		/// Routes post-process parameters to handlers that only request reprocessing; none of them
		/// aborts acquisition. Subtype, Walsh length, code order, IQ combined, pilot/RRI and DRC
		/// get dedicated handlers that first adjust ranges, linked values or markers. Capture
		/// interval and sync start settings are not listed here, because
		/// InitializeDataObjectHandlers registers them for a full restart instead.
		/// </summary>
		private void SubscribeEventToParameter()
		{
			m_InternalPreamp.ValueChanged += new EventHandler(ReProcessMeas);
			m_InternalPreampBand.ValueChanged += new EventHandler(ReProcessMeas);
			m_MeasType.ValueChanged += new EventHandler(MeasTypeValueChanged);
			m_WalshCodeLength.ValueChanged += new EventHandler(WalshCodeLengthValueChanged);
			m_WalshCodeNum.ValueChanged  += new EventHandler(ReProcessMeas);
			m_IQBranch.ValueChanged += new EventHandler(ReProcessMeas);
			m_MeasInterval.ValueChanged += new EventHandler(ReProcessMeas);
			m_MeasOffset.ValueChanged += new EventHandler(ReProcessMeas);
			m_SyncType.ValueChanged += new EventHandler(ReProcessMeas);
			m_ILongCodeMask.ValueChanged += new EventHandler(ReProcessMeas);
			m_QLongCodeMask.ValueChanged += new EventHandler(ReProcessMeas);
			m_ActiveCodeChannel.ValueChanged += new EventHandler(ReProcessMeas);
			m_PilotRRIChan.ValueChanged += new EventHandler(PilotRriChanValueChanged);
			m_Sub01DRCChan.ValueChanged += new EventHandler(Sub01DrcChanValueChanged);
			m_Sub01ACKChan.ValueChanged += new EventHandler(ReProcessMeas);
			m_Sub01DataChan.ValueChanged += new EventHandler(ReProcessMeas);
			m_Sub23PilotChan.ValueChanged += new EventHandler(ReProcessMeas);
			m_Sub23DRCChan.ValueChanged += new EventHandler(ReProcessMeas);
			m_Sub23RRIChan.ValueChanged += new EventHandler(ReProcessMeas);
			m_Sub23ACKDSCChan.ValueChanged += new EventHandler(ReProcessMeas);
			m_Sub23AuxPilotChan.ValueChanged += new EventHandler(ReProcessMeas);
			m_Sub23DataChan.ValueChanged += new EventHandler(ReProcessMeas);
			m_Spcetrum.ValueChanged += new EventHandler(ReProcessMeas);
			m_PackedMode.ValueChanged += new EventHandler(ReProcessMeas);
			m_FilterAlpha.ValueChanged += new EventHandler(ReProcessMeas);
			m_ChipRate.ValueChanged += new EventHandler(ReProcessMeas);
			m_ActiveSetThreshold.ValueChanged += new EventHandler(ReProcessMeas);
			m_FreqErrTolerance.ValueChanged += new EventHandler(ReProcessMeas);
			m_FreqCompensation.ValueChanged += new EventHandler(ReProcessMeas);
			m_PhaseCompensation.ValueChanged += new EventHandler(ReProcessMeas);
			m_ActiveThresholdAuto.ValueChanged += new EventHandler(ReProcessMeas);
			m_IFGainAuto.ValueChanged += new EventHandler(ReProcessMeas);
			m_IFGainState.ValueChanged += new EventHandler(ReProcessMeas);
			m_CodeOrder.ValueChanged += new EventHandler(CodeOrderValueChanged);
			m_IQCombined.ValueChanged += new EventHandler(IqCombinedValueChanged);
			m_SubType.ValueChanged += new EventHandler(SubTypeValueChanged);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Enables the MAC and empties every copy buffer so no results from a previous activation
		/// are served, rebinds trigger steps and saves the BBIQ range auto state, which
		/// ReleaseResources restores.
		/// </summary>
		public override void PrepareResources()
		{
			base.PrepareResources();
			m_MacMeas.Enabled = true;
			m_IQRawDataTrace_Copy.Resize(0);
			m_chipPowerVr_Copy.Resize(0);
			m_IQSymbolVr_Copy.Resize(0);
			m_TotalChanDataDemodBitList_Copy.Resize(0);
			m_ChanDataDemodBitList_Copy.Resize(0);
			m_PackChanDataDemodBitList_Copy.Resize(0);
			m_PackedChanDataDemodBitLis_Copy.Resize(0);
			m_SymbolEVMV_Copy.Resize(0);
			m_SymbolMagnitudeErrorV_Copy.Resize(0);
			m_SymbolPhaseErrorV_Copy.Resize(0);
			m_SymbolPowerVr_Copy.Resize(0);
			BindTriggerLevelsToScalePerDiv();
			BBIQRangeParamFactory.SaveRangeAutoShadow(DataDictionary);
			_triggerParamEvents.PrepareResources();
		}

		/// <summary>
		/// Mirrors PrepareResources in reverse: disables the MAC, empties the buffers and restores
		/// the BBIQ range auto state before the base class releases.
		/// </summary>
		public override void ReleaseResources()
		{
			m_MacMeas.Enabled = false;
			m_IQRawDataTrace_Copy.Resize(0);
			m_chipPowerVr_Copy.Resize(0);
			m_IQSymbolVr_Copy.Resize(0);
			m_TotalChanDataDemodBitList_Copy.Resize(0);
			m_ChanDataDemodBitList_Copy.Resize(0);
			m_PackChanDataDemodBitList_Copy.Resize(0);
			m_PackedChanDataDemodBitLis_Copy.Resize(0);
			m_SymbolEVMV_Copy.Resize(0);
			m_SymbolMagnitudeErrorV_Copy.Resize(0);
			m_SymbolPhaseErrorV_Copy.Resize(0);
			m_SymbolPowerVr_Copy.Resize(0);
			BBIQRangeParamFactory.RestoreRangeAutoFromShadow(DataDictionary);
			base.ReleaseResources();
		}

		/// <summary>
		/// The Completed handler is removed before the MAC is disposed so no completion callback
		/// reaches this object afterwards; both references are cleared whether or not managed
		/// disposal was requested.
		/// </summary>
		protected override void  Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_MacMeas != null)
				{
					m_MacMeas.Completed -= new EventHandler(OnMacCompleted);
					m_MacMeas.Dispose();
				}
				if (m_CommonIqAcq != null)
				{
					((IDisposable)m_CommonIqAcq).Dispose();
				}
			}
			m_MacMeas = null;
			m_CommonIqAcq = null;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Ties the step and knob increments of the six BBIQ trigger levels to a Y
		/// scale-per-division parameter: the two magnitude levels use the magnitude scale and pass
		/// true, and the four I/Q levels use the IQ scale and pass false. CreateStateFactories and
		/// PrepareResources both call it.
		/// </summary>
		protected void BindTriggerLevelsToScalePerDiv() 
		{
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Mag Trigger Level",
				"YScalePerDivisionMag", true); 
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ I Trigger Level", 
				"YScalePerDivisionIQ", false); 
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Q Trigger Level", 
				"YScalePerDivisionIQ", false); 
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ I Input Trigger Level",
				"YScalePerDivisionIQ", false);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Q Input Trigger Level",
				"YScalePerDivisionIQ", false);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Aux Mag Trigger Level",
				"YScalePerDivisionMag", true);
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Obtain a list of platforms and a list of input path sequences.
		/// These will be abstracted and then the links and paths will be constructed appropriately.
		/// </summary>
		private void GetAppDatabase()
		{
			// Throws when there is no parent, since the platform table and everything built from
			// it come from the parent's dictionary.
			IDataContainer parent = _parentApp;
			if (parent != null)
				m_AppDataDictionary = parent.DataDictionary;
			else
				throw new System.Exception("Could not cast m_parentApp into IDataContainer");

			m_Platform = m_AppDataDictionary.SafeGet<Hashtable>("PlatformDatabase");
		}
		#region Initialization
		/// <summary>
		/// Create the StateFactories
		/// </summary>
		private void CreateStateFactories()
		{
			// The factories are added one by one and the manager is disposed at the end of this
			// method; the parameter fetches are interleaved with the adds in the order the
			// factories are registered.
			StateFactoryManager stateFactories = new StateFactoryManager(DataDictionary, ScpiExtender);

			// The diagnostic group uses the same SCPI node as the trigger factory below.
			m_DiagAcqParams = new ParamGroupDiagAcq("CDPower:MS");
			m_DiagAcqParams.ConnectScpi(ScpiExtender);
			m_DiagAcqParams.UpdateDiagAcqData += new
				EventHandler(this.DiagDataAcqParamGroupUpdateDiagAcqData);

			stateFactories.Add(new TriggerParamFactory(DataDictionary, 
				"CDPower:MS", 
				true, 
				true, 
				MeasConfig.SupportBBIQ, 
				new TriggerSource[1],
                PeriodTrigSyncSource.Both,
				false, 
				true,
				false), 
				true);

			_triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
			BindTriggerLevelsToScalePerDiv();
			m_triggerSource = DataDictionary.SafeGet<TriggerSourceSetParameter>("TriggerSource");

			TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, true, true, true);

			// Set some of the period defaults
			ITimeParameter periodTimeParam = (ITimeParameter)DDUtil.NullCheck(_dataDictionary, "Periodic Timer Period");
			// 20e-3 × 4 ÷ 3 gives about 0.0266667 s; setting the default and the value together
			// keeps preset and current state identical.
			periodTimeParam.DefaultValue = 20.0e-3 * 4.0 / 3.0; //three slots
			periodTimeParam.Value = 20.0e-3 * 4.0 / 3.0; //three slots
			IEnumParameter periodSyncSource = _dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
			periodSyncSource.DefaultValue = BriroDor.Types.PeriodTrigSyncSource.Int;
			periodSyncSource.Value = BriroDor.Types.PeriodTrigSyncSource.Int;

			// Binds the trigger source to its primary command and two aliases, then gives the RF
			// and baseband IQ source parameters their own command and query paths.
			ScpiExtender.SetScpiCommand(m_triggerSource,
				":TRIGger:CDPower:MS[:SEQuence]:SOURce");
			ScpiExtender.SetScpiAlias(m_triggerSource,
				"[:SENSe]:TCDPower:TRIGger:SOURce",true, true);
			ScpiExtender.SetScpiAlias(m_triggerSource,
				"TRIGger:TCDPower:SEQuence:SOURce",true, true);
			ScpiExtender.SetScpiCommand(m_triggerSource.GetTrigSrcParm(SignalInput.Input1),
				"TRIGger:TCDPower:SEQuence:RF:SOURce");
			ScpiExtender.SetScpiQuery(m_triggerSource.GetTrigSrcParm(SignalInput.Input1),
				"TRIGger:TCDPower:SEQuence:RF:SOURce");

			ScpiExtender.SetScpiCommand(m_triggerSource.GetTrigSrcParm(SignalInput.BbIQ),
				"TRIGger:TCDPower:SEQuence:IQ:SOURce");
			ScpiExtender.SetScpiQuery(m_triggerSource.GetTrigSrcParm(SignalInput.BbIQ),
				"TRIGger:TCDPower:SEQuence:IQ:SOURce");

			stateFactories.Add(new RLInputStateFactory(m_Platform), true);

			// Post-process settings used in the snapshot comparison and in SetupParametersToMac.
			m_MeasType = DataDictionary.SafeGet<IEnumParameter>("MeasType");
			m_WalshCodeLength = DataDictionary.SafeGet<IIntParameter>("WalshCodeLength");
			m_WalshCodeNum = DataDictionary.SafeGet<IIntParameter>("WalshCodeNum");
			m_IQBranch = DataDictionary.SafeGet<IEnumParameter>("IQBranch");
			m_MeasInterval = DataDictionary.SafeGet<IDoubleParameter>("MeasInterval");
			m_MeasOffset = DataDictionary.SafeGet<IDoubleParameter>("MeasOffset");
			m_SyncType = DataDictionary.SafeGet<IEnumParameter>("SyncType");
			m_ILongCodeMask = DataDictionary.SafeGet<IDoubleParameter>("ILongCodeMask");
			m_QLongCodeMask = DataDictionary.SafeGet<IDoubleParameter>("QLongCodeMask");
			m_ActiveCodeChannel = DataDictionary.SafeGet<IEnumParameter>("ActiveCodeChannel");
			m_PilotRRIChan = DataDictionary.SafeGet<IBooleanParameter>("PilotRRIChan");
			m_Sub01DRCChan = DataDictionary.SafeGet<IBooleanParameter>("Sub01DRCChan");
			m_Sub01ACKChan = DataDictionary.SafeGet<IBooleanParameter>("Sub01ACKChan");
			m_Sub01DataChan = DataDictionary.SafeGet<IBooleanParameter>("Sub01DataChan");
			m_Sub23RRIChan = DataDictionary.SafeGet<IBooleanParameter>("Sub23RRIChan");
			m_Sub23PilotChan = DataDictionary.SafeGet<IBooleanParameter>("Sub23PilotChan");
			m_Sub23DRCChan = DataDictionary.SafeGet<IBooleanParameter>("Sub23DRCChan");
			m_Sub23ACKDSCChan = DataDictionary.SafeGet<IBooleanParameter>("Sub23ACKDSCChan");
			m_Sub23AuxPilotChan = DataDictionary.SafeGet<IBooleanParameter>("Sub23AuxPilotChan");
			m_Sub23DataChan = DataDictionary.SafeGet<IEnumParameter>("Sub23DataChan");
			m_SyncStartSlot = DataDictionary.SafeGet<IIntParameter>("SyncStartSlot");
			
			m_CaptureInterval = DataDictionary.SafeGet<IIntParameter>("CaptureInterval");
			m_Spcetrum = DataDictionary.SafeGet<IEnumParameter>("Spcetrum");
			m_PackedMode = DataDictionary.SafeGet<IEnumParameter>("PackedMode");
			m_FilterAlpha = DataDictionary.SafeGet<IDoubleParameter>("FilterAlpha");
			m_ChipRate = DataDictionary.SafeGet<IFrequencyParameter>("ChipRate");
			
			m_ActiveSetThreshold = DataDictionary.SafeGet<IDoubleParameter>("ActiveSetThreshold");
			m_FreqErrTolerance = DataDictionary.SafeGet<IEnumParameter>("FreqErrTolerance");
			m_FreqCompensation = DataDictionary.SafeGet<IBooleanParameter>("FreqCompensation");
			m_PhaseCompensation = DataDictionary.SafeGet<IBooleanParameter>("PhaseCompensation");
			m_SyncStartFlag = DataDictionary.SafeGet<IBooleanParameter>("SyncStartFlag");
			m_IFGainAuto = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
			m_IFGainState = DataDictionary.SafeGet<IBooleanParameter>("IFGain");
			m_ActiveThresholdAuto = DataDictionary.SafeGet<IBooleanParameter>("ActiveThresholdAuto");
			m_SubType = DataDictionary.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");
			m_sampleRate = DataDictionary.SafeGet<IDoubleParameter>("SampleRate");

			//Standard Attenuator StateFactory
			stateFactories.Add(new AttenParamFactory(
				DataDictionary), true);
			
			//Add FeGain StateFactory
			stateFactories.Add(new FeGainStateFactory(
				DataDictionary), true);

			// Mechanical auto attenuation is forced off, both as the default and as the current
			// value.
			IBooleanParameter useMechAttenAuto = DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto");
			useMechAttenAuto.DefaultValue = false;
			useMechAttenAuto.Value = false;

			/// Atten Params
			m_ElectricalAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
			m_autoCalcElecAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
			m_EnableElectricalAtten = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
			m_ElecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");

			m_MechanicalAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
			m_autoCalcMechAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");

			DataDictionary.SafeGet<IBooleanParameter>("Mechanical Atten Auto");
			DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");
			DataDictionary.SafeGet<IEnumParameter>("MechanicalAttenStepEnum");
			DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");

			m_EnforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
			m_ElecAttenAvailable = DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable"); 
			  
			// When the dictionary has no "Pre-Adjust Atten", a local enum parameter takes its
			// place so the casts in AutoAtten still have a value to read.
			m_PreAdjustAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten"); 
			if (m_PreAdjustAtten == null) 
			{ 
				// should not be here 
				m_PreAdjustAtten = new EnumParameter<PreAdjustAttenMethod>(true); 
			} 
			m_PeakToMeanRatio = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard"); 
			m_OptAttenMinClip = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
			m_isAutoRangingEnabled = DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
			// DoAutoAttenation reads the peak-to-mean ratio, so auto ranging is switched off when
			// either parameter is missing; ConstructRelationWithMac fetches the same flag again
			// later.
			if(m_PeakToMeanRatio == null || m_OptAttenMinClip == null)
			{
				// m_isAutoRangingEnabled is fetched above because ConstructRelationWithMac has not
				// run yet during construction.
				m_isAutoRangingEnabled.Value = false;
			}

			//Add FeGain Dependent objects
			m_FeGain = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
			m_FeGainMode = DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");

			// Used as a place holder for the peak power ref lev
			m_peakPowerHolder = DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");

			// used to store instrument value of Microwave Path Adapter – Preamp (instrument state)
			m_MPAdapterPreamp = DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");

			// Used by FeGain to set BW of MOP
			m_InfoBw = DataDictionary.SafeGet<IFrequencyParameter>("InfoBw");

			// Added to Determine the type of platform that we are running on
			m_RadioDevice = DataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
			// Builds a local Radio Device parameter when the dictionary has none; whichever object
			// is used, the line after the block forces its value to RadioDevice.Two.
			if (m_RadioDevice == null)
			{
				m_RadioDevice = new EnumParameter<RadioDevice>(true);
				m_RadioDevice.AllowReentrantCalls = false;
				m_RadioDevice.CustomerVisible = true;
				m_RadioDevice.DefaultValue = RadioDevice.Two;
				m_RadioDevice.DisabledErrorMessage = "";
				m_RadioDevice.FormatProvider = null;
				m_RadioDevice.Key = "Radio Device";
				m_RadioDevice.Value = RadioDevice.Two;
				m_RadioDevice.WrapAround = true;
				m_RadioDevice.SaveRecallType = SaveRecallType.Instrument;
			}
			// Because of this assignment, the license error in OnSetup appears only if something
			// sets the value to Zero after construction.
			m_RadioDevice.Value = RadioDevice.Two;

			m_CenterFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"); 
			m_CenterFreqStep = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step"); 
			m_CenterFreqStepState = DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
			m_InternalPreamp = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"); 
			m_InternalPreampBand = DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band"); 

            stateFactories.Add(new PreselectorParamStateFactory(DataDictionary), true);

			m_PreselAdjust = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");			
			
			// construct the parameter event monitor class
			_preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

			// Display, marker and result factories are each added just before the fields that use
			// their keys are fetched.
			stateFactories.Add(new RLDisplayStateFactory(), true);
			InitializeDisplayParameters();
			
			m_CodeOrder = DataDictionary.SafeGet<IEnumParameter>("CodeOrder");
			m_IQCombined = DataDictionary.SafeGet<IBooleanParameter>("IQCombined");

			stateFactories.Add(new RLMarkerStateFactory(this), true);

			m_markerXArray = DataDictionary.SafeGet<IDoubleParameterArray>(RLNameStringMarker.MarkerXPosition);
			m_markerAbsXArray = DataDictionary.SafeGet<IDoubleParameterArray>(RLNameStringMarker.MarkerAbsXPosition);
			m_markerXIndexArray = DataDictionary.SafeGet<IDoubleParameterArray>(RLNameStringMarker.MarkerXIndex);
			m_markerYArray = DataDictionary.SafeGet<IDoubleParameterArray>(RLNameStringMarker.MarkerYPosition);
			m_selectedMarker = DataDictionary.SafeGet<IIntParameter>(RLNameStringMarker.SelectedMarker);
			m_markerType = DataDictionary.SafeGet<IEnumParameterArray>(RLNameStringMarker.MarkerType);
			m_markerTrace = DataDictionary.SafeGet<IEnumParameterArray>(RLNameStringMarker.MarkerTrace);
			m_fakeMarkerTraceArray = DataDictionary.SafeGet<IIntParameterArray>(RLNameStringMarker.FakeMarkerTrace);
			m_markerRefArray = DataDictionary.SafeGet<IIntParameterArray>(RLNameStringMarker.MarkerRefTrace);
			m_markerStateArray = DataDictionary.SafeGet<IBooleanParameterArray>(RLNameStringMarker.MarkerState);
			m_markerCoupling = DataDictionary.SafeGet<IBooleanParameter>(RLNameStringMarker.MarkerCoupling);
			m_isAnyMarkerOn = DataDictionary.SafeGet<IBooleanParameter>(RLNameStringMarker.IsAnyMarkerOn);
			m_markerInSymbol = DataDictionary.SafeGet<IDoubleParameterArray>(RLNameStringMarker.MarkerInSymbol);
			m_isMarkerFctnOnArray = DataDictionary.SafeGet<IBooleanParameterArray>(RLNameStringMarker.IsMarkerFctnOn);
			m_fakeCenterFreq = DataDictionary.SafeGet<IDoubleParameter>(RLNameStringMarker.FakeCenterFreq);
			m_fakeSpan = DataDictionary.SafeGet<IDoubleParameter>(RLNameStringMarker.FakeSpan);
			stateFactories.Add(new RLResultStateFactory(), true);

			// The trace array key comes from NameStringResults, while the per-trace lists and
			// scalars use RLNameStringResults keys.
			m_traceArray = DataDictionary.SafeGet<SAListParameterArray<double>>(NameStringResults.TraceArray);
			m_traceSymbolWidth = DataDictionary.SafeGet<IListParameter>(RLNameStringResults.TraceSymbolWidth);
			m_traceSlotBitLength = DataDictionary.SafeGet<IListParameter>(RLNameStringResults.TraceSlotBitLength);

			m_sresSymbolEvmRms = DataDictionary.SafeGet<IDoubleParameter>(RLNameStringResults.SresSymbolEvmRms);
			m_sresSymbolEvmPeak = DataDictionary.SafeGet<IDoubleParameter>(RLNameStringResults.SresSymbolEvmPeak);
			m_sresSymbolMagError = DataDictionary.SafeGet<IDoubleParameter>(RLNameStringResults.SresSymbolMagError);
			m_sresSymbolPhaseError = DataDictionary.SafeGet<IDoubleParameter>(RLNameStringResults.SresSymbolPhaseError);
			m_sresTotalActivePower = DataDictionary.SafeGet<IDoubleParameter>(RLNameStringResults.SresTotalActivePower);
			m_sresPilotPower = DataDictionary.SafeGet<IDoubleParameter>(RLNameStringResults.SresPilotPower);
			m_sresNumOfActiveChannel = DataDictionary.SafeGet<IIntParameter>(RLNameStringResults.SresNumOfActiveChannel);
			m_sresIChanAvgActivePower = DataDictionary.SafeGet<IDoubleParameter>(RLNameStringResults.SresIChanAvgActivePower);
			m_sresIChanMaxInactivePower = DataDictionary.SafeGet<IDoubleParameter>(RLNameStringResults.SresIChanMaxInactivePower);
			m_sresQChanAvgActivePower = DataDictionary.SafeGet<IDoubleParameter>(RLNameStringResults.SresQChanAvgActivePower);
			m_sresQChanMaxInactivePower = DataDictionary.SafeGet<IDoubleParameter>(RLNameStringResults.SresQChanMaxInactivePower);
			m_sresModScheme = DataDictionary.SafeGet<IIntParameter>(RLNameStringResults.SresModScheme);
			// Same key as m_FirstSlotNum on the later line.
			m_sresFirstSlotNumber = DataDictionary.SafeGet<IIntParameter>(RLNameStringResults.FirstPcgIndex);
			m_sresChannelCde = DataDictionary.SafeGet<IDoubleParameter>(RLNameStringResults.SresChannelCde);

			// Added to read with different results
			m_sresAvgChannelPower = DataDictionary.SafeGet<IDoubleParameter>(RLNameStringResults.SresAvgChannelPower);
			m_sresTotalPowerByChip = DataDictionary.SafeGet<IDoubleParameter>(RLNameStringResults.SresTotalPowerByChip);
			m_sresTotalSlotPowerByChip = DataDictionary.SafeGet<IDoubleParameter>(RLNameStringResults.SresTotalSlotPowerByChip);

			m_FirstSlotNum = DataDictionary.SafeGet<IIntParameter>(RLNameStringResults.FirstPcgIndex);


			// Data Source emum parameter
			m_dataSource = DataDictionary.SafeGet<IEnumParameter>("DataSource");

			stateFactories.Add(new MicrowavePathStateFactory(DataDictionary), true);

			// Registers the BBIQ range parameters under the "CDP" name; PrepareResources and
			// ReleaseResources save and restore their auto state.
			stateFactories.Add(new BBIQRangeParamFactory(_dataDictionary, false, "CDP"), true);
			
			// make sure this flag is false before we start
			m_IsPresetting = new BooleanParameter() { Value = false };

			// Disposed only after every factory has been added.
			stateFactories.Dispose();
		}
		#region InitializeDisplayParameters
		/// <summary>
		/// Each key is a prefix (Y or X scale division, reference or auto) joined to a trace name,
		/// so for example YScaleDiv + SymbolPower1 gives the per-division parameter of the first
		/// symbol power view. The fields feed the scaling dependency infos and the unit suffixes
		/// set in MeasTypeValueChanged.
		/// </summary>
		private void InitializeDisplayParameters()
		{
			m_ViewSwitch = DataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
			m_ViewSwitchNum  = DataDictionary.SafeGet<IIntParameter>("ViewSwitchNum");

			#region Symbol Power
			m_yScaleDivSymbolPower1 = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.SymbolPower1);
			m_yScaleDivSymbolPower2 = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.SymbolPower2);

			m_yScaleDivMagError = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.MagErrorInSymbol);
			m_yScaleDivPhaseError = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.PhaseErrorInSymbol);
			m_yScaleDivSymbolEvm = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.EvmInSymbol);

			m_yScaleRefSymbolPower1 = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleRef + RLNameStringDisplay.SymbolPower1);
			m_yScaleRefSymbolPower2 = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleRef + RLNameStringDisplay.SymbolPower2);

			m_yScaleRefMagError = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleRef + RLNameStringDisplay.MagErrorInSymbol);
			m_yScaleRefPhaseError = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleRef + RLNameStringDisplay.PhaseErrorInSymbol);
			m_yScaleRefSymbolEvm = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleRef + RLNameStringDisplay.EvmInSymbol);

			m_yScaleAutoSymbolPower1 = DataDictionary.SafeGet<IBooleanParameter>(
				RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.SymbolPower1);
			m_yScaleAutoSymbolPower2 = DataDictionary.SafeGet<IBooleanParameter>(
				RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.SymbolPower2);

			m_yScaleAutoMagError = DataDictionary.SafeGet<IBooleanParameter>(
				RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.MagErrorInSymbol);
			m_yScaleAutoPhaseError = DataDictionary.SafeGet<IBooleanParameter>(
				RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.PhaseErrorInSymbol);
			m_yScaleAutoSymbolEvm = DataDictionary.SafeGet<IBooleanParameter>(
				RLNameStringDisplay.YScaleAuto + RLNameStringDisplay.EvmInSymbol);

			//Code Domain Power
			m_yScaleDivCodeDomainPower1 = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleDiv +RLNameStringDisplay.CodeDomainPower1);
			m_yScaleDivCodeDomainPower2 = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleDiv +RLNameStringDisplay.CodeDomainPower2);
			m_yScaleDivCodeDomainPower3 = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainPower3);
			m_yScaleDivCodeDomainPower4 = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleDiv +RLNameStringDisplay.CodeDomainPower4);
			m_yScaleDivCodeDomainError = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleDiv + RLNameStringDisplay.CodeDomainError);

			m_yScaleRefCodeDomainPower1 = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleRef +RLNameStringDisplay.CodeDomainPower1);
			m_yScaleRefCodeDomainPower2 = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleRef +RLNameStringDisplay.CodeDomainPower2);
			m_yScaleRefCodeDomainPower3 = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleRef + RLNameStringDisplay.CodeDomainPower3);
			m_yScaleRefCodeDomainPower4 = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleRef +RLNameStringDisplay.CodeDomainPower4);
			m_yScaleRefCodeDomainError = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.YScaleRef +RLNameStringDisplay.CodeDomainError);


			m_xScaleDivSymbolPower1 = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.SymbolPower1);
			m_xScaleDivSymbolPower2 = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.SymbolPower2);

			m_xScaleRefSymbolPower1 = DataDictionary.SafeGet<IDoubleParameter>(
			RLNameStringDisplay.XScaleRef +RLNameStringDisplay.SymbolPower1);
			m_xScaleRefSymbolPower2 = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.XScaleRef +RLNameStringDisplay.SymbolPower2);

			m_xScaleAutoSymbolPower1 = DataDictionary.SafeGet<IBooleanParameter>(
					RLNameStringDisplay.XScaleAuto +RLNameStringDisplay.SymbolPower1);
			m_xScaleAutoSymbolPower2 = DataDictionary.SafeGet<IBooleanParameter>(
				RLNameStringDisplay.XScaleAuto +RLNameStringDisplay.SymbolPower2);


			m_xScaleAutoMagError = DataDictionary.SafeGet<IBooleanParameter>(
				RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.MagErrorInSymbol);
			m_xScaleAutoPhaseError = DataDictionary.SafeGet<IBooleanParameter>(
				RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.PhaseErrorInSymbol);
			m_xScaleAutoSymbolEvm = DataDictionary.SafeGet<IBooleanParameter>(
				RLNameStringDisplay.XScaleAuto + RLNameStringDisplay.EvmInSymbol);


			m_xScaleRefMagError = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.XScaleRef + RLNameStringDisplay.MagErrorInSymbol);
			m_xScaleRefPhaseError = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.XScaleRef + RLNameStringDisplay.PhaseErrorInSymbol);
			m_xScaleRefSymbolEvm = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.XScaleRef + RLNameStringDisplay.EvmInSymbol);

			m_xScaleDivMagError = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.MagErrorInSymbol);
			m_xScaleDivPhaseError = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.PhaseErrorInSymbol);
			m_xScaleDivSymbolEvm = DataDictionary.SafeGet<IDoubleParameter>(
				RLNameStringDisplay.XScaleDiv + RLNameStringDisplay.EvmInSymbol);

			#endregion
		}
		#endregion
        #region Scpi NumberOfSetPoints and SetPointCounter
		/// <summary>
		/// Both set-point parameters are saved with instrument state and given fixed keys, and
		/// their SCPI command and query are set to null.
		/// </summary>
		private void ConnectWithScpiAndSaveRecall()
		{
			this._numSetPoints.SaveRecallType = SaveRecallType.Instrument;
			this.ScpiExtender.SetScpiCommand(this._numSetPoints, null);
			this.ScpiExtender.SetScpiQuery(this._numSetPoints, null);
			this._numSetPoints.Key = "Number of Set Points";

			this._setPointCounter.SaveRecallType = SaveRecallType.Instrument;
			this.ScpiExtender.SetScpiCommand(this._setPointCounter, null);
			this.ScpiExtender.SetScpiQuery(this._setPointCounter,null);
			this._setPointCounter.Key = "Set Point Counter";
		}
        #endregion
        #region PostProcessParamGroup
		/// <summary>
		/// Records every post-process value after it is pushed to the MAC. The parameter list must
		/// match IsPostprocessParamGroupConsistent exactly; a parameter added to only one of them
		/// would either never trigger a rerun or make the rerun loop in OnProcessResults never end.
		/// </summary>
		private void TakeSnapShotPostprocessParamGroup()
		{
			m_postProcessParamGroup.InternalPreamp.Value = m_InternalPreamp.Value;
            m_postProcessParamGroup.InternalPreampBand.Value = m_InternalPreampBand.Value;
            m_postProcessParamGroup.MeasType.Value = m_MeasType.Value;
			m_postProcessParamGroup.WalshCodeLength.Value = m_WalshCodeLength.Value;
			m_postProcessParamGroup.WalshCodeNum.Value = m_WalshCodeNum.Value;
			m_postProcessParamGroup.IQBranch.Value = m_IQBranch.Value;
			m_postProcessParamGroup.MeasInterval.Value = m_MeasInterval.Value;
			m_postProcessParamGroup.MeasOffset.Value = m_MeasOffset.Value;
			m_postProcessParamGroup.SyncType.Value = m_SyncType.Value;
			m_postProcessParamGroup.ILongCodeMask.Value = m_ILongCodeMask.Value;
			m_postProcessParamGroup.QLongCodeMask.Value = m_QLongCodeMask.Value;
			m_postProcessParamGroup.ActiveCodeChannel.Value = m_ActiveCodeChannel.Value;
			m_postProcessParamGroup.PilotRRIChan.Value = m_PilotRRIChan.Value;
			m_postProcessParamGroup.Sub01DRCChan.Value = m_Sub01DRCChan.Value;
			m_postProcessParamGroup.Sub01ACKChan.Value = m_Sub01ACKChan.Value;
			m_postProcessParamGroup.Sub01DataChan.Value = m_Sub01DataChan.Value;
			m_postProcessParamGroup.Sub23PilotChan.Value = m_Sub23PilotChan.Value;
			m_postProcessParamGroup.Sub23DRCChan.Value = m_Sub23DRCChan.Value;
			m_postProcessParamGroup.Sub23RRIChan.Value = m_Sub23RRIChan.Value;
			m_postProcessParamGroup.Sub23ACKDSCChan.Value = m_Sub23ACKDSCChan.Value;
			m_postProcessParamGroup.Sub23AuxPilotChan.Value = m_Sub23AuxPilotChan.Value;
			m_postProcessParamGroup.Sub23DataChan.Value = m_Sub23DataChan.Value;
			m_postProcessParamGroup.SyncStartSlot.Value = m_SyncStartSlot.Value;
			m_postProcessParamGroup.SyncStartFlag.Value = m_SyncStartFlag.Value;
			m_postProcessParamGroup.CaptureInterval.Value = m_CaptureInterval.Value;
			m_postProcessParamGroup.Spcetrum.Value = m_Spcetrum.Value;
			m_postProcessParamGroup.PackedMode.Value = m_PackedMode.Value;
			m_postProcessParamGroup.FilterAlpha.Value = m_FilterAlpha.Value;
			m_postProcessParamGroup.ChipRate.Value = m_ChipRate.Value;
			m_postProcessParamGroup.ActiveSetThreshold.Value = m_ActiveSetThreshold.Value;
			m_postProcessParamGroup.FreqErrTolerance.Value = m_FreqErrTolerance.Value;
			m_postProcessParamGroup.FreqCompensation.Value = m_FreqCompensation.Value;
			m_postProcessParamGroup.PhaseCompensation.Value = m_PhaseCompensation.Value;
			m_postProcessParamGroup.ActiveThresholdAuto.Value = m_ActiveThresholdAuto.Value;
			m_postProcessParamGroup.IFGainAuto.Value  = m_IFGainAuto.Value;
			m_postProcessParamGroup.IFGainState.Value = m_IFGainState.Value;
			m_postProcessParamGroup.CodeOrder.Value = m_CodeOrder.Value;
			m_postProcessParamGroup.IQCombined.Value = m_IQCombined.Value;
			m_postProcessParamGroup.SubType.Value = m_SubType.Value;
		}

		/// <summary>
		/// Returns false at the first mismatch. Enum values are compared after casting to their
		/// enum types, and the interval and offset are compared as float, so two doubles that round
		/// to the same float, such as 1.0 and 1.0000000001, count as equal.
		/// </summary>
		private bool IsPostprocessParamGroupConsistent()
		{
			if (m_InternalPreamp.Value != m_postProcessParamGroup.InternalPreamp.Value)
				return false;
            if ((PreampBand)m_InternalPreampBand.Value != (PreampBand)m_postProcessParamGroup.InternalPreampBand.Value)
                return false;
            if ((RLMeasType)m_MeasType.Value != (RLMeasType)m_postProcessParamGroup.MeasType.Value)
				return false;
			if (m_WalshCodeLength.Value != m_postProcessParamGroup.WalshCodeLength.Value)
				return false;
			if (m_WalshCodeNum.Value != m_postProcessParamGroup.WalshCodeNum.Value)
				return false;
			if ((RLIQBranch)m_IQBranch.Value != (RLIQBranch)m_postProcessParamGroup.IQBranch.Value)
				return false;
			if ((float)m_MeasInterval.Value != (float)m_postProcessParamGroup.MeasInterval.Value)
				return false;
			if ((float)m_MeasOffset.Value != (float)m_postProcessParamGroup.MeasOffset.Value)
				return false;
			if ((RLSyncType)m_SyncType.Value != (RLSyncType)m_postProcessParamGroup.SyncType.Value)
				return false;
			if (m_ILongCodeMask.Value != m_postProcessParamGroup.ILongCodeMask.Value)
				return false;
			if (m_QLongCodeMask.Value != m_postProcessParamGroup.QLongCodeMask.Value)
				return false;
			if ((RLActiveCodeChan)m_ActiveCodeChannel.Value != (RLActiveCodeChan)m_postProcessParamGroup.ActiveCodeChannel.Value)
				return false;
			if (m_PilotRRIChan.Value != m_postProcessParamGroup.PilotRRIChan.Value)
				return false;
			if (m_Sub01DRCChan.Value != m_postProcessParamGroup.Sub01DRCChan.Value)
				return false;
			if (m_Sub01ACKChan.Value != m_postProcessParamGroup.Sub01ACKChan.Value)
				return false;
			if (m_Sub01DataChan.Value != m_postProcessParamGroup.Sub01DataChan.Value)
				return false;
			if (m_Sub23RRIChan.Value != m_postProcessParamGroup.Sub23RRIChan.Value)
				return false;
			if (m_Sub23PilotChan.Value != m_postProcessParamGroup.Sub23PilotChan.Value)
				return false;
			if (m_Sub23DRCChan.Value != m_postProcessParamGroup.Sub23DRCChan.Value)
				return false;
			if (m_Sub23ACKDSCChan.Value != m_postProcessParamGroup.Sub23ACKDSCChan.Value)
				return false;
			if (m_Sub23AuxPilotChan.Value != m_postProcessParamGroup.Sub23AuxPilotChan.Value)
				return false;
			if ((DataPreDefine)m_Sub23DataChan.Value != (DataPreDefine)m_postProcessParamGroup.Sub23DataChan.Value)
				return false;
			if (m_SyncStartSlot.Value != m_postProcessParamGroup.SyncStartSlot.Value)
				return false;
			if (m_SyncStartFlag.Value != m_postProcessParamGroup.SyncStartFlag.Value)
				return false;
			if (m_CaptureInterval.Value != m_postProcessParamGroup.CaptureInterval.Value)
				return false;
			if ((Spectrum)m_Spcetrum.Value != (Spectrum)m_postProcessParamGroup.Spcetrum.Value)
				return false; 
			if ((PackedMode)m_PackedMode.Value != (PackedMode)m_postProcessParamGroup.PackedMode.Value)
				return false; 
			if (m_FilterAlpha.Value != m_postProcessParamGroup.FilterAlpha.Value)
				return false;            
			if (m_ChipRate.Value != m_postProcessParamGroup.ChipRate.Value)
				return false; 
			if (m_ActiveSetThreshold.Value != m_postProcessParamGroup.ActiveSetThreshold.Value)
				return false; 
			if((RLFreqTolerance)m_FreqErrTolerance.Value != (RLFreqTolerance)m_postProcessParamGroup.FreqErrTolerance.Value)
				return false;
			if (m_FreqCompensation.Value != m_postProcessParamGroup.FreqCompensation.Value)
				return false; 
			if (m_PhaseCompensation.Value != m_postProcessParamGroup.PhaseCompensation.Value)
				return false;
			if (m_ActiveThresholdAuto.Value != m_postProcessParamGroup.ActiveThresholdAuto.Value)
				return false; 
			if (m_IFGainAuto.Value != m_postProcessParamGroup.IFGainAuto.Value)
				return false;
            if (m_IFGainState.Value != m_postProcessParamGroup.IFGainState.Value)
                return false; 
			if ((CodeOrder)m_CodeOrder.Value  != (CodeOrder)m_postProcessParamGroup.CodeOrder.Value)
				return false;
			if (m_IQCombined.Value  != m_postProcessParamGroup.IQCombined.Value)
				return false;
			if ((int)m_SubType.Value  != (int)m_postProcessParamGroup.SubType.Value)
				return false;

			return true;

		}
        #endregion

		/// <summary>
		/// Pauses the measurement and resumes it in the finally block, so even the early returns
		/// leave it running again. The MAC's IQ table is handed to the capture application before
		/// any check, so it is wired even when nothing is copied.
		/// </summary>
		public void StoreRawdataToCaptureBuffer()
		{	
			// To store raw data into capture buffer for Save IQ/Recall IQ/Replay IQ
			Pause();
			try
			{
				// The IQ acquisition table of the MAC is wired to the capture application.
				(ParentApplication as IIQCaptureApplication).IQDataTable = m_MacMeas.IQAcquisitionTable;

				if (m_MacMeas.IQAcquisitionTable["DataFloat"] == null ||
					m_MacMeas.IQAcquisitionTable["ActualAcquisitionPoints"] == null ||
					m_MacMeas.IQAcquisitionTable["SampleInterval"] == null) return;

				// Get sample rate from the hardware.
				double sampleInterval = (double)m_MacMeas.IQAcquisitionTable["SampleInterval"];
				// A zero sample interval would make the rate division infinite, so the method
				// stops before the rate is touched.
				if (sampleInterval == 0)
					return;
				// For example an interval of 1e-7 s gives a 10 MHz sample rate; the rate is stored
				// even when the copy below is skipped for short data.
				m_sampleRate.Value = 1.0 / sampleInterval;

				float[] runDataFloat = m_MacMeas.IQAcquisitionTable["DataFloat"] as float[];

				// actual length of waveform
				int numSpPoints = (int)m_MacMeas.IQAcquisitionTable["ActualAcquisitionPoints"];	

				// Each acquired point occupies two floats, so 1000 points need at least 2000
				// floats; shorter data leaves the capture buffer unchanged.
				if (runDataFloat != null &&
					runDataFloat.Length >= numSpPoints * 2)
				{
					// The buffer is created on first use and then resized to exactly twice the
					// point count, so later captures of a different length reuse the same object.
					if ((ParentApplication as IIQCaptureApplication).CaptureBuffer == null)
					{
						(ParentApplication as IIQCaptureApplication).CaptureBuffer
							= new SingleArray(numSpPoints * 2);
					}
					
					(ParentApplication as IIQCaptureApplication).CaptureBuffer.Resize(numSpPoints * 2);

					// After the copy, the table's DataFloat entry points at the capture buffer
					// instead of the MAC's float array.
					NativeArray.CopyFrom((ParentApplication as IIQCaptureApplication).CaptureBuffer,
						runDataFloat, 0, 0, numSpPoints * 2, false);
					(ParentApplication as IIQCaptureApplication).IQDataTable["DataFloat"] = (ParentApplication as IIQCaptureApplication).CaptureBuffer;
									
				}
			}
			finally
			{
				Resume();
			}
		}
		private void CreateMeasReadFetch()
		{
			// The highest index passed is CDM_VRES_PACKAGE_CHAN_DEMOD_BITS, and
			// UpdateMeasReadFetchData supplies the list for each requested index.
			_measReadFetch = new CdpMeasReadFetch(
				this.ScpiName,
				CdmaStringTable.RL_MS_ScpiSuffix,
				CDM_VRES_PACKAGE_CHAN_DEMOD_BITS,
				true,
				UpdateMeasReadFetchData);

			CdpMeasReadFetch cdpMeasReadFetch = _measReadFetch as CdpMeasReadFetch;

			// The alias queries of the read-fetch object are routed to the base class measure,
			// read and fetch handlers.
			cdpMeasReadFetch.OnMeasureQueryAlias += new ScpiListQuery.ListNumericSuffixQueryDelegate(MeasCommand);
			cdpMeasReadFetch.OnReadQueryAlias += new ScpiListQuery.ListNumericSuffixQueryDelegate(ReadCommand);
			cdpMeasReadFetch.OnFetchQueryAlias += new ScpiListQuery.ListNumericSuffixQueryDelegate(FetchCommand);
		}
		/// <summary>
		/// Determine whether xMagnifier and complex/real type for dat array.
		/// </summary>
		/// <param name="commandType">the type(Read/Fetch) of the timeout</param>
		/// <param name="index">index of Calculate:Data:Meas(index) or Calculate:Data:Trace(index)</param>
		/// <param name="xMagnifier">xMagnifier</param>
		/// <param name="isComplex">type for dat array</param>
		/// <returns>whether the index is valid</returns>
		protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index,
			out double xMagnifier, out bool isComplex)
		{
			// Both outputs are computed for any index, even one that is then reported invalid.
			xMagnifier = GetXMagnifierOfTrace(index);
			isComplex = IsComplexTrace(index);

			// A Read is valid for the scalar results, and a Fetch for the scalar results or the
			// I/Q trace.
			bool validIndex = index >= 0 && index < NUM_OF_MEAS_TRACES;
			bool isReadReyIqCombined = (index == CDM_VRES_SCALAR_RESULTS);//Scalar results
			bool isFetchedIqCombined = isReadReyIqCombined || index == CDM_VRES_IQ_TRACE_DATA;//Trace I/Q 
			validIndex &= ((commandType == CalcDataCommandType.Read) && isReadReyIqCombined)
				|| ((commandType == CalcDataCommandType.Fetch) && isFetchedIqCombined);
			return validIndex;
		}
		/// <summary>
		/// Returns xMagnifier by specified index.
		/// </summary>
		/// <param name="index">an index for trace(i.e.CalcData command index).</param>
		/// <returns>xMagnifier value</returns>
		protected virtual double GetXMagnifierOfTrace(int index)
		{
			// Only the IQ trace is scaled, by the reciprocal of the MAC sample time, so a sample
			// time of 1e-7 s gives a magnifier of 1e7; every other index uses 1.
			double xMagnifier = 1;
			switch (index)
			{
				case CDM_VRES_IQ_TRACE_DATA:
					xMagnifier = 1.0 / this.m_MacMeas.SampleTime;
					break;
				default:
					break;
			}
			return xMagnifier;
		}
		/// <summary>
		/// Returns complex data type(true) or real data type(false) by specified index.
		/// </summary>
		/// <param name="index">an index for trace(i.e.CalcData command index).</param>
		/// <returns>complex data type(true) or real data type(false)</returns>
		protected virtual bool IsComplexTrace(int index)
		{
			bool isComplex;
			switch (index)
			{
				case CDM_VRES_IQ_TRACE_DATA:
					isComplex = true;
					break;
				case CDM_VRES_SCALAR_RESULTS:
					isComplex = false;
					break;				
				case CDM_VRES_CODE_DOMAIN_POWER:
					if (IsIqCombined()) isComplex = false;
					else isComplex = true;
					break;				
				case CDM_VRES_SYMBLE_RATE:
					if (IsIqCombined()) isComplex = false;
					else isComplex = true;
					break;
				case CDM_VRES_ACTIVE_STATUS:
					if (IsIqCombined()) isComplex = false;
					else isComplex = true;
					break;
				case CDM_VRES_SYMBOL_EVM:
					isComplex = true;
					break;			
				case CDM_VRES_MAGNITUDE_ERR:
					isComplex = false;
					break;
				case CDM_VRES_PHASE_ERR:
					isComplex = false;
					break;
				case CDM_VRES_CORR_MEAS:
					if (IsIqCombined()) isComplex = false;
					else isComplex = true;
					break;
				case CDM_VRES_SYMBOL_POW:
					isComplex = false;
					break;
				case CDM_VRES_CHIP_POW:
					isComplex = false;
					break;				
				case CDM_VRES_DEMODE_BITS1:
					isComplex = false;
					break;				
				case CDM_VRES_DEMODE_BITS2:
					isComplex = false;
					break;
				case CDM_VRES_CODE_DOMAIN_ERR:
					isComplex = false;
					break;
				case CDM_VRES_MODE_TYPE:
					isComplex = false;
					break;
				case CDM_VRES_PACKAGE_CHAN_DEMOD_BITS:
					isComplex = false;
					break;				
				default:
					isComplex = false;
					break;
			}
			return isComplex;
		}
		
		private void DiagDataAcqParamGroupUpdateDiagAcqData(object sender, EventArgs e)
		{
			// The diagnostic source settings go to the MAC through its RevDemodMacBase view and,
			// when the acquisition engine exists, to its variables too; the restart makes the next
			// acquisition use the new source.
			DiagAcqEventArgs evt = e as DiagAcqEventArgs;
			(m_MacMeas as RevDemodMacBase).DataSourceLocationType = evt.PhysicsSourceLocationType;
			(m_MacMeas as RevDemodMacBase).DataSourceLocation = evt.PhysicsSourceLocation;
			(m_MacMeas as RevDemodMacBase).DataSourceSimulationType = evt.SimulationType;
			if (m_CommonIqAcq != null)
			{
				m_CommonIqAcq.Variables["DataSourceLocation"].Value = evt.PhysicsSourceLocation;
				m_CommonIqAcq.Variables["DataSourceLocationType"].Value = evt.PhysicsSourceLocationType;
				m_CommonIqAcq.Variables["DataSourceSimulationType"].Value = evt.SimulationType;
			}
			AbortAndRestart();
		}

		/// <summary>
		/// Initializes the dependency resolver
		/// </summary>
		private void InitDependencyResolver()
		{
			// use the same lock as the data objects. This will maintain a consistent 
			// state and eliminate potential deadlock conditions
			DependencyResolver.StateLock = DataObject.SyncRoot;

			// May be null when the parent is not a capture application; it is passed as is to the
			// capture interval dependency info.
			IIQCaptureApplication captureApp = ParentApplication as IIQCaptureApplication;

			// Supplied as the span argument of the center frequency dependency info;
			// SaveRecallType None keeps it out of saved state.
			IFrequencyParameter dummySpan = new FrequencyParameter();
			dummySpan.Key =  "dummySpan";
			dummySpan.SaveRecallType = SaveRecallType.None;

			DependencyResolver.Add(new CenterFreqIqMeasDepInfo(
				this.m_CenterFreq,
				this.m_CenterFreqStep,
				dummySpan));

			DependencyResolver.Add(new RefOscDepInfo(DataDictionary));			
			DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));
            DependencyResolver.Add(new IfGainAutoManDepInfo(m_IFGainAuto));
            DependencyResolver.Add(new IfGainStateDepInfo(
                m_IFGainState,
                m_IFGainAuto, DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten"),
				m_InternalPreamp,
                m_CenterFreq,
                m_InfoBw));
			// The view enum and the view number each get a dependency info pointing at the other,
			// so changing either updates its partner.
			DependencyResolver.Add(new ViewEnumDepInfo(this.m_ViewSwitch, this.m_ViewSwitchNum));
			DependencyResolver.Add(new ViewNumDepInfo(this.m_ViewSwitchNum, this.m_ViewSwitch));
			_dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, m_InfoBw,
				new Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo) }));

			DependencyResolver.Add(new RLILongCodeMaskDepInfo(
				DataDictionary));
			DependencyResolver.Add(new RLIHexStrDepInfo(
				DataDictionary));
			DependencyResolver.Add(new RLQLongCodeMaskDepInfo(
				DataDictionary));
			DependencyResolver.Add(new RLQHexStrDepInfo(
				DataDictionary));
			DependencyResolver.Add(new InternalPreampOnOffDepInfo(
				DataDictionary));
			DependencyResolver.Add(new InternalPreampBandDepInfo(
				DataDictionary));

			DependencyResolver.Add(new ExtGainPreampDepInfo(
				DataDictionary));

			//FE Gain
			if (BriroDor.Utils.IoUtils.FeGainAvailable())
			{
				FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);
				FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, DependencyResolver, this);
			}

			// The two type arrays passed here differ only in their third entry, the preamp on/off
			// info versus the electrical attenuation on info.
			AttenParamFactory.AddAttenDepInfos(this.DataDictionary,
				this.DependencyResolver,
				this.m_InfoBw,
				new Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo), typeof(InternalPreampOnOffDepInfo)},
				new Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo), typeof(ElecAttenOnDepInfo) }
				);

			// for maximizing SNR on supplied attenuators
			AttenParamFactory.AddPreAdjustAutoAttenDepInfos(this.DataDictionary,
				this.DependencyResolver,
				this.m_InfoBw);
			AttenParamFactory.AddAttenAbortAndRestartDepInfos(this.DataDictionary,
				this.DependencyResolver,
				this, true);

			DependencyResolver.Add(new WalshCodeLengthDepInfo(DataDictionary));

			//Standard Cdma 1xEVDO Mode Dep Info handling
			BriroDor.Application.CDMA1XEVDO.CDMA1XEVDO_Mode_DepInfo_Helper.AddModeDependencyInfo(
				DependencyResolver, DataDictionary, this, false);


			//Symbol Power Dependency Info Input Interface
			DependencyResolver.Add(new YAutoScalingSymbolPow1DepInfo(
				m_yScaleAutoSymbolPower1, DataDictionary, m_IsPresetting));
			// Each auto-scale dependency info receives m_IsPresetting, while the division and
			// reference infos receive only their own parameter.
			DependencyResolver.Add(new YScaleDivSymbolPow1DepInfo(
				m_yScaleDivSymbolPower1));
			DependencyResolver.Add(new YScaleRefSymbolPow1DepInfo(
				this.m_yScaleRefSymbolPower1));
			DependencyResolver.Add(new YAutoScalingSymbolPow2DepInfo(
				m_yScaleAutoSymbolPower2, DataDictionary, m_IsPresetting));
			DependencyResolver.Add(new YScaleDivSymbolPow2DepInfo(
				m_yScaleDivSymbolPower2));
			DependencyResolver.Add(new YScaleRefSymbolPow2DepInfo(
				this.m_yScaleRefSymbolPower2));

			DependencyResolver.Add(new YAutoScalingMagErrorDepInfo(
				m_yScaleAutoMagError, DataDictionary, m_IsPresetting));
			DependencyResolver.Add(new YScaleDivMagErrorDepInfo(
				m_yScaleDivMagError));
			DependencyResolver.Add(new YScaleRefMagErrorDepInfo(
				this.m_yScaleRefMagError));
			DependencyResolver.Add(new YAutoScalingEvmSymbolDepInfo(
				m_yScaleAutoSymbolEvm, DataDictionary, m_IsPresetting));
			DependencyResolver.Add(new YScaleDivEvmSymbolDepInfo(
				m_yScaleDivSymbolEvm));
			DependencyResolver.Add(new YScaleRefEvmSymbolDepInfo(
				this.m_yScaleRefSymbolEvm));
			DependencyResolver.Add(new YAutoScalingPhaseErrorDepInfo(
				m_yScaleAutoPhaseError, DataDictionary, m_IsPresetting));
			DependencyResolver.Add(new YScaleDivPhaseErrorDepInfo(
				m_yScaleDivPhaseError));
			DependencyResolver.Add(new YScaleRefPhaseErrorDepInfo(
				this.m_yScaleRefPhaseError));
			DependencyResolver.Add(new XScaleAutoSymbolPower1DepInfo(
				m_xScaleAutoSymbolPower1, DataDictionary, m_IsPresetting));
			DependencyResolver.Add(new XScaleDivSymbolPower1DepInfo(
				this.m_xScaleDivSymbolPower1));
			DependencyResolver.Add(new XScaleRefSymbolPower1DepInfo(
				m_xScaleRefSymbolPower1));
			DependencyResolver.Add(new XScaleAutoSymbolPower2DepInfo(
				this.m_xScaleAutoSymbolPower2, DataDictionary, m_IsPresetting));
			DependencyResolver.Add(new XScaleDivSymbolPower2DepInfo(
				m_xScaleDivSymbolPower2));
			DependencyResolver.Add(new XScaleRefSymbolPower2DepInfo(
				this.m_xScaleRefSymbolPower2));
			DependencyResolver.Add(new XScaleAutoMagErrorDepInfo(
				m_xScaleAutoMagError, DataDictionary, m_IsPresetting));
			DependencyResolver.Add(new XScaleDivMagErrorDepInfo(
				this.m_xScaleDivMagError));
			DependencyResolver.Add(new XScaleRefMagErrorDepInfo(
				m_xScaleRefMagError));
			DependencyResolver.Add(new XScaleAutoPhaseErrorDepInfo(
				m_xScaleAutoPhaseError, DataDictionary, m_IsPresetting));
			DependencyResolver.Add(new XScaleDivPhaseErrorDepInfo(
				m_xScaleDivPhaseError));
			DependencyResolver.Add(new XScaleRefPhaseErrorDepInfo(
				m_xScaleRefPhaseError));
			DependencyResolver.Add(new XScaleAutoEvmSymbolDepInfo(
				m_xScaleAutoSymbolEvm, DataDictionary, m_IsPresetting));
			DependencyResolver.Add(new XScaleDivEvmSymbolDepInfo(
				m_xScaleDivSymbolEvm));
			DependencyResolver.Add(new XScaleRefEvmSymbolDepInfo(
				m_xScaleRefSymbolEvm));
			DependencyResolver.Add(new ResultTraceDepInfo(
				m_traceArray));

			// marker dependecies
			DependencyResolver.Add(new MarkerCouplingDepInfo(
				m_markerAbsXArray, m_markerStateArray, m_markerCoupling));
			// Several marker dependency infos share the same trace, state, type and position
			// arrays; those that map X positions onto code indices also receive m_IQCombined.
			DependencyResolver.Add(new RLFakeMarkerTraceArrayDepInfo(m_markerTrace, //only one view currently
				m_fakeMarkerTraceArray, 
				m_markerXArray, m_IQCombined));
			DependencyResolver.Add(new MarkerTraceArrayDepInfo(
				this.m_fakeMarkerTraceArray));
			DependencyResolver.Add(new MarkerStateArrayDepInfo(
				this.m_markerStateArray, this.m_markerYArray, this.m_markerXIndexArray, this.m_markerType));
			DependencyResolver.Add(new IsAnyMarkerOnDepInfo(
				this.m_isAnyMarkerOn, this.m_markerStateArray));
			DependencyResolver.Add(new RLCdpMarkerYDepInfo(
				this.m_traceArray, 
				this.m_markerYArray, 
				this.m_markerAbsXArray, 
				this.m_fakeMarkerTraceArray, 
				this.m_markerStateArray, 
				this.m_markerType, 
				this.m_markerRefArray, 
				this.m_isMarkerFctnOnArray, 
				m_isAnyMarkerOn, 
				m_fakeCenterFreq, 
				m_fakeSpan,
				m_IQCombined));
			DependencyResolver.Add(new RLCdpMarkerTypeArrayDepInfo(	
				this.m_markerType, 
				this.m_markerAbsXArray, 
				this.m_markerXArray, 
				this.m_markerRefArray, 
				this.m_markerStateArray, 
				this.m_markerCoupling,
				this.m_fakeCenterFreq, 
				this.m_markerTrace));
			DependencyResolver.Add(new RLCdpMarkerAbsXArrayDepInfo(	
				this.m_markerAbsXArray, 				
				this.m_markerXArray,
				this.m_markerXIndexArray, 
				this.m_markerStateArray, 
				this.m_fakeMarkerTraceArray, 
				this.m_markerType, 
				this.m_traceArray,
				this.m_markerRefArray, 
				this.m_fakeCenterFreq, 
				this.m_fakeSpan,
				this.m_IQCombined));
			DependencyResolver.Add(new MarkerRelXArrayDepInfo(
				this.m_markerXArray, 
				this.m_markerAbsXArray, 
				this.m_markerType, 
				this.m_markerRefArray));
			DependencyResolver.Add(new MarkerRelAbsResolveDepInfo(
				this.m_markerAbsXArray, 
				this.m_markerXArray,
				this.m_markerType, 
				this.m_markerRefArray));
			DependencyResolver.Add(new RLCdpMarkerXIndexArrayDepInfo(
				this.m_markerXIndexArray, 
				this.m_markerAbsXArray, 
				this.m_markerStateArray, 
				this.m_fakeMarkerTraceArray, 
				this.m_traceArray, 
				this.m_isAnyMarkerOn, 
				this.m_fakeCenterFreq, 
				this.m_fakeSpan,
				this.m_IQCombined));
			DependencyResolver.Add(new RelativeToArrayDepInfo(
				this.m_markerRefArray));
			DependencyResolver.Add(new RLCdpMarkerStateArrayDepInfo(
				this.m_markerStateArray));
			DependencyResolver.Add(new RLCdpMarkerXArrayDepInfo(
				this.m_markerStateArray, 
				this.m_markerXArray));
			// Marker-in-symbol positions depend on the Walsh code length and the measurement
			// interval as well as on the marker trace.
			DependencyResolver.Add(new RLMarkerInSymbolDepInfo(	
				this.m_WalshCodeLength, 
				this.m_MeasInterval,
				this.m_markerInSymbol, 
				this.m_fakeMarkerTraceArray));

			DependencyResolver.Add(new RLDataSourceDepInfo(
				this.m_dataSource));
			
		    DependencyResolver.Add(new RLCaptureBufferDepInfo(this));

			// Receives the capture application, which may be null, along with the interval,
			// offset, data source, sample rate and sync start flag.
			DependencyResolver.Add(new RLCaptureIntervalScpiDepInfo(m_CaptureInterval,
				m_MeasInterval, m_MeasOffset, m_dataSource, captureApp, m_sampleRate, m_SyncStartFlag));

			// The measurement interval and offset infos both receive the same three parameters,
			// interval, offset and capture interval.
			DependencyResolver.Add(new RLMeasIntervalDepInfo(
				this.m_MeasInterval,
				this.m_MeasOffset,
				this.m_CaptureInterval));
			DependencyResolver.Add(new RLMeasOffsetDepInfo(
				this.m_MeasInterval,
				this.m_MeasOffset,
				this.m_CaptureInterval));
			
			// Add the MicrowavePathStateFactory dependent info objects
			Type[] ignoredDepInfoTypes = new Type[] 
			{
				typeof(InternalPreampOnOffDepInfo),
				typeof(InternalPreampBandDepInfo),
				typeof(CenterFreqIqMeasDepInfo)
			};

			// The low band switch bypass info is told to ignore the preamp and center frequency
			// dependency infos added earlier.
			MicrowavePathStateUtility.AddMACSpecificDepInfos(
				this.DependencyResolver,
				this,
				null,
				true,
				true,
				new LowBandSwitchBypassDepInfo(this.DataDictionary, ignoredDepInfoTypes));

			// Microwave Path state factory dep info ends here
			_dependencyResolver.Add(new AdcDitherStateDepInfo(DataDictionary));
			_dependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));

			_dependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));

			//for BBIQ Section
			_dependencyResolver.Add(new IfBwDepInfo(DataDictionary));
			// BBIQ range dependencies and their restart handlers are added together, after the
			// input port infos.
			BBIQRangeParamFactory.AddBbiqRangeDepInfos(_dataDictionary, _dependencyResolver);
			BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(_dataDictionary,
				_dependencyResolver, this);

			// must add this last
			DependencyResolver.Add(new RLMeasRestartedDepInfo(this));

			// General Abort and Restart handlers must be last in the resolver order
			DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(
				this, new Type[] {typeof(TriggerRestartDepInfo)}));


			// Turn off tracing now that all dependency info objects have been added.
			DependencyResolver.TracingOff();

			// Add all dependency info objects to the list.
			DependencyResolver.Init();
		}


		/// <summary>
		/// Connect with MAC.
		/// Creates the "BriroDor.MAC.Cdp1xEvdoReverselink" object.
		/// </summary>
		/// <param name="appName">application name</param>
		public void ConstructRelationWithMac(string appName)
		{
			// Public and called from outside the constructor; until it runs, m_MacMeas is null.
			// The MAC is created by class name and its Completed event drives OnMacCompleted.
			MacFactory macFactory = MacMetaFactory.Create();
            IPhysicsRequestFactories service = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

			m_MacMeas = (Cdp1xEvdoReverselink)macFactory.CreateMeasurement("BriroDor.MAC.Cdp1xEvdoReverselink", appName, "MeasScience");
			((IMac) m_MacMeas).AddParentArrayManagerObserver(ArrayManagerObserver);
			m_MacMeas.Completed += new EventHandler(OnMacCompleted);

			// Fetched again here because this method may run after the constructor left the flag
			// switched off.
			m_isAutoRangingEnabled = DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
			// Ranging helpers are chosen in priority order: automatic front-end gain when
			// available, otherwise RF input power ranging, otherwise the attenuator helper.
			// Without an acquisition engine none is created and auto ranging is switched off.
			this.m_CommonIqAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement(
				"BriroDor.MAC.IQAcqHandler", appName, "MeasScience", service.HostName);
			if (this.m_CommonIqAcq != null)
			{
				m_CommonIqAcq.AddParentArrayManagerObserver(ArrayManagerObserver);

				// FeGain MOP
				if (BriroDor.Utils.IoUtils.AutoFeGainAvailable())
				{
					m_AutoFeGainMop = new AutoFeGain(m_CommonIqAcq, DataDictionary);
				}
					// RFInput power range MOP
				else if (BriroDor.Utils.IoUtils.RFInputPowerRangingAvailable)
				{
					m_autoPowerRangingMop = new AutoPowerRanging(m_CommonIqAcq, DataDictionary);
				}
				else
				{
					m_AutoAtten = new AutoAttenuator(m_CommonIqAcq, DataDictionary);
					AssertUtil.DebugAssert(
						"Unable to create m_AutoAtten in CdpRL1xEvdoMeas.",
						m_AutoAtten != null);
				}
			}
			else
			{
				m_isAutoRangingEnabled.Value = false;
			}
			// this is essential for storing the hostname
			m_MacMeas.PhysicsServerLocation = service.HostName;
			// The MAC gets the platform table, the Bebop server and the host name before
			// Initialize is called on it.
			m_MacMeas.PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			m_MacMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
			m_MacMeas.Initialize(null);

			// RF input power range assignment is added to the setup assistant only on platforms
			// that support that ranging.
			m_setupAssistant = new SetupAssistant(this, m_MacMeas);
            if (IoUtils.RFInputPowerRangingAvailable)
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());

			((IMac) m_MacMeas).AddParentArrayManagerObserver(ArrayManagerObserver);

            // The capture buffer serializer is registered only when the parent application
            // supports IQ capture.
            IIQCaptureApplication iqCaptureApplication = ParentApplication as IIQCaptureApplication;
            if (iqCaptureApplication != null)
            {
                CaptureBufferSerializerBase captureBufferSerializer = new CaptureBufferSerializerBase(
                    ParentApplication.ApplicationInfo.ScpiName, iqCaptureApplication, "DataFloat");
                DataSerializers.Add(DataContainerType.SaveToCaptureBuffer, captureBufferSerializer);
            }
        }

		#endregion
		#endregion
		/// <summary>
		/// 
		/// </summary>
		protected override void Initialize()
		{
			// Runs inside the constructor before CreateStateFactories, so only base-class state is
			// available here.
			base.Initialize();

			this._viewAdapter.InitializeDisplayTitle("Reverse Link Code Domain",
				MeasurementViewAdapter.DisplayTitleScpi.None);
		}

		/// <summary>
		/// Capacities are fixed element counts: 16 × 4 × 2048 = 131072 for corrected IQ, 32 × 2048
		/// = 65536 for chip power, 6 × 32 × 1024 = 196608 for each demodulated-bit list, and 32 ×
		/// 1024 = 32768 for each symbol vector. Math.Ceiling on these whole numbers changes
		/// nothing. Each segment is resized to zero so it reads as empty until results are copied
		/// in.
		/// </summary>
		protected override void OnAllocateArraySegments(object sender, EventArgs args)
		{
			base.OnAllocateArraySegments(sender, args);

			base.AllocSegment(m_IQRawDataTrace_Copy, 1738704).Resize(0);

			base.AllocSegment(m_IQSymbolVr_Copy, (int)Math.Ceiling(16 * 4 * 2048.0)).Resize(0);
			base.AllocSegment(m_chipPowerVr_Copy, (int)Math.Ceiling(32 * 2048.0)).Resize(0);
			base.AllocSegment(m_PackedChanDataDemodBitLis_Copy, (int)Math.Ceiling(6 * 32 * 1024.0)).Resize(0);
			base.AllocSegment(m_ChanDataDemodBitList_Copy, (int)Math.Ceiling(6 * 32 * 1024.0)).Resize(0);
			base.AllocSegment(m_ModSchemeSlotVr_Copy, 256).Resize(0);
			base.AllocSegment(m_PackChanDataDemodBitList_Copy, (int)Math.Ceiling(6 * 32 * 1024.0)).Resize(0);
			base.AllocSegment(m_TotalChanDataDemodBitList_Copy, (int)Math.Ceiling(6 * 32 * 1024.0)).Resize(0);
			base.AllocSegment(m_SymbolEVMV_Copy, 32 * 1024).Resize(0);
			base.AllocSegment(m_SymbolMagnitudeErrorV_Copy, 32 * 1024).Resize(0);
			base.AllocSegment(m_SymbolPhaseErrorV_Copy, 32 * 1024).Resize(0);
			base.AllocSegment(m_SymbolPowerVr_Copy, 32 * 1024).Resize(0);
		}
		private void InitializeRefs()
		{
			//
			// Get these references from the application database.
			//
			IDataDictionary d = ((IDataContainer)this).DataDictionary;

			// These references are only fetched here; InitializeDataObjectHandlers subscribes to
			// their changes.
			m_refOscSrc = d.SafeGet<IEnumParameter>("Reference Oscillator");
			m_refFreq = d.SafeGet<IFrequencyParameter>("Ext. FreqRef");
			m_rfSignalInput= d.SafeGet<IEnumParameter>("RF Signal Input");
			m_inputCoupling = d.SafeGet<IEnumParameter>("Input Coupling");
			// Trigger1, Trigger 2 control
			m_trigger1OutMode = d.SafeGet<IEnumParameter>("Trig1Out");
			m_trigger1OutPolarity = d.SafeGet<IEnumParameter>("Trig1OutPolarity");
			m_trigger2OutMode = d.SafeGet<IEnumParameter>("Trig2Out");
			m_trigger2OutPolarity = d.SafeGet<IEnumParameter>("Trig2OutPolarity");

			// Check for external gains
			GetReferenceOfExtGains();
		}

		/// <summary>
		/// Parameters registered with the restart handler or subscribed to AbortAndRestartMeas
		/// force a new acquisition, unlike the post-process parameters in
		/// SubscribeEventToParameter, which only trigger reprocessing of saved IQ data.
		/// </summary>
		private void InitializeDataObjectHandlers()
		{
			RegisterWithRestartHandler(m_CaptureInterval);

            RegisterWithRestartHandler(m_SyncStartSlot);
            RegisterWithRestartHandler(m_SyncStartFlag);
			RegisterWithRestartHandler(m_InfoBw);
			RegisterWithRestartHandler(m_IFGainState);
			RegisterWithRestartHandler(m_InternalPreamp);
			RegisterWithRestartHandler(m_InternalPreampBand); 
			RegisterWithRestartHandler(m_PreselAdjust);

			RegisterWithRestartHandler(m_SyncStartSlot);

			RegisterWithRestartHandler(m_CenterFreq);

			// Touching the optimize-range setting, even without changing its value, forces auto
			// attenuation on the next setup.
			if (m_OptAttenMinClip != null)
			{
				m_OptAttenMinClip.DataTouched += OptAttenMinClipDataTouched;
			}

			// The attenuator factory's static restart event is routed to AbortAndRestartMeas,
			// which also marks the display dirty.
			AttenParamFactory.RestartAttenParameterValueChanged += AbortAndRestartMeas;
			// Fix for lost mechanical relay clicks (1)
			AttenParamFactory.InitializeEvents(this);

			m_rfSignalInput.ValueChanged += AbortAndRestartMeas; //not re-run cycle
			m_inputCoupling.ValueChanged += AbortAndRestartMeas; //not re-run cycle
			m_trigger1OutMode.ValueChanged += AbortAndRestartMeas; //not re-run cycle
			m_trigger1OutPolarity.ValueChanged += AbortAndRestartMeas; //not re-run cycle
			m_trigger2OutMode.ValueChanged += AbortAndRestartMeas; //not re-run cycle
			m_trigger2OutPolarity.ValueChanged += AbortAndRestartMeas; //not re-run cycle
			m_refOscSrc.ValueChanged += AbortAndRestartMeas;

			RegisterWithRestartHandler(m_dataSource);

			InitializeExtGainEvents();

			m_refFreq.ValueChanged += AbortAndRestartMeas;

			// The step provider below is built from the step value at construction time and does
			// not follow later step changes by itself.
			SubscribeToFrequencyChangeEvents(m_CenterFreq, m_InfoBw);

			//Added to correct the Center Frequency step size
			m_CenterFreq.StepProvider = new ConstantStepProvider(m_CenterFreqStep.Value);


			//
			// Instantiate the dependency manager and add all dependency info objects
			//
			this.InitDependencyResolver();
		}

		protected override void OnSetup()
		{
			// Error -221 with the challenge-response resource is posted only when the radio device
			// reads Zero and a message service exists.
			IEnumParameter<RadioDevice> radioDevice = this.DataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
			if ((radioDevice.Value == RadioDevice.Zero) && (m_messageService != null))
			{
				// no license installed, put up an error message
                m_messageService.PostErrorMsg((ScpiStatusNumber)(-221),
                    BriroDor.Application.ApplicationResourceHelper.GetResourceManager(CommonResources.ChallengeResponseForm),
                    CommonResources.ChallengeResponseForm);
			}

			// QA workaround 30 June 2004
			m_isRestartedCycle = true;

			// Front-end gain mode picks the ranging: Off runs attenuator ranging, Manual skips
			// ranging and uses the detected-peak value, and any other mode runs power ranging
			// and/or automatic front-end gain according to platform support.
			if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Off)
			{
				AutoAtten();
			}
			else if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Manual)
			{
				// The key read on the next line is the one m_peakPowerHolder was fetched with, so
				// the trigger setup receives the value just assigned.
				m_peakPowerHolder.Value = -999.0; 
				double peakMacro = DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
				TriggerUtils.SetMacParameters(m_MacMeas, DataDictionary, peakMacro);
			}
			else
			{
				//AutoFeGain. This needed to be move back in front of the AutoAtten and AutoPowerToleranceRange methods since analyzer was shutting
				//itself down. Preamp was turning on with auto atten and MechAtten was going to 12 then gettime invalid operation exception was occurring
				//This does not happen every time though.
                if (IoUtils.RFInputPowerRangingAvailable && !IoUtils.AutoFeGainAvailable())
				{
					// Runs only when RF power ranging exists and automatic front-end gain does
					// not, so at most one of the two ranging calls below happens.
					AutoPowerRanging();
				}

                if (IoUtils.AutoFeGainAvailable())
                {
                    AutoFeGain();
                }

				// Uses the peak that the ranging step above left in the holder, or whatever the
				// holder already contained when neither ranging call ran.
				TriggerUtils.SetMacParameters(m_MacMeas, DataDictionary, m_peakPowerHolder.Value);
			}

			// The full configuration is pushed after ranging so the MAC receives the attenuation
			// and gain values ranging just wrote; the execution mode is then set to acquire fresh
			// IQ data.
			SetupParametersToMac();
			m_MacMeas.DemodExecutionMode = DemodExecutionMode.FromIQAcq;

			m_setupAssistant.Run();
			m_MacMeas.Setup();
		}

		/// <summary>
		/// Also called from OnProcessResults under DataObject.SyncRoot before each rerun, so every
		/// setting the snapshot covers has to be pushed from here.
		/// </summary>
		private void SetupParametersToMac()
		{
			// Get our data capature information
			m_MacMeas.DataSource =
				GetDataSourceTypeValue((DataSourceSoapp)m_dataSource.Value);

			// If we have captured data, provide it to the MAC
			if ((DataSourceSoapp)m_dataSource.Value == DataSourceSoapp.UseCurrentCapture &&
				(ParentApplication as IIQCaptureApplication).CaptureBuffer != null &&
				(ParentApplication as IIQCaptureApplication).IQDataTable["SampleInterval"] != null)
			{
				// A stored capture is used only when the data source asks for it and both the
				// buffer and its sample interval exist; the sampling frequency is the reciprocal
				// of that interval.
				m_MacMeas.CaptureBuffer = (ParentApplication as IIQCaptureApplication).CaptureBuffer;
				double sampleInterval =
					(double)(ParentApplication as IIQCaptureApplication).IQDataTable["SampleInterval"];
				m_MacMeas.SamplingFrequency = 1.0 / sampleInterval;
			}

			// This parameter is set by the general abort and restart handlers
			AssignOperationUtility.SetupCenterFrequency(m_MacMeas, 
				DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"));

			// IF bandwidth is taken directly from InfoBw, and the pre-filter is fixed at 6.7e6 Hz
			// with a band-limited Gaussian shape.
			m_MacMeas.IFTypeAuto = IFAutomationType.DirectIFBWSetting;
			m_MacMeas.IFBW = m_InfoBw.Value;
			m_MacMeas.PreFilterBW = 6.7e6;
			m_MacMeas.PreFilterEnable = BriroDor.MAC.PhysicsEnums.PreFilterEnable.ON;
			m_MacMeas.FilterShape = BriroDor.MAC.PhysicsEnums.RBWType.GaussianWithBandLimit;


			m_MacMeas.ElecAttBypass = m_ElecAttBypass.Value;
			m_MacMeas.MechAttenuation = m_MechanicalAtten.Value;
			m_MacMeas.ElecAttenuation = m_ElectricalAtten.Value;
			// The MAC expects a negative value
			m_MacMeas.ExternalAtten = -GetExtGainValue();

			m_MacMeas.FeGain = m_FeGain.Value;
			m_MacMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;

			// added to connect with IF gain state
			if (m_IFGainState.Value == true)
			{
				// With IF gain on, the MAC gets the platform's "MaxIfGainInDb" entry; otherwise 0.
				Hashtable db = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
				m_MacMeas.IFGain = db.SafeGet<double>("MaxIfGainInDb");
			}
			else
				m_MacMeas.IFGain = 0;

			m_MacMeas.PreSelectorOffset = m_PreselAdjust.Value;
			m_MacMeas.LOMode = LOModeUtilities.LOModeForDemodMeas(_dataDictionary, PhaseNoiseOpt.PN096Std);

			// Walsh code length limits by subtype: 0 and any unlisted value allow 4 to 16, and
			// subtypes 1 and 2 allow 2 to MAX_CAPTURE_INTERVAL.
			switch ((int)m_SubType.Value)
			{
				case 0:
				default:
					m_WalshCodeLength.MaxValue = 16;
					m_WalshCodeLength.MinValue = (int)4;
					break;
				case 1:
					m_WalshCodeLength.MaxValue = (int)MAX_CAPTURE_INTERVAL;
					m_WalshCodeLength.MinValue = (int)2;
					break;
				case 2:
					m_WalshCodeLength.MaxValue = (int)MAX_CAPTURE_INTERVAL;
					m_WalshCodeLength.MinValue = (int)2;
					break;
			}

			// Capture interval 5 gives 10 total slots.
			m_MacMeas.TotalNumSlots = m_CaptureInterval.Value * 2;
			
			m_MacMeas.SignalChipRate = (float)m_ChipRate.Value;
			m_MacMeas.MeasType = (Cdp1xEvdoReverselink.RLMeasType)m_MeasType.Value;
			// Spectrum enum value 0 means inverted; every other value means normal.
			if ((int)(Spectrum)m_Spcetrum.Value == 0)
			{
				m_MacMeas.SpectralInversion = true;
			}
			else
			{
				m_MacMeas.SpectralInversion = false;
			}

            if (m_SyncStartFlag.Value == false)
            {
                //Full Capture - This is executed when the radio button "Full Capture" is active.
                m_MacMeas.AnalysisMode = 0;
            }
            else
            {
				// Full Capture (Negative Slot) - This is executed when the radio button "Sync Start Flag (Full Slot)" is active
                m_MacMeas.AnalysisMode = 1;
                m_MacMeas.DesiredSlotIndex = m_SyncStartSlot.Value;
            }

			m_MacMeas.Alpha = (float)m_FilterAlpha.Value;

			// This block follows one with the same condition, so its values are what the MAC
			// keeps: AnalysisMode 0 when the flag is off, otherwise 1 with DesiredSlotIndex at
			// twice SyncStartSlot, so slot 3 gives 6.
			if (!m_SyncStartFlag.Value)
			{
				m_MacMeas.AnalysisMode = 0;
			}
			else
			{
				m_MacMeas.AnalysisMode = 1;
				m_MacMeas.DesiredSlotIndex = m_SyncStartSlot.Value * 2;
			}
			m_MacMeas.DispCodeOrder =(CodeOrder) m_CodeOrder.Value;

			// Subtype 0 and unlisted values use base and maximum code level 4 with minimum 2;
			// subtypes 1 and 2 differ in the uplink subtype enum and share base and maximum 5 with
			// minimum 1.
			switch ((int)m_SubType.Value)
			{
				case 0:
				default:
					m_MacMeas.EVDOUpSubtype = (int)EVDOUpSubtype.UplinkChannelNormal;
					m_MacMeas.BaseCodeLevelUplink = 4;
					m_MacMeas.MaximumCodeLevel = 4;
					m_MacMeas.MinimumCodeLevel = 2;
					break;
				case 1:
					m_MacMeas.EVDOUpSubtype = (int)EVDOUpSubtype.UplinkChannel4m;
					m_MacMeas.BaseCodeLevelUplink = 5;
					m_MacMeas.MaximumCodeLevel = 5;
					m_MacMeas.MinimumCodeLevel = 1;
					break;
				case 2:
					m_MacMeas.EVDOUpSubtype = (int)EVDOUpSubtype.UplinkChannel8m;
					m_MacMeas.BaseCodeLevelUplink = 5;
					m_MacMeas.MaximumCodeLevel = 5;
					m_MacMeas.MinimumCodeLevel = 1;
					break;
			}

			// Sends active-channel detection mode and, for the Combination and Predefined modes,
			// the per-code activity and modulation tables.
			SetBebopPredefActiveParams(
				(RLActiveCodeChan) m_ActiveCodeChannel.Value,
				m_ActiveThresholdAuto.Value,
				(int)m_SubType.Value,
				m_PilotRRIChan.Value,
				m_Sub01DRCChan.Value,
				m_Sub01ACKChan.Value,
				m_Sub01DataChan.Value,
				m_Sub23PilotChan.Value,
				m_Sub23DRCChan.Value,
				m_Sub23RRIChan.Value,
				m_Sub23ACKDSCChan.Value,
				m_Sub23AuxPilotChan.Value,
				(DataPreDefine)m_Sub23DataChan.Value);
			// The hex mask parameters are held as doubles and cast to long before being split into
			// bits.
			SetLongCodeMaskIqComplexBitV((long)m_ILongCodeMask.Value, (long)m_QLongCodeMask.Value);

			bool bRlDoPreFreqEstimation = false;
			int reqSyncConfig = 1;
			// Narrow tolerance selects sync configuration 2; Wide keeps configuration 1 and turns
			// on pre-frequency estimation; Normal and any other value use configuration 1 without
			// it.
			switch ((RLFreqTolerance)m_FreqErrTolerance.Value)
			{
				case RLFreqTolerance.Narrow:
					reqSyncConfig = 2;
					break;

				case RLFreqTolerance.Wide:
					bRlDoPreFreqEstimation = true;
					reqSyncConfig = 1;
					break;
				case RLFreqTolerance.Normal:
				default:
					reqSyncConfig = 1;
					break;
			}
			m_MacMeas.DoPreFrequencyEstimationFlag = bRlDoPreFreqEstimation;
			m_MacMeas.SyncConfig = reqSyncConfig;

			//for less than MDSP version 8.4, BebopSynchronizationMethod can only be ApiSyncSearch = 0 and
			//ApilotMatch = 4(SyncModeSelection = 4)
			int syncModeSelection;
			// Selection 4 applies only to subtypes above 0 with APiLot sync; subtype 0 always uses
			// 0.
			if ((int) m_SubType.Value > 0 && (RLSyncType)m_SyncType.Value == RLSyncType.APiLot)
				syncModeSelection = 4;
			else
				syncModeSelection = 0;

			m_MacMeas.SyncModeSelection = syncModeSelection;

			m_MacMeas.UseMultiChannelEstimator = false;
			m_MacMeas.EvmIncludingIQOffset = true;
			m_MacMeas.EnableMultiChannelTimingCompensation = false;
			if (IsIqCombined())
				m_MacMeas.IQCombined = true;
			else
				m_MacMeas.IQCombined = false;

			m_MacMeas.DataFormat = Agilent.SAPhysics.SweptBuckets.DataFormat.TimeData;
			m_MacMeas.ExternalAtten = -GetExtGainValue();
			m_MacMeas.DemodAnalysisCodeIndex = m_WalshCodeNum.Value;
			m_MacMeas.DemodAnalysisCodeLevel =
				CalculateUtil.SpreadingCodeLengthToCodeLevel(m_WalshCodeLength.Value);
			// Any branch value not listed below keeps the default string.
			string iqBranch = "BEBOP_I";
			switch ((RLIQBranch)m_IQBranch.Value)
			{
			case RLIQBranch.IPH:
				iqBranch = "I_PART";
				break;
			case RLIQBranch.QPH:
				iqBranch = "Q_PART";
				break;
			case RLIQBranch.IQC:
				iqBranch = "IQ_PART";
				break;
			}
			m_MacMeas.DemodAnalysisIQPart = iqBranch;

			// Interval and offset are doubled and truncated, so 1.5 gives 3 and 1.25 gives 2.
			m_MacMeas.DemodAnalysisPCGInterval = (int)(m_MeasInterval.Value * 2);
			m_MacMeas.DemodAnalysisPCGOffset = (int)(m_MeasOffset.Value * 2);


			// The UI flags say "enable compensation" while the MAC flags say "disable", hence the
			// negation.
			m_MacMeas.DisableFrequencyCompensation = !m_FreqCompensation.Value;
			m_MacMeas.DisablePhaseCompensation = !m_PhaseCompensation.Value;


			// Setup LCC calibration settings
			m_MacMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
			m_MacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);


			IEnumParameter iChaRange = _dataDictionary.SafeGet<IEnumParameter>("BBIQ I Range");
			IEnumParameter qChaRange = _dataDictionary.SafeGet<IEnumParameter>("BBIQ Q Range");

			m_MacMeas.BbiqIRange = (BbiqGainRange)iChaRange.Value;
			m_MacMeas.BbiqQRange = (BbiqGainRange)qChaRange.Value;

			if (_dataDictionary.SafeGet<IBooleanParameter>("EVDO Cdp AdcDitherState").Value)
				m_MacMeas.ADCDither = BriroDor.MAC.PhysicsEnums.AdcDither.ON;
			else m_MacMeas.ADCDither = BriroDor.MAC.PhysicsEnums.AdcDither.OFF;


			m_MacMeas.Setup();
		}
		private void AutoAtten()
		{
            // Whether ranging runs depends on the platform, electrical attenuation availability
            // and state, the enforce flag, the pre-adjust method, the internal preamp and the
            // auto-ranging flag.
            bool autoAttenRequired = AttenParamFactory.AutoAttenRequired(m_Platform,
                m_ElecAttenAvailable.Value, m_EnableElectricalAtten.Value,
                m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value,
                m_InternalPreamp.Value, m_isAutoRangingEnabled.Value);
            if (autoAttenRequired)
            {
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(m_ElecAttenAvailable.Value,
                m_EnableElectricalAtten.Value, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value);
                DoAutoAttenation(attCombType);
                // Clearing the enforce flag makes a forced ranging, such as one set by
                // OptAttenMinClipDataTouched, a one-time event.
                m_EnforceAutoAtten.Value = false;
                m_peakPowerHolder.Value = m_AttenAndMaxPower.PeakPower; 
                TriggerUtils.SetMacParameters(m_MacMeas, DataDictionary, m_peakPowerHolder.Value);
            }
            else
            {

                // The -999 value written here is what the next line reads back by the same key
                // before setting up the trigger.
                m_peakPowerHolder.Value = -999.0; 
                double peakMacro = DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
                TriggerUtils.SetMacParameters(m_MacMeas, DataDictionary, peakMacro);
            }

		}
		private void DoAutoAttenation(AttenCombinationType attCombType)
		{
			// The center frequency is assigned first from the parameter and then overwritten with
			// the Input1 frequency when the parameter is a per-input set.
			m_AutoAtten.AcqDataType = AcquisitionDataType.IQPairs;
			m_AutoAtten.PowerSearchMode = PowerSearchModeType.modeAVG;
			m_AutoAtten.CentFreq = this.m_CenterFreq.Value;

            InputFreqSetParameter freqSetParam = m_CenterFreq as InputFreqSetParameter;
            if (freqSetParam == null)
                m_AutoAtten.CentFreq = (m_CenterFreq as IFrequencyParameter).Value;
            else
                m_AutoAtten.CentFreq = (freqSetParam.GetFreqParm(SignalInput.Input1) as IDoubleParameter).Value;
					

			// The boxed platform entry is unboxed straight to double.
			m_AutoAtten.IfBw = (double)m_Platform["MaxIFBW"];
            m_AutoAtten.IqAcqTime = 0.006668;
			m_AutoAtten.MAttenInitValue = m_MechanicalAtten.Value;
			m_AutoAtten.IfGainHigh = m_IFGainState.Value;
			m_AutoAtten.InfoBw = m_InfoBw.Value;
			m_AutoAtten.AttenCombination = attCombType;
			m_AutoAtten.IsDitherOn = false;
			m_AutoAtten.ExtAttenValue = 0.0;

			//Enable the partial calculation of time parameters in autoatten to increase accuracy
			m_AutoAtten.IsPartialCalc = true;
			m_AutoAtten.CalcTimeOffset = 6.666666666666667e-7;
			m_AutoAtten.CalcTimeInterval = 0.9986666666666666e-3;
			m_AutoAtten.PeakToMeanMode = PeakToMeanType.Measured;
			  m_AutoAtten.PeakToMeanRatio = m_PeakToMeanRatio.Value;
			//adjust Extogain setting outside of the Mechanical atten range changing the ExtGainValue
			m_AutoAtten.AmplitudeAdjustment = GetExtGainValue();
			// Electrical and mechanical results go to the auto-calculated parameters, and the peak
			// is used by the caller.
			m_AttenAndMaxPower = m_AutoAtten.Operate();
			m_autoCalcElecAtten.Value = m_AttenAndMaxPower.EAttenValue;
			m_autoCalcMechAtten.Value = m_AttenAndMaxPower.MAttenValue;
		}

		protected void AutoFeGain()
		{
			// Without the helper the method stops after a debug assertion, so front-end gain and
			// trigger settings stay as they were.
			if (m_AutoFeGainMop == null)
			{
				AssertUtil.DebugAssert(
					"Unable to create m_AutoFeGainMop in CdpRL1xEvdoMeas.",
					m_AutoFeGainMop != null);
				return;
			}
			// Inputs are read under the data object lock for a consistent set, while the
			// potentially slow Operate call runs outside it.
			lock (DataObject.SyncRoot)
			{
				m_AutoFeGainMop.CentFreq = m_CenterFreq.Value;
				m_AutoFeGainMop.IfBw = (double)m_Platform["MaxIFBW"];
				m_AutoFeGainMop.IfGainHigh = m_IFGainState.Value;

				m_AutoFeGainMop.InfoBw = m_InfoBw.Value;
				m_AutoFeGainMop.AmplitudeAdjustment = GetExtGainValue();
			}
			m_AutoFeGainMop.AcqDataType = AcquisitionDataType.IQPairs;
            m_AutoFeGainMop.IqAcqTime = 0.006668;
			m_AutoRangeResults = m_AutoFeGainMop.Operate();
			bool autoRangeSuccess = m_AutoRangeResults.RangeSuccess;
			// Ranging results set front-end gain and the adapter preamp state, and the measured
			// peak sets up the trigger directly.
			m_FeGain.Value = m_AutoRangeResults.FeGain;
			m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;
      
            TriggerUtils.SetMacParameters(m_MacMeas, DataDictionary, m_AutoRangeResults.PeakPower);

		}

		private void AutoPowerRanging()
		{
			// Reads the platform table, enforce flag and pre-adjust method by key instead of
			// through the fields holding the same keys.
			Hashtable platformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			IBooleanParameter enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
			IEnumParameter preAdjustAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");

			// run the check to see if the Autoatten will work
			bool autoPowerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(
				platformDatabase, enforceAutoAtten.Value, 
				(PreAdjustAttenMethod)preAdjustAtten.Value, m_isAutoRangingEnabled.Value);

			// When ranging is not required the holder gets -999; OnSetup then sets up the trigger
			// from the holder.
			if (autoPowerRangingRequired)
			{
				DoPowerRanging();
				enforceAutoAtten.Value = false;
				m_peakPowerHolder.Value = m_autoPowerRangingResults.PeakPower;
			}
			else
			{
				m_peakPowerHolder.Value = -999.0;
			}
		}

		private void DoPowerRanging()
		{
			// Inputs are read under the data object lock and Operate runs after it is released;
			// the initial peak comes from "RangeInDbm".
			lock (DataObject.SyncRoot)
			{
                double centFreqValue = 0.0;
                InputFreqSetParameter freqSetParam = m_CenterFreq as InputFreqSetParameter;
                if (freqSetParam == null)
                    centFreqValue = (m_CenterFreq as IFrequencyParameter).Value;
                else
                    centFreqValue = (freqSetParam.GetFreqParm(SignalInput.Input1) as IDoubleParameter).Value;

				m_autoPowerRangingMop.GeneralSetup(MeasMode.CDMA1XEVDO,
					centFreqValue, false, m_InfoBw.Value);
                m_autoPowerRangingMop.AcquisitionTime = 0.006668;
				m_autoPowerRangingMop.PeakPower =
					DataDictionary.SafeGetValue<double>("RangeInDbm");
			}
			
			// Get the attenuator value.
			m_autoPowerRangingResults = m_autoPowerRangingMop.Operate();

            // The ranged peak is also stored in "AutoCalcRFInputPowerRange".
            IDoubleParameter autoCalcRFInputPowerRange =
                DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            autoCalcRFInputPowerRange.Value = m_autoPowerRangingResults.PeakPower;
		}

		#region State Machine Processing

		protected override void OnAbort(MeasStateMachine.MeasState lastState)
		{
			m_MacMeas.Abort();
		}
		protected override void OnAcquisition()
		{
			// Reset to live acquisition each time because OnProcessResults may have left the MAC
			// set to rerun from saved IQ data.
			m_MacMeas.DemodExecutionMode = DemodExecutionMode.FromIQAcq;
			m_MacMeas.Execute();
		}

		/// <summary>
		/// The loop reruns demodulation from the saved IQ data until the snapshot matches, so a
		/// change arriving during a rerun causes another pass. The pass flag comes from the last
		/// rerun and stays true when no rerun was needed. A failed pass returns early, leaving the
		/// dirty marker set and m_isRestartedCycle untouched, so the restarted event waits for a
		/// later successful pass.
		/// </summary>
		protected override void OnProcessResults()
		{
			bool isPassOnPostProcess = true;
			lock (m_lock)
			{
				while (!this.IsPostprocessParamGroupConsistent())
				{
					// Marks the display dirty for as long as reruns are pending.
					_dirtyMarker.Value = true;
					lock (DataObject.SyncRoot)
					{
						this.SetupParametersToMac();
						this.TakeSnapShotPostprocessParamGroup();
					}

					m_MacMeas.DemodExecutionMode = DemodExecutionMode.FromSavedIqRawData;
					this.m_MacMeas.Execute();
					isPassOnPostProcess = this.m_MacMeas.IsPassOnPostProcess;
				}

				if (isPassOnPostProcess == false)
				{
					return;
				}
				// Results are copied and packed while m_lock is still held, so OnMacCompleted
				// cannot interleave with the copy.
				GetResultsFromMac();
				PackScalarResults();
			}
			_dirtyMarker.Value = false;

			// QA workaround 30 Jun 2004
			if (m_isRestartedCycle && RestartedDepInfoOnChangedEvent != null)
			{
				RestartedDepInfoOnChangedEvent(this, null);
			}
			m_isRestartedCycle = false;
		}
		/// <summary>
		/// This method is called on an Auto Couple to set default values for this application.
		/// </summary>
		/// <param name="option"> The CoupleType for this auto couple. </param>
		public override void DoAutoCouple(CoupleType option)
		{
			// Normal coupling turns both the step auto state and IF gain auto on; any other
			// coupling turns both off. Resolution is deferred so both changes resolve in a single
			// pass.
			bool autoState = (option == CoupleType.Normal);

			this.DependencyResolver.DeferResolve();
			this.m_CenterFreqStepState.Value = autoState;
			this.m_IFGainAuto.Value = autoState;

			this.DependencyResolver.Resolve();

			if (m_messageService != null)
			{
				if (autoState)
				{
					m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.Auto));
				}
				else
				{
					m_messageService.ClearMsgLine();
				}
			}
		}
		#endregion
		#region NonPresetRelatedEventHandler for MAC Asynchronous Complete
		/// <summary>
		/// Status bits are updated before the completion event is signalled, both under m_lock.
		/// </summary>
		private void OnMacCompleted(object sender, EventArgs e)
		{
			lock (m_lock)
			{
                this._statusBitsManager.SetStatusBitsWithCustomMessage(m_MacMeas.StatusBits);
                SignalMeasControlEv(MeasControlEv.MAC_COMPLETED);
			}
		}
		#endregion
		#region Presetting Handling
		protected override void OnPresetting(object sender, EventArgs e)
		{
			base.OnPresetting(sender, e);

			// The flag is raised after the base preset handling, so the auto-scale infos see it
			// during the rest of the preset; electrical attenuation state is enabled here.
			m_IsPresetting.Value = true;

			IBooleanParameter electricalAttenState = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
			electricalAttenState.Enabled = true;
		}
		protected override void OnPresetted(object sender, EventArgs e)
		{
			base.OnPresetted(sender, e);
			
			// The flag is cleared after base handling, then marker 1 is selected.
			m_IsPresetting.Value = false;

			//Initial the markers after preset
			m_selectedMarker.Value = 1;
		}
		#endregion
		/// <summary>
		/// 
		/// </summary>
		/// <param name="dataSourceUi"></param>
		/// <returns></returns>
		private BriroDor.MAC.CaptureBufferEnums.DataSourceType 
			GetDataSourceTypeValue(DataSourceSoapp dataSourceUi)
		{
			// Only Acquire maps to live acquisition; every other UI value means the current
			// capture.
			if (dataSourceUi == DataSourceSoapp.Acquire)
				return BriroDor.MAC.CaptureBufferEnums.DataSourceType.Acquisition;
			else
				return BriroDor.MAC.CaptureBufferEnums.DataSourceType.CurrentCapture;
		}
		/// <summary>
		/// Any of these may come back null; GetExtGainValue and InitializeExtGainEvents check
		/// before use.
		/// </summary>
		private void GetReferenceOfExtGains()
		{
			// Check for external gains
			m_extGainPreamp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(
				"ExtGainPreampDb");
			m_extGainMS = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(
				"ExtGainMsDb");
			m_extGainBTS = DataDictionary.SafeGet<IRelativeAmplitudeParameter>(
				"ExtGainBtsDb");
			m_extGainValueSelection = DataDictionary.SafeGet<IEnumParameter>(
				"ExternalGainValueSelection");
		}
		/// <summary>
		/// Returns the gain chosen by the selection: Preamp, BTS, or MS for any other value; a
		/// missing selection or a missing chosen parameter gives 0. For example, BTS selected with
		/// 10 dB gives 10, and SetupParametersToMac then sends -10.
		/// </summary>
		private double GetExtGainValue()
		{
			if (m_extGainValueSelection != null)
			{
				if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Preamp)
				{
					if (m_extGainPreamp == null)
						return 0.0;
					else
						return m_extGainPreamp.Value;
				}
				else if ((ExtGain)m_extGainValueSelection.Value == ExtGain.BTS)
				{
					if (m_extGainBTS == null)
						return 0.0;
					else
						return m_extGainBTS.Value;
				}
				else //MS
				{
					if (m_extGainMS == null)
						return 0.0;
					else
						return m_extGainMS.Value;
				}
			}
			return 0.0;
		}
		#region InitializeExtGainEvents
		private void InitializeExtGainEvents()
		{
			// With no selection parameter none of the gain changes is watched.
			if (m_extGainValueSelection != null)
			{
				if (m_extGainPreamp != null)
				{
					m_extGainPreamp.ValueChanged +=
						new EventHandler(ExtGainPreampValueChanged);
				}
				if (m_extGainMS != null)
				{
					m_extGainMS.ValueChanged +=
						new EventHandler(ExtGainMsValueChanged);
				}
				if (m_extGainBTS != null)
				{
					m_extGainBTS.ValueChanged +=
						new EventHandler(ExtGainBtsValueChanged);
				}
			}
		}
		private void ExtGainPreampValueChanged(object sender, EventArgs e)
		{
			// Restarts only when the changed gain is the selected one, so editing the MS gain
			// while BTS is selected has no effect.
			if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Preamp)
			{
				AbortAndRestart();
			}
		}
		private void ExtGainMsValueChanged(object sender, EventArgs e)
		{
			if ((ExtGain)m_extGainValueSelection.Value == ExtGain.MS)
			{
				AbortAndRestart();
			}
		}
		private void ExtGainBtsValueChanged(object sender, EventArgs e)
		{
			if ((ExtGain)m_extGainValueSelection.Value == ExtGain.BTS)
			{
				AbortAndRestart();
			}
		}
		#endregion
		#region Restart Event Handling
		private void AbortAndRestartMeas(object sender, EventArgs e)
		{
			// Besides restarting, marks the display dirty until OnProcessResults clears it.
			AbortAndRestart();
			_dirtyMarker.Value = true;
		}

		// This is called from the OnValueTouched event
		private void OptAttenMinClipDataTouched(object sender, EventArgs e)
		{
			// Setting the enforce flag makes AutoAttenRequired run ranging on the next setup, and
			// that ranging then clears the flag.
			m_EnforceAutoAtten.Value = true;
			AbortAndRestart(true);
		}

		/// <summary>
		/// This handler is only called when the mode changes so that we reset the screen and re-paint.
		/// MAC execution is not necessary for this change and all functionality is built into data conversion.
		/// </summary>
		/// <param name="Sender">Parameter that changed CdpMeasFormat</param>
		/// <param name="e"> </param>
		private void ReProcessMeas(object Sender, EventArgs e)
		{
			// Signals reprocessing without aborting; the next OnProcessResults sees the changed
			// setting against the snapshot and reruns demodulation.
			SignalMeasControlEv(MeasControlEv.DATA_MACRO_PROCESSED);
		}
		/// <summary>
		/// This is called when Measurement type changes from Normalized <-->  Abs
		/// </summary>
		/// <param name="Sender">
		/// Parameter that changed.
		/// </param>
		/// <param name="e">
		/// </param>
		private void MeasTypeValueChanged(object Sender, EventArgs e)
		{
			// This data changes the units (dB vs. dBm) of the results throughout the app.
			// Therefore need to update all amplitude entry/results boxes.
			if ((RLMeasType)m_MeasType.Value == RLMeasType.Abs)
			{
				// In absolute mode reference levels read in dBm while divisions stay in dB; in
				// every other mode all of them read dB.
				this.m_yScaleDivCodeDomainPower1.FormattedValueSuffix = "dB";
				this.m_yScaleRefCodeDomainPower1.FormattedValueSuffix = "dBm";
				this.m_yScaleDivCodeDomainPower2.FormattedValueSuffix = "dB";
				this.m_yScaleRefCodeDomainPower2.FormattedValueSuffix = "dBm";
				this.m_yScaleDivCodeDomainPower3.FormattedValueSuffix = "dB";
				this.m_yScaleRefCodeDomainPower3.FormattedValueSuffix = "dBm";
				this.m_yScaleDivCodeDomainPower4.FormattedValueSuffix = "dB";
				this.m_yScaleRefCodeDomainPower4.FormattedValueSuffix = "dBm";

				this.m_yScaleDivCodeDomainError.FormattedValueSuffix = "dB";
				this.m_yScaleRefCodeDomainError.FormattedValueSuffix = "dBm";
			}
			else
			{
				this.m_yScaleDivCodeDomainPower1.FormattedValueSuffix = "dB";
				this.m_yScaleRefCodeDomainPower1.FormattedValueSuffix = "dB";
				this.m_yScaleDivCodeDomainPower2.FormattedValueSuffix = "dB";
				this.m_yScaleRefCodeDomainPower2.FormattedValueSuffix = "dB";
				this.m_yScaleDivCodeDomainPower3.FormattedValueSuffix = "dB";
				this.m_yScaleRefCodeDomainPower3.FormattedValueSuffix = "dB";
				this.m_yScaleDivCodeDomainPower4.FormattedValueSuffix = "dB";
				this.m_yScaleRefCodeDomainPower4.FormattedValueSuffix = "dB";

				this.m_yScaleDivCodeDomainError.FormattedValueSuffix = "dB";
				this.m_yScaleRefCodeDomainError.FormattedValueSuffix = "dB";
			}

			SignalMeasControlEv(MeasControlEv.DATA_MACRO_PROCESSED);
		}
		/// <summary>
		/// When Walsh Code Length is changed, Walsh Code Num axis max is changed and cause NumEntryBox BindingCall error.
		/// This method is added to remove the binding.
		/// MAC execution is not necessary for this change and all functionality is built into data conversion.
		/// </summary>
		/// <param name="Sender">Parameter that changed CdpMeasFormat</param>
		/// <param name="e"> </param>
		private void WalshCodeLengthValueChanged(object Sender, EventArgs e)
		{
			// Walsh code number runs from 0 to length minus 1, so length 16 caps it at 15.
			m_WalshCodeNum.MaxValue = m_WalshCodeLength.Value - 1;
			// Only the maximum length is reset here; SubTypeValueChanged and SetupParametersToMac
			// also reset the minimum.
			switch ((int)m_SubType.Value)
			{
				case 0:
				default:
					m_WalshCodeLength.MaxValue = 16;
					break;
				case 1:
					m_WalshCodeLength.MaxValue = (int)MAX_CAPTURE_INTERVAL;
					break;
				case 2:
					m_WalshCodeLength.MaxValue = (int)MAX_CAPTURE_INTERVAL;
					break;
			}
			SignalMeasControlEv(MeasControlEv.DATA_MACRO_PROCESSED);
		}
		/// <summary>
		/// Update Sub2/3 Pilot Chnl value based on Pilot/RRI channel value.
		/// MAC execution is not necessary for this change and all functionality is built into data conversion.
		/// </summary>
		/// <param name="Sender">Parameter that changed Pilot/RRI channel</param>
		/// <param name="e"></param>
		private void PilotRriChanValueChanged(object Sender, EventArgs e)
		{
			// Keeps the subtype 2/3 pilot setting in step with the Pilot/RRI setting.
			m_Sub23PilotChan.Value = m_PilotRRIChan.Value;
			SignalMeasControlEv(MeasControlEv.DATA_MACRO_PROCESSED);
		}
		/// <summary>
		/// Update Sub2/3 DRC channel value based on Sub1 DRC channel value.
		/// MAC execution is not necessary for this change and all functionality is built into data conversion.
		/// </summary>
		/// <param name="Sender">Parameter that changed Sub1 DRC</param>
		/// <param name="e"></param>
		private void Sub01DrcChanValueChanged(object Sender, EventArgs e)
		{
			// Keeps the subtype 2/3 DRC setting in step with the subtype 0/1 DRC setting.
			m_Sub23DRCChan.Value = m_Sub01DRCChan.Value;
			SignalMeasControlEv(MeasControlEv.DATA_MACRO_PROCESSED);
		}
		private void CodeOrderValueChanged(object Sender, EventArgs e)
		{
			// Visits marker slots 0 to 11. For each enabled marker, when the selected marker's
			// trace is code domain power or error, the integer X part is passed through
			// CalculateUtil.ReverseOrder with a bit count of log2 of the maximum Walsh length (4
			// for 16, 5 for 32), and the fractional part is added back, so a .5 offset survives.
			for (int i = 0; i < CDM_VRES_DEMODE_BITS2; i++)
			{
				if (m_markerStateArray[i].Value)
				{
					if ((RLMarkerTrace)m_markerTrace[m_selectedMarker.Value-1].Value ==
						RLMarkerTrace.CodeDomainPower || (RLMarkerTrace)m_markerTrace[m_selectedMarker.Value-1].Value ==
						RLMarkerTrace.CodeDomainError)
					{
						double decValue =
							Math.Abs(m_markerXArray[i].Value - Math.Floor(m_markerXArray[i].Value));
						m_markerXArray[i].Value =
							CalculateUtil.ReverseOrder((int)Math.Log(m_WalshCodeLength.MaxValue, 2.0),
							(int)m_markerXArray[i].Value) + decValue;
					}
				}
			} 
			SignalMeasControlEv(MeasControlEv.DATA_MACRO_PROCESSED);
		}
		private void IqCombinedValueChanged(object Sender, EventArgs e)
		{
			for(int i=0; i < CDM_VRES_DEMODE_BITS2; i++)
			{
				if(((MarkerTrace)m_markerTrace[i].Value == MarkerTrace.CodeDomainPower || 
					(MarkerTrace)m_markerTrace[i].Value == MarkerTrace.CodeDomainError) &&
					!IsIqCombined())
				{
					m_markerXArray[i].StepProvider = new ConstantStepProvider(0.5);
					m_markerXArray[i].RpgProvider = new ConstantStepProvider(0.5);
				}
				else
				{
					if (!double.IsNaN(m_markerXArray[i].Value))
						m_markerXArray[i].Value = (int)m_markerXArray[i].Value;

					m_markerXArray[i].StepProvider = new ConstantStepProvider(1.0);
					m_markerXArray[i].RpgProvider = new ConstantStepProvider(1.0);
				}
			}
			SignalMeasControlEv(MeasControlEv.DATA_MACRO_PROCESSED);
		}

		private void SubTypeValueChanged(object Sender, EventArgs e)
		{
			// Same length limits as SetupParametersToMac, applied as soon as the subtype changes.
			switch ((int)m_SubType.Value)
			{
				case 0:
				default:
					m_WalshCodeLength.MaxValue = 16;
					m_WalshCodeLength.MinValue = (int)4;
					break;
				case 1:
					m_WalshCodeLength.MaxValue = (int)MAX_CAPTURE_INTERVAL;
					m_WalshCodeLength.MinValue = (int)2;
					break;
				case 2:
					m_WalshCodeLength.MaxValue = (int)(MAX_CAPTURE_INTERVAL);
					m_WalshCodeLength.MinValue = (int)2;
					break;
			}
			SignalMeasControlEv(MeasControlEv.DATA_MACRO_PROCESSED);
		}
		#endregion
		#region IRLMarker Member
		#region Marker Thin Control
		/// <summary>
		/// Each marker method raises its event only when a handler is attached; with no handler the
		/// call does nothing.
		/// </summary>
		internal event RLMarkerStateFactory.PeakSearchDelegate OnMarkerMax;
		internal event RLMarkerStateFactory.PeakSearchDelegate OnMarkerNextLower;
		internal event RLMarkerStateFactory.PeakSearchDelegate OnMarkerNextHigher;
		internal event RLMarkerStateFactory.PeakSearchDelegate OnMarkerNextLeft;
		internal event RLMarkerStateFactory.PeakSearchDelegate OnMarkerNextRight;
		internal event RLMarkerStateFactory.PeakSearchDelegate OnMarkerMin;
		internal event RLMarkerStateFactory.PeakSearchDelegate OnMarkerPkToPk;	
		public void MarkerMax(int markerNum)
		{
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
		public void MarkerAOff()
		{
			// Sets the type of every marker to Off.
			foreach (IEnumParameter markerType in m_markerType)
			{
				markerType.Value = BriroDor.Measurements.MarkerDepInfos.MarkerType.Off;
			}
		}
		internal event RLMarkerStateFactory.MarkerDespreadDelegate OnMarkerDespread;
		public void MarkerDespread(int markerNum)
		{
			if (OnMarkerDespread != null)
				OnMarkerDespread(markerNum);
		}
		#endregion
		#endregion
		#region MeasReadFetch's Delegate
		private ListValue UpdateMeasReadFetchData(int index)
		{
			// Index 0 always returns a fresh copy of the raw IQ data.
			if (index == CDM_VRES_IQ_TRACE_DATA) //Specifies the index of a specific acquired sample.
			{
				ListValue list = CopyIqRawData();
				return list;
			}
			else if (index == CDM_VRES_DEMODE_BITS2)
			{
				// For index 12, packed mode returns trace 15 instead, but only when trace 12
				// itself is non-empty; an empty trace 12 gives a single-zero list.
				if ((this.m_traceArray[CDM_VRES_DEMODE_BITS2].Value != null)
					&& ((ListValue)this.m_traceArray[CDM_VRES_DEMODE_BITS2].Value).Length != 0)
				{
					if (IsPacked())
					{
						return this.m_traceArray[CDM_VRES_PACKAGE_CHAN_DEMOD_BITS].Value;
					}
					else
						return this.m_traceArray[CDM_VRES_DEMODE_BITS2].Value;
				}
				else
					return new ListValue((double)0);
			}
			else
			{
				// Any other index returns its trace, or a single-zero list when the trace is null
				// or empty.
				if ((this.m_traceArray[index].Value != null) && ((ListValue)this.m_traceArray[index].Value).Length != 0)
					return this.m_traceArray[index].Value;
				else
					return new ListValue((double)0);
			}
		}
		private SAListValue<double> CopyIqRawData()
		{
			// With no raw data, the copy buffer is emptied and a one-element zero list is
			// returned.
			if (m_MacMeas.IqRawDataVr == null)
			{
				this.m_IQRawDataTrace_Copy.Resize(0);
				return new SAListValue<double>(new double[1]);
			}
			// Converts the MAC's float samples to doubles inside the reusable copy buffer.
			return ListValueUtil.CopyAndGetSAListValue<float, double>(m_MacMeas.IqRawDataVr,
				this.m_IQRawDataTrace_Copy);
		}
		private bool IsPacked()
		{
			if ((PackedMode)m_PackedMode.Value == PackedMode.PKM1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		private bool IsIqCombined()
		{
			if (m_IQCombined.Value)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		#endregion
		#region Results Data Control
		private void GetResultsFromMac()
		{
			m_traceArray[CDM_VRES_IQ_TRACE_DATA].Value = CopyIqRawData();
			// Code domain power, symbol rate, active state and code domain error are wrapped from
			// MAC arrays, while the other traces are converted into copy buffers that the next
			// cycle overwrites.
			m_traceArray[CDM_VRES_CODE_DOMAIN_POWER].Value = new SAListValue<double>(m_MacMeas.CodeDomainPowerVr);
			m_traceArray[CDM_VRES_SYMBLE_RATE].Value = new SAListValue<double>(m_MacMeas.SymbolRateVr);
			m_traceArray[CDM_VRES_ACTIVE_STATUS].Value = new SAListValue<double>(m_MacMeas.ActiveStateVr);
			m_traceArray[CDM_VRES_CODE_DOMAIN_ERR].Value = new SAListValue<double>(m_MacMeas.CodeDomainErrorVr);
			m_traceArray[CDM_VRES_SYMBOL_EVM].Value =
				ListValueUtil.CopyAndGetSAListValue<float, double>(m_MacMeas.SymbolEvmVr, m_SymbolEVMV_Copy);
			m_traceArray[CDM_VRES_MAGNITUDE_ERR].Value =
				ListValueUtil.CopyAndGetSAListValue<float, double>(m_MacMeas.SymbolMagErrorVr, m_SymbolMagnitudeErrorV_Copy);
			m_traceArray[CDM_VRES_PHASE_ERR].Value =
				ListValueUtil.CopyAndGetSAListValue<float, double>(m_MacMeas.SymbolPhaseErrorVr, m_SymbolPhaseErrorV_Copy);
			m_traceArray[CDM_VRES_CORR_MEAS].Value =
				ListValueUtil.CopyAndGetSAListValue<float, double>(m_MacMeas.CorrectedIqVr, m_IQSymbolVr_Copy);
			m_traceArray[CDM_VRES_SYMBOL_POW].Value =
				ListValueUtil.CopyAndGetSAListValue<float, double>(m_MacMeas.SymbolPowerVr, m_SymbolPowerVr_Copy);
			m_traceArray[CDM_VRES_CHIP_POW].Value =
				ListValueUtil.CopyAndGetSAListValue<float, double>(m_MacMeas.ChipPowerVr, m_chipPowerVr_Copy);
			m_traceArray[CDM_VRES_DEMODE_BITS1].Value =
				ListValueUtil.CopyAndGetSAListValue<float, double>(m_MacMeas.DemodBitsAllVr, m_TotalChanDataDemodBitList_Copy);
			m_traceArray[CDM_VRES_DEMODE_BITS2].Value =
				ListValueUtil.CopyAndGetSAListValue<float, double>(m_MacMeas.DemodBitsVr, m_ChanDataDemodBitList_Copy);
			m_traceArray[CDM_VRES_MODE_TYPE].Value =
				ListValueUtil.CopyAndGetSAListValue<float, double>(m_MacMeas.ModSchemeSlotVr, m_ModSchemeSlotVr_Copy);
			m_traceArray[CDM_VRES_PACKAGE_CHAN_DEMOD_BITS].Value =
				ListValueUtil.CopyAndGetSAListValue<float, double>(m_MacMeas.DemodBitsPackedVr, m_PackChanDataDemodBitList_Copy);
			m_traceSymbolWidth.Value = new ListValue(m_MacMeas.SymbolWidthVr);
			m_traceSlotBitLength.Value = new ListValue(m_MacMeas.ChanDemodBitLength);
			m_sresSymbolEvmRms.Value = m_MacMeas.SymbolEvmRmsSr;
			m_sresSymbolEvmPeak.Value = m_MacMeas.SymbolEvmPeakSr;
			m_sresSymbolMagError.Value = m_MacMeas.SymbolMagErrorSr;
			m_sresSymbolPhaseError.Value = m_MacMeas.SymbolPhaseErrorSr;
			m_sresTotalPowerByChip.Value = m_MacMeas.TotalPowerByChipSr;
			m_sresTotalSlotPowerByChip.Value = m_MacMeas.TotalSlotPowerByChipSr;
			m_sresTotalActivePower.Value = m_MacMeas.TotalActivePowerSr;
			m_sresPilotPower.Value = m_MacMeas.PilotPowerSr;
			m_sresNumOfActiveChannel.Value = m_MacMeas.NumOfActiveChannelsSr;
			m_sresIChanAvgActivePower.Value = m_MacMeas.IChanAvgActivePowerSr;
			m_sresIChanMaxInactivePower.Value = m_MacMeas.IChanMaxInactivePowerSr;
			m_sresQChanAvgActivePower.Value = m_MacMeas.QChanAvgActivePowerSr;
			m_sresQChanMaxInactivePower.Value = m_MacMeas.QChanMaxInactivePowerSr;
			m_sresModScheme.Value = m_MacMeas.ModSchemeSr;
			m_sresAvgChannelPower.Value = m_MacMeas.AvgChanPowerSr;
			m_sresChannelCde.Value = m_MacMeas.ChannelCdeSr;
			m_FirstSlotNum.Value = m_MacMeas.FirstPcgIndex;
		}

		/// <summary>
		/// Every scalar the MAC reports as exactly -999 is published as NaN; integer results are
		/// compared against -999 the same way.
		/// </summary>
		private void PackScalarResults()
		{
			// symbol EVM rms
			if (m_sresSymbolEvmRms.Value == -999.0)
				m_traceScalarResults[0] = double.NaN;
			else
				m_traceScalarResults[0] = m_sresSymbolEvmRms.Value;
			
			// symbol EVM peak
			if (m_sresSymbolEvmPeak.Value == -999.0)
				m_traceScalarResults[1] = double.NaN;
			else
				m_traceScalarResults[1] = m_sresSymbolEvmPeak.Value;
			
			// symbol magnitude error
			if (m_sresSymbolMagError.Value == -999.0)
				m_traceScalarResults[2] = double.NaN;
			else
				m_traceScalarResults[2] = m_sresSymbolMagError.Value;
			
			// symbol phase error
			if (m_sresSymbolPhaseError.Value == -999.0)
				m_traceScalarResults[3] = double.NaN;
			else
				m_traceScalarResults[3] = m_sresSymbolPhaseError.Value;
			
			// total power by chip
			if (m_sresTotalPowerByChip.Value == -999.0)
				m_traceScalarResults[4] = double.NaN;
			else
				m_traceScalarResults[4] = m_sresTotalPowerByChip.Value;

			// average power per channel
			if (m_sresAvgChannelPower.Value == -999.0)
				m_traceScalarResults[5] = double.NaN;
			else
				m_traceScalarResults[5] = m_sresAvgChannelPower.Value;
			
			// total active power
			if (m_sresTotalActivePower.Value == -999.0)
				m_traceScalarResults[6] = double.NaN;
			else
				m_traceScalarResults[6] = m_sresTotalActivePower.Value;
			
			// pilot power
			if (m_sresPilotPower.Value == -999.0)
				m_traceScalarResults[7] = double.NaN;
			else
				m_traceScalarResults[7] = m_sresPilotPower.Value;

			// total slot power by chip
			if (m_sresTotalSlotPowerByChip.Value == -999.0)
				m_traceScalarResults[8] = double.NaN;
			else
				m_traceScalarResults[8] = m_sresTotalSlotPowerByChip.Value;

			// Slots 9 to 12, and slot 18 below, are always NaN.
			m_traceScalarResults[9] = double.NaN;
			m_traceScalarResults[10] = double.NaN;
			m_traceScalarResults[11] = double.NaN;
			m_traceScalarResults[12] = double.NaN;
			
			// number of active channels
			if (m_sresNumOfActiveChannel.Value == -999)
				m_traceScalarResults[13] = double.NaN;
			else
				m_traceScalarResults[13] = m_sresNumOfActiveChannel.Value;
			
			// I channel average active power
			if (m_sresIChanAvgActivePower.Value == -999.0)
				m_traceScalarResults[14] = double.NaN;
			else
				m_traceScalarResults[14] = m_sresIChanAvgActivePower.Value;
			
			// I channel max inactive power
			if (m_sresIChanMaxInactivePower.Value == -999.0)
				m_traceScalarResults[15] = double.NaN;
			else
				m_traceScalarResults[15] = m_sresIChanMaxInactivePower.Value;

			// Q channel average active power
			if (m_sresQChanAvgActivePower.Value == -999.0)
				m_traceScalarResults[16] = double.NaN;
			else
				m_traceScalarResults[16] = m_sresQChanAvgActivePower.Value;
			
			// Q channel max inactive power
			if (m_sresQChanMaxInactivePower.Value == -999.0)
				m_traceScalarResults[17] = double.NaN;
			else
				m_traceScalarResults[17] = m_sresQChanMaxInactivePower.Value;
			
			m_traceScalarResults[18] = double.NaN;
			
			// channel code domain error
			if (m_sresChannelCde.Value == -999.0)
				m_traceScalarResults[19] = double.NaN;
			else
				m_traceScalarResults[19] = m_sresChannelCde.Value;

			// sync slot
			if (m_sresFirstSlotNumber.Value == -999)
				m_traceScalarResults[20] = double.NaN;
			else
				m_traceScalarResults[20] = m_sresFirstSlotNumber.Value;
			
			// modulation scheme
			if (m_sresModScheme.Value == -999)
				m_traceScalarResults[21] = double.NaN;
			else
				m_traceScalarResults[21] = m_sresModScheme.Value;

			// The 22-element array is wrapped as the scalar results trace.
			m_traceArray[CDM_VRES_SCALAR_RESULTS].Value = new SAListValue<double>(m_traceScalarResults);
		}
		#endregion
		#region Utilities
		/// <summary>
		/// Subtype 0 gives 2; every other subtype gives 1.
		/// </summary>
		private int MinSpreadingCodeLevel(int phyLayerSubtype)
		{
			int minCodeLevel;
			switch (phyLayerSubtype)
			{
				case 0:
					minCodeLevel = 2;
					break;
				case 1:
				case 2:
					minCodeLevel = (int)1;
					break;
				default:
					minCodeLevel = 1;
					break;
			}

			return minCodeLevel;
		}

		/// <summary>
		/// Subtype 0 gives 4; every other subtype gives 5.
		/// </summary>
		private int MaxSpreadingCodeLevel(int phyLayerSubtype)
		{
			int maxCodeLevel;
			switch (phyLayerSubtype)
			{
				case 0:
					maxCodeLevel = 4;
					break;
				case 1:
				case 2:
					// special case
					maxCodeLevel = (int)5;
					break;
				default:
					maxCodeLevel = (int)5;
					break;
			}

			return maxCodeLevel;
		}

		private void SetBebopPredefActiveParams(RLActiveCodeChan activeChanMode, bool activeIdThresholdAuto,
			int phyLayerSubtype, bool pilotOn, bool drcOn, bool ackOn, bool sT01DataOn, bool st23pilot, bool st23drc,
			bool rriOn, bool ackDscOn, bool auxPilotOn, DataPreDefine sT2DataType)
		{
			// Auto mode sends mode 0 when the threshold is automatic, or mode 2 with the entered
			// threshold in dB; Combination sends 1 and 1, and Predefined sends 9 and 9. Only
			// Combination and Predefined build and send the user-entry tables, so in Auto mode the
			// MAC's earlier tables are not replaced.
			int activeIdMode = 0, modFormatIdMode = 0;

			float[] preActiveFlagUserEntryV = new float[256], preModFormatUserEntryV = new float[256];
			bool useDefaultPredefinedActiveChan = false;

			// Set the active search parameters.
			switch (activeChanMode)
			{
				case RLActiveCodeChan.Auto:
					if (activeIdThresholdAuto)
					{
						// auto means threshold coupled to cal
						activeIdMode = 0; // No Active ID
					}
					else
					{
						// use the value in the field.  Make sure threshold mode is also right.
						activeIdMode = 2;
						m_MacMeas.ActiveIDPowerThresholdInDB =
							(float)m_ActiveSetThreshold.Value;
					}
					modFormatIdMode = 0; // no modulation id
					break;
				case RLActiveCodeChan.Combination:
					activeIdMode = 1; // user list
					modFormatIdMode = 1; // use modulation id
					useDefaultPredefinedActiveChan = true;
					break;
				case RLActiveCodeChan.Predefined:
					activeIdMode = 9; // use preassigned
					modFormatIdMode = 9;
					useDefaultPredefinedActiveChan = true;
					break;
			}
			m_MacMeas.ActiveIDMode = activeIdMode;
			m_MacMeas.ModFormatIDMode = modFormatIdMode;

			if (useDefaultPredefinedActiveChan)
			{
				// Initialized user entries
				for (int i = 0; i < 256; i++)
				{
					preActiveFlagUserEntryV[i] = 0.0F;
					preModFormatUserEntryV[i] = 0.0F;
				}

				int minCodeLevel = MinSpreadingCodeLevel((int)m_SubType.Value);
				int maxCodeLevel = MaxSpreadingCodeLevel((int)m_SubType.Value);

				int allCodeTotalToAssign = 0;
				for (int i = minCodeLevel; i <= maxCodeLevel; i++)
					allCodeTotalToAssign = allCodeTotalToAssign + (int)Math.Pow(2, i);

				// assign the predefined channels
				switch (phyLayerSubtype)
				{
					// Subtypes -1 and 0 use the Pilot/RRI, DRC, ACK and data switches, while
					// subtypes 1 and 2 use the subtype 2/3 switches. Any other subtype leaves both
					// tables all zero.
					case -1:
					case 0:
						// uplink active pilot channel
						if (pilotOn)
						{
							// modulation 16 - QPSK
							preActiveFlagUserEntryV[24] = 1.0F;
							preModFormatUserEntryV[24] = 11.0F;
						}

						if (drcOn)
						{
							// dataport pilot - BPSK
							preActiveFlagUserEntryV[41] = 1.0F;
							preModFormatUserEntryV[41] = 12.0F;
						}

						if (ackOn)
						{
							// data channel, data burst flag - BPSK
							preActiveFlagUserEntryV[16] = 1.0F;
							preModFormatUserEntryV[16] = 11.0F;
						}

						if (sT01DataOn)
						{
							// data channel, data burst flag - BPSK
							// demod channel 5 is header channel & 6 is MAC channel
							preActiveFlagUserEntryV[5] = 1.0F;
							// The data switch marks one code active but writes modulation formats
							// for two adjacent codes.
							preModFormatUserEntryV[4] = 11.0F;
							preModFormatUserEntryV[5] = 12.0F;
						}
						break;
					case 1:
					case 2:
						// uplink active pilot channel
						if (st23pilot)
						{
							// modulation 16 - QPSK
							preActiveFlagUserEntryV[28] = 1.0F;
							preModFormatUserEntryV[28] = 11.0F;
						}

						if (st23drc)
						{
							// dataport pilot - BPSK
							preActiveFlagUserEntryV[45] = 1.0F;
							preModFormatUserEntryV[45] = 12.0F;
						}

						if (rriOn)
						{
							// rri on subtype 2/3
							preActiveFlagUserEntryV[36] = 1.0F;
							preModFormatUserEntryV[36] = 11.0F;
						}

						if (ackDscOn)
						{
							// ack/dsc on subtype 2/3
							preActiveFlagUserEntryV[84] = 1.0F;
							preModFormatUserEntryV[84] = 11.0F;
						}

						if (auxPilotOn)
						{
							// auxilary pilot data channel
							preActiveFlagUserEntryV[116] = 1.0F;
							preModFormatUserEntryV[116] = 11.0F;
						}

						// Each data option marks its own set of codes; OFF and any unlisted value
						// add no data channel.
						switch (sT2DataType)
						{
							case DataPreDefine.predefActiveChanST2DataB4:
								preActiveFlagUserEntryV[9] = 1.0F;
								preModFormatUserEntryV[8] = 11.0F;
								preModFormatUserEntryV[9] = 12.0F;
								break;
							case DataPreDefine.predefActiveChanST2DataQ4:
								preActiveFlagUserEntryV[8] = 1.0F;
								preModFormatUserEntryV[8] = 20.0F;
								break;
							case DataPreDefine.predefActiveChanST2DataQ2:
								preActiveFlagUserEntryV[2] = 1.0F;
								preModFormatUserEntryV[2] = 20.0F;
								break;
							case DataPreDefine.predefActiveChanST2DataQ4Q2:
								preActiveFlagUserEntryV[8] = 1.0F;
								preModFormatUserEntryV[8] = 20.0F;
								preActiveFlagUserEntryV[2] = 1.0F;
								preModFormatUserEntryV[2] = 20.0F;
								break;
							case DataPreDefine.predefActiveChanST2DataE4E2:
								preActiveFlagUserEntryV[8] = 1.0F;
								preModFormatUserEntryV[8] = 22.0F;
								preActiveFlagUserEntryV[2] = 1.0F;
								preModFormatUserEntryV[2] = 22.0F;
								break;
							case DataPreDefine.predefActiveChanST2DataOFF:
							default:
								break;
						}
						break;
				}

				// Set up user entries in BEBOP
				m_MacMeas.ActiveFlagUserEntryV = preActiveFlagUserEntryV;
				m_MacMeas.ModFormatUserEntryV = preModFormatUserEntryV;
			}
		}
		#region SetLongCodeMaskIqComplexBitV
		private void SetLongCodeMaskIqComplexBitV(long mshI, long mshQ)
		{
			// these are the local hardcoded 42 bits
			int[] numInt = new int[42];

			// Data type used to hold the I and Q values in complex format
			int[] numInt2 = new int[42];

			// Convert the user entered values to a binary number array that we can work with.
			numInt = CalculateUtil.GetBinLongCodeMask(mshI);
			numInt2 = CalculateUtil.GetBinLongCodeMask(mshQ);

			bool[] longCodeMaskIqComplexV = new bool [42 * 2];

			// Interleave the I bits (even positions) and Q bits (odd positions).
			for (int i = 0; i < 42; i++)
			{
				if (numInt[i] == 0)
					longCodeMaskIqComplexV[2 * i] = false;
				else
					longCodeMaskIqComplexV[2 * i] = true;

				if (numInt2[i] == 0)
					longCodeMaskIqComplexV[2 * i + 1] = false;
				else
					longCodeMaskIqComplexV[2 * i + 1] = true;
			}

			// Pass the 42 values as a complex array to BEBOP.
			m_MacMeas.EVDOUpLongCodeMaskBV = longCodeMaskIqComplexV;
		}
		#endregion
		#endregion
		/// <summary>
		/// After the base swap-in, valid microwave path settings are refreshed from the "Microwave
		/// Path Implemented" table.
		/// </summary>
		protected override void SwappedIn()
		{
			base.SwappedIn();
			Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
			MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, platformDatabase);
		}
	}
}
