/*
 * Runs an LTE transmit on/off power-versus-time measurement. The constructor builds the
 * measurement's parameters through state factories, binds them to fields, wires dependency
 * resolution and change handlers, and registers the marker SCPI commands. ConstructRelationWithMac
 * later creates the MAC measurement, the IQ acquisition engine used for auto-ranging, the results
 * generator and the serializer. Each run goes through OnSetup, then OnAcquisition, then
 * OnProcessResults, which picks up results only after OnMacCompleted has flagged them ready. Most
 * parameter change handlers end in AbortAndRestart, and the radio standard sets the information
 * bandwidth. Derived classes extend it through virtual hooks for state factories, bindings,
 * dependency infos and the setup MAC.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Trace = System.Diagnostics.Trace;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using Common.DR;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Types;
using BriroDor.Data;
using BriroDor.GpsaEngine;
using BriroDor.Dsp;
using BriroDor.Utils;
using BriroDor.SystemInternal;
using BriroDor.Serialize;
using BriroDor.InstInterfaces;
using BriroDor.StateMachine;
using BriroDor.Vsa;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.Instrument.Shared;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Measurements.VSA;
using CoupleType = BriroDor.Types.CoupleType;
using results = BriroDor.Measurements.Results;
using resources = BriroDor.Application.ApplicationResourceHelper;

namespace BriroDor.Measurements.LtePvT
{
    /// <summary>
    /// Abstract base for the LTE PvT measurement. Before OnSetup, PrepareResources or
    /// ReleaseResources can run, ConstructRelationWithMac must have been called, because those
    /// methods use m_macMeas, m_setupAssistant and m_resultsGenerator without null checks.
    /// </summary>
    public abstract class LtePvTMeasurement : MeasurementBase, ILtePvtInfo
    {
        ///////////////////////////////////////////////////////////////////////
        #region Private data
        //////////////////////////////////////////////////////////////////////
        private const int ACQ_POINTS_MEM_LIMIT = 4194304;  // (2^22) limited to valid memory block size in hardware
        /// <summary>
        /// Sizes the MeasReadFetch trace table in CreateMeasReadFetch. It is also the exclusive
        /// upper bound of valid trace indexes in GetCalcDataParameters, so indexes 0 to 8 are
        /// accepted there.
        /// </summary>
        private const int NUM_OF_MEAS_TRACES = 9;
        public const int TOTAL_SLOTS_NUMBER = 20;
        public const int SLOTS_PER_FRAME = 20;
        public const int TOTAL_SUBFRAMES_NUMBER = 10;
        public const int NUM_OF_RESUTLS_READ1 = 15;

        /// <summary>
        /// Results serializer built in InitializeMeasResultSerializer. It is fed from
        /// m_resultsGenerator and registered under DataContainerType.Results.
        /// </summary>
        private PvTMeasurementResultSerializer m_xsb;
        protected MAC.PvTTddLte m_macMeas;
        protected SetupMac m_setupMac;
        private SetupAssistant m_setupAssistant;
        /// <summary>
        /// Turns raw MAC output into averaged traces, limit verdicts and SCPI result lists. It is
        /// created in ConstructRelationWithMac and used by OnSetup, OnProcessResults,
        /// UpdateMeasReadFetchData and the resource methods.
        /// </summary>
        private ResultsGenerator m_resultsGenerator;
        /// <summary>
        /// Set by OnMacCompleted and cleared by OnProcessResults once it has pulled the MAC
        /// results, so each MAC completion is consumed once.
        /// </summary>
        private bool m_isMacResultsReady;
        /// <summary>
        /// Set in OnSetup so that the first processed result after a setup runs the X and Y
        /// auto-scaling once. OnProcessResults then clears it.
        /// </summary>
        private bool m_isAutoScaleNeeded = true;
        /// <summary>
        /// Declared volatile because ResultsUpdated can be read from a thread other than the one
        /// that processes results. OnProcessResults sets it after averaging or limit checking, and
        /// PrepareResources clears it.
        /// </summary>
        private volatile bool m_resultsUpdated;
        public bool IsTDD { get; set; }
        public bool IsAdv { get; set; }

        public bool ResultsUpdated
        {
            get { return m_resultsUpdated; }
            set { m_resultsUpdated = value; }
        }

        public MarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        /// <summary>
        /// Looked up by name on every access rather than cached. Together with Nfe, it decides
        /// which noise-related acquisition flags ReAcqNoiseCorrection and NoiseCorrection_Changed
        /// set.
        /// </summary>
        internal IBooleanParameter NoiseCorrection
        {
            get { return DataDictionary.SafeGet<IBooleanParameter>("PVTNoiseCorrection"); }
        }

        /// <summary>
        /// Its OFF state is what makes the handlers request the predicted DANL acquisition when
        /// NoiseCorrection is false.
        /// </summary>
        internal IOnOffParameter Nfe
        {
            get { return DataDictionary.SafeGet<IOnOffParameter>("NoiseCorrections"); }
        }
        #region UI Parameters
        //User UI selections Ref Osc, Ext Ref Freq, Input Coupling, Input
        private IEnumParameter m_rfSignalInput;
        private IEnumParameter m_inputCoupling;
        private IEnumParameter m_refOscSrc;
        private IFrequencyParameter m_refFreq;

        private IRelativeAmplitudeParameter m_extGainPreamp;
        private IRelativeAmplitudeParameter m_extGainMs;
        private IRelativeAmplitudeParameter m_extGainBts;
        private IEnumParameter m_extGainValueSelection;

        //User UI selections for TriggerOut
        private IEnumParameter m_trigger1OutMode;
        private IEnumParameter m_trigger1OutPolarity;
        private IEnumParameter m_trigger2OutMode;
        private IEnumParameter m_trigger2OutPolarity;

        /// <summary>
        /// Fetched in the constructor. DoAutoCouple checks it for null, but MemoryLimitCheck and
        /// DisplayDebugMessage call it directly.
        /// </summary>
        private IMessageService m_messageService;
        #endregion

        private MarkerDataHandler m_markerDataHandler;
        private DiagAcqParamEventHandlers m_diagAcqParamsEvents;

        protected AutoAttenuator m_autoAttenMop;
        protected AutoFeGain m_autoFeGainMop;
        protected AutoPowerRanging m_autoPowerRangingMop;
        
        protected IFrequencyParameter        m_infoBw;
        private IEnumParameter m_ifFilterType;
        /// <summary>
        /// Pair of acquisition-need flags written by the noise correction handlers. OnSetup resets
        /// both to false after the MAC setup.
        /// </summary>
        protected IBooleanParameter   m_noisePowAcqNeeded;
        protected IBooleanParameter   m_predictedDanlAcqNeeded;
        /// <summary>
        /// True means no continuous-mode state is waiting to be restored. Start clears it when it
        /// switches continuous mode off, and Exit switches continuous mode back on only when it is
        /// false.
        /// </summary>
        private bool m_isInitialContMode;

        // Radio Standard Preset (Radio: Std)
        protected IEnumParameter m_radioStd;

        // ramp stopping poing
        private IRelativeAmplitudeParameter m_rampUpStartLevel;
        private IRelativeAmplitudeParameter m_rampUpEndLevel;
        private IRelativeAmplitudeParameter m_rampDownStartLevel;
        private IRelativeAmplitudeParameter m_rampDownEndLevel;

        private PreselectorParamEvents m_preselectorEvents;
        private TriggerParamEvents m_triggerParamEvents;
       
        /// <summary>
        /// a member that auto setting function and protocol auto set can share
        /// </summary>
        protected bool m_ignoreLastBurstFound;

        private ITimeParameter m_maxRampdownTime;
        private ITimeParameter m_maxRampupTime;
        private IDoubleParameter m_btsOffPower;
        protected IDoubleParameter m_msOffPower;

        /// <summary>
        /// Synchronous IQ acquisition engine from the MAC factory. It is shared by whichever
        /// auto-ranging operation ConstructRelationWithMac creates and by CreateConcreteSetupMac,
        /// and it is disposed with the measurement.
        /// </summary>
        private IMacSyncEngine _commonIqAcq;

        #endregion
        ///////////////////////////////////////////////////////////////////////
        #region  Constructor etc
        ///////////////////////////////////////////////////////////////////////
        private object m_lockValue = new object();

        /// <summary>
        /// OnProcessResults holds this lock while reading and writing results state, and the same
        /// object is passed to the PvT result serializer so that both use one lock.
        /// </summary>
        public object SyncRoot
        {
            get { return m_lockValue; }
        }

        public LtePvTMeasurement(IApplication app, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base("PVT", app, measConfig)
        {
            // setup MeasurementBase items
            DisplayName = "Transmit On/Off| Power";

            // setup IScpiMeasurement items (do not use name "MEASure")
            ScpiName = "PVTime";

            // set help context
            this.HelpContext = 40703;

            // The message service is fetched before the data objects are created, so handlers
            // wired afterwards can post messages.
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            // The order matters. CreateDataObjects creates m_infoBw and m_markerDataHandler, which
            // Initialize and the marker setup below use. BindDataObjects fills the parameter
            // fields that InitializeEvents subscribes to. The dependency resolver is initialized
            // before the events are attached.
            CreateDataObjects();
            Initialize();
            BindDataObjects();
            CreateMeasReadFetch();
            InitializeDR();

            InitializeEvents();

            // The marker handler is initialized only after its StateFactoryMarker has been
            // registered in CreateDataObjects.
            m_markerDataHandler.Initialize();

            // Registers the all-markers-off SCPI command. With IsArray false the "<>" in the
            // pattern carries no marker index, and the command calls MarkerAllOff.
            ImmediateAction markerAllOffAction = new ImmediateAction();
            markerAllOffAction.CustomerVisible = true;
            markerAllOffAction.DisabledErrorMessage = "";
            markerAllOffAction.IsArray = false;
            markerAllOffAction.CallbackDelegate = new MarkerDataHandler.MarkerImmDel(m_markerDataHandler.MarkerAllOff);
            this.ScpiExtender.SetImmediateActionCommand(markerAllOffAction,
                string.Format(CultureInfo.InvariantCulture, ":CALCulate:{0}:MARKer<>:AOFF", this.ScpiName));

            // Registers the peak-search command as an array command. The 12 in the pattern matches
            // the 12 markers given to MarkerDataHandler in CreateDataObjects.
            ImmediateAction maxMarkerAction = new ImmediateAction();
            maxMarkerAction.CustomerVisible = true;
            maxMarkerAction.DisabledErrorMessage = "";
            maxMarkerAction.IsArray = true;
            maxMarkerAction.CallbackDelegate = new MarkerDataHandler.MarkerImmDelIndex(m_markerDataHandler.MarkerMax);
            this.ScpiExtender.SetImmediateActionCommand(maxMarkerAction,
                string.Format(CultureInfo.InvariantCulture, ":CALCulate:{0}:MARKer<{1}>:MAXimum", this.ScpiName, 12.ToString(CultureInfo.CurrentCulture)));

            // Exposes the marker handler to other components through the common marker interface.
            this.InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), m_markerDataHandler);

            // Only the WPF presentation gets the peak-search action in the data dictionary and
            // this object as ILtePvtInfo.
            if (IsWpfPresentation())
            {
                DataDictionary.Add("PeakSearchAction", maxMarkerAction);
                this.InterfaceDictionary.Add(typeof(ILtePvtInfo), this);
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The Completed handler is detached before disposal, so OnMacCompleted cannot run
                // against a disposed measurement.
                if (null != m_macMeas)
                {
                    m_macMeas.Completed -= OnMacCompleted;
                    m_macMeas.Dispose();
                }

                if (_commonIqAcq != null)
                {
                    _commonIqAcq.Dispose();
                }
            }
            // The references are cleared even when disposing is false, before the base class
            // disposes its own state.
            m_macMeas = null;
            _commonIqAcq = null;

            base.Dispose(disposing);
        }

        #endregion
        ///////////////////////////////////////////////////////////////////////
        #region  Initialization & Creation
        ///////////////////////////////////////////////////////////////////////
        protected override void Initialize()
        {
            // Resets per-session state. The radio standard handler is hooked to both ValueChanged
            // and DataTouched, so re-entering the same standard also reapplies the bandwidth
            // preset.
            base.Initialize();

            this._viewAdapter.InitializeDisplayTitle("Transmit On Off Power", MeasurementViewAdapter.DisplayTitleScpi.No);
            m_isMacResultsReady = false;

            //Radio Standard Preset (Radio: Std)
            m_radioStd = DataDictionary.SafeGet<IEnumParameter>("ModeLTEPresetToStandardState");
            // The radio standard parameter is optional. When it is missing, no handler is attached
            // and m_radioStd_ValueChanged does nothing.
            if (m_radioStd != null)
            {
                m_radioStd.ValueChanged += new EventHandler(m_radioStd_ValueChanged);
                m_radioStd.DataTouched += new EventHandler(m_radioStd_ValueChanged);
            }

            // m_infoBw must already be set, which CreateDataObjects does. Without it this line
            // would throw during construction.
            EventHandler ACCouplingChanged = new EventHandler(OnACCouplingFrequencyChanged);
            m_infoBw.ValueChanged += ACCouplingChanged;
            // Starts with nothing to restore, so Exit leaves continuous mode alone unless Start
            // turned it off.
            m_isInitialContMode = true;

            // reset member
            m_ignoreLastBurstFound = false;
        }

        private void CreateMeasReadFetch()
        {
            // Creates the read/fetch table with NUM_OF_MEAS_TRACES entries. The entries are served
            // lazily by UpdateMeasReadFetchData.
            this._measReadFetch = new MeasReadFetch(this.ScpiName, NUM_OF_MEAS_TRACES, true,
                UpdateMeasReadFetchData);
        }

        #endregion

        #region set data object for measurement trace
        private void m_UpStartLevel_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the ramp-up start level at or below the end level. For example, with the end
            // at -10 dB, entering -5 dB for the start stores -10 dB. The measurement restarts
            // either way.
            if (m_rampUpStartLevel.Value >= m_rampUpEndLevel.Value) { m_rampUpStartLevel.Value = m_rampUpEndLevel.Value; }
            AbortAndRestart();
        }

        private void m_UpEndLevel_ValueChanged(object sender, EventArgs e)
        {
            // The mirror rule for the ramp-up end: it cannot go below the start level. For
            // example, with the start at -20 dB, entering -30 dB stores -20 dB.
            if (m_rampUpEndLevel.Value <= m_rampUpStartLevel.Value) { m_rampUpEndLevel.Value = m_rampUpStartLevel.Value; }
            AbortAndRestart();
        }
        private void m_DownStartLevel_ValueChanged(object sender, EventArgs e)
        {
            // For the falling edge the order is reversed. The ramp-down start must stay at or
            // above the ramp-down end, so a lower start is raised to the end level.
            if (m_rampDownStartLevel.Value <= m_rampDownEndLevel.Value) { m_rampDownStartLevel.Value = m_rampDownEndLevel.Value; }
            AbortAndRestart();
        }

        private void m_DownEndLevel_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the ramp-down end at or below the ramp-down start. For example, with the start
            // at -10 dB, entering -5 dB for the end stores -10 dB.
            if (m_rampDownEndLevel.Value >= m_rampDownStartLevel.Value) { m_rampDownEndLevel.Value = m_rampDownStartLevel.Value; }
            AbortAndRestart();
        }

        /// <summary>
        /// Add this changed event handler because MPl and MRTD depend on ramping time for auto-timing 
        /// on feature.
        /// </summary>
        private void LimitsForAutoTimingOn_ValueChanged(object sender, EventArgs e)
        {
            // While m_ignoreLastBurstFound is set, changes to the maximum ramp times do not
            // restart the measurement.
            if (!m_ignoreLastBurstFound)
            {
                AbortAndRestart();
            }
        }


        /// <summary>
        /// Add this changed event handler because MPl and MRTD depend on the UE/BTS transmission states for auto-timing on feature.
        /// </summary>
        private void DownlinkOffPower_ValueChanged(object sender, EventArgs e)
        {
            // Only restarts when the radio device is BTS, because the downlink off-power limit
            // matters only for that device. UplinkOffPower_ValueChanged does the same for MS. The
            // lookup is not null-checked, so the "Radio Device" parameter must exist.
            IEnumParameter<RadioDevice> radioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            if (radioDevice.Value == RadioDevice.BTS)
            {
                AbortAndRestart();
            }
        }

        /// <summary>
        /// Add this changed event handler because MPl and MRTD depend on the UE/BTS transmission states for auto-timing on feature.
        /// </summary>
        private void UplinkOffPower_ValueChanged(object sender, EventArgs e)
        {
            IEnumParameter<RadioDevice> radioDevice = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            if (radioDevice.Value == RadioDevice.MS)
            {
                AbortAndRestart();
            }
        }

        #endregion

        /// <summary>
        /// Sets the info bandwidth when the radio standard is set
        /// </summary>
        #region Radio Standard
        protected void m_radioStd_ValueChanged(object sender, System.EventArgs e)
        {
            // Skipped while a saved state is being recalled, so the recalled bandwidth is not
            // overwritten by the preset mapping.
            if (this.ParentApplication.IsStateRecalling)
            {
                return;
            }

            if (this.m_radioStd != null)
            {
                // If a caller has already deferred dependency resolution, the values are set
                // inside that batch and the caller resolves it. Otherwise this method opens and
                // closes its own batch, so the bandwidth change is resolved once.
                if (this._dependencyResolver.IsDeferResolve == true)
                {
                    SetRadioStdDependentPresetValues();
                }
                else
                {
                    this._dependencyResolver.DeferResolve();
                    SetRadioStdDependentPresetValues();
                    this._dependencyResolver.Resolve();
                }
                // The restart comes after resolution, so the new run sees the settled bandwidth
                // and its dependents.
                this.AbortAndRestart();
            }
        }

        #region Set Radio Standard Dependent Preset Values
        protected virtual void SetRadioStdDependentPresetValues()
        {
            // Chooses between the two bandwidth tables below based on the product family.
            bool isMsa = LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.MilOscilloscope;

            if (this.m_radioStd != null)
            {
                bool arbSampleRate = false;
                // An active arbitrary sample rate selects the narrower bandwidths in the non-MSA
                // table. The MSA table ignores it.
                if (IFPathStateHelpers.IsArbitrarySampleRateActive(_dataDictionary))
                {
                    arbSampleRate = true;
                }
                #region Set Radio Standard Dependent Values 

                // For the MSA family the information bandwidth equals the nominal channel
                // bandwidth, for example LinkType3MHz gives 3.0E6. Unknown standards fall back to
                // 5 MHz.
                if (isMsa)
                {
                    switch ((LteBWType)this.m_radioStd.Value)
                    {
                        case LteBWType.LinkType1_4MHz:
                            this.m_infoBw.Value = 1.4E6;
                            break;
                        case LteBWType.LinkType3MHz:
                            this.m_infoBw.Value = 3.0E6;
                            break;
                        case LteBWType.LinkType5MHz:
                            this.m_infoBw.Value = 5.0E6;
                            break;
                        case LteBWType.LinkType10MHz:
                            this.m_infoBw.Value = 10.0E6;
                            break;
                        case LteBWType.LinkType15MHz:
                            this.m_infoBw.Value = 15.0E6;
                            break;
                        case LteBWType.LinkType20MHz:
                            this.m_infoBw.Value = 20.0E6;
                            break;
                        default:
                            this.m_infoBw.Value = 5.0E6;
                            break;
                    }
                }
                else
                {
                    // For the other families each standard maps to one bandwidth, and to a smaller
                    // one when an arbitrary sample rate is active. For example, LinkType10MHz
                    // gives 10.0E6, or 9.0E6 with an arbitrary rate.
                    switch ((LteBWType)this.m_radioStd.Value)
                    {
                        case LteBWType.LinkType1_4MHz:
                            this.m_infoBw.Value = 1.5E6;
                            if (arbSampleRate)
                            {
                                this.m_infoBw.Value = 1.08E6;
                            }
                            break;
                        case LteBWType.LinkType3MHz:
                            this.m_infoBw.Value = 3.0E6;
                            if (arbSampleRate)
                            {
                                this.m_infoBw.Value = 2.7E6;
                            }
                            break;
                        case LteBWType.LinkType5MHz:
                            this.m_infoBw.Value = 5.0E6;
                            if (arbSampleRate)
                            {
                                this.m_infoBw.Value = 4.5E6;
                            }
                            break;
                        case LteBWType.LinkType10MHz:
                            this.m_infoBw.Value = 10.0E6;
                            if (arbSampleRate)
                            {
                                this.m_infoBw.Value = 9.0E6;
                            }
                            break;
                        case LteBWType.LinkType15MHz:
                            this.m_infoBw.Value = 25.0E6;
                            if (arbSampleRate)
                            {
                                this.m_infoBw.Value = 13.5E6;
                            }
                            break;
                        // With LinkType20MHz the bandwidth becomes 25.0E6, or 18.0E6 when an
                        // arbitrary sample rate is active.
                        case LteBWType.LinkType20MHz:
                            this.m_infoBw.Value = 25.0E6;
                            if (arbSampleRate)
                            {
                                this.m_infoBw.Value = 18.0E6;
                            }
                            break;
                        // Any other standard value falls back to 5 MHz, or 4.5 MHz with an
                        // arbitrary sample rate.
                        default:
                            this.m_infoBw.Value = 5.0E6;
                            if (arbSampleRate)
                            {
                                this.m_infoBw.Value = 4.5E6;
                            }
                            break;
                    }
                }

                #endregion
            }
        }
        #endregion
        #endregion


        ///////////////////////////////////////////////////////////////////////
        #region  Create Data Objects

        private void CreateDataObjects()
        {
            // The active IF database is created on the wide IF path.
            _dataDictionary["ActiveIFDB"] = new ActiveIFDatabase(_dataDictionary, IFPathSelection.Wide_Path, false); // used by Align
            StateFactoryManager factoryManager = new StateFactoryManager(this.DataDictionary, this.ScpiExtender);
            // The derived-class factories are added first, ahead of the common ones registered
            // below.
            AddSpecificStateFactories(factoryManager);
            factoryManager.Add(new IQCommonParamFactory(this._dataDictionary), true);
            factoryManager.Add(new DiagAcqParamFactory(this.DataDictionary, this.ScpiName), true);
            this.m_diagAcqParamsEvents = new DiagAcqParamEventHandlers(this.DataDictionary, this.ScpiName);
            factoryManager.Add(new StateFactoryAverage(this.DataDictionary, this.ScpiName), true);

            // Time, center frequency, RBW, IF BW, FFT Size, Window
            factoryManager.Add(new StateFactoryTimeFreq(this.DataDictionary, this), true);
            factoryManager.Add(new StateFactoryIF(this.DataDictionary, this), true);

            m_infoBw = this.DataDictionary.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            m_ifFilterType = this.DataDictionary.SafeGet<IEnumParameter>("PVT_IFFilterType");
            // The IF filter type is reset to Normal both as its default and as its current value,
            // so a fresh measurement starts with the Normal filter.
            m_ifFilterType.DefaultValue = MAC.PhysicsEnums.RBWType.Normal;
            m_ifFilterType.Value = m_ifFilterType.DefaultValue;
            m_noisePowAcqNeeded = this.DataDictionary.SafeGet<IBooleanParameter>("PVTNoisePowerAcquisitionNeeded");
            m_predictedDanlAcqNeeded = this.DataDictionary.SafeGet<IBooleanParameter>("PVTPredictedDANLAcqNeeded");

            Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Platform capabilities are read with a default of false, so a missing entry counts as
            // unsupported.
            bool supportFrameAlignedTrig = platformDatabase.SafeGet<bool>("Protocol FrameAligned Event Available", false);
            bool isMsa = LicenseUtil.InstrumentProductFamily == ProductFamilyEnum.MilOscilloscope;
            bool ext1TrigNotAvailable = !platformDatabase.SafeGet<bool>("External1 Trigger Available", false);

            BriroDor.Types.TriggerSource defaultTriggerSource = BriroDor.Types.TriggerSource.Ext1;
            // The default trigger is External 1. It switches to the protocol frame trigger only
            // when all three hold: External 1 is absent, frame-aligned events exist, and the
            // product family is MSA.
            if (ext1TrigNotAvailable && supportFrameAlignedTrig && isMsa)
            {
                defaultTriggerSource = BriroDor.Types.TriggerSource.ProtoFrame;
            }

            // The trigger factory gets only the chosen default source. The periodic sync source
            // passed here matches the PassingMask default set in InitializeEvents.
            TriggerParamFactory triggerParamFactory = new TriggerParamFactory(this.DataDictionary, this.ScpiName, true, true,
                                                        MeasConfig.SupportBBIQ, new BriroDor.Types.TriggerSource[] { defaultTriggerSource },
                        PeriodTrigSyncSource.PassingMask, false, true, false);
            // The frequency-mask trigger is enabled and the periodic trigger disabled as supported
            // sources for this measurement.
            TriggerUtils.SetMeasurementSupportsTriggerSource(this.DataDictionary, BriroDor.Types.TriggerSource.FreqMask, true);
            TriggerUtils.SetMeasurementSupportsTriggerSource(this.DataDictionary, BriroDor.Types.TriggerSource.Periodic, false);
            factoryManager.Add(triggerParamFactory, true);
            this.m_triggerParamEvents = new TriggerParamEvents(this.DataDictionary, this.EventsManager);
            // The IF path selection factory is added only when the parent dictionary does not
            // already hold "IFPathMode", so the parent's copy is not duplicated.
            if (!this._dataDictionary.Parent.Contains("IFPathMode"))
            {
                factoryManager.Add(new IFPathSelectionStateFactory(this._dataDictionary, false), true);
            }

            factoryManager.Add(new AttenParamFactory(this.DataDictionary), true);
            factoryManager.Add(new FeGainStateFactory(this.DataDictionary), true);

            // always ATTEN_AUTO to false
            this.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            // Copying DefaultValue into Value makes the current state match the forced default
            // right away, not only after a preset.
            this.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value
                = this.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue;

            // Data Acq
            factoryManager.Add(new StateFactoryDataAcq(this.DataDictionary, this.ScpiName), true);

            // Results configuration.
            factoryManager.Add(new StateFactoryResults(this.DataDictionary), true);

            // Trace configuration
            factoryManager.Add(new StateFactoryTrace(this.DataDictionary), true);

            // Display configuration
            factoryManager.Add(new StateFactoryDisplay(this.DataDictionary, ScpiName), true);

            // marker configuration
            m_markerDataHandler = new MarkerDataHandler(12, DataDictionary);
            // Registers the marker state for the 12-marker handler created just above. The
            // constructor calls Initialize on the handler later.
            factoryManager.Add(new StateFactoryMarker(m_markerDataHandler, DataDictionary), true);

            factoryManager.Add(new PreselectorParamStateFactory(this.DataDictionary), true);
            // Events that react to preselector parameter changes are attached through the events
            // manager.
            m_preselectorEvents = new PreselectorParamEvents(this.DataDictionary, this.EventsManager);

            factoryManager.Add(new MicrowavePathStateFactory(this.DataDictionary), true);
        }

        /// <summary>
        /// Hook for derived classes. The base version adds the standard measurement setup factory.
        /// </summary>
        protected virtual void AddSpecificStateFactories(StateFactoryManager factoryManager)
        {
            factoryManager.Add(new StateFactoryMeasSetup(this.DataDictionary, "MeasSetupParamsStateFactory"), true);
        }
        #endregion

        /// <summary>
        /// Binds member data
        /// </summary>
        private void BindDataObjects()
        {
            // Caches parameters created by the factories in CreateDataObjects. InitializeEvents
            // dereferences these four without null checks.
            m_rfSignalInput = this.DataDictionary.SafeGet<IEnumParameter>("RF Signal Input");
            m_inputCoupling = this.DataDictionary.SafeGet<IEnumParameter>("Input Coupling");
            m_refOscSrc = this.DataDictionary.SafeGet<IEnumParameter>("Reference Oscillator");
            m_refFreq = this.DataDictionary.SafeGet<IFrequencyParameter>("Ext. FreqRef");

            // The external gain fields may stay null. GetExtGainValue and InitializeExtGainEvents
            // check for that.
            GetReferenceOfExtGains();

            m_trigger1OutMode = this.DataDictionary.SafeGet<IEnumParameter>("Trig1Out");
            m_trigger1OutPolarity = this.DataDictionary.SafeGet<IEnumParameter>("Trig1OutPolarity");
            m_trigger2OutMode = this.DataDictionary.SafeGet<IEnumParameter>("Trig2Out");
            m_trigger2OutPolarity = this.DataDictionary.SafeGet<IEnumParameter>("Trig2OutPolarity");

            // Hook for derived classes to cache their own parameters after the common ones.
            BindSpecificDataObjects(this.DataDictionary);
        }

        protected virtual void BindSpecificDataObjects(IDataDictionary data)
        {
        }


        /// <summary>
        /// Initializes dependency resolution
        /// </summary>
        #region Initialize depedency resolver
        private void InitializeDR()
        {
            // Registers every dependency info with the resolver and then calls Init. StateLock is
            // set first so that resolution is guarded by the data object's sync root.
            IDataContainer dataContainer = this;
            IDataDictionary data = dataContainer.DataDictionary;

            // Each array lists the dependency infos that the matching attenuation or IF gain
            // dependency is resolved after.
            Type[] elecAttenDepTypes = new Type[] {typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo),
                typeof(InternalPreampOnOffDepInfo)};
            Type[] elecAttenOnDepTypes = new Type[] {typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo),
                typeof(ElecAttenOnDepInfo)};
            Type[] autoAttenDepTypes = new Type[] {typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo),
                typeof(PreAdjustForMinClipDepInfo)};
            Type[] autoIFIQGainDepTypes = new Type[] {typeof (CenterFrequencyDepInfo), typeof (InfoBWDepInfo) };

            IFrequencyParameter infoBw = data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            IBooleanParameter internalPreamp = this.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            IFrequencyParameter currentFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency");

            // Dependency resolution uses the data object's lock, not SyncRoot.
            this._dependencyResolver.StateLock = DataObject.SyncRoot;

            this._dependencyResolver.Add(new AvgStateDepInfo(data));
            this._dependencyResolver.Add(new AvgNumberDepInfo(data));
            this._dependencyResolver.Add(new AvgModeDepInfo(data));
            this._dependencyResolver.Add(new AvgTypeDepInfo(data));
            this._dependencyResolver.Add(new CenterFrequencyDepInfo(data));
            this._dependencyResolver.Add(new IsBandZeroDepInfo(data, infoBw, autoIFIQGainDepTypes));
            // Adds the IF path selection dependencies tied to the PVT information bandwidth and
            // its InfoBWDepInfo type.
            IFPathStateHelpers.AddIFPathSelectionDepInfos(data, this._dependencyResolver, infoBw, typeof(InfoBWDepInfo), base.ParentApplication, base.Name, false);
            InitializeBWDR(data);
            this._dependencyResolver.Add(new RefOscDepInfo(data));
            this._dependencyResolver.Add(new ExtFreqRefDepInfo(data));
            this._dependencyResolver.Add(new SignalInputDepInfo(data));
            this._dependencyResolver.Add(new InputCouplingDepInfo(data));
            // Adds the trigger dependency infos with the flags given here.
            TriggerDepFactory.AddDeps(this._dependencyResolver, base.DataDictionary, true, false, true, true);

            this._dependencyResolver.Add(new InternalPreampOnOffDepInfo(data));
            this._dependencyResolver.Add(new InternalPreampBandDepInfo(data));
            InitializeIFGainDR(data);
            AttenParamFactory.AddAttenDepInfos(data, _dependencyResolver, currentFrequency, infoBw, internalPreamp, elecAttenDepTypes,
                elecAttenOnDepTypes, null);
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(data, this._dependencyResolver, infoBw);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(data, this._dependencyResolver, this, true);
            // Front-end gain dependencies, including the one that aborts and restarts the
            // measurement, are added only when the hardware offers front-end gain.
            if (IoUtils.FeGainAvailable())
            {
                FeGainStateFactory.AddFeGainDepInfo(data, this._dependencyResolver);
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(data, this._dependencyResolver, this);
            }
            this._dependencyResolver.Add(new ExtGainPreampDepInfo(data));
            this._dependencyResolver.Add(new PointsInResultTraceDepInfo(data));
            this._dependencyResolver.Add(new MaxRampUpDepInfo(data));
            this._dependencyResolver.Add(new MaxRampDownDepInfo(data));
            this._dependencyResolver.Add(new ResultCaptureTimeDepInfo(data));
            this._dependencyResolver.Add(new XScaleRefLevelRfEnvDepInfo(data));
            this._dependencyResolver.Add(new XScaleDivRfEnvDepInfo(data));
            this._dependencyResolver.Add(new XAutoScaleRfEnvDepInfo(data));
            this._dependencyResolver.Add(new YScaleRefLevelRfEnvDepInfo(data));
            this._dependencyResolver.Add(new YScaleDivRfEnvDepInfo(data));
            this._dependencyResolver.Add(new YAutoScaleRfEnvDepInfo(data));
            this._dependencyResolver.Add(new XAutoScaleRiseDepInfo(data));
            this._dependencyResolver.Add(new XScaleRefLevelRiseDepInfo(data));
            this._dependencyResolver.Add(new XScaleDivRiseDepInfo(data));
            this._dependencyResolver.Add(new XAutoScaleFallDepInfo(data));
            this._dependencyResolver.Add(new XScaleRefLevelFallDepInfo(data));
            this._dependencyResolver.Add(new XScaleDivFallDepInfo(data));
            this._dependencyResolver.Add(new YAutoScaleRiseDepInfo(data));
            this._dependencyResolver.Add(new YScaleRefLevelRiseDepInfo(data));
            this._dependencyResolver.Add(new YScaleDivRiseDepInfo(data));
            this._dependencyResolver.Add(new YAutoScaleFallDepInfo(data));
            this._dependencyResolver.Add(new YScaleRefLevelFallDepInfo(data));
            this._dependencyResolver.Add(new YScaleDivFallDepInfo(data));
            this._dependencyResolver.Add(new ViewSelectEnumDepInfo(data));
            this._dependencyResolver.Add(new ViewSelectNumberDepInfo(data));
            this._dependencyResolver.Add(new MaxHoldStateDepInfo(data));
            this._dependencyResolver.Add(new MinHoldStateDepInfo(data));
            this._dependencyResolver.Add(new MaxHoldTraceDepInfo(data));
            this._dependencyResolver.Add(new MinHoldTraceDepInfo(data));
            this._dependencyResolver.Add(new RampTimeLengthDepInfo(data));
            // Both the link type and the preset-to-standard state are registered as superior
            // dependencies that other infos can depend on.
            this._dependencyResolver.Add(new PureSuperiorDepInfo(base.DataDictionary, "DemodLTELinkType", false));
            this._dependencyResolver.Add(new PureSuperiorDepInfo(base.DataDictionary, "ModeLTEPresetToStandardState", false));

            // The low-band switch bypass dependency follows the preamp, center frequency and
            // information bandwidth infos.
            Type[] dependantParams = new Type[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo) };
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true,
                                                             true, new LowBandSwitchBypassDepInfo(base.DataDictionary, dependantParams));

            this._dependencyResolver.Add(new LtePvtNbIotSubcarrierSpacingDepInfo(data));
            // Derived-class dependencies are added before the restart info and the amplitude
            // correction infos, and before Init.
            InitializeSpecificDR(data);
            this._dependencyResolver.Add(new PvTRestartDepInfo(this));
			AmplitudeCorrectionUtilities.AddDepInfos(this.MeasConfig, this, this._dependencyResolver);
            // Init runs last, after every dependency info has been added.
            this._dependencyResolver.Init();
        }

        /// <summary>
        /// Registers IF gain auto/manual and IF gain state dependencies. The state depends on
        /// attenuation, preamp, center frequency and information bandwidth. It is virtual so a
        /// derived class can replace the IF gain rules.
        /// </summary>
        protected virtual void InitializeIFGainDR(IDataDictionary data)
        {
            IFrequencyParameter currentFrequency = data.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter infoBw = data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            IBooleanParameter internalPreamp = data.SafeGet<IBooleanParameter>("Internal Preamp");
            IRelativeAmplitudeParameter totalAtten = data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            IBooleanParameter ifGainAuto = data.SafeGet<IBooleanParameter>("IFGainAuto");
            IBooleanParameter ifGain = data.SafeGet<IBooleanParameter>("IFGain");
            this._dependencyResolver.Add(new IfGainAutoManDepInfo(ifGainAuto));
            this._dependencyResolver.Add(new IfGainStateDepInfo(ifGain, ifGainAuto, totalAtten, internalPreamp, currentFrequency, infoBw));
        }

        /// <summary>
        /// Virtual so a derived class can replace the bandwidth-related dependency set.
        /// </summary>
        protected virtual void InitializeBWDR(IDataDictionary data)
        {
            this._dependencyResolver.Add(new InfoBWDepInfo(data));
            this._dependencyResolver.Add(new InfoBWTypeDepInfo(data));
            this._dependencyResolver.Add(new PreAdcFilterBwDepInfo(data));
            this._dependencyResolver.Add(new PreAdcFilterOnOffDepInfo(data));
        }

        protected virtual void InitializeSpecificDR(IDataDictionary data)
        {
        }
        #endregion

        ///////////////////////////////////////////////////////////////////////
        #region Initialize ResultsSerializer
        private void InitializeMeasResultSerializer()
        {
            // Only these two parameters are serialized with the results, next to what
            // m_resultsGenerator supplies.
            string[] serializationKeys = new string[]
                    {
                        "Center Frequency",
                        "PVT_InfoBw"
                    };

            // Needs m_resultsGenerator to exist, which is why ConstructRelationWithMac calls this
            // method only after creating the generator.
            this.m_xsb = new PvTMeasurementResultSerializer(this.SyncRoot, serializationKeys, (Keysight.SA.Data.DataDictionary)this.DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName, "PVT");
            this.m_xsb.Initialize(m_resultsGenerator);
            // Registers the serializer under the Results container type.
            DataSerializers.Add(DataContainerType.Results, this.m_xsb);
        }
        #endregion
        ///////////////////////////////////////////////////////////////////////
        #region Events
        ///////////////////////////////////////////////////////////////////////
        protected virtual void InitializeEvents()
        {
            // A single delegate is shared by the attenuation, signal input, coupling, reference,
            // diagnostic acquisition and trigger output parameters, so a change to any of them
            // aborts and restarts the measurement.
            EventHandler eventHandler = new EventHandler(this.DoAbortAndRestart);
            AttenParamFactory.RestartAttenParameterValueChanged += eventHandler;
            AttenParamFactory.InitializeEvents(this);
            m_rfSignalInput.ValueChanged += eventHandler;
            m_inputCoupling.ValueChanged += eventHandler;
            m_refOscSrc.ValueChanged += eventHandler;

            this.m_diagAcqParamsEvents.UpdateDiagAcqData += eventHandler;

            this.InitializeExtGainEvents();

            m_trigger1OutMode.ValueChanged += eventHandler;
            m_trigger1OutPolarity.ValueChanged += eventHandler;
            m_trigger2OutMode.ValueChanged += eventHandler;
            m_trigger2OutPolarity.ValueChanged += eventHandler;

            // The mechanical attenuation range parameter is optional. When it is present, touching
            // it forces the auto-attenuation restart in OptAttenMinClipDataTouched.
            IEnumParameter optMechAttRange = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            if (optMechAttRange != null)
            {
                optMechAttRange.DataTouched += OptAttenMinClipDataTouched;
            }

            // Changes to center frequency or information bandwidth trigger the AC coupling check,
            // which depends on IsACFrequencyLowerThan10MHz.
            EventHandler eventHandlerForACChanged = new EventHandler(OnACCouplingFrequencyChanged);
            IFrequencyParameter centerFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter infoBw = _dataDictionary.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            centerFrequency.ValueChanged += eventHandlerForACChanged;
            infoBw.ValueChanged += eventHandlerForACChanged;

            IBooleanParameter electricalAttenBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
            // Changes to center frequency, information bandwidth or electrical attenuator bypass
            // only update the noise acquisition flags. They do not restart the measurement from
            // here.
            EventHandler eventHandlerNoiseCorrection = new EventHandler(ReAcqNoiseCorrection);
            centerFrequency.ValueChanged += eventHandlerNoiseCorrection;
            infoBw.ValueChanged += eventHandlerNoiseCorrection;
            electricalAttenBypass.ValueChanged += eventHandlerNoiseCorrection;

            // Toggling either noise correction setting recomputes the acquisition flags and
            // restarts the measurement.
            NoiseCorrection.ValueChanged += new EventHandler(NoiseCorrection_Changed);
            Nfe.ValueChanged += new EventHandler(NoiseCorrection_Changed);

            m_rampUpStartLevel = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_UpStartLevel");
            m_rampUpEndLevel = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_UpEndLevel");
            m_rampDownStartLevel = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_DownStartLevel");
            m_rampDownEndLevel = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_DownEndLevel");

            // The ramp level fields are looked up here, not in BindDataObjects, and each gets its
            // own clamping handler.
            m_rampUpStartLevel.ValueChanged += new EventHandler(m_UpStartLevel_ValueChanged);
            m_rampUpEndLevel.ValueChanged += new EventHandler(m_UpEndLevel_ValueChanged);
            m_rampDownStartLevel.ValueChanged += new EventHandler(m_DownStartLevel_ValueChanged);
            m_rampDownEndLevel.ValueChanged += new EventHandler(m_DownEndLevel_ValueChanged);

            // set timer related parameters of framework default value. 
            // radio type base method will set these values.
            ITimeParameter fwPeriodicTimerPeriod = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period");
            // The framework periodic timer period is defaulted to the LTE frame trigger period,
            // both as the default and as the current value.
            fwPeriodicTimerPeriod.DefaultValue = StateFactoryLteModeSetup.FRAME_TRIGGER_PERIOD;
            fwPeriodicTimerPeriod.Value = StateFactoryLteModeSetup.FRAME_TRIGGER_PERIOD;

            IEnumParameter fwPeriodicTimerPeriodSource = _dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
            // The PassingMask sync source agrees with the source passed to the trigger factory in
            // CreateDataObjects.
            fwPeriodicTimerPeriodSource.DefaultValue = PeriodTrigSyncSource.PassingMask;
            fwPeriodicTimerPeriodSource.Value = PeriodTrigSyncSource.PassingMask;

            ITimeParameter fwTriggerHoldoff = _dataDictionary.SafeGet<ITimeParameter>("Trigger Holdoff");
            // Trigger holdoff is defaulted to the periodic timer sync holdoff and switched on.
            fwTriggerHoldoff.DefaultValue = StateFactoryLteModeSetup.PERIODIC_TIMER_SYNC_HOLDOFF;
            fwTriggerHoldoff.Value = StateFactoryLteModeSetup.PERIODIC_TIMER_SYNC_HOLDOFF;

            IBooleanParameter fwTriggerHoldoffState = _dataDictionary.SafeGet<IBooleanParameter>("Trigger Holdoff State");
            fwTriggerHoldoffState.DefaultValue = true;
            fwTriggerHoldoffState.Value = true;

            // add parameter's events 
            this.m_maxRampdownTime = DataDictionary.SafeGet<ITimeParameter>("PvT_MaxRampDownTime");
            // The ramp time limits and off-power limits get handlers here. The off-power handlers
            // restart only for the radio device they apply to.
            this.m_maxRampupTime = DataDictionary.SafeGet<ITimeParameter>("PvT_MaxRampUpTime");
            this.m_btsOffPower = DataDictionary.SafeGet<IDoubleParameter>("PvT_BTSOffPower");
            this.m_msOffPower = DataDictionary.SafeGet<IDoubleParameter>("PvT_UEOffPower");
            this.m_maxRampdownTime.ValueChanged += new EventHandler(LimitsForAutoTimingOn_ValueChanged);
            this.m_maxRampupTime.ValueChanged += new EventHandler(LimitsForAutoTimingOn_ValueChanged);
            this.m_btsOffPower.ValueChanged += new EventHandler(DownlinkOffPower_ValueChanged);
            this.m_msOffPower.ValueChanged += new EventHandler(UplinkOffPower_ValueChanged);
        }

        private void OptAttenMinClipDataTouched(object sender, EventArgs e)
        {
            // Sets the enforce-auto-atten flag and then calls AbortAndRestart(true). The flag is
            // set first so that it is already in place when the restart begins.
            IBooleanParameter optimAutoAttenParam = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            optimAutoAttenParam.Value = true;
            AbortAndRestart(true); //AutoAttenOnly Restart
        }

        private void ReAcqNoiseCorrection(object sender, EventArgs e)
        {
            // Truth table: with noise correction on, the noise power acquisition is requested.
            // Otherwise, with Nfe OFF, the predicted DANL acquisition is requested. In any other
            // case neither is requested. For example, noise correction off and Nfe on clears both
            // flags.
            if (NoiseCorrection.Value)
            {
                m_noisePowAcqNeeded.Value = true;
                m_predictedDanlAcqNeeded.Value = false;
            }
            else if (Nfe.Value == OnOffValue.OFF)
            {
                m_noisePowAcqNeeded.Value = false;
                m_predictedDanlAcqNeeded.Value = true;
            }
            else
            {
                m_noisePowAcqNeeded.Value = false;
                m_predictedDanlAcqNeeded.Value = false;
            }
        }

        private void NoiseCorrection_Changed(object sender, EventArgs e)
        {
            // Same flag rules as ReAcqNoiseCorrection, followed by a restart so the new flags take
            // effect.
            if (NoiseCorrection.Value)
            {
                m_noisePowAcqNeeded.Value = true;
                m_predictedDanlAcqNeeded.Value = false;
            }
            else if (Nfe.Value == OnOffValue.OFF)
            {
                m_noisePowAcqNeeded.Value = false;
                m_predictedDanlAcqNeeded.Value = true;
            }
            else
            {
                m_noisePowAcqNeeded.Value = false;
                m_predictedDanlAcqNeeded.Value = false;
            }

            AbortAndRestart();
        }

        /// <summary>
        /// Unlike the other two handlers, this one sets only m_noisePowAcqNeeded and leaves the
        /// predicted DANL flag as it is.
        /// </summary>
        private void Nfe_Changed(object sender, EventArgs e)
        {
            if (NoiseCorrection.Value)
            {
                m_noisePowAcqNeeded.Value = true;
            }
            else
            {
                m_noisePowAcqNeeded.Value = false;
            }

            AbortAndRestart();
        }
        #endregion

        /// <summary>
        /// Connects to MAC
        /// </summary>
        #region Construct relation with Mac
        public void ConstructRelationWithMac(string appName)
        {
            // create our mac
            MacFactory macFactory = MacMetaFactory.Create();
            // The physics server host name from these factories is given both to the MAC
            // measurement and to the IQ acquisition engine.
            IPhysicsRequestFactories factories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            // The factory result is cast directly to PvTTddLte, so any other measurement type
            // would throw here.
            m_macMeas = (PvTTddLte)macFactory.CreateMeasurement("BriroDor.MAC.PvTTddLte", appName, "MeasScience");
            m_macMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);
            // OnMacCompleted is the only path that marks MAC results ready for OnProcessResults.
            m_macMeas.Completed += OnMacCompleted;
            // The physics server location is assigned after the handlers are hooked up and before
            // Initialize is called further down.
            m_macMeas.PhysicsServerLocation = factories.HostName;

            #region Optimize Auto-Ranging prearm code
            // One auto-ranging operation is chosen, in priority order: auto front-end gain, then
            // RF input power ranging, then auto attenuation. If the IQ engine could not be
            // created, none is chosen and the flag stays false.
            bool autoRangeEquipped = false;
            _commonIqAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName,
                    "MeasScience", new object[] { factories.HostName });
            if (_commonIqAcq != null)
            {
                _commonIqAcq.AddParentArrayManagerObserver(this.ArrayManagerObserver);
                if (IoUtils.AutoFeGainAvailable())
                {
                    m_autoFeGainMop = new AutoFeGain(_commonIqAcq, this.DataDictionary);
                    autoRangeEquipped = true;
                }
                else if (IoUtils.RFInputPowerRangingAvailable)
                {
                    m_autoPowerRangingMop = new AutoPowerRanging(_commonIqAcq, this.DataDictionary);
                    AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop in ChpMeas.", m_autoPowerRangingMop != null);
                    autoRangeEquipped = true;
                }
                else if (IoUtils.AttenIsAvailable)
                {
                    m_autoAttenMop = new AutoAttenuator(_commonIqAcq, this.DataDictionary);
                    AssertUtil.DebugAssert("Unable to create m_AutoAttenMop in TddLtePvtMeas.", m_autoAttenMop != null);
                    autoRangeEquipped = true;
                }
                else
                {
                    autoRangeEquipped = false;
                }
            }
            #endregion

            // Receives whether an auto-ranging operation exists, plus the shared IQ engine.
            // m_setupMac, which SetupMacParametersOnSetup calls into, is not assigned anywhere in
            // this class.
            CreateConcreteSetupMac(autoRangeEquipped, _commonIqAcq);

            // Create data processing objects
            m_resultsGenerator = new ResultsGenerator(this, m_macMeas, DataDictionary, this._parentApp,
                this._statusBitsManager);

            // The serializer is created only after m_resultsGenerator, because its Initialize
            // takes the generator.
            InitializeMeasResultSerializer();

            // Pass the platformDatabase, this database has Cpsd Compensation offset ready
            m_macMeas.PlatformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // The platform database is passed in before Initialize, so the MAC measurement has it
            // when it initializes.
            m_macMeas.Initialize(null);

            // The setup assistant runs its operations in OnSetup. The RF input range assignment
            // operation is added only on hardware with RF input power ranging.
            m_setupAssistant = new SetupAssistant(this, m_macMeas);
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }

            // Adds the amplitude correction operations to the assistant and sets whether
            // corrections are applied, both using the MAC measurement's ampcor handler.
            AmplitudeCorrectionUtilities.InitSetupAssistant(m_setupAssistant, m_macMeas.AmpcorHandler, MeasConfig, null);
            AmplitudeCorrectionUtilities.SetApplyCorrectionState(m_macMeas.AmpcorHandler, MeasConfig);
        }

        /// <summary>
        /// Hook for derived classes. The base version does nothing.
        /// </summary>
        protected virtual void CreateConcreteSetupMac(bool isAutoAttenEquipped, IMacSyncEngine commonIQAcq)
        {
        }
        #endregion

        #region Start/Exit/release Resources
        /// <summary>
        /// The measurement runs in single mode while active. If continuous mode was on, it is
        /// switched off and m_isInitialContMode records that Exit must turn it back on.
        /// </summary>
        public override void Start()
        {
            base.Start();
            if (this.ContinuousMode.Value)
            {
                m_isInitialContMode = false;
                this.ContinuousMode.Value = false;
            }
        }

        /// <summary>
        /// Restores continuous mode only if Start turned it off, and then clears the pending
        /// restore.
        /// </summary>
        public override void Exit()
        {
            base.Exit();
            if (!m_isInitialContMode)
            {
                this.ContinuousMode.Value = true;
                m_isInitialContMode = true;
            }
        }
        #endregion
        /// <summary>
        ///  On Setup Methods. This method sets-up the parameters based on measurement preset.
        /// </summary>
        #region Setup/Acquisition/Process Results
        protected override void OnSetup()
        {
            // Order of steps: push the non-acquisition settings to the MAC, run the setup
            // assistant, then call m_macMeas.Setup. After that the acquisition-need flags are
            // cleared and the memory limit is checked against the acquisition time that setup
            // produced.
            SetupMacParametersOnSetup();
            m_setupAssistant.Run();
            m_macMeas.Setup();

            //resolve accquision needs for corrections
            m_noisePowAcqNeeded.Value = false;
            m_predictedDanlAcqNeeded.Value = false;

            //memory check and publish message if truncation occurs
            MemoryLimitCheck();

            // init results data
            m_resultsGenerator.ClearResults();
            // Clears stored results and hold traces, and requests one auto-scale for the first new
            // result.
            m_resultsGenerator.InitializeMaxMinHoldTrace();
            this.m_isAutoScaleNeeded = true;
        }

        /// <summary>
        /// Average count and continuous mode are copied before Execute so the MAC runs with the
        /// current values. Completion is reported back through OnMacCompleted.
        /// </summary>
        protected override void OnAcquisition()
        {
            // copy average count
            m_macMeas.AverageCount = _averageCounter.Value;
            m_macMeas.ContinuousMode = this.ContinuousMode.Value;
            m_macMeas.Execute();
        }

        /// <summary>
        /// Copies the MAC status bits, then works under SyncRoot. A new MAC result is averaged or
        /// kept out of the average, limit-checked, auto-scaled once after setup, and used to update
        /// the pass/fail parameters.
        /// </summary>
        protected override void OnProcessResults()
        {
            ((IStatusBitsManager)_statusBitsManager).SetStatusBits(m_macMeas.StatusBits);

            // Held for the whole update, so readers that lock SyncRoot never see results, limit
            // verdicts and fail flags from different runs.
            lock (m_lockValue)
            {
                // Runs only when OnMacCompleted has flagged a result. The flag is cleared right
                // after the results are pulled, so the same completion is not processed twice.
                if (m_isMacResultsReady)
                {
                    m_resultsGenerator.GetMacResults();
                    m_isMacResultsReady = false;

                    // The new result is averaged in when averaging is off, when fewer than 2
                    // averages have been counted, when bursts are being ignored, or when the last
                    // burst was found. For example, with averaging on, a count of 3 and no burst
                    // found, the result is left out.
                    if (AverageState.Value == false || AverageCounter.Value < 2 || m_ignoreLastBurstFound ||
                        m_resultsGenerator.LastBurstFound)
                    {
                        m_resultsGenerator.ContMode = this.ContinuousMode.Value;
                        m_resultsGenerator.DoAverage();
                        m_resultsUpdated = true;
                        _dirtyMarker.Value = false;
                    }

                    // Limits are checked on every new MAC result, whether or not it entered the
                    // average.
                    m_resultsGenerator.DoLimitChecking(false);

                    // Auto-scaling runs inside a deferred-resolve batch. An existing batch is
                    // reused; otherwise one is opened and resolved here, so the X and Y scale
                    // changes are resolved together.
                    if (this.m_isAutoScaleNeeded == true)
                    {

                        if (DependencyResolver.IsDeferResolve == true)
                        {
                            PvTXAutoScaling.Execute(base.DataDictionary);
                            PvTYAutoScaling.Execute(base.DataDictionary);
                        }
                        else
                        {
                            DependencyResolver.DeferResolve();
                            PvTXAutoScaling.Execute(base.DataDictionary);
                            PvTYAutoScaling.Execute(base.DataDictionary);
                            DependencyResolver.Resolve();
                        }

                        this.m_isAutoScaleNeeded = false;
                    }

                    // The limit mask is shown once averaging has at least 2 counts, when bursts
                    // are ignored, or when the last burst was found.
                    base.DataDictionary.SafeGet<IBooleanParameter>("PVT_AllowToShowLimitMask").Value =
                        ((AverageState.Value == true && AverageCounter.Value >= 2) || (m_ignoreLastBurstFound == true)
                            || (m_resultsGenerator.LastBurstFound == true));
                    // When no burst was found and bursts are not ignored, the average count is
                    // lowered by one (never below zero) so this acquisition does not count. The
                    // method then waits 100 ms before going on.
                    if (m_ignoreLastBurstFound == false && m_resultsGenerator.LastBurstFound == false)
                    {
                        if (this.AverageCounter.Value > 0)
                        {
                            this.AverageCounter.Value--;
                        }
                        Thread.Sleep(100);
                    }
                }
                else if (m_ignoreLastBurstFound == true && m_resultsGenerator.LastBurstFound == true)
                {
                    // Runs when there is no new MAC result but bursts are ignored and the last
                    // burst was found. Limits are rechecked with true and the results are marked
                    // updated.
                    m_resultsGenerator.DoLimitChecking(true);
                    m_resultsUpdated = true;
                    _dirtyMarker.Value = false; //resetting the dirty bit, reset value to false
                }

                (base.DataDictionary["Calculate Climits Fail"] as IBooleanParameter).Value = m_resultsGenerator.ClimitsFail;
                // These fail flags are copied from the generator on every call, including calls
                // that had no new MAC result.
                base.DataDictionary.SafeGet<IBooleanParameter>("PVT_OffPower_Fail").Value = m_resultsGenerator.OffPowerFail;
                base.DataDictionary.SafeGet<IBooleanParameter>("PVT_RampUp_Fail").Value = m_resultsGenerator.RampUpTimeFail;
                base.DataDictionary.SafeGet<IBooleanParameter>("PVT_RampDown_Fail").Value = m_resultsGenerator.RampDownTimeFail;
            }
        }

        /// <summary>
        /// Any abort, whatever the previous state, is forwarded to the MAC measurement.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            m_macMeas.Abort();
        }

        /// <summary>
        /// Enables the MAC measurement and prepares it, the results generator and the trigger
        /// events. ResultsUpdated is cleared so that only results from this activation raise it.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
            m_macMeas.Enabled = true;
            m_macMeas.PrepareResources();
            m_resultsGenerator.PrepareResources();
            // Cleared here so a stale true from an earlier activation is not reported.
            this.m_resultsUpdated = false;
            this.m_triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Releases the auto-attenuation and auto front-end gain operations when they exist, then
        /// disables and releases the MAC measurement and the results generator.
        /// </summary>
        public override void ReleaseResources()
        {
            base.ReleaseResources();
            if (this.m_autoAttenMop != null)
            {
                this.m_autoAttenMop.ReleaseResources();
            }

            if (this.m_autoFeGainMop != null)
            {
                this.m_autoFeGainMop.ReleaseResources();
            }

            // Any auto power ranging operation is not released here, only the attenuation and
            // front-end gain ones.
            m_macMeas.Enabled = false;
            m_macMeas.ReleaseResources();
            m_resultsGenerator.ReleaseResources();
        }
        #endregion

        /// <summary>
        /// Stops runing and checks Status bits to make sure burst is found
        /// </summary>
        public override void Stop()
        {
            base.Stop();
            // A pending burst-not-found state is cleared on stop, and the status is published
            // again so displays pick up the cleared state.
            if (_statusBitsManager.BurstNotFoundState)
            {
                _statusBitsManager.BurstNotFoundState = false;
                _statusBitsManager.PublishBurstNotFoundStatus();
            }
        }

        #region Auto Coupling 
        /// <summary>
        /// Auto coupling sets center frequency step state and IF gain auto to the same value inside
        /// one deferred-resolve batch. It then posts the coupled advisory message, or clears the
        /// message line when coupling is off.
        /// </summary>
        public override void DoAutoCouple(CoupleType option)
        {
            bool autoCouple = (option == BriroDor.Types.CoupleType.Auto ? true : false);

            // Both parameter changes are resolved together in a single Resolve call.
            DependencyResolver.DeferResolve();
            DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State").Value = autoCouple;
            DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto").Value = autoCouple;
            DependencyResolver.Resolve();

            if (m_messageService != null)
            {
                if (autoCouple)
                {
                    m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.Coupled));
                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Event invoked when user initiates new measuremnet or pressed restart
        /// </summary>
        protected void DoAbortAndRestart(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

        /// <summary>
        /// Re-enables the SCPI object for the electrical attenuator state during a preset, after
        /// the base preset handling.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);

            IBooleanParameter electricalAtten = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            (electricalAtten as IScpiFactoryObject).Enabled = true;
        }

        /// <summary>
        /// Applies the radio standard dependent values after an instrument preset
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            SaveRecallTypeArgs args = e as SaveRecallTypeArgs;
            // The radio standard bandwidth preset is applied only when the arguments are
            // SaveRecallTypeArgs with the InstRestore bit set. Any other preset or recall returns
            // early.
            if (args == null || (args.Type & SaveRecallType.InstRestore) == 0)
            {
                return; // only do things below on a *RST
            }

            SetRadioStdDependentPresetValues();
        }
        #endregion

        /// <summary>
        /// Executed when Mac is completed.
        /// Sets DataobjProc flag to TRUE to allow State machine to call "get" methods.
        /// </summary>
        #region Mac Completed
        private void OnMacCompleted(object source, EventArgs args)
        {
            Trace.WriteLineIf(MeasurementBase._debug.TraceInfo, "OnMacCompleted", _name);
            // Marks results ready for OnProcessResults, copies the status bits, and signals
            // EvoDone so a measurement controller waiting on completion can continue.
            m_isMacResultsReady = true;
            ((IStatusBitsManager)_statusBitsManager).SetStatusBits(m_macMeas.StatusBits);

            //the function will ask Meas manager to proceed in case it is stuck somewhere due to blocking wait.
            SignalMeasControlEv(MeasControlEv.EvoDone);
        }
        #endregion

        #region ssa-related method
        /// <summary>
        /// Validates a CALCulate:DATA request and supplies its x-axis scale and complex flag.
        /// Indexes 0 to 8 are valid in general. Data excludes index 1, and Fdata excludes 0 and 1.
        /// For example, Fdata with index 2 returns true.
        /// </summary>
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier,
            out bool isComplex)
        {
            xMagnifier = GetXMagnifierOfTrace(index);
            isComplex = IsComplexTrace(index);
            bool isInIndexBounds = false;

            // The x magnifier and complex flag are computed before the bounds check, so they are
            // filled in even when the index is rejected.
            if (index >= 0 && index < NUM_OF_MEAS_TRACES)
            {
                isInIndexBounds = true;
            }

            // Index 1 is the only index rejected for the plain Data command.
            if (commandType == CalcDataCommandType.Data && index == 1)
            {
                isInIndexBounds = false;
            }

            if (commandType == CalcDataCommandType.Fdata)
            {
                if (index == 0 || index == 1) // 0-RAW IQ data; 1-IQ peak envelope have no symmetry.
                {
                    isInIndexBounds = false;
                }
            }

            return isInIndexBounds;
        }

        /// <summary>
        /// Index 1 is scaled by the PVT sample rate taken from the data dictionary. All other
        /// traces use 1.0.
        /// </summary>
        protected virtual double GetXMagnifierOfTrace(int index)
        {
            double xMagnifier;

            if (index == 1)
            {
                xMagnifier = ((IDoubleParameter)(DataDictionary["PVT_SampleRate"])).Value;
            }
            else
            {
                xMagnifier = 1.0;
            }
            return xMagnifier;
        }

        /// <summary>
        /// Only trace 0, the raw IQ data, is complex.
        /// </summary>
        protected virtual bool IsComplexTrace(int index)
        {
            bool isComplex;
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

        #region Setup Mac methods
        /// <summary>
        /// Forwards parameters to Mac that do not directly affect the acquisition.
        /// </summary>
        private void SetupMacParametersOnSetup()
        {
            // An exception from the setup MAC is logged as an error and not rethrown, so OnSetup
            // goes on with the setup assistant and MAC setup.
            try
            {
                m_setupMac.SetMacOnSetup();
            }
            catch (Exception exception)
            {
                MessageLogger.Instance.Publish("PvTMeasurement.SetupMacParametersOnSetup", EventLogEntryType.Error, exception.ToString());
            }
        }
        #endregion
        #region Update Data
        /// <summary>
        /// Serves read/fetch trace data by index. Index 1 comes from the results generator; the
        /// others are read from data dictionary lists. Any index outside 0 to 9 returns null.
        /// </summary>
        private Keysight.Ccl.Api.UI.ListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                case 0:
                    return DataDictionary.SafeGet<SAListParameter<float>>("PVT_RawIQData").Value;
                case 1:
                    return new SAListValue<double>(m_resultsGenerator.ScpiIndex1Results);
                case 2:
                    return DataDictionary.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace").Value;
                case 3:
                    return DataDictionary.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace").Value;
                case 4:
                    return DataDictionary.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace").Value;
                case 5:
                    return DataDictionary.SafeGet<SAListParameter<double>>("PVT_SlotAvgPwrScpi").Value;
                case 6:
                    return DataDictionary.SafeGet<SAListParameter<double>>("PVT_SlotWidthScpi").Value;
                case 7:
                    return DataDictionary.SafeGet<SAListParameter<double>>("PVT_SubframePwrScpi").Value;
                case 8:
                    return DataDictionary.SafeGet<SAListParameter<double>>("PVT_SubframeWidthScpi").Value;
                case 9:
                    return DataDictionary.SafeGet<SAListParameter<float>>("PVT_EntireRf70usRMSTrace").Value;
            }
            // Reached only when no case matched, so callers must handle a null list.
            return null;
        }

        /// <summary>
        /// Any of these lookups may come back null. The external gain methods below check each
        /// field before using it.
        /// </summary>
        private void GetReferenceOfExtGains()
        {
            m_extGainPreamp = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            m_extGainMs = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainMsDb");
            m_extGainBts = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainBtsDb");
            m_extGainValueSelection = this.DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection");
        }

        /// <summary>
        /// Returns the gain picked by the selection parameter: Preampl gives the preamp gain, BTS
        /// gives the BTS gain, and any other value gives the MS gain. A missing selection or a
        /// missing chosen parameter yields 0.
        /// </summary>
        private double GetExtGainValue()
        {
            if (null != this.m_extGainValueSelection)
            {
                if (ExtGain.Preampl == (ExtGain)this.m_extGainValueSelection.Value)
                {
                    if (null == this.m_extGainPreamp)
                    {
                        return 0;
                    }
                    else
                    {
                        return this.m_extGainPreamp.Value;
                    }
                }
                else if (ExtGain.BTS == (ExtGain)this.m_extGainValueSelection.Value)
                {
                    if (null == this.m_extGainBts)
                    {
                        return 0;
                    }
                    else
                    {
                        return this.m_extGainBts.Value;
                    }
                }
                else
                {
                    if (null == this.m_extGainMs)
                    {
                        return 0;
                    }
                    else
                    {
                        return this.m_extGainMs.Value;
                    }
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Handlers are attached only when the selection parameter exists, and only to the gain
        /// parameters that exist.
        /// </summary>
        private void InitializeExtGainEvents()
        {
            if (null != this.m_extGainValueSelection)
            {
                if (null != this.m_extGainPreamp)
                {
                    this.m_extGainPreamp.ValueChanged += new EventHandler(ExtGainPreamp_ValueChanged);
                }
                if (null != this.m_extGainMs)
                {
                    this.m_extGainMs.ValueChanged += new EventHandler(ExtGainMs_ValueChanged);
                }
                if (null != this.m_extGainBts)
                {
                    this.m_extGainBts.ValueChanged += new EventHandler(ExtGainBts_ValueChanged);
                }
            }
        }

        /// <summary>
        /// A gain change restarts the measurement only when that gain is the one currently
        /// selected. ExtGainMs_ValueChanged and ExtGainBts_ValueChanged follow the same rule.
        /// </summary>
        private void ExtGainPreamp_ValueChanged(object sender, EventArgs e)
        {
            if (ExtGain.Preampl == (ExtGain)this.m_extGainValueSelection.Value)
            {
                AbortAndRestart();
            }
        }

        private void ExtGainMs_ValueChanged(object sender, EventArgs e)
        {
            if (ExtGain.MS == (ExtGain)this.m_extGainValueSelection.Value)
            {
                AbortAndRestart();
            }
        }

        private void ExtGainBts_ValueChanged(object sender, EventArgs e)
        {
            if (ExtGain.BTS == (ExtGain)this.m_extGainValueSelection.Value)
            {
                AbortAndRestart();
            }
        }
        #endregion

        /// <summary>
        /// Determines whether the lower edge of the information bandwidth (Fc - InfoBW/2)
        /// is below 10 MHz.
        /// </summary>
        protected override bool IsACFrequencyLowerThan10MHz()
        {
            IFrequencyParameter centerFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            IFrequencyParameter infoBw = _dataDictionary.SafeGet<IFrequencyParameter>("PVT_InfoBw");

            // For example, a center frequency of 12 MHz with a 5 MHz information bandwidth gives
            // 9.5 MHz, which is below 10 MHz, so the method returns true.
            double acFreq = centerFrequency.Value - infoBw.Value / 2;

            if (acFreq < 10e+06)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Compares the requested sample count with the hardware limit and shortens the MAC
        /// acquisition time when it is exceeded. OnSetup calls it after m_macMeas.Setup, so the
        /// actual acquisition time and sample interval are current.
        /// </summary>
        private void MemoryLimitCheck()
        {
            double acqTime = m_macMeas.ActualAcqTime;
            double sampleInterval = m_macMeas.ActualSampleInterval;

            double sampleRate = IFBwUtilities.GetSampleRate(sampleInterval);
            double nSamples = acqTime * sampleRate;

            // For example, 0.1 s at a sample rate of 50e6 gives 5e6 samples, which exceeds
            // 4194304. An out-of-memory error is posted, and the acquisition time becomes 4194304
            // times the sample interval.
            if (nSamples > ACQ_POINTS_MEM_LIMIT)
            {
                // produce and error message
                m_messageService.PostErrorMsg(ScpiStatusNumber.OutOfMemory, "Memory limit caused Data Acquisition to be truncated");

                // set acq time to truncate memory
                m_macMeas.AcquisitionTime = ACQ_POINTS_MEM_LIMIT * sampleInterval;
            }
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are compiled only into DEBUG
        /// builds.
        /// </summary>
        [Conditional("DEBUG")]
        private void DisplayDebugMessage(string msg)
        {
            m_messageService.PostAdvisoryMsg(msg);
        }

        /// <summary>
        /// Update dependencies for Microwave path settings when measurement is inactive
        /// </summary>
        protected override void SwappedIn()
        {
            // When the measurement is swapped back in, the valid microwave path settings are
            // refreshed from the implemented-path table after the base swap-in.
            base.SwappedIn();
            Hashtable implementedMicrowavePath = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, implementedMicrowavePath);
        }
    }
}
