/*
 * Builds and drives a step-list measurement engine reached through COM. It assembles the step list
 * in three parts: a front-end chain built from the hardware channel layout, steps read from a .mes
 * list picked by the demod type or by a plugin, and per-trace and data-register steps. It runs the
 * engine through initialize, update, run, pause and abort. Traces bind to named step outputs, and
 * the name list is rebuilt from step display names after loads and updates. Most public entry
 * points take a lock object that the owner can share. The _isForceInitialize and _isForceUpdate
 * flags carry failed or interrupted engine work over to the next Run or UpdateMeas.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.PlatformInterface;
using BriroDor.SystemInternal;
using BriroDor.Types;
using BriroDor.Vsa;
using BriroDor.VsaInternal;
using Agilent.SAPhysics.Interfaces1;
using System;
using IMultiVector = TallalorVsaDataLib.IMultiVector;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

using AgtVsaDataLib;
using AgtVsaStepsLib;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using AgtVsaDisplayLib;
using BriroDor.InternalSource;

namespace BriroDor.Measurements.VSA
{
    /// <summary>
    /// Needs _meas and _measState to be non-null before any load, update or run, because those
    /// paths use them without checks. Only Stop checks _meas for null.
    /// </summary>
    public class Measurement : VsaMeasInterfaceBase, IDisposable
    {
        /// <summary>
        /// Separates per-output names inside a step's DisplayName, and a name's position in the
        /// split is the output index. For example, "Raw_Main_Time1|Raw_Main_Time2" names outputs 0
        /// and 1, while "|Correction1" names only output 1.
        /// </summary>
        private const string STR_NAME_DELIM = "|";
        const string StateFile = "default.set";
        /// <summary>
        /// Used when the ConfigDemod value matches none of the switch cases in MeasFile and no
        /// plugin list is given.
        /// </summary>
        const string MeasFileNone = "Spectrum.mes";
        const string MeasFileAnalog = "AnalogDemod.mes";
        const string MeasFileDigital = "Demod.mes";
        /// <summary>
        /// 3Gpp and Cdma2000 map to the same file name, so switching between those two demod types
        /// leaves _measFile equal to MeasFile and does not rebuild the step list by itself.
        /// </summary>
        const string MeasFile3Gpp = "Demod3G.mes";
        const string MeasFileCdma2000 = "Demod3G.mes";
        const string MeasFileOFDM = "DemodOFDM.mes";
        const string MeasFileOFDM11n = "DemodOFDM11n.mes";
        const string MeasFileDSSS = "DemodDSSS.mes";
        const string MeasFile1xEVDO = "Demod1xEVDO.mes";
        const string MeasFileTDSCDMA = "DemodTDSCDMA.mes";
        const string MeasFileWMAN = "DemodWMAN.mes";
        const string MeasFileSAM = "DemodSAM.mes";
        const string MeasFileOFDMA = "DemodWMANOFDMA.mes";
        const string MeasFileTEDS = "DemodTEDS.mes";
        const string MeasFileMBOFDM = "DemodMBOFDM.mes";
        const string MeasFileLTE = "DemodLTE.mes";
        const string MeasFileIDEN = "DemodIDEN.mes";
        const string MeasFileMotoTalk = "DemodMotoTalk.mes";
        /// <summary>
        /// ReleaseResources passes this name as a temp file, so LoadMeasurement records it as
        /// _measFile without calling AddMeasListFromFile. The next normal load then sees a
        /// different name and reloads the real list.
        /// </summary>
        const string MeasFileForReleaseResources = "ReleaseResources.mes";

        /// <summary>
        /// Compared against the low 16 bits of the engine's error code in
        /// _measEngine_MeasEngineError. End of recording ends the handler without raising
        /// OnMeasEngineError, and the other two replace the description with fixed text.
        /// </summary>
        const int SCODE_END_RECORDING = 0x2710;
        const int SCODE_RECORDING_TOO_SHORT = 0x2711;
        const int SCODE_EMPTY_RECORDING = 0x2712;

        public StatusBit Warning_WaitingForTrigger;

        /// <summary>
        /// MeasMessage lowercases and trims the engine text before comparing, so this constant must
        /// stay lowercase and unpadded to match.
        /// </summary>
        private const string MeasMsg_WaitForTrigger = "waiting for trigger";
        private const string MeasMsg_MeasurementRunning = "measurement running";
        private const string MeasMsg_MeasurementPaused = "measurement paused";
        private const string MeasMsg_PlaybackMeasurement = "playback measurement";
        private const string MeasMsg_SingleSweepPaused = "single sweep - paused";

        /// <summary>
        /// Static, so one value is shared by every instance and is passed to the owner's
        /// MeasurementFile lookup.
        /// </summary>
        public static int MeasChannelCount = 1;
        static bool _doRegisterMessageCatalog = true;

        /// <summary>
        /// The owner supplies hardware, traces, data registers, message service, data dictionary
        /// and the boot, recall and current-measurement flags that gate engine calls.
        /// </summary>
        VsaMeasurementBase _app;
        // Recording support
        Recording _rec;

        #region ---------- agt52_meas engine ----------

        VsaMeas _measEngine;
        IMeas _meas;
        IState _measState;
        /// <summary>
        /// When LoadMeasurementFirstSteps creates a new first step, the old one moves to
        /// _stepFirstMeasold. It is force-released only in FreeFirstStep, which LoadMeasurement
        /// calls after EngineInitialize succeeds.
        /// </summary>
        IMeasStep _stepFirstMeas, _stepFirstMeasold;
        MeasStatus _measOpStatus;
        /// <summary>
        /// The positive mask handler acts on masked bits that are now set, and the negative handler
        /// acts on masked bits that are now clear.
        /// </summary>
        MeasEventMask _statMaskPos, _statMaskNeg;
        MeasMessageList _measMessages;
        DataDictionaryAdapter _measDict;
        int _handleDspDll, _handleBebopDll;

        private const string DspDll = "VsaDsp.dll";
        private const string BebopDll = "VsaBebopDLL.dll";

        /// <summary>
        /// Written only through IsRunningState, apart from Exit, which sets it directly and does
        /// not touch the Measuring status bit.
        /// </summary>
        bool _isRunning; // instead of using measState.MeasRunning
        /// <summary>
        /// Name of the last list given to LoadMeasurement. It is compared with MeasFile to decide
        /// whether the step list must be rebuilt.
        /// </summary>
        string _measFile;

        public bool IsPlayback;

        /// <summary>
        /// OnRunning reports the engine running or paused callbacks. OnTestPassFail gets false when
        /// the test bit rises and true when it clears. OnWaitTriggerChanged reports entering and
        /// leaving the wait-for-trigger message.
        /// </summary>
        internal delegate void MessageEventHandler(string sMessage);
        internal event MessageEventHandler OnMessage;
        internal delegate void RunningEventHandler(bool isRunning);
        internal event RunningEventHandler OnRunning;
        internal delegate void TestEventHandler(bool testPassed);
        internal event TestEventHandler OnTestPassFail;
        internal delegate void WaitTriggerHandler(bool waiting);
        internal event WaitTriggerHandler OnWaitTriggerChanged;
        internal delegate void MeasEngineErrorHandler(string sMessage);
        internal event MeasEngineErrorHandler OnMeasEngineError;

        /// <summary>
        /// GetSummaryTrace calls this for summary strings that Double.TryParse rejects. Returning
        /// false hands the string on to the pass/fail keyword mapping.
        /// </summary>
        public delegate bool ParseStringResultToDoubleDelegate(string stringResult, out double doubleResult);
        #endregion

        #region ---------- UI public & internal ----------

        public string Name;

        /// <summary>
        /// The constructor replaces this with the caller's object when one is given, so several
        /// objects can serialize on one lock. Monitor locks are reentrant, so nested locked calls
        /// on one thread, such as SetTraceDataNameAndRestart calling SetTraceDataName, do not
        /// block.
        /// </summary>
        protected object _ctrlSync = new object();

        public Measurement(VsaMeasurementBase app, BriroDor.InstInterfaces.IDataDictionary dataDictionary, object ctrlSync)
            : base(app.ScpiName)
        {
            _app = app;
            // A null ctrlSync keeps the private lock created by the field initializer.
            _ctrlSync = ctrlSync ?? _ctrlSync;
            _measDict = new DataDictionaryAdapter(dataDictionary, app);
            _rec = new Recording(app);
        }

        // Stops listening to the data registers and lets go of the engine objects.
        public void Exit()
        {
            // Only drops references. The engine objects are not passed to ComUtil here. Afterwards
            // Stop returns early because _meas is null.
            lock (_ctrlSync)
            {
                if (_app != null && _app.DataRegisters != null)
                    _app.DataRegisters.OnChange -= DataRegisters_OnChange;
                _stepFirstMeas = null;
                _stepFirstMeasold = null;
                _measState = null;
                _meas = null;
                _measEngine = null;
                _isRunning = false;
            }
        }

        void SnapLoopCount()
        {
            // Records the engine loop counter after each update or run. In continuous averaging,
            // WaitForMeasDone reports done once _meas.LoopCount differs from this snapshot.
            if (_meas != null)
                _measLoopCount = _meas.LoopCount;
        }

        public DataDictionaryAdapter MeasDictionary
        {
            get { return _measDict; }
        }

        /// <summary>
        /// Use this property to access recording members.
        /// </summary>
        public Recording Recording
        {
            get { return _rec; }
        }

        /// <summary>
        /// _isUpdating is true only while an engine initialize, update or file load is in progress.
        /// _isForceRestart is set through IsForceRestart and cleared by SetRestartMeas or
        /// InitializeMeas. _traceInitialized makes only the first parameterless LoadMeasurement
        /// reset traces to their defaults.
        /// </summary>
        bool _isUpdating;
        bool _isForceUpdate;
        bool _isForceInitialize;
        bool _isForceRestart;
        bool _traceInitialized;


        public bool IsForceRestart { set { _isForceRestart = value; } }
        public bool IsUpdating { get { return _isUpdating; } }

        /// <summary>
        /// A sorted list of external result names from every step except the data-register step.
        /// Duplicates are not removed, and DataNames hands out this same array.
        /// </summary>
        internal string[] _dataNames;

        public string[] DataNames
        {
            get { return _dataNames; }
        }

        /// <summary>
        /// Holds the lowercased, trimmed form of the last engine message. MeasMessage uses it to
        /// detect leaving the wait-for-trigger state.
        /// </summary>
        private string _lastMeasMessage;

        /// <summary>
        /// Holds the signal-track value between RestoreBeforeUpdate and RestoreAfterUpdate. It
        /// starts false, so calling RestoreAfterUpdate alone writes false.
        /// </summary>
        bool _rclSignalTrack;

        /// <summary>
        /// measurement file to use now
        /// </summary>
        string MeasFile
        {
            // A non-empty plugin path always wins. Otherwise the short "ConfigDemod" item, which
            // defaults to 0, selects a file. For example, LTE yields "DemodLTE.mes" and any
            // unlisted value yields "Spectrum.mes". This reads _measState, so that must exist.
            get
            {
                //Hook into measurement plugins
                string pluginMeasListPath = _app.MeasurementFile(MeasChannelCount);
                // An empty string means there is no plugin list. The result is dereferenced here,
                // so the owner must not return null.
                if (pluginMeasListPath.Length > 0)
                    return pluginMeasListPath;

                ConfigDemodType ctype = (ConfigDemodType)(short)_measState.get_ShrtItem("ConfigDemod", (short)0);
                switch (ctype)
                {
                    case ConfigDemodType.Analog: return MeasFileAnalog;
                    case ConfigDemodType.Digital: return MeasFileDigital;
                    case ConfigDemodType.ThreeGpp: return MeasFile3Gpp;
                    case ConfigDemodType.Cdma2000: return MeasFileCdma2000;
                    case ConfigDemodType.OFDM: return MeasFileOFDM;
                    case ConfigDemodType.OFDM11n: return MeasFileOFDM11n;
                    case ConfigDemodType.DSSS: return MeasFileDSSS;
                    case ConfigDemodType.OnexEVDO: return MeasFile1xEVDO;
                    case ConfigDemodType.TDSCDMA: return MeasFileTDSCDMA;
                    case ConfigDemodType.WMAN: return MeasFileWMAN;
                    case ConfigDemodType.SAM: return MeasFileSAM;
                    case ConfigDemodType.OFDMA: return MeasFileOFDMA;
                    case ConfigDemodType.TEDS: return MeasFileTEDS;
                    case ConfigDemodType.MBOFDM: return MeasFileMBOFDM;
                    case ConfigDemodType.LTE: return MeasFileLTE;
                    case ConfigDemodType.iDEN: return MeasFileIDEN;

                    case ConfigDemodType.MOTOTALK: return MeasFileMotoTalk;

                    default: return MeasFileNone;
                }
            }
        }

        public bool IsLoadFileChanged
        {
            get
            {
                // Re-evaluates MeasFile on every read, so a changed demod type or plugin path
                // shows up here before the next LoadMeasurement applies it.
                return _measFile != MeasFile;
            }
        }
        #endregion

        internal static object CreateComObject(string progID)
        {
            // The object is created inside a ComUtil.Context scope. An unregistered ProgID throws
            // here. Callers cast with "as IMeasStep", so an object lacking that interface becomes
            // null and fails on the next property set.
            using (ComUtil.Context helper = new ComUtil.Context())
            {
                Type type = Type.GetTypeFromProgID(progID);
                if (type == null)
                    throw new Exception("Could not get type for ProgID " + progID);

                // Create the COM object
                object comObject = Activator.CreateInstance(type);
                return comObject;
            }
        }

        /// <summary>
        /// Builds the front-end chain. channelCombining is a flat list: the logical count, then for
        /// each logical channel an operation, a physical count and that many physical ids. For
        /// example, {1,0,1,0} is one logical channel with operation value 0 and one physical
        /// channel with id 0. When that operation is not InPhaseQuad, GetData's output 0 is named
        /// "Raw_Main_Time1".
        /// </summary>
        void LoadMeasurementFirstSteps(System.Collections.IList channelList, System.Collections.IList channelCombining, int logicalCountNeededByMeas, FirstStepResults resultsToInclude)
        {
            // Returns before creating anything, so the current first step and step list stay as
            // they are.
            if (channelList == null || channelCombining == null)
                return;

            if ((channelList.Count < 0) || (channelCombining.Count < 0))
                return;

            // Create the measurement's first step
            _stepFirstMeasold = _stepFirstMeas;
            _stepFirstMeas = CreateComObject("AgtVsa.FirstMeasStep") as IMeasStep;
            _stepFirstMeas.Name = "FirstMeas";
            _stepFirstMeas.MeasSection = MeasSectionType.kMeasMainPath;
            // The one-argument overload clears input 0 before adding the step.
            AddMeasStep(_stepFirstMeas);

            // Add Average Count Step
            IMeasStep stepAvgCount = CreateComObject("AgtVsa.AvgCountStep") as IMeasStep;
            stepAvgCount.Name = "AvgCount";
            stepAvgCount.MeasSection = MeasSectionType.kMeasMainPath;
            // AvgCount, GetData and the resample steps all take output 0 of the first step. The
            // calls pass false so that AddMeasStep keeps this wiring.
            stepAvgCount.set_InputItem(0, _stepFirstMeas.get_OutputItem(0));
            AddMeasStep(stepAvgCount, false);

            // Add the GetData Step
            IMeasStep stepGetData = CreateComObject("AgtVsa.TimeInStep") as IMeasStep;
            stepGetData.MeasSection = MeasSectionType.kMeasMainPath;
            stepGetData.Name = "GetData";

            // Holds one name slot per entry in channelList, indexed by physical id, so every id in
            // channelCombining must be below channelList.Count. Slots left empty give unnamed
            // outputs, which RefreshDataNames skips.
            List<string> displayRawData = new List<string>(channelList.Count);
            for (int i = 0; i < channelList.Count; i++)
                displayRawData.Add("");

            int iter = 0;
            int logicalCount = (int)channelCombining[iter++];
            string displayName = "Raw_Main_Time";
            // Also bounded by logicalCountNeededByMeas, which is 1 from LoadMeasurement, so only
            // the first logical channel's records are read. With InPhaseQuad and ids 0 and 1, the
            // names become "Raw_Main_Time_I1" and "Raw_Main_Time_Q1".
            for (int logicalIndex = 1; logicalIndex <= logicalCount && logicalIndex <= logicalCountNeededByMeas; logicalIndex++)
            {
                LogicalChannelOperation logicalOperation = (LogicalChannelOperation)channelCombining[iter++];
                int physicalCount = (int)channelCombining[iter++];
                for (int physicalIndex = 0; physicalIndex < physicalCount; physicalIndex++)
                {
                    int physicalId = (int)channelCombining[iter++];
                    if (logicalOperation == LogicalChannelOperation.InPhaseQuad)
                    {
                        if (physicalIndex == 0)
                            displayRawData[physicalId] = displayName + "_I" + logicalIndex.ToString();
                        else
                            displayRawData[physicalId] = displayName + "_Q" + logicalIndex.ToString();
                    }
                    else
                        displayRawData[physicalId] = displayName + logicalIndex.ToString();
                }
            }
            // The joined string must keep the output order of GetData, because DataStepForName
            // maps a name's split position back to the output index.
            string measChannelRawData = String.Join(STR_NAME_DELIM, displayRawData);
            stepGetData.DisplayName = measChannelRawData;

            stepGetData.set_InputItem(0, _stepFirstMeas.get_OutputItem(0));
            AddMeasStep(stepGetData, false);

            // With an empty channel or combining list, only FirstMeas, AvgCount and GetData are
            // added.
            if ((channelList.Count == 0) || (channelCombining.Count == 0))
                return;

            // Steps are wired first and appended by kind afterwards, so the engine list holds all
            // zoom steps, then all resample steps, then all time-correct steps, then all IQ steps,
            // rather than interleaving them per channel.
            List<IMeasStep> zoomSteps = new List<IMeasStep>();
            List<IMeasStep> resampleSteps = new List<IMeasStep>();
            List<IMeasStep> timeCorrectSteps = new List<IMeasStep>();
            List<IMeasStep> iqSteps = new List<IMeasStep>();

            // The second pass re-reads channelCombining from the start, using the same layout and
            // bounds as the naming pass above.
            iter = 0;
            logicalCount = (int)channelCombining[iter++];
            // Numbers the zoom, resample and time-correct steps across all logical channels,
            // starting at 1. With two logical channels of two physical channels each, the steps
            // are Zoom1 through Zoom4.
            int count = 1;
            for (int logicalIndex = 1; logicalIndex <= logicalCount && logicalIndex <= logicalCountNeededByMeas; logicalIndex++)
            {
                IMeasStep stepIQ = CreateComObject("AgtVsa.IQStep") as IMeasStep;
                stepIQ.Name = "IQ" + logicalIndex.ToString();
                stepIQ.MeasSection = MeasSectionType.kMeasMainPath;
                // Only when the caller asks for Inst results does the IQ step get a display name.
                // Without one, DisplayNames and RefreshDataNames skip it entirely.
                if (resultsToInclude.HasFlag(FirstStepResults.Inst))
                    stepIQ.DisplayName = "Inst_Main_Time" + logicalIndex.ToString();
                iqSteps.Add(stepIQ);

                LogicalChannelOperation logicalOperation = (LogicalChannelOperation)channelCombining[iter++];
                int physicalCount = (int)channelCombining[iter++];
                for (int physicalIndex = 0; physicalIndex < physicalCount; physicalIndex++)
                {
                    IMeasStep stepZoom = CreateComObject("AgtVsa.ZoomStep") as IMeasStep;
                    stepZoom.Name = "Zoom" + count.ToString();
                    stepZoom.MeasSection = MeasSectionType.kMeasMainPath;
                    int physicalId = (int)channelCombining[iter++];
                    // Each zoom step reads the GetData output whose index is the physical id,
                    // which matches the name slot filled in the first pass.
                    stepZoom.set_InputItem(0, stepGetData.get_OutputItem((short)physicalId));
                    zoomSteps.Add(stepZoom);

                    IMeasStep stepResample = CreateComObject("AgtVsa.ResampleStep") as IMeasStep;
                    stepResample.Name = "Resample" + count.ToString();
                    stepResample.MeasSection = MeasSectionType.kMeasMainPath;
                    stepResample.set_InputItem(0, _stepFirstMeas.get_OutputItem(0));
                    stepResample.set_InputItem(1, stepZoom.get_OutputItem(0));
                    resampleSteps.Add(stepResample);

                    IMeasStep stepTimeCorrect = CreateComObject("AgtVsa.TimeCorrectStep") as IMeasStep;
                    stepTimeCorrect.Name = "TimeCorrect" + count.ToString();
                    stepTimeCorrect.MeasSection = MeasSectionType.kMeasMainPath;
                    // The leading delimiter leaves output 0 unnamed and names output 1
                    // "CorrectionN", and only for the first physical channel of each logical
                    // channel. The other physical channels get "|", which names nothing.
                    if (physicalIndex == 0)
                        stepTimeCorrect.DisplayName = "|Correction" + logicalIndex.ToString();
                    else
                        stepTimeCorrect.DisplayName = "|";
                    stepTimeCorrect.set_InputItem(0, stepResample.get_OutputItem(0));
                    // Input 1 of each time-correct step is output 1 of its logical channel's IQ
                    // step, while the IQ step takes time-correct output 0 as input, so the two
                    // steps feed each other.
                    stepTimeCorrect.set_InputItem(1, stepIQ.get_OutputItem(1));
                    timeCorrectSteps.Add(stepTimeCorrect);

                    // The IQ input index is the physical position within the logical channel, so
                    // an I/Q pair lands on inputs 0 and 1.
                    stepIQ.set_InputItem((short)physicalIndex, stepTimeCorrect.get_OutputItem(0));
                    count++;
                }
            }

            foreach (IMeasStep step in zoomSteps)
                AddMeasStep(step, false);
            foreach (IMeasStep step in resampleSteps)
                AddMeasStep(step, false);
            foreach (IMeasStep step in timeCorrectSteps)
                AddMeasStep(step, false);
            foreach (IMeasStep step in iqSteps)
                AddMeasStep(step, false);
        }

        void FreeFirstStep()
        {
            if (_stepFirstMeasold != null)
            {
                // Force-releases the parked first step by ProgID name and forgets it, so repeated
                // calls do nothing until another rebuild parks a step.
                ComUtil.ForceReleaseComObject(_stepFirstMeasold, "AgtVsa.FirstMeasStep");
                _stepFirstMeasold = null;
            }
        }

        void LoadMeasurementExtraSteps()
        {
            // add the data register step if needed
            AddMeasStep(_app.DataRegisters.Step, false);

            // add trace steps
            for (int t = 0; t < _app.Traces.Length; t++)
            {
                // The Obw, Acp, Limit and MultiScan steps are added with input 0 cleared.
                // SetTraceDataName wires them later as a chain from the chosen result to the
                // trace's Step.
                _app.Traces[t].Obw.MeasSection = MeasSectionType.kMeasTrace;
                AddMeasStep(_app.Traces[t].Obw);

                _app.Traces[t].Acp.MeasSection = MeasSectionType.kMeasTrace;
                AddMeasStep(_app.Traces[t].Acp);

                _app.Traces[t].Limit.MeasSection = MeasSectionType.kMeasTrace;
                AddMeasStep(_app.Traces[t].Limit);

                _app.Traces[t].MultiScanStep.MeasSection = MeasSectionType.kMeasTrace;
                AddMeasStep(_app.Traces[t].MultiScanStep);
            }
            // The trace display steps are appended in a second loop, so they come after every
            // trace's processing steps in the engine order.
            for (int t = 0; t < _app.Traces.Length; t++)
            {
                _app.Traces[t].Step.MeasSection = MeasSectionType.kMeasTrace;
                AddMeasStep(_app.Traces[t].Step);
            }
            // Expects at least one trace. The final trace step is flagged as the last one, and it
            // must be a VsaTraceStep for the flag to be set.
            var lastTrace = _app.Traces.Length - 1;
            var traceStep = _app.Traces[lastTrace].Step as VsaTraceStep;
            traceStep.IsLastStep = true;
        }

        void EngineStatus(string value)
        {
            // Logs engine call boundaries at Info level with an "eng." prefix, giving begin and
            // end markers around each engine call.
            this.TracePrint(TraceLevel.Info, 1, _app.ScpiName, "eng.{0}", value);
        }

        int _measLoopCount;
        Array _channelList;
        Array _channelCombining;

        public void LoadMeasurement()
        {
            // Only the first call after construction resets every trace to its default result
            // name. Later calls keep the current bindings.
            bool isTraceInit = !_traceInitialized;
            LoadMeasurement(isTraceInit, null);
            if (!_traceInitialized)
                _traceInitialized = true;
        }

        internal void LoadMeasurement(bool isTraceInit, string tempfile)
        {
            // Aborts a running engine before the step list may be cleared, ignoring abort errors.
            if (IsRunning)
                EngineAbortNoError();

            // Marks the whole state as changed so the following initialize or update reapplies
            // every setting.
            _measState.ChangeAll = true;

            // A non-null tempfile is only recorded as the measurement file, without being read.
            // The method then returns before AfterUpdate and trace refresh.
            bool isLoaded = (tempfile != null);
            bool isChanged = false;

            try
            {
                _isUpdating = true;

                // get first step data for all first steps
                // !important! If requested logical count below exceeds that supported by the measurement,
                // the Vsa meas engine will crash with a buffer overrun.
                int logicalCountNeededByMeas = 1;

                string fileName = null;
                if (isLoaded)
                {
                    fileName = tempfile;
                }
                else
                {
                    // Load with the correct measurement file only if needed
                    fileName = MeasFile;
                }

                Array channelList = _app.Hardware.GetChannelList();
                Array channelCombining = _app.Hardware.GetChannelCombining();

                // Logs an error and substitutes one channel named "Ch1" with combining {1,0,1,0},
                // so the first-step build always has a layout to read.
                if (channelList == null || channelCombining == null || channelList.Length <= 0 || channelCombining.Length <= 0)
                {
                    SystemInternal.MessageLogger.Instance.Publish("Measurement: Load Error - Empty channel information",
                       EventLogEntryType.Error);
                    channelList = new[] { "Ch1" };
                    channelCombining = new[] { 1, 0, 1, 0 };
                }

                // Rebuilds only when the file name or either channel array differs from the last
                // successful build. ClearList drops every step, including the trace and
                // data-register steps, which is why LoadMeasurementExtraSteps must follow.
                if ((fileName != _measFile) || !channelList.SequenceEqual(_channelList) || !channelCombining.SequenceEqual(_channelCombining))
                {
                    ((IMeasStepList)_meas.Steps).ClearList();
                    EngineStatus("LoadMeasFirstSteps");
                    LoadMeasurementFirstSteps(channelList, channelCombining, logicalCountNeededByMeas,
                        FirstStepResults.Inst);
                    // The channel layout is recorded before the file is read. If
                    // AddMeasListFromFile throws, _measFile keeps its old value, so the next call
                    // sees a difference and rebuilds again.
                    _channelList = channelList;
                    _channelCombining = channelCombining;
                    if (isLoaded)
                    {
                        _measFile = fileName;
                    }
                    else
                    {
                        EngineStatus("AddMeasListFromFile " + fileName);
                        using (new ComUtil.Context())
                        {
                            // The name is resolved through CombineMeasPath before the engine reads
                            // it, and the call runs inside a ComUtil.Context scope.
                            _meas.AddMeasListFromFile(MySystem.CombineMeasPath(fileName));
                        }
                        EngineStatus("AddMeasListFromFile end");
                        _measFile = fileName;
                    }

                    isChanged = true;
                }

            }
            catch (Exception e)
            {
                // Errors are logged and swallowed. isChanged stays false, so no extra steps are
                // added and the rest of the method runs against whatever list the engine now
                // holds.
                SystemInternal.MessageLogger.Instance.Publish("Measurement: Load Error - %1",
                   EventLogEntryType.Error, e.ToString());
            }
            finally
            {
                _isUpdating = false;
            }

            // Needed after every rebuild, because ClearList removed the data-register and trace
            // steps.
            if (isChanged)
                LoadMeasurementExtraSteps();

            // Runs on every load, whether or not the list changed, so DataNames always matches the
            // current steps.
            RefreshDataNames();

            if (isTraceInit)
                SetTracesDefault();

            // Runs before the engine call below, so that AfterUpdate can read the
            // DisplayNameListChanged item it writes.
            BeforeUpdate();

            // When nothing was rebuilt, the engine is aborted again before the restart-and-update
            // path below.
            if (!isChanged)
                EngineAbortNoError();

            if (isChanged || _isForceInitialize)
            {
                // The flag is cleared before the attempt. A failing initialize here only logs and
                // does not set the flag again, unlike InitializeMeas.
                _isForceInitialize = false;
                try
                {
                    EngineInitialize();
                    // Runs only if EngineInitialize returned normally, so the old first step
                    // survives a failed initialize.
                    FreeFirstStep();
                }
                catch (Exception e)
                {
                    SystemInternal.MessageLogger.Instance.Publish("Measurement: Initialization Error - %1",
                       EventLogEntryType.Error, e.ToString());
                }
            }
            else if (!isChanged && !isLoaded)
            {
                // this will restart the meas using current data
                // doesn't work to release resources because the startMeas uses the original meas file!
                SetRestartMeas();
                try
                {
                    EngineUpdate();
                }
                catch { }
            }

            if (isLoaded)
                return;

            // With isInit true, AfterUpdate always rebuilds names and rebinds traces. If any trace
            // had to fall back to its default result, the engine is restarted and updated again.
            if (AfterUpdate(true))
            {
                // this will restart the meas using new data
                SetRestartMeas();
                try
                {
                    EngineUpdate();
                }
                catch { }
            }

            // Refreshes every trace after all the engine work in this method.
            _app.Traces.Refresh();
        }

        public void Connect()
        {
            // Each call adds another subscription, so calling it twice runs DataRegisters_OnChange
            // twice per change. Exit removes one subscription.
            _app.DataRegisters.OnChange += DataRegisters_OnChange;
        }

        public IState State
        {
            get { return _measState; }
        }

        public void LoadStateFromFile(string fileName)
        {
            LoadStateFromFile(fileName, null, false);
        }

        /// <summary>
        /// Pauses a running engine and loads the file in two passes. The first pass runs with
        /// dependency resolution deferred, and Resolve runs in the finally block. The second pass
        /// loads the same file again without deferral, then marks all state changed. IsRecalling is
        /// true during both passes, which makes UpdateMeas and SetTraceDataNameAndRestart skip
        /// engine calls.
        /// </summary>
        public void LoadStateFromFile(string fileName, List<string> excludedKeys, bool checkExists)
        {
            lock (_ctrlSync)
            {
                bool wasRunning = IsRunning;
                if (wasRunning)
                    Stop();
                try
                {
                    _app.DependencyResolver.DeferResolve();
                    _app.IsRecalling = true;
                    StateUtil.LoadFrom(_measState, fileName, excludedKeys, checkExists);
                }
                finally
                {
                    _app.DependencyResolver.Resolve();
                    _app.IsRecalling = false;
                }
                try
                {
                    _app.IsRecalling = true;
                    StateUtil.LoadFrom(_measState, fileName, excludedKeys, checkExists);
                    _measState.ChangeAll = true;
                }
                finally
                {
                    _app.IsRecalling = false;
                }
                // The restart still goes through Run's gates, so it does nothing when this is not
                // the current, started measurement or while booting.
                if (wasRunning)
                    Run(true);
            }
        }

        public static void DebugWriteStateFile(VsaMeasurementBase meas)
        {
        }

        void SetTracesDefault()
        {
            for (int i = 0; i < _app.Traces.Length; i++)
            {
                // Underscores in the default name are turned into spaces before the lookup. With
                // isSetAny true, a default that matches no step clears the trace to "No Data", and
                // a warning is logged unless the default itself is a no-data name.
                if (!SetTraceDataName(_app.Traces[i], _app.Traces[i].DefaultDataName.Replace(CH_NAME_SPACE, ' '), true))
                    this.TracePrint(TraceLevel.Warning, _app.ScpiName,
                       "*** No results name '{0}'", _app.Traces[i].DefaultDataName);
            }
        }

        /// <summary>
        /// Validate current display name with meas data steps.
        /// Update scale if there is no current meas data step for the trace.
        /// Return true if forceUpdate state changed.
        /// </summary>
        bool TracesDataRefresh()
        {
            bool needUpdate = false;

            // The run state is captured first so the method can tell whether the engine stopped
            // during the rebinding.
            bool isRunning = IsRunning;
            bool currForceUpdate = _isForceUpdate;

            for (int i = 0; i < _app.Traces.Length; i++)
            {
                ITraceView t = _app.Traces[i];

                // DataNameNoData turns "No Data" into "No_Data", which matches "NO_DATA", so
                // traces showing no data are left alone.
                if (DataNameNoData(t.Name))
                    continue; // keep "No Data"

                if (SetTraceDataName(t, t.Name, false))
                    continue;

                // The current name no longer matches any step output, so the trace falls back to
                // its default result. The method then reports that an update is needed.
                SetTraceDataName(t, t.DefaultDataName, false);
                needUpdate = true;
            }

            // TraceAvg need this
            if (currForceUpdate != _isForceUpdate)
            {
                needUpdate = true;
            }
            // Resumes without restarting only when the engine was running at the start and is not
            // running now.
            if (isRunning && !IsRunning)
                Run(false);

            return needUpdate;
        }

        public void Initialize()
        {
            lock (_ctrlSync)
            {
                // Writes the SecKey mark using the protect key, then lets the hardware write its
                // settings into the state, before the first load reads ConfigDemod and the channel
                // layout.
                _measState.SetMarkItem("SecKey", true, StateUtil.ProtectKey(0));
                _app.Hardware.SetInState(_measState);
                LoadMeasurement();
            }
        }

        /// <summary>
        /// Clear all inputs of the Meas Step unless specified otherwise.
        /// </summary>
        /// <param name="oStep"></param>
        /// <param name="isInpClear"></param>
        void AddMeasStep(IMeasStep oStep, bool isInpClear)
        {
            // Only input 0 is set to null, and only for steps that have inputs. Any other inputs
            // keep their wiring.
            if (isInpClear && oStep.InputCount > 0)
                oStep.set_InputItem(0, null);

            ((IMeasStepList)(_meas.Steps)).AddStep(oStep);
        }

        void AddMeasStep(IMeasStep oStep)
        {
            AddMeasStep(oStep, true);
        }

        void DebugPrintStep(IMeasStep oStep, ref int totalVectors, ref int totalBytes)
        {
            // Steps with no display name are skipped entirely, even if they allocate outputs.
            if (oStep.DisplayName == null || oStep.DisplayName == "")
                return;

            string[] names = oStep.DisplayName.Split(STR_NAME_DELIM.ToCharArray());
            string stepName = oStep.Name;

            for (int i = 0; i < oStep.OutputCount; i++)
            {
                string outName = (names != null && i < names.Length && names[i].Length > 0) ? names[i] : "<internal>";
                VsaDataVector v = oStep.get_OutputItem((short)i) as VsaDataVector;
                IMultiVector m = v as IMultiVector;

                int size = 0;
                if (v != null)
                {
                    // Estimates 4 bytes per value, doubled for complex data, plus any multi-vector
                    // bytes. For example, 1024 complex points give 1024 × 2 × 4 = 8192 bytes.
                    size = v.AllocCnt * (v.Complex ? 2 : 1) * 4;
                    if (m != null)
                        size += m.AllocBytes;
                    totalVectors += 1;
                    totalBytes += size;
                }
                if (size > 0)
                {
                    // The step name is printed once, before its first output that has a non-zero
                    // size, and is then blanked.
                    if (stepName.Length > 0)
                        this.TracePrint(TraceLevel.Info, _app.ScpiName, "{0}", stepName);
                    stepName = "";
                    this.TracePrint(TraceLevel.Info, _app.ScpiName, "{0}: {1} bytes", outName, size);
                }
            }
        }

        /// <summary>
        /// GetCurrentAvgNum - This method figures out how many numAverages are currently in the measurement
        /// </summary>
        /// <returns>return the average count.</returns>
        public int CurrentAvgNum
        {
            get
            {
                // Returns -1 when there is no first step or when the engine has not written
                // "CurrentNumAverages".
                IState state = FirstMeasState;
                if (state == null)
                    return -1;
                return state.get_LongItem("CurrentNumAverages", -1);
            }
        }

        public bool AvgComplete
        {
            get
            {
                // Returns false when there is no first step or when "AverageComplete" is absent.
                IState state = FirstMeasState;
                if (state == null)
                    return false;
                return state.get_BoolItem("AverageComplete", false);
            }
        }

        public IState FirstMeasState
        {
            get
            {
                if (_stepFirstMeas == null)
                    return null;
                // This is the same state object that the AvgCount, GetData and Resample steps take
                // as input 0.
                return _stepFirstMeas.get_OutputItem((short)0) as IState;
            }
        }

        void DebugPrintSteps()
        {
            int totalVectors = 0;
            int totalBytes = 0;
            IMeasStepList steps = _meas.Steps as IMeasStepList;

            this.TracePrint(TraceLevel.Verbose, _app.ScpiName, "Steps Begin");

            // Sizes and vector counts accumulate across all steps through the ref counters, and
            // the totals are printed at the end.
            if (steps != null)
                for (short i = 0; i < steps.Count; i++)
                    DebugPrintStep(steps[i] as IMeasStep, ref totalVectors, ref totalBytes);

            this.TracePrint(TraceLevel.Verbose, _app.ScpiName, "Steps End: {0} steps, {1} vectors, {2} bytes", steps.Count, totalVectors, totalBytes);
        }

        public static bool DataNameNoData(string sMeasData)
        {
            // Spaces become underscores before the check. An empty name, "No Data" and "no_data"
            // all count as no data.
            sMeasData = sMeasData.Replace(' ', CH_NAME_SPACE);
            return sMeasData == "" || sMeasData.ToUpper() == "NO_DATA";
        }

        /// <summary>
        /// Engine display names use this character where external names use a space, and the code
        /// converts in both directions.
        /// </summary>
        public const char CH_NAME_SPACE = '_';

        string DataNameClean(string sMeas)
        {
            // Maps FSK result names to generic ones. "FSK_Error" is 9 characters, so
            // "FSK_Error_Time" becomes "Error_Vector_Time". Any other FSK name keeps its text
            // after "FSK", so "FSK_Time" becomes "IQ_Time".
            if (sMeas.StartsWith("FSK"))
            {
                if (sMeas.StartsWith("FSK_Error"))
                {
                    return "Error_Vector" + sMeas.Substring(9);
                }
                else
                {
                    return "IQ" + sMeas.Substring(3);
                }
            }
            return sMeas;
        }

        string[] DisplayNames(IMeasStep step)
        {
            if (step == null || step.DisplayName == null || step.DisplayName == "")
                return null;
            // Underscores become spaces before splitting on the delimiter, and each piece then
            // goes through DataNameToExternal. Empty pieces are kept so that indexes still match
            // output positions.
            string[] names = step.DisplayName.Replace(CH_NAME_SPACE, ' ').Split(STR_NAME_DELIM.ToCharArray());
            if (names == null)
                return null;
            for (int i = 0; i < names.Length; i++)
                MeasUtil.DataNameToExternal(ref names[i]);
            return names;
        }


        void RefreshDataNames()
        {
            ArrayList dataNames = new ArrayList();
            // If Steps is not an IMeasStepList, the method returns and the previous _dataNames
            // stays in place.
            IMeasStepList steps = _meas.Steps as IMeasStepList;
            if (steps == null)
                return;

            IMeasStep dataRegStep = _app.DataRegisters.Step;

            for (short i = 0; i < steps.Count; i++)
            {
                IMeasStep step = steps[i] as IMeasStep;
                string[] names = DisplayNames(step);

                if (names == null)
                    continue;

                // The data-register step is skipped, so its outputs never appear in DataNames.
                if (step == dataRegStep)
                    continue; // don't use data register name

                for (int j = 0; j < names.Length; j++)
                {
                    if (names[j] == "")
                        continue;
                    dataNames.Add(names[j]);
                }
            }

            // Sorting puts names in ordinal-independent culture order, not step order. Positions
            // in DataNames therefore do not map to outputs.
            dataNames.Sort();
            _dataNames = dataNames.ToArray(typeof(string)) as string[];
        }

        /// <summary>
        /// Returns the unique results for given meas data step.
        /// Returns null if not available.
        /// </summary>
        public string[] DataStepNames(IMeasStep step)
        {
            // Empty names are dropped and the rest are sorted. The result is null when the step
            // has no display name or only empty names, and duplicates are not removed.
            ArrayList dataNames = new ArrayList();
            string[] names = DisplayNames(step);
            if (names == null)
                return null;

            foreach (string n in names)
            {
                if (n == "")
                    continue;
                dataNames.Add(n);
            }

            dataNames.Sort();

            return dataNames.Count <= 0 ? null : dataNames.ToArray(typeof(string)) as string[];
        }

        IMeasStep DataStepForName(ref string sResult, out short index)
        {
            // The request is normalized to engine form: spaces become underscores, then
            // DataNameClean is applied. Steps are searched in list order and names by output
            // position. The first external name equal to the normalized request wins.
            string tmpResult = DataNameClean(sResult.Replace(' ', CH_NAME_SPACE));
            IMeasStepList steps = _meas.Steps as IMeasStepList;
            index = -1;

            if (steps == null)
                return null;

            // A no-data request returns null with index -1. Callers read a null step as "no data"
            // rather than an error.
            if (DataNameNoData(tmpResult))
                return null; // use firstStep:OutputItem[0]

            for (short i = 0; i < steps.Count; i++)
            {
                IMeasStep step = steps[i] as IMeasStep;

                if (step == null || step.DisplayName == null || step.DisplayName == "")
                    continue;

                string[] names = step.DisplayName.Split(STR_NAME_DELIM.ToCharArray());
                if (names == null) // e.g. DataRegisters step, any graph has null name
                    continue;

                for (index = 0; index < names.Length; index++)
                {
                    string cleanMeasName = DataNameClean(names[index]);
                    if (MeasUtil.DataNameToExternalName(cleanMeasName) == tmpResult)
                    {
                        // The caller's string is replaced with the canonical external form, using
                        // spaces. Callers compare it against their original text to spot requests
                        // that were normalized.
                        sResult = MeasUtil.DataNameToExternalName(names[index].Replace(CH_NAME_SPACE, ' '));
                        return step;
                    }
                }
            }

            // Reset because the inner loop leaves index at the last step's name count when nothing
            // matches.
            index = -1;
            return null;
        }

        public double[] GetSummaryTrace(string traceName, ParseStringResultToDoubleDelegate parseDelegate)
        {
            string dataName = MeasUtil.DataNameToExternalName(traceName);
            short outputIndex;
            IMeasStep step = DataStepForName(ref dataName, out outputIndex);
            if (step == null)
                return null;

            IDataVector vector = step.get_OutputItem(outputIndex) as IDataVector;
            IState state = vector as IState;
            // Returns null when the output has no "SummaryValueIdxs" item at all, even though
            // positional defaults are computed below.
            if (!state.Exists("SummaryValueIdxs"))
                return null;// No Valid Summary Values

            // Split never returns null. A missing "SummaryValueNames" yields one empty name, which
            // gives a one-element result.
            var valueNames = state.get_StrItem("SummaryValueNames", "").Split(',');
            if (valueNames == null)
                return null;

            var valueIdxs = state.get_ItemArrayRef("SummaryValueIdxs") as Array;

            double[] summaryValues = new double[valueNames.Length];
            for (int i = 0; i < valueNames.Length; i++)
            {
                // Defaults to the 1-based position. For names "EVM,FreqErr" with no usable
                // indexes, the keys come from indexes 1 and 2. An index that fails to parse keeps
                // this default.
                int summaryValueIndex = i + 1;
                try
                {
                    if (valueIdxs != null && i < valueIdxs.Length)
                        summaryValueIndex = Int32.Parse(valueIdxs.GetValue(i).ToString());
                }
                catch
                {
                    // Leave value at default
                }

                var currKeyname = MeasUtil.KeyIndex("SummaryValue", summaryValueIndex);
                double currValue;
                var stringRes = state.get_StrItem(currKeyname, "NaN");
                // Conversion order is: "NaN" gives NaN, then TryParse with the current culture,
                // then the caller's delegate. After that, case-insensitive VALID, TRUE or PASS
                // give 1, INVALID, FALSE or FAIL give 0, and anything else gives NaN.
                if (stringRes.Equals("NaN"))
                    currValue = Double.NaN;
                else if (!Double.TryParse(stringRes, out currValue))
                {
                    if (!(parseDelegate != null && parseDelegate(stringRes, out currValue)))
                    {
                        if (stringRes.ToUpper().Equals("VALID") || stringRes.ToUpper().Equals("TRUE") || stringRes.ToUpper().Equals("PASS"))
                            currValue = 1;
                        else if (stringRes.ToUpper().Equals("INVALID") || stringRes.ToUpper().Equals("FALSE") || stringRes.ToUpper().Equals("FAIL"))
                            currValue = 0;
                        else
                            currValue = Double.NaN;
                    }
                }
                summaryValues[i] = currValue;
            }

            return summaryValues;
        }

        public void SetForceActiveSummaryTrace(string forceActiveTrace)
        {
            string dataName = MeasUtil.DataNameToExternalName(forceActiveTrace);
            short outputIndex;
            IMeasStep step = DataStepForName(ref dataName, out outputIndex);
            //since it is set to force active, take the guess that it is the primary meas step
            if (step == null)
                return;

            // Nothing is changed when the name matches no step or when the matched output is not
            // an IDataVector.
            IDataVector vector = step.get_OutputItem(outputIndex) as IDataVector;
            if (vector == null)
                return;
            vector.ForceActive = true;
        }

        /// <summary>
        /// Returns false if fail and trace will have no data.
        /// </summary>
        public bool SetTraceDataNameAndRestart(TraceViewBase trace, string sResult, bool isSetAny)
        {
            // Pauses a running engine, rebinds the trace, then updates and resumes without a
            // restart. While booting or recalling, the update and resume are skipped and a running
            // engine stays paused. UpdateMeas and Run also apply their own gates.
            lock (_ctrlSync)
            {
                bool wasRunning = IsRunning;
                if (wasRunning)
                    Stop();

                bool ret = SetTraceDataName(trace, sResult, isSetAny);

                if (!_app.IsBooting && !_app.IsRecalling)
                {
                    UpdateMeas();
                    if (wasRunning)
                        Run(false);
                }

                return ret;
            }
        }

        public bool IsTraceDataName(TraceViewBase trace, string sResult)
        {
            lock (_ctrlSync)
            {
                short outp;
                string tmpName = sResult;
                // Returns true only when the name is already canonical, so DataStepForName leaves
                // it unchanged, and the trace's Obw input is that exact output object. For a
                // no-data name, it returns true when Obw has no input.
                IMeasStep step = DataStepForName(ref sResult, out outp);
                if (tmpName != sResult)
                    return false;

                if (step == null)
                    return (DataNameNoData(sResult) && trace.Obw.get_InputItem(0) == null);

                object outVector = step.get_OutputItem(outp);
                return (object.ReferenceEquals(trace.Obw.get_InputItem(0), outVector));
            }
        }

        /// <summary>
        /// Returns false if fail and trace will have no data.
        /// Set any trace data if isSetAny is true.
        /// </summary>
        public bool SetTraceDataName(ITraceView trace, string sResult, bool isSetAny)
        {
            lock (_ctrlSync)
            {
                short outp;
                string tmpName = sResult;

                // A match rewrites sResult to its canonical form. Any rewrite, even one of case or
                // spacing only, sets _isForceUpdate so that the next Run performs an engine
                // update.
                IMeasStep step = DataStepForName(ref sResult, out outp);

                if (tmpName != sResult)
                    _isForceUpdate = true;

                // An unmatched name without isSetAny clears only the trace Step input. The other
                // chain inputs and the trace name stay as they were, and false is returned.
                if (step == null && !isSetAny)
                {
                    trace.Step.set_InputItem(0, null);
                    return false;
                }

                bool ret = true;
                // Clears the whole chain and shows "No Data". This returns true only when a
                // no-data name was requested, so with isSetAny true an unknown name such as
                // "Bogus" still yields false.
                if (step == null || sResult == "")
                {
                    ret = DataNameNoData(sResult);

                    trace.Obw.set_InputItem(0, null);
                    trace.Acp.set_InputItem(0, null);
                    trace.Limit.set_InputItem(0, null);
                    trace.MultiScanStep.set_InputItem(0, null);
                    trace.Step.set_InputItem(0, null);
                    ((IDisplayTrace)trace.Custom).DataState = null;
                    trace.Name = "No Data";
                    trace.Clear();
                }
                else
                {
                    // Wires the chain Obw, Acp, Limit, MultiScan, Step, where each input 0 takes
                    // the previous step's output 0. The display's DataState receives the final
                    // vector.
                    object outVector = step.get_OutputItem(outp);

                    trace.Obw.set_InputItem(0, outVector);
                    outVector = trace.Obw.get_OutputItem(0);

                    trace.Acp.set_InputItem(0, outVector);
                    outVector = trace.Acp.get_OutputItem(0);

                    trace.Limit.set_InputItem(0, outVector);
                    outVector = trace.Limit.get_OutputItem(0);

                    trace.MultiScanStep.set_InputItem(0, outVector);
                    outVector = trace.MultiScanStep.get_OutputItem(0);

                    trace.Step.set_InputItem(0, outVector);

                    ((IDisplayTrace)trace.Custom).DataState = outVector;
                    trace.Name = sResult;
                }
                // Marks the trace changed and refreshes changed traces on both paths that reach
                // here.
                trace.IsChanged = true;
                _app.Traces.RefreshChanged();

                return ret;
            }
        }

        bool IsRunningState
        {
            set
            {
                // The field is always updated. The Measuring status bit follows it only while this
                // is the current measurement.
                _isRunning = value;

                if (!_app.IsCurrentMeas)
                    return;

                this.TracePrint(TraceLevel.Info, _app.ScpiName, "*** Measurement.IsRunningState = {0}", _isRunning);

                if (_isRunning)
                    _app.MessageService.SetStatusBit(StatusOperation.Measuring);
                else
                    _app.MessageService.ClearStatusBit(StatusOperation.Measuring);
            }
        }

        public bool IsRunning
        {
            // Reflects the last value written through IsRunningState, not a query of the engine.
            // The setter maps true to Run(false), a continue without restart, and false to Stop.
            get { return _isRunning; }
            set
            {
                if (value)
                    Run(false);
                else
                    Stop();
            }
        }

        public void SetRestartMeas()
        {
            EngineStatus("state[ME_RESTART_MEAS] = true");
            // Asks the engine to restart on its next Update. A pending force-restart request
            // counts as satisfied, so it is cleared.
            _measState.set_Item("RestartMeas", true);
            _isForceRestart = false;
        }

        public bool IsForceInitialize { get { return _isForceInitialize; } }

        public void SetForceInitialize()
        {
            _isForceInitialize = true;
        }

        void PlayIinitialize()
        {
            // Rewinds recording playback to its start position, so restarts and initializations
            // replay from the beginning.
            this.Recording.PlayPosition = this.Recording.PlayStart;
        }

        void BeforeUpdate()
        {
            // Written through SetMarkItem before each engine call. AfterUpdate reads the item to
            // decide whether names and trace bindings must be rebuilt.
            _measState.SetMarkItem("DisplayNameListChanged", true, false);
        }

        bool AfterUpdate()
        {
            return AfterUpdate(false);
        }

        bool AfterUpdate(bool isInit)
        {
            // Rescales all traces on every call. Names and bindings are rebuilt only on init or
            // when the engine flagged a display-name change. A true result tells the caller to
            // restart and update again.
            _app.Traces.RefreshScale(-1);

            if (isInit || _measState.get_BoolItem("DisplayNameListChanged", false))
            {
                RefreshDataNames();
                return TracesDataRefresh();
            }

            return false;
        }

        void EngineInitialize()
        {
            try
            {
                // _isUpdating is true only during the call and is reset even when Initialize
                // throws. The exception then propagates to the caller.
                _isUpdating = true;
                EngineStatus("Initialize");

                using (new ComUtil.Context())
                {
                    _meas.Initialize();
                }
            }
            finally
            {
                _isUpdating = false;
                EngineStatus("Initialize end");
            }
        }

        void EngineUpdate()
        {
            // Same contract as EngineInitialize, but without a ComUtil.Context scope.
            try
            {
                _isUpdating = true;
                EngineStatus("Update");

                _meas.Update();
            }
            finally
            {
                _isUpdating = false;
                EngineStatus("Update end");
            }
        }

        void EngineAbort()
        {
            EngineStatus("UserAbort");
            // IsRunningState is cleared only if UserAbort returns normally.
            _meas.UserAbort();
            EngineStatus("UserAbort end");
            IsRunningState = false;
        }

        void EngineAbortNoError()
        {
            try { EngineAbort(); }
            catch { }
        }

        public void InitializeMeas()
        {
            InitializeMeas(false);
        }

        public void InitializeMeas(bool isForceInit)
        {
            // An empty step list returns at once and leaves both force flags as they were.
            if (((IMeasStepList)(_meas.Steps)).Count <= 0)
                return;

            _isForceRestart = false;
            _isForceInitialize = false;

            PlayIinitialize();
            BeforeUpdate();

            try
            {
                EngineInitialize();
            }
            catch (Exception e)
            {
                SystemInternal.MessageLogger.Instance.Publish("Measurement: Initialization Error - %1",
                   EventLogEntryType.Error, e.ToString());
                // Re-arms the flag, so the next Run or UpdateMeas tries initialization again. Run
                // checks the flag right after calling here to detect the failure.
                SetForceInitialize();
                return;
            }

            if (AfterUpdate(true))
            {
                // this will restart the meas using new data
                SetRestartMeas();
                EngineUpdate();
                return;
            }

            // Without a rebind, the next Run takes its _isForceUpdate branch and does one
            // EngineUpdate before continuing.
            _isForceUpdate = true;
        }

        public void UpdateMeas()
        {
            UpdateMeas(false);
        }

        public void UpdateMeas(bool isForceUpdate)
        {
            lock (_ctrlSync)
            {
                // Skips everything while booting or recalling, when the parent app or this
                // measurement is not current, or when the measurement has not started.
                // isForceUpdate bypasses only the last of these conditions.
                if (!_app.IsParentAppCurrent || _app.IsBooting || !_app.IsCurrentMeas || _app.IsRecalling || (!_app.IsMeasStarted && !isForceUpdate))
                    return;

                bool isHwOk = _app.Hardware.IsConfigured;

                // A pending initialize runs before the update. If it fails it re-arms itself, and
                // the update below is still attempted.
                if (_isForceInitialize)
                    InitializeMeas();

                BeforeUpdate();

                try
                {
                    EngineUpdate();
                }
                catch (Exception e)
                {
                    SystemInternal.MessageLogger.Instance.Publish("Measurement: Update Error - %1",
                       EventLogEntryType.Error, e.ToString());
                    // An update failure is logged and arms a re-initialize. AfterUpdate and the
                    // loop-count snapshot still run.
                    SetForceInitialize();
                }

                AfterUpdate();
                SnapLoopCount();
            }
        }

        public void Run(bool isRestart)
        {
            Run(isRestart, false);
        }

        /// <summary>
        /// Uses ResetAverage if and only if resetAvg is true.
        /// </summary>
        public void Run(bool isRestart, bool isResetAvg)
        {
            // Checked again inside the lock, because these flags can change while the call waits
            // for the lock.
            if (!_app.IsCurrentMeas || !_app.IsMeasStarted || _app.IsBooting)
                return;

            lock (_ctrlSync)
            {
                (_app.DataDictionary[NameStringNewMeas.UpdateEnable] as IBooleanParameter).Value = true;  //SCPI will wait for a new measurement after this is set
                if (!_app.IsCurrentMeas || !_app.IsMeasStarted)
                    return;

                //abort any fast capture in progress
                if (_app.Hardware.FastCaptureInProcess)
                    _app.Hardware.AbortFastCapt();

                // Returns after UpdateEnable has already been set, without touching the engine.
                if (_app.MeasurementInvalid.Value)
                    return;

                bool forceInit = false;
                // A pending force-restart request turns a plain continue into a restart.
                if (_isForceRestart)
                    isRestart = true; // meas restart immediately

                string run = isRestart ? "restart" : "continue";

                // pause before update
                if (IsRunning)
                {
                    // abort and wait for update to finish
                    try
                    {
                        // If the abort throws, the method returns and leaves _isRunning and the
                        // engine as they were.
                        EngineAbort();
                    }
                    catch (Exception e)
                    {
                        SystemInternal.MessageLogger.Instance.Publish("Measurement: Cannot Stop - %1",
                           EventLogEntryType.Error, e.ToString());
                        return;
                    }
                }

                // InitializeMeas re-arms the flag on failure, which ends the run here. On success,
                // forceInit skips the restart branch, because initialization already rewound
                // playback. InitializeMeas also sets _isForceUpdate, so the else branch below
                // performs the update.
                if (_isForceInitialize)
                {
                    InitializeMeas(true);
                    if (_isForceInitialize)
                        return;

                    forceInit = true;
                }

                // Set before the update and continue calls, so a failed update below must clear it
                // again.
                IsRunningState = true;

                // restart - run from start of acquisition
                //
                if (isRestart && !forceInit)
                {
                    PlayIinitialize();

                    BeforeUpdate();

                    SetRestartMeas();

                    EngineStatus("state[KEY_ME_USER_RESTART] = true");
                    _measState.set_Item("UserRestart", true);

                    try
                    {
                        EngineUpdate();
                    }
                    catch (Exception e)
                    {
                        SystemInternal.MessageLogger.Instance.Publish("Measurement: Cannot Update - %1",
                           EventLogEntryType.Error, e.ToString());
                        IsRunningState = false;
                        SetForceInitialize();
                        return;
                    }

                    AfterUpdate();
                }
                    // last update was interrupted, need to finish or there are calculation issues
                    //
                else
                    if (_isForceUpdate)
                    {
                        BeforeUpdate();

                        try
                        {
                            EngineUpdate();
                        }
                        catch (Exception e)
                        {
                            SystemInternal.MessageLogger.Instance.Publish("Measurement: Cannot Update - %1",
                               EventLogEntryType.Error, e.ToString());
                            IsRunningState = false;
                            SetForceInitialize();
                            return;
                        }

                        AfterUpdate();
                    }

                _isForceUpdate = false;

                // resetAvg - reset average count
                //
                if (!isRestart && isResetAvg)
                {
                    try
                    {
                        EngineStatus("ResetAverage");
                        _meas.ResetAverage();
                        EngineStatus("ResetAverage end");
                    }
                    catch (Exception e)
                    {
                        SystemInternal.MessageLogger.Instance.Publish("Measurement: Cannot " + run + " - %1",
                           EventLogEntryType.Error, e.ToString());
                    }
                }

                // run continue
                //
                try
                {
                    EngineStatus("ContinueMeas");
                    // A failure here is only logged. IsRunningState stays true from above.
                    _meas.ContinueMeas(); // run
                    EngineStatus("ContinueMeas end");
                }
                catch (Exception e)
                {
                    SystemInternal.MessageLogger.Instance.Publish("Measurement: Cannot " + run + " - %1",
                       EventLogEntryType.Error, e.ToString());
                }
                SnapLoopCount();
            }
        }

        /// <summary>
        /// Stop single/continuous run.
        /// </summary>
        public void Stop()
        {
            // Stop is a no-op after Exit, or before the engine exists.
            if (_meas == null)
                return;

            lock (_ctrlSync)
            {
                // pause continuous run
                try
                {
                    EngineStatus("PauseMeas");
                    _meas.PauseMeas();
                    EngineStatus("PauseMeas end");
                    // Cleared only when PauseMeas succeeds. A failed pause leaves IsRunning true.
                    IsRunningState = false;
                }
                catch (Exception e)
                {
                    SystemInternal.MessageLogger.Instance.Publish("Measurement: Cannot PauseMeas - %1",
                       EventLogEntryType.Error, e.ToString());
                }
            }
        }

        public void PrepareResources()
        {
            LoadMeasurement();
        }

        internal void ReleaseResources()
        {
            EngineAbortNoErrorIfRunning();

            // Resets traces to defaults and rebuilds the first steps under the name
            // "ReleaseResources.mes" without reading that file. It then adds the extra steps and
            // initializes, returning before trace rebinding. A later PrepareResources sees a
            // different name and loads the real list again.
            LoadMeasurement(true, MeasFileForReleaseResources);
        }

        /// <summary>
        /// Stopping measurement is potent for release resources during manual or remote load file operation.
        /// </summary>
        internal void EngineAbortNoErrorIfRunning()
        {
            // Takes the shared lock so the check and the abort cannot interleave with Run or Stop.
            lock (_ctrlSync)
                if (IsRunning)
                    EngineAbortNoError();
        }

        public bool IsContinuous
        {
            // Reads as continuous when "ContinuousSweep" is absent.
            get { return _measState.get_BoolItem("ContinuousSweep", true); }
        }

        public AverageStyle AverageType
        {
            // An absent "AverageType" reads as 0 cast to AverageStyle.
            get { return (AverageStyle)_measState.get_ShrtItem("AverageType", 0); }
        }

        public void RestoreBeforeUpdate()
        {
            // Saves the signal-track parameter so RestoreAfterUpdate can write it back. The two
            // must be called in that order.
            _rclSignalTrack = (_app.DataDictionary[NameStringMeas.SigTrk] as IBooleanParameter).Value;
        }

        public void RestoreAfterUpdate()
        {
            (_app.DataDictionary[NameStringMeas.SigTrk] as IBooleanParameter).Value = _rclSignalTrack;
        }

        #region Meas Polling

        public MeasStatus OpStatus
        {
            get { return _measOpStatus; }
        }

        public IStatusWriter OpStatusWriter
        {
            get { return _meas.OperationalStatus as IStatusWriter; }
        }

        public VsaOpStatus MeasStatus
        {
            get
            {
                int measStatus = 0;
                try
                {
                    // Waits up to 50 ms for the condition. If that throws, it reads once with a
                    // zero timeout, and a second failure propagates to the caller.
                    measStatus = OpStatus.get_ConditionTimeout(50);
                }
                catch (Exception)
                {
                    measStatus = OpStatus.get_ConditionTimeout(0);
                }

                return (VsaOpStatus)measStatus;
            }
        }

        public bool WaitForMeasDone(int msTimeout)
        {
            // A zero timeout becomes 1 ms, which gives one poll and a 1 ms sleep before returning
            // false. A negative timeout polls every 100 ms with no limit. A positive timeout of
            // 250 waits 100, 100 and then 50 ms.
            if (msTimeout == 0)
                msTimeout = 1;

            do
            {
                // Non-continuous sweeps, and the Rms, Time, Fast and Sparta averaging types,
                // finish when the Done bit is set and the run flag is clear. Other continuous
                // averaging waits for FuncAvgTarget, and Continuous averaging waits for a new
                // engine loop.
                bool isSingleSweepDone = !IsContinuous;
                switch (AverageType)
                {
                    case AverageStyle.Rms:
                    case AverageStyle.Time:
                    case AverageStyle.Fast:
                    case AverageStyle.Sparta:
                        isSingleSweepDone = true;
                        break;
                }
                if (isSingleSweepDone)
                {
                    if (((VsaOpStatus.Done & MeasStatus) == VsaOpStatus.Done) && !IsRunning)
                        return true;
                }
                else
                {
                    if (AverageType != AverageStyle.Continuous)
                    {
                        if ((VsaOpStatus.FuncAvgTarget == (MeasStatus & VsaOpStatus.FuncAvgTarget)))
                            return true;
                    }
                    else if (_meas.LoopCount != _measLoopCount)
                        return true;
                }

                // Whatever the mode, a measurement that is no longer running counts as done.
                if (!IsRunning)
                    return true;

                int waitTime = msTimeout < 0 ? 100 : Math.Min(100, msTimeout);
                Thread.Sleep(waitTime);

                if (msTimeout > 0)
                    msTimeout -= waitTime;
            } while (msTimeout != 0);

            return false;
        }
        #endregion

        #region UI events

        #region IDisposable Members

        public void Dispose()
        {
            // Dispose does the same as Exit and can be called more than once.
            Exit();
        }

        #endregion

        bool isWaitForTrigger(string value)
        {
            // Uses exact equality, so a null or differently cased message never matches.
            return (value == MeasMsg_WaitForTrigger);
        }

        void MeasMessage(string value)
        {
            string newVal = value.ToLower().Trim();
            // Checks the previous message before _lastMeasMessage is overwritten, to detect the
            // move out of the wait state.
            bool lastMsgWaitForTrigger = isWaitForTrigger(_lastMeasMessage);
            bool newMsgWaitForTrigger = false;

            _lastMeasMessage = newVal;

            this.TracePrint(TraceLevel.Info, _app.ScpiName, "*** MEAS MESSAGE '{0}'", value);

            if (isWaitForTrigger(newVal))
            {
                // exactly MeasMsg_WaitForTrigger
                newMsgWaitForTrigger = true;
                _app.MessageService.SetStatusBit(StatusOperation.WaitingForTrigger);
                if (OnWaitTriggerChanged != null)
                    OnWaitTriggerChanged(true);
            }
            else
            {
                if (lastMsgWaitForTrigger)
                {
                    // The first message after waiting clears the status bit and raises false, and
                    // the advisory is cleared by posting an empty string. Messages outside this
                    // transition are not posted.
                    newMsgWaitForTrigger = true;
                    value = "";
                    _app.MessageService.ClearStatusBit(StatusOperation.WaitingForTrigger);
                    if (OnWaitTriggerChanged != null)
                        OnWaitTriggerChanged(false);
                }
            }

            // The posted text is the original message, not the lowercased copy used for matching.
            if (newMsgWaitForTrigger)
                _app.MessageService.PostAdvisoryMsg(value);

        }

        void _measEngine_MeasEngineError(string sDescription, int hr)
        {
            SystemInternal.MessageLogger.Instance.Publish("Measurement: Error - %1",
               EventLogEntryType.Error, sDescription);

            // Every engine error clears the running state, including the end-of-recording code
            // that returns silently below.
            IsRunningState = false;

            // Only the low 16 bits of the error code are compared, so the upper bits do not affect
            // which case is taken.
            switch (hr & 0xFFFF)
            {
                case SCODE_END_RECORDING:
                    return;

                case SCODE_EMPTY_RECORDING:
                    sDescription = "There is no data in the recording.";
                    break;

                case SCODE_RECORDING_TOO_SHORT:
                    sDescription = "The recording is not long enough for the current measurement.";
                    break;
            }
            if (OnMeasEngineError != null)
                OnMeasEngineError(sDescription);
        }

        void _measEngine_NewMessage(string sMessage)
        {
            // Subscribers receive the raw text before MeasMessage updates the trigger state and
            // advisory.
            if (OnMessage != null)
                OnMessage(sMessage);

            MeasMessage(sMessage);
        }

        void _measEngine_Running()
        {
            this.TracePrint(TraceLevel.Info, _app.ScpiName, "Measurement is running");

            // Only raises OnRunning. The running flag and the status bit are left unchanged.
            if (OnRunning != null)
                OnRunning(true);
        }

        void _measEngine_Paused()
        {
            // Avoid timing probs of Measuring bit getting cleared after meas unloaded.
            _app.MessageService.ClearStatusBit(StatusOperation.Measuring);

            this.TracePrint(TraceLevel.Info, _app.ScpiName, "Measurement is paused");

            if (OnRunning != null)
                OnRunning(false);
        }

        void _measEngine_StateChanged()
        {
            this.TracePrint(TraceLevel.Info, _app.ScpiName, "Measurement state has changed\n");
        }

        void _statMaskPos_MaskedEvent(int newStatus, int MaskedEvent)
        {
            // Keeps masked bits that are set in the new status. For example, status 0b0110 with
            // mask 0b0011 gives 0b0010.
            int condition = newStatus & MaskedEvent;
            string sMessage = "";
            if ((condition & (int)MeasEventBit.NewMessage) != 0)
            {
                try
                {
                    // The top message is fetched only for trace logging, and failures to read it
                    // are ignored.
                    sMessage = (_meas.MeasMessage as IMeasMessage).TopMessage;
                }
                catch { }
            }
            // A masked running bit that is set clears the run flag and the Measuring status bit.
            if ((condition & (int)MeasEventBit.RunningEvent) != 0)
            {
                IsRunningState = false;
            }
            if ((condition & (int)MeasEventBit.NewMessage) != 0) // let the user know the message
                this.TracePrint(TraceLevel.Info, _app.ScpiName, "*** MEAS MESSAGE '{0}'", sMessage);

            // A rising test bit reports a failed test, and the negative handler reports a pass
            // when the bit clears.
            if ((condition & (int)MeasEventBit.TestEvent) != 0 &&
               OnTestPassFail != null)
                OnTestPassFail(false);

            if ((condition & (int)MeasEventBit.ADCOverload) != 0)
            {
                // Sets the overload state and publishes it. The negative handler clears and
                // republishes it.
                _app.StatusBits.AdcOverloadState = true;
                _app.StatusBits.PublishAdcOverloadStatus();
            }
        }

        void _statMaskNeg_MaskedEvent(int newStatus, int MaskedEvent)
        {
            // Inverting the status keeps masked bits that are now clear. For example, status
            // 0b0110 with mask 0b0011 gives 0b0001.
            int condition = ~newStatus & MaskedEvent;
            if ((condition & (int)MeasEventBit.TestEvent) != 0 &&
               OnTestPassFail != null)
                OnTestPassFail(true);

            if ((condition & (int)MeasEventBit.ADCOverload) != 0)
            {
                _app.StatusBits.AdcOverloadState = false;
                _app.StatusBits.PublishAdcOverloadStatus();
            }
        }

        void DataRegisters_OnChange(int index0)
        {
            // The register index is ignored. Names and trace bindings are rebuilt before
            // UpdateMeas takes the lock, and the trace rebinding locks once per trace.
            RefreshDataNames();
            TracesDataRefresh();
            UpdateMeas();
        }

        #endregion
    }
}
