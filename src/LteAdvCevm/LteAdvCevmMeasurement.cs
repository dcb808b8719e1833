/*
 * Runs the conformance EVM measurement for LTE-Advanced multi-carrier signals. It builds
 * per-carrier parameter sets, SCPI nodes, result categories and a dependency resolver, and drives
 * either the multi-carrier MAC or a single-carrier BER MAC through the state machine's setup,
 * acquisition and result-processing steps. Setup does auto-ranging and loads a hardware image
 * before each non-BER run. Processing copies scalar results, per-carrier traces and peak power
 * into the data dictionary under a lock it shares with the result serializer, then raises
 * ResultUpdated. Construction must go in a fixed order: Initialize must finish before
 * ConstructRelationWithMac and PrepareResources use the helpers it creates.
 */
using Common.DR;
using Xsa.Measurement.Core;
using Agilent.Common;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.Lte;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Measurements.LteAdvEvm;
using BriroDor.Measurements.LteAdvEvmCommon;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using Keysight.SA.Data.CdfExtensions;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Measurements.VSA;
using AverageNumberDepInfo = BriroDor.Measurements.LteAdvEvmCommon.AverageNumberDepInfo;
using MiscEnums = BriroDor.MAC.MiscEnums;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.Measurements.LteAdvCevm
{
	/// <summary>
	/// The base class for multi carrier EVM measurement in LTE-Advanced.
	/// </summary>
	public abstract class LteAdvCevmMeasurement : MeasurementBase, ITableFormViewMeasurement, ITableFormResultViewMeasurement,
		ITableFormParameterViewMeasurement, ILteAdvEvmCommon, ILteAdvCevmCopyFromEvm, ISAMMeasurement
	{
		/// <summary>
		/// Main multi-carrier MAC, used whenever BER is off. Its Completed and ProgressChanged
		/// events drive the state machine and the progress value; Dispose unhooks them.
		/// </summary>
		private MsrCevmMac _macMeas;
		private SetupAssistant m_setupAssistant;
		private MacSetupHelper _macSetupHelper;
		private ResultHelper _resultHelper;
		private AutoAttenuator m_autoAttenuator;
		private bool _isAborted;
		protected MeasurementOperation.AutoPowerRanging m_autoPowerRangingMop;
		protected IEnumParameter m_FeGainMode;
		protected bool m_isAutoRangingEnabled;
		/// <summary>
		/// Shared IQ acquisition engine that the auto-ranging helpers are built on. It stays null
		/// when the factory returns nothing, and then no auto-ranging helper is created at all.
		/// </summary>
		protected IMacSyncEngine m_commonIQAcq;
		private HardbopFPGAImageLteControl _hardbopFpgaImageControl;
		private IDoubleParameter _progressPercentage;
		private PreselectorParamEvents _preselectorEvents;
		private TriggerParamEvents _triggerParamEvents;
		/// <summary>
		/// Result categories from ResultHelper. InitSamManager reads element 0 as the general
		/// MeasurementCategory, so CreateSamManager must fill this first.
		/// </summary>
		public ICategory[] _rowDefs;
		private LteCevmMac _macMeasBer;
		/// <summary>
		/// Decided again on every OnSetup. It then picks which MAC OnAcquisition runs and whether
		/// OnProcessResults takes the BER path.
		/// </summary>
		private bool _enableBer;
		/// <summary>
		/// Row of ResultHelper.ResultCache that BER values go into. DoPostProcessBer also reads row
		/// 0, so the two must agree.
		/// </summary>
		internal const int BerCcIndex = 0;
		/// <summary>
		/// Created once in Initialize and reused for every subscribe and unsubscribe on the BER
		/// MAC's PartialUpdate, so that removal matches the same delegate.
		/// </summary>
		protected EventHandler _partialUpdateEventHandler;

		/// <summary>
		/// Gets a value indicating whether this instance is TDD.
		/// </summary>
		/// <value><c>true</c> if this instance is TDD; otherwise, <c>false</c>.</value>
		public abstract bool IsTdd { get; }

		#region Serializer

		/// <summary>
		/// LTE-Advanced measurement result serializer.
		/// </summary>
		/// <param name="lockObject">Lock object for <see cref="ResultHelper.ResultCache"/>.</param>
		private void InitializeMeasResultSerializer(object lockObject)
		{
			// An empty list here means the serializer skips no result keys.
			string[] ignoredKeys = { };
			var msrResultsSerializer =
				new LteAdvEvmMeasResultSerializer(lockObject,
					ignoredKeys, (DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName, this.ScpiName);
			// Registered under MeasurementResults, so saving or recalling results reaches this
			// serializer. It uses the same lock that OnProcessResults and DoPostProcessBer hold
			// while they write results.
			DataSerializers.Add(DataContainerType.MeasurementResults, msrResultsSerializer);
		}


		#endregion Serializer

		/// <summary>
		/// Gets a value indicating whether the measurement progress is changed.
		/// </summary>
		internal bool ProgressChanged { get; set; }

		/// <summary>
		/// Gets the SAM manager of the measurement.
		/// </summary>
		public SAMManager SAMManager { get; private set; }

		/// <summary>
		/// Gets the SCPI command table of the parameters.
		/// </summary>
		public ParameterSCPICommandTable ParameterSCPICommandTable { get; private set; }

		/// <summary>
		/// Gets a list of demodulation and analysis results.
		/// </summary>
		public IEnumerable<ICategory> RowDefinitions { get; private set; }

		/// <summary>
		/// Raises when results are updated.
		/// </summary>
		public event EventHandler ResultUpdated;

		/// <summary>
		/// Gets the Shared lock object to avoid race condition between this measurement and ResultHelper.
		/// </summary>
		public object SyncRootForResultUpdate { get; private set; }

		/// <summary>
		/// The LTE Advanced parameter collection in SCPI format.
		/// </summary>
		public LteAdvParameterSetScpi ParameterSetScpi { get; protected set; }

		/// <summary>
		/// Gets the serializer of the format parameter sets.
		/// </summary>
		public LteAdvParameterSetSerializer FormatParameterSetSerializer { get; protected set; }

		/// <summary>
		/// Gets a object work for indicating string value on results.
		/// </summary>
		protected ResultHelper ResultHelper { get { return _resultHelper; } }

		/// <summary>
		/// Gets measurement progress on percentage base.
		/// </summary>
		protected IDoubleParameter ProgressPercentage { get { return _progressPercentage; } }

		/// <summary>
		/// Gets and sets a value indicating that measurement is aborted.
		/// </summary>
		protected bool IsAborted
		{
			get { return _isAborted; }
			set { _isAborted = value; }
		}

		/// <summary>
		/// Starts true so that the first setup on hardware-accelerated platforms loads an image.
		/// The MeasMethod and link type change handlers set it again, and LoadHardbopFPGAImage
		/// clears it once an image matches.
		/// </summary>
		protected bool _isNecessaryToLoadFGPAImage = true;
		/// <summary>
		/// One tuple per auto-ranged carrier: electrical atten, mechanical atten, peak power, with
		/// -999.0 for values that were not recorded. Cleared at the start of every non-BER setup.
		/// </summary>
		public List<Tuple<double, double, double>> _autoRangeValues = new List<Tuple<double, double, double>>();
		/// <summary>
		/// Holds the interleaved I/Q copy of the pre-demod time vector. PrepareResources reserves
		/// capacity and resizes it to zero, and OnProcessResults resizes it through CopyTo.
		/// </summary>
		protected ArraySegmentEx<float> m_RawIqDataFloat = new ArraySegmentEx<float>();
		/// <summary>
		/// One dBm value per I/Q pair of m_RawIqDataFloat, so it always holds half as many elements
		/// as that buffer.
		/// </summary>
		protected ArraySegmentEx<float> m_MagSquaredData = new ArraySegmentEx<float>();
		protected ArraySegmentEx<float> m_UlChanEqPerSlot = new ArraySegmentEx<float>();
		/// <summary>
		/// Scratch buffers for the read/fetch results 6, 7 and 9. ResultHelper fills each one in
		/// place before it is wrapped as a list value.
		/// </summary>
		private ArraySegmentEx<float> m_InbandEmissionsPwrPerRbAvg = new ArraySegmentEx<float>();
		private ArraySegmentEx<float> m_InbandEmissionsPwrMarginPerRbAvg = new ArraySegmentEx<float>();
		private ArraySegmentEx<float> m_SpectrumFlatnessEqFreqPerSlotAvg = new ArraySegmentEx<float>();

		#region Constructor & Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="parent">Parent application.</param>
		/// <param name="measConfig">The MeasConfig object of the measurement.</param>
		public LteAdvCevmMeasurement(IApplication parent, MeasConfig measConfig)
			: base("CEVM", parent, measConfig)
		{
			// ScpiName is set before Initialize because the state factories and the result
			// serializer build their SCPI paths and names from it.
			ScpiName = "CEVM";
			DisplayName = "Conformance|EVM";
			HelpContext = 41250;

			// Initialize calls abstract and virtual members such as IsTdd and
			// InitializeFormatParamSets. Derived overrides therefore run before their own
			// constructor body and must not depend on fields that body sets.
			Initialize();

			// The fetch callback serves indices 1 to 13, the same count passed here;
			// UpdateMeasReadFetchData maps each index to a result.
			_measReadFetch = new MeasReadFetch(ScpiName, 13, true, UpdateMeasReadFetchData);

			// Read after Initialize so that FeGainStateFactory has already added this parameter.
			// OnSetup uses it to choose the auto-ranging path.
			m_FeGainMode = DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
		}

		#endregion

		#region MAC

		/// <summary>
		/// Creates the MAC objects used by this measurement.
		/// </summary>
		/// <param name="appName">Name of the application.</param>
		public virtual void ConstructRelationWithMac(string appName)
		{
			// Creates both MACs and the acquisition engine. It is public and separate from the
			// constructor, so callers must run it before PrepareResources or OnSetup touch
			// _macMeas, _macMeasBer or _macSetupHelper.
			MacFactory macFactory = MacMetaFactory.Create();
			var physicsRequestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

			// The host name of the physics service is the only constructor argument passed to the
			// IQ acquisition handler.
			m_commonIQAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience",
				new object[] { physicsRequestFactories.HostName });
			if (m_commonIQAcq != null)
			{
				((IArrayManager)m_commonIQAcq).AddParentArrayManagerObserver(ArrayManagerObserver);
				// Picks one auto-ranging tool in priority order: front-end auto gain (flag only,
				// no helper), RF input power ranging, then the mechanical attenuator. With none of
				// them, the equipped flag is cleared for the UI.
				if (IoUtils.AutoFeGainAvailable())
				{
					AssertUtil.DebugAssert("IoUtils.AutoFeGainAvailable", false, "should not be AutoFeGainAvailable.", "", null);
					m_isAutoRangingEnabled = true;
				}
				else if (IoUtils.RFInputPowerRangingAvailable)
				{
					m_autoPowerRangingMop = new MeasurementOperation.AutoPowerRanging(m_commonIQAcq, DataDictionary);
					m_isAutoRangingEnabled = true;
				}
				else if (IoUtils.AttenIsAvailable)
				{
					m_autoAttenuator = new AutoAttenuator(m_commonIQAcq, DataDictionary);
					m_isAutoRangingEnabled = true;
				}
				else
				{
					// With no ranging hardware, m_isAutoRangingEnabled stays false;
					// AttenParamFactory receives that value when it decides whether ranging is
					// required.
					m_isAutoRangingEnabled = false;
					DataDictionary.SafeGet<IBooleanParameter>("IsAutoRangingEquipped").Value = false;
				}
			}
			else
			{
				m_isAutoRangingEnabled = false;
				DataDictionary.SafeGet<IBooleanParameter>("IsAutoRangingEquipped").Value = false;
			}

			// Unlike the BER MAC, this one also reports ProgressChanged, so only non-BER runs move
			// ProgressPercentage before completion.
			_macMeas = (MsrCevmMac)macFactory.CreateMeasurement("BriroDor.MAC.MsrCevmMac", appName, "MeasScience");
			_macMeas.PhysicsServerLocation = physicsRequestFactories.HostName;
			_macMeas.PlatformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			_macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
			_macMeas.Completed += new EventHandler(OnMacCompleted);
			_macMeas.ProgressChanged += new EventHandler(OnMacProgressChanged);
			_macMeas.Initialize(null);
			_macMeas.AddParentArrayManagerObserver(ArrayManagerObserver);
			// Pipelined acquisition is turned off, so each Execute call does a full acquisition.
			_macMeas.PipelinedAcqEnabled = false;

			// The helpers take this measurement's data dictionary and MAC; OnSetup later calls
			// _macSetupHelper.Execute and m_setupAssistant.Run before _macMeas.Setup.
			_macSetupHelper = new MacSetupHelper(this, DataDictionary, _macMeas, IsTdd);
			m_setupAssistant = new SetupAssistant(this, _macMeas);
			m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());

			// BER for LTE Advanced CEVM
			string berMacName = "BriroDor.MAC.LteCevmMacFdd";
			// The BER MAC type follows the duplex mode: FDD by default, TDD when IsTdd is true.
			if (IsTdd)
			{
				berMacName = "BriroDor.MAC.LteCevmMacTdd";
			}
			_macMeasBer = (LteCevmMac)macFactory.CreateMeasurement(berMacName, appName, "MeasScience");
			_macMeasBer.AddParentArrayManagerObserver(ArrayManagerObserver);
			_macMeasBer.PhysicsServerLocation = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>().HostName;
			_macMeasBer.PlatformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			_macMeasBer.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
			// Both MACs share OnMacCompleted, so whichever one ran signals the state machine in
			// the same way.
			_macMeasBer.Completed += new EventHandler(OnMacCompleted);
			_macMeasBer.Initialize(null);
		}

		/// <summary>
		/// Records image slot 1 for downlink and slot 2 for uplink; LoadHardbopFPGAImage picks
		/// between these slots by link type. Slot 0 is the one ResetHardbopFPGAImageToDefault
		/// restores.
		/// </summary>
		private void InitHardbopFPGAImage()
		{
			if (PlatformUtils.IsHwAccelerationAvailable(DataDictionary.SafeGet<Hashtable>("PlatformDatabase")))
			{
				_hardbopFpgaImageControl = new HardbopFPGAImageLteControl();
				_hardbopFpgaImageControl.StoreFPGAImage(1, "WBDIF_Hardbop_LTE_XDD_Downlink");
				_hardbopFpgaImageControl.StoreFPGAImage(2, "WBDIF_Hardbop_LTE_XDD_Uplink");
			}
		}

		#endregion

		#region Initialize

		/// <summary>
		/// Builds every data structure the measurement needs. Later steps read what earlier ones
		/// create: ResultHelper feeds the sense factory and SAM categories, SAMManager must exist
		/// before the parameter sets and immediate actions, and the per-carrier dictionaries must
		/// exist before the dependency resolver looks them up.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			// Telling result helper if LteA HOM is available
			bool bAvailable = LteAdvEvmParamsChecker.IsLteAdvLicensed(IsTdd);
			// ResultHelper is created before CreateStateFactories because SenseStateFactory takes
			// it as an argument.
			_resultHelper = new ResultHelper(DataDictionary, true, IsTdd);
			_resultHelper.Initialize(this);
			_viewAdapter.InitializeDisplayTitle("Conformance EVM",
				MeasurementViewAdapter.DisplayTitleScpi.NoScpiView);

			DataDictionary["ActiveIFDB"] = new ActiveIFDatabase(DataDictionary, false);

			// Adds the shared trigger, attenuator, preselector, BBIQ and carrier parameters that
			// the later steps look up by name.
			CreateStateFactories();

			//Augmented by DR, add for MMO
			GetObjectReference();

			// Must come before InitializeFormatParamSets, which casts SAMManager to
			// LteAdvSAMManager, and before InitSamManager, which reads _rowDefs.
			CreateSamManager();

			// Creates one parameter dictionary per component carrier. InitializeDependencyResolver
			// and OnCopyFromEvm later fetch these by name.
			InitializeFormatParamSets();

			InitSamManager();

			CreateImmediateActions();

			InitializeSerializers();

			// Runs after all parameters exist because every dependency info it adds resolves its
			// parameters by name at creation.
			InitializeDependencyResolver();

			// One lock object is shared by the result serializer and the result-writing code in
			// OnProcessResults and DoPostProcessBer.
			SyncRootForResultUpdate = new object();
			InitializeMeasResultSerializer(SyncRootForResultUpdate);

			//HardbopFPGAImage setup
			SetInitialConditionOfHardbop();

			// Kept in a field so that PrepareResources, ReleaseResources and Dispose subscribe and
			// unsubscribe the same delegate.
			_partialUpdateEventHandler = EventHandlerFactory.Create(OnPartialUpdate, true);
		}

		/// <summary>
		/// Exposes "copy from Mod Analysis" as an immediate action reachable from the data
		/// dictionary, the SCPI tree and the SAM command list, all bound to OnCopyFromEvm.
		/// </summary>
		private void CreateImmediateActions()
		{
			var CopyFromEvm = new ImmediateAction();
			CopyFromEvm.CallbackDelegate = new Action(OnCopyFromEvm);
			DataDictionary.Add("CopyFromEvm", CopyFromEvm);
			var copyFromEvmScpi = "[:SENSe]:CEVM:EVM:COPY[:IMMediate]";
			ScpiExtender.SetImmediateActionCommand(CopyFromEvm, copyFromEvmScpi);
			SAMManager.AddImmediateCommandScpi("Copy from Mod Analysis",
				copyFromEvmScpi, CopyFromEvm.CallbackDelegate, null);

			// Touching this parameter, even without changing its value, forces a fresh
			// auto-attenuation and restart through OptAttenMinClip_DataTouched.
			var within62577Attenuation = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
			within62577Attenuation.DataTouched += OptAttenMinClip_DataTouched;
		}

		private void OptAttenMinClip_DataTouched(object sender, EventArgs e)
		{
			// Setting _EnforceAutoAtten makes AutoAtten and AutoPowerRanging treat ranging as
			// required on the next setup; they clear it once it has run, so the force applies to
			// one setup only.
			var enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
			enforceAutoAtten.Value = true;
			AbortAndRestart(true);
		}

		/// <summary>
		/// Registers the sense, result, display, trigger, gain, attenuator, preselector, microwave
		/// path, BBIQ and carrier parameter factories. It then overrides a few defaults and wires
		/// the averaging SCPI commands.
		/// </summary>
		private void CreateStateFactories()
		{
			using (var manager = new StateFactoryManager(DataDictionary, ScpiExtender))
			{
				manager.Add(new SenseStateFactory(_resultHelper));
				manager.Add(new ResultStateFactory());
				manager.Add(new DisplayStateFactory());

				manager.Add(new MultiCarrierDiagAcqStateFactory(ScpiName, LteAdvEntireCarrierInfo.MaxCarrierNum));
				manager.Add(new TriggerParamFactory(DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ,
					new TriggerSource[1], PeriodTrigSyncSource.Off, false, true, false));
				_triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager) { };	// ENH_15738
                DataDictionary.SafeGet<IBooleanParameter>("Periodic Timer Trigger Delay State").DisplayName = "Periodic Timer Delay State";
				manager.Add(new FeGainStateFactory(DataDictionary));
				manager.Add(new AttenParamFactory(DataDictionary));
				// Mechanical auto attenuation and the internal auto-atten flag start off; default
				// and current value are both set so that preset and the first use agree.
				DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;// ENH_9885
				DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;// ENH_9885
				DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled").DefaultValue = false;	// ENH_13101
				DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled").Value = false;		// ENH_13101
				manager.Add(new PreselectorParamStateFactory(DataDictionary));
				_preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);
				manager.Add(new MicrowavePathStateFactory(DataDictionary));
				manager.Add(new BBIQRangeParamFactory(DataDictionary, false, "CEVM"));
				manager.Add(new LteAdvSharedCarrierParamsStateFactory(this, true, true));
				manager.Add(new LteAdvCenterFreqParamFactory(this.DataDictionary));
				var scpiNodePrefix = "[:SENSe]:" + ScpiName + ":";

				IIntParameter averageNumberDataObj =
					DataDictionary.SafeGet<IIntParameter>("Lte Adv Avg/Hold Number");
				// Averaging control and average number share the measurement's SENSe prefix, e.g.
				// "[:SENSe]:CEVM:AVERage:NUMber" for the alias.
				ScpiExtender.SetScpiCommand(_averageMode, scpiNodePrefix + "AVERage:TCONtrol");
				ScpiExtender.SetScpiQuery(_averageMode, scpiNodePrefix + "AVERage:TCONtrol");
				// Alias is only effective when SCPI/CDS is enabled, hence should be enabled in AllConformance (APS230 UI does not support CDS)
				ScpiExtender.SetScpiAlias(averageNumberDataObj, scpiNodePrefix + "AVERage:NUMber", true, true);
			}
		}

		/// <summary>
		/// Resets each active carrier's parameter set to standard values. Only the first
		/// NumberOfCarriers sets are touched, so inactive carriers keep their settings.
		/// </summary>
		protected internal virtual void PresetToStandard()
		{
			int maxCarriers = LteAdvEntireCarrierInfo.NumberOfCarriers;

			for (int carrierIndex = 0; carrierIndex < maxCarriers; carrierIndex++)
			{
				var paramSet = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[carrierIndex]);
				foreach (var key in PresetKeys)
				{
					// A key may name a single parameter or a parameter array; a key that is
					// neither is skipped without error.
					var param = paramSet[key] as IParameter;
					if (param != null)
					{
						param.Preset();
					}
					else
					{
						var paramArray = paramSet[key] as IParameterArray;
						if (paramArray != null)
						{
							paramArray.Preset();
						}
					}
				}
				// The equalizer training choice follows the link type after the reset: RS for
				// downlink and RSD for any other link type.
				var linkTypeEnum = paramSet.SafeGet<IEnumParameter>("DemodLTELinkType");
				var EqTrainingEnum = paramSet.SafeGet<IEnumParameter>("DemodLTEEqTraining");
				if ((LteLinkType)linkTypeEnum.Value == LteLinkType.Downlink)
				{
					EqTrainingEnum.Value = LteEqTraining.RS;
				}
				else
				{
					EqTrainingEnum.Value = LteEqTraining.RSD;
				}
			}
		}

		/// <summary>
		/// Keys reset by PresetToStandard, grouped by the setup tab they belong to. Adding a key
		/// here makes it part of the standard preset.
		/// </summary>
		private static readonly IReadOnlyList<string> PresetKeys = new string[]
				{
					/*------- Auto-detect Tab -------*/
					"DLSyncType",
					"DemodLTEPilotPRS",
					"DemodLTECellId",
					"DemodLTECellIdMode",
					"DemodLTENumTxAntenna",
					"DemodLTEAntennaPort",
					"LTEAntennaAutoLocal",
					"DemodLTEAntDetThresh",
					"DemodLTESyncSigAntennaPort",
					"DemodLTEPDSCHCellSpecificRatio",
					"DemodLTEMIMODecoding",
					"InactiveAntPathInclude",

					/*------- Analysis Tab -------*/
					"ULSyncType",
					"DemodLTEULHalfSubcarShift",
					"DemodLTEPuschDftSwap",
					"DemodLTEResLen",
					"DemodLTEMeasIntSlot",
					"DemodLTEMeasIntSym",
					"DemodLTEMeasOffsetSlot",
					"DemodLTEMeasOffsetSym",
					"DemodLTEAnalysisBoundary",
					"DemodLTERbAutoDetectEnabled",
					"NonAllocInclude",
					"DemodLTERbAutoDetectMode",
					"DemodLTEAutoDetectPowerLevels",

					/*------- Decode Downlink Tab -------*/
					// DL Channel selection
					"DemodLTE_Auto_Decode_DL_Count",
					"PSSInclude",
					"SSSInclude",
					"PBCHInclude",
					"PCFICHInclude",
					"PHICHInclude",
					"RSInclude",
					"PDCCHInclude",
					"DemodLTE_DL_U_Include_Array",
					"DemodLTE_Auto_Decode_DL_U_Include_Array",
					"QPSKInclude",
					"QAM16Include",
					"QAM64Include",
					"QAM256Include",
					"PRSInclude",
					"MBSFNRSInclude",
					"PMCHInclude",
					// Non Auto/manual tabs
					"DemodLTERoundPowerToStd",
					"DemodLTEUsePerAntennaEPRE",

					// Boost
					"DemodLTEPSCHScaleFactor",
					"DemodLTESSCHScaleFactor",
					"DemodLTEPBCHScaleFactor",
					"DemodLTEPCFICHScaleFactor",
					"DemodLTEDLRSScaleFactor",
					"DemodLTEPDCCHScaleFactor",
					"DemodLTEPDCCHScaleFactorIncr",
					// PDCCH
					"DemodLTEPDCCHAllocAutoDetect",
					"DemodLTEPdcchAllocConst",
					"DemodLTEPDCCHAllocV",
					// PHICH
					"DemodLTEPHICHScaleFactor",
					"DemodLTEPHICHScaleFactorIncr",
					"DemodLTEPHICHDespread",
					"DemodLTEPhichAlloc",
					"DemodLTEPhichDurationMode",
					// PRS
					"DemodLTEPRSActive",
					"DemodLTEPRSBandwidth",
					"DemodLTEPRSScaleFactor",
					"DemodLTEPRSConfigIndex",
					"DemodLTEPRSNumSubframes",
					// MBSFN
					"DemodLTEMBSFNActive",
					"DemodLTEMBSFNAreaId",
					"DemodLTENonMBSFNRegionLength",
					"DemodLTEMBSFNRSScaleFactor",
					"DemodLTEMBSFNSubframeConfigV",
					"DemodLTEPMCHScaleFactorV",
					"DemodLTEPMCHPresentV",
					"DemodLTEPMCHModTypeV",

					// DL users
					"DemodLTE_DL_Count",
					"DemodLTE_DL_U_Count_Array",
					"DemodLTE_DL_U_Alloc_RbStart_Array",
					"DemodLTE_DL_U_Alloc_RbEnd_Array",
					"DemodLTE_DL_U_Alloc_SlotStart_Array",
					"DemodLTE_DL_U_Alloc_SlotEnd_Array",
					"DemodLTE_DL_U_Alloc_ModType_Array",
					"DemodLTE_DL_U_Alloc_CW1_ModType_Array",
					"DemodLTE_DL_U_Alloc_Boost_Array",
					"DemodLTE_DL_U_Alloc_CW1_Boost_Array",
					"DemodLTE_DL_U_Alloc_PerAntennaEPRE_Array",
					"DemodLTE_DL_U_ModType_Array",
					"DemodLTE_DL_U_CW1_ModType_Array",
					"DemodLTE_DL_U_ModTypeCpl_Array",
					"DemodLTE_DL_U_CW1_ModTypeCpl_Array",
					"DemodLTE_DL_U_Boost_Array",
					"DemodLTE_DL_U_CW1_Boost_Array",
					"DemodLTE_DL_U_PerAntennaEPRE_Array",
					"DemodLTE_DL_U_BoostCpl_Array",
					"DemodLTE_DL_U_CW1_BoostCpl_Array",
					"DemodLTE_DL_U_PerAntennaEPRECpl_Array",
					"DemodLTE_Auto_DL_U1_Boost",
					"DemodLTE_Auto_DL_U2_Boost",
					"DemodLTE_Auto_DL_U3_Boost",
					"DemodLTE_Auto_DL_U4_Boost",
					"DemodLTE_Auto_DL_U1_CW1_Boost",
					"DemodLTE_Auto_DL_U2_CW1_Boost",
					"DemodLTE_Auto_DL_U3_CW1_Boost",
					"DemodLTE_Auto_DL_U4_CW1_Boost",
					"DemodLTE_Auto_DL_U1_PerAntennaEPRE",
					"DemodLTE_Auto_DL_U2_PerAntennaEPRE",
					"DemodLTE_Auto_DL_U3_PerAntennaEPRE",
					"DemodLTE_Auto_DL_U4_PerAntennaEPRE",
					"DemodLTE_DL_U_CW0_Enabled_Array",
					"DemodLTE_DL_U_CW1_Enabled_Array",
					"DemodLTE_Auto_DL_U1_CW0_Enabled",
					"DemodLTE_Auto_DL_U2_CW0_Enabled",
					"DemodLTE_Auto_DL_U3_CW0_Enabled",
					"DemodLTE_Auto_DL_U4_CW0_Enabled",
					"DemodLTE_Auto_DL_U1_CW1_Enabled",
					"DemodLTE_Auto_DL_U2_CW1_Enabled",
					"DemodLTE_Auto_DL_U3_CW1_Enabled",
					"DemodLTE_Auto_DL_U4_CW1_Enabled",
					"DemodLTE_Auto_Decode_DL_U_CW0_Enabled_Array",
					"DemodLTE_Auto_Decode_DL_U_CW1_Enabled_Array",
					"DemodLTE_Auto_Decode_DL_U_Boost_Array",
					"DemodLTE_Auto_Decode_DL_U_CW1_Boost_Array",
					"DemodLTE_Auto_Decode_DL_U_PerAntennaEPRE_Array",
					"DemodLTE_Auto_DL_U1_Precoding",
					"DemodLTE_Auto_DL_U1_NumLayers",
					"DemodLTE_Auto_DL_U1_NumCodewords",
					"DemodLTE_Auto_DL_U1_CDD",
					"DemodLTE_Auto_DL_U1_CodebookIdx",
					"DemodLTE_DL_U_Precoding_Array",
					"DemodLTE_DL_U_NumLayers_Array",
					"DemodLTE_DL_U_NumCodewords_Array",
					"DemodLTE_DL_U_CDD_Array",
					"DemodLTE_DL_U_CodebookIdx_Array",

					/*------- Decode Uplink Tab -------*/
					// UL Channel selection
					"DemodLTE_UL_U_PUSCH_Include_Array",
					"DemodLTE_UL_U_PUSCH_IncludeDmrs_Array",
					"DemodLTE_UL_U_PUCCH_Include_Array",
					"DemodLTE_UL_U_PUCCH_IncludeDmrs_Array",
					"DemodLTE_UL_U_PRACH_Include_Array",
					"DemodLTE_UL_U_SRS_Include_Array",
					"PuschAutoInclude",
					"PuschDmrsAutoInclude",
					"PucchAutoInclude",
					"PucchDmrsAutoInclude",
					"PrachAutoInclude",
					"SrsAutoInclude",
					// Ul Cell
					"DemodLTE_UL_U_CellID_Array",
					"DemodLTE_UL_U_RNTI_Array",
					"DemodLTE_UL_U_SysFrameNo_Array",
					"DemodLTE_UL_U_GroupHop_Array",
					"DemodLTE_UL_U_SeqHop_Array",
					"DemodLTE_Auto_UL_U1_CellID",
					"DemodLTE_Auto_UL_U1_RNTI",
					"DemodLTE_Auto_UL_U1_SysFrameNo",
					"DemodLTE_Auto_UL_U1_GroupHop",
					"DemodLTE_Auto_UL_U1_SeqHop",

					"DemodLTEAutoDetectULPowerLevels",

					/*------- UL Detailed PUSCH Tab -------*/
					// Counts
					"DemodLTE_UL_Count",
					"DemodLTE_UL_U_PUSCH_Count_Array",
					"DemodLTE_UL_U_PUCCH_Count_Array",

					// Manual
					"DemodLTE_Auto_UL_U1_PUSCH_Active",
					"DemodLTE_Auto_UL_U1_PUSCH_UseChParams",
					"DemodLTE_Auto_UL_U1_PUSCH_nDMRS1",
					"DemodLTE_Auto_UL_U1_PUSCH_nDMRS2",
					"DemodLTE_Auto_UL_U1_PUSCH_Delta_ss",
					"DemodLTE_Auto_UL_U1_PUSCH_FreqHopping",
					"DemodLTE_Auto_UL_U1_PUSCH_FreqHopOffset",
					"DemodLTE_Auto_UL_U1_PUSCH_FreqHopNsb",

					// Sync/Auto-sync
					"DemodLTE_Auto_UL_U1_PUSCH_SyncSlot",
					"DemodLTE_Auto_UL_U1_PUSCH_AutoSync",

					// Allocation
					"DemodLTE_Auto_UL_U1_PUSCH_RbStart",
					"DemodLTE_Auto_UL_U1_PUSCH_RbEnd",
					"DemodLTE_Auto_UL_U1_PUSCH_Boost",
					"DemodLTE_Auto_UL_U1_PUSCH_DmrsGroup",
					"DemodLTE_Auto_UL_U1_PUSCH_DmrsSeq",
					"DemodLTE_Auto_UL_U1_PUSCH_DmrsAlpha",
					"DemodLTE_Auto_UL_U1_PUSCH_DmrsPower",

					// Manual User
					"DemodLTE_UL_U_PUSCH_Active_Array",
					"DemodLTE_UL_U_PUSCH_UseChParams_Array",
					"DemodLTE_UL_U_PUSCH_nDMRS1_Array",
					"DemodLTE_UL_U_PUSCH_nDMRS2_Array",
					"DemodLTE_UL_U_PUSCH_Delta_ss_Array",
					"DemodLTE_UL_U_PUSCH_FreqHopping_Array",
					"DemodLTE_UL_U_PUSCH_FreqHopOffset_Array",
					"DemodLTE_UL_U_PUSCH_FreqHopNsb_Array",

					// Sync/Auto-sync
					"DemodLTE_UL_U_PUSCH_SyncSlot_Array",
					"DemodLTE_UL_U_PUSCH_AutoSync_Array",

					// Allocation
					"DemodLTE_UL_U_PUSCH_RbStart_Array",
					"DemodLTE_UL_U_PUSCH_RbStartCpl_Array",
					"DemodLTE_UL_U_PUSCH_RbEnd_Array",
					"DemodLTE_UL_U_PUSCH_RbEndCpl_Array",
					"DemodLTE_UL_U_PUSCH_ModType_Array",
					"DemodLTE_UL_U_PUSCH_ModTypeCpl_Array",
					"DemodLTE_UL_U_PUSCH_Boost_Array",
					"DemodLTE_UL_U_PUSCH_BoostCpl_Array",
					"DemodLTE_UL_U_PUSCH_DmrsGroup_Array",
					"DemodLTE_UL_U_PUSCH_DmrsGroupCpl_Array",
					"DemodLTE_UL_U_PUSCH_DmrsSeq_Array",
					"DemodLTE_UL_U_PUSCH_DmrsSeqCpl_Array",
					"DemodLTE_UL_U_PUSCH_DmrsAlpha_Array",
					"DemodLTE_UL_U_PUSCH_DmrsAlphaCpl_Array",
					"DemodLTE_UL_U_PUSCH_DmrsPower_Array",
					"DemodLTE_UL_U_PUSCH_DmrsPowerCpl_Array",
					"DemodLTE_UL_U_PUSCH_Mirroring_Array",
					"DemodLTE_UL_U_PUSCH_MirroringCpl_Array",

					/*------- UL Slots Tab - PUSCH -------*/
					"DemodLTE_UL_U_Slot_PUSCH_RbStart_Array",
					"DemodLTE_UL_U_Slot_PUSCH_RbEnd_Array",
					"DemodLTE_UL_U_Slot_PUSCH_SlotStart_Array",
					"DemodLTE_UL_U_Slot_PUSCH_ModType_Array",
					"DemodLTE_UL_U_Slot_PUSCH_Boost_Array",

					"DemodLTE_UL_U_Slot_PUSCH_DmrsGroup_Array",
					"DemodLTE_UL_U_Slot_PUSCH_DmrsSeq_Array",
					"DemodLTE_UL_U_Slot_PUSCH_DmrsAlpha_Array",
					"DemodLTE_UL_U_Slot_PUSCH_DmrsPower_Array",

					"DemodLTE_UL_U_Slot_PUSCH_Mirroring_Array",

					/*------- UL Detailed PUCCH Tab -------*/
					"DemodLTE_Auto_UL_U1_PUCCH_Active",
					"DemodLTE_Auto_UL_U1_PUCCH_UseChParams",
					"DemodLTE_Auto_UL_U1_PUCCH_N_RB2",
					"DemodLTE_Auto_UL_U1_PUCCH_N_CS1",
					"DemodLTE_Auto_UL_U1_PUCCH_N1",
					"DemodLTE_Auto_UL_U1_PUCCH_N2",
					"DemodLTE_Auto_UL_U1_PUCCH_Delta_shift",

					// Sync/Auto-sync
					"DemodLTE_Auto_UL_U1_PUCCH_SyncSlot",
					"DemodLTE_Auto_UL_U1_PUCCH_AutoSync",

					// Allocation
					"DemodLTE_Auto_UL_U1_PUCCH_RbStart",
					"DemodLTE_Auto_UL_U1_PUCCH_PucchFormat",
					"DemodLTE_Auto_UL_U1_PUCCH_Alpha",
					"DemodLTE_Auto_UL_U1_PUCCH_Os",
					"DemodLTE_Auto_UL_U1_PUCCH_Boost",
					"DemodLTE_Auto_UL_U1_PUCCH_DmrsGroup",
					"DemodLTE_Auto_UL_U1_PUCCH_DmrsPower",

					// Auto measurement
					"DemodLTE_Auto_UL_U1_PUCCH_AutoDetectParams",

					// Manual User
					"DemodLTE_UL_U_PUCCH_Active_Array",
					"DemodLTE_UL_U_PUCCH_UseChParams_Array",
					"DemodLTE_UL_U_PUCCH_N_RB2_Array",
					"DemodLTE_UL_U_PUCCH_N_CS1_Array",
					"DemodLTE_UL_U_PUCCH_N1_Array",
					"DemodLTE_UL_U_PUCCH_N1Cpl_Array",
					"DemodLTE_UL_U_PUCCH_N2_Array",
					"DemodLTE_UL_U_PUCCH_Delta_shift_Array",

					// Sync/Auto-sync
					"DemodLTE_UL_U_PUCCH_SyncSlot_Array",
					"DemodLTE_UL_U_PUCCH_AutoSync_Array",

					// Allocation
					"DemodLTE_UL_U_PUCCH_RbStart_Array",
					"DemodLTE_UL_U_PUCCH_RbStartCpl_Array",
					"DemodLTE_UL_U_PUCCH_PucchFormat_Array",
					"DemodLTE_UL_U_PUCCH_PucchFormatCpl_Array",
					"DemodLTE_UL_U_PUCCH_Alpha_Array",
					"DemodLTE_UL_U_PUCCH_AlphaCpl_Array",
					"DemodLTE_UL_U_PUCCH_Os_Array",
					"DemodLTE_UL_U_PUCCH_OsCpl_Array",
					"DemodLTE_UL_U_PUCCH_Boost_Array",
					"DemodLTE_UL_U_PUCCH_BoostCpl_Array",
					"DemodLTE_UL_U_PUCCH_DmrsGroup_Array",
					"DemodLTE_UL_U_PUCCH_DmrsGroupCpl_Array",
					"DemodLTE_UL_U_PUCCH_DmrsPower_Array",
					"DemodLTE_UL_U_PUCCH_DmrsPowerCpl_Array",

					/*------- UL Slots Tab - PUCCH -------*/
					"DemodLTE_UL_U_Slot_PUCCH_RbStart_Array",
					"DemodLTE_UL_U_Slot_PUCCH_SlotStart_Array",
					"DemodLTE_UL_U_Slot_PUCCH_PucchFormat_Array",
					"DemodLTE_UL_U_Slot_PUCCH_Alpha_Array",
					"DemodLTE_UL_U_Slot_PUCCH_Os_Array",
					"DemodLTE_UL_U_Slot_PUCCH_Boost_Array",
					"DemodLTE_UL_U_Slot_PUCCH_DmrsGroup_Array",
					"DemodLTE_UL_U_Slot_PUCCH_DmrsPower_Array",
					"DemodLTE_UL_U_Slot_PUCCH_N1_Array",

					/*------- UL Detailed PRACH Tab -------*/
					// Manual
					"DemodLTE_Auto_UL_U1_PRACH_Active",
					"DemodLTE_Auto_UL_U1_PRACH_FirstRB",
					"DemodLTE_Auto_UL_U1_PRACH_ConfigIdx",
					"DemodLTE_Auto_UL_U1_PRACH_RootSeqIdx",
					"DemodLTE_Auto_UL_U1_PRACH_CSSet",
					"DemodLTE_Auto_UL_U1_PRACH_CSConfig",
					"DemodLTE_Auto_UL_U1_PRACH_PreambleID",
					"DemodLTE_Auto_UL_U1_PRACH_Boost",

					// Manual User
					"DemodLTE_UL_U_PRACH_Active_Array",
					"DemodLTE_UL_U_PRACH_FirstRB_Array",
					"DemodLTE_UL_U_PRACH_ConfigIdx_Array",
					"DemodLTE_UL_U_PRACH_RootSeqIdx_Array",
					"DemodLTE_UL_U_PRACH_CSSet_Array",
					"DemodLTE_UL_U_PRACH_CSConfig_Array",
					"DemodLTE_UL_U_PRACH_PreambleID_Array",
					"DemodLTE_UL_U_PRACH_Boost_Array",

					/*------- UL Detailed SRS Tab -------*/
					// Manual
					"DemodLTE_Auto_UL_U1_SRS_Active",
					"DemodLTE_Auto_UL_U1_SRS_SyncSlot",
					"DemodLTE_Auto_UL_U1_SRS_AutoSync",
					"DemodLTE_Auto_UL_U1_SRS_CyclicShift",
					"DemodLTE_Auto_UL_U1_SRS_BWConfig",
					"DemodLTE_Auto_UL_U1_SRS_BW",
					"DemodLTE_Auto_UL_U1_SRS_SubcarOffset",
					"DemodLTE_Auto_UL_U1_SRS_HoppingBW",
					"DemodLTE_Auto_UL_U1_SRS_FreqDomainPos",
					"DemodLTE_Auto_UL_U1_SRS_SubframeConfig",
					"DemodLTE_Auto_UL_U1_SRS_Boost",
					"DemodLTE_Auto_UL_U1_SRS_ConfigIdx",

					// Manual User
					"DemodLTE_UL_U_SRS_Active_Array",
					"DemodLTE_UL_U_SRS_SyncSlot_Array",
					"DemodLTE_UL_U_SRS_AutoSync_Array",
					"DemodLTE_UL_U_SRS_CyclicShift_Array",
					"DemodLTE_UL_U_SRS_BWConfig_Array",
					"DemodLTE_UL_U_SRS_BW_Array",
					"DemodLTE_UL_U_SRS_SubcarOffset_Array",
					"DemodLTE_UL_U_SRS_HoppingBW_Array",
					"DemodLTE_UL_U_SRS_FreqDomainPos_Array",
					"DemodLTE_UL_U_SRS_SubframeConfig_Array",
					"DemodLTE_UL_U_SRS_Boost_Array",
					"DemodLTE_UL_U_SRS_ConfigIdx_Array",

					/*------- Advanced Tab -------*/
					"DemodLTECpLengthMode",
					"DemodLTEExtendFreqLockRange",
					"DemodLTEEqTrainingMovingAvg",
					"DemodLTEEqTrainingMovingAvgLength",
					"DemodLTENormalizeEqChanFreqResp",
					"DemodLTEEqTrainingMode",
					"DemodLTESymTimeAdjMode",
					"DemodLTESymTimeAdjust",
					"DemodLTEEvmWindowLengthMode",
					"DemodLTEEvmWindowLengthSamp",
					"DemodLTEPowerBoostNormalize",
					"DemodLTEEVMMinimization",
					"DemodLTEEVMMinimizationTiming",
					"DemodLTEEVMMinimizationFreq",
					"DemodLTEEVMMinimizationAmp",
					"DemodLTEEVMMinimizationIQOffset",
					"DemodLTEEVMMinimizationIQImb",
					"DemodLTEUseMulticarrierFilter",
					"PhNoiseOpt",
					"DemodLTEEvmTransTimeExclude",
					"DemodLTEChannelCondition",

					"DemodLTEFreqULCenter",
					"DemodLTEFreqULLow",
					"DemodLTEFreqULHigh",
					"DemodLTEPUSCHBitVectorSelect",
					"DemodLTERaRntiRangeMinVal",
					"DemodLTERaRntiRangeMaxVal",
					"DemodLTETpcRntiRangeMinVal",
					"DemodLTETpcRntiRangeMaxVal",
					"DemodLTEDciDetectInclude",

					// Result selection and BER
					"DlResultSelectionArray",
					"UlResultSelectionArray",
					"EnableBer",
					"BerOperation",
					"BerOpLength",
					"BerInitialSyncAuto",
					"LteManualSyncIndex",
					"LteManualSyncFreqOffset",
					"BerPNData",
					"BerPNSyncAuto",
					"BerPNSyncInitState",
					"BerDecoderEnable",
					"BerDecoderConfig",
					"BerDecoderIter",
					"BerFilePath",
					"BerFilename",
					"BerFilenameQ",
					"BerFileIQSeparated",
					"BerFileFormat",
					"BerResultSelectionArray"
				};

		/// <summary>
		/// Turns a named boolean parameter array into SCPI list command and query callbacks. The
		/// array is looked up by name on every call, so the delegates follow whatever the
		/// dictionary holds at that moment.
		/// </summary>
		protected class BooleanParameterArrayScpiDelegates
		{
			private readonly IDataDictionary m_data;
			private readonly string m_nameString;

			public ScpiNodeUtility.ListCommandDelegate CommandDelegate;

			public ScpiNodeUtility.ListQueryDelegate QueryDelegate;

			public BooleanParameterArrayScpiDelegates(IDataDictionary data, string nameString)
			{
				m_data = data;
				m_nameString = nameString;
				CommandDelegate = BoolStateCommand;
				QueryDelegate = BoolStateQuery;
			}

			#region Boolean State Scpi Delegates

			private void BoolStateCommand(ListValue values)
			{
				var array = m_data.SafeGet<IBooleanParameterArray>(m_nameString);
				// Only as many elements as both the list and the array hold are written: three
				// values sent to a five-element array set elements 0 to 2 and leave 3 and 4
				// unchanged, and extra values are ignored.
				int maxIndex = Math.Min(values.Length, array.Size);
				for (int arrayIndex = 0; arrayIndex < maxIndex; arrayIndex++)
				{
					var commandValue = values[arrayIndex];
					((IParameter<bool>)array[arrayIndex]).Value = (bool)commandValue;
				}
			}
			/// <summary>
			/// Returns every element of the array in index order, whatever its size.
			/// </summary>
			private ListValue BoolStateQuery(ListValue values)
			{
				var array = m_data.SafeGet<IBooleanParameterArray>(m_nameString);
				var stateValues = new bool[array.Size];
				for (int arrayIndex = 0; arrayIndex < stateValues.Length; arrayIndex++)
				{
					stateValues[arrayIndex] = ((IParameter<bool>)array[arrayIndex]).Value;

				}
				return new ListValue(stateValues);
			}

			#endregion
		}

		/// <summary>
		/// Copies the carrier setup from the Modulation Analysis measurement into this one. It
		/// silently does nothing when the parent dictionary is missing or has no "Modulation
		/// Analysis" entry.
		/// </summary>
		public void OnCopyFromEvm()
		{
			if (!(DataDictionary.Parent is DataDictionary mainDd))
				return;
			if (!mainDd.Contains("Modulation Analysis"))
				return;
			// Only the currently active carriers are copied, using the count read from this
			// measurement before the loop.
			var numComponentCarriers = DataDictionary.SafeGet<IIntParameter>("NumComponentCarriers").Value;
			var modAnalysisDataDictionary = mainDd["Modulation Analysis"] as DataDictionary;
			if (modAnalysisDataDictionary != null)
			{
				// Resolution is deferred while many values change and then run once as Absolute at
				// the end, so dependent parameters see the full copied state rather than each
				// single change.
				_dependencyResolver.DeferResolve();
				DataDictionary.SafeGet<IEnumParameter>("Auto Range For CC").Value = modAnalysisDataDictionary.SafeGet<IEnumParameter>("Auto Range For CC").Value;
				for (int carrierIndex = 0; carrierIndex < numComponentCarriers; carrierIndex++)
				{
					var modAnalysisDataDictionaryEachCarrier = modAnalysisDataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[carrierIndex]);
					// Collection 4 from the source carrier is read, its resource allocations are
					// recalled into the target carrier, and the whole collection is then applied
					// to the target dictionary.
					var table = modAnalysisDataDictionaryEachCarrier.GetDataCollection(4);
					var cevmCarrierDictionary = DataDictionary.SafeGet<DataDictionary>(LteAdvCevmNameStrings.LteAdvParamSet[carrierIndex]);
					// HOM allocations are recalled only when the parent application is named
					// "LTEADVTDD".
					bool recallHom = (ParentApplication.Name == "LTEADVTDD" ? true : false);
					//Using resource types copy from EVM
					LteEvmRbStateRecall.RecallAllocations(table, cevmCarrierDictionary, recallHom);
					cevmCarrierDictionary.SetDataCollection(table);
				}
				DependencyResolver.Resolve(DependencyResolveType.Absolute);
			}
		}

		#endregion Initialize

		#region PrepareResources

		/// <summary>
		/// Caches the progress parameter that OnSetup, OnProcessResults and OnMacProgressChanged
		/// write.
		/// </summary>
		private void GetObjectReference()
		{
			_progressPercentage = DataDictionary.SafeGet<IDoubleParameter>("ProgressPercentage");
		}

		/// <summary>
		/// On platforms with hardware acceleration, it watches MeasMethod and link type so that a
		/// change marks the image for reload. Elsewhere it locks MeasMethod to NORMAL, excludes it
		/// from save/recall and disables it, so the FAST path can't be selected.
		/// </summary>
		private void SetInitialConditionOfHardbop()
		{
			// Hardbop is available only when HW acceleration is available (in other words, when APS projects are in stallNode)
			// Currently, Hardbop is supported by LTE fast measurement method.
			IEnumParameter sMeasMethodDataObj = DataDictionary.SafeGet<IEnumParameter>("MeasMethod");
			IEnumParameter sLinkTypeDataObj = DataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
			if (PlatformUtils.IsHwAccelerationAvailable(DataDictionary.SafeGet<Hashtable>("PlatformDatabase")))
			{
				EventHandler MeasMethod_ValueChanged = OnMeasMethod_ValueChanged;
				EventHandler LinkType_ValueChanged = OnLinkType_ValueChanged;

				EventsManager.Add(sMeasMethodDataObj, MeasMethod_ValueChanged);
				EventsManager.Add(sLinkTypeDataObj, LinkType_ValueChanged);

				// FPGA image list map
				InitHardbopFPGAImage();
			}
			else
			{
				sMeasMethodDataObj.Value = MeasMethodType.NORMAL;
				sMeasMethodDataObj.SaveRecallType = SaveRecallType.None;
				sMeasMethodDataObj.Enabled = false;
			}
		}
		#region CreateSamManager

		// SAM Formula: Create physical MeasInfo instances and set immediates to add 'data dependency'
		private void CreateSamManager()
		{
			// The SCPI command table is built on this SAM manager, so both are created together.
			this.SAMManager = new LteAdvSAMManager(DataDictionary);
			this.ParameterSCPICommandTable = new ParameterSCPICommandTable(this.SAMManager);

			// Builds the result categories enabled by the two named boolean arrays; the same array
			// instance is kept in _rowDefs and exposed as RowDefinitions.
			_rowDefs = _resultHelper.CreateResultCategories("SammGeneralCategoryEnable", "SammGeneralMeasEnable");
			RowDefinitions = _rowDefs;

		}

		private void InitSamManager()  // InitializeSamManager
		{
			// Only the first category is registered with SAM; each of its item definitions becomes
			// one MeasurementInfo carrying its category and item enable flags.
			var measCategory = ((MeasurementCategory)_rowDefs[0]);

			foreach (MeasurementInfoItemDefinition measurementInfoItemDefinition in measCategory.Items)
			{
				var measurementInfo = new MeasurementInfo(
					measurementInfoItemDefinition.CategoryName,
					measurementInfoItemDefinition.Name)
				{
					CategoryEnableData = measCategory.EnableData,
					MeasEnableData = measurementInfoItemDefinition.EnableData,
					Appendix = measurementInfoItemDefinition.Appendix
				};
				this.SAMManager.AddMeasInfo(measurementInfo);

			}
		}

		#endregion

		/// <summary>
		/// True when the parent application's current measurement is this instance.
		/// </summary>
		public bool IsCurrentMeas
		{
			get { return ParentApplication.CurrentMeasurement == this; }
		}
		/// <summary>
		/// Creates one parameter dictionary per possible carrier, from index 0 up to MaxCarrierNum
		/// - 1, in ascending order as the note below requires. It then builds the parameter-set
		/// SCPI command list from the factories' extenders.
		/// </summary>
		protected  virtual void InitializeFormatParamSets()

		{
			LteCevmSetupStateFactory m_cevmSetupStateFactory = null;
			LteCevmBerSetupStateFactory m_cevmBerSetupStateFactory = null;
			TddLteCevmSetupStateFactory tddCevmSetupStateFactory = null;
			// With MaxCarrierNum of 4, carrierIdx is "3" and the prefix becomes
			// "CEVM[:CCARrier<0,3>]", a zero-based suffix from 0 to 3 that GetScpiNode later
			// parses.
			var carrierIdx = (LteAdvEntireCarrierInfo.MaxCarrierNum - 1).ToString();
			bool bAvailableForAll = LteAdvEvmParamsChecker.IsLteAdvLicensed(IsTdd);
			bool bAvailableForHom = LteAdvEvmParamsChecker.IsLteEhancedBLicensed(IsTdd);
			bool bAvailableForNbMTC = LteAdvEvmParamsChecker.IsNBIoT_eMTCLicensed(IsTdd);
			var scpiNodeCdfForCcPrefix = "CEVM" + "[:CCARrier<0," + carrierIdx + ">]";
			// NBIoT States
			NBIoTEvmSetupStateFactory nbIoTSetupStateFactory = null;
			// NB-IoT commands sit one level below the carrier node, under ":NIOT".
			var scpiNodeNBiotCdfForCcPrefix = "CEVM" + "[:CCARrier<0," + carrierIdx + ">]" + ":" + "NIOT";

			// Setup param set initialization
			// NOTE: The initialize should be order of CCIndex 0 -> 1 -> 2 -> 3.
			// If this order is changed, limitation of Carrier Alloc(maximum upper limit of SCPI) may not work correctly.
			var localSetup = new LteCevmSetupStateFactorySettings()
			{
				IncludeBandWidth = false,
				EnableMcFilter = false,
				EnableSlotAnalysisBoundary = false,
				IsPucchExtFormatEnabled = true,
				IncludePuschDecodeType = true,
				IncludeDecodeRnti = true,
				IncludeDecodeDciFormat = true,
				MaxMeasTimeInSlots = 40, // 2 frames
				MaxMeasOffsetInSlots = 39,
				IncludeHOM = bAvailableForAll,
				IncludeeMtc = bAvailableForNbMTC,
			};

			// Parameter collections of Modulation Analysis
			IEnumParameterArray modAnalysisDemodLteBw = DataDictionary.SafeGet<IEnumParameterArray>("ModeDemodLTEBW");
			// These two arrays are fetched only for TDD; in FDD they stay null and are never
			// indexed.
			IEnumParameterArray demodLTEUlDlAlloc = null;
			IEnumParameterArray demodLTEDwGPUpLenConfig = null;
			string duplexMode = "FDD";
			if (IsTdd)
			{
				//collection of 8 TDD states on 5 CevmLtePsets
				demodLTEUlDlAlloc = DataDictionary.SafeGet<IEnumParameterArray>("ModeUlDlAlloc");
				demodLTEDwGPUpLenConfig = DataDictionary.SafeGet<IEnumParameterArray>("ModeDwGPUpLenConfig");
				duplexMode = "TDD";
			}

			// States are inserted in the order of carrier index
			for (int carrierIndex = 0; carrierIndex < LteAdvEntireCarrierInfo.MaxCarrierNum; carrierIndex++)
			{
				// Each carrier dictionary is parented to the measurement's dictionary and added to
				// it only at the end of its iteration, under its own name.
				var dic = new DataDictionary(LteAdvCevmNameStrings.LteAdvParamSet[carrierIndex]);
				dic.Parent = DataDictionary;

				// Setup param set initialization
				m_cevmSetupStateFactory =
					new LteCevmSetupStateFactory(dic, scpiNodeCdfForCcPrefix, true, localSetup, false);
				// ENH_4569: default to disabled multi carrier, i.e. use multicarrier filter
				m_cevmSetupStateFactory.MultiCarrierFilter.DefaultValue = (carrierIndex != (int)LteAdvComponentCarrier.PCC);
				m_cevmSetupStateFactory.MultiCarrierFilter.Value = (carrierIndex != (int)LteAdvComponentCarrier.PCC);
				DataCollector.Collect(m_cevmSetupStateFactory, dic, false, ScpiExtender);

				// Create inline result state factory because LTE CEVM has unique results like BER.
				m_cevmBerSetupStateFactory =
				new LteCevmBerSetupStateFactory(dic, scpiNodeCdfForCcPrefix, ResultHelper);
				DataCollector.Collect(m_cevmBerSetupStateFactory, dic, false, ScpiExtender);

				// Copy RE boundary items from Mod Analysis. See ENH_1032_Transient_Analysis_to_LTE-Adv_EVM
				dic.Add("DemodLTEBW", modAnalysisDemodLteBw[carrierIndex]);

				// Each carrier gets a name parameter whose default looks like "LTE-A FDD CC 0",
				// with a PSET:NAME command and query under the carrier prefix.
				AddFormatParamNameToDic(dic,
					m_cevmSetupStateFactory.ScpiExtender,
					"LteAdvParamSetName",
					"LTE-A " + duplexMode + " CC " + carrierIndex,
					"Parameter Set Name",
					"[:SENSe]:" + scpiNodeCdfForCcPrefix + ":PSET:NAME");
				// TDD state
				if (IsTdd)
				{
					tddCevmSetupStateFactory =
						new TddLteCevmSetupStateFactory(scpiNodeCdfForCcPrefix, true, this, false);
					DataCollector.Collect(tddCevmSetupStateFactory, dic, false, ScpiExtender);

					dic.Add("DemodLTEUlDlAllocation", demodLTEUlDlAlloc[carrierIndex]);
					dic.Add("DemodLTEDwGPUpLengthConfig", demodLTEDwGPUpLenConfig[carrierIndex]);
				}

				// Without the HOM license, the DL sync slot parameter loses its SCPI binding; the
				// parameter itself stays in the dictionary.
				if (!bAvailableForHom)
				{
					IIntParameter carrierSlotNumObj = dic.SafeGet<IIntParameter>("DemodLTEDlSyncSlot");
					m_cevmSetupStateFactory.ScpiExtender.ScpiTable.Remove(carrierSlotNumObj);
				}

				// Without the LTE-Advanced license, the PDSCH IQ reference mode loses its SCPI
				// binding in the same way.
				if (!bAvailableForAll)
				{
					// Manually remote scpi of PdschIqRefGen State
					IEnumParameter PdschIqRefGenModeObj = dic.SafeGet<IEnumParameter>("DemodLTEPdschIqRefGenMode");
					m_cevmSetupStateFactory.ScpiExtender.ScpiTable.Remove(PdschIqRefGenModeObj);
				}

				//NBIoT States
				nbIoTSetupStateFactory = new NBIoTEvmSetupStateFactory(dic, scpiNodeNBiotCdfForCcPrefix, bAvailableForNbMTC);
				DataCollector.Collect(nbIoTSetupStateFactory, dic, false, ScpiExtender);
				// The dictionary is added only after all factories have filled it, so lookups by
				// carrier name find a complete set.
				DataDictionary.Add(dic.Name, dic);
			}

			// The command list uses the extenders of the factories from the last loop pass. TDD
			// adds the TDD extender, and the NB-IoT extender is added only in FDD when the
			// NB-IoT/eMTC license is present.
			ParameterSetScpi = new LteAdvParameterSetScpi((LteAdvSAMManager)this.SAMManager, IsTdd, "CEVM", bAvailableForNbMTC);
			ParameterSetScpi.Initialize(DataDictionary, true);
			if (IsTdd)
			{
				ParameterSetScpi.CreateCommandList(new ScpiExtender[]
				{
						m_cevmSetupStateFactory.ScpiExtender,
						m_cevmBerSetupStateFactory.ScpiExtender,
						tddCevmSetupStateFactory.ScpiExtender,
				});
			}
			else if (!bAvailableForNbMTC)
			{
				ParameterSetScpi.CreateCommandList(new ScpiExtender[]
				{
						m_cevmSetupStateFactory.ScpiExtender,
						m_cevmBerSetupStateFactory.ScpiExtender,
				});
			}
			else
			{
				ParameterSetScpi.CreateCommandList(new ScpiExtender[]
				{
						m_cevmSetupStateFactory.ScpiExtender,
						m_cevmBerSetupStateFactory.ScpiExtender,
						nbIoTSetupStateFactory.ScpiExtender,
				});
			}
		}
		/// <summary>
		/// Hook for derived measurements; the base adds no serializers.
		/// </summary>
		protected virtual void InitializeSerializers()
		{ }
		#endregion

		#region Resolve dependency (enable, range, value)

		/// <summary>
		/// Registers every dependency rule for this measurement and then initializes the resolver.
		/// Rules are added in a set order: shared signal path first, then carrier-wide settings,
		/// then per-carrier rules, then the abort-and-restart rules that list the earlier rule
		/// names.
		/// </summary>
		private void InitializeDependencyResolver()
		{
			// The resolver shares the data object's sync root, so resolution and other code that
			// locks DataObject.SyncRoot run one at a time.
			_dependencyResolver.StateLock = DataObject.SyncRoot;

			// External trigger
			TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, true, true, true, true);


			// Span and tuned center frequency come from these two parameters; the attenuator,
			// band-zero and low-band switch rules are keyed to them.
			var bwParam = DataDictionary.SafeGet<IFrequencyParameter>("LteAdvRFBW");
			var cfParam = DataDictionary.SafeGet<IFrequencyParameter>("LteAdvRFBWCenterFrequency");

			//ADS_DepRes_SA_CEVM_INST_SPAN
			_dependencyResolver.Add(new PureSuperiorSpanDepInfo(bwParam));
			//ADS_DepRes_SA_CEVM_INST_TUNEDCENTERFREQ
			_dependencyResolver.Add(new PureSuperiorCenterFrequencyDepInfo(cfParam));

			// SignalPath
			AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver,
				cfParam,
				bwParam,
				DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"),
				new[] { typeof(PureSuperiorCenterFrequencyDepInfo), typeof(PureSuperiorSpanDepInfo), typeof(InternalPreampOnOffDepInfo) },
				new[] { typeof(PureSuperiorCenterFrequencyDepInfo), typeof(PureSuperiorSpanDepInfo), typeof(ElecAttenOnDepInfo) });

			AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver,
				cfParam,
				bwParam);

			AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);

			// Front-end gain rules are added only on hardware that reports front-end gain.
			if (IoUtils.FeGainAvailable())
			{
				FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);
				FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, DependencyResolver, this);
			}

			_dependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
			_dependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
			_dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, cfParam, bwParam, new[] { typeof(PureSuperiorCenterFrequencyDepInfo), typeof(PureSuperiorSpanDepInfo) }));
			// MicrowavePath
			MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true/*IsSideRadioDeviceInstrument*/, true/*IsMMEnabled*/,
				new LowBandSwitchBypassDepInfo(DataDictionary, cfParam, new[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(PureSuperiorCenterFrequencyDepInfo), }));

			// BBIQ and Range
			BBIQRangeParamFactory.AddBbiqRangeDepInfos(DataDictionary, _dependencyResolver);
			BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(DataDictionary, _dependencyResolver, this);

			// External Gain
			_dependencyResolver.Add(new ExtGainBtsDepInfo(DataDictionary));
			_dependencyResolver.Add(new ExtGainMsDepInfo(DataDictionary));
			_dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, true,
				new[] { typeof(ExtGainBtsDepInfo), typeof(ExtGainMsDepInfo) }));

			//Reference Oscillator Parameters
			DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
			DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));

			// DemodLTEBW array DR
			DependencyResolver.Add(new ModeDemodLteBwArrayDepInfo(DataDictionary, _resultHelper, this, true));

			// NB IOT
			DependencyResolver.Add(new NBIoTSammGeneralMeasEnableDepInfo(DataDictionary, _resultHelper, "NBIoTSammGeneralMeasEnable"));
			// Misc wideband under LTE CEVM
			_dependencyResolver.Add(new AutoRangeForCCDepInfo(DataDictionary));
			_dependencyResolver.Add(new AverageNumberDepInfo(DataDictionary));
			_dependencyResolver.Add(new LteAdvEvmCommon.AverageStateDepInfo(DataDictionary));
			_dependencyResolver.Add(new MirrorSpectrumArrayDepInfo(DataDictionary));
			_dependencyResolver.Add(new LinkTypeDepInfo(DataDictionary));
			_dependencyResolver.Add(new MultiCarrierArrayDepInfo(DataDictionary));
			_dependencyResolver.Add(new NumberOfComponentCarriersDepInfo(DataDictionary));
			// MMO
			_dependencyResolver.Add(new EMTCAnalysisDepInfo(DataDictionary));//S01-77
			_dependencyResolver.Add(new ModeOfOperationsDepInfo(DataDictionary));
			// CC to apply SCPI commands
			_dependencyResolver.Add(new SelectedComponentCarrierDepInfo(DataDictionary, "CevmSelectedComponentCarrier"));
			_dependencyResolver.Add(new CopyToCCDepInfo(this, DataDictionary, "CevmCopyToComponentCarrier"));

			_dependencyResolver.Add(new ComponentCarrierFreqOffsetArrayDepInfo(DataDictionary));

			// Output data selection
			_dependencyResolver.Add(new DlResultSelectionArrayDepInfo(DataDictionary, "DlResultSelectionArray"));
			_dependencyResolver.Add(new UlResultSelectionArrayDepInfo(DataDictionary, "UlResultSelectionArray"));

			// SAMM General(DL + UL already selected) DL enable
			_dependencyResolver.Add(new SammGeneralCategoryEnableDepInfo(DataDictionary, "SammGeneralCategoryEnable"));
			_dependencyResolver.Add(new SammGeneralMeasEnableDepInfo(DataDictionary, _resultHelper, "SammGeneralMeasEnable"));
			// SAMM Cross CC
			_dependencyResolver.Add(new CrossCCCategoryEnableDepInfo(DataDictionary, "CrossCarrierCategoryEnable"));
			// Misc result
			_dependencyResolver.Add(new ImportCcSetupParamsDepInfo(DataDictionary));
			_dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "CarrierRefFreq", false));

			// BER rules are bound to the first carrier's dictionary only, matching OnSetup, which
			// enables BER with a single carrier.
			DataDictionary dataCC0 = DataDictionary.SafeGet<DataDictionary>(LteAdvCevmNameStrings.LteAdvParamSet[0]);
			_dependencyResolver.Add(new BerResultSelectionArrayDepInfo(dataCC0, "BerResultSelectionArray"));	// BER results
			_dependencyResolver.Add(new BerEnableDepInfo(dataCC0, "EnableBer"));						// BER results
			_dependencyResolver.Add(new BerDecoderEnableDepInfo(dataCC0, "BerDecoderEnable"));			// BER results
			// Names of the rules whose changes must abort and restart the measurement. The
			// per-carrier set names, MeasMethod, the carrier reference frequency and the
			// interferer and allocation settings are added below, and the list is handed to
			// GeneralAbortAndRestartDepInfo once complete.
			var abortRestartDepProperties = new List<string>() {
				typeof(InternalPreampOnOffDepInfo).Name,
				typeof(InternalPreampBandDepInfo).Name,
				typeof(TriggerRestartDepInfo).Name,
				typeof(MicrowavePathControlDepInfo).Name,
				typeof(ExtGainBtsDepInfo).Name,
				typeof(ExtGainMsDepInfo).Name,
				typeof(AutoRangeForCCDepInfo).Name,
				typeof(AverageNumberDepInfo).Name,
				typeof(AverageStateDepInfo).Name,
				typeof(MultiCarrierArrayDepInfo).Name };

			// Resolve multicarrier active CC
			for (int carrierIndex = 0; carrierIndex < LteAdvEntireCarrierInfo.MaxCarrierNum; carrierIndex++)
			{
				// Rule names get the carrier index appended, e.g. "CevmModeBWDepInfo2", so the
				// names stay unique across carriers.
				string intToStr = carrierIndex.ToString();
				string carrierString = LteAdvCevmNameStrings.LteAdvParamSet[carrierIndex];
				IDataDictionary carrierData = DataDictionary.SafeGet<IDataDictionary>(carrierString);

				// Any change inside a carrier's parameter set is treated as a superior change, and
				// its set name joins the restart list.
				_dependencyResolver.Add(new PureSuperiorDictionaryDepInfo(carrierData, carrierString, null));
				abortRestartDepProperties.Add(carrierString);

				// Span, Res Length, MeasInt, Meas Offset, Analysis Boundary
				DependencyResolver.Add(new InstigationDepInfo(carrierData.SafeGet<IParameter>("DemodLTEBW"), "CevmModeBWDepInfo" + intToStr));
				DependencyResolver.Add(new CevmSpanDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new InstigationDepInfo(carrierData.SafeGet<IParameter>("DemodLTEResLen"), "ResLenInSlotsDepInfo" + intToStr));
				DependencyResolver.Add(new MeasOffsetInSymbolsDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new MeasOffsetInSlotsDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new MeasIntInSymbolsDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new MeasIntInSlotsDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new AnalysisStartBoundaryDepInfo(carrierData, intToStr));

				// UL SCPI commands, user selectable dropdown and calculated parameters
				// U1 PRACH, PUCCH, PUSCH, SRS Active & Array before they are used in Auto resolution
				DependencyResolver.Add(new UlAutoPrachActiveDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new UlAutoExtraPrachActiveDepInfo(carrierData, "DemodLTE_Auto_UL_U1_PUSCH_Active", "UlAutoPuschActiveDepInfo" + intToStr));
				DependencyResolver.Add(new UlAutoExtraPrachActiveDepInfo(carrierData, "DemodLTE_Auto_UL_U1_PUCCH_Active", "UlAutoPucchActiveDepInfo" + intToStr));
				DependencyResolver.Add(new UlAutoExtraPrachActiveDepInfo(carrierData, "DemodLTE_Auto_UL_U1_SRS_Active", "UlAutoSRSActiveDepInfo" + intToStr));
				// UL user PRACH, PUCCH, PUSCH, SRS Active & Array before they are used in Auto resolution
				DependencyResolver.Add(new UlUserPrachActiveArrayDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new UlUserExtraPrachActiveArrayDepInfo(carrierData, "DemodLTE_UL_U_PUSCH_Active_Array", "UlUserPuschActiveArrayDepInfo", intToStr));
				DependencyResolver.Add(new UlUserExtraPrachActiveArrayDepInfo(carrierData, "DemodLTE_UL_U_PUCCH_Active_Array", "UlUserPucchActiveArrayDepInfo", intToStr));
				DependencyResolver.Add(new UlUserExtraPrachActiveArrayDepInfo(carrierData, "DemodLTE_UL_U_SRS_Active_Array", "UlUserSRSActiveArrayDepInfo", intToStr));

				// Multi Carrier Filter
				DependencyResolver.Add(new MultiCarrierFilterDepInfo(this, carrierData, DataDictionary, carrierIndex));

				// Payload PUSCH include array
				DependencyResolver.Add(new PuschIncludeArrayDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new PuschDmrsIncludeArrayDepInfo(carrierData, intToStr));

				DependencyResolver.Add(new InstigationDepInfo(carrierData.SafeGet<IParameter>("DemodLTECellId"), "CellIdDepInfo" + intToStr));
				DependencyResolver.Add(new InstigationDepInfo(carrierData.SafeGet<IParameter>("CellIdModeLocal"), "CellIdModeDepInfo" + intToStr));
				DependencyResolver.Add(new InstigationDepInfo(carrierData.SafeGet<IParameter>("DLSyncType"), "DLSyncTypeDepInfo" + intToStr));
				_dependencyResolver.Add(new NewCellIdModeDepInfo(carrierData, carrierIndex));
				DependencyResolver.Add(new DlPilotPRSTypeDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new HOMEnabledDepInfo(carrierData, intToStr));

				DependencyResolver.Add(new NAnalysisStartBoundaryDepInfo(carrierData, intToStr));

				// UL SCPI commands, user selectable dropdown and calculated parameters
				DependencyResolver.Add(new InstigationDepInfo(carrierData.SafeGet<IParameter>("DemodNBIoT_Auto_UL_U1_RUTones_Type"), "NAutoUlRUTonesTypeDepInfo" + intToStr));
				DependencyResolver.Add(new InstigationDepInfo(carrierData.SafeGet<IParameter>("DemodNBIoT_Auto_UL_U1_SubCar_Spacing"), "NAutoUlSubCarrierSpacingDepInfo" + intToStr));
				DependencyResolver.Add(new NAutoPuschSubCarOffsetDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new NAutoPuschSubCarIndFieldDepInfo(carrierData, intToStr));

				DependencyResolver.Add(new NUlRUTonesTypeArrayDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new NUlSubCarSpacingArrayDepInfo(carrierData, intToStr));

				DependencyResolver.Add(new NPuschSubCarOffsetArrayDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new NPuschSubCarIndFieldArrayDepInfo(carrierData, intToStr));

				DependencyResolver.Add(new InstigationDepInfo(carrierData.SafeGet<IParameter>("DemodNBIoT_Auto_UL_U1_Pusch_BaseSeq_State"), "NAutoPuschBaseSeqStateDepInfo" + intToStr));
				DependencyResolver.Add(new InstigationDepInfo(carrierData.SafeGet<IParameter>("DemodNBIoT_Auto_UL_U1_CellID"), "NAutoUlCellIdDepInfo" + intToStr));
				DependencyResolver.Add(new NAutoPuschBaseSeqIndexDepInfo(carrierData, intToStr));

				DependencyResolver.Add(new NUlUserCellIdArrayDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new NPuschBaseSeqStateArrayDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new NPuschBaseSeqIndexArrayDepInfo(carrierData, intToStr));

				// UL Format and T1 modulation type
				DependencyResolver.Add(new InstigationDepInfo(carrierData.SafeGet<IParameter>("DemodNBIoT_Auto_UL_U1_Pusch_Format"), "NAutoPuschFormatDepInfo" + intToStr));
				DependencyResolver.Add(new NAutoPuschT1ModTypeDepInfo(carrierData, intToStr));

				DependencyResolver.Add(new NPuschFormatArrayDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new NPuschT1ModTypeArrayDepInfo(carrierData, intToStr));

				// UL T1 PRB Count
				DependencyResolver.Add(new NAutoPuschT1RUCountDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new NPuschT1RUCountArrayDepInfo(carrierData, intToStr));

				// UL calculate no of total payload and FT channels per subframe
				DependencyResolver.Add(new NChanTypePerSubframeArrayDepInfo(carrierData, intToStr));

				// UL calcualate reference CC-pucch
				DependencyResolver.Add(new NReferenceCCDepInfo(DataDictionary, carrierData, intToStr));
				DependencyResolver.Add(new NRBOffsetInCCDepInfo(DataDictionary, carrierData, intToStr));

				// UL calcualate NB-IoT UE CarrierFrequencyOffset
				DependencyResolver.Add(new NCarrierFreqOffsetAutoCalcDepInfo(carrierData, intToStr));

				// UL calculate NB-IoT synchronization
				DependencyResolver.Add(new NPrachActiveDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new NAutoPuschActiveDepInfoDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new NPuschActiveArrayDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new NUlSyncTypeDepInfo(carrierData, intToStr));

				// UL calcuate PRACH maximum subcarriers
				DependencyResolver.Add(new NPrachNumSubcarriersDepInfo(carrierData, intToStr));
				DependencyResolver.Add(new NPrachSubcarrierOffsetDepInfo(carrierData, intToStr));
			}

			// Standard Preset
			DependencyResolver.Add(new PresetToStandardCevmDepInfo(this));

			// Synchronize measurement method with Modulation Analysis
			_dependencyResolver.Add(new InstigationDepInfo(DataDictionary.SafeGet<IParameter>("MeasMethod"), "MeasMethodDepInfo"));
			// MeasMethod and CarrierRefFreq changes restart the measurement as well.
			abortRestartDepProperties.Add("MeasMethodDepInfo"); // ENH_7309
			abortRestartDepProperties.Add("CarrierRefFreq"); // ENH_15717
			// TDD adds one more restart rule that FDD does not have.
			if (IsTdd)
			{
				_dependencyResolver.Add(new CevmAbortRestartForTddDepInfo(this, DataDictionary));
			}

			// Interferer parameters
			_dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "InterferenceRegion", false));
			_dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "InterferenceFreqOffset", false));
			_dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "InterferenceSpan", false));
			_dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "InterferenceOffsetSide", false));

			// Restart the meas when the latest 'Measure carrier' is changed
			_dependencyResolver.Add(new PureSuperiorArrayDepInfo(DataDictionary, "MeasureCarrier"));

			// Restart Meas when the latest 'BreakSetting' is changed
			_dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "AllocationBreakPoint", false));

			// Restart Meas when the latest 'CarrierAllocation Limit' is changed
			_dependencyResolver.Add(new PureSuperiorDepInfo(DataDictionary, "CarrierAllocation", false));

			// History of abortRestartDepProperties
			abortRestartDepProperties.Add("InterferencePwrPresent");
			abortRestartDepProperties.Add("InterferenceFreqOffset");
			abortRestartDepProperties.Add("InterferenceSpan");
			abortRestartDepProperties.Add("InterferenceOffsetSide");
			abortRestartDepProperties.Add("InterferenceRegion");
			abortRestartDepProperties.Add("MeasureCarrier");
			abortRestartDepProperties.Add("AllocationBreakPoint");
			abortRestartDepProperties.Add("CarrierAllocation");

			// Added after every name is in the list, because ToArray takes a snapshot at this
			// point.
			_dependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, abortRestartDepProperties.ToArray()));
			_dependencyResolver.Add(new CevmAbortRestartDepInfo(this, DataDictionary));

			// Correction amplitude - POP is out of this version
			AmplitudeCorrectionUtilities.AddDepInfos(MeasConfig, this, _dependencyResolver);

			// SCPI and SAM Manager Settings
			IEnumParameter viewSelectData = DataDictionary[SAMParameterNameString.ViewSelect] as IEnumParameter;

			// The view switch rule maps the four ViewSelect values to the named views in the table
			// below; Init then prepares the resolver with all rules in place.
			DependencyResolver.Add(new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>(SAMParameterNameString.ViewSelect), "ScpiViewSwitchDepInfo"));
			var viewNameTable = new Dictionary<Enum, string>();
			viewNameTable.Add(ViewSelect.Parameter, "Parameter List");
			viewNameTable.Add(ViewSelect.RESULT, "Result Metrics");
			viewNameTable.Add(ViewSelect.RFENVELOPE, "RF Envelope");
			viewNameTable.Add(ViewSelect.SUMMARY, "Measurement List");
			_dependencyResolver.Add(new WpfSimpleViewSwitchDepInfo(DataDictionary, new[] { "ScpiViewSwitchDepInfo" }) { Measinfo = this.MeasurementInfo, ViewSwitchDataKey = SAMParameterNameString.ViewSelect, ViewNameTable = viewNameTable });
			// Init runs last so that every rule above is registered before the resolver is
			// prepared.
			_dependencyResolver.Init();
		}

		#endregion

		/// <summary>
		/// Adds this measurement's SCPI nodes: diagnostic store commands, base nodes, DL and UL
		/// result selection arrays each with an ALL switch, the CALC result name query, an optional
		/// BER selection, and the parameter-set commands.
		/// </summary>
		public override void AddScpi(ScpiTree theTree)
		{
			// Exposed to external - Moved to MeasurementBase
			StoreBebopInfo.AddDiagStoreBebopCommands(theTree, ScpiName, null, null,
				null, StoreBebopAdhXml);

			base.AddScpi(theTree);
            // The carrier suffix range is built the same way as in InitializeFormatParamSets, so
            // GetScpiNode finds or creates a CCARrier node with a matching suffix instead of
            // throwing.
            var carrierIdx = (LteAdvEntireCarrierInfo.MaxCarrierNum - 1).ToString();

			string scpiNodeCdfPrefix = "[:SENSe]:" + "CEVM" +  "[:CCARrier<0," + carrierIdx + ">]";

			#region DL:RESult:ALL

			// Finds or creates the DLINk node under the carrier prefix; the array node is then
			// added below it.
			var scpiCdfTreeRoot =
				ParameterSetScpiBase.GetScpiNode(
					theTree.Root,
					scpiNodeCdfPrefix + ":DLINk",
					null);

			// The DL selection array is also registered with SAM under its display name.
			var dlRes = CreateBoolArrayScpiNode(
				"RESult",
				"DlResultSelectionArray",
				scpiNodeCdfPrefix + ":DLINk" + ":RESult",
				"DL Result Output Selection",
				true, DataDictionary);

			scpiCdfTreeRoot.AddChild(dlRes);     // Add into Scpi tree

			// [:SENse]:{CEVM}[:CCARrier<0,{n}>]:DLINk:RESult:ALL {ON | OFF | 1 | 0}

			var allT = new BooleanDataElement(true);
			var allBoolParameter = new BoolParameter(allT);

			// Sets the ALL flag and every element of the selection array to the same value, so a
			// later per-element query matches the ALL state.
			Action<bool> setAllToOn = bVal =>
			{
				{
					DataDictionary.SafeGet<IBooleanParameter>("DlResultSelectionAll").Value = bVal;
					var array = DataDictionary.SafeGet<IBooleanParameterArray>("DlResultSelectionArray");
					foreach (IBooleanParameter element in array)
					{
						element.Value = bVal;
					}
				}
			};
			// The command and the query each get their own data element, so a command argument
			// does not change what the query returns.
			var commandAction = new CommandUIAction(setAllToOn, null, allT);
			var toAllOnCommand = new ScpiCommand(new[] { allBoolParameter }, commandAction);

			var allD = new BooleanDataElement(true);
			var allBoolQueryParam = new BoolParameter(allD);

			// ALL returns the stored flag, not a check of the elements; after one element is
			// changed on its own, ALL can still report the last value sent.
			Func<bool> queryAll = () =>
			{
				return DataDictionary.SafeGet<IBooleanParameter>("DlResultSelectionAll").Value;
			};
			var queryAction = new QueryUIAction(queryAll, allD, null);
			var toAllOnQuery = new ScpiQuery(null, queryAction, allBoolQueryParam);

			// The ALL node hangs under the RESult array node, giving the DLINk:RESult:ALL path
			// shown above.
			dlRes.AddChild(new ScpiNode("ALL", toAllOnCommand, toAllOnQuery));
			#endregion

			#region UL:RESult:ALL

			// Same construction as the DL block, bound to the uplink selection flag and array.
			var scpiCdfTreeRootUl =
				ParameterSetScpiBase.GetScpiNode(
					theTree.Root,
					scpiNodeCdfPrefix + ":ULINk",
					null);

			var ulRes = CreateBoolArrayScpiNode(
				"RESult",
				"UlResultSelectionArray",
				scpiNodeCdfPrefix + ":ULINk" + ":RESult",
				"Uplink Result Output Selection",
				true, DataDictionary);

			scpiCdfTreeRootUl.AddChild(ulRes);    // Add into Scpi tree

			// [:SENse]:{CEVM}[:CCARrier<0,{n}>]:ULINk:RESult:ALL {ON | OFF | 1 | 0}

			allT = new BooleanDataElement(true);
			allBoolParameter = new BoolParameter(allT);

			setAllToOn = bVal =>
			{
				{
					DataDictionary.SafeGet<IBooleanParameter>("UlResultSelectionAll").Value = bVal;
					var array = DataDictionary.SafeGet<IBooleanParameterArray>("UlResultSelectionArray");
					foreach (IBooleanParameter element in array)
					{
						element.Value = bVal;
					}
				}
			};
			commandAction = new CommandUIAction(setAllToOn, null, allT);
			toAllOnCommand = new ScpiCommand(new[] { allBoolParameter }, commandAction);

			allD = new BooleanDataElement(true);
			allBoolQueryParam = new BoolParameter(allD);

			queryAll = () =>
			{
				return DataDictionary.SafeGet<IBooleanParameter>("UlResultSelectionAll").Value;
			};
			queryAction = new QueryUIAction(queryAll, allD, null);
			toAllOnQuery = new ScpiQuery(null, queryAction, allBoolQueryParam);

			ulRes.AddChild(new ScpiNode("ALL", toAllOnCommand, toAllOnQuery));
			#endregion

			// Manually add CALC:NAMes query (CDF does not allow a semi-colon in scpi mnemonic) - ENH_12274 add value and item
			// This is :CALCulate:MEASurement{n}:CONTrol... that are not from CDF
			var scpiNode = GetScpiNode(theTree.Root, ":CALCulate:CEVM:RESult");
			// The NAMes query returns a string built at query time by MeasurementItemQuery.
			Keysight.Ccl.Api.UI.Scpi.StringParameter measurementItemQueryParameter = new Keysight.Ccl.Api.UI.Scpi.StringParameter(new StringDataElement(string.Empty));
			StringDataElement measurementItemQueryDataElement = measurementItemQueryParameter.DataElement;
			var resultStringQueryAction = new QueryUIAction(new StringResultQueryDelegate(MeasurementItemQuery), measurementItemQueryDataElement);
			AddNode(scpiNode, "NAMes", null, resultStringQueryAction, measurementItemQueryParameter, true);

			// BER
			var paramSet = DataDictionary[LteAdvCevmNameStrings.LteAdvParamSet[0]] as DataDictionary;

			// BER selection nodes are added only if EnableBer on the first carrier is enabled when
			// the tree is built; a later change does not add or remove them.
			var berEnable = paramSet.SafeGet<IBooleanParameter>("EnableBer");
			if (berEnable.Enabled)
			{
				var scpiCdfTreeRootUlBer =
					ParameterSetScpiBase.GetScpiNode(
						theTree.Root,
						scpiNodeCdfPrefix + ":ULINk:BERate",
						null);

				var ulBerSelection = CreateBoolArrayScpiNode(
					"RESult",
					"BerResultSelectionArray",
					scpiNodeCdfPrefix + ":ULINk:BERate" + ":RESult",
					"BER Result Output Selection",
					berEnable.Enabled, paramSet);

				scpiCdfTreeRootUlBer.AddChild(ulBerSelection);     // Add into Scpi tree
			}
			ParameterSetScpi.AddScpi(theTree);
			// The parameter-set SCPI object is dropped once its commands are in the tree.
			ParameterSetScpi = null;
		}

		/// <summary>
		/// Gets a list of available result items.
		/// </summary>
		/// <remarks>
		/// If there is no available resultm empty string is returned.
		/// Otherwise, result item names are separated with comma
		/// (e.g. EVM,IQ Offset,dB MER).
		/// </remarks>
		/// <returns>A string includes available result items.</returns>
		private string MeasurementItemQuery()
		{
			// Builds the list under the SAM UI lock so the item list and its enable flags are not
			// changed while they are read.
			var names = new StringBuilder();
			lock (this.SAMManager.UIUpdateSyncRoot)
			{
				// An item is listed only when both its category flag and its own flag are on; e.g.
				// enabled items EVM and IQ Offset give "EVM,IQ Offset," before the trailing comma
				// is trimmed.
				for (int index = 0; index < this.SAMManager.MeasurementInfoList.Count; index++)
				{
					var info = (MeasurementInfo)this.SAMManager.MeasurementInfoList[index];
					if (info.CategoryEnableData.Value && info.MeasEnableData.Value)
					{
						names.Append(info.MeasName);
						names.Append(",");
					}
				}
			}
			// Removes the trailing comma; with no items enabled the builder is empty and an empty
			// string is returned.
			if (names.Length > 1)
			{
				names.Remove(names.Length - 1, 1);
			}
			return names.ToString();
		}

		/// <summary>
		/// Builds a list-valued SCPI node over a named boolean array in the given dictionary,
		/// optionally also registering the same callbacks with SAM under viewName and scpiMnemonic.
		/// </summary>
		protected ScpiNode CreateBoolArrayScpiNode(
			string nodeName,
			string nameString,
			string scpiMnemonic,
			string viewName,
			bool addSamManager,
			IDataDictionary data)
		{
			// One delegate pair is shared by the SCPI node and the SAM entry, so both read and
			// write the same array.
			var arrayDelegates = new BooleanParameterArrayScpiDelegates(data, nameString);

			var dummyDataElement = new ListDataElement(new QueryParameterValue[0]);
			// A one-element list is enough for the range check the comment names; the real values
			// come from the array at call time.
			var dummyValue = new ListDataElement(new[] { true }); // Min and Max value is used for MinMaxRange() in Action Registrator.

			var commandAction = new CommandUIAction(arrayDelegates.CommandDelegate, null, dummyValue);
			var queryAction = new QueryUIAction(arrayDelegates.QueryDelegate, dummyValue, dummyDataElement);

			// SAM gets a fresh enable flag and the array itself as its range source.
			if (addSamManager)
			{
				var enableState = new BooleanParameter();
				var rangeArray = data.SafeGet<IBooleanParameterArray>(nameString);
				SAMManager.AddNonDataObjectScpi(viewName, scpiMnemonic, arrayDelegates.CommandDelegate,
					arrayDelegates.QueryDelegate, new object[] { new ListValue(new[] { true }) },
					new object[] { new ListValue(new[] { true }) }, enableState, rangeArray);
			}

			return CreateBoolScpiNode(nodeName, commandAction, queryAction, dummyValue);
		}

		/// <summary>
		/// Command and query share one list parameter that accepts ASCII boolean lists only, with
		/// block input off, and answers in ASCII.
		/// </summary>
		protected ScpiNode CreateBoolScpiNode(
			string nodeName,
			CommandUIAction commandUIAction,
			QueryUIAction queryUIAction,
			ListDataElement dummyDataElement)
		{
			var boolDataElement = new BooleanDataElement(true);
			var boolParam = new BoolParameter(boolDataElement);
			var inputListParam = new ListParameter(dummyDataElement)
			{
				EnableAsciiListInput = true,
				EnableBlockInput = false,
				InputParameter = boolParam,
				OutputFormat = ListResponseFormat.Ascii,
				OutputParameter = boolParam
			};
			var command = new ScpiCommand(new ScpiParameter[] { inputListParam }, commandUIAction);
			var query = new ScpiQuery(null, queryUIAction, inputListParam);
			return new ScpiNode(nodeName, command, query);
		}

		/// <summary>
		/// Adds one child node under rootNode at the given path, creating missing parent nodes.
		/// Brackets are dropped for the lookup; a trailing "]" marks the last level as optional,
		/// e.g. "CALC:[NAMes]" adds a child named "[NAMes]".
		/// </summary>
		public static void AddNode(ScpiNode rootNode, string mnemonic, CommandUIAction commandAction,
	QueryUIAction queryAction, ScpiParameter scpiParameter, bool isCustomerVisible)
		{
			if (rootNode == null)
				throw new ArgumentNullException();
			if (string.IsNullOrEmpty(mnemonic))
				throw new ArgumentException();

			// Removes brackets and outer colons, e.g. ":CALCulate:[NAMes]" becomes
			// "CALCulate:NAMes".
			string realMnemonic = mnemonic.Replace("[", string.Empty).Replace("]", string.Empty).Trim(':');
			// Checked on the raw text; when the path has no colon the name is used without
			// brackets even if this is true.
			bool isOptional = mnemonic.EndsWith("]");

			ScpiNode parentNode = null;
			string textMnemonic;
			// Parents are resolved through GetScpiNode, which creates missing levels and checks
			// numeric suffixes.
			if (realMnemonic.Contains(":"))
			{
				var mnemonics = new List<string>(realMnemonic.Split(':'));
				if (isOptional)
				{
					textMnemonic = string.Format("[{0}]", mnemonics[mnemonics.Count - 1]);
				}
				else
				{
					textMnemonic = mnemonics[mnemonics.Count - 1];
				}
				mnemonics.RemoveAt(mnemonics.Count - 1);
				parentNode = GetScpiNode(rootNode, mnemonics);
			}
			else
			{
				textMnemonic = realMnemonic;
				parentNode = rootNode;
			}
			// A name that already exists under the parent throws ApplicationException, so each
			// node can be added only once.
			if (parentNode.FindChild(textMnemonic) == null) // Should be useful to determine isGlobal?
			{
				var newNode = CreateScpiNode(textMnemonic, commandAction, queryAction, scpiParameter);
				newNode.CustomerVisible = isCustomerVisible;
				parentNode.AddChild(newNode);
			}
			else
			{
				throw new ApplicationException("Specified node \"" + textMnemonic + "\" already exists.");
			}
		}

		/// <summary>
		/// Wraps the actions into a node; at least one of command or query must be given, and a
		/// null parameter gives a command or query with no arguments.
		/// </summary>
		private static ScpiNode CreateScpiNode(
			string mnemonic,
			CommandUIAction commandAction,
			QueryUIAction queryAction,
			ScpiParameter scpiParameter)
		{
			if ((commandAction == null) && (queryAction == null))
			{
				throw new ArgumentException("Either command or query should be available.");
			}
			ScpiCommand scpiCommand = null;
			ScpiQuery scpiQuery = null;
			if (commandAction != null)
			{
				if (scpiParameter == null)
				{
					scpiCommand = new ScpiCommand(null, commandAction);
				}
				else
				{
					scpiCommand = new ScpiCommand(new[] { scpiParameter }, commandAction);
				}
			}
			if (queryAction != null)
			{
				if (scpiParameter == null)
				{
					scpiQuery = new ScpiQuery(null, queryAction, null);
				}
				else
				{
					scpiQuery = new ScpiQuery(null, queryAction, new[] { scpiParameter });
				}
			}
			return new ScpiNode(mnemonic, scpiCommand, scpiQuery);
		}

		#region State machine events & actions
		/// <summary>
		/// Prepares one run. BER mode needs EnableBer on, a non-downlink link type and exactly one
		/// active carrier; it then configures and sets up only the BER MAC. Otherwise it
		/// auto-ranges, pushes settings into the main MAC, resets progress and loads the hardware
		/// image if flagged.
		/// </summary>
		protected override void OnSetup()
		{
			// Cleared here so that an abort from the previous run does not suppress this run's
			// results.
			IsAborted = false;
			var paramSet = DataDictionary.SafeGet<DataDictionary>(LteAdvCevmNameStrings.LteAdvParamSet[0]);
			_enableBer = paramSet.SafeGet<IBooleanParameter>("EnableBer").Value;
			var LinkType = paramSet.SafeGet<IEnumParameter>("DemodLTELinkType");
			int numCarriers = LteAdvEntireCarrierInfo.NumberOfCarriers;
			// Downlink or more than one carrier turns BER off even when the user enabled it.
			if ((LteLinkType)LinkType.Value == LteLinkType.Downlink || numCarriers != 1)
			{
				_enableBer = false;
			}
			if (_enableBer)
			{
				int numSlots = paramSet.SafeGet<IIntParameter>("DemodLTEResLen").Value;

				// Symbols: each slot ahas 7
				// Time: last DL symbol starting time is 0.0004928 sec
				//       add one for filtering
				double acquisitionTime = numSlots * 0.0005 + 0.01;
				// The time is 0.5 ms per slot plus 10 ms; e.g. 20 slots give 20 × 0.0005 + 0.01 =
				// 0.02 s.
				_macMeasBer.AcquisitionTime = acquisitionTime;
				var setupHelper = new LteCevmBebopSetupHelper(paramSet, _macMeasBer);

				// BER parameters are copied under the data lock so they are read as one consistent
				// set, and the multicarrier filter is then forced off for the BER MAC.
				lock (DataObject.SyncRoot)
				{
					setupHelper.SetupBebopParams();
					_macMeasBer.BebopHandler.LteUseMcFilt = false;
				}
				_macMeasBer.Setup();
			}
			else
			{
				// Ranging results from the previous run are dropped before any new ones are added.
				_autoRangeValues.Clear();
				// Front-end gain Auto runs attenuator ranging; any mode other than Auto or Off
				// runs power ranging when the hardware has it; Off does no ranging here.
				if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.Auto)
					AutoAtten();
				else if ((ManualAutoOff)m_FeGainMode.Value != ManualAutoOff.Off)
				{
					//auto-Range for Atten + PowerRanging (if available)
					if (IoUtils.RFInputPowerRangingAvailable)
						AutoPowerRanging();
					//Atten itself is already autoranged in aborts
					IoUtils.AutoFeGainAvailable();
				}
				// The carrier count at setup is captured first so later steps and results use the
				// count this run was configured with.
				SyncNumberOfComponentCarrier();
				_macSetupHelper.Execute();

				_resultHelper.UpdateSetup(true);

				// Order matters: MAC settings and result layout are applied, the setup assistant
				// adds its operations, and only then is the MAC set up.
				m_setupAssistant.Run();

				_macMeas.Setup();
				_progressPercentage.Value = 0.0;

				ProgressChanged = true;
				// The image is loaded only when a method or link type change, or the initial
				// state, has flagged it.
				if (_isNecessaryToLoadFGPAImage == true)
				{
					LoadHardbopFPGAImage();
				}
			}
		}

		/// <summary>
		/// Runs exactly one of the two MACs, chosen by OnSetup.
		/// </summary>
		protected override void OnAcquisition()
		{
			if (_enableBer)
				_macMeasBer.Execute();
			else
				_macMeas.Execute();
		}

		/// <summary>
		/// Publishes the run's results. After an abort it returns at once; in BER mode it hands off
		/// to DoPostProcessBer; otherwise it writes scalar, cross-carrier, IQ offset and error
		/// results, optional time-domain traces and peak power, then raises ResultUpdated.
		/// </summary>
		protected override void OnProcessResults()
		{
			if (_isAborted)
				return;
			// BER has its own result path that also sets progress and raises the update event.
			if (_enableBer)
			{
				DoPostProcessBer();
				return;
			}
			_progressPercentage.Value = 100.0;
			ProgressChanged = true;

			var physicsDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

			// All result writes and the update event happen inside the shared lock, so the
			// serializer can't read a half-written set.
			lock (SyncRootForResultUpdate)
			{
				// In hardbop-only diagnostic mode the normal results are replaced by a four-value
				// scalar list.
				if (!IsDiagHardbopOnlyMode())
				{
					bool bTdd = (this.ParentApplication.Name == "LTEADVTDD");
					_resultHelper.UpdateResults(_macMeas, "ScalarResults", "SammGeneralMeasEnable");
					_resultHelper.UpdateCrossCCResults(_macMeas, "ScalarCrossCCResults", _macSetupHelper);
					_resultHelper.UpdateIQOffsetResults(_macMeas, "ScalarIQOffsetResults", bTdd);
					_resultHelper.UpdateDemodErrReport(_macMeas, _statusBitsManager);
				}
				else
				{
					// Diag mode where we are only acquiring FastIQ data to FPGA Image 2
					// We return just the dump trace
					ConstructTraceArrayHardbopDiagMode();
				}
				
				// Get the selected carrier for alternate vectors
				var selectedCarrierForAltVectors = DataDictionary.SafeGetValue<LteAdvComponentCarrier>("CevmSelectedComponentCarrier");
				ArraySegmentEx<float> LteUsed = null;

				var viewSelect = DataDictionary.SafeGetValue<ViewSelect>(SAMParameterNameString.ViewSelect);

				// Get PreDemodTime for TDD if  HW Burst rel trigger is used.
				bool isRfBurstRelAdjustRequired = (Boolean)physicsDatabase["RFBurst Trigger Rel Available"] == false
					&& TriggerUtils.IsRfBurstRel(DataDictionary);

				// The time trace is needed when the RF burst trigger level must be adjusted in
				// software (the platform reports no relative RF burst trigger and the trigger is
				// RF burst relative) or when the RF envelope view is shown.
				if (isRfBurstRelAdjustRequired || viewSelect == ViewSelect.RFENVELOPE)
				{
					if (_resultHelper.IsResultAvailable(_macMeas, (int)selectedCarrierForAltVectors))
					{
						LteUsed = _resultHelper.GetOutputVectorForCC(_macMeas,
							(int)selectedCarrierForAltVectors,
							"ltePreDemodTimeV");
						if (LteUsed != null)
						{
							// number of samples = IQ * len(vector) / 2
							var numOfActualSamples = DataDictionary.SafeGet<IIntParameter>("ActualNumOfSamples");
							numOfActualSamples.Value = LteUsed.Length / 2;
						}

						// Sample interval and IF bandwidth are updated only when the MAC setup
						// helper has physics data for the selected carrier.
						var physicsHashTable = _macSetupHelper.GetParameterDataForCC((int)selectedCarrierForAltVectors);
						// Do not populate these values if physicsHashTable is null.
						if (physicsHashTable != null)
						{
							#region Physics units
							double sampleFrequency = (double)physicsHashTable["fofdmSmpFreq"];
							//It seems that ActualIFBW_Hz is >4 billion in BP from physics. Making use of the expected ActualIFBW which is 20 MHz on BP/DKO.(equal to ResLteAdvRFBW)
							double actualIfbw = (double)physicsHashTable["ActualIFBW"];
							DataDictionary.SafeGet<ITimeParameter>("ActualSampleInterval").Value = 1.0 / sampleFrequency;
							DataDictionary.SafeGet<IFrequencyParameter>("ActualIFBW").Value = actualIfbw;

							#endregion

						}
						// The trigger delay is written whenever the carrier has results, even if
						// the trace vector is missing.
						var dblParam = DataDictionary.SafeGet<IDoubleParameter>("TriggerDelayResult");
						dblParam.Value = _macMeas.TriggerDelay;

						// The trace and peak power updates below run only when LteUsed is available.
						if (LteUsed != null)
						{
						// Copies into the preallocated buffer so the trace parameter is built from
						// this measurement's own storage.
						LteUsed.CopyTo(m_RawIqDataFloat);
						var ltUsedSaT = DataDictionary.SafeGet<SAListParameter<float>>("TraceIQFloat");
						ltUsedSaT.Value = ListValueUtil.GetSAListValue(m_RawIqDataFloat);

						#region Calculate PeakPower of RFB Rel trace

						// Each pair gives 10·log10(I² + Q²) plus this correction; e.g. I = 0.1, Q
						// = 0 gives -20 dB plus the correction.
						double cf = IoUtils.GetVoltsSqToDbmForInput();
						// calculate size based on LTE-used length
						m_MagSquaredData.Resize(m_RawIqDataFloat.Length / 2);
						// Walks the interleaved buffer two floats per output sample.
						int inLteIndex = 0;
						// A peak of -999.0 stays when no samples exist.
						double peakPower = -999.0; // define underflow value
						for (int index = 0;
							index < m_MagSquaredData.Length;
							index++)
						{
							// sequential
							double ii = m_RawIqDataFloat[inLteIndex++];
							double qq = m_RawIqDataFloat[inLteIndex++];
							double value = 10.0 * Math.Log10(ii * ii + qq * qq) + cf;
							if (peakPower < value)
								peakPower = value;
							m_MagSquaredData[index] = (float)value;
						}
						var paramPeakPower = DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
						double previousPeakPower = paramPeakPower.Value;
						paramPeakPower.Value = peakPower;

						// ENH_18706: Don't update RFBurstRel if new peak power is within 0.5dB of old one
						if (isRfBurstRelAdjustRequired
							 && (Math.Abs(peakPower - previousPeakPower) > 0.5))
						{
							// The trigger is adjusted only when the new peak differs from the last
							// stored one by more than 0.5 dB; e.g. -10.0 then -10.3 leaves it as
							// is. The stored value is replaced before the comparison result is
							// used.
							TriggerUtils.AdjustRfBurstRel(_macMeas, DataDictionary, peakPower);
						}

						// The per-sample dBm trace is published as the magnitude-squared trace.
						var dtectedPeakPwT = DataDictionary.SafeGet<SAListParameter<float>>("TraceMagSqr");
						dtectedPeakPwT.Value = ListValueUtil.GetSAListValue(m_MagSquaredData);
						#endregion
						}
					}
				}

				// Rise result event before processing SCPI trace queries.
				RiseResultUpdateEvent();
			}
		}

		/// <summary>
		/// Determine if measurmeent is in diagnose mode Hardbop Only
		/// </summary>
		/// <returns></returns>
		private bool IsDiagHardbopOnlyMode()
		{
			// True only when the method is FAST and the DiagHardbopOnly flag is set.
			IEnumParameter measMethodDataObj = DataDictionary.SafeGet<IEnumParameter>("MeasMethod");
			bool diagHardbopMode =
				DataDictionary.SafeGet<IBooleanParameter>("DiagHardbopOnly").Value;
			if ((MeasMethodType)measMethodDataObj.Value == MeasMethodType.FAST)
			{
				if (diagHardbopMode)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Construct trace array for UI updates to provide indication some data acquired in Diag mode (see ENH_14971)
		/// </summary>
		private void ConstructTraceArrayHardbopDiagMode()
		{
			// Fills ScalarResults with four values read from the first calc engine of the MAC,
			// which is cast to the diagnostic engine type.
			var scalarResult = DataDictionary.SafeGet<SAListParameter<double>>("ScalarResults");

			double[] dArray = new double[4];	// 4 simulates LTE result array length

			// Fake the output list to match indexes from diag hardbop capture
			var diagHardbopMacMeas = (BriroDor.MAC.Msr.DiagHardbopCalcEngine)_macMeas.CalcEngines[0];
			dArray[0] = diagHardbopMacMeas.HardbopSyncCorrIndex;
			dArray[1] = diagHardbopMacMeas.ActualAcquisitionPoints;
			dArray[2] = diagHardbopMacMeas.ActualIFBW;
			// The last value is the sample rate; e.g. an interval of 1e-8 s gives 1e8.
			dArray[3] = 1.0 / diagHardbopMacMeas.SampleInterval;

			scalarResult.Value = new SAListValue<double>(dArray);
		}

		/// <summary>
		/// Called with the result lock held by both result paths; it notifies subscribers first and
		/// then flags SAM that results changed.
		/// </summary>
		protected void RiseResultUpdateEvent()
		{
			var handler = ResultUpdated;
			if (handler != null)
			{
				handler(this, System.EventArgs.Empty);
			}

			SAMManager.ResultsUpdated = true;
		}

		/// <summary>
		/// Both MACs are aborted because the state machine may be running either one; the flag
		/// stops OnProcessResults and DoPostProcessBer from publishing partial data.
		/// </summary>
		protected override void OnAbort(MeasStateMachine.MeasState lastState)
		{
			_isAborted = true;
			_macMeas.Abort();
			_macMeasBer.Abort();
		}

		/// <summary>
		/// Copies the main MAC's progress and flags the change.
		/// </summary>
		private void OnMacProgressChanged(object sender, EventArgs e)
		{
			_progressPercentage.Value = _macMeas.ProgressPercentage;
			ProgressChanged = true;
		}

		/// <summary>
		/// Both MACs route completion here; forcing data tells the state machine the acquisition
		/// window is done.
		/// </summary>
		protected void OnMacCompleted(object sender, EventArgs e)
		{
			// Report to state machine
			SignalMeasControlEv(MeasControlEv.MeasWindowForceData);
		}

		#endregion State machine events & actions
		/// <summary>
		/// Maps read/fetch indices to results. Indices 1 and 3 to 5 return stored lists, 2 and 6 to
		/// 9 compute carrier 0 results, 10 to 13 return ScalarResults1 to ScalarResults4, and any
		/// other index returns a single 0.0.
		/// </summary>
		private ListValue UpdateMeasReadFetchData(int index)
		{
			switch (index)
			{
				case 1:
					return DataDictionary.SafeGet<IListParameter>("ScalarResults").Value;
				case 2:
					// Index 2 reads carrier 0 only and returns a single 0.0 when no results or an
					// empty vector exist.
					ArraySegmentEx<float> ta = null;
					if (_resultHelper.IsResultAvailable(_macMeas, 0))
					{
						ta = _resultHelper.GetOutputVectorForCC(_macMeas, 0, "lteEqFreqPerSlotV2D");
					}
					// ENH_10275 - Return N/A value (0.0) if result is null
					if (ta != null && ta.Length > 0)
					{
						return ListValueUtil.GetSAListValue(ta);
					}
					return new ListValue(0.0);

				case 3:
					return DataDictionary.SafeGet<IListParameter>("ErrorStatus").Value;
				case 4:
					return DataDictionary.SafeGet<IListParameter>("ScalarCrossCCResults").Value;
				case 5:
					return DataDictionary.SafeGet<IListParameter>("ScalarIQOffsetResults").Value;
				case 6:
					return GetInbandEmissionsPowerResult();
				case 7:
					return GetInbandEmissionsPowerMerginResult();
				case 8:
					return GetSpectrumFlatnessRippleResults();
				case 9:
					return GetSpectrumFlatnessEqFreqResults();
				case 10:
				case 11:
				case 12:
				case 13:
					// index - 9 maps 10 to "ScalarResults1" and 13 to "ScalarResults4".
					int startIdx = 9;
					return DataDictionary.SafeGet<SAListParameter<double>>(
						"ScalarResults" + (index - startIdx).ToString()).Value;
				default:
					return new ListValue(0.0);
			}
		}

		/// <summary>
		/// Inband emission, flatness and ripple results are all for carrier 0, with the duplex mode
		/// passed to ResultHelper.
		/// </summary>
		private ListValue GetInbandEmissionsPowerResult()
		{
			_resultHelper.GetInbandEmissionsPowerResult(_macMeas, 0, m_InbandEmissionsPwrPerRbAvg, IsTdd);
			return ListValueUtil.GetSAListValue(m_InbandEmissionsPwrPerRbAvg);
		}

		private ListValue GetInbandEmissionsPowerMerginResult()
		{
			_resultHelper.GetInbandEmissionsPowerMarginResult(_macMeas, 0, m_InbandEmissionsPwrMarginPerRbAvg, IsTdd);
			return ListValueUtil.GetSAListValue(m_InbandEmissionsPwrMarginPerRbAvg);
		}

		private ListValue GetSpectrumFlatnessRippleResults()
		{
			return _resultHelper.GetSpectrumFlatnessRippleResults(_macMeas, 0, IsTdd);
		}

		private ListValue GetSpectrumFlatnessEqFreqResults()
		{
			_resultHelper.GetSpectrumFlatnessEqFreqPerSlotResult(_macMeas, 0, m_SpectrumFlatnessEqFreqPerSlotAvg, IsTdd);
			return ListValueUtil.GetSAListValue(m_SpectrumFlatnessEqFreqPerSlotAvg);
		}

		/// <summary>
		/// Post process BER aftre aquisation complete
		/// </summary>
		private void DoPostProcessBer()
		{
			// Publishes BER results. It reads the BER MAC counters into row 0 of the result cache,
			// then packs the enabled results into the carrier 0 result array and ScalarResults.
			if (IsAborted)
				return;
			ProgressPercentage.Value = 100.0;
			ProgressChanged = true;

			lock (SyncRootForResultUpdate)
			{
				GetBerResultsFromMac();
				// Assume MMO disalbed - only one CC and stored at index 0
				var scalarResultsObj = DataDictionary.SafeGet<SAListParameter<double>>("ScalarResults");
				var selectionArray = DataDictionary.SafeGet<IBooleanParameterArray>("SammGeneralMeasEnable");
				// The array is grown to the full count first so every enabled index has room, then
				// cut to the number actually filled.
				ResultHelper.ResultForCCsArray[0].Resize(ResultHelper.ResultCount);
				// Results are packed in order; e.g. five results with enable flags T, F, T, T, F
				// give three values taken from cache indices 0, 2 and 3.
				int indexForFilling = 0;
				for (int index = 0; index < ResultHelper.ResultCount; ++index)
				{
					if (selectionArray[index].Value == true)
					{
						ResultHelper.ResultForCCsArray[0][indexForFilling] = ResultHelper.ResultCache[0, index];
						indexForFilling++;
					}
				}
				ResultHelper.ResultForCCsArray[0].Resize(indexForFilling);
				scalarResultsObj.Value = ListValueUtil.GetSAListValue(ResultHelper.ResultForCCsArray[0]);
				RiseResultUpdateEvent();
			}
		}

		/// <summary>
		/// Get results into TableViewResult from MAC layer
		/// </summary>
		private void GetBerResultsFromMac()
		{
			// Rates are error counts over totals, e.g. 3 error bits out of 1000 give 0.003; a zero
			// total gives -999.0 instead of dividing by zero.
			double berLocal;
			if (_macMeasBer.BerTotalTestBits > 0)
			{
				berLocal = (double)_macMeasBer.BerErrorBits / (double)_macMeasBer.BerTotalTestBits;
			}
			else
			{
				berLocal = -999.0;
			}
			double blerLocal;
			if (_macMeasBer.BerTotalBlocks > 0)
			{
				blerLocal = (double)_macMeasBer.BerBlockErrors / (double)_macMeasBer.BerTotalBlocks;
			}
			else
			{
				blerLocal = -999.0;
			}
			
			// Only result specs whose key matches one of these cases are written; other cache
			// entries keep their values.
			for (int index = 0;
				index < ResultHelper.ResultCount;
				index++)
			{
				switch (ResultHelper.ResultSpecList[index].BebopKey)
				{
					case "BerResult":
						ResultHelper.ResultCache[BerCcIndex, index] = berLocal;
						break;
					case "BerTotalTestBits":
						ResultHelper.ResultCache[BerCcIndex, index] = _macMeasBer.BerTotalTestBits;
						break;
					case "BerErrorBits":
						ResultHelper.ResultCache[BerCcIndex, index] = _macMeasBer.BerErrorBits;
						break;
					case "BerBlerResult":
						ResultHelper.ResultCache[BerCcIndex, index] = blerLocal;
						break;
					case "BerTotalBlocks":
						ResultHelper.ResultCache[BerCcIndex, index] = _macMeasBer.BerTotalBlocks;
						break;
					case "BerBlockErrors":
						ResultHelper.ResultCache[BerCcIndex, index] = _macMeasBer.BerBlockErrors;
						break;
					case "BerNumOfResync":
						ResultHelper.ResultCache[BerCcIndex, index] = _macMeasBer.BerNumOfResync;
						break;
					case "BerFirstSyncLoc":
						ResultHelper.ResultCache[BerCcIndex, index] = _macMeasBer.BerFirstSyncLoc;
						break;
					case "EVM":
						ResultHelper.ResultCache[BerCcIndex, index] = _macMeasBer.BerEvm;
						break;
					case "FreqErr":
						ResultHelper.ResultCache[BerCcIndex, index] = _macMeasBer.BerFreqErr;
						break;
				}
			}
		}

		/// <summary>
		/// Partial updates from the BER MAC refresh status bits and BER values in the cache and
		/// raise the update event, without repacking ScalarResults.
		/// </summary>
		private void OnPartialUpdate(object sender, System.EventArgs args)
		{
			_statusBitsManager.SetStatusBits(_macMeasBer.StatusBits);
			GetBerResultsFromMac();
			RiseResultUpdateEvent();
		}

		#region PrepareResources, ReleaseResources

		/// <summary>
		/// Reserves buffers, enables both MACs, saves the range auto state, loads the hardware
		/// image and hooks BER partial updates. ReleaseResources undoes these in reverse.
		/// </summary>
		public override void PrepareResources()
		{
			base.PrepareResources();

			// Capacity is reserved once and the length set to zero, so later resizes within
			// capacity reuse the memory. The mag buffer gets half this size because it holds one
			// value per I/Q pair.
			AllocSegment(m_RawIqDataFloat, 4194304); // max for ACLR
			m_RawIqDataFloat.Resize(0);

			AllocSegment(m_MagSquaredData, 2097152); // max for ACLR
			m_MagSquaredData.Resize(0);

			AllocSegment(m_UlChanEqPerSlot, 48000);
			m_UlChanEqPerSlot.Resize(0);

			AllocSegment(m_InbandEmissionsPwrPerRbAvg, 105);
			m_InbandEmissionsPwrPerRbAvg.Resize(0);
			AllocSegment(m_InbandEmissionsPwrMarginPerRbAvg, 103);
			m_InbandEmissionsPwrMarginPerRbAvg.Resize(0);

			AllocSegment(m_SpectrumFlatnessEqFreqPerSlotAvg, 1209);
			m_SpectrumFlatnessEqFreqPerSlotAvg.Resize(0);

			// Helpers reserve their own resources after the local buffers.
			_macSetupHelper.PrepareResources();
			_resultHelper.PrepareResources();
			_macMeas.Enabled = true;

			_triggerParamEvents.PrepareResources();

			// restore the current value of AmplitudeRangeAutoOn in the shadow
			BBIQRangeParamFactory.SaveRangeAutoShadow(DataDictionary);

			//Hardbop FPGA image load
			LoadHardbopFPGAImage();

			// BER for LTE Advanced CEVM
			_macMeasBer.Enabled = true;
			// Subscribed here and removed in ReleaseResources, so partial updates arrive only
			// while resources are held.
			_macMeasBer.PartialUpdate += _partialUpdateEventHandler;
		}

		public override void ReleaseResources()
		{
			// The BER subscription is removed before anything else is released so no partial
			// update runs against released state.
			_macMeasBer.PartialUpdate -= _partialUpdateEventHandler;
			_macMeasBer.Enabled = false;

			// restore the current value of AmplitudeRangeAutoOn from the shadow
			BBIQRangeParamFactory.RestoreRangeAutoFromShadow(DataDictionary);

			_macSetupHelper.ReleaseResources();
			_resultHelper.ReleaseResources();
			_macMeas.Enabled = false;

			// The image goes back to slot 0 unless the diagnostic hold flag is set. The check
			// matches the one that created the image control in SetInitialConditionOfHardbop.
			if (PlatformUtils.IsHwAccelerationAvailable(DataDictionary.SafeGet<Hashtable>("PlatformDatabase")))
			{
				// Reset HardbopFPGAImage when measurement no longer actives
				// Do not default insteon of hold if diagholdhardboponly is enabled.
				var holdHardbopParam = DataDictionary.SafeGet<IBooleanParameter>("DiagHardbopHold");
				if (holdHardbopParam.Value == false)
				{
					ResetHardbopFPGAImageToDefault();
				}
			}

			base.ReleaseResources();
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Unhooks and disposes both MACs and the acquisition engine. A new delegate for the same
		/// method and instance compares equal, so the removals match the original subscriptions.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Dispose objects
				if (_macMeas != null)
				{
					_macMeas.Completed -= new EventHandler(OnMacCompleted);
					_macMeas.ProgressChanged -= new EventHandler(OnMacProgressChanged);
					_macMeas.Dispose();
				}
				if (_macMeasBer != null)
				{
					_macMeasBer.PartialUpdate -= _partialUpdateEventHandler;
					_macMeasBer.Enabled = false;
					_macMeasBer.Dispose();
				}
				if (m_commonIQAcq != null)
				{
					m_commonIQAcq.Dispose();
				}
			}
			// The fields are nulled even when disposing is false.
			_macMeas = null;
			_macMeasBer = null;
			m_commonIQAcq = null;

			base.Dispose(disposing);
		}

		#endregion

		#region Hardbop

		/// <summary>
		/// Both change handlers only set the flag; the reload happens at the next setup.
		/// </summary>
		protected void OnMeasMethod_ValueChanged(object sender, EventArgs args)
		{
			_isNecessaryToLoadFGPAImage = true;
		}

		protected void OnLinkType_ValueChanged(object sender, EventArgs args)
		{
			_isNecessaryToLoadFGPAImage = true;
		}

		/// <summary>
		/// Loads image 1 for downlink and image 2 for any other link type, but only on
		/// hardware-accelerated platforms in FAST mode and only when a different image is loaded.
		/// </summary>
		private void LoadHardbopFPGAImage()
		{
			if (!PlatformUtils.IsHwAccelerationAvailable(DataDictionary.SafeGet<Hashtable>("PlatformDatabase")))
				return;

			IEnumParameter measMethodDataObj = DataDictionary.SafeGet<IEnumParameter>("MeasMethod");
			// On these early returns the flag stays set, so the check repeats at every setup until
			// an image is confirmed.
			if ((MeasMethodType)measMethodDataObj.Value != MeasMethodType.FAST)
				return;

			_hardbopFpgaImageControl.ListFpgaImage();
			IEnumParameter linkTypeDataObj = DataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
			var linkType = (LteLinkType)linkTypeDataObj.Value;
			if (linkType == LteLinkType.Downlink)
			{
				if (!_hardbopFpgaImageControl.IsCurrentLoadedFPGAImangeEqualTo(1))
				{
					_hardbopFpgaImageControl.LoadFPGAImage(1);
				}
			}
			else if (!_hardbopFpgaImageControl.IsCurrentLoadedFPGAImangeEqualTo(2))
			{
				_hardbopFpgaImageControl.LoadFPGAImage(2);
			}
			// Cleared whether or not a load was needed, since the right image is now in place.
			_isNecessaryToLoadFGPAImage = false;
		}

		/// <summary>
		/// Slot 0 is restored only when it is not already loaded.
		/// </summary>
		private void ResetHardbopFPGAImageToDefault()
		{
			if (!_hardbopFpgaImageControl.IsCurrentLoadedFPGAImangeEqualTo(0))
			{
				_hardbopFpgaImageControl.LoadFPGAImage(0);
			}
		}

		#endregion

		#region Component carrier

		/// <summary>
		/// Copies the setup of the selected carrier to the carrier or carriers named by the copy-to
		/// choice.
		/// </summary>
		public void OnCopyToCc()
		{
			CopyCCToHelper.CopyCarrierConfig(this,
				(LteAdvComponentCarrier)DataDictionary.SafeGet<IEnumParameter>("CevmSelectedComponentCarrier").Value,
				(LteAdvExtendedCarrier)DataDictionary.SafeGet<IEnumParameter>("CevmCopyToComponentCarrier").Value);
		}

		public string SelectedCCKey
		{
			get { return "CevmSelectedComponentCarrier"; }
		}

		/// <summary>
		/// Adds a saved, recalled string parameter under keyStr. The SCPI command and query are
		/// bound only when an extender is given.
		/// </summary>
		public static void AddFormatParamNameToDic(IDataDictionary dic, ScpiExtender scpiExtender, string keyStr, string defStr, string dispNameStr, string scpiNode)
		{
			IStringParameter formatParamName = new Keysight.SA.Data.StringParameter()
			{
				Key = keyStr,
				SaveRecallType = SaveRecallType.Default,
				DefaultValue = defStr,
				DisplayName = dispNameStr
			};
			dic.Add(keyStr, formatParamName);
			if (scpiExtender != null)
			{
				scpiExtender.SetScpiCommand(formatParamName, scpiNode);
				scpiExtender.SetScpiQuery(formatParamName, scpiNode);
			}
		}

		#endregion

		#region Auto ranging

		/// <summary>
		/// Decides whether attenuation ranging is required and, unless the input is baseband IQ,
		/// runs it and then clears the enforce flag.
		/// </summary>
		private void AutoAtten()
		{
			IBooleanParameter elecAttenAvailable = DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
			IBooleanParameter elecAttenState = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
			IBooleanParameter enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
			IEnumParameter preAdjustAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
			Hashtable platformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			bool autoAttenRequired = AttenParamFactory.AutoAttenRequired(platformDatabase,
				elecAttenAvailable.Value,
				elecAttenState.Value,
				enforceAutoAtten.Value,
				(PreAdjustAttenMethod)preAdjustAtten.Value,
				DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp").Value,
				m_isAutoRangingEnabled);
			if (autoAttenRequired && IoUtils.InputPortValue != SignalInput.BBIQ)
			{
				DoAutoAttenuation(preAdjustAtten, enforceAutoAtten);
				// Cleared only after every carrier has been ranged, so each one in
				// DoAutoAttenuation still sees the enforced state.
				enforceAutoAtten.Value = false;
			}
		}

		/// <summary>
		/// Ranges the attenuator for each active carrier selected by "Auto Range For CC" (All, or
		/// one index) and records one tuple per ranged carrier in _autoRangeValues.
		/// </summary>
		private void DoAutoAttenuation(IEnumParameter preAdjustAtten, IBooleanParameter enforceAutoAtten)
		{
			// No attenuator exists unless ConstructRelationWithMac chose the attenuator path.
			if (m_autoAttenuator == null)
				return;

			int numCarriers = DataDictionary.SafeGet<IIntParameter>("NumComponentCarriers").Value;
			for (int carrierIndex = 0; carrierIndex < numCarriers; carrierIndex++)
			{
				IRelativeAmplitudeParameter peakToMeanRatio = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
				double carrierRefFreq = DataDictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
				IFrequencyParameterArray freqOffsetArray = DataDictionary.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray");
				var autoRangeForCC = (LteAdvExtendedCarrier)DataDictionary.SafeGet<IEnumParameter>("Auto Range For CC").Value;
				if (autoRangeForCC == LteAdvExtendedCarrier.All || (int)autoRangeForCC == carrierIndex)
				{
					IDataDictionary carrierData = DataDictionary.SafeGet<DataDictionary>(LteAdvCevmNameStrings.LteAdvParamSet[carrierIndex]);
					// Tuning is the reference plus the carrier's offset; e.g. 1.9 GHz plus 20 MHz
					// gives 1.92 GHz.
					double centerFreq = carrierRefFreq + freqOffsetArray[carrierIndex].Value;
					double infoBw = carrierData.SafeGetValue<double>("InfoBw");
					// IF bandwidth is 25 MHz unless the carrier's InfoBw is 7 MHz or less; e.g.
					// 4.5 MHz gives 10 MHz, 18 MHz gives 25 MHz. Both IfBw and InfoBw of the
					// attenuator get this value.
					double ifBw = 25e6;
					if (infoBw <= 7e6)
					{
						ifBw = 10e6;
					}

					AutoAttenuator.AttenAndMaxPowerValueResult result;
					// Settings are read and written under the data lock, but Operate runs outside
					// it so the acquisition does not hold the lock.
					lock (DataObject.SyncRoot)
					{
						IBooleanParameter elecAttenAvailable = DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
						IBooleanParameter elecAttenState = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
						IBooleanParameter enforceAuto = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
						IEnumParameter preAdjust = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
						AttenCombinationType attenCombination = AttenParamFactory.GetAttenCombinationType(
							elecAttenAvailable.Value, elecAttenState.Value, enforceAuto.Value, (PreAdjustAttenMethod)preAdjust.Value);

						m_autoAttenuator.CentFreq = centerFreq;
						m_autoAttenuator.MAttenInitValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten").Value;
						m_autoAttenuator.PeakToMeanRatio = peakToMeanRatio.Value;
						m_autoAttenuator.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(DataDictionary, true);
						m_autoAttenuator.IfGainHigh = false;
						m_autoAttenuator.AcqDataType = AcquisitionDataType.IQPairs;
						m_autoAttenuator.PowerSearchMode = PowerSearchModeType.modePEAK;
						m_autoAttenuator.IfBw = ifBw;
						m_autoAttenuator.InfoBw = ifBw;
						m_autoAttenuator.IfTypeAuto = MiscEnums.IFAutomationType.Auto;
						m_autoAttenuator.IqAcqTime = 0.01;
						m_autoAttenuator.RangeType = AttenRangeType.ADCClip;
						m_autoAttenuator.AttenCombination = attenCombination;
						m_autoAttenuator.IsDitherOn = false;
						m_autoAttenuator.IsPartialCalc = false;
						m_autoAttenuator.PeakToMeanMode = PeakToMeanType.Measured;
					}
					result = m_autoAttenuator.Operate();

					double elecAtten = -999.0;
					double mechAtten = -999.0;
					double peakPower = -999.0;
					lock (DataObject.SyncRoot)
					{
						// Atten values are stored only when pre-adjust is on or auto atten is
						// enforced; otherwise the tuple keeps -999.0 for both.
						if ((PreAdjustAttenMethod)preAdjustAtten.Value != PreAdjustAttenMethod.Off || enforceAutoAtten.Value)
						{
							DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue").Value = result.EAttenValue;
							DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue").Value = result.MAttenValue;
							elecAtten = result.EAttenValue;
							mechAtten = result.MAttenValue;
						}
					}
					IDoubleParameter detectedPeakPower = DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
					detectedPeakPower.Value = result.PeakPower;
					peakPower = result.PeakPower;
					// The peak power is stored for every ranged carrier, whatever the atten branch
					// did.
					_autoRangeValues.Add(new Tuple<double, double, double>(elecAtten, mechAtten, peakPower));
				}
			}
		}

		/// <summary>
		/// Copies the current carrier count into the setup snapshot parameter.
		/// </summary>
		private void SyncNumberOfComponentCarrier()
		{
			DataDictionary.SafeGet<IIntParameter>("NumComponentCarriersAtSetup").Value = DataDictionary.SafeGetValue<int>("NumComponentCarriers");
		}

		/// <summary>
		/// Runs power ranging when AttenParamFactory says it is required, then clears the enforce
		/// flag.
		/// </summary>
		private void AutoPowerRanging()
		{
			Hashtable platformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			IEnumParameter preAdjustAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
			IBooleanParameter enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
			bool powerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(platformDatabase,
				enforceAutoAtten.Value,
				(PreAdjustAttenMethod)preAdjustAtten.Value,
				m_isAutoRangingEnabled);
			if (powerRangingRequired)
			{
				DoPowerRanging();
				enforceAutoAtten.Value = false;
			}
		}

		/// <summary>
		/// Ranges RF input power at the carrier chosen as the TDD configuration reference, using
		/// the same IF bandwidth rule as DoAutoAttenuation, and stores the result's peak power.
		/// </summary>
		private void DoPowerRanging()
		{
			MeasurementOperation.AutoPowerRanging.AutoRangeResults result;
			lock (DataObject.SyncRoot)
			{
				double carrierRefFreq = DataDictionary.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value;
				IFrequencyParameterArray freqOffsetArray = DataDictionary.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray");
				var tddConfigCarrier = (LteAdvComponentCarrier)DataDictionary.SafeGet<IEnumParameter>("TddConfigRelativeToComponentCarrier").Value;
				IDataDictionary carrierData = DataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)tddConfigCarrier]);
				double centerFreq = carrierRefFreq + freqOffsetArray[(int)tddConfigCarrier].Value;
				double infoBw = carrierData.SafeGetValue<double>("InfoBw");
				double ifBw = 25e6;
				if (infoBw <= 7e6)
				{
					ifBw = 10e6;
				}
				MeasMode measMode = IsTdd ? MeasMode.LTEADVTDD : MeasMode.LTEADVFDD;
				// The mode follows IsTdd, and the current RangeInDbm value is the starting peak
				// power.
				m_autoPowerRangingMop.GeneralSetup(measMode, centerFreq, false, ifBw);
				m_autoPowerRangingMop.PeakPower = DataDictionary.SafeGetValue<double>("RangeInDbm");
				m_autoPowerRangingMop.PowerRangingMode = PowerRangingMode.Auto;
			}
			// Operate runs outside the data lock, as in DoAutoAttenuation.
			result = m_autoPowerRangingMop.Operate();
			IDoubleParameter rfInputPowerRange = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
			rfInputPowerRange.Value = result.PeakPower;
		}

		#endregion

		/// <summary>
		/// Writes the main MAC's setup XML; an empty name falls back to a fixed default path.
		/// </summary>
		public void StoreBebopAdhXml(string filename)
		{
			if (filename == string.Empty)
			{
				filename = "C:\\temp\\lte-cevm.xml";
			}
			_macMeas.StoreBebopAdhXml(filename);
		}

		#region Save and recall

		/// <summary>
		/// Recalls carrier allocations before the base recall. A state without the first carrier's
		/// set name is treated as a legacy single-carrier state and recalled into carrier 0.
		/// </summary>
		public override void RecallingState(Hashtable data)
		{
			DataDictionary firstCarrierData = DataDictionary.SafeGet<DataDictionary>(LteAdvCevmNameStrings.LteAdvParamSet[0]);
			if (!data.Contains(LteAdvCevmNameStrings.LteAdvParamSet[0]))
			{
				FormatParameterSetSerializer.RecallLegacyLteState(firstCarrierData, Name, data);
			}
			else
			{
				// Carrier tables missing from the state are skipped, leaving those carriers as
				// they are.
				foreach (string paramSetName in LteAdvCevmNameStrings.LteAdvParamSet)
				{
					var carrierTable = (Hashtable)data[paramSetName];
					if (carrierTable != null)
					{
						IDataDictionary carrierData = DataDictionary.SafeGet<IDataDictionary>(paramSetName);
						bool isLteAdvLicensed = LteAdvEvmParamsChecker.IsLteAdvLicensed(IsTdd);
						// Without the LTE-Advanced license, the HOM flag is removed from the table
						// before recall and the code-word modulation arrays are checked by the
						// serializer.
						if (!isLteAdvLicensed && carrierTable.Contains("DemodLTEHOMEnabled"))
						{
							carrierTable.Remove("DemodLTEHOMEnabled");
							LteAdvParameterSetSerializer.CheckCWKeyInState(carrierTable, "DemodLTE_DL_U_ModType_Array");
							LteAdvParameterSetSerializer.CheckCWKeyInState(carrierTable, "DemodLTE_DL_U_CW1_ModType_Array");
						}
						LteEvmRbStateRecall.RecallAllocations(carrierTable, carrierData, IsTdd);
					}
				}
			}
			base.RecallingState(data);
		}

		/// <summary>
		/// Shrinks each carrier table in the saved state before the base save.
		/// </summary>
		public override void SavingState(Hashtable data)
		{
			for (int carrierIndex = 0; carrierIndex < LteAdvEntireCarrierInfo.MaxCarrierNum; carrierIndex++)
			{
				string paramSetName = LteAdvCevmNameStrings.LteAdvParamSet[carrierIndex];
				IDataDictionary carrierData = DataDictionary.SafeGet<IDataDictionary>(paramSetName);
				var carrierTable = data[paramSetName] as Hashtable;
				LteEvmRbStateRecall.ShrinkTables(carrierTable, carrierData, IsTdd);
			}
			base.SavingState(data);
		}

		#endregion

		#region Radio device

		/// <summary>
		/// Link type is limited to downlink and uplink for radio-device restrictions, both in the
		/// rules and in the preset value.
		/// </summary>
		protected override void AddRadioDeviceRestrictDepInfos()
		{
			base.AddRadioDeviceRestrictDepInfos();
			RadioDeviceRestrictDepFactory.AddDeps(this, _dependencyResolver, "DemodLTELinkType", LteLinkType.Downlink, LteLinkType.Uplink);
		}

		protected override void SetRadioDevicePresetValue()
		{
			base.SetRadioDevicePresetValue();
			RadioDeviceRestrictDepFactory.SetPresetValue(this, "DemodLTELinkType", LteLinkType.Downlink, LteLinkType.Uplink);
		}

		#endregion

		#region SCPI node helpers

		/// <summary>
		/// Finds or creates the node path under rootNode. Brackets and outer colons are stripped,
		/// e.g. "[:SENSe]:CEVM[:CCARrier&lt;0,3&gt;]" becomes SENSe, CEVM, CCARrier&lt;0,3&gt;; an
		/// empty path returns the root.
		/// </summary>
		internal static ScpiNode GetScpiNode(ScpiNode rootNode, string mnemonic)
		{
			if (rootNode == null)
				throw new ArgumentNullException();
			if (string.IsNullOrEmpty(mnemonic))
				return rootNode;

			string realMnemonic = mnemonic.Replace("[", string.Empty).Replace("]", string.Empty).Trim(':');
			return GetScpiNode(rootNode, new List<string>(realMnemonic.Split(':')));
		}

		/// <summary>
		/// Walks one level per call and removes the first name from the list it is given, so
		/// callers pass a list they own.
		/// </summary>
		private static ScpiNode GetScpiNode(ScpiNode rootNode, IList<string> mnemonics)
		{
			if (rootNode == null || mnemonics == null)
				throw new ArgumentNullException();
			// An empty list or an empty first name ends the walk at the current node.
			if (mnemonics.Count == 0 || string.IsNullOrEmpty(mnemonics[0]))
				return rootNode;

			int maxNumericSuffix;
			bool isZeroBased;
			// A suffix such as "<0,3>" gives node name "CCARrier" with a zero-based maximum of 3.
			bool hasNumericSuffix = ValidateNumericSuffix(mnemonics[0], out maxNumericSuffix, out isZeroBased);
			string nodeName;
			if (hasNumericSuffix)
			{
				nodeName = mnemonics[0].Substring(0, mnemonics[0].IndexOf('<'));
			}
			else
			{
				nodeName = mnemonics[0];
			}

			// A missing child is created with the suffix. An existing child must match: presence
			// of a suffix, zero base when asked, and the same maximum, or ApplicationException is
			// thrown.
			ScpiNode node = rootNode.FindChild(nodeName);
			if (node == null)
			{
				node = rootNode.AddChild(nodeName);
				if (hasNumericSuffix)
				{
					node.NumericSuffix = new SANumericSuffixDataElement(isZeroBased, maxNumericSuffix, false);
				}
			}
			else
			{
				if (hasNumericSuffix && node.NumericSuffix == null)
				{
					throw new ApplicationException("Inconsistent numeric suffix: Node \"" + node.ToString() + "\" does not have numeric suffix.");
				}
				if (!hasNumericSuffix && node.NumericSuffix != null)
				{
					throw new ApplicationException("Inconsistent numeric suffix: Node \"" + node.ToString() + "\" has numeric suffix.");
				}
				if (hasNumericSuffix && node.NumericSuffix != null)
				{
					if (isZeroBased)
					{
						var saNumericSuffix = node.NumericSuffix as SANumericSuffixDataElement;
						if (saNumericSuffix == null || !saNumericSuffix.IsZeroBased)
						{
							throw new ApplicationException("Inconsistent numeric suffix: Numeric suffix of node \"" + node.ToString() + "\" is not zero based.");
						}
					}
					if (maxNumericSuffix != node.NumericSuffix.MaxValue)
					{
						throw new ApplicationException("Inconsistent numeric suffix: Numeric suffix of node \"" + node.ToString() + "\" has differnt max value.");
					}
				}
			}

			// The last name returns its node; otherwise recursion continues below it.
			if (mnemonics.Count == 1)
				return node;

			mnemonics.RemoveAt(0);
			return GetScpiNode(node, mnemonics);
		}

		/// <summary>
		/// Parses "&lt;base,max&gt;" or "&lt;max&gt;". "&lt;0,3&gt;" gives zero-based with max 3,
		/// and "&lt;4&gt;" gives one-based with max 4; no angle brackets returns false.
		/// </summary>
		private static bool ValidateNumericSuffix(string mnemonic, out int maxNumericSuffix, out bool isZeroBased)
		{
			int openIndex = mnemonic.IndexOf('<');
			int closeIndex = mnemonic.IndexOf('>');
			if (openIndex < 0 && closeIndex < 0)
			{
				maxNumericSuffix = 0;
				isZeroBased = false;
				return false;
			}
			// A "<" with no ">" after it, or empty brackets, falls through to the throw at the
			// end.
			if (closeIndex - openIndex > 1)
			{
				string suffixText = mnemonic.Substring(openIndex + 1, closeIndex - openIndex - 1);
				int commaIndex = suffixText.IndexOf(',');
				// Only "0" or "1" are accepted as base; anything else throws.
				if (commaIndex >= 0)
				{
					string baseText = suffixText.Substring(0, commaIndex);
					if (baseText == "0")
					{
						isZeroBased = true;
					}
					else if (baseText == "1")
					{
						isZeroBased = false;
					}
					else
					{
						throw new ArgumentException("Base index must be either 0 or 1.");
					}
					string maxText = suffixText.Substring(commaIndex + 1);
					try
					{
						maxNumericSuffix = int.Parse(maxText);
					}
					catch
					{
						throw new ArgumentException("Failed to parse string \"" + maxText + "\".");
					}
				}
				else
				{
					// Without a comma the suffix counts as one-based.
					isZeroBased = false;
					try
					{
						maxNumericSuffix = int.Parse(suffixText);
					}
					catch
					{
						throw new ArgumentException("Failed to parse string \"" + suffixText + "\".");
					}
				}
				return true;
			}
			// Reached for "<>" or for unmatched angle brackets.
			throw new ArgumentException("Max value of numeric suffix must be specified.");
		}

		#endregion

		/// <summary>
		/// Signature of the NAMes query callback that returns the result name list.
		/// </summary>
		private delegate string StringResultQueryDelegate();
	}
}
