/*
 * Runs a list sweep by driving a ListSweepEngine and turning its events into measurement
 * state-machine signals and operation status bits. Setup copies data dictionary settings into the
 * engine through LSEngineAdapter, acquisition runs the engine, and abort stops it. A point flagged
 * for bus trigger ends the current run, and the next setup keeps the engine as configured. Results
 * come out through READ/FETCH index 1 and a POWer:RESult query under [:SENSe]:LIST.
 * PrepareResources and ReleaseResources pair up the InputTrackingCf limit subscriptions and the
 * harmonic-table checkbox state.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

using Agilent.Ccl;
using Agilent.Physics;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;

using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.SmiTools;
using Keysight.SA.InstConfInterfaces;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements
{
    public class ListSweepMeasurement : MeasurementBase
    {
        /// <summary>
        /// Sets and clears the WaitingForTrigger status bit from the engine's trigger events.
        /// </summary>
        private IMessageService m_messageService;
        /// <summary>
        /// Shared with the dependency resolver, so it must exist before the parameter groups and
        /// dependencies are built.
        /// </summary>
        private object m_stateLock;

        private ListParamGroup m_paramGroup;
        private ScpiListParamGroup m_scpiParamGroup;
        private RSParamGroup m_rsParamGroup;

        private ListSweepEngine m_engine;
        private LSEngineAdapter m_adapter;
        private Hashtable m_platform;
        private ScpiTree m_tree;
        private ListPreselectorCenter m_preselectorCenter;

        /// <summary>
        /// True after a completed point whose bus-trigger flag is set. While true and the list
        /// length is unchanged, OnSetup skips adapter and engine setup. Abort clears it, as does
        /// any completed point without the flag.
        /// </summary>
        private bool m_busTriggerNow;

        public ListSweepMeasurement(PhysicsRequestFactory phys, Hashtable platData,
                                    IApplication parentApp, IMessageService msgService, IMeasConfig measConfig)
            : base("LIST", parentApp, measConfig) // Turning off name to enable SPAAO
        {
            // Data Collection handled by engine and this class manually.
            SkipDataCollect = true;

            // Build base properties.
            Initialize();

            // Override the unique ones.
            DisplayName = "List Sweep";
            ScpiName = "LIST";
            HelpContext = 21000;

            // Build the header.
            _viewAdapter.InitializeDisplayTitle("List Sweep", MeasurementViewAdapter.DisplayTitleScpi.Default);

            // Normal trace is the only one supported.
            ViewAdapter.Add("Normal", new IntParameter {Key = "Normal", MinValue = 1, MaxValue = 1, DefaultValue = 1, Value=1,
                                                       SaveRecallType = default(ParameterSaveRecallType)});

            m_messageService = msgService;
            m_platform = platData;
            // The engine takes the array manager observer, and all four event handlers are
            // attached before any setup runs.
            m_engine = new ListSweepEngine(phys, platData, ArrayManagerObserver);
            m_engine.Completed += OnPointComplete;
            m_engine.ListCompleted += OnEngineComplete;
            m_engine.Triggered += OnPointTriggered;
            m_engine.WaitForTrigger += OnPointTriggerArmed;

            // Create dataset.
            m_stateLock = new object();
            // Assigned before CreateParameterGroups, CreateDependencies and Init, which run in
            // that order.
            _dependencyResolver.StateLock = m_stateLock;
            CreateParameterGroups();
            CreateDependencies();
            _dependencyResolver.Init();

            // Connect source.
            m_adapter = new LSEngineAdapter(m_engine, m_paramGroup, platData);

            // Only implement in non-continuous mode.
            _measSM.ContinuousMode = false;
            // the SPAAO command should not interrupt the current iteration of data acquisition. List sweep must wait for the abort to be done at the next INIT.
            _measSM.SignalAbortEntryWhenIdle = true;
        }

        /// <summary>
        /// The engine is disposed only on the disposing path, but the reference is cleared on both
        /// paths.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Cleaup handled elsewhere.
            if (disposing && (m_engine != null))
            {
                m_engine.Dispose();
            }
            m_engine = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// The SCPI and RS groups both wrap m_paramGroup, so it is created first. Only m_paramGroup
        /// and m_rsParamGroup go through InitGroup; the SCPI group is attached later in AddRawScpi.
        /// </summary>
        private void CreateParameterGroups()
        {
            // Read/Fetch
            _measReadFetch = new MeasReadFetch("LIST", 1, false, UpdateMeasReadFetchData);

            // Create query pairs.
            m_paramGroup = new ListParamGroup(this);
            InitGroup(m_paramGroup);
            m_scpiParamGroup = new ScpiListParamGroup(m_paramGroup, m_platform);
            m_rsParamGroup = new RSParamGroup(m_paramGroup, DataDictionary, this);
            InitGroup(m_rsParamGroup);
        }

        private void InitGroup( DataGroup group )
        {
            // Collects the group's parameters into this measurement before connecting SCPI and
            // recall.
            DataCollector.Collect(group, this, false, ScpiExtender);
            group.ConnectScpi(ScpiExtender);
            group.ConnectRecall();
        }

        private void CreateDependencies()
        {
            object[] args = { _dataDictionary };
            // Builds dependency rules by reflection over this assembly, limited to the ListSweep
            // namespace, with the data dictionary as the argument.
            DependencyBuilder.BuildDependencies(_dependencyResolver, Assembly.GetExecutingAssembly(), args, "BriroDor.Measurements.ListSweep", null);
        }

        /// <summary>
        /// READ and RESult both use index 1; READ starts a new measurement, while RESult only
        /// fetches.
        /// </summary>
        public ListValue OnListPowerRead()
        {
            return ReadCommand(1);
        }
        private ListValue OnListPowerResult()
        {
            return FetchCommand(1);
        }

        public void AddRawScpi(ScpiTree theTree)
        {
            // Other trees.
            m_tree = theTree;
            // Finds or creates [:SENSe], then LIST beneath it. The RS group adds its commands
            // before POWer is created under LIST.
            var root = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "[:SENSe]");
            root = ApplicationBase.FindOrCreateScpiNode(root, "LIST");
            if (m_rsParamGroup != null) m_rsParamGroup.AddScpi(theTree);

            // :LIST
            root = ApplicationBase.FindOrCreateScpiNode(root, "POWer");
            // Creates [:SENSe]:LIST:POWer:RESult, which returns the same data as FETCH index 1.
            ScpiNode child = ScpiListQuery.CreateScpiNode("RESult", OnListPowerResult);
            root.AddChild(child);

            // Enable
            if (m_scpiParamGroup != null)
            {
                // The tree saved in m_tree is reused whenever the frequency limits change later.
                m_scpiParamGroup.AddScpi(theTree);
                // Update the tracking generator coerce limit to the Min and Max freq.  This will not track
                // Max and Min freq outside of the sweep.
                m_scpiParamGroup.UpdateFreqLimits(m_tree, _dataDictionary.SafeGet<IFrequencyParameter>("InputTrackingCf"));
            }
        }

        public void OnFreqLimitsChanged(object sender, EventArgs e)
        {
            // Depends on m_tree and m_scpiParamGroup having been set by AddRawScpi.
            m_scpiParamGroup.UpdateFreqLimits(m_tree, _dataDictionary.SafeGet<IFrequencyParameter>("InputTrackingCf"));
        }

        public void HandleMeasSwitch( IDataDictionary data )
        {
            // Stops measurement.
            ContinuousMode.Value = false;

            // Update adapter.
            m_adapter.UpdateZeroLengthVal(data);

            // Update preselector center adjust range
            if (m_preselectorCenter == null)
            {
                // Created only on the first call, so the engine's preselector event is attached
                // only once.
                m_preselectorCenter = new ListPreselectorCenter(this, data);
                m_engine.ListRunPreselectorCenter += DoPreselectorCenter;
            }
        }

        #region Abstract method overrides
        protected override void OnSetup()
        {
            // Simulation mode is a debug only mode..
            if (m_paramGroup.SimulationMode.Value)
            {
                m_engine.Inputs.DataSourceType = SweepSpec.DataSourceType.FileFreqResp;
                m_engine.Inputs.SimulationType = SweepSpec.SimulationType.SweepData;
            }
            else
            {
                m_engine.Inputs.DataSourceType = SweepSpec.DataSourceType.Instrument;
            }

            // Special handling for triggers
            if( !m_busTriggerNow || (m_engine.ListLength != m_paramGroup.ListSequence.Value.Length) )
            {
                m_adapter.SetUpParam(DataDictionary);
                m_engine.Setup();
            }
        }

        protected override void OnAcquisition()
        {
            m_engine.Execute();
        }


        protected override void OnAbort( MeasStateMachine.MeasState lastState )
        {
            m_engine.Abort();
            // Clears the flag so the next OnSetup reconfigures the engine in full.
            m_busTriggerNow = false;
        }

        protected override void OnProcessResults()
        {
            // The engine does all processing.
        }
        #endregion

        #region Post engine complete process steps
        private void OnEngineComplete( object sender, EventArgs e )
        {
            SignalMeasControlEv(MeasControlEv.RunMeasCompleted);
        }
        #endregion

        #region Post point complete process steps
        private void OnPointComplete( object sender, EventArgs e )
        {
            // CurrentIndex minus one is used as the index of the point just completed; a
            // CurrentIndex of zero or less clears the flag without checking.
            if( m_engine.CurrentIndex <= 0 )
            {
                m_busTriggerNow = false;
                return;
            }
            int index = m_engine.CurrentIndex - 1;
            // With CurrentIndex 3, this reads BusTrigger[2].
            if( m_engine.BusTrigger[index] )
            {
                m_busTriggerNow = true;
                // Signals completion in the middle of the list, so the run ends at this point.
                SignalMeasControlEv(MeasControlEv.RunMeasCompleted);        // shuts off the point trigger
            }
            else
            {
                m_busTriggerNow = false;
            }
        }
        #endregion

        #region Post arm trigger process steps
        private void OnPointTriggerArmed( object sender, EventArgs e )
        {
            // Set when the engine arms for a trigger and cleared in OnPointTriggered.
            m_messageService.SetStatusBit(StatusOperation.WaitingForTrigger);
        }
        #endregion

        #region Post trigger process steps
        private void OnPointTriggered( object sender, EventArgs e )
        {
            m_messageService.ClearStatusBit(StatusOperation.WaitingForTrigger);
        }

        #endregion

        public override void PrepareResources()
        {
            base.PrepareResources();
            // Pushes the current limits once, then subscribes so later changes to max, min or
            // default are pushed too.
            OnFreqLimitsChanged(this, EventArgs.Empty);
            IFrequencyParameter cf = _dataDictionary.SafeGet<IFrequencyParameter>("InputTrackingCf");
            cf.MaxValueChanged += OnFreqLimitsChanged;
            cf.MinValueChanged += OnFreqLimitsChanged;
            cf.DefaultValueChanged += OnFreqLimitsChanged;

            IBooleanParameter editHarmonicTable = _dataDictionary.SafeGet<IBooleanParameter>("EditHarmonicTableCheckBoxAvailable");
            // Disabled while this measurement holds resources, and enabled again in
            // ReleaseResources.
            editHarmonicTable.Value = false;
        }

        public override void ReleaseResources()
        {
            // Removes the same three handlers that PrepareResources added.
            IFrequencyParameter cf = _dataDictionary.SafeGet<IFrequencyParameter>("InputTrackingCf");
            cf.MaxValueChanged -= OnFreqLimitsChanged;
            cf.MinValueChanged -= OnFreqLimitsChanged;
            cf.DefaultValueChanged -= OnFreqLimitsChanged;
            base.ReleaseResources();

            IBooleanParameter editHarmonicTable = _dataDictionary.SafeGet<IBooleanParameter>("EditHarmonicTableCheckBoxAvailable");
            editHarmonicTable.Value = true;
        }

        #region Measurement Debug Helper functions...
        private ListValue UpdateMeasReadFetchData(int index)
        {
            // Only index 1 has data; any other index returns null.
            if (index == 1)
            {
                return new ListValue(m_engine.Result);
            }
            else
                return null;
        }
        #endregion

        #region Preselector Center implements
        protected void DoPreselectorCenter(object sender, EventArgs e)
        {
            // Event args of other types are ignored.
            var args = e as ListSweepEngine.ListPreselectorCenterEventArgs;
            if (args != null)
            {
                // m_preselectorCenter is created in HandleMeasSwitch before this handler is
                // attached. The center frequency is set, centering runs, and the resulting offset
                // goes to the adapter, in that order.
                m_preselectorCenter.SetCenterFrequency(args.CenterFrequency);
                m_preselectorCenter.DoPreselectorCenter();
                m_adapter.SetPreselectorCenterAdjustOffset(m_preselectorCenter.AdjustmentOffsetFrequency);
            }
        }
        #endregion
    }
}
