/*
 * Runs the TD-SCDMA Power vs Time measurement: builds its parameters, dependency rules and event
 * hooks, drives a MAC measurement object through setup, acquisition and result processing, and
 * serves traces to SCPI queries. The constructor creates and binds the data dictionary parameters,
 * registers dependency infos and subscribes to change events; ConstructRelationWithMac must then
 * be called to create the MAC measurement, the IQ acquisition engine, the auto-ranging helper,
 * SetupMac, ResultsGenerator, the serializer and SetupAssistant. OnSetup, OnAcquisition and
 * OnProcessResults are the state machine steps. OnMacCompleted raises a ready flag that
 * OnProcessResults consumes under m_lockValue, which is also the SyncRoot shared with the result
 * serializer.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Threading;

using Keysight.Ccl.Api.UI;
using Common.DR;

using BriroDor.Instrument;

using BriroDor.Types;
using ExtensionMethods = BriroDor.Types.ExtensionMethods;

using BriroDor.Application;

using BriroDor.InstInterfaces;

using BriroDor.MAC;

using Keysight.SA.Data;

using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;

using BriroDor.Utils;

using BriroDor.Measurements.Misc;
using BriroDor.Measurements.MeasurementOperation;

using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.SystemInternal;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
namespace BriroDor.Measurements.TdPvT
{
    public class TdscdmaPvTMeasurement : MeasurementBase
	{
		/// <summary>
		/// Ceiling on acquired samples; MemoryLimitCheck shortens the acquisition time when
		/// acquisition time times sample rate exceeds this count.
		/// </summary>
		public const int ACQ_POINTS_MEM_LIMIT = 1900000;
		/// <summary>
		/// Number of traces served by MeasReadFetch; also the upper bound, exclusive, for trace
		/// indices in GetCalcDataParameters and the size of the slot arrays in
		/// UpdateMeasReadFetchData.
		/// </summary>
		public const int NUM_OF_MEAS_TRACES = 9;
		
		private PvTMeasurementResultSerializer m_xsb;
		/// <summary>
		/// Created in ConstructRelationWithMac, so it stays null between construction and that
		/// call; every setup, acquisition and resource method dereferences it.
		/// </summary>
		private PvTTdscdma             m_macMeas;
		
		private SetupMac m_setupMac;
		private ResultsGenerator m_resultsGenerator;
		
		/// <summary>
		/// Set by OnMacCompleted when the MAC measurement finishes and cleared by OnProcessResults
		/// once the results are fetched; true means unread results are waiting.
		/// </summary>
		private bool m_isMacResultsReady = false;
		/// <summary>
		/// Volatile because it is set by result processing and read or cleared through the public
		/// ResultsUpdated property by other callers.
		/// </summary>
		private volatile bool m_resultsUpdated = false;

		/// <summary>
		/// Guards result fetching and limit checking in OnProcessResults; exposed as SyncRoot and
		/// handed to the result serializer so both use the same lock.
		/// </summary>
		private readonly object m_lockValue = new object();

		private IEnumParameter m_rfSignalInput;
		private IEnumParameter m_inputCoupling;
		private IEnumParameter m_refOscSrc;
		private IRelativeAmplitudeParameter m_extGainPreamp;
		private IRelativeAmplitudeParameter m_extGainMs;
		private IRelativeAmplitudeParameter m_extGainBts;
		private IEnumParameter m_extGainValueSelection;
		private IEnumParameter m_trigger1OutMode;
		private IEnumParameter m_trigger1OutPolarity;
		private IEnumParameter m_trigger2OutMode;
		private IEnumParameter m_trigger2OutPolarity;

		private readonly IMessageService m_messageService;
		
		private PvTMarkerDataHandler m_markerDataHandler;
		private DiagAcqParamEventHandlers m_diagAcqParamsEvents;

		private AutoAttenuator m_autoAttenMop = null;
		private AutoFeGain m_AutoFeGainMop = null;
		protected AutoPowerRanging m_AutoPowerRangingMop = null;
		
		private IFrequencyParameter m_infoBw; 
		private IEnumParameter m_ifFilterType;
		
		/// <summary>
		/// True while this measurement has not itself switched continuous mode off; Start sets it
		/// false when it forces single mode so Exit knows to switch continuous mode back on.
		/// </summary>
		private bool m_isInitialContMode = true;
		
		private SetupAssistant m_setupAssistant;
		private PreselectorParamEvents _preselectorEvents;
		private TriggerParamEvents _triggerParamEvents;

		/// <summary>
		/// Shared IQ acquisition engine created in ConstructRelationWithMac; the auto-ranging
		/// helper is built on it and Dispose disposes it through IDisposable.
		/// </summary>
		private IMacSyncEngine m_commonIqAcq;

		#region Public Propeties

		public ResultsGenerator ResultsGen { get { return m_resultsGenerator; } }
		
		public PvTMarkerDataHandler MarkerDataHandler { get { return m_markerDataHandler; } }

		public bool ResultsUpdated { get { return m_resultsUpdated; } set { m_resultsUpdated = value; } }

		public object SyncRoot { get { return m_lockValue; } }
		
		#endregion
		
		#region Construction, Initialization and Disposal
		
		/// <summary>
		/// Setup steps run in a fixed order: the state factories must create parameters before
		/// BindDataObjects looks them up, and InitializeEvents subscribes on the bound fields, so a
		/// missing parameter would make it throw. MAC objects are not created here.
		/// </summary>
		public TdscdmaPvTMeasurement(string name, IApplication app, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base(name, app, measConfig)
        {
			DisplayName = "Power vs Time";
			ScpiName = "PVTime";
        	HelpContext = 27075;

            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
			
			Initialize();
			CreateDataObjects();
			BindDataObjects();
			CreateMeasReadFetch();
			InitializeDR();
			InitializeEvents();
			
			MappingYAxisUnitParam();
		}
		
		/// <summary>
		/// Points the five amplitude parameters at the shared Y axis unit and impedance parameters
		/// so they display in the same unit; nothing is linked when either shared parameter is
		/// absent.
		/// </summary>
		private void MappingYAxisUnitParam()
		{
			var yAxisUnitParam = DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
			var impedanceParam = DataDictionary.SafeGet<IImpedanceParameter>("Impedance");
			if (yAxisUnitParam != null 
			    && impedanceParam != null)
			{
				var parameter = DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
				parameter.AmplitudeUnit = yAxisUnitParam;
				parameter.Impedance = impedanceParam;
				
				parameter = DataDictionary.SafeGet<IAmplitudeParameter>("PVT_MeanPower");
				parameter.AmplitudeUnit = yAxisUnitParam;
				parameter.Impedance = impedanceParam;
				
				parameter = DataDictionary.SafeGet<IAmplitudeParameter>("PVT_OffPower");
				parameter.AmplitudeUnit = yAxisUnitParam;
				parameter.Impedance = impedanceParam;
				
				parameter = DataDictionary.SafeGet<IAmplitudeParameter>("PVT_MaxPower");
				parameter.AmplitudeUnit = yAxisUnitParam;
				parameter.Impedance = impedanceParam;
				
				parameter = DataDictionary.SafeGet<IAmplitudeParameter>("PVT_MinPower");
				parameter.AmplitudeUnit = yAxisUnitParam;
				parameter.Impedance = impedanceParam;
			}
		}
		
		/// <summary>
		/// Removes every handler added in InitializeEvents and InitializeExtGainEvents, except the
		/// AttenParamFactory hook, and disposes the MAC objects; the MAC references are nulled even
		/// when disposing is false.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_macMeas != null)
				{
					m_macMeas.Completed -= OnMacCompleted;
					m_macMeas.Dispose();
				}
				
				if (m_rfSignalInput != null)
				{
					m_rfSignalInput.ValueChanged -= DoAbortAndRestart;
				}
				
				if (m_inputCoupling != null)
				{
					m_inputCoupling.ValueChanged -= DoAbortAndRestart;
				}

				if (m_refOscSrc != null)
				{
					m_refOscSrc.ValueChanged -= DoAbortAndRestart;
				}

				if (m_diagAcqParamsEvents != null)
				{
					m_diagAcqParamsEvents.UpdateDiagAcqData -= DoAbortAndRestart;
				}

				// The external gain handlers are only attached when the selection parameter
				// exists, so removal follows the same condition.
				if (m_extGainValueSelection != null)
				{
					if (m_extGainPreamp != null)
					{
						m_extGainPreamp.ValueChanged -= ExtGainPreampValueChanged;
					}
					
					if (m_extGainMs != null)
					{
						m_extGainMs.ValueChanged -= ExtGainMsValueChanged;
					}
					
					if (m_extGainBts != null)
					{
						m_extGainBts.ValueChanged -= ExtGainBtsValueChanged;
					}
				}
				
				if (m_trigger1OutMode != null)
				{
					m_trigger1OutMode.ValueChanged -= DoAbortAndRestart;
				}
				
				if (m_trigger1OutPolarity != null)
				{
					m_trigger1OutPolarity.ValueChanged -= DoAbortAndRestart;
				}
				
				if (m_trigger2OutMode != null)
				{
					m_trigger2OutMode.ValueChanged -= DoAbortAndRestart;
				}
				
				if (m_trigger2OutPolarity != null)
				{
					m_trigger2OutPolarity.ValueChanged -= DoAbortAndRestart;
				}

				if (DataDictionary != null)
				{
					IEnumParameter<RadioDevice> radioDevParam = DataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
					if (radioDevParam != null)
					{
						radioDevParam.ValueChanged -= RadioDeviceValueChanged;
					}
					
					IEnumParameter optAttenMinClipParam = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
					if (optAttenMinClipParam != null)
					{
						optAttenMinClipParam.DataTouched -= OptAttenMinClipDataTouched;
					}
				}
				
				if (m_commonIqAcq != null)
				{
					((IDisposable)m_commonIqAcq).Dispose();
				}
			}

			m_macMeas = null;
			m_commonIqAcq = null;
			
			base.Dispose(disposing);
		}

		/// <summary>
		/// Installs an active IF database using the shared IQ path and resets the ready and
		/// continuous-mode flags before the constructor builds anything else.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();
			
			_viewAdapter.InitializeDisplayTitle("Power vs Time", MeasurementViewAdapter.DisplayTitleScpi.DisplayTitle);
			
			_dataDictionary["ActiveIFDB"] = new ActiveIFDatabase(_dataDictionary, IFPathSelection.SharedIQ, false);
			
			m_isMacResultsReady = false;
			
			m_isInitialContMode = true;
		}
		
		/// <summary>
		/// Registers UpdateMeasReadFetchData as the callback that supplies each of the
		/// NUM_OF_MEAS_TRACES traces to MEAS, READ and FETCH queries under this measurement's SCPI
		/// name.
		/// </summary>
		private void CreateMeasReadFetch()
		{
			_measReadFetch = new MeasReadFetch(ScpiName, NUM_OF_MEAS_TRACES, true, 
			                                    new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));
		}
		
		/// <summary>
		/// Adds each state factory to the manager, which creates the parameters in the data
		/// dictionary, then adjusts defaults of some of them. The info bandwidth and filter type
		/// are read only after the IF factories have run, and each value is set to its new default
		/// so the current value matches it.
		/// </summary>
		protected virtual void CreateDataObjects()
		{
			StateFactoryManager factoryMgr = new StateFactoryManager(DataDictionary, ScpiExtender);
			
			m_markerDataHandler = new PvTMarkerDataHandler(_dataDictionary);
			factoryMgr.Add(new StateFactoryMarker(ScpiName, m_markerDataHandler, DataDictionary), true);

			factoryMgr.Add(new DiagAcqParamFactory(DataDictionary, ScpiName, null), true);

			m_diagAcqParamsEvents = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);
			factoryMgr.Add(new StateFactoryAverage(DataDictionary, ScpiName), true);
			
			factoryMgr.Add(new StateFactoryTimeFreq(DataDictionary, this), true);

			factoryMgr.Add(new SharedFreqStateFactory(DataDictionary, _parentApp, BuildExcludeList(), true, false), true);
			factoryMgr.Add(new StateFactoryMeasSetup(DataDictionary), true);
			factoryMgr.Add(new StateFactoryIF(DataDictionary, this), true);
			
			m_infoBw = DataDictionary["PVT_InfoBw"] as IFrequencyParameter;
			m_ifFilterType = DataDictionary["PVT_IFFilterType"] as IEnumParameter;
			// The info bandwidth default is 1.28e6 when an arbitrary sample rate is available and
			// the SetupMac key is on, and 1.30e6 otherwise.
			if (IFPathStateHelpers.IsArbitrarySampleRateAvailable && SetupMac.KeyOfRRC == true)
			{
				m_infoBw.DefaultValue = 1.28e6;
			}
			else
			{
				m_infoBw.DefaultValue = 1.30e6;
			}
			m_infoBw.Value = m_infoBw.DefaultValue;
			m_ifFilterType.DefaultValue = PhysicsEnums.RBWType.Gaussian;
			m_ifFilterType.Value = m_ifFilterType.DefaultValue;
			
			// The IF path selection parameters are created only when the parent dictionary does
			// not already hold them, so a parameter set shared at the parent level is reused
			// rather than duplicated.
			if (!_dataDictionary.Parent.Contains("IFPathMode"))
			{
				factoryMgr.Add(new IFPathSelectionStateFactory(_dataDictionary, false), true);
			}
			
			bool addExternalTrigger = true;
			factoryMgr.Add(new TriggerParamFactory(DataDictionary, ScpiName, true, true, 
			                                       MeasConfig.SupportBBIQ, new TriggerSource[] {TriggerSource.External}, 
			                                       PeriodTrigSyncSource.ChannelPower, false, addExternalTrigger, false),
			               true);
			// After the trigger factory builds the trigger parameters, the IO capture, video and
			// both protocol event sources are marked unsupported for this measurement.
			TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.IOCapAndTrigOut, false);
			TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Video, false);
			_triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);

			var trigSourceParam = DataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
			TriggerUtils.SetAllTrigSrcValues(trigSourceParam, TriggerSource.VssReferenceSignal);
			TriggerUtils.SetAllTrigSrcValues(trigSourceParam, TriggerSource.Matrix);
			TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.ProtocolEvent,  false);
			TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.ProtocolEvent2, false);

			factoryMgr.Add(new AttenParamFactory(DataDictionary), true);
			factoryMgr.Add(new FeGainStateFactory(DataDictionary), true);
			
			// Mechanical auto attenuation defaults to off here, and the current value is reset to
			// that default.
			IBooleanParameter useMechAttenAutoParam = DicUtil.SafeBind(DataDictionary, "UseMechAttenAuto", typeof(IBooleanParameter)) as IBooleanParameter;
			useMechAttenAutoParam.DefaultValue = false;
			useMechAttenAutoParam.Value = useMechAttenAutoParam.DefaultValue;
			
			factoryMgr.Add(new StateFactoryDataAcq(DataDictionary, ScpiName), true);

			factoryMgr.Add(new StateFactoryResults(DataDictionary), true);
			factoryMgr.Add(new StateFactoryTrace(DataDictionary), true);
			factoryMgr.Add(new StateFactoryDisplay(DataDictionary, ScpiName), true);
			factoryMgr.Add(new PreselectorParamStateFactory(DataDictionary), true);
			_preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);
			
			factoryMgr.Add(new MicrowavePathStateFactory(DataDictionary), true);

			// Runs after all factories so the marker handler can find the parameters they created.
			m_markerDataHandler.Initialize();
		}
		
		/// <summary>
		/// Names the two frequency parameters passed to SharedFreqStateFactory as excludable read
		/// arguments; the value stored for each key is true.
		/// </summary>
		private static Hashtable BuildExcludeList()
		{
			Hashtable excludableReadArguments = new Hashtable();
			excludableReadArguments.Add("Center Frequency UI",  true);
			excludableReadArguments.Add("Frequency Offset",     true);
			return excludableReadArguments;
		}

		/// <summary>
		/// Looks up parameters that InitializeEvents and Dispose subscribe to; SafeGet is used, so
		/// absent entries reach those methods as null.
		/// </summary>
		private void BindDataObjects()
		{
			m_rfSignalInput = DataDictionary.SafeGet<IEnumParameter>("RF Signal Input");
			m_inputCoupling = DataDictionary.SafeGet<IEnumParameter>("Input Coupling");
			m_refOscSrc = DataDictionary.SafeGet<IEnumParameter>("Reference Oscillator");
			GetReferenceOfExtGains();
			
			m_trigger1OutMode = DataDictionary.SafeGet<IEnumParameter>("Trig1Out");
			m_trigger1OutPolarity = DataDictionary.SafeGet<IEnumParameter>("Trig1OutPolarity");
			m_trigger2OutMode = DataDictionary.SafeGet<IEnumParameter>("Trig2Out");
			m_trigger2OutPolarity = DataDictionary.SafeGet<IEnumParameter>("Trig2OutPolarity");
		}
		
		/// <summary>
		/// Registers the dependency infos that keep coupled parameters consistent, then calls Init
		/// once all are added. The state lock is set first so resolution runs under the data
		/// object's lock.
		/// </summary>
		private void InitializeDR()
		{
			IDataContainer dataContainer = this;
			IDataDictionary dataDictionary = dataContainer.DataDictionary;

			// Three dependency sets used by the attenuation and band-zero infos: all include
			// center frequency and info bandwidth, plus preamp state in the first and electrical
			// attenuator state in the second.
			Type[]  attenDR = new Type[]{typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo), typeof(InternalPreampOnOffDepInfo)};
			Type[]  attenDR2 = new Type[]{typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo), typeof(ElecAttenOnDepInfo)};
			Type[]  attenDR3 = new Type[]{typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo)};
			
			IFrequencyParameter cf = DicUtil.SafeBind(dataDictionary, "Center Frequency", typeof(IFrequencyParameter)) as IFrequencyParameter;
			IFrequencyParameter infoBw = DicUtil.SafeBind(dataDictionary, "PVT_InfoBw", typeof(IFrequencyParameter)) as IFrequencyParameter;
			IBooleanParameter preampOn = DicUtil.SafeBind(dataDictionary, "Internal Preamp", typeof(IBooleanParameter)) as IBooleanParameter;
			IRelativeAmplitudeParameter totalAtten = dataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
			IBooleanParameter ifGainAutoState = DicUtil.SafeBind(dataDictionary, "IFGainAuto", typeof(IBooleanParameter)) as IBooleanParameter;
			IBooleanParameter ifGainOnState = DicUtil.SafeBind(dataDictionary, "IFGain", typeof(IBooleanParameter)) as IBooleanParameter;


			DependencyResolver.StateLock = DataObject.SyncRoot;
			DependencyResolver.Add(new AvgStateDepInfo(dataDictionary));
			DependencyResolver.Add(new AvgNumberDepInfo(dataDictionary));
			DependencyResolver.Add(new AvgModeDepInfo(dataDictionary));
			DependencyResolver.Add(new AvgTypeDepInfo(dataDictionary));
			DependencyResolver.Add(new CenterFrequencyDepInfo(dataDictionary));
			DependencyResolver.Add(new CFStepDepInfo(dataDictionary));
			DependencyResolver.Add(new IsBandZeroDepInfo(dataDictionary, infoBw, attenDR3));
			DependencyResolver.Add(new InfoBWDepInfo(dataDictionary));
			DependencyResolver.Add(new InfoBwTypeDepInfo(dataDictionary));
			DependencyResolver.Add(new PreAdcFilterBwDepInfo(dataDictionary));
			DependencyResolver.Add(new PreAdcFilterOnOffDepInfo(dataDictionary));
			DependencyResolver.Add(new RefOscDepInfo(dataDictionary));
			DependencyResolver.Add(new ExtFreqRefDepInfo(dataDictionary));
			DependencyResolver.Add(new SignalInputDepInfo(dataDictionary));
			DependencyResolver.Add(new InputCouplingDepInfo(dataDictionary));
			
			TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, true, false, true, true);
			
			DependencyResolver.Add(new InternalPreampOnOffDepInfo(dataDictionary));
			DependencyResolver.Add(new InternalPreampBandDepInfo(dataDictionary));
			
			DependencyResolver.Add(new IfGainAutoManDepInfo(ifGainAutoState));
			DependencyResolver.Add(new IfGainStateDepInfo(ifGainOnState, ifGainAutoState, totalAtten, preampOn, cf, infoBw));
			
			AttenParamFactory.AddAttenDepInfos(dataDictionary,       DependencyResolver, infoBw, attenDR,  attenDR2);
			AttenParamFactory.AddPreAdjustAutoAttenDepInfos(dataDictionary, DependencyResolver, infoBw);
			AttenParamFactory.AddAttenAbortAndRestartDepInfos(dataDictionary, DependencyResolver, this, true);
			
			// Front-end gain dependencies, including the one that aborts and restarts on a change,
			// are registered only on hardware that reports FE gain.
			if (IoUtils.FeGainAvailable() == true)
			{
				FeGainStateFactory.AddFeGainDepInfo(dataDictionary, DependencyResolver);
				FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(dataDictionary, DependencyResolver, this);
			}
			
			DependencyResolver.Add(new ExtGainPreampDepInfo(dataDictionary));				
			DependencyResolver.Add(new PointsInResultTraceDepInfo(dataDictionary));
			
			DependencyResolver.Add(new NoiseFloorDepInfo(dataDictionary));
			
			DependencyResolver.Add(new ResultCaptureTimeDepInfo(dataDictionary));			
			DependencyResolver.Add(new XScaleRefLevelRfEnvDepInfo(dataDictionary));
			DependencyResolver.Add(new XScaleDivRfEnvDepInfo(dataDictionary));
			DependencyResolver.Add(new XScaleRefPosRfEnvDepInfo(dataDictionary));
			DependencyResolver.Add(new XAutoScalingRfEnvDepInfo(dataDictionary));
			
			DependencyResolver.Add(new YScaleRefLevelRfEnvDepInfo(dataDictionary));
			DependencyResolver.Add(new YScaleDivRfEnvDepInfo(dataDictionary));
			DependencyResolver.Add(new YScaleRefPosRfEnvDepInfo(dataDictionary));
			DependencyResolver.Add(new YAutoScalingRfEnvDepInfo(dataDictionary));
			DependencyResolver.Add(new DoYAutoScaleDepInfo(dataDictionary));
			
			DependencyResolver.Add(new MaxPwrInAvgTraceDepInfo(dataDictionary));
			
			DependencyResolver.Add(new MaxHoldStateDepInfo(dataDictionary));
			DependencyResolver.Add(new MinHoldStateDepInfo(dataDictionary));
			
			DependencyResolver.Add(new MaxHoldTraceDepInfo(dataDictionary));
			DependencyResolver.Add(new MinHoldTraceDepInfo(dataDictionary));
			
			DependencyResolver.Add(new LimitMaskStateDepInfo(dataDictionary));
			
			DependencyResolver.Add(new TdMeasTimesDepInfo(dataDictionary));
			DependencyResolver.Add(new TdTriggerSourceDepInfo(dataDictionary));			
			TdscdmaModeDependencyHelper.AddModeDependencyInfo(DependencyResolver, dataDictionary);

			AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);

			// The general restart info is given the microwave path control dep info name as its
			// only exclusion.
			DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, new string[] {typeof(MicrowavePathControlDepInfo).Name}));
            
            //microwave path
            Type[]  mwDepTypes = { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo) };
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true,
            new LowBandSwitchBypassDepInfo(base.DataDictionary, mwDepTypes));
            
            DependencyResolver.Add(new PvTRestartDepInfo(this));
			
			// Must follow every Add; infos added after Init are outside this call.
			DependencyResolver.Init();
		}		
		
		/// <summary>
		/// Creates the result serializer under the measurement's SyncRoot so saves and loads do not
		/// overlap result processing, and lists center frequency and info bandwidth as the
		/// frequency parameters it tracks. Needs m_resultsGenerator, so it runs from
		/// ConstructRelationWithMac.
		/// </summary>
		private void InitializeMeasResultSerializer()
		{
			string[] freqTrackingParamNameList = new string[] { "Center Frequency", "PVT_InfoBw" };
			m_xsb = new PvTMeasurementResultSerializer(SyncRoot, 
			                                                           freqTrackingParamNameList, 
			                                                           (Keysight.SA.Data.DataDictionary)DataDictionary, 
			                                                           ParentApplication.ApplicationInfo.ScpiName,
			                                                           "PVT",
			                                                           m_resultsGenerator);											   
			
			DataSerializers.Add(DataContainerType.Measurement, m_xsb);
		}
		
		/// <summary>
		/// Wires parameter changes that invalidate the current acquisition to AbortAndRestart.
		/// Radio device and the attenuation range option are optional and are only hooked when
		/// present.
		/// </summary>
		private void InitializeEvents()
		{
			AttenParamFactory.RestartAttenParameterValueChanged += this.DoAbortAndRestart;
			AttenParamFactory.InitializeEvents(this);
			
			m_rfSignalInput.ValueChanged += DoAbortAndRestart;
			m_inputCoupling.ValueChanged += DoAbortAndRestart;
			m_refOscSrc.ValueChanged += DoAbortAndRestart;
			
			m_diagAcqParamsEvents.UpdateDiagAcqData += DoAbortAndRestart;

			InitializeExtGainEvents();

			m_trigger1OutMode.ValueChanged += DoAbortAndRestart;
			m_trigger1OutPolarity.ValueChanged += DoAbortAndRestart;
			
			m_trigger2OutMode.ValueChanged += DoAbortAndRestart;
			m_trigger2OutPolarity.ValueChanged += DoAbortAndRestart;
			
			
			IFrequencyParameter cf = _dataDictionary["Center Frequency"] as IFrequencyParameter;
			IFrequencyParameter infoBw = _dataDictionary["PVT_InfoBw"] as IFrequencyParameter;
			SubscribeToFrequencyChangeEvents(cf, infoBw);

			IEnumParameter<RadioDevice> radioDevParam = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
			if (radioDevParam != null)
			{
				radioDevParam.ValueChanged += RadioDeviceValueChanged;
			}
			
			IEnumParameter optAttenMinClipParam = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
			if (optAttenMinClipParam != null)
			{
				optAttenMinClipParam.DataTouched += OptAttenMinClipDataTouched;
			}
		}
		
		/// <summary>
		/// The enforce flag is set before the restart, so the restart sees it.
		/// </summary>
		private void OptAttenMinClipDataTouched(object sender, EventArgs e)
		{
			// if user makes auto clipping switch to manual, force a change.
			// this will reinit the opt atten params
			var enforceAutoAttenParam = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
			enforceAutoAttenParam.Value = true;
			AbortAndRestart(true);
		}
		
		#endregion
		
		/// <summary>
		/// Builds the MAC side of the measurement and must run before the first setup. It creates
		/// the Power vs Time MAC object, subscribes to its completion, then creates the shared IQ
		/// acquisition engine and, when the engine exists, exactly one auto-ranging helper chosen
		/// in priority order: auto FE gain, then RF input power ranging, then the auto attenuator.
		/// needToCreateOneMop is true only when a helper was built.
		/// </summary>
		public void ConstructRelationWithMac(string appName)
		{
			MacFactory factory = MacMetaFactory.Create();
			// Power vs Time Measurement
			m_macMeas = (PvTTdscdma)factory.CreateMeasurement("BriroDor.MAC.PvTTdscdma", appName, "MeasScience");
			m_macMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);
			
			m_macMeas.Completed += new EventHandler(OnMacCompleted);
			
			IPhysicsRequestFactories physicsRequestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
			m_macMeas.PhysicsServerLocation = physicsRequestFactories.HostName;

			bool needToCreateOneMop = false;
			m_commonIqAcq = (IMacSyncEngine)factory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", physicsRequestFactories.HostName);
			if (m_commonIqAcq != null)
			{
				m_commonIqAcq.AddParentArrayManagerObserver(this.ArrayManagerObserver);
				if (IoUtils.AutoFeGainAvailable())
				{
					m_AutoFeGainMop = new AutoFeGain(m_commonIqAcq, this.DataDictionary);
					needToCreateOneMop = true;
				}
				else if (IoUtils.RFInputPowerRangingAvailable)
				{
					m_AutoPowerRangingMop = new AutoPowerRanging(m_commonIqAcq, this.DataDictionary);
					AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop in ChpMeas.", m_AutoPowerRangingMop != null);
					needToCreateOneMop = true;
				}
				else
				{
					m_autoAttenMop = new AutoAttenuator(m_commonIqAcq, this.DataDictionary);
					AssertUtil.DebugAssert("Unable to create m_autoAttenMop in TdscdmaPvTMeas.", m_autoAttenMop != null);
					needToCreateOneMop = true;
				}
			}
			// SetupMac and ResultsGenerator are created after the helper selection because they
			// take the helpers and the MAC object; the serializer then needs the results
			// generator.
			m_setupMac = new SetupMac(this, m_macMeas, needToCreateOneMop, m_commonIqAcq, m_autoAttenMop, DataDictionary, m_AutoFeGainMop, m_AutoPowerRangingMop);
			m_resultsGenerator = new ResultsGenerator(this, m_macMeas, DataDictionary);

			InitializeMeasResultSerializer();
			
			m_setupAssistant = new SetupAssistant(this, m_macMeas);
			m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, m_macMeas.AmpcorHandler));
			m_setupAssistant.AddOperation(new MPAdapterAmpcorAssignOperation(m_setupAssistant, m_macMeas.MPAdapterAmpcorHandler));
			m_setupAssistant.AddOperation(new PathControlParameterAssignOperation());
            // The RF input power range operation is added only when power ranging is available.
            if (IoUtils.RFInputPowerRangingAvailable)
			{
				m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
			}

			// Called last, after all setup operations are registered and the completion handler is
			// attached.
			m_macMeas.Initialize(null);
		}

		/// <summary>
		/// Forces single mode when starting in continuous mode and records that in
		/// m_isInitialContMode, so Exit can switch continuous mode back on. Example: continuous on,
		/// Start sets it off and the flag false; Exit then sets it on and the flag true.
		/// </summary>
		public override void Start()
		{
			base.Start();
			
			if (ContinuousMode.Value)
			{
				m_isInitialContMode = false;
				ContinuousMode.Value = false;
			}
		}
		
		public override void Exit()
		{
			base.Exit();
			
			if(!this.m_isInitialContMode)
			{
				ContinuousMode.Value = true;
				m_isInitialContMode = true;
			}
		}
			
		/// <summary>
		/// Applies parameter values to the MAC object, runs the setup operations, then sets up the
		/// MAC. MemoryLimitCheck reads the MAC's actual acquisition values after that call, and
		/// result buffers and max/min hold traces are reset last so the new setup starts with empty
		/// results.
		/// </summary>
		protected override void	OnSetup()
		{
			SetupMacParametersOnSetup();
			m_setupAssistant.Run();
			m_macMeas.Setup();

			MemoryLimitCheck();
			
			m_resultsGenerator.ClearResults();
			m_resultsGenerator.InitializeMaxMinHoldTrace();			
		}
		
		protected override void OnAcquisition()
		{
			// The running average count is handed to the MAC before each execute.
			m_macMeas.AverageCount = _averageCounter.Value;
			m_macMeas.Execute();
		}
		
		/// <summary>
		/// Consumes MAC results under m_lockValue. With new results, it fetches them and averages
		/// only when averaging is off, the count is below 2 or a burst was found; limits are
		/// checked only when a burst was found. Without a burst, the average counter is stepped
		/// back so the pass does not count, and the method sleeps 100 ms and returns. Without new
		/// results, limits are rechecked with the true argument when the last burst was found.
		/// </summary>
		protected override void OnProcessResults()
		{
			((IStatusBitsManager)_statusBitsManager).SetStatusBits(m_macMeas.StatusBits);
			
			lock (m_lockValue)
			{
				if (m_isMacResultsReady == true)
				{
					m_resultsGenerator.GetMacResults();
					m_isMacResultsReady = false;
					
					if (AverageState.Value == false || AverageCounter.Value < 2 || m_resultsGenerator.LastBurstFound)
					{
						m_resultsGenerator.ContMode = ContinuousMode.Value;
						m_resultsGenerator.DoAverage();
						
						m_resultsUpdated = true;
						_dirtyMarker.Value = false;
					}
					
					if (m_resultsGenerator.LastBurstFound == true)
					{  // only do limit checking if burst found

						m_resultsGenerator.DoLimitChecking(false);
						DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail")
							.Value = m_resultsGenerator.ClimitsFail;
					}

					// The mask is hidden only when averaging is off or the count is below 2 and no
					// burst was found. Example: averaging on, count 3, no burst: the inner test is
					// false, so the value is true.
					bool allowToShowLimitMask = !((AverageState.Value == false
						 || AverageCounter.Value < 2) && false == m_resultsGenerator.LastBurstFound);
					((IBooleanParameter)DicUtil.SafeBind(DataDictionary, "PVT_AllowToShowLimitMask", typeof(IBooleanParameter)))
						.Value = allowToShowLimitMask;

					// Handle Average Count differently
					if (false == m_resultsGenerator.LastBurstFound)
					{
						// The counter is never stepped below zero.
						if (AverageCounter.Value > 0)
						{
							AverageCounter.Value--;
						}
						Thread.Sleep(100); // Slow down acquisitions to 100ms
						return;
					}
				}
				else
				{
					if (m_resultsGenerator.LastBurstFound == true)
					{  // only do limit checking if burst found

						m_resultsGenerator.DoLimitChecking(true);
						DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail")
							.Value = m_resultsGenerator.ClimitsFail;

						m_resultsUpdated = true;
        	            _dirtyMarker.Value = false;
					}
				}
			}
		}

		protected override void OnAbort(MeasStateMachine.MeasState lastState)
		{
			m_macMeas.Abort();
		}
		
		/// <summary>
		/// Enables the MAC object and prepares it and the results generator, then clears the
		/// updated flag so stale results are not reported. The unit conversion format string
		/// appends the current amplitude unit to the value format.
		/// </summary>
		public override void PrepareResources()
		{
			base.PrepareResources();
			m_macMeas.Enabled = true;
			m_macMeas.PrepareResources();
			m_resultsGenerator.PrepareResources();
			
			m_resultsUpdated = false;

			if (DataDictionary.Contains("UnitConversionForYAxisUnit"))
			{
				var yAxisParam = DataDictionary.SafeGet<IAmplitudeParameter>("UnitConversionForYAxisUnit");
				yAxisParam.FormatString = "{0:A5}" + yAxisParam.AmplitudeUnit;
			}
			_triggerParamEvents.PrepareResources();
		}
		
		/// <summary>
		/// Releases the auto-attenuator and FE gain helpers when they were created, then disables
		/// and releases the MAC object and results generator.
		/// </summary>
		public override void ReleaseResources()
		{
			base.ReleaseResources();

			if (m_autoAttenMop != null)
			{
				m_autoAttenMop.ReleaseResources();
			}
			if (m_AutoFeGainMop != null)
			{
				m_AutoFeGainMop.ReleaseResources();
			}
			
			m_macMeas.Enabled = false;
			m_macMeas.ReleaseResources();
			m_resultsGenerator.ReleaseResources();
		}
		
		/// <summary>
		/// Clears the burst-not-found state and publishes that once when it was set, so the status
		/// does not outlive the run.
		/// </summary>
		public override void Stop()
		{
			base.Stop();
			if (_statusBitsManager.BurstNotFoundState == true)
			{
				_statusBitsManager.BurstNotFoundState = false;				
				_statusBitsManager.PublishBurstNotFoundStatus();
			}			
		}
		
		/// <summary>
		/// Defers dependency resolution so both auto flags change before one Resolve. CoupleAll
		/// turns them on and posts an advisory message; any other option turns them off and clears
		/// the message line.
		/// </summary>
		public override void DoAutoCouple(CoupleType option)
        {
			bool on = (option == CoupleType.CoupleAll);
            DependencyResolver.DeferResolve();
            DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State").Value = on;
            DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto").Value = on;
            DependencyResolver.Resolve();
			if (m_messageService != null)
			{
				if (on)
				{
					m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.AreaLabelCoupling_ItemValueCoupled));
				}
				else
				{
					m_messageService.ClearMsgLine();
				}
			}
         }
		
		private void DoAbortAndRestart(object sender, EventArgs e)
		{
			AbortAndRestart();
		}

		/// <summary>
		/// For the radio device tested here, the trigger uses the protocol source when the platform
		/// reports protocol events and otherwise RF burst or periodic with an absolute RF burst
		/// level of -60.0; any other device uses the external source. A missing platform flag reads
		/// as false. The measurement restarts afterwards.
		/// </summary>
		private void RadioDeviceValueChanged(object sender, EventArgs e)
		{
			IEnumParameter<RadioDevice> radioDevParam = _dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
			IEnumParameter<TriggerSource> trigSourceParam = _dataDictionary["TriggerSource"] as IEnumParameter<TriggerSource>;
			Hashtable platformInfoTable = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			bool protocolEventSupported = platformInfoTable.SafeGet("Protocol Event Available", false);
			RadioDevice radioDevice = radioDevParam.Value;

			if (radioDevice == RadioDevice.NOKIA_TD_SCDMA_UE)
			{
				if (protocolEventSupported)
				{
					TriggerUtils.SetAllTrigSrcValues(trigSourceParam, TriggerSource.Protocol);
				}
				else
				{
					TriggerUtils.SetAllTrigSrcValues(trigSourceParam, TriggerSource.RFBurst, TriggerSource.Periodic);
					
					IEnumParameter rfTrigLevelType = _dataDictionary["RFBurst Trigger Level Type"] as IEnumParameter;
					IAmplitudeParameter rfLevelAbsBurstTrigger = _dataDictionary["RFBurst Trigger Level Abs"] as IAmplitudeParameter;
					rfTrigLevelType.Value = RfBurstTriggerLevelType.Absolute;
					rfLevelAbsBurstTrigger.Value = (double)-60.0;
				}
			}
			else
			{
				TriggerUtils.SetAllTrigSrcValues(trigSourceParam, TriggerSource.External, TriggerSource.External);
			}

            AbortAndRestart();
		}
		
		/// <summary>
		/// Re-enables the electrical attenuator state parameter after the base preset runs.
		/// </summary>
		protected override void OnPresetting(object sender, EventArgs e)
		{
			base.OnPresetting(sender, e);
		
			IBooleanParameter param = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
			param.Enabled = true;
		}
		
		/// <summary>
		/// After a preset, the Calculate Climits Fail parameter is set to true.
		/// </summary>
		protected override void OnPresetted(object sender, EventArgs e)
		{
			base.OnPresetted(sender, e);
			
			DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value = true;
		}
		
		#region Private Implementation

		/// <summary>
		/// Runs when the MAC raises Completed: sets the ready flag read by OnProcessResults, copies
		/// the MAC status bits and signals the state machine that current data is ready.
		/// </summary>
		private void OnMacCompleted(object source, EventArgs args)
		{
			Trace.WriteLineIf(_debug.TraceInfo, "OnMacCompleted", _name);
			m_isMacResultsReady = true;
			((IStatusBitsManager)_statusBitsManager).SetStatusBits(m_macMeas.StatusBits);
			SignalMeasControlEv(MeasControlEv.CurrentDataIsReady);
		}
		
		// Return X magnifier and boolean indicating if data is complex for each trace
        // Used by generic calculate commands in base class
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
        {
			// Index 1 uses the sample rate as its X magnifier; all other indices use 1.0.
			xMagnifier = this.GetXMagnifierOfTrace(index); 

			// Is it Complex Trace
			isComplex = this.IsComplexTrace(index);

			// Valid indices are 0 to 8. Enums queries are refused for index 1, and Return queries
			// for indices 0 and 1. Example: index 1 with Return gives false; index 5 with Return
			// gives true.
			bool ok;

			// support range
            if ((index >= 0) && (index < NUM_OF_MEAS_TRACES))
            {
                ok = true;
            }
            else
            {
                ok = false;
            }
			
			if (commandType == CalcDataCommandType.Enums && index == 1)
				ok = false;
			
			if (commandType == CalcDataCommandType.Return)
			{
				if (index == 0 || index == 1)
					ok = false;
			}
			
            return ok;
        }
		
		/// <summary>
		/// Index 1 reads the PVT_SampleRate parameter; every other index returns 1.0.
		/// </summary>
		protected virtual double GetXMagnifierOfTrace(int index)
		{
			double xMagnifier;
			if (index == 1)
			{
				xMagnifier = DataDictionary.SafeGet<IDoubleParameter>("PVT_SampleRate").Value;
			}
			else
			{
				xMagnifier = 1.0;
			}
			return xMagnifier;
		}
		
		/// <summary>
		/// Only trace 0 is complex.
		/// </summary>
		protected virtual bool IsComplexTrace(int index)
		{
			bool complex;
			
			if (index == 0)
			{
				complex = true;
			}
			else
			{
				complex = false;
			}
			return complex;
		}

		/// <summary>
		/// Errors from SetupMac are caught, asserted in debug builds and logged, so setup continues
		/// with the remaining steps.
		/// </summary>
		private void SetupMacParametersOnSetup()
		{
			try
			{
				m_setupMac.SetMacOnSetup();
			}				
			catch (Exception e)
			{
				AssertUtil.DebugAssert("", false, e);
				MessageLogger.Instance.Publish("PvTMeasurement.SetupMacParametersOnSetup", EventLogEntryType.Error, e.Message.ToString());
			}
		}
		
		
		/// <summary>
		/// Builds the answer for one trace index. Slot traces are expanded to nine fixed positions:
		/// each position starts at -999.0 and entry i of the slot average and width traces is
		/// written to the position given by entry i of the slot index trace. Example: slot indices
		/// [2, 5] and averages [a, b] give a at position 2, b at 5, and -999.0 elsewhere. Slot
		/// indices must lie in 0 to 8 or the write throws. Indices outside 0 to 8 return null.
		/// </summary>
		private ListValue UpdateMeasReadFetchData(int index)
		{
			double[] slotAvgPowerTrace = new double[9];
			double[] slotWidthTrace = new double[9];
			
			IIntParameterArray slotIndeTrace  = DataDictionary["PVT_SlotIndexTrace"] as IIntParameterArray;
			SAListParameter<double> slotAvgPwrTraceParam = DataDictionary["PVT_SlotAvgPwrTrace"] as SAListParameter<double>;
			SAListParameter<double> slotWidthTraceParam = DataDictionary["PVT_SlotWidthTrace"] as SAListParameter<double>;

			for (int i = 0; i < 9; i++)
			{
				slotAvgPowerTrace[i] = -999.0;
				slotWidthTrace[i] = -999.0;
			}
			for (int i = 0; i < slotIndeTrace.Size; i++)
			{
				int index2 = slotIndeTrace[i].Value;
				slotAvgPowerTrace[index2] = (double)slotAvgPwrTraceParam.Value[i];
				slotWidthTrace[index2] = (double)slotWidthTraceParam.Value[i];
			}

			
			switch (index)
			{
				/* 
				 * 0:  Trace 1 IQ Data
				 * 1:  Trace 2 Spectrum Data
				 * 2:  Trace 3 IQ Abs Data
				 * 3:  Trace 4: Max Hold Data	
				 * 4:  Trace 5: Min Hold Data
				 * 5:  Trace 6: Upper Limit Mask	
				 * 6:  Trace 7: Lower Limit Mask
				 * 7:  Trace 8:  Slot Avg Power Data
				 * 8:  Trace 9:  Slot Width Data
				 */
				
				case 0:
					return m_resultsGenerator.RawIQDataArray.GetSAListValue();
					
				case 1:
					return new ListValue(m_resultsGenerator.ScpiIndex1Results);
					
				case 2:
					return new ListValue(m_resultsGenerator.IQ_dBm.InnerArray());
					
				case 3:
					return m_resultsGenerator.MaxHoldTrace.GetSAListValue();
					
				case 4:
					return m_resultsGenerator.MinHoldTrace.GetSAListValue();
					
				case 5:
					return ((SAListParameter<double>)DicUtil.SafeBind(DataDictionary,
							   "PVT_UpperLimitMaskTrace",
							   typeof (SAListParameter<double>))).Value;
					
				case 6:
					return ((SAListParameter<double>)DicUtil.SafeBind(DataDictionary,
							   "PVT_LowerLimitMaskTrace",
							   typeof (SAListParameter<double>))).Value;

				case 7:
					return new ListValue(slotAvgPowerTrace);

				case 8:
					return new ListValue(slotWidthTrace);
				
				default:
					break;
			}
			
			return null;
		}
		
		
		
		#region External Gain Event Handling Functions
		
		/// <summary>
		/// The as casts leave a field null when the parameter is missing or of another type;
		/// InitializeExtGainEvents and Dispose check for that.
		/// </summary>
		private void GetReferenceOfExtGains()
		{
			m_extGainPreamp = DataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
            m_extGainMs = DataDictionary["ExtGainMsDb"] as IRelativeAmplitudeParameter;
            m_extGainBts = DataDictionary["ExtGainBtsDb"] as IRelativeAmplitudeParameter;
            m_extGainValueSelection = DataDictionary["ExternalGainValueSelection"] as IEnumParameter;
		}
		
		private double GetExtGainValue()
		{
			if (m_extGainValueSelection != null)
			{
				if ((ExtGain)m_extGainValueSelection.Value == ExtGain.ExtGainPreampDb)
				{
					if (m_extGainPreamp == null)
					{
						return 0.0;
					}
					return (double)(m_extGainPreamp.Value);
				}
				else if ((ExtGain)m_extGainValueSelection.Value == ExtGain.ExtGainBtsDb)
				{
					if (m_extGainBts == null)
					{
						return 0.0;
					}
					
					return (double)(m_extGainBts.Value);
				}
				else
				{
					if (m_extGainMs == null)
					{
						return 0.0;
					}
					return (double)(m_extGainMs.Value);
				}
			}
				
			return 0.0;			
		}

		/// <summary>
		/// Each gain handler is attached only when both the selection parameter and that gain
		/// parameter exist.
		/// </summary>
		private void InitializeExtGainEvents()
		{
			if (m_extGainValueSelection != null)
			{
				if (m_extGainPreamp != null)
				{
					m_extGainPreamp.ValueChanged += ExtGainPreampValueChanged;
				}
				
				if (m_extGainMs != null)
				{
					m_extGainMs.ValueChanged += ExtGainMsValueChanged;
				}
				
				if (m_extGainBts != null)
				{
					m_extGainBts.ValueChanged += ExtGainBtsValueChanged;
				}
			}
		}
		
		/// <summary>
		/// A gain change restarts the measurement only when that gain is the selected one. Example:
		/// with the mobile gain selected, a change to the preamp gain is ignored.
		/// </summary>
		private void ExtGainPreampValueChanged(object sender, EventArgs e)
		{
			if ((ExtGain)m_extGainValueSelection.Value == ExtGain.ExtGainPreampDb)
			{
				AbortAndRestart();
			}
		}
		
		private void ExtGainMsValueChanged(object sender, EventArgs e)
		{
			if ((ExtGain)m_extGainValueSelection.Value == ExtGain.ExtGainMsDb)
			{
				AbortAndRestart();
			}
		}
		
		private void ExtGainBtsValueChanged(object sender, EventArgs e)
		{
			if ((ExtGain)m_extGainValueSelection.Value == ExtGain.ExtGainBtsDb)
			{
				AbortAndRestart();
			}
		}
		
		#endregion
		
		/// <summary>
		/// Example: an actual acquisition time of 0.1 and a sample rate of 2e7 give 2,000,000
		/// samples, above the 1,900,000 limit, so an out-of-memory error is posted and the MAC
		/// acquisition time is set to 1,900,000 times the actual sample interval.
		/// </summary>
		private void MemoryLimitCheck()
		{
			double acqTime = m_macMeas.ActualAcqTime;
			double uesiMhz = m_macMeas.ActualSampleInterval;
			double sampleRate = IFBwUtilities.GetSampleRate(uesiMhz);
			
			double sampleCount = acqTime * sampleRate;
			
			if (sampleCount > ACQ_POINTS_MEM_LIMIT)
			{
				m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.OutOfMemory, "Memory limit caused Data Acquisition to be truncated");
				
				double clippedAcqTime = ACQ_POINTS_MEM_LIMIT * uesiMhz;
				m_macMeas.AcquisitionTime = clippedAcqTime;
			}
		}
		
		[Conditional("DEBUG")]
		private void DisplayDebugMessage(string msg)
		{
			m_messageService.PostAdvisoryMsg(msg);
		}

		/// <summary>
		/// Refreshes the valid microwave path settings from the implemented-path table whenever
		/// this measurement is swapped in.
		/// </summary>
		protected override void SwappedIn()
		{
			base.SwappedIn ();

			// microwave path
			System.Collections.Hashtable mwImplemented = this._dataDictionary.SafeGet<System.Collections.Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, mwImplemented);
		}
		#endregion
	}
}
