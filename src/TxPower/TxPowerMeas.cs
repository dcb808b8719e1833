/*
 * Drives one power measurement through the base class's state callbacks and adapts it to three
 * modes (SAMS, GMSK, EDGE). The constructor fixes the mode, builds parameters, SCPI read/fetch
 * handlers and the marker handler, then wires events and registers dependency infos.
 * ConstructRelationWithMac then creates the engine (m_MacMeas), its setup objects, the results
 * generator and the trace serializer; OnSetup, OnAcquisition and PrepareResources dereference
 * these, so it must run first. Each completed acquisition is turned into results in
 * OnProcessResults under m_lockValue, the same lock that ReleaseResources and the serializer
 * (through SyncRoot) use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Instrument;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.MAC;
using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Hooks;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TxPower
{
/// <summary>
/// This class starts the Radio Device measurement.
/// </summary>
    public class TxPowerMeas : MeasurementBase
    {
        #region Constructors and Destructor

        /// <summary>The maximum number of acquisition points before warning of memory limits</summary>
        public const int ACQ_POINTS_MEM_LIMIT = 1000000;

        /// <summary>
        /// Number of Measurement Traces.
        /// </summary>
        public const int NUM_OF_MEAS_TRACES = 5;

        /// <summary>
        /// Dead band for the GMSK/EDGE relative burst trigger in UpdateRelRfBurstTrig: the engine's
        /// trigger level is rewritten only when the newly computed level differs from the current
        /// one by at least this much. For example, a current level of -20 and a new level of -20.3
        /// differ by 0.3, so the level is kept.
        /// </summary>
        public const double MarginRfBurstRelTriggerInDB = 0.5;

        /// <summary>The m_ MAC meas</summary>
        protected BriroDor.MAC.TxPower m_MacMeas;

        /// <summary>The m_xsb</summary>
        protected TxPowerMeasResultSerializer m_xsb;

        /// <summary>The m_ set up MAC</summary>
        protected SetupMac m_SetupMac;
        
        // Results generator
        /// <summary>
        /// Object containing all of the results of the measurement
        /// </summary>
        protected ResultsGenerator m_ResultsGenerator;

        /// <summary>
        /// Built in ConstructRelationWithMac with an ordered list of assign operations that depend
        /// on mode and hardware. OnSetup runs it before m_MacMeas.Setup, so a null here means
        /// ConstructRelationWithMac has not been called.
        /// </summary>
        protected SetupAssistant m_setupAssistant;

        /// <summary>SCPI alias name of the burst power measurement</summary>
        protected const string BPOWer = "BPOWer";

        /// <summary>
        /// Fixed for the object's lifetime. It selects the display and SCPI names, the state
        /// factories, the dependency infos, the trigger sources and the serializer tag, so it has
        /// to be set before any of the initialization methods run.
        /// </summary>
        internal MeasMode m_MeasMode;

        /// <summary>
        /// The m_ errors and warnings table
        /// </summary>
        protected ErrorsAndWarningsTable m_ErrorsAndWarningsTable;

        /// <summary>
        /// The one mode for which ConstructRelationWithMac adds the two ampcor assign operations.
        /// The constructor sets it after Initialize, which is early enough because only
        /// ConstructRelationWithMac reads it.
        /// </summary>
        protected MeasMode m_ampcorEnabledMeasMode;

        /// <summary>
        /// Object managing the marker handling
        /// </summary>
        protected TxpMarkerDataHandler m_markerDataHandler;

        // Additional convenience items
        /// <summary>The m_ message service</summary>
        protected BriroDor.InstInterfaces.IMessageService m_messageService;

        /// <summary>The m_preselector adjust</summary>
        protected Keysight.SA.Data.IFrequencyParameter m_preselectorAdjust;

        /// <summary>The m_restart pending state</summary>
        protected bool m_restartPendingState;

        /// <summary>
        /// The preselector events
        /// </summary>
        protected PreselectorParamEvents _preselectorEvents;

        /// <summary>
        /// The trigger parameter events
        /// </summary>
        protected TriggerParamEvents _triggerParamEvents;

        /// <summary>
        /// The esc meas local parameter events
        /// </summary>
        protected EscMeasLocalParamEvents _escMeasLocalParamEvents;

        /// <summary>The common swept acquisition engine</summary>
        protected IMacSyncEngine _commonSweptAcq;

        /// <summary>The common IQ acquisition engine</summary>
        protected IMacSyncEngine _commonIQAcq;

        /// <summary>
        /// The m_diag data acq event handlers
        /// </summary>
        private DiagAcqParamEventHandlers m_diagDataAcqEventHandlers;

        /// <summary>
        /// The m_MeasRead list
        /// </summary>
        private readonly ArrayList m_MeasReadFetchAlias = new ArrayList();

        /// <summary>
        /// The m_lock value
        /// </summary>
        private readonly object m_lockValue = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="TxPowerMeas"/> class.
        /// </summary>
        /// <param name="app">The app.</param>
        /// <param name="measConfig">The meas configuration.</param>
        /// <param name="measMode">The measure mode.</param>
        public TxPowerMeas(IApplication app, Xsa.Measurement.Core.MeasConfig measConfig, MeasMode measMode = MeasMode.SAMS)
            : base("TXP", app, measConfig)
        {
            // Assigned first because InitializeStateFactory and Initialize both branch on the
            // mode.
            m_MeasMode = measMode;
            // GMSK and EDGE share their names. SAMS also adds the BPOWer alias and sets
            // SkipDataCollect. Any other mode leaves DisplayName and ScpiName as the base
            // constructor left them.
            switch (measMode)
            {
                case MeasMode.GMSK:
                    DisplayName = "Transmit Power";
                    ScpiName = "TXPower";
                    break;
                case MeasMode.EDGE:
                    DisplayName = "Transmit Power";
                    ScpiName = "TXPower";
                    break;
                case MeasMode.SAMS:
                    DisplayName = "Burst Power";
                    ScpiName = "TXPower";
                    // The alias must be registered before InitializeStateFactory, which creates
                    // one extra MeasReadFetch for each name in ScpiAliasNames. AddScpi later
                    // connects those to the SCPI tree.
                    _scpiAliasNames.Add(BPOWer);
                    SkipDataCollect = true;
                    break;
            }
            HelpContext = 8000;
            // Order matters. InitializeStateFactory creates the parameters and the objects that
            // Initialize relies on: m_diagDataAcqEventHandlers, m_markerDataHandler and, in SAMS,
            // _escMeasLocalParamEvents. If Initialize ran first, InitializeEvents would subscribe
            // through a null m_diagDataAcqEventHandlers.
            InitializeStateFactory();
            Initialize();
            m_ampcorEnabledMeasMode = MeasMode.SAMS;
            // Publishes the marker handler under the common marker interface. It can only follow
            // InitializeStateFactory, because that is where m_markerDataHandler is created.
            InterfaceDictionary.Add(typeof(ICommonMarkerDataHandler), m_markerDataHandler); 
        }

        #endregion

        /// <summary>
        /// Results generator.
        /// </summary>
        /// <value>
        /// The res gen.
        /// </value>
        public ResultsGenerator ResultsGen
        {
            // Null until ConstructRelationWithMac has run.
            get { return m_ResultsGenerator; }
        }

        /// <summary>
        /// Object managing marker handling.
        /// </summary>
        /// <value>
        /// The marker data handler.
        /// </value>
        public TxpMarkerDataHandler MarkerDataHandler
        {
            // Created in InitializeStateFactory, so it is set once the constructor returns.
            get { return m_markerDataHandler; }
        }
        /// <summary>The m_ au to fe gain mop</summary>
        public AutoFeGain m_AutoFeGainMop = null;

        /// <summary>
        /// The auto FE gain measurement operation.
        /// </summary>
        public AutoFeGain AutoFeGainMop
        {
            // Assigned in InitializeSetupMac only when IoUtils.AutoFeGainAvailable() is true and
            // both acquisition engines exist. Otherwise it stays null and SetupMac receives null
            // for it.
            get { return m_AutoFeGainMop; }
            set { m_AutoFeGainMop = value; }
        }

        /// <summary>
        /// M_s the lock value.
        /// </summary>
        /// <value>The m_lock value.</value>
        public object SyncRoot
        {
            // The same object guards OnProcessResults, OnMeasInvalidProcessResults and
            // ReleaseResources. It is also handed to the trace serializer, so serialization and
            // result updates exclude each other.
            get { return m_lockValue; }
        }

        #region Overrides

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        protected override void Initialize()
        {
            // The base class initializes first, then the measurement's own steps run in a fixed
            // order. The message service is looked up last, so m_messageService is still null
            // during the earlier steps; DoAutoCouple checks it for null before use.
            base.Initialize();
            // Initialize data objects for other data that we require to manage and that we generate
            InitializeOtherDataObjects();

            // Mapping some params
            MappingYAxisUnitParam();

            // Subscribes to parameters and handler objects that InitializeStateFactory created
            // during construction.
            InitializeEvents();

            // Initialize the Dependency Resolver
            InitializeDR();

            // Lookup for the global display message service
            m_messageService = InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
        }

        /// <summary>
        /// Mapping common yAxis parameters.
        /// </summary>
        private void MappingYAxisUnitParam()
        {
            // Both lookups are optional. If either the unit or the impedance parameter is missing,
            // none of the amplitude parameters below is changed.
            var unit = DataDictionary.SafeGetIfExists<Keysight.SA.Data.IAmplitudeUnitParameter>("Y Axis Unit");
            var impedance = DataDictionary.SafeGetIfExists<Keysight.SA.Data.IImpedanceParameter>("Impedance");
            if (unit != null && impedance != null)
            {
                // The same unit and impedance parameter instances are assigned to each of the
                // eight amplitude parameters below: the Y reference value, the thresholds and the
                // output-power and current max/min readouts.
                Keysight.SA.Data.IAmplitudeParameter ampParam = DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("YRefValue");
                ampParam.AmplitudeUnit = unit;
                ampParam.Impedance = impedance;

                ampParam = DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("TXP_AbsAmpThreshold");
                ampParam.AmplitudeUnit = unit;
                ampParam.Impedance = impedance;

                ampParam = DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("TXP_ThresholdLevel");
                ampParam.AmplitudeUnit = unit;
                ampParam.Impedance = impedance;

                ampParam = DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("TXP_AbsAmpThresholdInputBuffer");
                ampParam.AmplitudeUnit = unit;
                ampParam.Impedance = impedance;

                ampParam = DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("TXP_OutputPwr");
                ampParam.AmplitudeUnit = unit;
                ampParam.Impedance = impedance;

                ampParam = DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("TXP_CurrentOutputPwr");
                ampParam.AmplitudeUnit = unit;
                ampParam.Impedance = impedance;

                ampParam = DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("TXP_CurrentMaxPoint");
                ampParam.AmplitudeUnit = unit;
                ampParam.Impedance = impedance;

                ampParam = DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("TXP_CurrentMinPoint");
                ampParam.AmplitudeUnit = unit;
                ampParam.Impedance = impedance;
            }
        }

        /// <summary>
        /// Disposes the of object data.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup happens only when disposing. OnMacCompleted is detached before the
            // engine is disposed, so a Completed event raised during disposal does not signal this
            // measurement's state machine.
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

                if (_commonSweptAcq != null)
                {
                    _commonSweptAcq.Dispose();
                }
            }

            // The references are cleared on both the disposing and the finalizer paths, before the
            // base class disposes.
            m_MacMeas = null;
            _commonIQAcq = null;
            _commonSweptAcq = null;

            base.Dispose(disposing);
        }

        #region MAC Specific

        /// <summary>Constructs the relation with mac.</summary>
        /// <param name="appName">Name of the application.</param>
        public virtual void ConstructRelationWithMac(string appName)
        {
            // Create MAC Measurement class
            MacFactory factory = MacMetaFactory.Create();
            // The factory builds the engine by type name. The direct cast throws
            // InvalidCastException if the factory returns a different type.
            m_MacMeas =
                (BriroDor.MAC.TxPower)
                factory.CreateMeasurement("BriroDor.MAC.TxPower", appName, "MeasScience");
            // The engine reports arrays through the same ArrayManagerObserver that
            // InitializeSetupMac later gives the two acquisition engines.
            m_MacMeas.AddParentArrayManagerObserver(ArrayManagerObserver);
            m_MacMeas.MeasModeIsTDSCDMA = false;
            // Uses the same 1,000,000-point limit that MemoryLimitCheck enforces after setup and
            // that the ResultsGenerator receives.
            m_MacMeas.MaxAcqPoints = ACQ_POINTS_MEM_LIMIT;

            // Completion is forwarded to the state machine by OnMacCompleted. Dispose removes this
            // subscription.
            m_MacMeas.Completed += OnMacCompleted;

            // The physics server host name is also passed to the IQ and swept acquisition engines
            // that InitializeSetupMac creates.
            var physicsRequestFactories = InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IPhysicsRequestFactories>();
            m_MacMeas.PhysicsServerLocation = physicsRequestFactories.HostName;

            // transfer the platformRFPathsImplemented
            m_MacMeas.PlatformDatabase = _dataDictionary.SafeGet("PlatformDatabase") as Hashtable;
            // Initialize is called only after the physics server location and the platform
            // database have been assigned to the engine.
            m_MacMeas.Initialize();

            // Get the errors and warning table
            m_ErrorsAndWarningsTable = factory.GetErrorsAndWarnignsTable();

            // Also create the set up meas for Macs interface
            InitializeSetupMac(factory, appName);

            // Operations are added in the order they will run when OnSetup calls
            // m_setupAssistant.Run(). The two ampcor operations are added only when the mode
            // equals m_ampcorEnabledMeasMode (SAMS). Path control is always added. RF input power
            // range and stepped bucket operations depend on the IoUtils availability flags.
            m_setupAssistant = new SetupAssistant(this, m_MacMeas);
            if (m_MeasMode == m_ampcorEnabledMeasMode)
            {
                m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, m_MacMeas.AmpcorHandler));
                m_setupAssistant.AddOperation(new MPAdapterAmpcorAssignOperation(m_setupAssistant, m_MacMeas.MPAdapterAmpcorHandler));
            }
            m_setupAssistant.AddOperation(new PathControlParameterAssignOperation());
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }

            if (IoUtils.IsSteppedBucketsAvailable)
            {
                m_setupAssistant.AddOperation(new SteppedBucketParameterAssignOperation());
            }

            // ResultsGenerator
            m_ResultsGenerator = new ResultsGenerator(
                m_MacMeas,
                _dataDictionary,
                ACQ_POINTS_MEM_LIMIT,
                GetArrayManagerMeas<float>(),
                GetArrayManagerMeas<double>()
                );

            // Must follow the ResultsGenerator construction, because the serializer's Initialize
            // receives m_ResultsGenerator.
            InitializeMeasResultSerializer();
        }

        /// <summary>
        /// Initializes the set up mac.
        /// </summary>
        /// <param name="factory">Mac factory.</param>
        /// <param name="appName">The application name.</param>
        protected virtual void InitializeSetupMac(MacFactory factory, string appName)
        {
            // At most one of the three range-control operations is created. Which one depends on
            // hardware availability, as chosen below.
            AutoAttenuator autoAttenMop = null;
            AutoPowerRanging autoPowerRangingMop = null;
            IMacSyncEngine activeAcquisitionMeasurement = null;
            var physicsRequestFactories = InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IPhysicsRequestFactories>();
            // Both engines are requested from the factory by type name. A null result is
            // tolerated: it only prevents observer registration and switches InitializeSetupMac to
            // the reduced SetupMac branch.
            _commonIQAcq =
                (IMacSyncEngine)factory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", physicsRequestFactories.HostName);
            _commonSweptAcq =
                (IMacSyncEngine)factory.CreateSyncMeasurement("BriroDor.MAC.SASweepAcqHandler", appName, "MeasScience", physicsRequestFactories.HostName);

            if (_commonSweptAcq != null)
            {
                _commonSweptAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
            }

            if (_commonIQAcq != null)
            {
                _commonIQAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
            }

            // Auto range control needs both engines. The priority is auto FE gain on the swept
            // engine, then RF input power ranging on the IQ engine, then the auto attenuator on
            // the swept engine. For example, with FE gain unavailable but power ranging available,
            // AutoPowerRanging is created and the IQ engine becomes the active acquisition.
            if (_commonIQAcq != null && _commonSweptAcq != null)
            {
                if (IoUtils.AutoFeGainAvailable())
                {
                    m_AutoFeGainMop = new AutoFeGain(_commonSweptAcq, DataDictionary);
                    activeAcquisitionMeasurement = _commonSweptAcq;
                }
                else if (IoUtils.RFInputPowerRangingAvailable)
                {
                    autoPowerRangingMop = new AutoPowerRanging(_commonIQAcq, DataDictionary);
                    activeAcquisitionMeasurement = _commonIQAcq;
                    AssertUtil.DebugAssert("Unable to create autoPowerRangingMop in ChpMeas.", autoPowerRangingMop != null);
                }
                else
                {
                    autoAttenMop = new AutoAttenuator(_commonSweptAcq, DataDictionary);
                    activeAcquisitionMeasurement = _commonSweptAcq;
                    AssertUtil.DebugAssert("Unable to create m_AutoAttenMop in ChpMeas.", autoAttenMop != null);
                }

                // Passes the AutoFeGainMop property, which is non-null only in the first branch.
                // The other two operation locals are likewise null unless their branch ran.
                m_SetupMac = new SetupMac(m_MacMeas, activeAcquisitionMeasurement, autoAttenMop, AutoFeGainMop, _dataDictionary, m_MeasMode, autoPowerRangingMop);
            }
            else
            {
                // turn off auto atten, MOP clients can not be connected
                _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("_IsAutoAttenEnabled").Value = false;
                // Without both engines, auto attenuation is switched off in the data dictionary
                // and SetupMac is built from the dictionary alone.
                m_SetupMac = new SetupMac(_dataDictionary);
            }
        }

        /// <summary>Observer on setup complete.</summary>
        protected override void OnSetup()
        {
            // The order of setup is fixed. First the engine parameters are reset (failures are
            // only logged), then the assign operations are applied, then the engine is set up.
            // MemoryLimitCheck may shorten the acquisition time and set up the engine again. Last,
            // the max/min hold traces are reset so holds restart with the new setup.
            ResetMacParametersOnSetup();
            m_setupAssistant.Run();
            m_MacMeas.Setup();
            MemoryLimitCheck();
            m_ResultsGenerator.ResetMaxMinTrace();
        }

        /// <summary>Observer on setup complete.</summary>
        protected override void OnReady()
        {
        }

        /// <summary>Observer on setup complete.</summary>
        protected override void OnAcquisition()
        {
            // The restart flag is cleared before each run. Pipelined acquisition follows the base
            // class's PipelinedAcqSuitable value at the moment of execution.
            m_restartPendingState = false;
            m_MacMeas.PipelinedAcqEnabled = PipelinedAcqSuitable;
            m_MacMeas.Execute();
        }

        /// <summary>Observer on setup complete.</summary>
        protected override void OnProcessResults()
        {
            // Overload is previewed from the engine's status bits before those bits are committed
            // to the status bits manager.
            InputOverloadMessageUtil.PreviewInputOverload(m_MacMeas.StatusBits, _statusBitsManager, m_messageService);
            _statusBitsManager.SetStatusBits(m_MacMeas.StatusBits);
            // Holding the shared lock keeps ReleaseResources and serializer reads from seeing a
            // half-updated result set.
            lock (m_lockValue)
            {
                // When a restart is pending, this pass skips fetching engine results and clears
                // the flag. Go still runs, so the result parameters are regenerated from what the
                // generator already holds.
                if (!m_restartPendingState)
                {
                   m_ResultsGenerator.GetMacResults();
                }
                else
                {
                   m_restartPendingState = false;
                }

                // Call go
                m_ResultsGenerator.Go();

                // In case of the data is restarted, we need to notify this change
                var paramResultsUpdated = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("TXP_ResultsUpdated");
                // Raising TXP_ResultsUpdated and clearing _dirtyMarker happen on every processed
                // pass. DirtyMarker_Update sets _dirtyMarker true again on attenuation or
                // diagnostic-acquisition events. UpdateRelRfBurstTrig, called last inside the
                // lock, reads m_ResultsGenerator.CurrentMaxPoint.
                paramResultsUpdated.Value = true;

                //Update Max Marker
                _dirtyMarker.Value = false;
                
                // Adjust and Update the Burst Trigger
                UpdateRelRfBurstTrig();
            }
        }

        /// <summary>Observer on completion for measurements invalid due to error</summary>
        protected override void OnMeasInvalidProcessResults()
        {
            // For an invalid measurement the results are filled with invalid values instead of
            // engine data. The update flag and marker flag are still handled as in
            // OnProcessResults, under the same lock, before the base handler runs.
            lock (m_lockValue)
            {
                // In case of the data is restarted, we need to notify this change
                m_ResultsGenerator.FillWithInvalidValues();
                Keysight.SA.Data.IBooleanParameter paramResultsUpdated = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("TXP_ResultsUpdated");
                paramResultsUpdated.Value = true;

                _dirtyMarker.Value = false;
            }

            base.OnMeasInvalidProcessResults();
        }

        /// <summary>Observer on abort</summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // Only the engine is aborted. The restart flag and results are left as they are.
            m_MacMeas.Abort();
        }

        /// <summary>
        /// PrepareResources()
        /// </summary>
        public override void PrepareResources()
        {
            // Paired with ReleaseResources: the engine is enabled and the BBIQ range auto setting
            // is saved to a shadow here, and restored from that shadow on release.
            base.PrepareResources();
            m_MacMeas.Enabled = true;

            m_ResultsGenerator.PrepareResources();

            _triggerParamEvents.PrepareResources();

            BBIQRangeParamFactory.SaveRangeAutoShadow(_dataDictionary);
        }

        /// <summary>
        /// ReleaseResources()
        /// </summary>
        public override void ReleaseResources()
        {
            // Release takes the shared lock, so it cannot interleave with result processing.
            // Restoring the BBIQ range auto shadow happens after the lock is released.
            lock (m_lockValue)
            {
                base.ReleaseResources();
                m_MacMeas.Enabled = false;
                m_ResultsGenerator.ReleaseResources();
            }

            BBIQRangeParamFactory.RestoreRangeAutoFromShadow(_dataDictionary);
        }

        /// <summary>
        /// A burst-not-found state left over from the last run is cleared and the cleared status is
        /// published. Nothing is published when the state was not set.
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

        #endregion

        #endregion

        #region CalcData Members
        /// <summary>
        /// Calculates the display data.
        /// </summary>
        /// <param name="commandType">Type of the command.</param>
        /// <param name="index">The index.</param>
        /// <param name="xMagnifier">The x magnifier.</param>
        /// <param name="isComplex">if set to <c>true</c> [is complex].</param>
        /// <returns></returns>
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
        {
            // The magnifier and the complex flag are always filled, even for invalid indexes. Only
            // indexes 0 to 4 (NUM_OF_MEAS_TRACES = 5) are valid. ClearHold on index 1 is refused,
            // and DisplayHold is refused on indexes 0 and 1. For example, DisplayHold on index 2
            // returns true, and any command on index 5 returns false.
            xMagnifier = GetXMagnifierOfTrace(index);
            isComplex = IsComplexTrace(index);

            bool retValid;
            if (index >= 0 && index < NUM_OF_MEAS_TRACES)
            {
                retValid = true;
            }
            else
            {
                retValid = false;
            }

            // Clear hold traces on frequency cf/span change
            if (commandType == CalcDataCommandType.ClearHold && index == 1)
            {
                retValid = false;
            }

            // Display point on abort, restart for CALF/AVG>1
            if (commandType == CalcDataCommandType.DisplayHold)
            {
                if ((index == 0) ||
                    (index == 1))
                {
                    retValid = false;
                }
            }

            return retValid;
        }

        /// <summary>
        /// Index 1 is scaled by the current TXP_SampleRate value; every other trace uses a
        /// magnifier of 1.
        /// </summary>
        protected virtual double GetXMagnifierOfTrace(int index)
        {
            double xMagnifier;
            if (index == 1)
            {
                xMagnifier = _dataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("TXP_SampleRate").Value;
            }
            else
            {
                xMagnifier = 1;
            }

            return xMagnifier;
        }

        /// <summary>
        /// Only the trace at TxpStateDataIndexes.Iq is reported as complex.
        /// </summary>
        protected virtual bool IsComplexTrace(int index)
        {
            bool isComplex;
            if (index == (int)TxpStateDataIndexes.Iq)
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

        #region Scpi Tree Members

        /// <summary>
        /// Add our Meas SCPI Commands
        /// </summary>
        /// <param name="theTree">The tree.</param>
        public override void AddScpi(ScpiTree theTree)
        {
            // initialize meas unique names
            base.AddScpi(theTree);

            // connect SCPI query/read command
            bool hook = false;
            // The three delegates are created once, on the first alias, and the same instances are
            // attached to every alias's MeasReadFetch. In GMSK and EDGE the constructor adds no
            // alias, so the loop may have nothing to connect.
            ScpiListQuery.ListNumericSuffixQueryDelegate onMeasQuery = null;
            ScpiListQuery.ListNumericSuffixQueryDelegate onReadQuery = null;
            ScpiListQuery.ListNumericSuffixQueryDelegate onFetchQuery = null;

            foreach (MeasReadFetch measReadFetch in m_MeasReadFetchAlias)
            {
                if (!hook)
                {
                    onMeasQuery = MeasCommand;
                    onReadQuery = ReadCommand;
                    onFetchQuery = FetchCommand;

                    hook = true;
                }

                measReadFetch.OnMeasureQuery += onMeasQuery;
                measReadFetch.OnReadQuery += onReadQuery;
                measReadFetch.OnFetchQuery += onFetchQuery;
                measReadFetch.ConnectScpi(theTree);
            }
        }

        #endregion

        /// <summary>
        /// Couples or uncouples the automatic parameters.
        /// </summary>
        /// <param name="option">The couple option.</param>
        public override void DoAutoCouple(CoupleType option)
        {
            // Coupling is on only when option equals the enum's default (zero) value. Both
            // parameter writes happen while dependency resolution is deferred, so a single Resolve
            // sees them together. The advisory message is posted or cleared only if the message
            // service was found in Initialize.
            bool autoCouple = option == default(CoupleType);
            DependencyResolver.DeferResolve();
            DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Center Frequency Step State").Value = autoCouple;
            DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("IFGainAuto").Value = autoCouple;
            DependencyResolver.Resolve();

            if (m_messageService != null)
            {
                if (autoCouple)
                {
                    m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.AutoCoupleMessage));
                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }

        #region Callbacks

        /// <summary>
        /// Call back method to handle mac complete results
        /// </summary>
        private void OnMacCompleted(object source, EventArgs args)
        {
            // Runs on whichever thread raises the engine's Completed event and only signals the
            // state machine. Result handling happens in the state callbacks.
            SignalMeasControlEv(MeasControlEv.MeasEngineCompletionEvent);
        }

        /// <summary>The do abort and restart</summary>
        private void DoAbortAndRestart(object sender, EventArgs e)
        {
            // One shared handler for attenuation changes, averaging-state changes and
            // diagnostic-acquisition updates.
            AbortAndRestart();
        }

        private void DirtyMarker_Update(object sender, EventArgs e)
        {
            // Marks marker values as stale. OnProcessResults and OnMeasInvalidProcessResults clear
            // the flag again.
            _dirtyMarker.Value = true;
        }

        private void optAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            // Touching the mechanical attenuation range option forces auto attenuation to be
            // enforced before the abort-and-restart. The direct cast throws if _EnforceAutoAtten
            // is not a boolean parameter.
            Keysight.SA.Data.IBooleanParameter enforceautoAtten = (Keysight.SA.Data.IBooleanParameter)DataDictionary["_EnforceAutoAtten"];
            enforceautoAtten.Value = true;

            AbortAndRestart(true);
        }

        #endregion

        protected override void SwappedIn()
        {
            // On swap-in, the valid microwave path settings are recomputed from the dictionary's
            // implemented-path table. _escMeasLocalParamEvents exists only in SAMS (see
            // InitializeStateFactory), which is why its tracking update is guarded by mode.
            base.SwappedIn();

            // update valid RF path settings on swap in
            var impl = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, impl);

            if (m_MeasMode == MeasMode.SAMS)
            {
                _escMeasLocalParamEvents.UpdateTrackingState();
            }
        }

        protected virtual void InitializeOtherDataObjects()
        {
            // Mirrors the constructor's naming, but unknown modes fall back to "Burst Power". A
            // "Normal" integer parameter is also added, ranging from TxpGapMode.Normal to
            // TxpGapMode.Aligned and saved across modes.
            string displayTitle;
            switch (m_MeasMode)
            {
                case MeasMode.SAMS:
                    displayTitle = "Burst Power";
                    break;
                case MeasMode.GMSK:
                    displayTitle = "Transmit Power";
                    break;
                case MeasMode.EDGE:
                    displayTitle = "Transmit Power";
                    break;
                default:
                    displayTitle = "Burst Power";
                    break;
            }

            ViewAdapter.InitializeDisplayTitle(displayTitle, MeasurementViewAdapter.DisplayTitleScpi.Disable);

            ViewAdapter.Add("Normal", new Keysight.SA.Data.IntParameter()
            {
                Key = "Normal",
                MinValue = (int)TxpGapMode.Normal,
                MaxValue = (int)TxpGapMode.Aligned,
                DefaultValue = (int)TxpGapMode.Normal,
                Value = (int)TxpGapMode.Normal,
                SaveRecallType = Keysight.SA.Data.SaveRecallType.CrossMode,
            });

            // Construction starts with no restart pending.
            m_restartPendingState = false;
        }

        protected virtual void InitializeEvents()
        {
            // Handling the Atten off = minclip case
            var restartHandler = new System.EventHandler(this.DoAbortAndRestart);
            // The same two handler instances are reused for several events. For attenuation and
            // diagnostic-acquisition events, the marker handler is added before the restart
            // handler, so with ordinary multicast invocation the marker is flagged dirty before
            // AbortAndRestart runs. An averaging-state change only restarts.
            var markerDirtyHandler = new System.EventHandler(this.DirtyMarker_Update);

            // Do the global atten value changed event handler
            AttenParamFactory.RestartAttenParameterValueChanged += markerDirtyHandler;
            AttenParamFactory.RestartAttenParameterValueChanged += restartHandler;
            // The attenuation restart event is a static member of AttenParamFactory. The two
            // handlers above are attached to it, and then the factory's own event wiring is
            // initialized for this measurement.
            AttenParamFactory.InitializeEvents(this);

            // Add event handler for averaging changed
            _averageState.ValueChanged += restartHandler;

            // Update Averaging Status caused by diag data acq click
            m_diagDataAcqEventHandlers.UpdateDiagAcqData += markerDirtyHandler;
            m_diagDataAcqEventHandlers.UpdateDiagAcqData += restartHandler;

            // Update Marker
            // cf, ifbw change
            var parameterCenterFrequency = _dataDictionary.SafeGet("Center Frequency") as Keysight.SA.Data.IFrequencyParameter;
            // Obtained with "as", so this is null if TXP_InfoBw is not a frequency parameter. Both
            // values are passed on to SubscribeToFrequencyChangeEvents.
            var parameterIFBandwidth = _dataDictionary["TXP_InfoBw"] as Keysight.SA.Data.IFrequencyParameter;

            SubscribeToFrequencyChangeEvents(parameterCenterFrequency, parameterIFBandwidth);

            // Handle Opt mech atten for min clip case
            var param = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Optimize Mechanical Atten Range");
            // The option may be absent, in which case no touch handler is attached.
            if (param != null)
            {
                param.DataTouched += new EventHandler(optAttenMinClip_DataTouched);
            }
        }

        /// <summary>Observer on presetting to initialize parameters</summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            // On preset the Y reference range is ±250. RecallingState widens it to ±2000 when a
            // reference level offset exists. Both paths then recompute the center frequency
            // limits.
            base.OnPresetting(sender, e);

            var electricalAttenParam = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Electrical Atten State");
            electricalAttenParam.Enabled = true;

            var param = DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("YRefValue");
            param.MaxValue = 250;
            param.MinValue = -250;

            ResetDynamicLimits();
        }

        /// <summary>Observer on presetted to set some dependency</summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);

            // Frequency Offset is enabled unless the input port is WBDIFInput500MHz. It is changed
            // only when both parameters exist.
            if (DataDictionary.Contains("Frequency Offset") && DataDictionary.Contains("Input Port"))
            {
                var freqOffset = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Frequency Offset");
                var inputPort = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Input Port");
                freqOffset.Enabled = inputPort.Value.Equals(SignalInput.WBDIFInput500MHz) != true;
            }
        }

        /// <summary>Observer on RecallingState to reset dynamic limits</summary>
        public override void RecallingState(Hashtable data)
        {
            // The wider ±2000 range is set before base.RecallingState is called, and only when
            // ReferenceLevelOffset is present.
            if (DataDictionary.Contains("ReferenceLevelOffset"))
            {
                var param = DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("YRefValue");
                param.MaxValue = 2000;
                param.MinValue = -2000;
            }

            ResetDynamicLimits();

            #region Backward compatibility

            // Recalled state that uses the older TXP_-prefixed keys is moved to the current marker
            // key names. SwapKey overwrites any value already stored under the new key.
            SwapKey(data, "TXP_MarkerXValueAbs", "MarkerAbsX");
            SwapKey(data, "TXP_MarkerMode", "MarkerTypeEnum");

            // Old marker trace indexes are shifted up by one before the key is renamed. For
            // example, a stored {0, 2} becomes {1, 3} under MarkerTraceEnum. The value must be an
            // object[] of boxed ints, otherwise the casts throw.
            if (data.Contains("TXP_MarkerTrace"))
            {
                object[] values = (object[])data["TXP_MarkerTrace"];

                for (int i = 0; i < values.Length; ++i)
                {
                    values[i] = (int)values[i] + 1;
                }
            }

            SwapKey(data, "TXP_MarkerTrace", "MarkerTraceEnum");
            SwapKey(data, "TXP_RelativeTo", "ReferenceTo");
            SwapKey(data, "TXP_MarkerState", "MarkerState");
            SwapKey(data, "TXP_SelectedMarker", "SelectedMarker");
            SwapKey(data, "TXP_MarkerCoupleState", "CoupleMarkers");
            SwapKey(data, "TXP_IsAnyMarkerOn", "IsAnyMarkerOn");

            #endregion

            // Protected
            base.RecallingState(data);
        }

        /// <summary>
        /// The UI center frequency is bounded by the active database's current hardware clip
        /// limits, pulled in by 5.0 on each side. For example, clips of 1e6 and 2e9 give limits of
        /// 1000005 and 1999999995. Nothing changes when the UI parameter is missing.
        /// </summary>
        private void ResetDynamicLimits()
        {
            if (DataDictionary.Contains("Center Frequency UI"))
            {
                var centerFreq = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency UI");
                var activeDatabase = DataDictionary.SafeGet<Keysight.SA.Data.ActiveDatabase>("ActiveDB");

                double minFreq = (double)activeDatabase["CurrentCfHwClipMin"];
                double maxFreq = (double)activeDatabase["CurrentCfHwClipMax"];
                FreqAdjUtilities.SafeSetMinMaxValue(centerFreq, minFreq + 5.0, maxFreq - 5.0);
            }
        }

        /// <summary>
        /// Does nothing when the old key is absent. Otherwise the value moves to the new key and
        /// the old entry is removed.
        /// </summary>
        private void SwapKey(Hashtable data, string oldKey, string newKey)
        {
            if (data.Contains(oldKey))
            {
                data[newKey] = data[oldKey];
                data.Remove(oldKey);
            }
        }

        
        /// <summary>Overrides the base method to set step keys for system params</summary>
        public override void SetupSystemParamsStepRpgProviders()
        {
            // Adds external-gain step providers keyed to YScalePerDiv on top of the base system
            // parameter providers.
            base.SetupSystemParamsStepRpgProviders();
            SetupExtGainStepRpgProviders("YScalePerDiv");
        }

        #region DR Info


        /// <summary>
        /// The type arrays list superior dependency infos that are passed to the attenuation and
        /// band dependency infos below. The common dependency infos are added in every mode, while
        /// the switches add the mode-specific ones. Init is called once, after every Add, including
        /// those from AdjustDependencyInfosForChildMeas.
        /// </summary>
        private void InitializeDR()
        {
            // Name lists for dependencyinfos
            // RF
            System.Type[] prPrRbwLo = new System.Type[3] { typeof(CenterFrequencyDepInfo),
                                                          typeof(InfoBWDepInfo),
                                                          typeof(InternalPreampOnOffDepInfo)};
            // BB IQ
            System.Type[] prBbRbwLo = new System.Type[3] { typeof(CenterFrequencyDepInfo),
                                                          typeof(InfoBWDepInfo),
                                                          typeof(ElecAttenOnDepInfo)};
            System.Type[] prBbRbwLo2 = new System.Type[3] { typeof(CenterFrequencyDepInfo),
                                                          typeof(InfoBWDepInfo),
                                                          typeof(PreAdjustForMinClipDepInfo)};
            System.Type[] prBbRbwLo3 = new System.Type[3] { typeof(CenterFrequencyDepInfo),
                                                          typeof(InfoBWDepInfo),
                                                          typeof(RFInputPortDepInfo)};

            Keysight.SA.Data.IFrequencyParameter infoBw = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("TXP_InfoBw");
            Keysight.SA.Data.IFrequencyParameter cf = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Center Frequency");
            Keysight.SA.Data.IBooleanParameter internalPreamp = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Internal Preamp");
            Keysight.SA.Data.IRelativeAmplitudeParameter totalAttn = DataDictionary.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("TotalAtten");
            Keysight.SA.Data.IBooleanParameter ifGainAuto = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("IFGainAuto");
            Keysight.SA.Data.IBooleanParameter ifGain = _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("IFGain");

            // GMSK and EDGE add GSM mode dependencies and pass true as the second trigger flag;
            // SAMS and any other mode pass false there.
            switch (m_MeasMode)
            {
                case MeasMode.SAMS:
                    TriggerDepFactory.AddDeps(_dependencyResolver, _dataDictionary, true, false, true, true);
                    break;
                case MeasMode.EDGE:
                case MeasMode.GMSK:
                    GsmModeDepFactory.AddDeps(_dependencyResolver, DataDictionary);
                    TriggerDepFactory.AddDeps(_dependencyResolver, _dataDictionary, true, true, true, true);
                    break;
                default:
                    TriggerDepFactory.AddDeps(_dependencyResolver, _dataDictionary, true, false, true, true);
                    break;
            }

            // The resolver locks on the shared data object sync root, not on this measurement's
            // m_lockValue.
            _dependencyResolver.StateLock = Keysight.SA.Data.DataObject.SyncRoot;

            DependencyResolver.Add(new RecallEventDepInfo(DataDictionary));
            _dependencyResolver.Add(new AvgTypeDepInfo(DataDictionary));
            _dependencyResolver.Add(new AvgNumberDepInfo(DataDictionary));

            // Add CenterFrequency dependency info
            _dependencyResolver.Add(new CenterFrequencyDepInfo(DataDictionary));

            switch (m_MeasMode)
            {
                case MeasMode.SAMS:
                    // In SAMS, a separate frequency parameter with value 0 is passed to
                    // CFStepDepInfo together with the info bandwidth. It is not stored in the
                    // dictionary.
                    Keysight.SA.Data.IFrequencyParameter disabledStepParam = new Keysight.SA.Data.FrequencyParameter();
                    disabledStepParam.Value = 0;
                    _dependencyResolver.Add(new InfoBwDepInfo(infoBw,
                                                                  cf));

                    _dependencyResolver.Add(new CFStepDepInfo(DataDictionary, 
                                                              disabledStepParam, 
                                                              infoBw));
                    _dependencyResolver.Add(new CFStepAutoDepInfo(DataDictionary));
                    _dependencyResolver.Add(new CenterFrequencyUIDepInfo(DataDictionary, false));
                    _dependencyResolver.Add(new FrequencyOffsetDepInfo(DataDictionary));
                    _dependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
                    _dependencyResolver.Add(new CurrentCFMinMaxDepInfo(DataDictionary));
                    _dependencyResolver.Add(new EXMCFMinMaxDepInfo(DataDictionary));
                    break;
                case MeasMode.GMSK:
                case MeasMode.EDGE:
                    break;
                default:
                    break;
            }

            // RF or BB and RBW LO calculation
            _dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, infoBw, prBbRbwLo3));
            _dependencyResolver.Add(new IsHyraxBandDepInfo(DataDictionary, infoBw, prBbRbwLo3));
            _dependencyResolver.Add(new InfoBWDepInfo(DataDictionary));
            _dependencyResolver.Add(new InfoBWTypeDepInfo(DataDictionary));

            // And the LO dependencies
            _dependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            _dependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));

            // And now all missing dependencyinfos from the other subsystems
            _dependencyResolver.Add(new SignalInputDepInfo(DataDictionary)); // applies to all states
            _dependencyResolver.Add(new InputCouplingDepInfo(DataDictionary));
            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            _dependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            _dependencyResolver.Add(new IfGainAutoManDepInfo(ifGainAuto));
            _dependencyResolver.Add(new IfGainStateDepInfo(ifGain, ifGainAuto, totalAttn, internalPreamp, cf, infoBw));

            // RF attenuation dependencies use the preamp superior list, and baseband ones use the
            // electrical attenuation list. Abort-and-restart on attenuation changes is registered
            // for this measurement.
            AttenParamFactory.AddAttenDepInfos(DataDictionary, _dependencyResolver, cf, infoBw, DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Internal Preamp"), prPrRbwLo, prBbRbwLo);
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, _dependencyResolver, infoBw);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, _dependencyResolver, this, true);

            // FE gain dependency infos are added only where the instrument reports FE gain
            // support.
            if (IoUtils.FeGainAvailable())
            {
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, _dependencyResolver, this);
                FeGainStateFactory.AddFeGainDepInfo(DataDictionary, _dependencyResolver);
            }

            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, new LowBandSwitchBypassDepInfo(DataDictionary));

            switch (m_MeasMode)
            {
                case MeasMode.SAMS:
                    _dependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));
                    // External gain differs by mode: SAMS tracks preamp gain, while GMSK and EDGE
                    // track base and mobile station gain. Each registers an abort-and-restart that
                    // depends on the gain infos just added.
                    _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, false, new System.Type[]{typeof(ExtGainPreampDepInfo) }));
                    break;
                case MeasMode.GMSK:
                case MeasMode.EDGE:
                    _dependencyResolver.Add(new ExtGainBtsDepInfo(DataDictionary));
                    _dependencyResolver.Add(new ExtGainMsDepInfo(DataDictionary));
                    _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, true, new System.Type[]{typeof(ExtGainBtsDepInfo), typeof(ExtGainMsDepInfo)}));
                    break;
                default:
                    break;
            }

            switch (m_MeasMode)
            {
                case MeasMode.SAMS:
                default:
                    // The static superior list is copied into a new List before the four types are
                    // appended, so TxpRestartSuperiors itself is not changed. Amplitude correction
                    // and stepped bucket dependencies are added only on this branch. GMSK and EDGE
                    // use the default superiors.
                    var restartSup = new System.Collections.Generic.List<System.Type>(TxPowerRestartDepInfo.TxpRestartSuperiors);
                    restartSup.Add(typeof(RefLevelOffsetDepInfo));
                    restartSup.Add(typeof(RefLevelOffsetStateDepInfo));
                    restartSup.Add(typeof(IfDitheringStateDepInfo));
                    restartSup.Add(typeof(ImageProtectionStateDepInfo));
                    AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);
                    AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(this, DependencyResolver);
                    SteppedBucketDepFactory.AddDeps(DependencyResolver, DataDictionary);
                    _dependencyResolver.Add(new TxPowerRestartDepInfo(this, restartSup.ToArray()));
                    break;
                case MeasMode.GMSK:
                case MeasMode.EDGE:
                    _dependencyResolver.Add(new TxPowerRestartDepInfo(this));
                    break;
            }

            _dependencyResolver.Add(new ThresholdTypeDepInfo(DataDictionary));
            // The threshold level infos and the input buffer info take the mode; the other
            // threshold infos do not.
            _dependencyResolver.Add(new ThresholdLevelDepInfo(DataDictionary, m_MeasMode));
            _dependencyResolver.Add(new AbsAmplitudeThresholdLevelInputBufferDepInfo(DataDictionary, m_MeasMode));
            _dependencyResolver.Add(new RelAmplitudeThresholdLevelInputBufferDepInfo(DataDictionary));
            _dependencyResolver.Add(new AbsAmplitudeThresholdLevelDepInfo(DataDictionary));
            _dependencyResolver.Add(new RelAmplitudeThresholdLevelDepInfo(DataDictionary));
            _dependencyResolver.Add(new CurrentMaxPointDepInfo(DataDictionary));
            switch (m_MeasMode)
            {
                case MeasMode.SAMS:
                    // In GMSK and EDGE the sweep time depends on the in-slot sweep time info,
                    // which is added first.
                    _dependencyResolver.Add(new SweepTimeDepInfo(DataDictionary, m_MeasMode));
                    break;
                case MeasMode.GMSK:
                case MeasMode.EDGE:
                    _dependencyResolver.Add(new SweepTimeInSlotDepInfo(DataDictionary));
                    _dependencyResolver.Add(new SweepTimeDepInfo(DataDictionary, m_MeasMode, new System.Type[] { typeof(SweepTimeInSlotDepInfo) }));
                    break;
                default:
                    break;
            }

            _dependencyResolver.Add(new SampleIntervalDepInfo(DataDictionary));
            _dependencyResolver.Add(new DeltaTimeDepInfo(DataDictionary));
            _dependencyResolver.Add(new XScaleRefLevelRfEnvDepInfo(DataDictionary));
            _dependencyResolver.Add(new XScaleDivRfEnvDepInfo(DataDictionary));
            _dependencyResolver.Add(new XScaleRefPosRfEnvDepInfo(DataDictionary));
            _dependencyResolver.Add(new XAutoScalingRfEnvDepInfo(DataDictionary));
            _dependencyResolver.Add(new YScaleRefLevelRfEnvDepInfo(DataDictionary));
            _dependencyResolver.Add(new YScaleDivRfEnvDepInfo(DataDictionary));
            _dependencyResolver.Add(new YScaleRefPosRfEnvDepInfo(DataDictionary));
            _dependencyResolver.Add(new YAutoScalingRfEnvDepInfo(DataDictionary));
            _dependencyResolver.Add(new DoYAutoScaleDepInfo(DataDictionary));

            switch (m_MeasMode)
            {
                case MeasMode.SAMS:
                    // The reference level offset dependencies are added only in SAMS, and only
                    // when ReferenceLevelOffset exists as a relative amplitude parameter.
                    var refLevOffPar = DataDictionary["ReferenceLevelOffset"] as Keysight.SA.Data.IRelativeAmplitudeParameter;
                    if (refLevOffPar != null)
                    {
                        _dependencyResolver.Add(new RefLevelOffsetDepInfo(DataDictionary, "YRefValue"));
                        _dependencyResolver.Add(new RefLevelOffsetStateDepInfo(DataDictionary));
                    }
                    break;
                case MeasMode.GMSK:
                case MeasMode.EDGE:
                    break;
                default:
                    break;
            }
            _dependencyResolver.Add(new UsedCaptureTimeDepInfo(DataDictionary));
            _dependencyResolver.Add(new UsedHalfCaptureTimeDepInfo(DataDictionary));
            _dependencyResolver.Add(new StartTimeDepInfo(DataDictionary));
            _dependencyResolver.Add(new StopTimeDepInfo(DataDictionary));
            _dependencyResolver.Add(new MeasMethodDepInfo(DataDictionary));
            _dependencyResolver.Add(new FrameLengthDepInfo(DataDictionary));
            _dependencyResolver.Add(new MaxHoldStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new MinHoldStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new MaxHoldTraceDepInfo(DataDictionary));
            _dependencyResolver.Add(new MinHoldTraceDepInfo(DataDictionary));

            switch (m_MeasMode)
            {
                case MeasMode.SAMS:
                    _dependencyResolver.Add(new RadioDeviceDepInfo(DataDictionary));
                    break;
                case MeasMode.GMSK:
                case MeasMode.EDGE:
                    // GMSK and EDGE do not use RadioDeviceDepInfo. They restart on changes to the
                    // GSM radio device info or to any name in the GSM restart list.
                    var restartDeps = new string[] { typeof(GsmRadioDeviceDepInfo).Name,}; 
                    restartDeps = DepInfoUtility.ConcatStringArrays(restartDeps, GsmModeParamFactory.GsmRestartDepInfoNameList);
                    _dependencyResolver.Add(new global::Common.DR.GeneralAbortAndRestartDepInfo(this, restartDeps));
                    break;
                default:
                    _dependencyResolver.Add(new RadioDeviceDepInfo(DataDictionary));
                    break;
            }
            switch (m_MeasMode)
            {
                case MeasMode.SAMS:
                    _dependencyResolver.Add(new RadioStdDepInfo(DataDictionary));
                    _dependencyResolver.Add(new BlueToothPacketTypeDepInfo(DataDictionary));
                    break;
                case MeasMode.GMSK:
                case MeasMode.EDGE:
                    break;
                default:
                    break;
            }
            _dependencyResolver.Add(new BurstWidthUIDepInfo(DataDictionary));
            _dependencyResolver.Add(new BurstWidthAutoDepInfo(DataDictionary));
            switch (m_MeasMode)
            {
                case MeasMode.SAMS:
                    // As with the restart superiors, the static list is copied before the
                    // reference level offset types are appended. Modes other than SAMS, GMSK and
                    // EDGE get no DirtyMarkerDepInfo.
                    var dirtyMarkerSup = new System.Collections.Generic.List<System.Type>(DirtyMarkerDepInfo.TxpDirtyMarkerSuperiors);
                    dirtyMarkerSup.Add(typeof(RefLevelOffsetDepInfo));
                    dirtyMarkerSup.Add(typeof(RefLevelOffsetStateDepInfo));
                    _dependencyResolver.Add(new DirtyMarkerDepInfo(DataDictionary, this, dirtyMarkerSup.ToArray()));
                    break;
                case MeasMode.GMSK:
                case MeasMode.EDGE:
                    _dependencyResolver.Add(new DirtyMarkerDepInfo(DataDictionary, this));
                    break;
                default:
                    break;
            }
            BBIQRangeParamFactory.AddBbiqRangeDepInfos(DataDictionary, _dependencyResolver);
            BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(DataDictionary, _dependencyResolver, this);

            // Empty extension point, called after all infos are added and before Init, so
            // subclasses can change the set before resolution starts.
            AdjustDependencyInfosForChildMeas();

            _dependencyResolver.Init();
        }

        protected virtual void AdjustDependencyInfosForChildMeas()
        {
            // nothing is done here, this is just an extension point for child meas
        }

        #endregion

        #region Initialize MeasMode Specific Param

        /// <summary>
        /// Initializes the meas result serializer.
        /// </summary>
        private void InitializeMeasResultSerializer()
        {
            // These four parameters are handed to the trace serializer as its trace names.
            var xsbTraceNames = new[]
            {
                "Center Frequency",
                "TXP_Used_CaptureTime",
                "TXP_InfoBw",
                "Input Port"
            };

            // Every mode builds the same serializer with the shared SyncRoot, except that EDGE
            // uses the "ETXP" tag instead of "TXP".
            switch (m_MeasMode)
            {
                case MeasMode.SAMS:
                    m_xsb = new TxPowerMeasResultSerializer(
                    SyncRoot,
                    xsbTraceNames,
                    DataDictionary,
                    ParentApplication.ApplicationInfo.ScpiName,
                    "TXP");
                    break;
                case MeasMode.GMSK:
                    m_xsb = new TxPowerMeasResultSerializer(
                    SyncRoot,
                    xsbTraceNames,
                    DataDictionary,
                    ParentApplication.ApplicationInfo.ScpiName,
                    "TXP");
                    break;
                case MeasMode.EDGE:
                    m_xsb = new TxPowerMeasResultSerializer(
                    SyncRoot,
                    xsbTraceNames,
                    DataDictionary,
                    ParentApplication.ApplicationInfo.ScpiName,
                    "ETXP");
                    break;
                default:
                    m_xsb = new TxPowerMeasResultSerializer(
                    SyncRoot,
                    xsbTraceNames,
                    DataDictionary,
                    ParentApplication.ApplicationInfo.ScpiName,
                    "TXP");
                    break;
            }
            
            // The serializer is bound to the results generator and registered as the Trace data
            // serializer.
            m_xsb.Initialize(m_ResultsGenerator);

            DataSerializers.Add(DataContainerType.Trace, m_xsb);
        }

        protected virtual void InitializeStateFactory()
        {
            // The primary read/fetch handler and each alias handler expose five trace indexes, all
            // served by UpdateMeasReadFetchData.
            _measReadFetch = new MeasReadFetch(ScpiName, NUM_OF_MEAS_TRACES, true, UpdateMeasReadFetchData);
            if (ScpiAliasNames != null)
            {
                foreach (string scpiAlias in ScpiAliasNames)
                {
                    m_MeasReadFetchAlias.Add(
                        new MeasReadFetch(scpiAlias, NUM_OF_MEAS_TRACES, true, UpdateMeasReadFetchData));
                }
            }

            // The factory manager is disposed at the end of this block. Objects that later code
            // reads (the diagnostic handlers, the preselector and trigger events, the marker
            // handler) are created inside it, next to their factories.
            using (var factoryManager = new StateFactoryManager(DataDictionary, ScpiExtender))
            {
                factoryManager.Add(new DiagAcqParamFactory(_dataDictionary, ScpiName), true);
                // Kept in a field because InitializeEvents later subscribes to its
                // UpdateDiagAcqData event.
                m_diagDataAcqEventHandlers = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);

                factoryManager.Add(new StateFactoryAverage(_dataDictionary, ScpiName), true);
                AddStateFactoryFrequency(factoryManager);
                factoryManager.Add(new StateFactoryTime(_dataDictionary, this), true);
                factoryManager.Add(new StateFactoryDataAcq(_dataDictionary, ScpiName, m_MeasMode), true);
                factoryManager.Add(new StateFactoryDisplay(_dataDictionary, this), true);
                switch (m_MeasMode)
                {
                    case MeasMode.SAMS:
                        factoryManager.Add(new SharedAmplitudeStateFactory(DataDictionary, null, null, null, null, "YScalePerDiv"), true);
                        break;
                    case MeasMode.GMSK:
                        break;
                    case MeasMode.EDGE:
                        break;
                    default:
                        break;
                }
                factoryManager.Add(new StateFactoryIF(_dataDictionary, this), true);
                factoryManager.Add(new StateFactoryResults(_dataDictionary, this), true);
                factoryManager.Add(new StateFactoryTrace(_dataDictionary), true);
                AddTriggerParamFactory(factoryManager);
                factoryManager.Add(new BBIQRangeParamFactory(DataDictionary, false, ScpiName), true);

                factoryManager.Add(new AttenParamFactory(_dataDictionary), true);
                factoryManager.Add(new FeGainStateFactory(_dataDictionary), true);
                // Once the attenuation and FE gain factories are added, UseMechAttenAuto is forced
                // off as both default and current value. SAMS then applies its own attenuation
                // defaults.
                Keysight.SA.Data.IBooleanParameter param = (Keysight.SA.Data.IBooleanParameter)DataDictionary["UseMechAttenAuto"];
                param.DefaultValue = false;
                param.Value = false;
                switch (m_MeasMode)
                {
                    case MeasMode.SAMS:
                        AttenParamFactory.SetDefaultValuesForSAMS(DataDictionary);
                        break;
                    case MeasMode.GMSK:
                    case MeasMode.EDGE:
                        break;
                    default:
                        break;
                }

                factoryManager.Add(new PreselectorParamStateFactory(DataDictionary), true);
                // Obtained with "as", so this is null when Preselector Adjust is missing or of
                // another type.
                m_preselectorAdjust = DataDictionary["Preselector Adjust"] as Keysight.SA.Data.IFrequencyParameter;
                _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

                factoryManager.Add(new MicrowavePathStateFactory(_dataDictionary), true);

                // Only SAMS gets the local parameter factory and its events, which SwappedIn
                // relies on. GMSK and EDGE instead add GsmModeParamFactory.
                switch (m_MeasMode)
                {
                    case MeasMode.SAMS:
                        factoryManager.Add(new EscMeasLocalParamFactory(this, _dataDictionary), true);
                        _escMeasLocalParamEvents = new EscMeasLocalParamEvents(this, DataDictionary, EventsManager);
                        break;
                    case MeasMode.GMSK:
                        break;
                    case MeasMode.EDGE:
                        break;
                    default:
                        break;
                }

                switch (m_MeasMode)
                {
                    case MeasMode.SAMS:
                        break;
                    case MeasMode.GMSK:
                        factoryManager.Add(new GsmModeParamFactory(this), true);
                        break;
                    case MeasMode.EDGE:
                        factoryManager.Add(new GsmModeParamFactory(this), true);
                        break;
                    default:
                        break;
                }

                // The marker handler is created before its factory and given to it. Initialize
                // runs after the factory is added.
                m_markerDataHandler = new TxpMarkerDataHandler(_dataDictionary);
                factoryManager.Add(new StateFactoryMarker(ScpiName, m_markerDataHandler, DataDictionary), true);
                m_markerDataHandler.Initialize();
            }
        }

        protected virtual void AddStateFactoryFrequency(StateFactoryManager factoryManager)
        {
            // The final flag is true only in SAMS. Subclasses can override this to supply a
            // different frequency factory.
            factoryManager.Add(new StateFactoryFrequency(
                   _dataDictionary, ParentApplication, m_MeasMode, m_MeasMode == MeasMode.SAMS), true);
        }

        protected virtual void AddTriggerParamFactory(StateFactoryManager factoryManager)
        {
            // SAMS and unknown modes use the standard RF burst trigger sources. GMSK and EDGE look
            // up "Protocol FrameAligned Event Available" in the platform database (defaulting to
            // false): when it is present they use FrameEvent with NightJar_FrameSync; otherwise
            // they use WlanSync and PhysLayerConvergenceSync, with WlanSync as the periodic sync
            // source.
            switch (m_MeasMode)
            {
                case MeasMode.SAMS:
                    factoryManager.Add(
                       new TriggerParamFactory(
                               _dataDictionary,
                               ScpiName,
                               true,
                               true,
                               MeasConfig.SupportBBIQ,
                               TriggerUtils.StandardRFBurstTriggerSources),
                               true);
                    break;
                case MeasMode.GMSK:
                case MeasMode.EDGE:
                    BriroDor.Types.TriggerSource[] triggerSource;
                    BriroDor.Types.PeriodTrigSyncSource periTrigSource;
                    var platDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                    var hasFrameEvent = platDatabase.SafeGet("Protocol FrameAligned Event Available", false, true);
                    if (hasFrameEvent)
                    {
                        triggerSource = new BriroDor.Types.TriggerSource[] { BriroDor.Types.TriggerSource.FrameEvent };
                        periTrigSource = BriroDor.Types.PeriodTrigSyncSource.NightJar_FrameSync;
                    }
                    else
                    {
                        triggerSource = new BriroDor.Types.TriggerSource[] { BriroDor.Types.TriggerSource.WlanSync, BriroDor.Types.TriggerSource.PhysLayerConvergenceSync };
                        periTrigSource = BriroDor.Types.PeriodTrigSyncSource.WlanSync;
                    }
                    factoryManager.Add(
                        new TriggerParamFactory(
                                DataDictionary,
                                ScpiName,
                                true,
                                true,
                                MeasConfig.SupportBBIQ,
                                triggerSource,
                                periTrigSource,
                                false,
                                true,
                                false,
                                false),
                                true);
                    break;
                default:
                    factoryManager.Add(
                        new TriggerParamFactory(
                                _dataDictionary,
                                ScpiName,
                                true,
                                true,
                                MeasConfig.SupportBBIQ,
                                TriggerUtils.StandardRFBurstTriggerSources),
                                true);
                    break;
            }

            // Trigger events are created after the trigger factory in every mode. The measurement
            // then reports RFBurstRel and RFWaveformMeasProgress through
            // SetMeasurementSupportsTriggerSource with false.
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, BriroDor.Types.TriggerSource.RFBurstRel, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, BriroDor.Types.TriggerSource.RFWaveformMeasProgress, false);
        }

        /// <summary>
        /// Resets the mac parameters on setup.
        /// </summary>
        private void ResetMacParametersOnSetup()
        {
            // A failure here is logged as an error and swallowed, so OnSetup still goes on to run
            // the setup assistant and set up the engine.
            try
            {
                m_SetupMac.SetMacOnSetup();
            }
            catch (Exception ex)
            {
                BriroDor.SystemInternal.MessageLogger.Instance.Publish("TxPowerMeas.ResetMacParametersOnSetup", EventLogEntryType.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Maps a read/fetch trace index to its data. IQ and the envelope and hold traces return
        /// the current list values from their dictionary parameters, while Response wraps the
        /// generator's ScpiIndex1Results in a new ListValue. Any other index returns null.
        /// </summary>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                case (int)TxpStateDataIndexes.Iq:
                    return ((Keysight.SA.Data.IListParameter)_dataDictionary["TXP_RawIQDataTrace"]).Value;
                case (int)TxpStateDataIndexes.Response:
                    return new ListValue(m_ResultsGenerator.ScpiIndex1Results);
                case (int)TxpStateDataIndexes.RfEnvelope:
                    return _dataDictionary.SafeGet<Keysight.SA.Data.SAListParameter<float>>("TXP_RfEnvelopeTrace").Value;
                case (int)TxpStateDataIndexes.MaxHold:
                    return _dataDictionary.SafeGet<Keysight.SA.Data.SAListParameter<float>>("TXP_MaxHoldTrace").Value;
                case (int)TxpStateDataIndexes.MinHold:
                    return _dataDictionary.SafeGet<Keysight.SA.Data.SAListParameter<float>>("TXP_MinHoldTrace").Value;
            }

            return null;
        }

        /// <summary>Gets the start frequency.</summary>
        /// <returns>Start frequency</returns>
        /// <param name="cf">The cf.</param>
        protected override double GetStartFrequency(double cf)
        {
            // The start frequency is half the info bandwidth below center. For example, cf 1e9
            // with a bandwidth of 2e6 gives 999e6. A missing or mistyped TXP_InfoBw makes ifbw
            // null.
            var ifbw = _dataDictionary["TXP_InfoBw"] as Keysight.SA.Data.IFrequencyParameter;
            return cf - ifbw.Value / 2;
        }

        /// <summary>
        /// The expected number of points is TXP_SweepTime times the sample rate that IFBwUtilities
        /// derives from the engine's actual sample interval. For example, 0.1 with a rate of 20e6
        /// gives 2e6 points, which is over the 1e6 limit. An error is posted, the time is reset to
        /// 999,998 sample intervals, and the engine is set up again.
        /// </summary>
        private void MemoryLimitCheck()
        {
            var dataAcqTime = _dataDictionary.SafeGet<Keysight.SA.Data.ITimeParameter>("TXP_SweepTime");
            var sampInterval = m_MacMeas.Actual_SampleInterval;
            var sampRate = IFBwUtilities.GetSampleRate(sampInterval);
            double acqPoints = dataAcqTime.Value * sampRate;

            if (acqPoints > ACQ_POINTS_MEM_LIMIT)
            {
                m_messageService.PostErrorMsg((System.Enum)ScpiStatusNumber.Sweep_Memory_Overflow, "Memory limit caused Data Acquisition to be truncated");
                var newDataAcqTime = (ACQ_POINTS_MEM_LIMIT - 2) * sampInterval;

                // Reset MAC to smaller acq time
                m_SetupMac.ResetMacAcqTime(newDataAcqTime);
                m_MacMeas.Setup();
            }
        }

        /// <summary>
        /// Runs only when the trigger is RF burst relative. GMSK and EDGE compute the new level
        /// here from the measured maximum plus the relative trigger level. Other modes pass the
        /// maximum to TriggerUtils.AdjustRfBurstRel.
        /// </summary>
        private void UpdateRelRfBurstTrig()
        {
            if (TriggerUtils.IsRfBurstRel(_dataDictionary))
            {
                switch (m_MeasMode)
                {
                    case MeasMode.GMSK:
                    case MeasMode.EDGE:
                        var margin = _dataDictionary.SafeGet<Keysight.SA.Data.IRelativeAmplitudeParameter>("RFBurst Trigger Level Rel").Value;
                        var newTrigadj = m_ResultsGenerator.CurrentMaxPoint.Value + margin;
                        var currentTrigAdj = (double)m_MacMeas.Variables["TriggerLevel"].Value;
                        var deltaTrigAdj = newTrigadj - currentTrigAdj;
                        // Rewrites the level only when the change reaches the margin. For example,
                        // with a maximum of -10, a relative level of -10 and a current level of
                        // -20.2, the delta is 0.2 and nothing is written; with a current level of
                        // -21 the delta is 1 and the level becomes -20.
                        if (Math.Abs(deltaTrigAdj) >= MarginRfBurstRelTriggerInDB)
                        {
                            m_MacMeas.Variables["TriggerLevel"].Value = newTrigadj;
                        }

                        break;
                    default:
                        TriggerUtils.AdjustRfBurstRel(m_MacMeas, _dataDictionary, m_ResultsGenerator.CurrentMaxPoint.Value);
                        break;
                }   
            }
        }

        /// <summary>
        /// The channel filter is available on every path except the WBDIF 510 MHz path, where it
        /// requires TXP_InfoBw of at most 1.275e8. For example, on that path 1e8 returns true and
        /// 1.6e8 returns false.
        /// </summary>
        public static bool IsChannelFilterAvailable(BriroDor.InstInterfaces.IDataDictionary data)
        {
            return !IFPathStateHelpers.IsWBDIF510MHz(data) || data.SafeGet<Keysight.SA.Data.IDoubleParameter>("TXP_InfoBw").Value <= 1.275e8;
        }
        #endregion
    }

}
