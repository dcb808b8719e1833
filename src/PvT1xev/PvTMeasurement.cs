/*
 * Runs the measurement shown as "Power vs Time". The constructor builds its parameters, bindings,
 * dependency rules, change handlers and marker commands. ConstructRelationWithMac then creates the
 * MAC measurement, the IQ sync engine, the setup helpers, the results generator and the
 * serializer, and it must run before the cycle methods, which dereference them. In each cycle,
 * OnSetup pushes settings into the MAC and OnAcquisition starts it. OnMacCompleted flags that
 * results are ready, and OnProcessResults then walks up to 32 slots under m_lockValue to average
 * bursts, set status bits and check region limits. The TRACE define keeps the Trace call in
 * OnMacCompleted compiled in.
 */
#define TRACE
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Collections;



using BriroDor.Application;
using BriroDor.BackusDsp;
using BriroDor.Data;
using BriroDor.Dsp;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.InternalSource;
using BriroDor.MAC;
using BriroDor.Measurements.Misc;
using BriroDor.Serialize;
using BriroDor.SystemInternal;
using BriroDor.Types;
using BriroDor.Utils;


using Agilent.Vsa.Steps.Interop;


using MarkerDep = BriroDor.Measurements.MarkerDepInfos;
using SAInstr = BriroDor.Instrument.Shared.SpecificInstrument;
using SCPIExtender = Keysight.SA.AppCommon.ScpiExtender;
using IQ17681x = Agilent.Vsa.Steps.Interop.IQ17681x;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    /// <summary>
    /// Implements the Pvt measurement
    /// </summary>
    public class PvTMeasurement : MeasurementBase
    {
        #region Constants Members
        // State Dependencies Constants
        private const Int32 ACQ_POINTS_MEM_LIMIT = 4194304;
        /// <summary>
        /// The acquisition cap above is given to the MAC as MaxAcqPoints, and MemoryLimitCheck uses
        /// it to shorten AcquisitionTime. This cap bounds the point count after decimation: it
        /// becomes the MAC's MaxPointsAfterDecimation and also sizes the ResultsGenerator.
        /// </summary>
        private const Int32 TRACE_POINTS_MEM_LIMIT = 1048576;
        /// <summary>
        /// Count of traces served through MeasReadFetch. It also bounds the index check in
        /// GetCalcDataParameters. It matches the seven indices 0 to 6 in SCPI_IND_RESULTS.
        /// </summary>
        private const Int32 NUM_OF_MEAS_TRACES = 7;
        #endregion

        #region Private Members
        /// <summary>
        /// Created in InitializeMeasResultSerializer and registered as the MeasTypeSpecGetState
        /// data serializer, so it stays null until ConstructRelationWithMac has run.
        /// </summary>
        private PvTMeasurementResultSerializer m_xsb = null;
        /// <summary>
        /// Shared lock object, exposed through SyncRoot and handed to the serializer.
        /// OnProcessResults holds it while it reads MAC results and updates the averaged results.
        /// </summary>
        private Object m_lockValue = new Object();

        /// <summary>
        /// A single delegate instance, subscribed to every region, mask, slot time and reference
        /// parameter, so that each of those edits ends in DoPostProcess.
        /// </summary>
        private EventHandler m_DoPostProcess_Delegate = null;

        /// <summary>
        /// m_maxNumOfRegions is the maximum number of regions.
        /// </summary>
        private Int32 m_maxNumOfRegions = 5;
        /// <summary>
        /// Created by ConstructRelationWithMac and null before that. Dispose removes OnMacCompleted
        /// from its Completed event, disposes it and then nulls it.
        /// </summary>
        private BriroDor.MAC.PvT1xev m_MacMeas = null;
        
        /// <summary>
        /// Built with the MAC, the IQ sync engine and the data dictionary. OnSetup calls
        /// SetMacOnSetup through SetupMacParametersOnSetup, and ReleaseResources releases it.
        /// </summary>
        private SetupMac m_SetupMac = null;
        /// <summary>
        /// Holds the ampcor, path-control and optional RF input range operations. OnSetup runs them
        /// before m_MacMeas.Setup.
        /// </summary>
        private SetupAssistant m_setupAssistant = null;
        /// <summary>
        /// Reads MAC results, averages them, computes burst power and width, and checks limits.
        /// ConstructRelationWithMac creates it with m_maxNumOfRegions regions and the trace point
        /// cap.
        /// </summary>
        private ResultsGenerator m_ResultsGenerator = null;
        /// <summary>
        /// OnSetup sets this to true. The first processed cycle that finds a burst runs X and Y
        /// autoscaling once and then clears it.
        /// </summary>
        private Boolean m_isFirstCycleAfterRestart = true;
        /// <summary>
        /// DoPostProcess sets this to true. OnProcessResults consumes it on the next cycle that
        /// finds a burst: it passes true to DoLimitChecking and then clears it.
        /// </summary>
        private bool m_newRegionLimits = false;
        /// <summary>
        /// OnMacCompleted sets this to true. OnProcessResults tests and clears it under
        /// m_lockValue; when it is false, that method only rechecks limits on the last results.
        /// </summary>
        private bool m_isMacResultsReady = false;
        /// <summary>
        /// Marked volatile so that reads through ResultsUpdated on other threads see the latest
        /// write without taking the lock. PrepareResources clears it, and OnProcessResults sets it
        /// when it publishes results.
        /// </summary>
        private volatile bool m_resultsUpdated = false;

        /// <summary>
        /// Preset helper built around this measurement. RadioStandard_ValueChanged calls
        /// SetRadioStdPreset on it.
        /// </summary>
        private RadioStandardPvT m_radioStdPresetSettings = null;
        /// <summary>
        /// Marker reference array bound in BindDataObjects and handed to the RelativeToArrayDepInfo
        /// dependency rule.
        /// </summary>
        private IIntParameterArray m_markerRefArray;
        /// <summary>
        /// Bound in InitializeEvents. OnProcessResults compares it with BurstSyncType.Normal to
        /// decide whether the burst search threshold line may be shown.
        /// </summary>
        private IEnumParameter m_BurstSync;
        /// <summary>
        /// Default and value are set in CreateDataObjects, and OnProcessResults fetches it again
        /// from the dictionary after each DoAverage.
        /// </summary>
        private ITimeParameter m_frameTrigPeriod;
        /// <summary>
        /// Working average count used inside OnProcessResults. It is loaded from AverageCounter at
        /// the start, adjusted per found burst, and copied back at the end.
        /// </summary>
        private IIntParameter m_pvtAverageCounter;
        /// <summary>
        /// Registered with the restart handler at the end of the constructor.
        /// </summary>
        private IFrequencyParameter m_PreselAdjust;
        /// <summary>
        /// Stays true unless Start found continuous mode on and switched it off. In that case Exit
        /// switches continuous mode back on and resets this flag.
        /// </summary>
        private Boolean m_isInitialContMode = true;

        #region Readout Parameters

        /// <summary>
        /// Only elements 0 and 1 of the power and time reference arrays are wired to DoPostProcess.
        /// </summary>
        private IEnumParameterArray m_PowerRefArray;
        private IEnumParameterArray m_TimeRefArray;
        /// <summary>
        /// These three input parameters each trigger DoAbortAndRestart when their value changes;
        /// the handlers are attached in InitializeEvents.
        /// </summary>
        private IEnumParameter m_rfSignalInput;
        private IEnumParameter m_inputCoupling;
        private IEnumParameter m_refOscSrc;
        #endregion

        /// <summary>
        /// Holds m_maxNumOfRegions RegionParameters objects, filled by CreateMembers. It is passed
        /// to RegionLimitPackageDepInfo in InitializeDR and assigned to the ResultsGenerator before
        /// each limit check.
        /// </summary>
        private ArrayList m_RegionParameterList;
        /// <summary>
        /// May be null if the service provider has none. OnSetup and DoAutoCouple test it before
        /// use.
        /// </summary>
        private IMessageService m_messageService = null;
        /// <summary>
        /// Its UpdateDiagAcqData event is wired to DoAbortAndRestart in InitializeEvents.
        /// </summary>
        private DiagAcqParamEventHandlers m_diagDataAcqEventHandlers = null;
        /// <summary>
        /// Created for 12 markers in CreateDataObjects. It backs the marker state factory and the
        /// AOFF, MAXimum and MINimum marker commands registered in the constructor.
        /// </summary>
        private MarkerDataHandler m_markerDataHandler;
        /// <summary>
        /// The preselector and trigger event helpers are both built on EventsManager.
        /// PrepareResources forwards its call to the trigger helper.
        /// </summary>
        private PreselectorParamEvents _preselectorEvents;
        private TriggerParamEvents _triggerParamEvents;
        #endregion

        #region Properties
        /// <summary>
        /// Region count, set to 5 both by the field initializer and by the constructor. It sizes
        /// the region list, the per-region handler loop and the ResultsGenerator.
        /// </summary>
        public Int32 MaxNumOfRegions
        {
            get { return m_maxNumOfRegions; }
        }
        /// <summary>
        /// Public accessor of the results generator object
        /// </summary>
        public ResultsGenerator ResultsGen
        {
            // Null until ConstructRelationWithMac has run.
            get { return m_ResultsGenerator; }
        }
        #endregion //Properties

        #region Constructor

        /// <summary>
        /// The call order in this constructor matters. CreateDataObjects creates the parameters
        /// that BindDataObjects looks up. CreateMembers fills the region list that InitializeDR
        /// hands to RegionLimitPackageDepInfo. InitializeDataObjectEventHandlers and
        /// InitializeEvents use fields bound earlier, and the marker commands use the handler made
        /// in CreateDataObjects.
        /// </summary>
        public PvTMeasurement(IApplication app, Xsa.Measurement.Core.IMeasConfig measConfig)
            : base("PVT", app, measConfig)
        {
            DisplayName = "Power vs Time";

            ScpiName = "PVTime";

            HelpContext = 28854;

            m_maxNumOfRegions = 5;

            // The result may be null, which the later uses in OnSetup and DoAutoCouple allow for.
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            Initialize();

            CreateDataObjects();

            BindDataObjects();

            CreateMembers();

            CreateMeasReadFetch();

            InitializeDataObjectEventHandlers();

            InitializeDR();

            InitializeEvents();

            // Non-indexed immediate action: its callback takes no marker index and calls
            // MarkerAllOff on the marker handler.
            ImmediateAction markerCmdsAoff = new ImmediateAction();
            markerCmdsAoff.CustomerVisible = true;
            markerCmdsAoff.DisabledErrorMessage = "";
            markerCmdsAoff.IsArray = false;
            markerCmdsAoff.CallbackDelegate = new MarkerDataHandler.MarkerImmDel(m_markerDataHandler.MarkerAllOff);
            // With ScpiName set to "PVTime", the registered command reads
            // ":CALCulate:PVTime:MARKer<>:AOFF"; the empty brackets match IsArray being false.
            this.ScpiExtender.SetImmediateActionCommand(markerCmdsAoff, "" + ":CALCulate:" + this.ScpiName + ":MARKer<>:AOFF" + "");

            // Indexed action: IsArray is true and the callback type MarkerImmDelIndex receives a
            // marker index that is passed to MarkerMax.
            ImmediateAction markerCmdsMax = new ImmediateAction();
            markerCmdsMax.CustomerVisible = true;
            markerCmdsMax.DisabledErrorMessage = "";
            markerCmdsMax.IsArray = true;
            markerCmdsMax.CallbackDelegate = new MarkerDataHandler.MarkerImmDelIndex(m_markerDataHandler.MarkerMax);
            
            // Produces ":CALCulate:PVTime:MARKer<12>:MAXimum". The 12 matches the marker count
            // given to MarkerDataHandler in CreateDataObjects.
            ScpiExtender.SetImmediateActionCommand(markerCmdsMax, "" + ":CALCulate:" + this.ScpiName + ":MARKer<" + 12.ToString() + ">:MAXimum" + "");
           
            ImmediateAction markerCmdsMin = new ImmediateAction();
            markerCmdsMin.CustomerVisible = true;
            markerCmdsMin.DisabledErrorMessage = "";
            markerCmdsMin.IsArray = true;

            markerCmdsMin.CallbackDelegate = new MarkerDataHandler.MarkerImmDelIndex(m_markerDataHandler.MarkerMin);
            
            // Produces ":CALCulate:PVTime:MARKer<12>:MINimum", with the same indexing as MAXimum
            // but calling MarkerMin.
            ScpiExtender.SetImmediateActionCommand(markerCmdsMin, "" + ":CALCulate:" + this.ScpiName + ":MARKer<" + 12.ToString() + ">:MINimum" + "");

            // m_PreselAdjust was bound in BindDataObjects, so this call must stay after it.
            RegisterWithRestartHandler(m_PreselAdjust);

            // Runs last because it needs the Y unit, impedance and trace parameters that the state
            // factories created.
            MappingYAxisUnitParam();
        }

        #endregion

        /// <summary>
        /// When disposing, removes OnMacCompleted from Completed before disposing the MAC. Removing
        /// a new EventHandler works because delegate equality compares target and method. Both
        /// references are nulled whether or not disposing is true, and then the base class
        /// disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != m_MacMeas)
                {
                    m_MacMeas.Completed -= new EventHandler(this.OnMacCompleted);
                    m_MacMeas.Dispose();
                }

               if(null != _commonIqAcq)
               {
                   _commonIqAcq.Dispose();
               }
            }

            m_MacMeas = null;
            _commonIqAcq = null;
            
            base.Dispose(disposing);
        }

        #region Public Members

        /// <summary>
        /// Backed by a volatile field. PrepareResources clears it, and OnProcessResults sets it
        /// once results are ready to show.
        /// </summary>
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
        /// The same lock OnProcessResults holds and the serializer receives, so outside readers can
        /// hold it to exclude result processing.
        /// </summary>
        public Object SyncRoot
        {
            get { return m_lockValue; }
        }

        #endregion
        
        /// <summary>
        /// IQ acquisition sync engine created in ConstructRelationWithMac. It can remain null if
        /// the factory returns none, so both its observer registration and Dispose test for null.
        /// </summary>
        IMacSyncEngine _commonIqAcq = null;
        public MarkerDataHandler MarkerDataHandler
        {
            get
            {
                return m_markerDataHandler;
            }
        }

        #region Private Methods

        /// <summary>
        /// Create Members
        /// </summary>
        private void CreateMembers()
        {
            //Create Common Objects for members
            CreateCommonObjects();

            // Add all Regions to ArrayList
            m_RegionParameterList = new ArrayList();
            // One RegionParameters per region, five in all. The list must be filled before
            // InitializeDR passes it to RegionLimitPackageDepInfo.
            for (int count = 0; count < m_maxNumOfRegions; count++)
            {
                m_RegionParameterList.Add(new RegionParameters());
            }
        }
        
        /// <summary>
        /// Create objects used by the members
        /// </summary>
        private void CreateCommonObjects()
        {
            // Takes this measurement so the preset helper can act on its parameters.
            m_radioStdPresetSettings = new RadioStandardPvT(this);
        }

        /// <summary>
        /// Initialize the command set
        /// </summary>
        protected override void Initialize()
        {
            // The base initialization runs first; only then are the title set and the ready and
            // continuous-mode flags reset.
            base.Initialize();

            _viewAdapter.InitializeDisplayTitle("Power vs Time");

            // No MAC result is pending at start, and continuous mode is treated as untouched until
            // Start changes it.
            m_isMacResultsReady = false;
            m_isInitialContMode = true;
            
        }

        /// <summary>
        /// Create MeasReadFetch object
        /// </summary>
        private void CreateMeasReadFetch()
        {
            // Serves seven traces, with the trigger marked as always on. For each trace index it
            // asks UpdateMeasReadFetchData for the list value.
            _measReadFetch = new MeasReadFetch(
                ScpiName,
                NUM_OF_MEAS_TRACES,
                true, // isTrigAlwaysOn
                new MeasReadFetch.ListValueQueryDelagate(this.UpdateMeasReadFetchData));
        }

        /// <summary>
        /// Create the data objects this measurement needs
        /// </summary>
        protected virtual void CreateDataObjects()
        {
            // Each factory added below creates its parameters in DataDictionary, and ScpiExtender
            // is passed for the command side. The manager is disposed at the end of this method,
            // after every factory has been added.
            StateFactoryManager stateFactory = new StateFactoryManager(DataDictionary, ScpiExtender);

            // Diagnostic acquisition parameters are keyed to ScpiName. The event handler object
            // made next raises UpdateDiagAcqData, which InitializeEvents turns into an abort and
            // restart.
            stateFactory.Add(new DiagAcqParamFactory(DataDictionary, ScpiName));

            m_diagDataAcqEventHandlers = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);

            // Average            
            stateFactory.Add(new StateFactoryAverage(DataDictionary, ScpiName));

            // This factory and the IF factory below take the measurement itself, not just the
            // dictionary.
            stateFactory.Add(new StateFactoryTimeFreq(DataDictionary, this));

            stateFactory.Add(new StateFactoryMeasSetup());
            
            stateFactory.Add(new StateFactoryIF(DataDictionary, this));           
            
            // The trigger parameters are built with Periodic and Line as the listed sources and
            // External as the periodic timer sync source. SupportBBIQ comes from the measurement
            // configuration.
            stateFactory.Add(new TriggerParamFactory(DataDictionary, ScpiName, true, true, this.MeasConfig.SupportBBIQ,
                new TriggerSource[]
                {
                    TriggerSource.Periodic,
                    TriggerSource.Line
                }, PeriodTrigSyncSource.External, false, true, false
            ));

            // Built after the trigger factory has been added, so the trigger parameters it works
            // with are already in the dictionary.
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);

            // Area, Time, External and Line remain visible but disabled. Periodic is the only
            // source this block enables.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Area, TriggerUtils.MeasurementSupportLevel.DisabledButVisible);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Time, TriggerUtils.MeasurementSupportLevel.DisabledButVisible);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.External, TriggerUtils.MeasurementSupportLevel.DisabledButVisible);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Line, TriggerUtils.MeasurementSupportLevel.DisabledButVisible);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Periodic, true);

            // Setting both DefaultValue and Value keeps a preset and the current state on the same
            // period.
            m_frameTrigPeriod = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period");
            m_frameTrigPeriod.DefaultValue = 0.02666666666666667; //26.6666 ms Default
            m_frameTrigPeriod.Value = 0.02666666666666667; //26.6666 ms Default

            // The sync source is made External both as default and as current value, matching the
            // argument given to TriggerParamFactory.
            IEnumParameter periodicTimerSyncMode = _dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
            periodicTimerSyncMode.DefaultValue = PeriodTrigSyncSource.External;

            periodicTimerSyncMode.Value = PeriodTrigSyncSource.External;


            // The attenuator parameters must exist before the UseMechAttenAuto lookups below.
            stateFactory.Add(new AttenParamFactory(DataDictionary));
			
			// RF Gain
            stateFactory.Add(new FeGainStateFactory(DataDictionary));

            // The default becomes false, and the next line copies that default into the current
            // value so the two agree from the start.
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue;

            // DataAcq
            stateFactory.Add(new StateFactoryDataAcq(DataDictionary));

            //Results
            stateFactory.Add(new StateFactoryResults());

            //Trace
            stateFactory.Add(new StateFactoryTrace());

            //Display State Factory
            stateFactory.Add(new StateFactoryDisplay(ScpiName));

            // Marker 
            m_markerDataHandler = new MarkerDataHandler(12, DataDictionary);
            // The marker state factory builds its parameters around the handler created just
            // above.
            stateFactory.Add(new StateFactoryMarkerEvdo(m_markerDataHandler, DataDictionary));  
            
            // Preselector
            stateFactory.Add(new PreselectorParamStateFactory(DataDictionary));
            // Created after its factory has been added, so the preselector parameters already
            // exist.
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

            // Microwave Path & IF path
            stateFactory.Add(new MicrowavePathStateFactory(DataDictionary));

            // Initializes the marker handler only after its state factory and all other factories
            // have been added.
            m_markerDataHandler.Initialize();

            // The factories have finished their work. BindDataObjects reads the parameters they
            // created after this point.
            stateFactory.Dispose();
        }

        /// <summary>
        /// Bind Data Objects
        /// </summary>
        private void BindDataObjects()
        {
            // The lookups below need the parameters created in CreateDataObjects, so this method
            // must run after it.
            m_markerRefArray = _dataDictionary.SafeGet<IIntParameterArray>("ReferenceTo");

            // Multislot regions
            m_PowerRefArray = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_PowerRefArray");
            // Both reference arrays are used again by InitializeDataObjectEventHandlers, which
            // subscribes their elements 0 and 1.
            m_TimeRefArray = _dataDictionary.SafeGet<IEnumParameterArray>("PvT_TimeRefArray");

            // These three inputs and the average counter are cached as fields for InitializeEvents
            // and OnProcessResults.
            m_rfSignalInput = DataDictionary.SafeGet<IEnumParameter>("RF Signal Input");
            m_inputCoupling = DataDictionary.SafeGet<IEnumParameter>("Input Coupling");
            m_refOscSrc = DataDictionary.SafeGet<IEnumParameter>("Reference Oscillator");
            m_pvtAverageCounter = DataDictionary.SafeGet<IIntParameter>("PVT_AverageCounter");

            // Cached for RegisterWithRestartHandler at the end of the constructor.
            m_PreselAdjust = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
        }

        /// <summary>
        /// Initialize DataObject Event Handlers
        /// </summary>
        private void InitializeDataObjectEventHandlers()
        {
            // Built once so every subscription below shares the same handler instance.
            m_DoPostProcess_Delegate = new EventHandler(DoPostProcess);

            // Subscribe the same event handler for all parameters for Post Processing
            m_PowerRefArray[0].ValueChanged += m_DoPostProcess_Delegate;
            // Each of these slot and mask arrays is wired only at elements 0 and 1.
            m_PowerRefArray[1].ValueChanged += m_DoPostProcess_Delegate;
            m_TimeRefArray[0].ValueChanged += m_DoPostProcess_Delegate;            
            m_TimeRefArray[1].ValueChanged += m_DoPostProcess_Delegate;

            // Only element 0 of the time reference offset array is wired.
            DataDictionary.SafeGet<ITimeParameterArray>("PvT_TimeRefOffset")[0].ValueChanged += m_DoPostProcess_Delegate;

            // Channel > Mask\single
            DataDictionary.SafeGet<IBooleanParameterArray>("PVT_ActiveSlotUpperMaskState")[0].ValueChanged += m_DoPostProcess_Delegate;
            // Upper and lower mask states and mask levels, elements 0 and 1, all go to the same
            // post-processing handler.
            DataDictionary.SafeGet<IBooleanParameterArray>("PVT_ActiveSlotUpperMaskState")[1].ValueChanged += m_DoPostProcess_Delegate;
            DataDictionary.SafeGet<IBooleanParameterArray>("PVT_ActiveSlotLowerMaskState")[0].ValueChanged += m_DoPostProcess_Delegate;
            DataDictionary.SafeGet<IBooleanParameterArray>("PVT_ActiveSlotLowerMaskState")[1].ValueChanged += m_DoPostProcess_Delegate;
            DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PVT_ActiveSlotUpperMask")[0].ValueChanged += m_DoPostProcess_Delegate;
            DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PVT_ActiveSlotUpperMask")[1].ValueChanged += m_DoPostProcess_Delegate;
            DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PVT_ActiveSlotLowerMask")[0].ValueChanged += m_DoPostProcess_Delegate;
            DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PVT_ActiveSlotLowerMask")[1].ValueChanged += m_DoPostProcess_Delegate;

            // Channel > Slot Times
            DataDictionary.SafeGet<ITimeParameterArray>("PVT_ActiveSlotStartTime")[0].ValueChanged += m_DoPostProcess_Delegate;
            // Start and stop times of the active slot, elements 0 and 1.
            DataDictionary.SafeGet<ITimeParameterArray>("PVT_ActiveSlotStartTime")[1].ValueChanged += m_DoPostProcess_Delegate;
            DataDictionary.SafeGet<ITimeParameterArray>("PVT_ActiveSlotStopTime")[0].ValueChanged += m_DoPostProcess_Delegate;
            DataDictionary.SafeGet<ITimeParameterArray>("PVT_ActiveSlotStopTime")[1].ValueChanged += m_DoPostProcess_Delegate;
            
            // Regions and limits
            for (int index = 0; index < m_maxNumOfRegions; index++)
            {
                // For each of the five regions, the BS and MS variants of state, start and stop
                // time, fail condition, absolute and relative start and stop, and their auto flags
                // all feed DoPostProcess. Each array must have at least m_maxNumOfRegions
                // elements.
                DataDictionary.SafeGet<IBooleanParameterArray>("PvT_UpperRegionStateArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<IBooleanParameterArray>("PvT_UpperRegionStateArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<IBooleanParameterArray>("PvT_LowerRegionStateArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<IBooleanParameterArray>("PvT_LowerRegionStateArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;

                // Start and Stop Times
                DataDictionary.SafeGet<ITimeParameterArray>("PvT_StartTimeArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<ITimeParameterArray>("PvT_StartTimeArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<ITimeParameterArray>("PvT_StopTimeArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<ITimeParameterArray>("PvT_StopTimeArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;

                // Upper Limits
                DataDictionary.SafeGet<IEnumParameterArray>("PvT_UpperFailConditionArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<IEnumParameterArray>("PvT_UpperFailConditionArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;

                DataDictionary.SafeGet<IAmplitudeParameterArray>("PvT_UpperAbsStartArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<IAmplitudeParameterArray>("PvT_UpperAbsStartArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;

                DataDictionary.SafeGet<IBooleanParameterArray>("PvT_UpperAbsStopAutoArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<IBooleanParameterArray>("PvT_UpperAbsStopAutoArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;

                DataDictionary.SafeGet<IAmplitudeParameterArray>("PvT_UpperAbsStopArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<IAmplitudeParameterArray>("PvT_UpperAbsStopArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;

                DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PvT_UpperRelStartArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PvT_UpperRelStartArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;

                DataDictionary.SafeGet<IBooleanParameterArray>("PvT_UpperRelStopAutoArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<IBooleanParameterArray>("PvT_UpperRelStopAutoArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;

                DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PvT_UpperRelStopArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PvT_UpperRelStopArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;

                // Lower Limits
                DataDictionary.SafeGet<IEnumParameterArray>("PvT_LowerFailConditionArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<IEnumParameterArray>("PvT_LowerFailConditionArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;

                DataDictionary.SafeGet<IAmplitudeParameterArray>("PvT_LowerAbsStartArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<IAmplitudeParameterArray>("PvT_LowerAbsStartArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;

                DataDictionary.SafeGet<IBooleanParameterArray>("PvT_LowerAbsStopAutoArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<IBooleanParameterArray>("PvT_LowerAbsStopAutoArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;

                DataDictionary.SafeGet<IAmplitudeParameterArray>("PvT_LowerAbsStopArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<IAmplitudeParameterArray>("PvT_LowerAbsStopArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;

                DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PvT_LowerRelStartArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PvT_LowerRelStartArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;

                DataDictionary.SafeGet<IBooleanParameterArray>("PvT_LowerRelStopAutoArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<IBooleanParameterArray>("PvT_LowerRelStopAutoArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;

                DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PvT_LowerRelStopArray_BS")[index].ValueChanged += m_DoPostProcess_Delegate;
                DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("PvT_LowerRelStopArray_MS")[index].ValueChanged += m_DoPostProcess_Delegate;
            }
        }

        /// <summary>
        /// Sets m_newRegionLimits in the measurement to signal the measurement to recalculate the limit check,
        /// typically because the data change used a programmable input (i.e. RI$) to change
        /// </summary>
        private void DoPostProcess(object sender, EventArgs e)
        {
            // Marks that limits must be rechecked with new settings. OnProcessResults passes that
            // to DoLimitChecking the next time it finds a burst.
            if (!m_newRegionLimits)
            {
                // Indicate to the measurement that the data changed including the new data.
                m_newRegionLimits = true;
            }
            // Restarting the data acquisition is what brings a fresh cycle in which the changed
            // limits get applied.
            SignalMeasControlEv(MeasControlEv.DataAcqRestart);
        }

        /// <summary>
        /// Initialize dependencies resolver
        /// </summary>
        private void InitializeDR()
        {
            // Reaches DataDictionary through the IDataContainer interface that this measurement
            // implements.
            IDataContainer dc = this;
            IDataDictionary dd = dc.DataDictionary;

            // These type lists tell the attenuator dependency rules which other rules they depend
            // on. The always-on list includes the preamp state, and the electronic-attenuator list
            // includes its on state.
            System.Type[] alwaysOnAttenDepTypeList = new System.Type[]     {     typeof(CenterFrequencyDepInfo),
                                                                                typeof(InfoBWDepInfo),
                                                                                typeof(InternalPreampOnOffDepInfo)
                                                                            };
            
            System.Type[] elecAttenOnAttenDepTypeList = new System.Type[]  {
                                                                                typeof(CenterFrequencyDepInfo),
                                                                                typeof(InfoBWDepInfo),
                                                                                typeof(ElecAttenOnDepInfo)
                                                                            };
            System.Type[] preAdjAttenDepTypeList = new System.Type[]  {
                                                                            typeof(CenterFrequencyDepInfo),
                                                                            typeof(InfoBWDepInfo),
                                                                            typeof(PreAdjustForMinClipDepInfo)

                                                                        };

            // Center frequency and info bandwidth only; IsBandZeroDepInfo receives this list.
            System.Type[] attenDepTypeList = new System.Type[]     {     typeof(CenterFrequencyDepInfo),
                                                                        typeof(InfoBWDepInfo),
                                                                    };

            // Other Local Deps
            var freq = dd.SafeGet<IFrequencyParameter>("Center Frequency");
            // These cached parameters feed the IF gain dependency rules further down.
            var ifBW = dd.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            var intPreamp = dd.SafeGet<IBooleanParameter>("Internal Preamp");
            var refLvlNormal = dd.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            var ifGainAuto = dd.SafeGet<IBooleanParameter>("IFGainAuto");
            var ifGain = dd.SafeGet<IBooleanParameter>("IFGain");

            // trigger dependency added
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, true, true, true);
           
            // The resolver uses the data object's sync root as its state lock.
            _dependencyResolver.StateLock = DataObject.SyncRoot;
            // recall event dependencies EMC
            DependencyResolver.Add(new RecallEventDepInfo(dd));

            // Averaging State and Number
            _dependencyResolver.Add(new AvgStateDepInfo(dd));
            // Average number, mode and type join the average state rule.
            _dependencyResolver.Add(new AvgNumberDepInfo(dd));
            _dependencyResolver.Add(new AvgModeDepInfo(dd));
            _dependencyResolver.Add(new AvgTypeDepInfo(dd));

            _dependencyResolver.Add(new CenterFrequencyDepInfo(dd));

            // Measurement-specific restart rule that takes this measurement itself.
            _dependencyResolver.Add(new PvTRestartDepInfo(this));

            // Normal mode uses front end attenuator
            _dependencyResolver.Add(new IsBandZeroDepInfo(dd, ifBW, attenDepTypeList));
            // The info bandwidth rule and its type rule sit next to IsBandZeroDepInfo, which
            // depends on them through attenDepTypeList.
            _dependencyResolver.Add(new InfoBWDepInfo(dd));
            _dependencyResolver.Add(new InfoBWTypeDepInfo(dd));

            _dependencyResolver.Add(new PreAdcFilterBwDepInfo(dd));
            _dependencyResolver.Add(new PreAdcFilterOnOffDepInfo(dd));

            // Referenece Oscillator
            _dependencyResolver.Add(new RefOscDepInfo(dd));
            _dependencyResolver.Add(new ExtFreqRefDepInfo(dd));
			
			// Input Path
            _dependencyResolver.Add(new SignalInputDepInfo(dd));
            _dependencyResolver.Add(new InputCouplingDepInfo(dd));

            // Preamp
            // if preamp info BW change rebuild list for os
            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(dd));
            _dependencyResolver.Add(new InternalPreampBandDepInfo(dd));

            // The IF gain state rule ties IF gain to auto mode, total attenuation, preamp, center
            // frequency and info bandwidth.
            _dependencyResolver.Add(new IfGainAutoManDepInfo(ifGainAuto));
            _dependencyResolver.Add(new IfGainStateDepInfo(ifGain, ifGainAuto, refLvlNormal, intPreamp, freq, ifBW));
            _dependencyResolver.Add(new IFGainForScpiDepInfo(dd));

            // Add attenuator dependencies
            AttenParamFactory.AddAttenDepInfos(dd, _dependencyResolver, ifBW, alwaysOnAttenDepTypeList, elecAttenOnAttenDepTypeList);
            // Adds the pre-adjust auto attenuation rules keyed to the info bandwidth, and then
            // rules that abort and restart this measurement on attenuator changes.
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(dd, _dependencyResolver, ifBW);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(dd, _dependencyResolver, this, true);

            // Add ext refLvlNormal gain dep infos
            _dependencyResolver.Add(new ExtGainBtsDepInfo(DataDictionary));
            _dependencyResolver.Add(new ExtGainMsDepInfo(DataDictionary));
            // Aborts and restarts when either external gain rule changes; they are identified by
            // type.
            _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, true, new Type[] { typeof(ExtGainBtsDepInfo), typeof(ExtGainMsDepInfo) }));

            // # of frames
            _dependencyResolver.Add(new CaptureNumFramesDepInfo(dd));

            // Burst Sync
            _dependencyResolver.Add(new BurstSyncDepInfo(dd));

            // Active Slot Times
            _dependencyResolver.Add(new ActiveSlotUpperMaskStateDepInfo(dd));
            _dependencyResolver.Add(new ActiveSlotLowerMaskStateDepInfo(dd));
            _dependencyResolver.Add(new ActiveSlotUpperMaskDepInfo(dd));
            _dependencyResolver.Add(new ActiveSlotLowerMaskDepInfo(dd));
            _dependencyResolver.Add(new ActiveSlotStartTimeDepInfo(dd));
            _dependencyResolver.Add(new ActiveSlotStopTimeDepInfo(dd));
            _dependencyResolver.Add(new ActiveSlotIntervalArrayDepInfo(dd));
            _dependencyResolver.Add(new IdleSlotFilteringDepInfo(dd));
            
            _dependencyResolver.Add(new ViewSwitchDepInfo(dd));
            _dependencyResolver.Add(new ThresholdTypeDepInfo(dd)); 
            _dependencyResolver.Add(new ThresholdLvlDepInfo(dd));
            _dependencyResolver.Add(new AbsAmplitudeThresholdLvlInputBufferDepInfo(dd));
            _dependencyResolver.Add(new RelAmplitudeThresholdLvlInputBufferDepInfo(dd));
            _dependencyResolver.Add(new BurstSlopeThresholdDepInfo(dd));
            _dependencyResolver.Add(new BurstSlopeDetectPeriodDepInfo(dd));
            _dependencyResolver.Add(new IdleSlotThresholdDepInfo(dd));
            _dependencyResolver.Add(new PointsInResultTraceDepInfo(dd));
            _dependencyResolver.Add(new NoiseFloorDepInfo(dd));
            _dependencyResolver.Add(new HWVideoDecimationDepInfo(dd));

            // Marker relative-to references follow the marker reference array bound in
            // BindDataObjects.
            DependencyResolver.Add(new MarkerDep.RelativeToArrayDepInfo(m_markerRefArray));
            // Add Multislot Deps
            _dependencyResolver.Add(new TimeRefTimeDepInfo(dd));
            // Add AutoScale deps
            _dependencyResolver.Add(new DoYAutoScaleDepInfo(dd));
            // Its input is the result capture time, which ResultsGenerator updates.
            // OnProcessResults resolves the scale rules on the first cycle that finds a burst.
            _dependencyResolver.Add(new ResultCaptureTimeDepInfo(this.DataDictionary));

            // X and Y autoscale, reference level and per-division rules for the RF envelope view
            // and its region view.
            _dependencyResolver.Add(new XAutoScaleRfEnvDepInfo(dd));
            _dependencyResolver.Add(new XScaleRefLevelRfEnvDepInfo(dd));
            _dependencyResolver.Add(new XScaleDivRfEnvDepInfo(dd));
            _dependencyResolver.Add(new XAutoScaleRfEnvRegionDepInfo(dd));
            _dependencyResolver.Add(new XScaleRefLevelRfEnvRegionDepInfo(dd));
            _dependencyResolver.Add(new XScaleDivRfEnvRegionDepInfo(dd));
            _dependencyResolver.Add(new YAutoScaleRfEnvDepInfo(dd));
            _dependencyResolver.Add(new YScaleRefLevelRfEnvDepInfo(dd));
            _dependencyResolver.Add(new YScaleDivRfEnvDepInfo(dd));
            _dependencyResolver.Add(new YAutoScaleRfEnvRegionDepInfo(dd));
            _dependencyResolver.Add(new YScaleRefLevelRfEnvRegionDepInfo(dd));
            _dependencyResolver.Add(new YScaleDivRfEnvRegionDepInfo(dd));

            // The same three scale rules for the rise and fall views, on both axes.
            _dependencyResolver.Add(new XAutoScaleRiseDepInfo(dd));
            _dependencyResolver.Add(new XScaleRefLevelRiseDepInfo(dd));
            _dependencyResolver.Add(new XScaleDivRiseDepInfo(dd));
            _dependencyResolver.Add(new XAutoScaleFallDepInfo(dd));
            _dependencyResolver.Add(new XScaleRefLevelFallDepInfo(dd));
            _dependencyResolver.Add(new XScaleDivFallDepInfo(dd));
            _dependencyResolver.Add(new YAutoScaleRiseDepInfo(dd));
            _dependencyResolver.Add(new YScaleRefLevelRiseDepInfo(dd));
            _dependencyResolver.Add(new YScaleDivRiseDepInfo(dd));
            _dependencyResolver.Add(new YAutoScaleFallDepInfo(dd));
            _dependencyResolver.Add(new YScaleRefLevelFallDepInfo(dd));
            _dependencyResolver.Add(new YScaleDivFallDepInfo(dd));

            _dependencyResolver.Add(new StartTimeDepInfo(dd));
            _dependencyResolver.Add(new StopTimeDepInfo(dd));

            _dependencyResolver.Add(new MaxHoldStateDepInfo(dd));            
            _dependencyResolver.Add(new MinHoldStateDepInfo(dd));
            _dependencyResolver.Add(new MaxHoldTraceDepInfo(dd));
            _dependencyResolver.Add(new MinHoldTraceDepInfo(dd));

            // Registers the region limit and limit mask rules, BS and MS.
            AddLimitMaskDepInfo(dd);

            _dependencyResolver.Add(new RadioDeviceDepInfo(dd));
            _dependencyResolver.Add(new ModeRadioDeviceDepInfo(dd));
            // Bundles the region rules into m_RegionParameterList, which CreateMembers must
            // already have filled.
            _dependencyResolver.Add(new RegionLimitPackageDepInfo(m_RegionParameterList, dd));

            // depinfo to ABRESTART calibration related params
            AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);
            // General abort-and-restart rule, keyed by the type name of
            // MicrowavePathControlDepInfo.
            _dependencyResolver.Add(new global::Common.DR.GeneralAbortAndRestartDepInfo(this, new string[] { typeof(MicrowavePathControlDepInfo).Name}));
            // Rules the low-band switch bypass depends on: preamp on/off, preamp band and IQ
            // center frequency.
            System.Type[] nfBypassParams = new System.Type[]
            {
                typeof(InternalPreampOnOffDepInfo),
                typeof(InternalPreampBandDepInfo),
                typeof(CenterFreqIqMeasDepInfo)
            };
            // Adds the MAC-specific microwave path rules, with the low-band bypass rule built from
            // the list above.
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, new LowBandSwitchBypassDepInfo(DataDictionary, nfBypassParams));

            // Init runs only after every Add, so the resolver sees the full set of rules.
            _dependencyResolver.Init();
        }
        /// <summary>
        /// Called from ConstructRelationWithMac after m_ResultsGenerator exists, because the
        /// serializer is initialized with it. The readout list names the parameters that are
        /// serialized with the results.
        /// </summary>
        private void InitializeMeasResultSerializer()
        {
            string[] readouts = new string[] {
                "Center Frequency" ,
                "Mechanical Atten" ,
                "Mechanical Atten Auto" ,
                "Electrical Atten State" ,
                "Electrical Atten" ,

                "PVT_LimitMaskState",
                "PVT_BurstSearchThresholdLineState",

                "PVT_MaxHoldState",
                "PVT_MinHoldState",

                "Radio Device" ,

                "Average Number" ,
                "Average State" ,
                "Average Mode" ,
                "Average Type PvT" ,
            
                "PvT_BurstSync" ,
                "PvT_IdleSlotFiltering",
            
                "PvT_UpperRegionStateArray_BS",
                "PvT_LowerRegionStateArray_BS",
                "PvT_StartTimeArray_BS",
                "PvT_StopTimeArray_BS",
                "PVT_IdleSlotIntervalArray",
                "PvT_UpperRelStartArray_BS",
                "PvT_LowerRelStartArray_BS",


                "PvT_PowerRefArray",
                "PvT_TimeRefArray",


                "PVT_ActiveSlotUpperMaskState",
                "PVT_ActiveSlotLowerMaskState",
                "PVT_ActiveSlotStartTime",
                "PVT_ActiveSlotStopTime",
                "PVT_ActiveSlotInterval",
                "PVT_ActiveSlotUpperMask",
                "PVT_ActiveSlotLowerMask",

                "PvT_ThresholdLvl",
                "PvT_BurstSlopeThreshold",
                "PvT_BurstSlopeDetectPeriod",
                "PvT_IdleSlotThreshold",
                "PvT_TimeRefOffset",

                "IFGainAuto" ,
                "IFGain" ,
                "PVT_InfoBw",
                "PVT_IFFilterType",

                "TriggerSource" ,
                "Line Trigger Slope" ,
                "Line Trigger Delay" ,
                "Line Trigger Delay State" ,
                "External Array Trigger Level" ,
                "External Array Trigger Slope" ,
                "External Array Trigger Delay" ,
                "External Array Trigger Delay State" ,
                "RFBurst Trigger Level Abs" ,
                "RFBurst Trigger Level Rel" ,
                "RFBurst Trigger Level Type" ,
                "RFBurst Trigger Slope" ,
                "RFBurst Trigger Delay" ,
                "RFBurst Trigger Delay State" ,
                "Periodic Timer Period" ,
                "Periodic Timer Offset" ,
                "Periodic Timer Reset Offset Display" ,
                "Periodic Timer Sync Source" ,
                "Periodic Timer Trigger Delay" ,
                "Periodic Timer Trigger Delay State" ,
                "Automatic Trigger Time" ,
                "Automatic Trigger Time State" ,
                "Trigger Holdoff" ,
                "Trigger Holdoff State" ,
                "Trigger Holdoff Type" ,
               };

                // The application's SCPI name and the measurement name "PVT" are passed to the
                // serializer to identify it.
                string appName = this.ParentApplication.ApplicationInfo.ScpiName;
                string measNumber = "PVT";

                // Takes SyncRoot as its lock, the readout names, and the dictionary cast to the
                // concrete DataDictionary type.
                m_xsb = new PvTMeasurementResultSerializer(
                    this.SyncRoot, // Only serialize a single thread at a time
                    readouts,
                    (Keysight.SA.Data.DataDictionary)this.DataDictionary,
                    appName, // CDMA1XEVDO
                    measNumber); // PVT

                // Initialized with the results generator before registration, so the serializer
                // can reach results as soon as it is registered.
                m_xsb.Initialize(m_ResultsGenerator);
                // new scheme to replace scpi specifc serializers
                DataSerializers.Add(DataContainerType.MeasTypeSpecGetState, m_xsb);
        }

        /// <summary>
        /// Registers, for each region quantity, an Array and a List rule in both BS and MS forms,
        /// plus the trigger source rules and the overall mask state rule.
        /// </summary>
        private void AddLimitMaskDepInfo(IDataDictionary data)
        {
           
            // Trigger source and periodic trigger source rules for this measurement.
            _dependencyResolver.Add(new CDMA1XEVDOTriggerSourceDepInfo(data));
            _dependencyResolver.Add(new CDMA1XEVDOPeriodicTriggerSourceDepInfo(data));
          

            // Region State
            _dependencyResolver.Add(new RegionUpperStateArrayDepInfo_BS(data));
            // The region state rules exist for upper and lower, BS and MS, each as Array and List.
            _dependencyResolver.Add(new RegionUpperStateArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionLowerStateArrayDepInfo_BS(data));
            _dependencyResolver.Add(new RegionLowerStateArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionUpperStateListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionUpperStateListDepInfo_MS(data));
            _dependencyResolver.Add(new RegionLowerStateListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionLowerStateListDepInfo_MS(data));

            // Start Time
            _dependencyResolver.Add(new RegionStartTimeArrayDepInfo_BS(data));
            // Start time rules, BS and MS, Array and List.
            _dependencyResolver.Add(new RegionStartTimeArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionStartTimeListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionStartTimeListDepInfo_MS(data));

            // Idle Slot Interval
            _dependencyResolver.Add(new IdleSlotIntervalArrayDepInfo(data));
            // The idle slot interval rule comes as an array rule and a list-array rule.
            _dependencyResolver.Add(new IdleSlotIntervalListArrayDepInfo(data));

            // Stop Time
            _dependencyResolver.Add(new RegionStopTimeArrayDepInfo_BS(data));
            // Stop time rules, BS and MS, Array and List.
            _dependencyResolver.Add(new RegionStopTimeArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionStopTimeListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionStopTimeListDepInfo_MS(data));


            // Fail Condition
            _dependencyResolver.Add(new RegionUpperFailConditionArrayDepInfo_BS(data));
            // Upper fail condition rules; the five upper limit quantities below follow the same
            // BS/MS, Array/List pattern.
            _dependencyResolver.Add(new RegionUpperFailConditionArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionUpperFailConditionListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionUpperFailConditionListDepInfo_MS(data));

            // AbsStart
            _dependencyResolver.Add(new RegionUpperAbsStartArrayDepInfo_BS(data));
            _dependencyResolver.Add(new RegionUpperAbsStartArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionUpperAbsStartListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionUpperAbsStartListDepInfo_MS(data));

            // AbsStopAuto
            _dependencyResolver.Add(new RegionUpperAbsStopAutoArrayDepInfo_BS(data));
            _dependencyResolver.Add(new RegionUpperAbsStopAutoArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionUpperAbsStopAutoListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionUpperAbsStopAutoListDepInfo_MS(data));

            // AbsStop
            _dependencyResolver.Add(new RegionUpperAbsStopArrayDepInfo_BS(data));
            _dependencyResolver.Add(new RegionUpperAbsStopArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionUpperAbsStopListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionUpperAbsStopListDepInfo_MS(data));

            // RelStart
            _dependencyResolver.Add(new RegionUpperRelStartArrayDepInfo_BS(data));
            _dependencyResolver.Add(new RegionUpperRelStartArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionUpperRelStartListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionUpperRelStartListDepInfo_MS(data));

            // RelStopAuto
            _dependencyResolver.Add(new RegionUpperRelStopAutoArrayDepInfo_BS(data));
            _dependencyResolver.Add(new RegionUpperRelStopAutoArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionUpperRelStopAutoListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionUpperRelStopAutoListDepInfo_MS(data));

            // RelStop
            _dependencyResolver.Add(new RegionUpperRelStopArrayDepInfo_BS(data));
            _dependencyResolver.Add(new RegionUpperRelStopArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionUpperRelStopListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionUpperRelStopListDepInfo_MS(data));

            // Lower Region Parameters

            // Fail Condition
            _dependencyResolver.Add(new RegionLowerFailConditionArrayDepInfo_BS(data));
            // Lower fail condition rules; the five lower limit quantities mirror the upper ones.
            _dependencyResolver.Add(new RegionLowerFailConditionArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionLowerFailConditionListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionLowerFailConditionListDepInfo_MS(data));

            // AbsStart
            _dependencyResolver.Add(new RegionLowerAbsStartArrayDepInfo_BS(data));
            _dependencyResolver.Add(new RegionLowerAbsStartArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionLowerAbsStartListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionLowerAbsStartListDepInfo_MS(data));

            // AbsStopAuto
            _dependencyResolver.Add(new RegionLowerAbsStopAutoArrayDepInfo_BS(data));
            _dependencyResolver.Add(new RegionLowerAbsStopAutoArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionLowerAbsStopAutoListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionLowerAbsStopAutoListDepInfo_MS(data));

            // AbsStop
            _dependencyResolver.Add(new RegionLowerAbsStopArrayDepInfo_BS(data));
            _dependencyResolver.Add(new RegionLowerAbsStopArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionLowerAbsStopListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionLowerAbsStopListDepInfo_MS(data));

            // RelStart
            _dependencyResolver.Add(new RegionLowerRelStartArrayDepInfo_BS(data));
            _dependencyResolver.Add(new RegionLowerRelStartArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionLowerRelStartListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionLowerRelStartListDepInfo_MS(data));

            // RelStopAuto
            _dependencyResolver.Add(new RegionLowerRelStopAutoArrayDepInfo_BS(data));
            _dependencyResolver.Add(new RegionLowerRelStopAutoArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionLowerRelStopAutoListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionLowerRelStopAutoListDepInfo_MS(data));

            // RelStop
            _dependencyResolver.Add(new RegionLowerRelStopArrayDepInfo_BS(data));
            _dependencyResolver.Add(new RegionLowerRelStopArrayDepInfo_MS(data));
            _dependencyResolver.Add(new RegionLowerRelStopListDepInfo_BS(data));
            _dependencyResolver.Add(new RegionLowerRelStopListDepInfo_MS(data));


            // The overall limit mask state rule, added after all the region rules.
            _dependencyResolver.Add(new LimitMaskStateDepInfo(data));
        }
        


        private void InitializeEvents()
        {
            // Bound here, not in BindDataObjects; OnProcessResults reads it to decide whether the
            // burst search threshold line may be shown.
            m_BurstSync = _dataDictionary.SafeGet<IEnumParameter>("PvT_BurstSync");
            // So we can abort and restart for DAA's
            EventHandler doAbortAndRestart = new EventHandler(DoAbortAndRestart);
            // Both diagnostic acquisition updates and attenuator restart changes go to the same
            // abort-and-restart handler. The attenuator event is reached through the
            // AttenParamFactory type, so it is a static event.
            m_diagDataAcqEventHandlers.UpdateDiagAcqData +=doAbortAndRestart ;
			AttenParamFactory.RestartAttenParameterValueChanged +=doAbortAndRestart;
            // Subscribe to Input path params because it may change the restart settings.
            AttenParamFactory.InitializeEvents(this);
            
			// <RFSignalInput>
            m_rfSignalInput.ValueChanged += doAbortAndRestart;

            // <InputCoupling>
            m_inputCoupling.ValueChanged += doAbortAndRestart;

            // <ReferenceOscillator>
            m_refOscSrc.ValueChanged += doAbortAndRestart;

            // Subscribe to freq channel param changes.
            IFrequencyParameter freq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            // Center frequency and info bandwidth are handed to the base subscription for
            // frequency change events.
            IFrequencyParameter ifbw = _dataDictionary.SafeGet<IFrequencyParameter>("PVT_InfoBw");
            SubscribeToFrequencyChangeEvents(freq, ifbw);
        }

        /// <summary>
        /// Makes the Y reference value, the mean power and the first five elements of each absolute
        /// power trace share one amplitude unit and one impedance.
        /// </summary>
        private void MappingYAxisUnitParam()
        {
            // The as cast yields null when the entry is missing or has another type.
            IAmplitudeUnitParameter yunit = DataDictionary["Y Axis Unit"] as IAmplitudeUnitParameter;
            IImpedanceParameter ipdP = DataDictionary.SafeGet<IImpedanceParameter>("Impedance");

            // In that case the code falls back to a new dBm unit parameter that is not stored in
            // the dictionary.
            if (null == yunit)
            {
                yunit = new AmplitudeUnitParameter(null);  
                yunit.Value = AntennaAmplitudeUnit.dBm;
            }
            
            // After the fallback, yunit is never null here, so the outcome depends only on whether
            // an impedance parameter was found.
            if ((null != yunit) && (null != ipdP))
            {
                // The Y reference value and, next, the mean power take the shared unit and
                // impedance.
                IAmplitudeParameter yrefValue = DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");

                yrefValue.AmplitudeUnit = yunit;
                yrefValue.Impedance = ipdP;

                IAmplitudeParameter meanPwr = DataDictionary.SafeGet<IAmplitudeParameter>("PVT_MeanPower");

                meanPwr.AmplitudeUnit = yunit;
                meanPwr.Impedance = ipdP;

                IAmplitudeParameterArray avgPwrAbsTrace = DataDictionary.SafeGet<IAmplitudeParameterArray>("PVT_AvgPwrAbsTrace");
                IAmplitudeParameterArray maxPkPwrAbsTrace = DataDictionary.SafeGet<IAmplitudeParameterArray>("PVT_MaxPkPwrAbsTrace");
                IAmplitudeParameterArray minPkPwrAbsTrace = DataDictionary.SafeGet<IAmplitudeParameterArray>("PVT_MinPkPwrAbsTrace");
                
                // Indices 0 to 4 of the average, max peak and min peak absolute traces are set;
                // each array must have at least five elements.
                for (int i = 0; i < 5; i++)
                {
                    avgPwrAbsTrace[i].AmplitudeUnit = yunit;
                    avgPwrAbsTrace[i].Impedance = ipdP;
                    
                    maxPkPwrAbsTrace[i].AmplitudeUnit = yunit;
                    maxPkPwrAbsTrace[i].Impedance = ipdP;
                    
                    minPkPwrAbsTrace[i].AmplitudeUnit = yunit;
                    minPkPwrAbsTrace[i].Impedance = ipdP;
                }
            }
        }
        #region IMeasurement

        /// <summary>
        /// Must run before OnSetup, OnAcquisition, PrepareResources and ReleaseResources, all of
        /// which dereference the objects created here. It creates the MAC measurement by type name
        /// for appName, then the IQ sync engine, the setup objects, the serializer and the setup
        /// operations, and it initializes the MAC last.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            MacFactory factory = MacMetaFactory.Create();

            // The factory result is cast to PvT1xev; a different type would throw
            // InvalidCastException here.
            m_MacMeas = (BriroDor.MAC.PvT1xev)factory.CreateMeasurement("BriroDor.MAC.PvT1xev", appName, "MeasScience");
            
            // The MAC's warnings and errors go to this measurement's array manager observer.
            m_MacMeas.AddParentArrayManagerObserver(ArrayManagerObserver);

            // Caps raw acquisition points and points after decimation; MemoryLimitCheck enforces
            // the first cap again after Setup.
            m_MacMeas.MaxAcqPoints = ACQ_POINTS_MEM_LIMIT;
            m_MacMeas.MaxPointsAfterDecimation = TRACE_POINTS_MEM_LIMIT;
            
            // Completion raises OnMacCompleted, which marks results ready and signals
            // WfmModelCompleted.
            m_MacMeas.Completed += new EventHandler(this.OnMacCompleted);
            
            IPhysicsRequestFactories physFactories = (IPhysicsRequestFactories)BriroDor.InstInterfaces.InstrumentServiceProvider.GetService(typeof(IPhysicsRequestFactories));
            // The MAC is pointed at the physics server host. The same host name is passed to the
            // IQ sync engine below.
            m_MacMeas.PhysicsServerLocation = physFactories.HostName;

            _commonIqAcq = (IMacSyncEngine)factory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", new object[] {physFactories.HostName});
            // add observer for the IQAcq measurement too so that its warnings/error 
            // are picked up correctly.
            if (null != _commonIqAcq)
                _commonIqAcq.AddParentArrayManagerObserver(ArrayManagerObserver);

            // Receives both the MAC and the IQ engine, which may be null, together with the
            // dictionary and the parent application.
            m_SetupMac = new SetupMac(m_MacMeas, _commonIqAcq, DataDictionary, _parentApp);

            // Sized for m_maxNumOfRegions regions and TRACE_POINTS_MEM_LIMIT points, and reads
            // results from m_MacMeas.
            m_ResultsGenerator = new ResultsGenerator(m_MacMeas, DataDictionary, m_maxNumOfRegions, TRACE_POINTS_MEM_LIMIT);
            
            // The results generator reports to the same observer as the MAC.
            m_ResultsGenerator.AddParentArrayManagerObserver(ArrayManagerObserver);

            // Create the SCPI stuff
            InitializeMeasResultSerializer();

            //Instantiate one setup assistant that runs each mac
            m_setupAssistant = new SetupAssistant(this, m_MacMeas);

            // The ampcor handler and the MP adapter ampcor handler come from the MAC and are cast
            // to the handler interfaces these operations take.
            m_setupAssistant.AddOperation(
                new AmpcorAssignOperation(m_setupAssistant,
                (BriroDor.GPSA.IAmpcorHandler)m_MacMeas.AmpcorHandler));

            m_setupAssistant.AddOperation(
                new MPAdapterAmpcorAssignOperation(m_setupAssistant,
                (BriroDor.GPSA.IMPAdapterAmpcorHandler)m_MacMeas.MPAdapterAmpcorHandler));

            // The path control operation is always added; the RF input power range operation is
            // added only when ranging is available.
            m_setupAssistant.AddOperation(new PathControlParameterAssignOperation());

            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }

            // Initialized last, after its observers, its Completed handler and all setup
            // operations are in place.
            m_MacMeas.Initialize(null);
        }        

        /// <summary>
        /// If continuous mode is on when the measurement starts, it is switched off and
        /// m_isInitialContMode records that, so Exit can restore it.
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

        /// <summary>
        /// Restores continuous mode only if Start had turned it off, then resets the flag so a
        /// second Exit does nothing.
        /// </summary>
        public override void Exit()
        {
            base.Exit();

            if (!m_isInitialContMode)
            {
                ContinuousMode.Value = true;
                m_isInitialContMode = true;
            }
        }

        /// <summary>
        /// Posts a settings-conflict message for the BTS radio device, loads the settings into the
        /// MAC, runs the setup operations and MAC setup, limits memory, clears results and hold
        /// traces, and arms the first-cycle autoscale.
        /// </summary>
        protected override void OnSetup()
        {
            IEnumParameter<RadioDevice> radioDevice = DataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");

            // Posted only for BTS and only when a message service exists. Setup still continues.
            if (radioDevice.Value == RadioDevice.BTS && m_messageService != null)
            {
                m_messageService.PostErrorMsg((Enum)ScpiStatusNumber.SettingsConflict, ApplicationResourceHelper.GetResourceManager(ResourceCatalog.files.Common.CommonResources.CallCalibMsgAvailable), ResourceCatalog.files.Common.CommonResources.CallCalibMsgAvailable);
            }

            // Set X region limits, region states , upper lower normal and warning limits, status bits

            SetupMacParametersOnSetup();

            // Do the Setup
            m_setupAssistant.Run();
            // MemoryLimitCheck reads the MAC's acquisition time and sample interval after Setup
            // and may shorten the acquisition time before OnAcquisition runs.
            m_MacMeas.Setup();

            // Make sure that we don't blow up the memory
            MemoryLimitCheck();
            
            // Results and the max/min hold traces start over at each setup, and the next cycle
            // that finds a burst autoscales the views again.
            m_ResultsGenerator.ClearResults();
            
            m_ResultsGenerator.InitializeMaxMinHoldTrace();

            m_isFirstCycleAfterRestart = true;
        }

        /// <summary>
        /// Nothing to do between setup and acquisition.
        /// </summary>
        protected override void OnReady()
        {
        }

        /// <summary>
        /// Runs the MAC in search-setup mode starting from slot 0. Completion comes back through
        /// OnMacCompleted, which sets m_isMacResultsReady for OnProcessResults.
        /// </summary>
        protected override void OnAcquisition()
        {
            m_MacMeas.MeasSlotIndex = 0; //Dummy.
            m_MacMeas.StepsToExecute = BriroDor.MAC.PvT1xev.StepsToExecuteType.SEARCH_SETUP;

            m_MacMeas.Execute();
        }

        protected override void OnProcessResults()
        {
            // Status bits from the MAC are published before the lock is taken, on every call,
            // whether or not new results are ready.
            StatusBitsManager.SetStatusBits(m_MacMeas.StatusBits);                          
            
            // Held for the whole update so that serializers holding SyncRoot do not see partial
            // results.
            lock (m_lockValue)
            {
                // The flag is cleared at once, so each MAC completion is processed only once.
                if (m_isMacResultsReady)
                {
                    m_isMacResultsReady = false;

                    // The working count starts from the displayed AverageCounter and is written
                    // back at the end of this branch.
                    m_pvtAverageCounter.Value = AverageCounter.Value; //AverageCount can be over indicating # of completed averages but Burst found could be 0 d
                    
                    int numberBurstFoundOfSlot = 0; //number of burstfound means #ofaverages in one complete acquisition

                    #region Check for corrupt slots

                    // Visits up to 32 slots. Example with averaging on, AverageNumber 10 and a
                    // starting count of 8: bursts found in slots 0, 1 and 2 raise the count to 9,
                    // 10 and 11. Since 11 > 10, the loop breaks after slot 2. With averaging off,
                    // the first found burst breaks the loop.
                    for (int slotIndex = 0; slotIndex < 32; slotIndex++)
                    {
                        //Set MeasSlotIndex to slotIndex
                        m_MacMeas.MeasSlotIndex = slotIndex;
                        // The slot index must be set before FindBurstType, which searches that
                        // slot.
                        m_MacMeas.FindBurstType();

                        // DoAverage happens here if the burst is found.

                        m_ResultsGenerator.GetMacResults();

                        // Averages when averaging is off, while the count is below 2, or when this
                        // slot held a burst. ContMode is copied in first so DoAverage sees the
                        // current continuous mode.
                        if ((AverageState.Value == false) || (m_pvtAverageCounter.Value < 2) || m_ResultsGenerator.LastBurstFound)
                        {
                            m_ResultsGenerator.ContMode = ContinuousMode.Value; 
                            m_ResultsGenerator.DoAverage();
                            m_frameTrigPeriod = DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period");
                            
                        }
                        
                         // The current burst power is computed for every visited slot, found or
                         // not.
                         m_ResultsGenerator.CalcCurrentBurstPower();  

                         if (m_ResultsGenerator.LastBurstFound)
                         {
                             m_pvtAverageCounter.Value = m_pvtAverageCounter.Value + 1;
                             numberBurstFoundOfSlot++;
                             
                             // With averaging off, the first found burst ends the loop; with
                             // averaging on, the loop ends once the count passes AverageNumber.
                             if ((AverageState.Value == false) || (m_pvtAverageCounter.Value > AverageNumber.Value))
                             {
                                    break;
                             }
                                   
                         }                        

                    } //For loop for avgCnt check ends

                    #endregion
                    
                    // Takes one off the count after the loop: in the example above, 11 becomes 10.
                    // With averaging off, one found burst leaves the count where it started, and
                    // no burst leaves it one lower.
                    m_pvtAverageCounter.Value = m_pvtAverageCounter.Value - 1;
                    // The slot error state is cleared and published before any new slot error is
                    // recorded below.
                    StatusBitsManager.SlotErrorState = false;
                    StatusBitsManager.PublishSlotErrorStatus();
                    
                    // The zero case and the case below (count above zero) exclude each other, so
                    // EventErrorId is mapped to a status bit once per processed result. NO_ERROR
                    // adds nothing.
                    if (numberBurstFoundOfSlot == 0)// means no slot is found at all
                    {
                        if (m_MacMeas.EventErrorId == EvdoPvtBebopReturnErrors.NO_ERROR)
                        {
                            // Do nothing
                        }
                        else if (m_MacMeas.EventErrorId == EvdoPvtBebopReturnErrors.NO_ERROR_1ST_SLOT_ALIGNED)
                        {
                            // The first-slot-aligned code records the "no slots found" message as
                            // a slot error.
                            string message = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.NO_Slots_Found);
                            m_MacMeas.StatusBits[StatusQuestionableIntegritySignal.SlotError] = message;
                        }
                        else if (m_MacMeas.EventErrorId == EvdoPvtBebopReturnErrors.BURST_SYNC_USE_NORMAL)
                        {
                            // The burst-sync code records the "use normal sync" message as a slot
                            // error.
                            string message = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.NO_SYNC_USE_NORMAL);
                            m_MacMeas.StatusBits[StatusQuestionableIntegritySignal.SlotError] = message;
                        }
                        else if (m_MacMeas.EventErrorId == EvdoPvtBebopReturnErrors.NO_BURST_FOUND)
                        {
                            string message = "";
                            // No burst found sets the BurstNotFound bit with an empty message.
                            m_MacMeas.StatusBits[StatusQuestionableIntegritySignal.BurstNotFound] = message;
                        }                                                      
                        
                        // Publishes the bits with their custom messages after the mapping above.
                        StatusBitsManager.SetStatusBitsWithCustomMessage(m_MacMeas.StatusBits);
                    }
                    
                    //We need to call these functions because results depends on burst found
                    //BurstWidthResult, MeanPower, AvgPwrAbsTrace, CurrentBurstPowerTrace...

                    // Calc burst width and get the result here.
                    m_ResultsGenerator.FindBurstWidth();

                    // Get BurstWidth from Mac
                    m_ResultsGenerator.GetMacResults();

                    // Burst width comes first, then the MAC results are read again, and only then
                    // is the average burst power computed, because these results depend on whether
                    // a burst was found.
                    m_ResultsGenerator.CalcAvgBurstPower();
                        
                    // LastBurstFound reflects the last slot read. If that slot had no burst, every
                    // increment from the loop is undone; for example, 3 bursts found takes the
                    // count down by 3.
                    if (!m_ResultsGenerator.LastBurstFound) // have to do the calculations.
                    {
                        m_pvtAverageCounter.Value = m_pvtAverageCounter.Value - numberBurstFoundOfSlot;
                    }
                    // Results count as updated when averaging is off, the count is below 1, or the
                    // last slot held a burst, and the dirty marker is then cleared.
                    if ((!AverageState.Value) || (m_pvtAverageCounter.Value < 1) || m_ResultsGenerator.LastBurstFound)
                    {
                        m_resultsUpdated = true;
                        _dirtyMarker.Value = false;
                    }
                        
                    // Same error-to-status mapping as in the zero case, for cycles where at least
                    // one burst was found.
                    if (numberBurstFoundOfSlot > 0)
                    {
                        if (m_MacMeas.EventErrorId == EvdoPvtBebopReturnErrors.NO_ERROR)
                        {
                            // Do nothing
                        }
                        else if (m_MacMeas.EventErrorId == EvdoPvtBebopReturnErrors.NO_ERROR_1ST_SLOT_ALIGNED)
                        {
                            string message = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.NO_Slots_Found);
                            m_MacMeas.StatusBits[StatusQuestionableIntegritySignal.SlotError] = message;
                        }
                        else if (m_MacMeas.EventErrorId == EvdoPvtBebopReturnErrors.BURST_SYNC_USE_NORMAL)
                        {
                            string message = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.NO_SYNC_USE_NORMAL);
                            m_MacMeas.StatusBits[StatusQuestionableIntegritySignal.SlotError] = message;
                        }
                        else if (m_MacMeas.EventErrorId == EvdoPvtBebopReturnErrors.NO_BURST_FOUND)
                        {
                            string message = "";
                            m_MacMeas.StatusBits[StatusQuestionableIntegritySignal.BurstNotFound] = message;
                        }
                           
                        StatusBitsManager.SetStatusBitsWithCustomMessage(m_MacMeas.StatusBits);

                    }
                    // Limit checking, the limit-fail flag and first-cycle autoscaling run only
                    // when the last slot held a burst.
                    if (m_ResultsGenerator.LastBurstFound)
                    {
                        // Limits
                        m_ResultsGenerator.RegionParameterList = m_RegionParameterList;
                        // true makes DoLimitChecking apply limits changed by DoPostProcess; the
                        // flag is then cleared so later cycles pass false.
                        if (m_newRegionLimits)
                        {
                            m_ResultsGenerator.DoLimitChecking(true);
                            m_newRegionLimits = false;
                        }
                        else
                        {
                            m_ResultsGenerator.DoLimitChecking(false);
                        }
                            
                        // The limit-fail result is copied into the dictionary flag after each
                        // check.
                        DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value = m_ResultsGenerator.ClimitsFail;
                            
                        //XScaleRfEnv Param needs to know the End of Acquisition time
                        //which is being updated by Results Generator. So, we need to resolve
                        //the XScaleRfEnv XScaleRfEnvRegion, YScaleRfEnv, YScaleRfEnvRegion
                        //Linear params
                        //Following code is added to resolve X Scale Rf env dependency, also the auto scaling of the env views
                        //are done if the env params are updated.
                        if (m_isFirstCycleAfterRestart)
                        {
                            // Autoscales only if nobody else is deferring resolution, so it never
                            // resolves on behalf of an outer caller. The first-cycle flag is
                            // cleared either way, so the autoscale is not retried.
                            if (!DependencyResolver.IsDeferResolve)
                            {
                                DependencyResolver.DeferResolve();
                                PvTXAutoScaling.Execute(DataDictionary);
                                PvTYAutoScaling.Execute(DataDictionary);
                                DependencyResolver.Resolve();
                            }
                            m_isFirstCycleAfterRestart = false;
                        }
                    }
                    // If Average is not on or if the counter is less than 1 or LastBurstFound
                    if (!AverageState.Value || (m_pvtAverageCounter.Value < 1) || m_ResultsGenerator.LastBurstFound)
                    {
                         // The limit mask may be shown under the same three conditions that mark
                         // results updated.
                         DataDictionary.SafeGet<IBooleanParameter>("PVT_AllowToShowLimitMask").Value = true;
                    }
                    else
                    {
                         DataDictionary.SafeGet<IBooleanParameter>("PVT_AllowToShowLimitMask").Value = false;
                    }

                    // The threshold line needs one of those conditions, with count below 2 in
                    // place of below 1, and a burst sync other than Normal.
                    if ((!AverageState.Value || (m_pvtAverageCounter.Value < 2) || m_ResultsGenerator.LastBurstFound) && ((MAC.PvT.BurstSyncType)m_BurstSync.Value != MAC.PvT.BurstSyncType.Normal))
                    {
                        //If Average is not on or if the counter is less than 2 or LastBurstFound
                        DataDictionary.SafeGet<IBooleanParameter>("PVT_AllowToShowBurstSearchThresholdLine").Value = true;
                    }
                    else
                    {
                        DataDictionary.SafeGet<IBooleanParameter>("PVT_AllowToShowBurstSearchThresholdLine").Value = false;
                    }                        

                    // With averaging on and the count at 1 or more, earlier averaged results are
                    // kept. Otherwise results are cleared and the limit-fail flag is set to true.
                    if (!m_ResultsGenerator.LastBurstFound)
                    {
                        if ((AverageState.Value == false) || (m_pvtAverageCounter.Value < 1))
                        {
                            // only clear results when the burst is missing on the first try
                            m_ResultsGenerator.BurstNotFoundClearResults();
                            DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value = true;
                        }
                        // Give a small delay to hear about any UDP changes before moving onto the next acquisition.
                        System.Threading.Thread.Sleep(100);
                    }
                    
                    // The final working count becomes the visible AverageCounter.
                    AverageCounter.Value = m_pvtAverageCounter.Value;//Update Counter after all counter-related operations have been finsihed
                }
                else if (m_ResultsGenerator.LastBurstFound)
                {
                    // Limits - Since this event may be a UDP change, recalculate the limits.
                    m_ResultsGenerator.RegionParameterList = m_RegionParameterList;
                    // There is no new MAC data but a burst is on record, so limits are forced to
                    // recheck against the current region list and results are marked updated.
                    m_ResultsGenerator.DoLimitChecking(true);
                    DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value = m_ResultsGenerator.ClimitsFail;
                    m_resultsUpdated = true;
                    _dirtyMarker.Value = false;
                }
            }            
        }

        /// <summary>
        /// Whatever state was interrupted, the MAC is asked to abort.
        /// </summary>
        protected override void OnAbort(BriroDor.StateMachine.MeasStateMachine.MeasState lastState)
        {
            m_MacMeas.Abort();
        }

        /// <summary>
        /// The measurement is marked dirty before the base preparation runs. Then the MAC is
        /// enabled, the results generator is prepared, ResultsUpdated is cleared and the trigger
        /// helper is prepared.
        /// </summary>
        public override void PrepareResources()
        {
            // Mark this measurement as dirty
            _dirtyMarker.Value = true;

            base.PrepareResources();

            m_MacMeas.Enabled = true;
            m_ResultsGenerator.PrepareResources();
            m_resultsUpdated = false;


            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// The reverse of PrepareResources: the base first, then the setup object, the MAC
        /// (disabled) and the results generator.
        /// </summary>
        public override void ReleaseResources()
        {
            base.ReleaseResources();

            m_SetupMac.ReleaseResources();
            m_MacMeas.Enabled = false;
            m_ResultsGenerator.ReleaseResources();

        }

        /// <summary>
        /// Clears the burst-not-found and slot error states left by the last run. Each is published
        /// only if it was set.
        /// </summary>
        public override void Stop()
        {
            base.Stop();

            if (StatusBitsManager.BurstNotFoundState)
            {
                StatusBitsManager.BurstNotFoundState = false;
                StatusBitsManager.PublishBurstNotFoundStatus();
            }

            if (StatusBitsManager.SlotErrorState)
            {
                StatusBitsManager.SlotErrorState = false;
                StatusBitsManager.PublishSlotErrorStatus();
            }
        }

        /// <summary>
        /// Only CoupleType.All turns the two auto settings on; any other option turns them off.
        /// Deferring around both writes makes the resolver run once. An advisory message is posted
        /// when coupling, and the message line is cleared otherwise.
        /// </summary>
        public override void DoAutoCouple(CoupleType option)
        {
            bool on = option == CoupleType.All;
            DependencyResolver.DeferResolve();
            DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State").Value = on;
            DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto").Value = on;
            DependencyResolver.Resolve();
            if (null != m_messageService)
            {
                if (on)
                {
                    m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.ParamsCoupled));
                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }
        #endregion // IMeasurement

        /// <summary>
        /// Adapts AbortAndRestart to the EventHandler signature used by the parameter and factory
        /// events.
        /// </summary>
        private void DoAbortAndRestart(object sender, EventArgs e)
        {
           AbortAndRestart();
        }

        protected void RadioStandard_ValueChanged(object sender, EventArgs e)
        {
            // Defers only if resolution was not already deferred, and then resolves only what it
            // deferred, leaving an outer deferral to its owner.
            bool defer = this._dependencyResolver.IsDeferResolve == false;
            if (defer)
            {
                _dependencyResolver.DeferResolve();
            }
            // The preset values are passed as fixed arguments, whichever sender raised the change.
            m_radioStdPresetSettings.SetRadioStdPreset(WimaxOfdmaRadioStandard.None, WimaxOfdmaPredefBW05.BW10MHz, WimaxOfdmaPredefWibro.BW8_75MHz, false);

            if (defer)
            {
                _dependencyResolver.Resolve();
            }

            // After the preset, the measurement aborts and restarts.
            DoAbortAndRestart(sender, e);
        }

        /// <summary>
        /// PreSet
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            // After the base preset, the electrical attenuator state parameter is enabled again.
            base.OnPresetting(sender, e);

            // <ElectricalAttenNormalModeOnly>
            IBooleanParameter electricalAttenState = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            electricalAttenState.Enabled = true;
        }
         /// <summary>
        /// Recall
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            // Marks the measurement dirty after any presetted event, then continues only for
            // Recall or Preset arguments.
            base.OnPresetted(sender, e);

            _dirtyMarker.Value = true;

            SaveRecallTypeArgs args = e as SaveRecallTypeArgs;
            // The bit test returns early for null arguments or a type with neither flag. A Recall
            // or a Preset type passes through.
            if (null == args || (0 == ((int)args.Type & ((int)(StateType.Recall | StateType.Preset)))))
                return;
            // Reapplies the radio standard preset and restarts, then sets the limit-fail flag to
            // true until new results are checked.
            RadioStandard_ValueChanged(sender, e);

            DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value = true;
                                                                                        
        }

        /// <summary>
        /// MacCompleted event callback method
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        private void OnMacCompleted(object source, EventArgs args)
        {
            // Written only when tracing info is enabled and the TRACE symbol is defined.
            Trace.WriteLineIf(_debug.TraceInfo, "OnMacCompleted", _name);
            // OnProcessResults reads and clears this flag under m_lockValue.
            m_isMacResultsReady = true;

            // Signals the state machine that the waveform model has finished, so the results phase
            // can run.
            SignalMeasControlEv(MeasControlEv.WfmModelCompleted);
        }

        /// <summary>
        /// Index check examples: index 7 is rejected. With Base, index 1 is rejected. With Xaxis,
        /// indices 0 and 1 are rejected and 2 to 6 are allowed. The magnifier and complex flag are
        /// set for every index, even rejected ones.
        /// </summary>
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
        {
            xMagnifier = GetXMagnifierOfTrace(index);
            isComplex = IsComplexTrace(index);

            bool enable;

            if (index >= 0 && index < NUM_OF_MEAS_TRACES)
            {
                enable = true;
            }
            else
            {
                enable = false;
            }

            if (commandType == CalcDataCommandType.Base && index == 1)
            {
                enable = false;
            }

            if (commandType == CalcDataCommandType.Xaxis)
            {
                if (index == 0 || index == 1) enable = false;
            }

            return enable;
        }

        /// <summary>
        /// Only the burst search trace, index 1, is scaled by PVT_SampleRate; every other index
        /// gets 1.
        /// </summary>
        private double GetXMagnifierOfTrace(int index)
        {
            double result;

            if (index == 1) // EvDo Power Burst Search Trace
            {
                result = DataDictionary.SafeGet<IDoubleParameter>("PVT_SampleRate").Value;
            }
            else
            {
                result = 1;
            }

            return result;
        }

        /// <summary>
        /// Virtual, so a subclass can change which traces count as complex. Here only the raw IQ
        /// trace, index 0, is complex.
        /// </summary>
        protected virtual bool IsComplexTrace(int index)
        {
            bool isComplex;

            if (index == 0) // EvDo RawIQ Trace
            {
                isComplex = true;
            }
            else
            {
                isComplex = false;
            }

            return isComplex;
        }
        
        /// <summary>
        /// SetMacOnSetup exceptions are logged and not rethrown, so OnSetup goes on to run the
        /// setup assistant and MAC setup.
        /// </summary>
        private void SetupMacParametersOnSetup()
        {
            try
            {
                m_SetupMac.SetMacOnSetup();
            }
            catch (Exception e)
            {
                MessageLogger.Instance.Publish("PvTMeasurement.SetupMacParametersOnSetup",
                    EventLogEntryType.Error, e.Message.ToString());
            }
        }

        /// <summary>
        /// Function to update MeasReadFetch Data.
        /// </summary>
        /// <param name="index">MeasReadFetch trace index</param>
        /// <returns>List Value of the MeasReadFetch Trace</returns>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            // Maps the seven MeasReadFetch indices to their traces. The burst search trace wraps
            // the generator's array in a new ListValue on each call, and any other index returns
            // null.
            switch (index)
            {
                case SCPI_IND_RESULTS.RAW_IQ: // BurstIQ Trace
                    return DataDictionary.SafeGet<IListParameter>("PVT_RawIQDataTrace").Value;
                  
                case SCPI_IND_RESULTS.BURST_SEARCH: // BURST_SEARCH Trace
                    return new ListValue(m_ResultsGenerator.ScpiIndex1Results);
          
                case SCPI_IND_RESULTS.RF_ENV: // RF_ENV Trace
                    return DataDictionary.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace").Value;
                  
                case SCPI_IND_RESULTS.MAX_HOLD: // MAX_HOLD Trace
                    return DataDictionary.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace").Value;
                    
                case SCPI_IND_RESULTS.MIN_HOLD: // MIN_HOLD Trace
                    return DataDictionary.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace").Value;

                case SCPI_IND_RESULTS.UPPER: // UPPER Trace
                    return DataDictionary.SafeGet<SAListParameter<float>>("PVT_UpperLimitMaskTrace").Value;
                 
                case SCPI_IND_RESULTS.LOWER: // LOWER Trace
                    return DataDictionary.SafeGet<SAListParameter<float>>("PVT_LowerLimitMaskTrace").Value;
            }
            return null;
        }
         /// <summary>
        /// Limit memory allocation
        /// </summary>
        private void MemoryLimitCheck()
        {
            // Check if the Acq time * sampling rate exceeds the max acq points allowed, if yes
            // pop up a message

            double acqTime = m_MacMeas.AcquisitionTime;
            // The sample count is acquisition time times the sample rate derived from the MAC's
            // actual sample interval.
            double sampleInterval = m_MacMeas.Actual_SampleInterval;
            double sampleRate = IFBwUtilities.GetSampleRate(sampleInterval);
            double samples = acqTime * sampleRate;

            // Example: a computed count of 5,000,000 exceeds 4194304. An error is posted and the
            // acquisition time becomes 4194304 × sampleInterval; with a 1 µs interval, that is
            // 4.194304 s.
            if ((samples) > ACQ_POINTS_MEM_LIMIT)
            {
                m_messageService.PostErrorMsg((Enum)ScpiStatusNumber.InsufficientMemory, "Memory limit caused Data Acquisition to be truncated");

                // The Acquisition time should also be limited
                double newAcqTime = ACQ_POINTS_MEM_LIMIT * sampleInterval;
                m_MacMeas.AcquisitionTime = newAcqTime;
            }
        }

        protected override void SwappedIn()
        {

            base.SwappedIn();
            // After the base swap-in, the valid microwave path settings are updated from the
            // "Microwave Path Implemented" table.
            Hashtable mpImplementedIndex = this._dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(this._dataDictionary, mpImplementedIndex);
        }

        #endregion

        #region Private Members
        /// <summary>
        /// Index of the trace information provides to SCPI
        /// </summary>
        private struct SCPI_IND_RESULTS
        {
            /// <summary>
            /// Trace indices shared by UpdateMeasReadFetchData. Index 0 is also the one complex
            /// trace, and index 1 the one with a sample-rate magnifier.
            /// </summary>
            public const Int32 RAW_IQ = 0;
            public const Int32 BURST_SEARCH = 1;
            public const Int32 RF_ENV = 2;
            public const Int32 MAX_HOLD = 3;
            public const Int32 MIN_HOLD = 4;
            public const Int32 UPPER = 5;
            public const Int32 LOWER = 6;
        }

        #endregion

    }
}
