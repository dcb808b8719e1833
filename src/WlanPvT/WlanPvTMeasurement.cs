/*
 * Runs a WLAN power-versus-time measurement. The constructor builds the parameter set, dependency
 * rules and event wiring. ConstructRelationWithMac then creates the MAC engine, its IQ acquisition
 * helper and the results generator that the state-machine stages use. OnSetup, OnAcquisition and
 * OnProcessResults drive the engine in that order, and OnProcessResults acts on new data after
 * OnMacCompleted sets a flag and signals ProcessResults. Ramp limit levels come from
 * data-dictionary parameters or the LIST LEVel SCPI commands, and results are shared under
 * SyncRoot and served to SCPI reads through UpdateMeasReadFetchData.
 */
#region using

using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Xml.Serialization;
using System.Web;

using Agilent.TMFramework;
using Agilent.TMFramework.InstrumentIO;
using Agilent.TMFramework.DataAnalysis;
using Agilent.TMFramework.DataVisualization;
using Agilent.TMFrameworkInternal;
using Agilent.TMFrameworkInternal.DataAnalysis;
using Agilent.TMFrameworkInternal.DataVisualization;
using Agilent.TMFrameworkInternal.InstrumentIO;


using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa;
using BriroDor.GpsaTypes;
using BriroDor.Serialize;
using BriroDor.Application.ResourceCatalog;
using BriroDor.GPSA;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using Agilent.SAPhysics.Interfaces17;
using Agilent.SAPhysics;
using BriroDor.Measurements.MeasurementOperation;
using WlanCommon;
using Xsa.Measurement.Core;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA;
using Keysight.SA.Application;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using Keysight.SA.Graph.DrawEngine;
using Keysight.SA.Measurements;
using Task = System.Threading.Tasks.Task;
using Common.DR;
using BriroDor.Measurements.Misc;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;
#endregion

namespace BriroDor.Measurements.WlanPvT
{
    /// <summary>
    /// Summary description for PvTMeasurement.
    /// </summary>
    public class WlanPvTMeasurement : MeasurementBase
    {
        //Non-maskable limit is from MXA - sized to the smallest option
        public const int ACQ_POINTS_MEM_LIMIT = 4194304;
        /// <summary>
        /// Number of trace indexes handed to MeasReadFetch; GetCalcDataParameters accepts indexes 0
        /// through 7, while UpdateMeasReadFetchData supplies data for 0 to 4 and returns null for
        /// the others.
        /// </summary>
        public const int NUM_OF_MEAS_TRACES = 8;
        public const int TOTAL_SLOTS_NUMBER = 20;

        #region Attributes

        /// <summary>
        /// Lock that OnProcessResults holds while it fetches, averages and limit-checks results; it
        /// is exposed as SyncRoot and given to the result serializer so both work under the same
        /// lock.
        /// </summary>
        private object m_lockValue = new object();
        PvTMeasurementResultSerializer m_xsb;
        BriroDor.MAC.PvTWlan m_MacMeas;
        SetupMac m_SetupMac;
        private SetupAssistant m_setupAssistant;
        ResultsGenerator m_ResultsGenerator;
        /// <summary>
        /// Set by OnMacCompleted when the engine finishes and cleared by OnProcessResults once it
        /// has fetched the results; while it is false, a ProcessResults pass only rechecks limits
        /// on the existing results.
        /// </summary>
        bool m_isMacResultsReady;
        /// <summary>
        /// Set true when results have been averaged or limit-checked, and reset in
        /// PrepareResources; volatile so reads through ResultsUpdated see the latest write without
        /// taking SyncRoot.
        /// </summary>
        volatile bool m_resultsUpdated;
        /// <summary>
        /// Requests one X and Y autoscale on the next results pass; OnSetup sets it and
        /// OnProcessResults clears it after scaling, so the axes are scaled once per setup rather
        /// than on every update.
        /// </summary>
        bool m_isAutoScaleNeeded = true;
        public ResultsGenerator ResultsGen
        {
            get { return m_ResultsGenerator; }
        }
        public bool ResultsUpdated
        {
            get { return m_resultsUpdated; }
            set { m_resultsUpdated = value; }
        }

        public object SyncRoot
        {
            get { return m_lockValue; }
        }

        public MarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        #region  ENUM data objects

        private IEnumParameter m_rfSignalInput;
        private IEnumParameter m_inputCoupling;
        
        private IEnumParameter m_refOscSrc;
        private IFrequencyParameter m_refFreq;

        private IRelativeAmplitudeParameter m_extGainPreamp;
        private IRelativeAmplitudeParameter m_extGainMS;
        private IRelativeAmplitudeParameter m_extGainBTS;
        private IEnumParameter m_extGainValueSelection;
        private IEnumParameter m_trigger1OutMode;
        private IEnumParameter m_trigger1OutPolarity;

        private IEnumParameter m_trigger2OutMode;
        private IEnumParameter m_trigger2OutPolarity;

        private IMessageService m_messageService;
        private MarkerDataHandler m_markerDataHandler;

        /// <summary>
        /// Its UpdateDiagAcqData event is routed by InitializeEvents to the shared
        /// abort-and-restart handler.
        /// </summary>
        private DiagAcqParamEventHandlers m_diagAcqParamsEvents;
        #endregion

        #region PROGRESSIVE MODE
        /// <summary>
        /// ConstructRelationWithMac creates at most one of these three ranging helpers, chosen by
        /// hardware support; the other two stay null.
        /// </summary>
        private AutoAttenuator m_AutoAttenMop;
        protected AutoFeGain m_AutoFeGainMop;
        protected AutoPowerRanging m_AutoPowerRangingMop;

        protected IRelativeAmplitudeParameter m_mixerLevelOffset;
        #endregion

        #region RADIO DEVICE SPECIFIC

        private IFrequencyParameter m_InfoBW;
        private IEnumParameter m_IFFilterType;
        protected IBooleanParameter m_noisePowAcqNeeded;
        protected IBooleanParameter m_predictedDANLAcqNeeded;
        private IEnumParameter m_radioStd;

        #endregion

        #region WLAN USER LIMIT DATA OBJECTS
        
        /// <summary>
        /// Ramp limit levels in dB; the ValueChanged handlers keep the up start at or below the up
        /// end and the down end at or below the down start.
        /// </summary>
        private IRelativeAmplitudeParameter m_UpStartLevel;
        private IRelativeAmplitudeParameter m_UpEndLevel;
        private IRelativeAmplitudeParameter m_DownStartLevel;
        private IRelativeAmplitudeParameter m_DownEndLevel;
        private ITimeParameter m_BurstTime;
        private ITimeParameter m_RampTimeLength;
        private ITimeParameter m_MaxRampDownTime;
        private ITimeParameter m_MaxRampUpTime;
        private IEnumParameter m_LimitFail;
        #endregion

        #region EVENT
        private PreselectorParamEvents _preselectorEvents;
        private TriggerParamEvents _triggerParamEvents;
        /// <summary>
        /// Synchronous IQ acquisition engine created next to the MAC measurement; the ranging
        /// helpers are built on it, and Dispose releases it.
        /// </summary>
        private IMacSyncEngine _commonIQAcq;
        #endregion
        #endregion
        #region Constructor
        /// <summary>
        /// The call order matters. CreateDataObjects builds the marker handler and registers the
        /// factory parameters that later steps look up, and InitializeEvents subscribes to fields
        /// filled by BindDataObjects and CreateDataObjects. m_markerDataHandler.Initialize needs
        /// the handler that CreateDataObjects builds. The MAC engine is not created here:
        /// ConstructRelationWithMac must run before PrepareResources or any setup stage, because
        /// those use m_MacMeas, m_SetupMac and m_setupAssistant directly.
        /// </summary>
        public WlanPvTMeasurement(IApplication app, IMeasConfig measConfig)
                                : base("PVT", app, measConfig)
        {
            DisplayName = "Power vs Time";
            ScpiName = "PVTime";
            HelpContext = 46000;
           
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
                       
            // Dispatch all data objects and math traces
            Initialize();
            CreateDataObjects();
            
            BindDataObjects();
            CreateMeasReadFetch();

            InitializeDR();

            // Delegate all events
            InitializeEvents();
            m_markerDataHandler.Initialize();

            // Registers an all-markers-off action on this measurement's CALCulate MARKer AOFF SCPI
            // command and stores it in the data dictionary under AllOffAction.
            ImmediateAction allOffAction = new ImmediateAction();
            allOffAction.CustomerVisible = true;
            allOffAction.DisabledErrorMessage = "";
            allOffAction.IsArray = false;
            allOffAction.CallbackDelegate = new MarkerDataHandler.MarkerImmDel(m_markerDataHandler.MarkerAllOff);
            ScpiExtender.SetImmediateActionCommand(allOffAction, string.Format(":CALCulate:{0}:MARKer<>:AOFF", ScpiName));
            DataDictionary.Add("AllOffAction", allOffAction);

            // Marker Peak Search
            ImmediateAction peakSearch = new ImmediateAction();
            peakSearch.CustomerVisible = true;
            peakSearch.DisabledErrorMessage = "";
            peakSearch.IsArray = true;
            peakSearch.CallbackDelegate = new MarkerDataHandler.MarkerImmDelIndex(m_markerDataHandler.MarkerMax);
            ScpiExtender.SetImmediateActionCommand(peakSearch, string.Format(":CALCulate:{0}:MARKer<{1}>:MAXimum", ScpiName, 12.ToString()));

            // Lets other components reach the marker handler through the common interface rather
            // than the concrete type.
            InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), m_markerDataHandler);
            // The peak search action goes into the data dictionary only under the WPF
            // presentation; its SCPI command was registered above in either case.
            if (IsWpfPresentation())
            {
                DataDictionary.Add("PeakSearchAction", peakSearch);
            }
            
        }

        #region Dispose/Initialize

        /// <summary>
        /// Unsubscribes OnMacCompleted before disposing the engine, so the handler is no longer
        /// attached to a disposed object. Both engine references are cleared even when disposing is
        /// false, and base disposal runs last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_MacMeas != null)
                {
                    m_MacMeas.Completed -= OnMacCompleted;
                    m_MacMeas.Dispose();
                }
                if (_commonIQAcq != null)
                {
                    _commonIQAcq.Dispose();
                }

            }
            m_MacMeas = null;
            _commonIQAcq = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Resets the MAC-ready flag and creates a fresh active IF path database in the data
        /// dictionary, starting with the path unset.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _viewAdapter.InitializeDisplayTitle("Power vs Time");
            m_isMacResultsReady = false;

            // this dictionary maintains the Active IF path and its corresponding parameters in the Data dictionary.
            _dataDictionary["ActiveIFDB"] = new ActiveIFDatabase(_dataDictionary, IFPathSelection.Unset,MeasConfig.SupportAuxWB);
        }

        /// <summary>
        /// MeasReadFetch serves NUM_OF_MEAS_TRACES trace indexes and calls UpdateMeasReadFetchData
        /// to get the data for each one.
        /// </summary>
        private void CreateMeasReadFetch()
        {
            _measReadFetch = new MeasReadFetch(this.ScpiName, NUM_OF_MEAS_TRACES, /*bEnableSCPI:*/ true, UpdateMeasReadFetchData);
        }

        /// <summary>
        /// Keeps the up-ramp start below the up-ramp end. A start at or above the end is pulled
        /// down to the end; for example, an end of -3 dB and a requested start of -1 dB leave the
        /// start at -3 dB. Any change restarts the measurement.
        /// </summary>
        private void m_UpStartLevel_ValueChanged(object sender, EventArgs e)
        {
            if (m_UpStartLevel.Value >= m_UpEndLevel.Value)
            {
                m_UpStartLevel.Value = m_UpEndLevel.Value;
            }
            AbortAndRestart();
        }

        /// <summary>
        /// Mirror of the start-level rule: an up end at or below the up start is raised to the
        /// start, so the end stays at or above the start, and then the measurement restarts.
        /// </summary>
        private void m_UpEndLevel_ValueChanged(object sender, EventArgs e)
        {
            if (m_UpEndLevel.Value <= m_UpStartLevel.Value)
            {
                m_UpEndLevel.Value = m_UpStartLevel.Value;
            }
            AbortAndRestart();
        }

        /// <summary>
        /// Down-ramp levels run the other way: the start must stay above the end. A start at or
        /// below the end is raised to it; for example, an end of -20 dB and a requested start of
        /// -25 dB give -20 dB.
        /// </summary>
        private void m_DownStartLevel_ValueChanged(object sender, EventArgs e)
        {
            if (m_DownStartLevel.Value <= m_DownEndLevel.Value)
            {
                m_DownStartLevel.Value = m_DownEndLevel.Value;
            }
            AbortAndRestart();
        }

        /// <summary>
        /// A down end at or above the down start is lowered to the start, which keeps the end at or
        /// below the start before the restart.
        /// </summary>
        private void m_DownEndLevel_ValueChanged(object sender, EventArgs e)
        {
            if (m_DownEndLevel.Value >= m_DownStartLevel.Value)
            {
                m_DownEndLevel.Value = m_DownStartLevel.Value;
            }
            AbortAndRestart();
        }

        /// <summary>
        /// Burst and ramp time limits have no range rule here; any change to them only restarts the
        /// measurement.
        /// </summary>
        private void m_BurstTime_ValueChanged(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

        private void m_RampTimeLength_ValueChanged(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

        /// <summary>
        /// Does nothing while a saved state is being recalled. Otherwise the preset values are
        /// applied inside a deferred resolve, so dependent parameters resolve once after all
        /// changes. If a deferral is already open, the outer caller's Resolve covers it. The
        /// handler is also hooked to DataTouched, so touching the standard without changing it
        /// restarts the measurement too.
        /// </summary>
        private void m_radioStd_ValueChanged(object sender, EventArgs e)
        {
            if (ParentApplication.IsStateRecalling)
            {
                return;
            }

            if (m_radioStd != null)
            {
                if (_dependencyResolver.IsDeferResolve)
                {
                    SetRadioStdDependentPresetValues();
                }
                else
                {
                    _dependencyResolver.DeferResolve();

                    SetRadioStdDependentPresetValues();

                    _dependencyResolver.Resolve();
                }

                AbortAndRestart();
            }
        }

        private void SetRadioStdDependentPresetValues()
        {
            if (m_radioStd == null)
                return;
        }
        #endregion

        #region PVT - CREATE DATA OBJECTS
        /// <summary>
        /// Creates the data objects for the PVT measurement.
        /// </summary>
        virtual protected void CreateDataObjects()
        {
            // Collects the state factories that create this measurement's parameters and SCPI
            // bindings; every factory here is added with the flag true.
            StateFactoryManager stateFactories = new StateFactoryManager(DataDictionary, _scpiExtender);

            // Create factory for parameters common with I/Q Meas (like Input Atten, IF Gain, Trigger)
            stateFactories.Add(new IQCommonParamFactory(_dataDictionary), true);
            stateFactories.Add(new DiagAcqParamFactory(DataDictionary, ScpiName, null), true);
            m_diagAcqParamsEvents = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);
            stateFactories.Add(new StateFactoryAverage(DataDictionary, ScpiName), true);
            stateFactories.Add(new StateFactoryTimeFreq(DataDictionary,this), true);
            stateFactories.Add(new StateFactoryMeasSetup(DataDictionary), true);
            stateFactories.Add(new StateFactoryIF(DataDictionary,this), true);

            // Caches the info bandwidth and radio standard parameters, then forces the IF filter
            // type to resolution bandwidth as both its default and its current value.
            m_InfoBW = DataDictionary.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            m_radioStd = _dataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
            m_IFFilterType = DataDictionary.SafeGet<IEnumParameter>("PVT_IFFilterType");
            m_IFFilterType.DefaultValue=BriroDor.MAC.PhysicsEnums.RBWType.ResolutionBW;
            m_IFFilterType.Value = m_IFFilterType.DefaultValue;

            // Platform capabilities come from a hashtable. Each of these keys must be present,
            // because unboxing a missing entry to bool throws.
            Hashtable ht = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool hasVideoTriggerSource = (bool)ht["Video Trigger Available"];
            bool hasRFBurstTriggerSource = (bool)ht["RFBurst Trigger Available"];
            bool hasPeriodicTimerSource = (bool)ht["Periodic Timer Available"];

            // The trigger factory gets the video and RF burst availability from the platform and
            // an Immediate-only source list; the calls that follow switch individual sources on or
            // off for this measurement.
            TriggerParamFactory tf = new TriggerParamFactory(DataDictionary, this.ScpiName, hasVideoTriggerSource, hasRFBurstTriggerSource, MeasConfig.SupportBBIQ, new TriggerSource[] { TriggerSource.Immediate }, PeriodTrigSyncSource.GSMTSC, false, true);

            // Restrict Periodic timer
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Period, hasPeriodicTimerSource);

            // Restrict Internal triggers not applicable to WlanTx
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Internal, false);
            // Internal video and internal RF burst triggers are allowed only when the platform
            // reports the matching source.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.IntVideo, hasVideoTriggerSource);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.IntRFBurst, hasRFBurstTriggerSource);

            // add the trigger factory to the factories
            stateFactories.Add(tf, true);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, base.EventsManager);

            // The IF path selection factory is added only when the parent dictionary does not
            // already hold IFPathMode.
            if(!_dataDictionary.Parent.Contains("IFPathMode"))
            {
				stateFactories.Add(new global::BriroDor.Measurements.IFPathSelectionStateFactory(_dataDictionary, /*bAdded:*/false), true);
			}

            //The TriggerSource is being bound from StateFactoryResults without the TriggerSourceBlocks
            IEnumParameter<TriggerSource> TriggerSourceEnumParam = DataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            TriggerUtils.SetAllTrigSrcValues(TriggerSourceEnumParam,TriggerSource.Immediate);
            TriggerUtils.SetAllTrigSrcValues(TriggerSourceEnumParam,TriggerSource.RFBurst);
            
            stateFactories.Add(new AttenParamFactory(DataDictionary), true);
            stateFactories.Add(new FeGainStateFactory(DataDictionary), true);
            (DicUtil.SafeBind(DataDictionary, "UseMechAttenAuto",
                typeof(IBooleanParameter)) as IBooleanParameter).DefaultValue = false;
            (DicUtil.SafeBind(DataDictionary, "UseMechAttenAuto",
                typeof(IBooleanParameter)) as IBooleanParameter).Value =
                (DicUtil.SafeBind(DataDictionary, "UseMechAttenAuto",
                typeof(IBooleanParameter)) as IBooleanParameter).DefaultValue;            
            stateFactories.Add(new StateFactoryDataAcq(DataDictionary, ScpiName), true);
            stateFactories.Add(new StateFactoryResults(DataDictionary), true);
            stateFactories.Add(new StateFactoryTrace(DataDictionary), true);
            stateFactories.Add(new StateFactoryDisplay(DataDictionary, ScpiName), true);
            // The marker handler is built with 12 here because StateFactoryMarker needs it; the
            // constructor later initializes it and publishes it as ICommonMarkerDataHandler.
            m_markerDataHandler = new MarkerDataHandler(12, DataDictionary);
            stateFactories.Add(new StateFactoryMarker(m_markerDataHandler, DataDictionary), true);
            stateFactories.Add(new PreselectorParamStateFactory(_dataDictionary), true);
            _preselectorEvents = new PreselectorParamEvents(_dataDictionary, base.EventsManager);

            // analog baseband settings.
            stateFactories.Add(new global::BriroDor.Measurements.MicrowavePathStateFactory(DataDictionary, useSupportFunctions: false
                                                                                                                , useAuxLLO: true
                                                                                                                , useStartFreq: true), /*bAdded:*/true);
        }

        /// <summary>
        /// Binds the data objects for the PVT measurement.
        /// </summary>
        private void BindDataObjects()
        {
            // Caches factory-created parameters that InitializeEvents subscribes to and that
            // GetExtGainValue reads.
            m_rfSignalInput = DataDictionary.SafeGet<IEnumParameter>("RF Signal Input");
            m_inputCoupling = DataDictionary.SafeGet<IEnumParameter>("Input Coupling");
            m_refOscSrc = DataDictionary.SafeGet<IEnumParameter>("Reference Oscillator");
            m_refFreq = DataDictionary.SafeGet<IFrequencyParameter>("Ext. FreqRef");
            GetReferenceOfExtGains();
            m_trigger1OutMode = DataDictionary.SafeGet<IEnumParameter>("Trig1Out");
            m_trigger1OutPolarity = DataDictionary.SafeGet<IEnumParameter>("Trig1OutPolarity");

            m_trigger2OutMode = DataDictionary.SafeGet<IEnumParameter>("Trig2Out");
            m_trigger2OutPolarity = DataDictionary.SafeGet<IEnumParameter>("Trig2OutPolarity");
            m_mixerLevelOffset = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset");
            
        }

        /// <summary>
        /// Registers the dependency rules that keep coupled parameters consistent, then initializes
        /// the resolver once all of them are added.
        /// </summary>
        private void InitializeDR()
        {
            IDataContainer dataContainer = this;
            IDataDictionary dataDictionary = dataContainer.DataDictionary;

            // Type lists naming the other rules that the attenuation and band-zero rules depend
            // on.
            Type[] preamp = new Type[] { typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo), typeof(InternalPreampOnOffDepInfo) };
            Type[] electricAtten = new Type[] { typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo), typeof(ElecAttenOnDepInfo) };
            Type[] mechAtten = new Type[] { typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo), typeof(PreAdjustForMinClipDepInfo) };
            Type[] mechAttenAutoDep = new Type[] { typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo) };
            IFrequencyParameter centerFreqParam = DicUtil.SafeBind(dataDictionary, "Center Frequency", typeof(IFrequencyParameter)) as IFrequencyParameter;
            IFrequencyParameter infoBandwidth = DicUtil.SafeBind(dataDictionary, "PVT_InfoBw", typeof(IFrequencyParameter)) as IFrequencyParameter;
            IBooleanParameter internalPreampParam = DicUtil.SafeBind(dataDictionary, "Internal Preamp", typeof(IBooleanParameter)) as IBooleanParameter;
            IRelativeAmplitudeParameter totalAttenuation = DicUtil.SafeBind(dataDictionary, "TotalAtten", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter;
            IBooleanParameter ifGainAuto = DicUtil.SafeBind(dataDictionary, "IFGainAuto", typeof(IBooleanParameter)) as IBooleanParameter;
            IBooleanParameter ifGainParam = DicUtil.SafeBind(dataDictionary, "IFGain", typeof(IBooleanParameter)) as IBooleanParameter;

            // Dependency resolution uses the shared data-object lock, which is set before any rule
            // is added.
            _dependencyResolver.StateLock = DataObject.SyncRoot;

            _dependencyResolver.Add(new WlanModeSetupRadioStdDepInfo(dataDictionary));
            _dependencyResolver.Add(new WlanPeakToMeanRatioDepInfo(dataDictionary));
            _dependencyResolver.Add(new WlanPvT.AvgStateDepInfo(dataDictionary));
            _dependencyResolver.Add(new WlanPvT.AvgNumberDepInfo(dataDictionary));
            _dependencyResolver.Add(new WlanPvT.AvgModeDepInfo(dataDictionary));
            _dependencyResolver.Add(new WlanPvT.AvgTypeDepInfo(dataDictionary));            
            _dependencyResolver.Add(new CenterFrequencyDepInfo(dataDictionary));
            _dependencyResolver.Add(new IsBandZeroDepInfo(dataDictionary, infoBandwidth, mechAttenAutoDep));
            // The IF path selection rules are added with the info bandwidth rule type named as
            // their dependency.
            IFPathStateHelpers.AddIFPathSelectionDepInfos(dataDictionary, _dependencyResolver, infoBandwidth, typeof(InfoBWDepInfo), ParentApplication, Name);
            _dependencyResolver.Add(new InfoBWDepInfo(dataDictionary));
            _dependencyResolver.Add(new InfoBWTypeDepInfo(dataDictionary));
            _dependencyResolver.Add(new PreAdcFilterBwDepInfo(dataDictionary));
            _dependencyResolver.Add(new PreAdcFilterOnOffDepInfo(dataDictionary));
            _dependencyResolver.Add(new RefOscDepInfo(dataDictionary));
            _dependencyResolver.Add(new ExtFreqRefDepInfo(dataDictionary));
            _dependencyResolver.Add(new SignalInputDepInfo(dataDictionary));
            _dependencyResolver.Add(new InputCouplingDepInfo(dataDictionary));
			
            // The trigger rules include delay resolution, delay limits and restart on delay
            // change; the video trigger rule depends on the platform flag, which is read again
            // here.
            Hashtable ht = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool hasVideoTriggerSource = (bool)ht["Video Trigger Available"];
            WlanCommon.TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, hasVideoTriggerSource,
                addTriggerDelayResolution: true, addTriggerDelayLimits: true, addTriggerDelayAbortAndRestart: true);
            
            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(dataDictionary));
            _dependencyResolver.Add(new InternalPreampBandDepInfo(dataDictionary));
            _dependencyResolver.Add(new IfGainAutoManDepInfo(ifGainAuto));
            _dependencyResolver.Add(new IfGainStateDepInfo(ifGainParam, ifGainAuto, totalAttenuation, internalPreampParam, centerFreqParam, infoBandwidth));

            // The attenuation rules receive the preamp and electronic attenuator dependency lists
            // built above.
            AttenParamFactory.AddAttenDepInfos(dataDictionary, _dependencyResolver, infoBandwidth, preamp, electricAtten);
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(dataDictionary, _dependencyResolver, infoBandwidth);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(dataDictionary, _dependencyResolver, this, true);                                    

			// Front-end gain rules and their restart rule are registered only on hardware that has
			// front-end gain.
			if (IoUtils.FeGainAvailable())
			{
                global::BriroDor.Measurements.FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);
                global::BriroDor.Measurements.FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, DependencyResolver, this);
			}

            // item dependencies
            _dependencyResolver.Add(new ExtGainPreampDepInfo(dataDictionary));
            _dependencyResolver.Add(new PointsInResultTraceDepInfo(dataDictionary));
            _dependencyResolver.Add(new MaxRampUpDepInfo(dataDictionary));
            _dependencyResolver.Add(new MaxRampDownDepInfo(dataDictionary));
            _dependencyResolver.Add(new ResultCaptureTimeDepInfo(dataDictionary));

            _dependencyResolver.Add(new XScaleRefLevelRfEnvDepInfo(dataDictionary));
            _dependencyResolver.Add(new XScaleDivRfEnvDepInfo(dataDictionary));
            _dependencyResolver.Add(new XAutoScaleRfEnvDepInfo(dataDictionary));
            _dependencyResolver.Add(new YScaleRefLevelRfEnvDepInfo(dataDictionary));
            _dependencyResolver.Add(new YScaleDivRfEnvDepInfo(dataDictionary));
            _dependencyResolver.Add(new YAutoScaleRfEnvDepInfo(dataDictionary));

            _dependencyResolver.Add(new XAutoScaleRiseDepInfo(dataDictionary));
            _dependencyResolver.Add(new XScaleRefLevelRiseDepInfo(dataDictionary));
            _dependencyResolver.Add(new XScaleDivRiseDepInfo(dataDictionary));
            _dependencyResolver.Add(new XAutoScaleFallDepInfo(dataDictionary));
            _dependencyResolver.Add(new XScaleRefLevelFallDepInfo(dataDictionary));
            _dependencyResolver.Add(new XScaleDivFallDepInfo(dataDictionary));

            _dependencyResolver.Add(new YAutoScaleRiseDepInfo(dataDictionary));
            _dependencyResolver.Add(new YScaleRefLevelRiseDepInfo(dataDictionary));
            _dependencyResolver.Add(new YScaleDivRiseDepInfo(dataDictionary));
            _dependencyResolver.Add(new YAutoScaleFallDepInfo(dataDictionary));
            _dependencyResolver.Add(new YScaleRefLevelFallDepInfo(dataDictionary));
            _dependencyResolver.Add(new YScaleDivFallDepInfo(dataDictionary));

            _dependencyResolver.Add(new ViewSelectEnumDepInfo(dataDictionary));
            _dependencyResolver.Add(new ViewSelectNumberDepInfo(dataDictionary));

            _dependencyResolver.Add(new MaxHoldStateDepInfo(dataDictionary));
            _dependencyResolver.Add(new MinHoldStateDepInfo(dataDictionary));
            _dependencyResolver.Add(new MaxHoldTraceDepInfo(dataDictionary));
            _dependencyResolver.Add(new MinHoldTraceDepInfo(dataDictionary));

            // The low-band switch bypass rule depends on the preamp, center frequency and info
            // bandwidth rules.
            var switchBypassExtraDeps = new Type[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo) };
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, new LowBandSwitchBypassDepInfo(DataDictionary, switchBypassExtraDeps));

            _dependencyResolver.Add(new PvTRestartDepInfo(this));

            AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);
            AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(this, DependencyResolver);

            //Setup view swich
            DependencyResolver.Add(new WlanCommon.ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>("ViewSwitch"), "ScpiViewSwitchDepInfo"));
            // Maps each view to its display name. The WPF view switch rule names the SCPI view
            // switch rule as ScpiViewSwitchDepInfo, so both strings must match.
            Dictionary<Enum, string> viewNameTable = new Dictionary<Enum, string>();
            viewNameTable.Add(WlanPvT.ViewSelect.Burst, "PVT Burst");
            viewNameTable.Add(WlanPvT.ViewSelect.RiseAndFall, "PVT Rise Fall");
            _dependencyResolver.Add(new WlanCommon.WpfSimpleViewSwitchDepInfo(DataDictionary,new string[] { "ScpiViewSwitchDepInfo" })
            {
                Measinfo = this.MeasurementInfo,
                ViewSwitchDataKey = "ViewSwitch",
                ViewNameTable = viewNameTable,
            });

            // Init runs once, after every rule above has been registered.
            _dependencyResolver.Init();
        }

        /// <summary>
        /// Initializes the measurement trace data serializer.
        /// </summary>
        private void InitializeMeasResultSerializer()
        {
            // The serializer records center frequency and info bandwidth with the results. It
            // initializes from m_ResultsGenerator, so it is called only after
            // ConstructRelationWithMac has created the generator.
            string[] relatedObjectsNames =
            {
                "Center Frequency",
                "PVT_InfoBw"
            };

            m_xsb = new PvTMeasurementResultSerializer(SyncRoot, relatedObjectsNames,
                (Keysight.SA.Data.DataDictionary)DataDictionary,
                ParentApplication.ApplicationInfo.ScpiName, "PVT");

            m_xsb.Initialize(m_ResultsGenerator);

            DataSerializers.Add(DataContainerType.Results, m_xsb);

        }

        private void InitializeEvents()
        {
            // Fetched again here; the radio standard handler is hooked to both ValueChanged and
            // DataTouched.
            m_radioStd = DataDictionary.SafeGet<IEnumParameter>("WLANRadioStd");
            if (m_radioStd != null)
            {
                m_radioStd.ValueChanged += m_radioStd_ValueChanged;
                m_radioStd.DataTouched += m_radioStd_ValueChanged;
            }
            // One shared handler restarts the measurement on changes to the input connector,
            // coupling, reference oscillator, diagnostic acquisition settings and trigger outputs.
            EventHandler absEventHandler = DoAbortAndRestart;

            AttenParamFactory.RestartAttenParameterValueChanged += absEventHandler;
            AttenParamFactory.InitializeEvents(this);
            // Touching the optimize mechanical attenuation range sets _EnforceAutoAtten and
            // restarts. The parameter may be absent, so it is null-checked before subscribing.
            IEnumParameter optimizeMechanicalAtten = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            if (optimizeMechanicalAtten != null)
            {
                optimizeMechanicalAtten.DataTouched += OptAttenMinClipDataTouched;
            }
            // handle changes in signal input connector
            m_rfSignalInput.ValueChanged += absEventHandler;

            // handle changes in input coupling AC (10 MHz crossover)
            m_inputCoupling.ValueChanged += absEventHandler;

            // handle changes in frequency standard oscillator 10 MHz OCXO-Int instead of External.
            m_refOscSrc.ValueChanged += absEventHandler;
            m_diagAcqParamsEvents.UpdateDiagAcqData += absEventHandler;

            InitializeExtGainEvents();

            m_trigger1OutMode.ValueChanged += absEventHandler;
            m_trigger1OutPolarity.ValueChanged += absEventHandler;

            m_trigger2OutMode.ValueChanged += absEventHandler;
            m_trigger2OutPolarity.ValueChanged += absEventHandler;


            // Center frequency and info bandwidth both feed IsACFrequencyLowerThan10MHz, so a
            // change to either re-runs the AC coupling check.
            EventHandler acCouplingFrequencyChanged = new EventHandler(OnACCouplingFrequencyChanged);
            IFrequencyParameter centerFrequencyParam = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter infoBwParam = _dataDictionary.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            centerFrequencyParam.ValueChanged += acCouplingFrequencyChanged;
            infoBwParam.ValueChanged += acCouplingFrequencyChanged;

            IBooleanParameter electricalAttenuatorBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
            // Level and time limits restart the measurement when they change. The max ramp times
            // and the fail setting only refresh results through OnLimit_ValueChanged.
            m_UpStartLevel = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_UpStartLevel");
            m_UpEndLevel = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_UpEndLevel");
            m_DownStartLevel = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_DownStartLevel");
            m_DownEndLevel = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_DownEndLevel");
            m_MaxRampUpTime = DataDictionary.SafeGet<ITimeParameter>("PvT_MaxRampUpTime");
            m_MaxRampDownTime = DataDictionary.SafeGet<ITimeParameter>("PvT_MaxRampDownTime");
            m_LimitFail = DataDictionary.SafeGet<IEnumParameter>("PvT_Fail");
            m_UpStartLevel.ValueChanged += new EventHandler(m_UpStartLevel_ValueChanged);
            m_UpEndLevel.ValueChanged += new EventHandler(m_UpEndLevel_ValueChanged);
            m_DownStartLevel.ValueChanged += new EventHandler(m_DownStartLevel_ValueChanged);
            m_DownEndLevel.ValueChanged += new EventHandler(m_DownEndLevel_ValueChanged);
            m_BurstTime = DataDictionary.SafeGet<ITimeParameter>("PvT_BurstTime");
            m_RampTimeLength = DataDictionary.SafeGet<ITimeParameter>("PvT_RampTimeLength");
            m_BurstTime.ValueChanged += new EventHandler(m_BurstTime_ValueChanged);
            m_RampTimeLength.ValueChanged += new EventHandler(m_RampTimeLength_ValueChanged);
            EventHandler limit_ValueChanged = new EventHandler(OnLimit_ValueChanged);
            m_MaxRampUpTime.ValueChanged += limit_ValueChanged;
            m_MaxRampDownTime.ValueChanged += limit_ValueChanged;
            m_LimitFail.ValueChanged += limit_ValueChanged;

        }
        #endregion

        void OptAttenMinClipDataTouched(object sender, EventArgs e)
        {
            IBooleanParameter _EnforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            _EnforceAutoAtten.Value = true;
            AbortAndRestart(true);
        }

        /// <summary>
        /// Creates and initializes the MAC.
        /// </summary>
        /// <param name="appName">app name is used to find the vxb resources for the MAC.</param>
        public void ConstructRelationWithMac(string appName)
        {
            // Creates the engine by type name from the app's MeasScience resources, routes its
            // array updates and its completion event to this object, and points it at the physics
            // server host.
            MacFactory macFactory = MacMetaFactory.Create();
            
            m_MacMeas = (BriroDor.MAC.PvTWlan)macFactory.CreateMeasurement("BriroDor.MAC.PvTWlan", appName, "MeasScience");

            m_MacMeas.AddParentArrayManagerObserver(ArrayManagerObserver);

            m_MacMeas.Completed += OnMacCompleted;
            
            IPhysicsRequestFactories iPRequestFactories = 
                InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            m_MacMeas.PhysicsServerLocation = iPRequestFactories.HostName;
            // Tells SetupMac whether the IQ acquisition engine is used for ranging. It becomes
            // true for power ranging and the auto attenuator, and stays false with front-end gain
            // or when no acquisition engine was created.
            bool isAcqUsed = false;
            _commonIQAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler",
                appName, "MeasScience", iPRequestFactories.HostName);
            if (_commonIQAcq != null)
            {
                _commonIQAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
                // Builds a single ranging helper, in order of priority: automatic front-end gain,
                // then RF input power ranging, then the auto attenuator.
                if (IoUtils.AutoFeGainAvailable())
                {
                    m_AutoFeGainMop = new AutoFeGain(_commonIQAcq, DataDictionary);
                }
                else if (IoUtils.RFInputPowerRangingAvailable)
                {
                    m_AutoPowerRangingMop = new AutoPowerRanging(_commonIQAcq, DataDictionary);
                    AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop in ChpMeas.", m_AutoPowerRangingMop != null);
                    isAcqUsed = true;
                }
                else
                {
                    m_AutoAttenMop = new AutoAttenuator(_commonIQAcq, DataDictionary);
                    isAcqUsed = true;

                }

            }
            // SetupMac, the results generator and then the serializer must be created in this
            // order, because the serializer initializes from the generator.
            m_SetupMac = new SetupMac(this, m_MacMeas, isAcqUsed,_commonIQAcq, m_AutoAttenMop, m_AutoFeGainMop, DataDictionary, _parentApp, m_AutoPowerRangingMop);
            m_ResultsGenerator = new ResultsGenerator(this, m_MacMeas, DataDictionary, _parentApp, _statusBitsManager);
            m_ResultsGenerator.AddParentArrayManagerObserver(ArrayManagerObserver);
            InitializeMeasResultSerializer();
            // The platform database is assigned to the engine before its Initialize call.
            m_MacMeas.PlatformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            m_MacMeas.Initialize(null);

            // The setup assistant's operations run on every OnSetup. Ampcor, multi-port adapter
            // ampcor and RF input power range assignment are added only when configured or
            // supported.
            m_setupAssistant = new SetupAssistant(this, m_MacMeas);
            if(MeasConfig.SupportAmpcor)
			{
				m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, m_MacMeas.AmpcorHandler));
			}
			if(MeasConfig.SupportMPAdapterAmpcor)
			{
				m_setupAssistant.AddOperation(new MPAdapterAmpcorAssignOperation(m_setupAssistant, m_MacMeas.MPAdapterAmpcorHandler));
			}
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }
        }
        #endregion

        #region Measurement Basic Control

        public override void Start()
        {
            base.Start();
        }

        public override void Exit()
        {
            base.Exit();
        }

        /// <summary>
        /// Performs the MeasState.Setup stage, where the data comes into the Meas by calling the MAC engine.
        /// </summary>
        protected override void OnSetup()
        {
            // Order matters here. MAC parameters and assistant operations are applied before the
            // engine's Setup, and the memory check reads the actual acquisition time and sample
            // interval after Setup. Results and hold traces are cleared before the next
            // acquisition, and the autoscale flag makes the first results pass rescale the axes.
            SetupMacParametersOnSetup();
            m_setupAssistant.Run();
            m_MacMeas.Setup();
            MemoryLimitCheck();
            m_ResultsGenerator.ClearResults();
            m_ResultsGenerator.InitializeMaxMinHoldTrace();
            m_isAutoScaleNeeded = true;
        }

        protected override void OnReady()
        {
        }

        protected override void OnAcquisition()
        {
            m_MacMeas.Execute();
        }

        protected override void OnProcessResults()
        {
            // Runs under SyncRoot so anyone holding the same lock sees a consistent set of
            // results.
            lock (m_lockValue)
            {

                // With new engine results, the results are fetched first. They are averaged only
                // when averaging is off, fewer than two averages are counted, or the last burst
                // was found. For example, with averaging on, a counter of 5 and no last burst, the
                // results are fetched but not averaged.
                if (m_isMacResultsReady)
                {
                    m_ResultsGenerator.GetMacResults();
                    m_isMacResultsReady = false;
                    if ((!AverageState.Value) || (AverageCounter.Value < 2) || m_ResultsGenerator.LastBurstFound)
                    {
                        m_ResultsGenerator.ContMode = ContinuousMode.Value;
                        m_ResultsGenerator.DoAverage();
                        m_resultsUpdated = true;
                        this._dirtyMarker.Value = false;
                    }

                    // Limit checking and the combined fail flag run only when the last burst was
                    // found.
                    if (m_ResultsGenerator.LastBurstFound)
                    {
                        m_ResultsGenerator.DoLimitChecking(false);
                        DataDictionary.SafeGet<IBooleanParameter>(
                            "Calculate Climits Fail").Value = m_ResultsGenerator.ClimitsFail;
                    }
                    // Autoscales once per setup. If a deferral is already open, the outer Resolve
                    // handles the dependent parameters; otherwise this code opens and closes its
                    // own deferral so X and Y scaling resolve together.
                    if (m_isAutoScaleNeeded)
                    {
                        if (DependencyResolver.IsDeferResolve)
                        {
                            PvTXAutoScaling.Execute(DataDictionary);
                            PvTYAutoScaling.Execute(DataDictionary);
                        }
                        else
                        {
                            DependencyResolver.DeferResolve();

                            PvTXAutoScaling.Execute(DataDictionary);
                            PvTYAutoScaling.Execute(DataDictionary);

                            DependencyResolver.Resolve();
                        }
                        m_isAutoScaleNeeded = false;
                    }

                    // The limit mask is shown when averaging is on with at least two averages
                    // counted, or when the last burst was found. For example, averaging on with a
                    // counter of 1 and no last burst hides it.
                    bool isAllowToShowLimitMask = (AverageState.Value && (AverageCounter.Value >= 2)) || m_ResultsGenerator.LastBurstFound;
                    var allowToShowLimitMaskParam = DicUtil.SafeBind(DataDictionary, "PVT_AllowToShowLimitMask", typeof(IBooleanParameter)) as IBooleanParameter;

                    allowToShowLimitMaskParam.Value = isAllowToShowLimitMask;


                    // Without a last burst, one count is taken back from the average counter, and
                    // the thread waits 100 ms before returning, still holding the lock.
                    if (!m_ResultsGenerator.LastBurstFound)
                    {
                        if (AverageCounter.Value > 0)
                        {
                            AverageCounter.Value = AverageCounter.Value - 1;
                        }

                        Thread.Sleep(100);
                        return;
                    }
                }
                else
                {
                    // Without new engine results, as when a limit change signals RefreshResults,
                    // limits are rechecked on the existing results with true, and the results are
                    // marked updated.
                    if (m_ResultsGenerator.LastBurstFound)
                    {
                        m_ResultsGenerator.DoLimitChecking(true);
                        DataDictionary.SafeGet<IBooleanParameter>(
                            "Calculate Climits Fail").Value = m_ResultsGenerator.ClimitsFail;
                        m_resultsUpdated = true;
                        this._dirtyMarker.Value = false;
                    }
                }
            }
        }

        protected override void OnAbort(BriroDor.StateMachine.MeasStateMachine.MeasState lastState)
        {
            m_MacMeas.Abort();
        }

        /// <summary>
        /// Enables and prepares the engine and the results generator, and clears the updated flag
        /// so earlier results are not reported as new.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
            m_MacMeas.Enabled = true;
            m_MacMeas.PrepareResources();
            m_ResultsGenerator.PrepareResources();
            m_resultsUpdated = false;
            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Releases the auto attenuator helper when it exists, then disables and releases the
        /// engine and the results generator.
        /// </summary>
        public override void ReleaseResources()
        {
            base.ReleaseResources();
            if (m_AutoAttenMop != null)
            {
                m_AutoAttenMop.ReleaseResources();
            }

            m_MacMeas.Enabled = false;
            m_MacMeas.ReleaseResources();
            m_ResultsGenerator.ReleaseResources();
        }
        /// <summary>
        /// On stop, a pending burst-not-found status is cleared and the change is published.
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            if (_statusBitsManager.BurstNotFoundState)
            {
                _statusBitsManager.BurstNotFoundState = false;
                _statusBitsManager.PublishBurstNotFoundStatus();
            }
        }

        /// <summary>
        /// CoupleType.All sets center frequency step and IF gain to auto, and any other option
        /// turns them off. Both changes resolve together inside one deferral. The message line then
        /// shows the auto-couple advisory or is cleared.
        /// </summary>
        public override void DoAutoCouple(CoupleType option)
        {
            bool isAuto = (option == CoupleType.All);
            this.DependencyResolver.DeferResolve();

            (DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State")).Value = isAuto;
            (DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto")).Value = isAuto;

            DependencyResolver.Resolve();

            if (m_messageService != null)
            {
                if (isAuto)
                {
                    m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.autoCoupleAvailableMsg));
                }

                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }
        #region PVT - Guts of Measurement

        private void DoAbortAndRestart(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

        /// <summary>
        /// A limit change needs only re-evaluation, not a new acquisition. OnProcessResults clears
        /// _dirtyMarker when it updates results; while the marker is still set the change is
        /// ignored, and otherwise RefreshResults leads to the no-new-results path of
        /// OnProcessResults.
        /// </summary>
        private void OnLimit_ValueChanged(object sender, EventArgs e)
        {
            if (_dirtyMarker.Value)
                return;
            this.SignalMeasControlEv(MeasControlEv.RefreshResults);
        }

        /// <summary>
        /// After the base presetting step, the electrical attenuator state parameter is enabled
        /// again.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);

            var extGainValType = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            extGainValType.Enabled = true;
        }

        /// <summary>
        /// Only presets that carry SaveRecallTypeArgs apply these values. The trigger source is
        /// chosen by platform support: internal RF burst if available, else internal video, else
        /// immediate, with the same value written to both array entries.
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);

            SaveRecallTypeArgs args = e as SaveRecallTypeArgs;

            if (args == null)
            {
                return;
            }

            SetRadioStdDependentPresetValues();

            IEnumParameter<TriggerSource> TriggerSourceEnumParam = _dataDictionary.SafeGet<IEnumParameter<TriggerSource>>("TriggerSource");
            Hashtable ht = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool hasVideoTriggerSource = (bool)ht["Video Trigger Available"];
            bool hasRFBurstTriggerSource = (bool)ht["RFBurst Trigger Available"];

            if (hasRFBurstTriggerSource)
            {
                TriggerUtils.SetAllTrigSrcValues(TriggerSourceEnumParam,new TriggerSource[] {TriggerSource.IntRFBurst, TriggerSource.IntRFBurst});
            }
            else if (hasVideoTriggerSource)
            {
                TriggerUtils.SetAllTrigSrcValues(TriggerSourceEnumParam,new TriggerSource[] {TriggerSource.IntVideo, TriggerSource.IntVideo});
            }
            else
            {
                TriggerUtils.SetAllTrigSrcValues(TriggerSourceEnumParam, new TriggerSource[] {TriggerSource.Immediate, TriggerSource.Immediate});
            }
        }

        /// <summary>
        /// Runs when the engine finishes. It sets the ready flag, copies the engine's status bits
        /// and signals ProcessResults, which leads OnProcessResults to fetch the results.
        /// </summary>
        void OnMacCompleted(object source, EventArgs args)
        {
            Trace.WriteLineIf(_debug.TraceInfo, "OnMacCompleted", Name);
            m_isMacResultsReady = true;
            ((IStatusBitsManager)_statusBitsManager).SetStatusBits(m_MacMeas.StatusBits);
            SignalMeasControlEv(MeasControlEv.ProcessResults);
        }
        #endregion

        #region Read/Fetch
        /// <summary>
        /// The magnifier and complex flag are computed first, even for an index that is then
        /// rejected. Valid indexes are 0 to 7, but the spectrum base command also rejects index 1
        /// and the spectrum X base command rejects 0 and 1. For example, SpectrumXBase with index 2
        /// is accepted.
        /// </summary>
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
        {
            xMagnifier = GetXMagnifierOfTrace(index);
            isComplex = IsComplexTrace(index);

            bool isIndexValid;

            if ((index < 0) || (index >= NUM_OF_MEAS_TRACES))
            {
                isIndexValid = false;
            }
            else
            {
                isIndexValid = true;
            }
            if ((commandType == CalcDataCommandType.SpectrumBase) && (index == 1))
            {
                isIndexValid = false;
            }
            if (commandType == CalcDataCommandType.SpectrumXBase)
            {
                if ((index == 0) || (index == 1))
                {
                    isIndexValid = false;
                }
            }
            return isIndexValid;
        }
        protected virtual double GetXMagnifierOfTrace(int index)
        {
            double xmagnifier;
            // only trace index 1 requires the XMagnifier
            if (index == 1)
            {
                xmagnifier = this.DataDictionary.SafeGet<IDoubleParameter>("PVT_SampleRate").Value;
            }
            else
            {
                xmagnifier = 1;
            }

            return xmagnifier;
        }

        protected virtual bool IsComplexTrace(int index)
        {
            bool isComplex;
            // only the 1st trace (default trace) is complex(I/Q vector)
            if (index == 0)
            {
                isComplex = true;
            }
            else
            {
                isComplex = false;
            }

            return isComplex;
        }
        #endregion

        #endregion

        #region Mac Prestep

        /// <summary>
        /// Any exception from SetMacOnSetup is reported through a debug assert and swallowed, so
        /// OnSetup goes on to the engine's Setup.
        /// </summary>
        private void SetupMacParametersOnSetup()
        {
            try
            {
                m_SetupMac.SetMacOnSetup();

            }
            catch (Exception exc)
            {
                AssertUtil.DebugAssert("PvTMeasurement.SetupMacParametersOnSetup()", false, "", "", exc);
            }
            
        }
        #endregion

        #region SCPI SUBSYSTEM METHODS

        /// <summary>
        /// Signature of the query callbacks UpLevelQuery and EndLevelQuery used by CreateBWCCScpi.
        /// </summary>
        delegate ListValue list_Delegate_int();

        /// <summary>
        /// Maps a read/fetch trace index to its data: 0 raw IQ, 1 the results generator's index-1
        /// values wrapped as a list, 2 and 3 the ramp-up and ramp-down traces, 4 the RF envelope.
        /// Any other index returns null.
        /// </summary>
        ListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                case 0:
                    return DataDictionary.SafeGet<SAListParameter<float>>("PVT_RawIQData").Value;
                case 1:
                    return new SAListValue<double>(m_ResultsGenerator.ScpiIndex1Results);
                case 2:
                    return DataDictionary.SafeGet<SAListParameter<float>>("PVT_RampUpTrace").Value;
                case 3:
                    return DataDictionary.SafeGet<SAListParameter<float>>("PVT_RampDownTrace").Value;
                case 4:
                    return DataDictionary.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace").Value;
                default:
                    return (null);
            }
        }

        /// <summary>
        /// Signature of the command callbacks UpLevelCommand and EndLevelCommand used by
        /// CreateBWCCScpi.
        /// </summary>
        delegate void Delegate_int_list(ListValue list);
        #endregion

        #region GUI
        #region All the GUI's handlers for different halves(use DataDictionary)

        // module
        private void GetReferenceOfExtGains()
        {
            // Looks up the three external gain values and their selector; GetExtGainValue and
            // InitializeExtGainEvents both allow any of them to be null.
            m_extGainPreamp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            m_extGainMS = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainMsDb");
            m_extGainBTS = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainBtsDb");
            m_extGainValueSelection = DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection");
        }

        // Module
        private double GetExtGainValue()
        {
            // Returns the gain chosen by ExternalGainValueSelection: preamp, BTS, or MS for any
            // other value. A missing selector or a missing selected parameter yields 0.
            if (m_extGainValueSelection != null)
            {
                if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Preamp)
                {
                    if (m_extGainPreamp == null)
                        return 0;
                    return m_extGainPreamp.Value;
                }
                else if ((ExtGain)m_extGainValueSelection.Value == ExtGain.BTS)
                {
                    if (m_extGainBTS == null)
                        return 0;
                    return m_extGainBTS.Value;
                }
                else
                {
                    if (m_extGainMS == null)
                        return 0;
                    return m_extGainMS.Value;
                }
            }
            return 0;
        }

        // Module
        private void InitializeExtGainEvents()
        {
            // Subscribes only when the selector exists, because each handler reads it.
            if (m_extGainValueSelection != null)
            {
                if (m_extGainPreamp != null)
                {
                    m_extGainPreamp.ValueChanged += new EventHandler(ExtGainPreamp_ValueChanged);
                }
                if (m_extGainMS != null)
                {
                    m_extGainMS.ValueChanged += new EventHandler(ExtGainMs_ValueChanged);
                }
                if (m_extGainBTS != null)
                {
                    m_extGainBTS.ValueChanged += new EventHandler(ExtGainBts_ValueChanged);
                }
            }
        }
        // Module
        private void ExtGainPreamp_ValueChanged(object sender, EventArgs e)
        {
            // A gain change restarts the measurement only when that gain is the selected one; for
            // example, editing the MS gain while Preamp is selected does nothing.
            if (((ExtGain)m_extGainValueSelection.Value) == ExtGain.Preamp)
            {

                AbortAndRestart();

            }
        }
        // Module
        private void ExtGainMs_ValueChanged(object sender, EventArgs e)
        {
            if (((ExtGain)m_extGainValueSelection.Value) == ExtGain.MS)
            {
                AbortAndRestart();
            }
        }
        // Module
        private void ExtGainBts_ValueChanged(object sender, EventArgs e)
        {
            if (((ExtGain)m_extGainValueSelection.Value) == ExtGain.BTS)
            {
                AbortAndRestart();
            }
        }
        private const double TenMHZ = 10e6;

        // Module
        protected override bool IsACFrequencyLowerThan10MHz()
        {
            // The lower edge of the analyzed span is the center minus half the info bandwidth. For
            // example, a 12 MHz center with 5 MHz bandwidth gives 9.5 MHz, which is below 10 MHz,
            // so this returns true.
            IFrequencyParameter centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter mInfoBw = _dataDictionary.SafeGet<IFrequencyParameter>("PVT_InfoBw");

            double loFreq = (centerFreq.Value - mInfoBw.Value / 2);

            if (loFreq < TenMHZ)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Adds a STARt node under a new LEVel node and an END node beside it, both under the
        /// existing LIST node. Each command takes an ASCII list rather than a block, and each query
        /// returns a text list.
        /// </summary>
        public void CreateBWCCScpi(ScpiTree tree)
        {
            ScpiNode measNode = tree.FindNode(":SENS:PVT:LIST");

            // The same list element and list parameter serve as the read binding and as the input
            // and output format for both commands.
            ListDataElement list = new ListDataElement(new ListValue(new double[] { }));
            DoubleDataElement x = new DoubleDataElement(0, AccuracyFactory.Relative(1));
            DecimalNumericParameter xParameter = new DecimalNumericParameter(x);
            ListParameter xListParam = new ListParameter(list);
            xListParam.EnableAsciiListInput = true;
            xListParam.EnableBlockInput = false;
            xListParam.DoLittleEndian = false;
            xListParam.OutputFormat = ListResponseFormat.Text;
            xListParam.BlockElementType = typeof(byte);
            xListParam.InputParameter = xParameter;
            xListParam.OutputParameter = xParameter;
            //SetUp Levels ExecutionEngine Node
            CommandUIAction upLevelUIAction = new CommandUIAction(new Delegate_int_list(UpLevelCommand),
                null, // Setting to bind to for writes.
                list); // Setting to bind to for reads.
            ScpiCommand upLevelCommand = new ScpiCommand(
                new ScpiParameter[] { xListParam }, upLevelUIAction);

            QueryUIAction upLevelQueryUIAction = new QueryUIAction(new list_Delegate_int(UpLevelQuery), list // Setting to return, can be zero or more.
                 /* No settings to bind to. */);
            ScpiQuery qupLevelQuery = new ScpiQuery(null, upLevelQueryUIAction, xListParam);

            measNode.AddChild(new ScpiNode("LEVel"))
                                .AddChild(new ScpiNode("STARt", upLevelCommand, qupLevelQuery));

            // The END node goes beneath the LEVel node created above, found here by its short
            // form.
            measNode = tree.FindNode(":SENS:PVT:LIST:LEV");

            //SetUp Levels ExecutionEngine Node
            CommandUIAction endLevelUIAction = new CommandUIAction(new Delegate_int_list(EndLevelCommand),
                null, // Setting to bind to for writes.
                list); // Setting to bind to for reads.
            ScpiCommand endLevelCommand = new ScpiCommand(
                new ScpiParameter[] { xListParam }, endLevelUIAction);

            QueryUIAction endLevelQueryUIAction = new QueryUIAction(new list_Delegate_int(EndLevelQuery), list // Setting to return, can be zero or more.
                 /* No settings to bind to. */);
            ScpiQuery qEndLevelQuery = new ScpiQuery(null, endLevelQueryUIAction, xListParam);

            measNode.AddChild(new ScpiNode("END", endLevelCommand, qEndLevelQuery));
        }

        /// <summary>
        /// Values arrive in percent and are stored as dB using 20 log10(p/100). The first value
        /// sets the up-ramp start, an optional second sets the down-ramp start, and further values
        /// are ignored; for example, 50 becomes about -6.02 dB. An empty list changes nothing, 0
        /// gives negative infinity and a negative value gives NaN.
        /// </summary>
        void UpLevelCommand(ListValue lv)
        {
            double[] pArray = (double[])lv.ToArray();
            if (pArray.Length != 0)
            {
                double UpStartLevel = pArray[0] / 100;
                m_UpStartLevel.Value = 20 * Math.Log10(UpStartLevel);

                if (pArray.Length > 1)
                {
                    double DownStartLevel = pArray[1] / 100;
                    m_DownStartLevel.Value = 20 * Math.Log10(DownStartLevel);
                }
            }
        }

        /// <summary>
        /// Uses the same percent-to-dB conversion for end levels: the first value sets the up-ramp
        /// end and the second the down-ramp end. For example, 10 percent becomes -20 dB.
        /// </summary>
        void EndLevelCommand(ListValue lv)
        {
            double[] pArray = (double[])lv.ToArray();
            if (pArray.Length != 0)
            {
                double UpEndLevel = pArray[0] / 100;
                m_UpEndLevel.Value = 20 * Math.Log10(UpEndLevel);

                if (pArray.Length > 1)
                {
                    double DownEndLevel = pArray[1] / 100;
                    m_DownEndLevel.Value = 20 * Math.Log10(DownEndLevel);
                }
            }
        }

        /// <summary>
        /// Converts the stored dB levels back to percent with 100 times 10^(dB/20), up start first
        /// and down start second; for example, -6.02 dB returns about 50.
        /// </summary>
        ListValue UpLevelQuery()
        {
            double[] pArray = new double[2];
            double UpStartLevel = m_UpStartLevel.Value;
            double DownStartLevel = m_DownStartLevel.Value;
            UpStartLevel = 100 * Math.Pow(10, UpStartLevel / 20);
            DownStartLevel = 100 * Math.Pow(10, DownStartLevel / 20);

            pArray[0] = UpStartLevel;
            pArray[1] = DownStartLevel;

            return new ListValue(pArray);
        }

        /// <summary>
        /// Same inverse conversion for the end levels, up end first and down end second; for
        /// example, -20 dB returns 10.
        /// </summary>
        ListValue EndLevelQuery()
        {
            double[] pArray = new double[2];
            double UpEndLevel = m_UpEndLevel.Value;
            double DownEndLevel = m_DownEndLevel.Value;
            UpEndLevel = 100 * Math.Pow(10, UpEndLevel / 20);
            DownEndLevel = 100 * Math.Pow(10, DownEndLevel / 20);

            pArray[0] = UpEndLevel;
            pArray[1] = DownEndLevel;
            return new ListValue(pArray);

        }
        #endregion
        #endregion

        #region Other Methods
        /// <summary>
        /// Points are the actual acquisition time multiplied by the sample rate derived from the
        /// actual sample interval. Above 4194304 points an error is posted and the acquisition time
        /// is cut to 4194304 intervals; for example, 10 ns intervals give about 41.9 ms.
        /// </summary>
        void MemoryLimitCheck()
        {
            double acqTime = m_MacMeas.ActualAcqTime;
            double sampIntval = m_MacMeas.Actual_SampleInterval;

            double sampRate = IFBwUtilities.GetSampleRate(sampIntval);
            double memPoints = acqTime * sampRate;

            if (memPoints > ACQ_POINTS_MEM_LIMIT)
            {
                m_messageService.PostErrorMsg(unchecked((ScpiStatusNumber)(-225)), "Memory limit caused Data Acquisition to be truncated");

                double newAcqTime = ACQ_POINTS_MEM_LIMIT * sampIntval;
                m_MacMeas.AcquisitionTime = newAcqTime;
            }
        }

        /// <summary>
        /// Marked Conditional on DEBUG, so calls to it are removed from builds without that symbol.
        /// </summary>
        [Conditional("DEBUG")]
        private void DisplayDebugMessage(string msg)
        {
            m_messageService.PostAdvisoryMsg(msg);
        }

        /// <summary>
        /// When the measurement is swapped in, the valid microwave path settings are refreshed from
        /// the implemented-paths table.
        /// </summary>
        protected override void SwappedIn()
        {
            base.SwappedIn();

            Hashtable implemented = _dataDictionary.SafeGet<Hashtable>(
                                        "Microwave Path Implemented");

            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, implemented);
        }

        protected override void AddRadioDeviceRestrictDepInfos()
        {
            //No other radio device is supported.
        }

        protected override void SetRadioDevicePresetValue()
        {
            //No other radio device is supported.
        }
        #endregion
    }
}
