/*
 * Drives the frequency-scan measurement's start, stop, pause and resume controls, and the scan,
 * search, final-measure and remeasure sequences that follow a scan. UI actions and SCPI commands
 * lead to DoAbortAndRestart, which aborts whatever is running and starts the chosen ScanSequence.
 * The measurement's done and idle events move each sequence to its next stage. OnEnterIdleState
 * runs peak search with final measurement, or remeasurement, on worker threads and blocks on
 * ManualResetEvents until they finish or are aborted. Shared boolean parameters (scan, FM and
 * remeasure stopped or paused) record the state. InitializeDataObjects must run before any
 * sequence starts, because it fills the parameter fields those paths use.
 */
using Agilent.Physics;
using static BriroDor.MAC.SpuriousEmission;
namespace BriroDor.Measurements.FrequencyScan
{
	using System;
    using System.Collections;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Threading;
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using BriroDor.AppCommon;
    using BriroDor.MAC;
    using BriroDor.Physics;
    using BriroDor.Types;
    using Agilent.TMFramework.InstrumentIO;
    using BriroDor.Utils;
    using Keysight.SA.AppCommon;
    using Keysight.SA.Data;
    using DataObject = Keysight.SA.Data.DataObject;
    using Keysight.SA.Hooks;
    using ScpiNode = Keysight.Ccl.Api.UI.Scpi.ScpiNode;
    using ScpiCommand = Keysight.Ccl.Api.UI.Scpi.ScpiCommand;
    using ScpiQuery = Keysight.Ccl.Api.UI.Scpi.ScpiQuery;
    using ScpiTree = Keysight.Ccl.Api.UI.Scpi.ScpiTree;
    using ScpiParameter = Keysight.Ccl.Api.UI.Scpi.ScpiParameter;
    using ScpiIntParameter = Keysight.Ccl.Api.UI.Scpi.ScpiIntParameter;
    using CommandUIAction = Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction;
    using ScpiStatusNumber = Keysight.Ccl.Api.ScpiStatusNumber;
    using Keysight.SA.InstConfiguration;

    /// <summary>
    /// This class interfaces with a Scan Control Action(ScanStartStopAction, ScanPauseResumeAction, 
    /// ResumeAction, PauseAction, ClearAndStartAction), Frequency Scan Measurement and Data Useful for
    /// activating UI controls. 
    /// </summary>
    [DesignerCategory("")]
    public class SweepControlStateFactory : StateFactoryBase
    {
        public delegate void ImmediateActionDelegate();
        public delegate void ScanControlActionDelegate(bool doPause);
        /// <summary>
        /// Signature bound to DoAbortRestartUI for the start/stop action: abort flag,
        /// clear-signal-list flag, skip-CF-coupling flag, then trace-scan flag, in that order.
        /// </summary>
        public delegate void ScanStartStopActionDelegate(bool doStop, bool clearList, bool ignalCFCoupling, bool traceScanSet);

        /// <summary>
        /// Private lock held for the whole body of SearchAndMeasureTask and RemeasureTask, so the
        /// two worker tasks never touch the signal list at the same time.
        /// </summary>
        private object thisLock = new object();
        /// <summary>
        /// Start/stop, clear-and-start and pause/resume actions; the constructor registers them in
        /// the data dictionary and wires each to its handler.
        /// </summary>
        private ImmediateAction m_startStop;
        private ImmediateAction m_clearAndStart;
        private ImmediateAction m_pauseResume;
        private IBooleanParameter m_isScanPaused;
        /// <summary>
        /// True whenever no scan is running (default true); StartScan clears it, and the done
        /// handler and every abort path set it again.
        /// </summary>
        private IBooleanParameter m_isScanStopped;
        private IBooleanParameter m_isSearchStopped;
        private IBooleanParameter m_isFMPaused;
        /// <summary>
        /// False means a search-and-final-measure is pending or running; OnEnterIdleState starts
        /// SearchAndMeasureTask when this is false and the scan is stopped.
        /// </summary>
        private IBooleanParameter m_isFMStopped;
        /// <summary>
        /// False means a remeasure is pending or running; DoAbortAndRestart clears it for
        /// ScanSequence.Remeasure, and OnEnterIdleState then starts RemeasureTask.
        /// </summary>
        private IBooleanParameter m_isRemeasStopped;
        private IBooleanParameter m_isAmpCorGroupBreak;
        /// <summary>
        /// Set by the HOLD command and cleared on resume or on an aborting restart.
        /// </summary>
        private IBooleanParameter m_isPauseTriggered;
        /// <summary>
        /// Names the sequence in progress; OnExitDoneState branches on it to decide the stage after
        /// a completed scan.
        /// </summary>
        private IEnumParameter m_activeMeasurement;
        private IBooleanParameter m_seqTriggerByClearListStart;
        private IBooleanParameter m_seqTriggerByStart;
        private IBooleanParameter m_measRestartTriggeredByAlign;
        private IBooleanParameter m_scanCont;
        private IBooleanParameter m_bargraphCont;
        private IEnumParameter m_metersRFInput;
        /// <summary>
        /// True only while the correction-group break prompt is shown at scan start.
        /// </summary>
        private IBooleanParameter m_CGBreakAtStartScan;

        private FreqScanMeasurement m_fscanMeas;
        private IDataDictionary m_data;
        /// <summary>
        /// True while SearchAndMeasureTask is live; the abort path checks it before aborting that
        /// thread and clears it so a second abort skips the thread.
        /// </summary>
        private bool m_doSearchMeas;
        /// <summary>
        /// Set by DoScanSearch so that, after the scan, the done handler restarts the measurement
        /// and the idle handler runs DoSearch.
        /// </summary>
        private bool m_doSearch;
        private bool m_doRemeas;
        /// <summary>
        /// Continuous mode saved when a scan-search sequence forces single scanning;
        /// OnExitDoneState restores it when m_isForcedSingle is set.
        /// </summary>
        private bool m_prevContMode;
        private bool m_isForcedSingle;
        private Thread m_searchMeasThread;
        private Thread m_remeasThread;
       
        /// <summary>
        /// Starts signaled; DoPauseResume resets it to pause a final measurement, and
        /// UpdatePeakList waits on it before each peak, so a reset blocks that loop until resume or
        /// abort sets it.
        /// </summary>
        private ManualResetEvent m_suspendEvent;
        /// <summary>
        /// Set when SearchAndMeasureTask finishes or is aborted; OnEnterIdleState blocks on it
        /// after starting the task.
        /// </summary>
        private ManualResetEvent m_waitSearchMeasFinish;
        /// <summary>
        /// Set when RemeasureTask finishes or is aborted; OnEnterIdleState blocks on it after
        /// starting the task.
        /// </summary>
        private ManualResetEvent m_waitRemeasFinish;
        /// <summary>
        /// Set after the post-scan search completes and on abort; reset when a new sequence starts.
        /// </summary>
        private ManualResetEvent m_waitScanSearchFinish;
        private ManualResetEvent m_waitSearchFinish;

        private SetupMacParam m_macParam = SetupMacParam.Instance;

        private ISAResourceManagerFactory factory;
        private ISAResourceManager m_resources;
        private IMessageService m_msgService;
        /// <summary>
        /// Set when UpdatePeakListAndFinalMeas stops early because the list reached 2000 entries;
        /// SearchAndMeasureTask reads it to choose the post-execute call, then clears it.
        /// </summary>
        private bool m_searchAbortAsFull;
        /// <summary>
        /// When true, the correction-group prompt and the clear-list dialog are skipped and the
        /// list is cleared without asking; the search paths reset it after each run.
        /// </summary>
        private bool m_initiatedBySCPI;

        /// <summary>
        /// Parameters from here down are fetched by key in InitializeDataObjects and stay null
        /// until it runs.
        /// </summary>
        private IBooleanParameter m_detectorBarVisible;
        private IBooleanParameter m_detectorBarOn;
        private IParameter m_viewMode;
        private IIntParameter m_avgNumber;
        private IIntParameter m_numberOfScan;
        private IIntParameter m_rangeCounter;
        private IEnumParameter m_rfInput;
        private IEnumParameter m_scanType;
        private IIntParameter m_numberOfSignal;
        private IIntParameter m_selectedSignal;
        private IBooleanParameterArray m_traceSearchState;
        private IEnumParameter m_remeasType;
        private IEnumParameter m_scanSequence;
        private IEnumParameter m_esuBlockDataTrans;
        private IBooleanParameter m_mamWindow;
        private IIntParameter m_numberOfUnsortedSignal;
        private SAListParameter<bool> m_signalListMark;

        /// <summary>
        /// Dialog text used by AgreeToClearSignalList when the found peaks do not fit in the signal
        /// list.
        /// </summary>
        private string message = "WARNING! There is not enough free space in Signal List." +
            "\n\nWould you like to clear the Signal list before adding signals?" +
            "\n\nPress ENTER to continue or ESC to Cancel.\n";

        /// <summary>
        /// Peaks (PSXYPair) found by FindPeakSignals, consumed and cleared by UpdatePeakList or
        /// UpdatePeakListAndFinalMeas.
        /// </summary>
        ArrayList pkList = new ArrayList();

        /// <summary>
        /// Exposes the pause gate that UpdatePeakList waits on; a caller replacing it must leave it
        /// signaled, or the next search blocks.
        /// </summary>
        public ManualResetEvent SuspendEvent
        {
            get { return m_suspendEvent; }
            set { m_suspendEvent = value; }
        }

        public ManualResetEvent SearchMeasEvent
        {
            get { return m_waitSearchMeasFinish; }
            set { m_waitSearchMeasFinish = value; }
        }

        public ManualResetEvent ScanSearchEvent
        {
            get { return m_waitScanSearchFinish; }
            set { m_waitScanSearchFinish = value; }
        }

        public ManualResetEvent SearchEvent
        {
            get { return m_waitSearchFinish; }
            set { m_waitSearchFinish = value; }
        }

        public ManualResetEvent RemeasEvent
        {
            get { return m_waitRemeasFinish; }
            set { m_waitRemeasFinish = value; }
        }

        /// <summary>
        /// Lets callers mark the next run as SCPI-started, so prompts are skipped.
        /// </summary>
        public bool AbortAndRestartBySCPI
        {
            get { return m_initiatedBySCPI; }
            set { m_initiatedBySCPI = value; }
        }

        /// <summary>
        /// Stores the measurement and its data dictionary, creates the completion events,
        /// subscribes to the done and idle state events, registers the three actions, and creates
        /// the owned parameters. The parameter fields fetched by key are filled later by
        /// InitializeDataObjects.
        /// </summary>
        public SweepControlStateFactory(FreqScanMeasurement fscanMeas, ScpiExtender scpiExtender, EventConnectionManager eventsManager)
            : base("SweepControlStateFactory")
        {
            m_data = fscanMeas.DataDictionary;
            m_fscanMeas = fscanMeas;

            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            // Resource manager used for every error and warning text this class posts.
            m_resources = factory.GetResourceManager("EMIReceiver");
            m_msgService = InstrumentServiceProvider.GetService<IMessageService>();
            
            // Created signaled so an unpaused search never blocks; the four completion events
            // start unsignaled.
            m_suspendEvent = new ManualResetEvent(true);
            m_waitSearchMeasFinish = new ManualResetEvent(false);
            m_waitRemeasFinish = new ManualResetEvent(false);
            m_waitScanSearchFinish = new ManualResetEvent(false);
            m_waitSearchFinish = new ManualResetEvent(false);
            // Scan completion and return to idle drive the sequence stages from here on.
            eventsManager.Add(m_fscanMeas, OnExitDoneState, "OnExitDoneState");
            eventsManager.Add(m_fscanMeas, OnEnterIdleState, "OnEnterIdleState");

            m_startStop = new ImmediateAction();
            m_data.Add(NameStrings.AbortRestart, m_startStop); 
            m_startStop.CallbackDelegate = new ScanStartStopActionDelegate(DoAbortRestartUI);
            m_clearAndStart = new ImmediateAction();
            m_data.Add(NameStrings.ClearAndStart, m_clearAndStart);
            m_clearAndStart.CallbackDelegate = new ImmediateActionDelegate(DoClearAndStart);
            m_pauseResume = new ImmediateAction();
            m_data.Add(NameStrings.PauseResume, m_pauseResume);
            m_pauseResume.CallbackDelegate = new ScanControlActionDelegate(DoPauseResume);

            // Creates the state flags before the continuous-mode parameters; nothing here reads
            // the fields filled by InitializeDataObjects.
            CreateDataObjects(eventsManager);
            
            // Continuous-mode setting for scans; DoAbortAndRestart copies it into the
            // measurement's "Continuous Mode" parameter before each sequence.
            m_scanCont = new BooleanParameter();
            m_scanCont.AllowReentrantCalls = false;
            m_scanCont.CustomerVisible = true;
            m_scanCont.DisabledErrorMessage = "";
            m_scanCont.DisplayName = "";
            m_scanCont.FormatProvider = null;
            m_scanCont.FormattedValue = "Off";
            m_scanCont.Key = NameStrings.ScanCont;
            m_scanCont.SaveRecallType = 22;
            m_scanCont.Value = m_scanCont.DefaultValue = true;
            m_scanCont.WrapAround = true;

            // Continuous-mode setting used while only the meters run; StartMeters and DoSearch
            // copy it into the measurement's continuous mode.
            m_bargraphCont = new BooleanParameter();
            m_bargraphCont.AllowReentrantCalls = false;
            m_bargraphCont.CustomerVisible = true;
            m_bargraphCont.DisabledErrorMessage = "";
            m_bargraphCont.DisplayName = "";
            m_bargraphCont.FormatProvider = null;
            m_bargraphCont.FormattedValue = "Off";
            m_bargraphCont.Key = NameStrings.BargraphCont;
            m_bargraphCont.SaveRecallType = 22;
            m_bargraphCont.Value = m_bargraphCont.DefaultValue = true;
            m_bargraphCont.WrapAround = true;
            // Replaces the empty disabled-error text set a few statements earlier with the
            // resource message for a running measurement.
            m_bargraphCont.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");

            
            // Holds the RF input port saved before a scan sequence, so RestoreRFInputPortSetting
            // can put it back.
            m_metersRFInput = new EnumParameter<RfInputPort>(false, null);
            m_metersRFInput.Value = m_metersRFInput.DefaultValue = default(RfInputPort);
            m_metersRFInput.Key = NameStrings.SavedRFInputPort;
            m_metersRFInput.SaveRecallType = 68;

            m_CGBreakAtStartScan = new BooleanParameter();
            m_CGBreakAtStartScan.Key = NameStrings.CorrGroupBreakAtStartScan;
            m_CGBreakAtStartScan.SaveRecallType = 0;
            m_CGBreakAtStartScan.Value = m_CGBreakAtStartScan.DefaultValue = false;
        }

        /// <summary>
        /// Returns true at once for SCPI-started runs. Otherwise it resets the range counter to 0
        /// and, if the first swept range is marked as a correction-group break, stores that range's
        /// correction range number and shows the break prompt. The result of the prompt is
        /// returned, and false stops StartScan.
        /// </summary>
        private bool PromptAmpCorBreakMsgIfNeeded()
        {            
            if(m_initiatedBySCPI)
            {
                return true;
            }
            
            m_rangeCounter.Value = 0;
            IIntParameter ampcorRangeNum = m_data.SafeGet<IIntParameter>("AmpcorGroupRangeNum");
            // Only the first entry of RangeParameterArray is checked; StartScan has already
            // refused an empty array, so index 0 exists here.
            if (((RangeParameters)m_macParam.RangeParameterArray[0]).IsAmpCorGroupBreak)
            {
                // Reads at m_rangeCounter, which was just set to 0, so this is the same first
                // range.
                ampcorRangeNum.Value = ((RangeParameters)m_macParam.RangeParameterArray[m_rangeCounter.Value]).AmpCorRangeNum;
                if (!PromptAmpcorGroupBreakMsg())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Raises the start-of-scan flag only for the duration of the prompt, then clears it
        /// whatever the answer, and returns true when the user agrees.
        /// </summary>
        private bool PromptAmpcorGroupBreakMsg()
        {
            m_CGBreakAtStartScan.Value = true;
            bool agree = AmpcorGroupUtil.PromptBreakMessage(m_data, MessageResource.MsgCorrGroupFreqScanResumeScan, MessageResource.MsgCorrGroupFreqScanStopScan);
            m_CGBreakAtStartScan.Value = false;
            return agree;
        }

        /// <summary>
        /// Adds SCPI nodes: HOLD pauses; INITiate:CONMeas resumes; CALCulate:PEAKsearch and
        /// CALCulate:PSEarch share one command that runs a peak search; INITiate:EMITest runs scan,
        /// search and measure; INITiate:FMEasurement remeasures all signals. The INITiate and
        /// CALCulate nodes are found with FindNode, so they must already exist in the tree.
        /// </summary>
        public void ConnectScpi(Keysight.Ccl.Api.UI.Scpi.ScpiTree tree)
        {
            #region Control Scan commands
            Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction holdAction = new Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction(new ImmediateActionDelegate(DoPause), null, null);
            Keysight.Ccl.Api.UI.Scpi.ScpiCommand holdCommand = new Keysight.Ccl.Api.UI.Scpi.ScpiCommand(new Keysight.Ccl.Api.UI.Scpi.ScpiParameter[] { }, holdAction);
            tree.AddNodeToRoot("HOLD", holdCommand);

            Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction resumeAction = new Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction(new ImmediateActionDelegate(DoResume), null, null);
            Keysight.Ccl.Api.UI.Scpi.ScpiCommand resumeCommand = new Keysight.Ccl.Api.UI.Scpi.ScpiCommand(new Keysight.Ccl.Api.UI.Scpi.ScpiParameter[] { }, resumeAction);
            Keysight.Ccl.Api.UI.Scpi.ScpiNode initiateNode = tree.FindNode("INITiate");          
            initiateNode.AddChild("CONMeas", resumeCommand);

            // The peak-search command object is attached under both PEAKsearch and PSEarch, so
            // both spellings run the same handler.
            Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction searchPeakAction = new Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction(new ImmediateActionDelegate(DoESUBwccPeakSearch), null, null);
            Keysight.Ccl.Api.UI.Scpi.ScpiCommand searchPeakCommand = new Keysight.Ccl.Api.UI.Scpi.ScpiCommand(new Keysight.Ccl.Api.UI.Scpi.ScpiParameter[] { }, searchPeakAction);
            Keysight.Ccl.Api.UI.Scpi.ScpiNode calcNode = tree.FindNode("CALCulate");
            Keysight.Ccl.Api.UI.Scpi.ScpiNode peakSearchNode = calcNode.AddChild("PEAKsearch");
            peakSearchNode.AddChild("[IMMediate]", searchPeakCommand);
            Keysight.Ccl.Api.UI.Scpi.ScpiNode pSearchNode = calcNode.AddChild("PSEarch");
            pSearchNode.AddChild("[IMMediate]", searchPeakCommand);

            Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction emiTestAction = new Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction(new ImmediateActionDelegate(DoESUBwccEMITest), null, null);
            Keysight.Ccl.Api.UI.Scpi.ScpiCommand emiTestCommand = new Keysight.Ccl.Api.UI.Scpi.ScpiCommand(new Keysight.Ccl.Api.UI.Scpi.ScpiParameter[] { }, emiTestAction);
            initiateNode.AddChild("EMITest", emiTestCommand);

            Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction fmeasAction = new Keysight.Ccl.Api.UI.UIAdapters.CommandUIAction(new ImmediateActionDelegate(DoAllSignalsFMeas), null, null);
            Keysight.Ccl.Api.UI.Scpi.ScpiCommand fmeasCommand = new Keysight.Ccl.Api.UI.Scpi.ScpiCommand(new Keysight.Ccl.Api.UI.Scpi.ScpiParameter[] { }, fmeasAction);
            initiateNode.AddChild("FMEasurement", fmeasCommand);
            #endregion
        }

        /// <summary>
        /// Builds the pause, stop and trigger flags with their defaults: stopped flags start true,
        /// paused and trigger flags start false, and the active measurement starts as None.
        /// </summary>
        private void CreateDataObjects(EventConnectionManager eventsManager)
        {
            #region Commands and queries
            m_isScanPaused = new BooleanParameter();
            m_isScanPaused.AllowReentrantCalls = false;
            m_isScanPaused.CustomerVisible = true;
            m_isScanPaused.DisabledErrorMessage = "";
            m_isScanPaused.DisplayName = "";
            m_isScanPaused.FormatProvider = null;
            m_isScanPaused.FormattedValue = "Off";
            m_isScanPaused.Key = NameStrings.IsScanPaused;
            m_isScanPaused.SaveRecallType = 0;
            m_isScanPaused.Value = false;
            m_isScanPaused.WrapAround = true;

            m_isScanStopped = new BooleanParameter();
            m_isScanStopped.AllowReentrantCalls = false;
            m_isScanStopped.CustomerVisible = true;
            m_isScanStopped.DisabledErrorMessage = "";
            m_isScanStopped.DisplayName = "";
            m_isScanStopped.FormatProvider = null;
            m_isScanStopped.FormattedValue = "Off";
            m_isScanStopped.Key = NameStrings.IsScanStopped;
            // Save/recall type 4, unlike the 0 used for the other run-state flags here.
            m_isScanStopped.SaveRecallType = 4;
            m_isScanStopped.Value = m_isScanStopped.DefaultValue = true;
            m_isScanStopped.WrapAround = true;

            m_isSearchStopped = new BooleanParameter();
            m_isSearchStopped.AllowReentrantCalls = false;
            m_isSearchStopped.CustomerVisible = true;
            m_isSearchStopped.DisabledErrorMessage = "";
            m_isSearchStopped.DisplayName = "";
            m_isSearchStopped.FormatProvider = null;
            m_isSearchStopped.FormattedValue = "Off";
            m_isSearchStopped.Key = NameStrings.IsSearchStopped;
            m_isSearchStopped.SaveRecallType = 0;
            m_isSearchStopped.Value = m_isSearchStopped.DefaultValue = true;
            m_isSearchStopped.WrapAround = true;
            
            m_isFMPaused = new BooleanParameter();
            m_isFMPaused.AllowReentrantCalls = false;
            m_isFMPaused.CustomerVisible = true;
            m_isFMPaused.DisabledErrorMessage = "";
            m_isFMPaused.DisplayName = "";
            m_isFMPaused.FormatProvider = null;
            m_isFMPaused.FormattedValue = "Off";
            m_isFMPaused.Key = NameStrings.IsFMPaused;
            m_isFMPaused.SaveRecallType = 0;
            m_isFMPaused.Value = false;
            m_isFMPaused.WrapAround = true;

            m_isFMStopped = new BooleanParameter();
            m_isFMStopped.AllowReentrantCalls = false;
            m_isFMStopped.CustomerVisible = true;
            m_isFMStopped.DisabledErrorMessage = "";
            m_isFMStopped.DisplayName = "";
            m_isFMStopped.FormatProvider = null;
            m_isFMStopped.FormattedValue = "Off";
            m_isFMStopped.Key = NameStrings.IsFMStopped;
            m_isFMStopped.SaveRecallType = 0;
            m_isFMStopped.Value = m_isFMStopped.DefaultValue = true;
            m_isFMStopped.WrapAround = true;

            m_isRemeasStopped = new BooleanParameter();
            m_isRemeasStopped.AllowReentrantCalls = false;
            m_isRemeasStopped.CustomerVisible = true;
            m_isRemeasStopped.DisabledErrorMessage = "";
            m_isRemeasStopped.DisplayName = "";
            m_isRemeasStopped.FormatProvider = null;
            m_isRemeasStopped.FormattedValue = "Off";
            m_isRemeasStopped.Key = NameStrings.IsRemeasStopped;
            m_isRemeasStopped.SaveRecallType = 0;
            m_isRemeasStopped.Value = m_isRemeasStopped.DefaultValue = true;
            m_isRemeasStopped.WrapAround = true;

            m_isPauseTriggered = new BooleanParameter();
            m_isPauseTriggered.AllowReentrantCalls = false;
            m_isPauseTriggered.CustomerVisible = true;
            m_isPauseTriggered.Key = NameStrings.IsPauseTriggered;
            m_isPauseTriggered.SaveRecallType = 0;
            m_isPauseTriggered.Value = m_isPauseTriggered.DefaultValue = false;
            m_isPauseTriggered.WrapAround = true;

            // Enum parameter over CurrMeasurement, starting at None until a sequence sets it.
            m_activeMeasurement = new EnumParameter<CurrMeasurement>(true, null);
            m_activeMeasurement.Key = NameStrings.CurrMeasurement;
            m_activeMeasurement.DefaultValue = CurrMeasurement.None;
            m_activeMeasurement.Value = CurrMeasurement.None;
            
            m_seqTriggerByClearListStart = new BooleanParameter();
            m_seqTriggerByClearListStart.AllowReentrantCalls = false;
            m_seqTriggerByClearListStart.CustomerVisible = true;
            m_seqTriggerByClearListStart.DisabledErrorMessage = "";
            m_seqTriggerByClearListStart.DisplayName = "";
            m_seqTriggerByClearListStart.FormatProvider = null;
            m_seqTriggerByClearListStart.FormattedValue = "Off";
            m_seqTriggerByClearListStart.Key = NameStrings.SeqTriggerByClearListStart;
            m_seqTriggerByClearListStart.SaveRecallType = 0;
            m_seqTriggerByClearListStart.Value = m_seqTriggerByClearListStart.DefaultValue = false;
            m_seqTriggerByClearListStart.WrapAround = true;
            
            m_seqTriggerByStart = new BooleanParameter();
            m_seqTriggerByStart.AllowReentrantCalls = false;
            m_seqTriggerByStart.CustomerVisible = true;
            m_seqTriggerByStart.DisabledErrorMessage = "";
            m_seqTriggerByStart.DisplayName = "";
            m_seqTriggerByStart.FormatProvider = null;
            m_seqTriggerByStart.FormattedValue = "Off";
            m_seqTriggerByStart.Key = NameStrings.SeqTriggerByStart;
            m_seqTriggerByStart.SaveRecallType = 0;
            m_seqTriggerByStart.Value = m_seqTriggerByStart.DefaultValue = false;
            m_seqTriggerByStart.WrapAround = true;

            m_measRestartTriggeredByAlign = new BooleanParameter();
            m_measRestartTriggeredByAlign.Key = NameStrings.MeasRestartTriggeredByAlign;
            m_measRestartTriggeredByAlign.SaveRecallType = 0;
            m_measRestartTriggeredByAlign.Value = m_measRestartTriggeredByAlign.DefaultValue = false;
            #endregion
        }

        /// <summary>
        /// Adds every found peak to the signal list display with the current EMC standard and
        /// antenna-unit setting. Before each peak it waits on the suspend event, so a pause stops
        /// the loop between peaks. The peak list is cleared afterwards.
        /// </summary>
        private void UpdatePeakList()
        {
            foreach (PSXYPair pair in pkList)
            {
                // An infinite wait (-1): only a resume or an abort, both of which set the event,
                // release a paused search.
                m_suspendEvent.WaitOne(-1);

                m_fscanMeas.SignalListDataHandler.UpdateFreqAmpListDisplay(
                    pair.X, pair.Y, pair.WhichTrace, pair.Rbw, pair.Rbwx, m_fscanMeas.ResultTraceHolder.EMCStandard, m_fscanMeas.ResultTraceHolder.UseAntennaUnit);
            }
            pkList.Clear();
        }

        /// <summary>
        /// For each peak: stop if the unsorted list already holds 2000 signals, otherwise unselect
        /// the current signal, add the peak, run the MAM measurement on it and re-sort with the
        /// newest entry selected. On the early stop the flag is set and the method returns before
        /// clearing pkList; the next FindPeakSignals clears it.
        /// </summary>
        private void UpdatePeakListAndFinalMeas()
        {
            foreach (PSXYPair pair in pkList)
            {
                // The 2000 limit is checked against the unsorted count before each addition, so
                // adding starts to fail once 2000 entries exist, even if the earlier space check
                // passed.
                if (m_numberOfUnsortedSignal.Value >= 2000)
                {
                    m_msgService.PostErrorMsg(ScpiStatusNumber.ExecutionError, m_resources.GetMessage("EMIReceiver.SignalListFull"));
                    m_searchAbortAsFull = true;
                    return;
                }
                m_fscanMeas.SignalListDataHandler.UnselectSignalList(m_selectedSignal.Value);

                m_fscanMeas.SignalListDataHandler.UpdateFreqAmpListDisplay(
                    pair.X, pair.Y, pair.WhichTrace, pair.Rbw, pair.Rbwx, m_fscanMeas.ResultTraceHolder.EMCStandard, m_fscanMeas.ResultTraceHolder.UseAntennaUnit);

                m_fscanMeas.MAMarker.ExecuteMAM();

                PerformSorting();

            }

            pkList.Clear();
        }

        /// <summary>
        /// Worker-thread body started from OnEnterIdleState. Under the lock it searches the enabled
        /// traces, decides whether to add peaks, runs the final measurements, restarts the meters
        /// and re-couples CF. Whatever the outcome it clears the SCPI and trigger flags, marks the
        /// search-measure as finished and sets the event the idle handler is waiting on.
        /// </summary>
        private void SearchAndMeasureTask()
        {
            lock (thisLock)
            {
                // With no trace state there is nothing to search, so the error is posted and the
                // meters restart without touching the list.
                if (m_fscanMeas.ResultTraceHolder.TraceState == null)
                {
                    m_msgService.PostErrorMsg(ScpiStatusNumber.ExecutionError, m_resources.GetMessage("EMIReceiver.SearchUnavailable")); 
                    m_isFMStopped.Value = true;

                    StartMeters();
                }
                else
                {
                    FindPeakSignals();

                    bool add = false;

                    // Worked case: 1995 signals plus 10 peaks is 2005, above 2000, so the list is
                    // cleared after consent (or at once for SCPI). 1990 plus 10 fits and the peaks
                    // are added directly. If the user cancels, nothing is added.
                    if (pkList.Count != 0)
                    {
                        if (IsPeakExceedSignalSpace())
                        {
                            if (m_initiatedBySCPI || AgreeToClearSignalList())
                            {
                                m_fscanMeas.SignalListDataHandler.DeleteAll(true);
                                add = true;
                            }
                        }
                        else
                        {
                            add = true;
                        }
                    }

                    if (add)
                    {
                        // Preexecute opens the MAM run; each branch below closes it with a
                        // post-execute call.
                        m_fscanMeas.MAMarker.Preexecute(false);

                        UpdatePeakListAndFinalMeas();

                        // After an early stop for a full list, the post-execute variant without
                        // the message clear is used and the flag is reset for the next run.
                        if (m_searchAbortAsFull)
                        {
                            m_fscanMeas.MAMarker.PostExecuteWithoutClearMsg(false);
                            m_searchAbortAsFull = false;
                        }
                        else
                        {
                            m_fscanMeas.MAMarker.PostExecute(false);
                        }

                        // Both branches end with the FM-stopped flag set and the meters restarted;
                        // only the added-peaks branch also re-couples the selected signal to CF.
                        m_mamWindow.Value = false;


                        m_isFMStopped.Value = true;

                        StartMeters();

                        m_fscanMeas.SignalListDataHandler.CoupleSelectedSignalToCF();
                    }
                    else
                    {
                        m_isFMStopped.Value = true;

                        StartMeters();
                    }
                }

                m_initiatedBySCPI = false;
                m_seqTriggerByStart.Value = false;
                m_seqTriggerByClearListStart.Value = false;
                m_fscanMeas.DisableSkipInitiate();
                m_doSearchMeas = false;
                // Releases OnEnterIdleState, which has been blocked in WaitOne since starting this
                // thread.
                m_waitSearchMeasFinish.Set();
            }
        }

        /// <summary>
        /// Clears pkList, then appends the peaks of each of the TRACE_NUM traces whose search state
        /// is on. An error is posted when no trace gives a peak, including when every trace's
        /// search is off.
        /// </summary>
        private void FindPeakSignals()
        {
            pkList.Clear();

            for (int traceNum = 0; traceNum < FreqScanMeasurement.TRACE_NUM; traceNum++)
            {
                if (m_traceSearchState[traceNum].Value)
                {
                    m_fscanMeas.MarkerDataHandler.ExecuteSearch(pkList, traceNum);
                }
            }

            if (pkList.Count == 0)
            {
                m_msgService.PostErrorMsg(ScpiStatusNumber.ExecutionError, m_resources.GetMessage("EMIReceiver.NoPeakAddedToSignalList"));
            }
        }

        /// <summary>
        /// True when the found peaks plus the current signal count exceed 2000; for example 1990 +
        /// 10 = 2000 fits, while 1990 + 11 does not.
        /// </summary>
        private bool IsPeakExceedSignalSpace()
        {
            //MAX_NUM_SIGNAL
            if (pkList.Count + m_numberOfSignal.Value > 2000)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows a modal OK/Cancel warning; only OK returns true, and Cancel or closing the box
        /// returns false, so nothing is added.
        /// </summary>
        private bool AgreeToClearSignalList()
        {
            DialogResult result = MessageBox.Show(message, "Not enough free space in Signal List", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if(result == DialogResult.OK)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Worker-thread body started from OnEnterIdleState. Under the lock it remeasures the
        /// current, marked or all signals, according to the remeasure type. When a LISN type is
        /// set, it first deletes the extra entries that share a frequency with a base entry. It
        /// then re-sorts, closes the MAM run, restarts the meters, re-couples CF and sets the event
        /// the idle handler waits on.
        /// </summary>
        private void RemeasureTask()
        {
            lock (thisLock)
            {
                // Signal count taken before any deletions; loops below use it as their bound, and
                // some branches refresh it after each remeasure.
                int numberOfSignalOriginal = m_numberOfSignal.Value;
                // Data Array
                SAListParameter<bool> selectMark = m_data.SafeGet<SAListParameter<bool>>("Signal List Mark");
                SAListParameter<double> nFrequency = m_data.SafeGet<SAListParameter<double>>("Signal List NFrequency");
                SAListParameter<int> unsortedSameFreqIndex = m_data.SafeGet<SAListParameter<int>>("Signal List Unsorted Same Freq Index");
                SAListParameter<bool> unsortedSelectMark = m_data.SafeGet<SAListParameter<bool>>("Signal List Unsorted Mark");
                IEnumParameter autoLimitCommon = m_data.SafeGet<IEnumParameter>("LISNType");
                int resignalNumber = numberOfSignalOriginal;
                int measureNumber = 0;
                double refFreq;
                int sameFreqIndex;

                ArrayList refArray = new ArrayList();

                // An empty list ends the task at once with the flags reset and the meters
                // restarted; returning inside the lock releases it.
                if (numberOfSignalOriginal == 0)
                {
                    m_doRemeas = false;
                    m_waitRemeasFinish.Set();
                    m_isRemeasStopped.Value = true;
                    m_seqTriggerByStart.Value = false;
                    m_seqTriggerByClearListStart.Value = false;

                    StartMeters();
                    return;
                }

                m_fscanMeas.MAMarker.Preexecute(false);

                RemeasureType remeasureType = (RemeasureType)m_remeasType.Value;
                switch (remeasureType)
                {
                    // Signal numbers are 1-based, so the arrays are read at selected - 1. A
                    // nonzero same-frequency index is the offset back to the base entry: for
                    // example, selected 5 with index 2 moves the selection to 3. Then every entry
                    // at the reference frequency with a nonzero index is deleted; i-- re-reads the
                    // position that the deletion shifted a later entry into.
                    case RemeasureType.Current:
                        m_fscanMeas.SignalListDataHandler.UnselectSignalList(m_selectedSignal.Value);
                        refFreq = nFrequency.Value[m_selectedSignal.Value - 1];

                        if ((LISNType)autoLimitCommon.Value != LISNType.None)
                        {
                            if (unsortedSameFreqIndex.Value[m_selectedSignal.Value - 1] != 0)
                            {
                                sameFreqIndex = unsortedSameFreqIndex.Value[m_selectedSignal.Value - 1];
                                m_selectedSignal.Value -= sameFreqIndex;
                            }

                            for (int i = 0; i < numberOfSignalOriginal; i++)
                            {
                                sameFreqIndex = unsortedSameFreqIndex.Value[i];
                                if (nFrequency.Value[i] == refFreq && sameFreqIndex != 0)
                                {
                                    m_fscanMeas.SignalListDataHandler.DeleteSelected(i + 1);
                                    i--;
                                }
                            }
                        }

                        m_fscanMeas.MAMarker.ExecuteMAMRemeas();
                        m_fscanMeas.SignalListDataHandler.PerformSortingNotSelect();
                        break;

                    // Collects the frequencies of all marked signals, then deletes each extra
                    // same-frequency entry and marks its base entry instead. For example, an extra
                    // at j = 7 with index 2 marks entry 5. Each marked signal is then remeasured
                    // in turn, and the count is refreshed after each remeasure.
                    case RemeasureType.Marked:
                        m_fscanMeas.SignalListDataHandler.UnselectSignalList(m_selectedSignal.Value);
                        double delRefFreq;

                        if ((LISNType)autoLimitCommon.Value != LISNType.None)
                        {
                            for (int i = 0; i < resignalNumber; i++)
                            {
                                if (selectMark.Value[i] == true)
                                {
                                    refFreq = nFrequency.Value[i];
                                    refArray.Add(refFreq);
                                    measureNumber++;
                                }
                            }

                            for (int i = 0; i < measureNumber; i++)
                            {
                                delRefFreq = (double)refArray[i];
                                for (int j = 0; j < numberOfSignalOriginal; j++)
                                {
                                    sameFreqIndex = unsortedSameFreqIndex.Value[j];
                                    if (nFrequency.Value[j] == delRefFreq && unsortedSameFreqIndex.Value[j] != 0)
                                    {
                                        m_fscanMeas.SignalListDataHandler.DeleteSelected(j + 1);
                                        // The base entry is marked in both the sorted and the
                                        // unsorted mark lists, so the remeasure loop below picks
                                        // it up.
                                        selectMark.Value[j - sameFreqIndex] = true;
                                        unsortedSelectMark.Value[j - sameFreqIndex] = true;
                                        j--;
                                    }
                                }
                            }
                        }

                        for (int i = 0; i < numberOfSignalOriginal; i++)
                        {
                            if (selectMark.Value[i] == true)
                            {
                                m_selectedSignal.Value = i + 1;
                                m_fscanMeas.MAMarker.ExecuteMAMRemeas();
                                numberOfSignalOriginal = m_numberOfSignal.Value;
                                m_fscanMeas.SignalListDataHandler.CopyUnsortedToSortedList();
                            }
                        }
                        m_fscanMeas.SignalListDataHandler.PerformSortingNotSelect();
                        break;

                    // With a LISN type set, the extra same-frequency entries are deleted first,
                    // and then the remaining entries are remeasured. Without one, every entry from
                    // 1 to N is remeasured in place.
                    case RemeasureType.All:
                        m_fscanMeas.SignalListDataHandler.UnselectSignalList(m_selectedSignal.Value);

                        if ((LISNType)autoLimitCommon.Value != LISNType.None)
                        {
                            for (int i = 0; i < numberOfSignalOriginal; i++)
                            {
                                sameFreqIndex = unsortedSameFreqIndex.Value[i];
                                refFreq = nFrequency.Value[i];
                                if (nFrequency.Value[i] == refFreq && sameFreqIndex != 0)
                                {
                                    m_fscanMeas.SignalListDataHandler.DeleteSelected(i + 1);
                                    i--;
                                }
                            }

                            // Number of entries left after the deletions; it fixes how many
                            // remeasures run.
                            int maxMeasure = m_numberOfSignal.Value;
                            for (int i = 0; i < maxMeasure; i++)
                            {
                                if (i == 0)
                                {
                                    m_selectedSignal.Value = 1;
                                }
                                else
                                {
                                    // Selection is computed from the latest count; for example,
                                    // with maxMeasure 3 and a count of 4 after the first
                                    // remeasure, i = 1 selects 4 - 3 + 1 + 1 = 3.
                                    m_selectedSignal.Value = numberOfSignalOriginal - maxMeasure + 1 + i;
                                }

                                m_fscanMeas.MAMarker.ExecuteMAMRemeas();
                                numberOfSignalOriginal = m_numberOfSignal.Value;
                                m_fscanMeas.SignalListDataHandler.CopyUnsortedToSortedList();
                            }
                        }
                        else
                        {
                            for (int i = 0; i < numberOfSignalOriginal; i++)
                            {
                                m_selectedSignal.Value = i + 1;
                                m_fscanMeas.MAMarker.ExecuteMAMRemeas();
                                m_fscanMeas.SignalListDataHandler.CopyUnsortedToSortedList();
                            }
                        }

                        m_fscanMeas.SignalListDataHandler.PerformSortingNotSelect();
                        break;
                }

                // Clears the running flag and releases OnEnterIdleState before the post-execute,
                // meter restart and CF coupling that follow, all still under the lock.
                m_doRemeas = false;
                m_waitRemeasFinish.Set();
                m_seqTriggerByStart.Value = false;
                m_seqTriggerByClearListStart.Value = false;
                m_fscanMeas.MAMarker.PostExecute(false);
                m_mamWindow.Value = false;

                m_isRemeasStopped.Value = true;


                StartMeters();

                m_fscanMeas.SignalListDataHandler.CoupleSelectedSignalToCF();
            }
        }

        /// <summary>
        /// HOLD handler: records that a pause was requested, then pauses the scan or the final
        /// measurement.
        /// </summary>
        private void DoPause()
        {
            m_isPauseTriggered.Value = true;
            DoPauseResume(true);
        }

        /// <summary>
        /// Resume handler: only when CloseBreakMessage returns false is DoPauseResume(false) called
        /// here; the pause-triggered flag is cleared in either case.
        /// </summary>
        private void DoResume()
        {
            bool resume = AmpcorGroupUtil.CloseBreakMessage(m_data, true, true);

            if (!resume)
            {
                DoPauseResume(false);
            }
            m_isPauseTriggered.Value = false;
        }

        /// <summary>
        /// INITiate:FMEasurement selects remeasure-all and restarts; the SCPI flag is not set by
        /// this path.
        /// </summary>
        private void DoAllSignalsFMeas()
        {
            m_scanSequence.Value = ScanSequence.Remeasure;
            m_remeasType.Value = RemeasureType.All;

            DoAbortAndRestart(false);
        }

        /// <summary>
        /// INITiate:EMITest selects scan, search and measure, with the SCPI flag set so prompts are
        /// skipped.
        /// </summary>
        private void DoESUBwccEMITest()
        {
            m_scanSequence.Value = ScanSequence.SSMeasure;
            m_initiatedBySCPI = true;

            DoAbortAndRestart(false);
        }

        /// <summary>
        /// SCPI peak search: selects search-only with the SCPI flag set, so a full list is cleared
        /// without a dialog.
        /// </summary>
        private void DoESUBwccPeakSearch()
        {
            m_scanSequence.Value = ScanSequence.SearchOnly;
            m_initiatedBySCPI = true;

            DoAbortAndRestart(false);
        }

        /// <summary>
        /// Three independent checks run on each idle entry, in order: pending search-measure,
        /// pending post-scan search, pending remeasure. Each worker runs on its own thread, but
        /// this handler blocks until its completion event is set by the task or by an abort, so the
        /// idle transition waits for it.
        /// </summary>
        private void OnEnterIdleState(object sender, EventArgs e)
        {

            // Set up either by OnExitDoneState after a scan-search-measure scan or by
            // DoSearchMeasure; the scan must be stopped as well.
            if (!m_isFMStopped.Value && m_isScanStopped.Value)
            {
                m_doSearchMeas = true;
                m_searchMeasThread = new Thread(new ThreadStart(SearchAndMeasureTask));
                m_waitSearchMeasFinish.Reset();
                m_searchMeasThread.Start();
                m_waitSearchMeasFinish.WaitOne();

                m_isFMPaused.Value = false;

                // Sets the suspend gate in case the task ended while paused, so a later search
                // does not block.
                m_suspendEvent.Set();

                m_seqTriggerByStart.Value = false;
                m_seqTriggerByClearListStart.Value = false;

                m_viewMode.Value = ViewMode.Swept;
            }

            // Runs DoSearch synchronously on this thread, then restarts the meters and releases
            // any waiter on the scan-search event.
            if (m_doSearch && m_isScanStopped.Value)
            {
                DoSearch();
                m_fscanMeas.SkipInitialization = false;
                m_doSearch = false;

                StartMeters();
                m_waitScanSearchFinish.Set();
            }

            // RemeasureTask runs on a new thread, and the handler waits on the remeasure event
            // until it finishes or is aborted.
            if (!m_isRemeasStopped.Value)
            {
                m_doRemeas = true;
                m_waitRemeasFinish.Reset();
                m_remeasThread = new Thread(new ThreadStart(RemeasureTask));
                m_remeasThread.Start();
                m_waitRemeasFinish.WaitOne();
                m_isFMPaused.Value = false;
            }

        }

        /// <summary>
        /// Coordinates restarting and retuning and initiating any continuous meters(Peak or Average).
        /// </summary>
        private void StartMeters()
        {
            if (m_detectorBarOn.Value)
            {
                m_detectorBarVisible.Value = true;
            }

            lock (DataObject.SyncRoot)
            {
                m_msgService.ClearStatusBit(StatusOperation.Measuring);
                m_viewMode.Value = ViewMode.Swept;
                m_fscanMeas.ContinuousMode.Value = m_bargraphCont.Value;
                m_avgNumber.Value = 1;

                m_fscanMeas.SignalInitiateMeas();
                m_fscanMeas.DisableSkipInitiate();
            }
        }


        /// <summary>
        /// Builds the swept range parameters, then refuses to start when no range is on or the
        /// correction-group prompt is declined. A refusal leaves the scan stopped, clears the
        /// active measurement and restarts the meters. Otherwise it switches to the measured view
        /// and initiates the scan, but only if none is already running.
        /// </summary>
        private void StartScan()
        {
            m_macParam.SetupMacSweptParameters();
            if (m_macParam.RangeParameterArray.Count == 0)
            {
                m_msgService.PostErrorMsg(ScpiStatusNumber.ExecutionError, m_resources.GetMessage("EMIReceiver.AllRangesOff"));
            }

            // The empty-range test comes first, so with no ranges the prompt is never shown.
            if (m_macParam.RangeParameterArray.Count == 0 || !PromptAmpCorBreakMsgIfNeeded())
            {
                m_isScanStopped.Value = true;
                m_activeMeasurement.Value = CurrMeasurement.None;
                StartMeters();
                return;
            }

            if (m_isScanStopped.Value)
            {

                m_viewMode.Value = ViewMode.Measured;
                m_isScanStopped.Value = false;
                m_fscanMeas.DisableSkipInitiate();
                m_fscanMeas.SignalInitiateMeas();
            }
        }

        /// <summary>
        /// Ignored in swept view, where only the meters run. Otherwise it acts only when the
        /// average counter has reached the average number, so for example with AverageNumber 3 a
        /// counter of 2 is skipped and 3 triggers the next stage.
        /// </summary>
        private void OnExitDoneState(object sender, EventArgs e)
        {
            if ((ViewMode)m_viewMode.Value == ViewMode.Swept)
            {
                return;
            }
          
            if (m_fscanMeas.AverageNumber.Value == m_fscanMeas.AverageCounter.Value)
            {
                // Scan-search-measure: marks the scan stopped, restores the forced-off continuous
                // mode, flags the final measurement as pending and restarts. The next idle entry
                // then runs SearchAndMeasureTask.
                if ((CurrMeasurement)m_activeMeasurement.Value == CurrMeasurement.ScanSearchMeasure)
                {
                    m_isScanStopped.Value = true;
                    if (m_isForcedSingle)
                    {
                        m_fscanMeas.ContinuousMode.Value = m_prevContMode;
                        m_isForcedSingle = false;
                    }

                    m_isFMStopped.Value = false;

                    m_fscanMeas.AbortAndRestart(false);
                    RestoreRFInputPortSetting();

                }
                else if ((CurrMeasurement)m_activeMeasurement.Value  == CurrMeasurement.ScanSearch)
                {
                    m_isScanStopped.Value = true;
                    if (m_isForcedSingle)
                    {
                        m_fscanMeas.ContinuousMode.Value = m_prevContMode;
                        m_isForcedSingle = false;
                    }

                    if (m_doSearch)
                    {
                        m_fscanMeas.AbortAndRestart(false);
                        RestoreRFInputPortSetting();
                    }
                }
                else if ((CurrMeasurement)m_activeMeasurement.Value == CurrMeasurement.ScanOnly && !m_fscanMeas.ContinuousMode.Value)
                {
                    m_fscanMeas.SkipInitialization = false;
                    RestoreRFInputPortSetting();
                    m_isScanStopped.Value = true;

                    StartMeters();
                    m_fscanMeas.SingleScanCompleted = true;

                    m_seqTriggerByClearListStart.Value = false;
                    m_esuBlockDataTrans.Value = ESUBwccBlockDataTrans.Never;
                }
            }
        }

        /// <summary>
        /// Fetches the shared parameters by key; every sequence, abort and meter path reads these
        /// fields, so this must run before any of them.
        /// </summary>
        public void InitializeDataObjects()
        {
            m_detectorBarVisible = m_data.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarVisible);
            m_detectorBarOn = m_data.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarOn);
            m_viewMode = m_data.SafeGet<IEnumParameter>(NameStrings.ViewMode);
            m_scanType = m_data.SafeGet<IEnumParameter>(NameStrings.ScanType);
            m_avgNumber = m_data.SafeGet<IIntParameter>("Average Number");
            m_numberOfScan = m_data.SafeGet<IIntParameter>(NameStrings.NumberOfScans);
            m_rangeCounter = m_data.SafeGet<IIntParameter>(NameStrings.RangeCounter);
            m_numberOfSignal = m_data.SafeGet<IIntParameter>("Signal List Number Of Signal");
            m_selectedSignal = m_data.SafeGet<IIntParameter>("Selected Signal");
            m_traceSearchState = m_data.SafeGet<IBooleanParameterArray>(NameStrings.TraceSearchStateArray);
            m_remeasType = m_data.SafeGet<IEnumParameter>(NameStrings.RemeasureType);
            m_scanSequence = m_data.SafeGet<IEnumParameter>(NameStrings.ScanSequence);
            m_esuBlockDataTrans = m_data.SafeGet<IEnumParameter>(NameStrings.ESUBlockDataTrans);
            m_mamWindow = m_data.SafeGet<IBooleanParameter>("MAMWindow");
            m_numberOfUnsortedSignal = m_data.SafeGet<IIntParameter>("Signal List Number Of Unsorted Signals");
            m_signalListMark = m_data.SafeGet<SAListParameter<bool>>("Signal List Mark");
            m_rfInput = m_data.SafeGet<IEnumParameter>("RF Input Port");
            m_isAmpCorGroupBreak = m_data.SafeGet<IBooleanParameter>("IsAmpcorGroupBreak");
        }

        /// <summary>
        /// Pauses or resumes the running scan or the running final measurement.
        /// </summary>
        /// <param name="doPause"></param>
        public void DoPauseResume(bool doPause)
        {
            if (!m_isScanStopped.Value)
            {
                if (doPause)
                {
                    m_isScanPaused.Value = true;
                }
                else
                {
                    m_isScanPaused.Value = false;
                }
            }
            else if (!m_isFMStopped.Value || !m_isRemeasStopped.Value)
            {
                if (doPause)
                {
                    m_isFMPaused.Value = true;
                    m_suspendEvent.Reset();
                }
                else
                {
                    m_isFMPaused.Value = false;
                    m_suspendEvent.Set();
                }
            }
        }

        /// <summary>
        /// Stops everything without restarting the meters: clears the active measurement, clears
        /// any pause, aborts and joins a live search-measure or remeasure thread, marks the scan
        /// stopped and aborts the measurement. When callFromCont is true the measurement is
        /// restarted instead of only aborted. skipAbort leaves the engine and measurement aborts
        /// out.
        /// </summary>
        public void DoAbortWithoutStartDetector(bool callFromCont, bool skipAbort = false)
        {
            m_activeMeasurement.Value = CurrMeasurement.None;

            // FPGA state is read before the thread shutdown, and the value read here decides the
            // monitor-spectrum engine abort later.
            bool isTimeDomainScanFpgaIsLoaded = FpgaUtil.TimeDomainScanFpgaIsLoaded;

            // Pause state is cleared first; setting the suspend gate lets a worker blocked between
            // peaks run on to the abort.
            if (m_isScanPaused.Value)
            {
                m_isScanPaused.Value = false;
                m_fscanMeas.Resume();
            }
            if (m_isFMPaused.Value)
            {
                m_isFMPaused.Value = false;
                m_suspendEvent.Set();
            }

            // The running flag is cleared before the thread is touched, so a repeated abort skips
            // this block.
            if (m_searchMeasThread != null && m_doSearchMeas)
            {
                m_doSearchMeas = false;
                if (m_searchMeasThread.ThreadState != ThreadState.Aborted)
                {
                    // Entries added so far are sorted before the thread is aborted and the MAM
                    // engine stopped.
                    PerformSorting();

                    m_seqTriggerByStart.Value = false; 
                    m_seqTriggerByClearListStart.Value = false;

                    m_searchMeasThread.Abort();

                    m_searchMeasThread.Join();
                    m_fscanMeas.MAMEngine.Abort();
                    m_fscanMeas.MAMarker.PostExecute(false);

                    m_mamWindow.Value = false;

                    // Releases OnEnterIdleState, which may still be waiting on this event.
                    m_waitSearchMeasFinish.Set();
                }
            }

            if (m_remeasThread != null && m_doRemeas)
            {
                m_doRemeas = false;
                if (m_remeasThread.ThreadState != ThreadState.Aborted)
                {
                    m_fscanMeas.SignalListDataHandler.PerformSortingNotSelect();

                    m_seqTriggerByStart.Value = false; 
                    m_seqTriggerByClearListStart.Value = false;

                    m_remeasThread.Abort();

                    m_remeasThread.Join();
                    m_fscanMeas.MAMEngine.Abort();
                    m_fscanMeas.MAMarker.PostExecute(false);

                    m_mamWindow.Value = false;

                    m_waitRemeasFinish.Set();
                }
            }


            m_isScanStopped.Value = true;

            // The non-short-circuit & evaluates both operands; the engine abort runs only when the
            // time-domain scan FPGA was loaded and aborts are not skipped.
            if (!skipAbort & isTimeDomainScanFpgaIsLoaded)
            {
                m_fscanMeas.MonSpecEngine.Abort();
            }

            if (callFromCont)
            {
                m_fscanMeas.AbortAndRestart(false);
            }
            else
            {
                if (!skipAbort)
                {
                    m_fscanMeas.SkipInitiate();
                    m_fscanMeas.Abort();
                    m_fscanMeas.WaitAbortDone();
                } 
            } 
        }

        /// <summary>
        /// Refused with a settings-conflict error in remeasure mode or while a scan or final
        /// measurement runs. Otherwise it clears the signal list and restarts through
        /// DoAbortRestartUI with doAbort false.
        /// </summary>
        public void DoClearAndStart()
        {
            if ((ScanSequence)m_scanSequence.Value == ScanSequence.Remeasure)
            {
                m_msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, m_resources.GetMessage("EMIReceiver.ClearListStartUnavailable"));
                return;
            }

            if (!m_isScanStopped.Value || !m_isFMStopped.Value)
            {
                m_msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
                return;
            }
            DoAbortRestartUI(false, true, false, false);
        }

        /// <summary>
        /// Aborts the running sequence without restarting the meters.
        /// </summary>
        public void DoAbortWithDirtyMarker()
        {
            DoAbortWithoutStartDetector(false);
        }

        /// <summary>
        /// Aborts the running sequence and restarts the meters, or restarts the selected scan sequence.
        /// The signal list is cleared first when requested.
        /// </summary>
        /// <param name="doAbort"></param>
        /// <param name="clearAllSignal"></param>
        /// <param name="ignoreCFCouple"></param>
        /// <param name="traceScanSet"></param>
        public void DoAbortRestartUI(bool doAbort, bool clearAllSignal, bool ignoreCFCouple, bool traceScanSet)
        {
            if (clearAllSignal)
            {
                // DeleteAll(false) here, where the search paths use DeleteAll(true) when clearing
                // a full list.
                m_fscanMeas.SignalListDataHandler.DeleteAll(false);
            }

            if (doAbort)
            {
                m_initiatedBySCPI = false;
                m_esuBlockDataTrans.Value = ESUBwccBlockDataTrans.Never;
                if (traceScanSet)
                {
                    m_fscanMeas.TriggerNmrReadySum = true;
                    m_fscanMeas.TraceScanDone.Set(); //unlocks the trace scan window.
                }
                else
                {
                    m_fscanMeas.TraceScanDone.Reset();
                }

                m_msgService.ClearStatusBit(StatusOperation.NmrReadySum);

                m_fscanMeas.DataLength = 0;
                m_fscanMeas.StartIndex = 0;
                m_fscanMeas.LatestNewDataLength = 0;

                m_seqTriggerByStart.Value = false;
                m_seqTriggerByClearListStart.Value = false;

                // Captured before the stopped flags are forced true below, so it still shows
                // whether a scan was running at the time of the abort.
                bool breakGroup = (m_isScanStopped.Value == false);

                // All four completion events are set so any thread blocked in WaitOne is released
                // before the abort.
                m_waitScanSearchFinish.Set();
                m_waitSearchFinish.Set();

                m_waitSearchMeasFinish.Set();
                m_waitRemeasFinish.Set();

                m_isFMStopped.Value = true;
                m_isScanStopped.Value = true;
                m_isRemeasStopped.Value = true;
                m_isAmpCorGroupBreak.Value = false;
                m_doSearch = false;
                m_isPauseTriggered.Value = false;
  
                DoAbort();

                // After the abort the trace-scan event is reset again, so the earlier Set only
                // releases waiters during the abort itself.
                if (traceScanSet)
                {
                    m_fscanMeas.TraceScanDone.Reset();
                }

                m_fscanMeas.SkipInitialization = false; 
                m_msgService.ClearStatusBit(StatusOperation.Paused);

                StartMeters();

                // Only couple when abort in Ready state and not notify sequenced correction off/ANTUNIT changed. 
                if (!ignoreCFCouple && !breakGroup)
                {
                    m_fscanMeas.SignalListDataHandler.CoupleSelectedSignalToCF();
                }
            }
            else
            {
                DoAbortAndRestart(false); 
            }
        }

        // The one flag is the first one, the abort that also resets the traces; no signal list clear, CF coupling kept, no trace scan.
        public void DoAbortRestartUI(bool doTracesReset)
        {
            DoAbortRestartUI(doTracesReset, false, false, false);
        }

        /// <summary>
        /// Aborts the running sequence and restores the saved RF input port.
        /// </summary>
        public void DoAbort()
        {
            DoAbortWithoutStartDetector(false);
            RestoreRFInputPortSetting();
        }

        /// <summary>
        /// Applies the settings common to every sequence: scan continuous mode, average count from
        /// the number of scans, cleared data counters and reset completion events. It then sets the
        /// Measuring status and starts the stage chosen by ScanSequence. Scan-based sequences save
        /// the RF port and abort first. Remeasure validates the list and leaves the work to the
        /// idle handler.
        /// </summary>
        public void DoAbortAndRestart(bool callFromCont)
        {
            //Common settings for all the measurements.
            m_mamWindow.Value = false;
            m_fscanMeas.SingleScanCompleted = false;
            m_fscanMeas.DataLength = 0;
            m_fscanMeas.StartIndex = 0;
            m_fscanMeas.LatestNewDataLength = 0;
            m_fscanMeas.SkipInitialization = false;
            m_data.SafeGet<IBooleanParameter>("Continuous Mode").Value = m_scanCont.Value;
            m_avgNumber.Value = m_numberOfScan.Value;

            // Events are reset so that waiters block until the new run sets them.
            m_waitSearchMeasFinish.Reset();
            m_waitRemeasFinish.Reset();
            m_waitScanSearchFinish.Reset();
            m_waitSearchFinish.Reset();
    
            // Set here and cleared by StartMeters or by the early returns of the remeasure checks.
            m_msgService.SetStatusBit(StatusOperation.Measuring); 


            switch ((ScanSequence)m_scanSequence.Value)
            {
                case ScanSequence.ScanOnly:

                    // The RF port is saved only when starting from a stopped scan.
                    if (m_isScanStopped.Value)
                    {
                        SaveRFInputPortSetting();
                    }

                    DoAbortWithoutStartDetector(callFromCont);
                    m_detectorBarVisible.Value = false;
                    m_fscanMeas.ResetWaitMeasExit();

                    DoScan();

                    break;

                // Search-only runs at once on the calling thread, with no abort and no scan.
                case ScanSequence.SearchOnly:
                    DoSearch();

                    break;

                case ScanSequence.SSMeasure:

                    if (m_isScanStopped.Value && m_isFMStopped.Value)
                    {
                        SaveRFInputPortSetting();
                    }

                    DoAbortWithoutStartDetector(false);
                    m_detectorBarVisible.Value = false;
                    m_fscanMeas.ResetWaitMeasExit();

                    DoScanSearchMeasure();
                    break;

                case ScanSequence.SSearch:

                    if (m_isScanStopped.Value && m_isFMStopped.Value)
                    {
                        SaveRFInputPortSetting();
                    }

                    DoAbortWithoutStartDetector(false);
                    m_detectorBarVisible.Value = false;
                    m_fscanMeas.ResetWaitMeasExit();
                    DoScanSearch();
                    break;

                case ScanSequence.SMeasure:

                    // DoSearchMeasure marks the final measurement pending before the abort, so the
                    // abort's return to idle lets OnEnterIdleState start SearchAndMeasureTask.
                    m_detectorBarVisible.Value = false;
                    m_viewMode.Value = ViewMode.Measured;
                    DoSearchMeasure();
                    DoAbortWithoutStartDetector(false);
                    m_fscanMeas.ResetWaitMeasExit();

                    break;

                case ScanSequence.Remeasure:
                    // An empty list, or a Marked remeasure with no marked signal, posts an error,
                    // clears the Measuring status and starts nothing.
                    if (m_numberOfSignal.Value == 0)
                    {
                        m_msgService.ClearStatusBit(StatusOperation.Measuring);
                        m_msgService.PostErrorMsg(ScpiStatusNumber.ExecutionError, m_resources.GetMessage("EMIReceiver.SignalListEmpty"));
                        return;
                    }
                    if ((RemeasureType)m_remeasType.Value == RemeasureType.Marked)
                    {
                        int count = 0;
                        for (int i = 0; i < m_numberOfSignal.Value; i++)
                        {
                            if (m_signalListMark.Value[i])
                            {
                                count += 1;
                            }
                        }

                        if (count == 0)
                        {
                            m_msgService.ClearStatusBit(StatusOperation.Measuring);
                            m_msgService.PostErrorMsg(ScpiStatusNumber.ExecutionError, m_resources.GetMessage("EMIReceiver.NoMarkedSignal"));
                            return;
                        }
                    }
                    m_detectorBarVisible.Value = false;

                    // Marks the remeasure pending before aborting; the following idle entry starts
                    // RemeasureTask.
                    m_isRemeasStopped.Value = false;
                    m_activeMeasurement.Value = CurrMeasurement.RemeasureCurrent;
                    m_viewMode.Value = ViewMode.Measured;
                    DoAbortWithoutStartDetector(false);
                    m_fscanMeas.ResetWaitMeasExit();


                    break;
            }
        }

        /// <summary>
        /// Marks the scan as the active measurement and starts it.
        /// </summary>
        public void DoScan()
        {
            m_activeMeasurement.Value = CurrMeasurement.ScanOnly;
            StartScan();
        }

        /// <summary>
        /// Runs a peak search without final measurement on the calling thread. It adds the peaks
        /// when they fit, or after consent, to clear a full list, then re-sorts. It restarts
        /// continuous measuring with the bargraph setting and average 1, resets the SCPI and
        /// trigger flags and signals the search event. When there is no trace state it posts an
        /// error and restarts the meters instead.
        /// </summary>
        public void DoSearch()
        {
            if (m_fscanMeas.ResultTraceHolder.TraceState == null)
            {
                m_msgService.PostErrorMsg(ScpiStatusNumber.ExecutionError, m_resources.GetMessage("EMIReceiver.SearchUnavailable"));
                m_isFMStopped.Value = true;

                StartMeters();
                return;
            }

            m_activeMeasurement.Value = CurrMeasurement.SearchOnly;

            m_isScanStopped.Value = true;
            m_isSearchStopped.Value = false;

            FindPeakSignals();

            bool add = false;

            // Same fit test as in SearchAndMeasureTask: for example, 1995 signals plus 10 peaks
            // exceeds 2000 and requires clearing first.
            if (pkList.Count != 0)
            {
                if (IsPeakExceedSignalSpace())
                {
                    if (m_initiatedBySCPI || AgreeToClearSignalList())
                    {
                        m_fscanMeas.SignalListDataHandler.DeleteAll(true);
                        add = true;
                    }
                }
                else
                {
                    add = true;
                }
            }

            if (add)
            {
                m_fscanMeas.SignalListDataHandler.UnselectSignalList(m_selectedSignal.Value);
                UpdatePeakList();
                PerformSorting();
            }

            
            // The active measurement is cleared and the measurement re-initiated here, the same
            // way for added and skipped peaks.
            m_activeMeasurement.Value = CurrMeasurement.None;
            m_fscanMeas.ContinuousMode.Value = m_bargraphCont.Value;
            m_avgNumber.Value = 1;
            m_fscanMeas.SignalInitiateMeas();
            m_fscanMeas.DisableSkipInitiate();
            m_initiatedBySCPI = false;
            m_isSearchStopped.Value = true;

            m_waitSearchFinish.Set();

            m_seqTriggerByStart.Value = false;
            m_seqTriggerByClearListStart.Value = false;
        }

        /// <summary>
        /// Only marks the final measurement pending; the search and measure start from
        /// OnEnterIdleState.
        /// </summary>
        public void DoSearchMeasure()
        {
            m_activeMeasurement.Value = CurrMeasurement.SearchMeasure;
            m_isFMStopped.Value = false;
        }

        /// <summary>
        /// Forces single scanning and saves the previous mode for OnExitDoneState to restore. It
        /// starts the scan, then sets m_doSearch so the search follows the completed scan.
        /// </summary>
        public void DoScanSearch()
        {
            m_activeMeasurement.Value = CurrMeasurement.ScanSearch;
            m_isForcedSingle = true; // Forcing Single for Scan and Search
            m_prevContMode = m_fscanMeas.ContinuousMode.Value;
            m_fscanMeas.ContinuousMode.Value = false;
            StartScan();
            m_doSearch = true;
        }

        /// <summary>
        /// Same forced-single setup as DoScanSearch; the done handler then flags the final
        /// measurement and restarts, which leads to SearchAndMeasureTask.
        /// </summary>
        public void DoScanSearchMeasure()
        {
            m_activeMeasurement.Value = CurrMeasurement.ScanSearchMeasure;
            m_isForcedSingle = true; // Forcing Single for Scan and Search
            m_prevContMode = m_fscanMeas.ContinuousMode.Value;
            m_fscanMeas.ContinuousMode.Value = false;

            StartScan();
        }

        /// <summary>
        /// Selects the newest unsorted entry and sorts without changing the selection; for example,
        /// with 12 unsorted signals index 11 is marked. An empty list returns without sorting.
        /// </summary>
        public void PerformSorting()
        {
            IBooleanParameterArray unsortedSelectMark = m_data.SafeGet<IBooleanParameterArray>("Signal List Unsorted Select");
            if (m_numberOfUnsortedSignal.Value == 0)
            {
                return;
            }
            unsortedSelectMark[m_numberOfUnsortedSignal.Value - 1].Value = true;
            m_fscanMeas.SignalListDataHandler.PerformSortingNotSelect();
        }

        /// <summary>
        /// Saves the current RF input port and arms the one-shot restore.
        /// </summary>
        public void SaveRFInputPortSetting()
        {
            m_metersRFInput.Value = (RfInputPort)m_rfInput.Value;
			isRFInputPortChanged = true;
        }

		/// <summary>
		/// Pairs a save with one restore; RestoreRFInputPortSetting does nothing unless a save
		/// happened since the last restore.
		/// </summary>
		bool isRFInputPortChanged = false;

        /// <summary>
        /// Writes the saved port back and disarms the flag. When the port parameter is disabled, it
        /// is enabled just for the write and then disabled again, so its enabled state is left as
        /// it was.
        /// </summary>
        public void RestoreRFInputPortSetting()
        {
			if(!isRFInputPortChanged)
            {
                return;
            }

			if (!m_rfInput.Enabled)
			{
				m_rfInput.Enabled = true;
				m_rfInput.Value = m_metersRFInput.Value;
				m_rfInput.Enabled = false;
			}
			else
			{
	            m_rfInput.Value = m_metersRFInput.Value;
			}

			isRFInputPortChanged = false;
        }
    }
}
