/*
 * Runs one vector signal analysis measurement. It builds the measurement's parameters through
 * state factories and subscribes their change events so that edits stop or update the engine.
 * While the measurement is current, it maps input, reference and hardware settings onto the
 * Hardware object. Start and Stop bracket the active period: they are serialized by
 * StartStopInProgress and _ctrlSync, they connect and disconnect hardware event handlers, and
 * Start replays work deferred while the measurement was not current. ChangeGroup scopes batches of
 * edits, so that restarts requested inside a group collapse into one restart when the outermost
 * group is disposed. The SCPI MEASure, READ and FETch paths end in UpdateMeasReadFetchData, which
 * maps a numeric suffix to a summary, ACP or OBW result.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text.RegularExpressions;

using Microsoft.Win32;
using Registry = Microsoft.Win32.Registry;

using Agilent.Physics;
using BriroDor.Application;
using BriroDor.Application.Controls;
using BriroDor.BackusDsp;
using BriroDor.Common;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.Graph.DrawEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MacUtilities;
using BriroDor.PlatformDatabase;
using BriroDor.Physics;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.StateMachine;
using Agilent.TMFrameworkInternal.DataAnalysis;
using Agilent.TMFrameworkInternal.DataVisualization;
using Agilent.TMFrameworkInternal.InstrumentIO;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;

using BriroDor.Vsa.Interfaces;
using AgtVsaAssetsLib;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using TallalorVsaAssetsLib;

namespace BriroDor.Measurements.VSA
{

    /// <summary>
    /// Subclasses hook in through virtual members such as CreateStateFactory(StateFactoryManager),
    /// BindParamProxies, AddParentKeys, NoValueChanged, TouchRestart, SummaryTraceName,
    /// ParseStringResultToDouble and SoftMaxSpan. In this class these members do nothing or return
    /// empty or null values.
    /// </summary>
    public class VsaMeasurementBase : VsaMeasurementSuper
    {
        public enum StepDirection
        {
            StepUp,
            StepDown,
        }

        /// <summary>
        /// Created in ConnectDisplay, so it stays null until the display is connected. Several
        /// hardware paths (ConfigHw, ReleaseHw, SetHardwareParameter and the reference handlers)
        /// check for null and return early.
        /// </summary>
        public Hardware Hardware;
        protected PhysicsRequestFactory _physics;
        protected IMeasurementStatusBitsManager _statusBits;
        protected bool _isLte;
        /// <summary>
        /// Set true at the start of Start and false in Stop. AbortAndRestart(bool) does nothing
        /// while this is false, and IsActive reports it.
        /// </summary>
        private bool _isMeasStarted;
        /// <summary>
        /// True while Start runs or while the outermost RestartMeasurement call runs. While it is
        /// set, DoAbortAndRestart only records the change and sets _needAbortAndRestart instead of
        /// restarting.
        /// </summary>
        private bool _isMeasStarting;
        /// <summary>
        /// Cleared near the end of the first Start. During that first start it enables input range
        /// dependency adjustment when ranging or automatic front-end gain is available, and it sets
        /// _wasRunning so the engine runs. Before it is cleared, OnApplicationPresetted also pushes
        /// hardware-only parameters.
        /// </summary>
        private bool _isFirstStart = true;
        /// <summary>
        /// Deferred restart request raised while a start is in progress. It is consumed either by
        /// the finally block of Start or by the outermost RestartMeasurement, after _ctrlSync is
        /// released.
        /// </summary>
        private bool _needAbortAndRestart;
        /// <summary>
        /// Set when RestartMeasurement cannot run the engine because it does not exist yet, is
        /// updating, or the measurement is not current. ConnectDisplay replays the request at its
        /// end.
        /// </summary>
        private bool _isStartPending;
        /// <summary>
        /// The single pending-restart flag shared by IsAbortAndRestartPending and by every
        /// ChangeGroup's IsAbortAndRestartPending. AbortAndRestart(bool) sets it when a group is
        /// active, and the outermost group's Dispose acts on it.
        /// </summary>
        private bool _isAbortAndRestartPending;
        /// <summary>
        /// Set by PrepareResources and consumed in Start, which does the actual preparation only
        /// when the measurement starts.
        /// </summary>
        private bool _isPrepareResourcesPending;
        /// <summary>
        /// Set by ReleaseResources(true). When the next Start handles a pending preparation, this
        /// flag makes it re-prepare engine resources and update the measurement. Otherwise only
        /// data registers and traces are refreshed.
        /// </summary>
        private bool _isLoadMesFilePending;
        /// <summary>
        /// Set when diagnostic acquisition data arrives while this measurement is not current.
        /// Start applies the stored arguments through DoUpdateDiagAcqData.
        /// </summary>
        private bool _isDiagAcqUpdatePending;
        /// <summary>
        /// Set when a recall ends. If the engine is not set to run, Start then issues a single
        /// UpdateMeas; the flag is cleared in the finally block of Start.
        /// </summary>
        private bool _hasRecalled;
        /// <summary>
        /// Backs IsRfBbiqRangDepInfoAdjustPending. While it is true, each Start calls Adjust on the
        /// input range dependency info.
        /// </summary>
        private bool _rfBbiqRangeDepInfoAdjustPending;
        /// <summary>
        /// Innermost active ChangeGroup; null means no group is active. Each new group stores the
        /// previous value and restores it when it is disposed.
        /// </summary>
        private ChangeGroup _changeGroup;
        /// <summary>
        /// Group opened for the length of a recall or preset. IsRecalling is true exactly while
        /// this is non-null.
        /// </summary>
        private ChangeGroup _changeGroupPreset;
        /// <summary>
        /// Group held open while UpdateEnable is false, so that restarts requested in that period
        /// accumulate as a pending flag.
        /// </summary>
        private ChangeGroup _changeGroupDeferUpdate;
        /// <summary>
        /// Maps a SCPI fetch suffix index to a summary trace name. It is rebuilt by
        /// SetSummaryResults and takes precedence in UpdateMeasReadFetchData.
        /// </summary>
        protected Hashtable _summaryResultsTable;

        /// <summary>
        /// Most recent diagnostic acquisition arguments. The value is kept so that a deferred
        /// update can apply it at Start.
        /// </summary>
        private DiagAcqEventArgs _currentDiagAcqEventArgs;
        /// <summary>
        /// Re-entry guard for DoAbortAndRestart. The lock on _ctrlSync can be taken again by the
        /// same thread, so this flag is what keeps nested parameter events from restarting again.
        /// </summary>
        private bool _restarting;

        #region Events
        public event MeasRunningEventHandler OnRunning;
        /// <summary>
        /// Fed by Measurement.OnTestPassFail. ConnectDisplay also raises it once with the initial
        /// status.
        /// </summary>
        public event TestEventHandler OnTestPassFail;
        /// <summary>
        /// Forwarded from Measurement.OnWaitTriggerChanged. ConnectDisplay raises it once with
        /// false so subscribers start in the not-waiting state.
        /// </summary>
        public event WaitTriggerHandler OnWaitTriggerChanged;
        /// <summary>
        /// Raised by the outermost ChangeGroup's Dispose after dependencies are resolved and before
        /// any pending restart runs.
        /// </summary>
        public event DelegateChangeGroupEnd OnChangeGroupEnd;

        protected delegate void DelegateNoParm();
        protected delegate void DelegateBoolParm(bool parm);

        public delegate void MeasRunningEventHandler(bool isRunning);
        public delegate void TestEventHandler(bool testPassed);
        public delegate void DelegateChangeGroupEnd();
        public delegate void WaitTriggerHandler(bool waiting);

        #endregion

        #region properties

        public override bool IsRecalling
        {
            get
            {
                return (_changeGroupPreset != null);
            }
            set
            {
                // Setting the current value again is ignored, so a repeated true does not open a
                // second recall group and a repeated false does not dispose a null group.
                if (IsRecalling == value)
                    return;
                if (value)
                {
                    // Entering recall first closes any UpdateEnable deferral group without
                    // requesting a restart. It then forces the next engine run to restart and
                    // opens a recall-mode ChangeGroup, so that parameter edits made during recall
                    // are batched.
                    SetUpdateEnable(true, true, false);
                    if (Measurement != null)
                    Measurement.IsForceRestart = true;
                    _changeGroupPreset = NewChangeGroup(true);
                }
                else
                {
                    // Leaving recall marks a restart as pending before disposing the group. If
                    // that group is the outermost, its Dispose then runs the recall branch of
                    // ChangeGroup.AbortAndRestart. _changeGroupPreset is cleared before Dispose,
                    // so IsRecalling already reads false during that work.
                    _hasRecalled = true;
                    ChangeGroup cg = _changeGroupPreset;
                    _changeGroupPreset.IsAbortAndRestartPending = true;
                    _changeGroupPreset = null;
                    cg.Dispose();
                }
            }
        }

        public override bool IsPresetting
        {
            get { return _isPresetting; }
            set
            {
                // A preset always goes through IsRecalling, so the preset is batched in the same
                // recall-mode ChangeGroup as a state recall.
                IsRecalling = value;
                _isPresetting = value;
                if (!value)
                {
                    // When presetting ends, the run state that Start will restore is taken from
                    // continuous mode, not from whether the engine was running.
                    _wasRunning = Measurement.IsContinuous;
                }
            }
        }

        public override bool IsChangeGroup
        {
            get { return (_changeGroup != null); }
        }

        /// <summary>
        /// True only while ChangeGroup.AbortAndRestart runs on the innermost active group. It lets
        /// AbortAndRestart(bool) act at once instead of only setting the pending flag.
        /// </summary>
        public override bool IsForceChange
        {
            get
            {
                if (!IsChangeGroup)
                    return false;

                return _changeGroup.ForceChange;
            }
        }

        public bool IsFirstStart
        {
            get { return _isFirstStart; }
        }

        /// <summary>
        /// FOR USE BY TRACE ONLY: if IsMeasPresetting, and trace is Starting, then TraceDataObject.IsFrequency=False;
        /// else continue logic normally.
        /// </summary>
        public bool IsMeasPresetting
        {
            get { return _isMeasPresetting; }
            set { _isMeasPresetting = value; }
        }

        /// <summary>
        /// Set on the first Start when RF input power ranging or automatic front-end gain is
        /// available. While it is true, every Start re-runs Adjust on the input range dependency
        /// info.
        /// </summary>
        public bool IsRfBbiqRangDepInfoAdjustPending
        {
            get { return _rfBbiqRangeDepInfoAdjustPending; }
            set { _rfBbiqRangeDepInfoAdjustPending = value; }
        }

        /// <summary>
        /// Configure the hardware for the current measurement
        /// </summary>
        private void ConfigHw()
        {
            // Only the recall branch of ChangeGroup.AbortAndRestart calls this, and only when the
            // measurement is current. SetHardwareParameter calls Hardware.ConfigHw directly
            // instead.
            if (Hardware == null)
                return;

            TracePrint(System.Diagnostics.TraceLevel.Info, "ConfigHw");
            ChanConfigType config = GetCurrentChanConfig();
            Hardware.ConfigHw(config);
        }

        /// <summary>
        /// Vsa2 input maps to IQCh1, Exm input maps to Exm, and any other input, Radio included,
        /// maps to Ch1. UpdateChannelConfig applies the same mapping to both the ChanConfig
        /// parameter and Hardware.
        /// </summary>
        private ChanConfigType GetCurrentChanConfig()
        {
            ChanConfigType config = ChanConfigType.Ch1;
            switch (_inputSignal.Value)
            {
                case SignalInput.Vsa2:
                    config = ChanConfigType.IQCh1;
                    break;
                case SignalInput.Exm:
                    config = ChanConfigType.Exm;
                    break;
                default:
                    config = ChanConfigType.Ch1;
                    break;
            }
            return config;
        }


        /// <summary>
        /// Release the hardware configuration for the current measurement
        /// </summary>
        private void ReleaseHw()
        {
            // Called from Stop after the engine and recording have stopped.
            if (Hardware == null)
                return;

            TracePrint(System.Diagnostics.TraceLevel.Info, "ReleaseHw");
            Hardware.ReleaseHw();
        }

        public bool IsMeasStarted
        {
            get { return _isMeasStarted; }
        }

        public override bool IsDigitalDemod
        {
            get { return false; }
        }

        public override bool IsFskMod
        {
            get { return false; }
        }

        public bool IsParentAppCurrent
        {
            get
            {
                // The application container service is queried on each access. When this is false,
                // ChangeGroup.AbortAndRestart skips all of its work.
                IApplicationContainer appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
                return (ParentApplication == appContainer.CurrentApplication);
            }
        }

        public IMeasurementStatusBitsManager StatusBits
        {
            get { return _statusBits; }
        }

        /// <summary>
        /// If MeasurementParamProxy.IsAbortAndRestartPending is True then
        /// we will AbortAndRestart when the ChangeGroup Dispose()s.
        /// </summary>
        public bool IsAbortAndRestartPending
        {
            get { return _isAbortAndRestartPending; }
            set { _isAbortAndRestartPending = value; }
        }

        public ChangeGroup NewChangeGroup()
        {
            // The new group becomes the innermost active group at once. Dispose it, usually
            // through using, so the previous group is restored and, at the outermost level,
            // dependencies are resolved and pending restarts run.
            return new ChangeGroup(this);
        }

        public ChangeGroup NewChangeGroup(bool isRecall)
        {
            // isRecall selects the restore path in ChangeGroup.AbortAndRestart; IsRecalling passes
            // true.
            return new ChangeGroup(this, isRecall);
        }

        public bool IsLte
        {
            get { return _isLte; }
        }

        #endregion

        #region Change Notification
        /// <summary>
        /// This should be called on discrete data objects not requiring restart, such
        /// as display enable, ViewResults, etc.  The flag is reset after being acknowledged.
        /// </summary>
        public void RestoreIfValueChanged()
        {
            // Refreshes recording, traces and markers without touching the engine.
            // ChangeGroup.AbortAndRestartIfPending does the same when no restart is pending.
            Measurement.Recording.RestoreIfValueChange();
            Traces.RestoreIfValueChangeNew();
            Markers.RestoreIfValueChange();
        }

        /// <summary>
        /// This should be called on discrete data objects where measurements and/or traces have been
        /// explicitly turned off, and the measurement needs to be restarted.
        /// </summary>
        public void Restore()
        {
            Measurement.Recording.Restore();
            // While booting, only the recording is restored. Traces are skipped, and
            // AbortAndRestart would return early anyway.
            if (!IsBooting)
            {
                Traces.Restore();
                AbortAndRestart();
            }

            // Set the ObwVisible or AcpVisible param true.
            int numTraces = (int)DataDictionary[NameStringTrace.NumTraces];
            // Replays the OBW and ACP visibility handlers for every trace index so that derived
            // state follows the stored flags. Their overrides skip DoAbortAndRestart while booting
            // or recalling, so this replay from ConnectDisplay causes no restart.
            for (int ii = 0; ii < numTraces; ii++)
            {
                ObwVisible_ValueChanged(DataDictionary[NameStringMeas.ObwVisibleArray[ii]],
                    null);
                AcpVisible_ValueChanged(DataDictionary[NameStringAcp.AcpVisibleArray[ii]],
                    null);
            }

        }

        /// <summary>
        /// Key patterns whose DataTouched event should also trigger a restart. DataTouched can fire
        /// even when a write leaves the value unchanged. The patterns use the same regex form as
        /// NoValueChanged, and the list is empty here.
        /// </summary>
        protected virtual System.Collections.ArrayList TouchRestart
        {
            get
            {
                return new ArrayList();
            }
        }

        /// <summary>
        /// Regex patterns, each anchored with ^, for keys that must not restart the engine on
        /// ValueChanged. Because matching is by prefix, "^Trace" excludes every key that begins
        /// with Trace, and each listed name also excludes longer keys that start with it.
        /// </summary>
        protected virtual System.Collections.ArrayList NoValueChanged
        {
            get
            {
                return new ArrayList(new string[] {
                                                      //MeasGlobal
                                                      "^"+NameStringRecord.PlayLoop,
						"^"+NameStringRecord.PlaybackOn,
						"^"+NameStringMeas.ConfigDemod,
						"^"+NameStringFastCapt.FastCaptureBlock,
						"^"+NameStringFastCapt.FastCapturePointer,
						"^"+NameStringFastCapt.FastCaptureBlockMax,
						"^"+NameStringMeas.DisplayLayout,

						//Traces
						"^"+NameStringTraces.ActiveTrace,			
						"^Trace",

						// markers
						"^"+NameStringMarker.SelectedMarker,			
						"^"+NameStringMarker.MarkerRef,				
						"^"+NameStringMarker.MarkerTraceNum,			
						"^"+NameStringMarker.MarkerMode,				
						"^"+NameStringMarker.MarkerState,				
						"^"+NameStringMarker.MarkerPolar,				
						"^"+NameStringMarker.MarkerX,					
						"^"+NameStringMarker.MarkerXScpi,				
						"^"+NameStringMarker.MarkerY,					
						"^"+NameStringMarker.MarkerYImag,				
						"^"+NameStringMarker.MarkerZ,					
						"^"+NameStringMarker.MarkerZScpi,				
						"^"+NameStringMarker.MarkerAdjust,			
						"^"+NameStringMarker.MarkerMovePeak,							
						"^"+NameStringMarker.MarkerMoveHigher,							
						"^"+NameStringMarker.MarkerMoveLower,
						"^"+NameStringMarker.MarkerMoveLeft,
						"^"+NameStringMarker.MarkerMoveRight,
						"^"+NameStringMarker.MarkerMoveMin,
						"^"+NameStringMarker.MarkerTrackPeak,			
						"^"+NameStringMarker.MarkerCouple,			
						"^"+NameStringMarker.MarkerTable,
						"^"+NameStringMarker.MarkerBandType,			
						"^"+NameStringMarker.MarkerBandPowerCalc,			
						"^"+NameStringMarker.MarkerBandDensityCalc,			
						"^"+NameStringMarker.MarkerBandSpan,			
						"^"+NameStringMarker.MarkerBandLeft,			
						"^"+NameStringMarker.MarkerBandRight,			
						"^"+NameStringMarker.MarkerToCF,				
						"^"+NameStringMarker.MarkerToRef,				
						"^"+NameStringMarker.MarkerToCFStep,			
						"^"+NameStringMarker.MarkerToStart,			
						"^"+NameStringMarker.MarkerToStop,			
						"^"+NameStringMarker.MarkerDeltaToCF,			
						"^"+NameStringMarker.MarkerDeltaToSpan,			

						"^"+NameStringMeas.UserRestart,
						"^"+NameStringNewMeas.UpdateEnable,
						"^"+NameStringMeas.InputCenterStep,
						"^"+NameStringNewMeas.StartFrequency, 
						"^"+NameStringNewMeas.StopFrequency,
						"^"+NameStringAcp.AcpVisible,	
						"^"+NameStringMeas.ObwVisible,
                     "^" + NameStringIFPath.IFBwCurrent,  // do not restart when this changes due to auto path change
                     "^" + "Microwave Path Control"
                                                   });
            }
        }

        private bool KeyInList(ArrayList list, string key)
        {
            // Returns true on the first pattern that matches the key, and false for an empty list.
            // With ^-anchored entries this is a prefix test: a key such as "TraceX" matches
            // "^Trace", while "MyTrace" does not.
            foreach (string regex in list)
            {
                bool retval = Regex.IsMatch(key, regex);
                if (retval)
                {
                    return true;
                }
            }
            return false;
        }

        protected virtual void InitializeEvents(StringCollection keys)
        {
            // The lists are fetched once because the properties build a new ArrayList on each
            // access.
            ArrayList alNoValueChanged = NoValueChanged;
            ArrayList alTouchRestart = TouchRestart;

            EventHandler ehAdr = new EventHandler(DoAbortAndRestart);
            foreach (string key in keys)
            {
                // "Trace.DemodShow2DAvgLine" starts with Trace and would be excluded by "^Trace",
                // so it is named here to keep its restart subscription.
                if (!KeyInList(alNoValueChanged, key) || key == "Trace.DemodShow2DAvgLine")
                {
                    bool needsTouchRestart = KeyInList(alTouchRestart, key);
                    // A key can resolve to a single parameter or to a parameter array, so both
                    // casts are tried. For an array, every element is subscribed.
                    IParameter parm = DataDictionary[key] as IParameter;
                    if (parm != null)
                    {
                        parm.ValueChanged += ehAdr;
                        if (needsTouchRestart)
                            parm.DataTouched += ehAdr;
                    }
                    IParameterArray parmA = DataDictionary[key] as IParameterArray;
                    if (parmA != null)
                    {
                        foreach (IParameter p in parmA)
                        {
                            p.ValueChanged += ehAdr;
                            if (needsTouchRestart)
                                p.DataTouched += ehAdr;
                        }
                    }
                }

            }


            // These get dedicated handlers: OBW and ACP visibility per trace, UpdateEnable, and
            // pausing. The visibility handlers call DoAbortAndRestart only under their own
            // conditions.
            EventHandler ehObw = new EventHandler(ObwVisible_ValueChanged);
            EventHandler ehAcp = new EventHandler(AcpVisible_ValueChanged);
            int numTraces = (int)DataDictionary[NameStringTrace.NumTraces];
            for (int ii = 0; ii < numTraces; ii++)
            {
                (DataDictionary[NameStringMeas.ObwVisibleArray[ii]] as IParameter).
                    ValueChanged += ehObw;
                (DataDictionary[NameStringAcp.AcpVisibleArray[ii]] as IParameter).
                    ValueChanged += ehAcp;
            }

            (DataDictionary[NameStringNewMeas.UpdateEnable] as IParameter).ValueChanged +=
                new EventHandler(UpdateEnable_ValueChanged);

            // The same handler listens to both events, so writing the current value again still
            // re-syncs the engine's run state.
            EventHandler ehIsPausing = new EventHandler(IsPausing_TouchedOrChanged);
            IsPausing.ValueChanged += ehIsPausing;
            IsPausing.DataTouched += ehIsPausing;
        }

        /// <summary>
        /// Maps IsPausing to the engine's run state: paused means Stop, unpaused means Run(false).
        /// The handler is ignored before Measurement exists, while presetting, and when the engine
        /// already matches, so repeated writes do nothing.
        /// </summary>
        private void IsPausing_TouchedOrChanged(object sender, EventArgs e)
        {
            // if Initializing, don't do anything
            if (Measurement == null || _isPresetting)
                return;

            // if trying to change it to what it already is, don't do anything
            bool run = !IsPausing.Value;
            if (run == Measurement.IsRunning)
                return;

            // go
            if (run)
                Measurement.Run(false);
            else
                Measurement.Stop();
        }
        #endregion

        #region Dynamic Ranging
        private void InitializeDR()
        {
        }

        #endregion

        #region Constructor

        public VsaMeasurementBase(PhysicsRequestFactory phys, IApplication parentApp,
            IMessageService msgService, string dispName, string measName, string scpiName, Xsa.Measurement.Core.MeasConfig measConfig)
			: base(measName, parentApp, false, measConfig)
		{
			// _isBooting stays true until ConnectDisplay finishes initializing. Parameter events
			// raised while the state factories build objects therefore cause no restart, because
			// DoAbortAndRestart and AbortAndRestart(bool) return at once while booting.
			_isBooting = true;

			DisplayName = dispName;
			ScpiName = scpiName;
			_physics = phys;

			_messageService = InstrumentServiceProvider.GetService<IMessageService>();
			_statusBits = _statusBitsManager;

			// The input port subscriptions are added before Initialize, which builds all the state
			// factories and their parameters.
			SubscribeToInputPortRelatedChanges();

			Initialize();
			InitializeApplicationEvents();
		}

		public override bool IsActive
		{
			get { return IsMeasStarted; }
		}

        #endregion

        protected override void OnSignalInputChanged(object sender, EventArgs e)
        {
            TracePrint(System.Diagnostics.TraceLevel.Info, "OnSignalInputChanged");

            //cache the last center frequency for later
            IDoubleParameter cf = DataDictionary[NameStringMeas.InputCenter] as IDoubleParameter;
            // Caches the center frequency before the base handler switches input, so that
            // AfterSignalInputChanged can store it into the previous input's own frequency
            // setting.
            if (cf != null)
            {
                _cachedCenterFreq = (double)cf.Value;
            }
            else
            {
                _cachedCenterFreq = null;
            }

            // In continuous mode, input port support is checked with true before the switch is
            // applied.
            if (ContinuousMode.Value)
            {
                CheckInputPortSupport(true);
            }

            base.OnSignalInputChanged(sender, e);

            //if we are current, reassign the hardware channel configuration
            if (IsCurrentMeas && IsMeasStarted)
            {
                // Channel configuration is redone here only while this measurement is current and
                // started. Otherwise Start rebuilds it through UpdateChannelConfig(true).
                UpdateChannelConfig(false);
            }
        }

        private void UpdateChannelConfig(bool forceUpdateConfiguration)
        {
            //update the hardware settings
            IEnumParameter cc = DataDictionary[NameStringMeas.ChanConfig] as IEnumParameter;

            // Rebuilds when forced, or when ChanConfig disagrees with the input mapping. Example:
            // Exm input with ChanConfig Ch1 is a mismatch, so the engine stops if it was running
            // and Exm is written to both the parameter and Hardware. Then the state is pushed, the
            // measurement reloaded, span limits adjusted and initialization forced before the
            // restart.
            if (forceUpdateConfiguration ||
                (_inputSignal.Value == SignalInput.Radio && (ChanConfigType)cc.Value != ChanConfigType.Ch1)
             || (_inputSignal.Value == SignalInput.Exm && (ChanConfigType)cc.Value != ChanConfigType.Exm)
             || (_inputSignal.Value == SignalInput.Vsa2 && (ChanConfigType)cc.Value != ChanConfigType.IQCh1))
            {

                //stop and update
                bool wasRunning = Measurement.IsRunning;
                if (wasRunning)
                    StopMeasurement();

                // The ChangeGroup batches the ChanConfig write and the reloaded settings, so their
                // parameter events collapse into at most one restart at Dispose.
                using (ChangeGroup cg = NewChangeGroup())
                {
                    switch (_inputSignal.Value)
                    {
                        case SignalInput.Vsa2:
                            cc.Value = ChanConfigType.IQCh1;
                            Hardware.ChannelConfig = ChanConfigType.IQCh1;
                            break;
                        case SignalInput.Exm:
                            cc.Value = ChanConfigType.Exm;
                            Hardware.ChannelConfig = ChanConfigType.Exm;
                            break;
                        default:
                            cc.Value = ChanConfigType.Ch1;
                            Hardware.ChannelConfig = ChanConfigType.Ch1;
                            break;
                    }

                    Hardware.SetInState(Measurement.State);

                    // Recall saved analysis settings combined with new settings
                    Measurement.LoadMeasurement();

                    // With true, span limits are left untouched while a recording is playing back.
                    AdjustSpanMaxAndDefaults(true);

                    InitMeasurement();
                }

                //start
                if (wasRunning)
                    RestartMeasurement();
            }
        }

        protected void AfterSignalInputChanged(object sender, EventArgs e)
        {
            // Runs after the input value has changed, so PreviousValue names the input that was
            // active. Example: switching from Radio to Vsa2 with a cached center of 1 GHz stores 1
            // GHz into the Radio frequency parameter. Nothing is stored if no center was cached,
            // InputCenter is not an InputFreqSetParameter, or the previous input is some other
            // value.
            if (!_cachedCenterFreq.HasValue)
                return;

            InputFreqSetParameter freq = DataDictionary[NameStringMeas.InputCenter] as InputFreqSetParameter;
            if (freq == null)
                return;

            if (_inputSignal.PreviousValue == SignalInput.Radio)
            {
                IFrequencyParameter parm = freq.GetFreqParm(SignalInput.Radio);
                parm.Value = (double)_cachedCenterFreq;
                return;
            }

            if (_inputSignal.PreviousValue == SignalInput.Vsa2)
            {
                IFrequencyParameter parm = freq.GetFreqParm(SignalInput.Vsa2);
                parm.Value = (double)_cachedCenterFreq;
                return;
            }

            if (_inputSignal.PreviousValue == SignalInput.Exm)
            {
                IFrequencyParameter parm = freq.GetFreqParm(SignalInput.Exm);
                parm.Value = (double)_cachedCenterFreq;
                return;
            }
            return;
        }

        #region Notification of state changes

        protected override void SubscribeToInputPortRelatedChanges()
        {
            // Called from the constructor. The base subscriptions come first, then
            // AfterSignalInputChanged is attached so it runs after the input value has changed.
            TracePrint(System.Diagnostics.TraceLevel.Info, "SubscribeToInputPortRelatedChanges");
            base.SubscribeToInputPortRelatedChanges();
            _inputSignal.AfterValueChanged += new System.EventHandler(AfterSignalInputChanged);
        }

        /// <summary>
        /// External mixing input changes trigger nothing for this measurement.
        /// </summary>
        protected override void SubscribeToExtMixingInputChanges()
        {
        }
        #endregion

        #region Overrides of Application Events
        protected override void OnApplicationStateSaving(object sender, EventArgs e) { DebugPrint("Save State, before Save"); }
        protected override void OnApplicationStateRecalling(object sender, EventArgs e)
        {
            // Raises the span limit to the default span value before a recall starts, so that
            // recalled spans up to that value can be written. It then enters recall mode, which
            // opens a recall ChangeGroup.
            IDoubleParameter paramSpan = DataDictionary[NameStringMeas.InputSpan] as IDoubleParameter;
            paramSpan.MaxValue = paramSpan.DefaultValue;
            IsRecalling = true;
        }

        protected override void OnApplicationStateRecalled(object sender, EventArgs e)
        {
            IsRecalling = false;
        }

        protected override void OnApplicationPresetting(object sender, EventArgs e)
        {
            // sender carries the SaveRecallType flags. _presetType keeps them with Applyingpreset
            // added; OnPresetting later clears that flag and OnApplicationPresetted resets the
            // field to 0. Only standard and system presets enter presetting mode and its recall
            // group.
            _presetType = (SaveRecallType)sender | SaveRecallType.Applyingpreset;
            if (((SaveRecallType)sender & (SaveRecallType.Standardpreset | SaveRecallType.Systempreset)) != 0)
                IsPresetting = true;
        }

        protected override void OnApplicationPresetted(object sender, EventArgs e)
        {
            // Ending presetting disposes the recall group through IsRecalling, which can run the
            // batched restart. Before the first Start, hardware-only parameters are also pushed
            // once.
            IsPresetting = false;
            _presetType = 0;
            if (IsFirstStart)
            {
                SetAllHwParameters();
                
                // Make sure Input Range field shows 30dBm after power-up in EXM mode
                if (_inputSignal.Value == SignalInput.Exm)
                {
                    FrequencySetParameter inputParam = DataDictionary.SafeGet<FrequencySetParameter>(NameStringMeas.InputCenter);
                    inputParam.Preset();
                }
            }

            // Make sure BBIQ InputSkew I/Q are disabled after preset/power up
            IParameter bbiqInputSkewI = DataDictionary["BBIQ InputSkew I"] as IParameter;
            bbiqInputSkewI.Enabled = false;

            IParameter bbiqInputSkewQ = DataDictionary["BBIQ InputSkew Q"] as IParameter;
            bbiqInputSkewQ.Enabled = false;
        }

        protected override void OnModePresetting(object sender, EventArgs e)
        {
            // Uses the same span widening as OnApplicationStateRecalling, before the mode preset
            // writes the default span.
            IDoubleParameter paramSpan = DataDictionary[NameStringMeas.InputSpan] as IDoubleParameter;
            paramSpan.MaxValue = paramSpan.DefaultValue;

            IFrequencyParameter paramResBw = DataDictionary[NameStringMeas.ResBW] as IFrequencyParameter;
            //b/c ResBW max is dependant on current IF Path Selection antenna which cannot
            //be known before preset, we set default RBW and MaxSpanAvailable must return a max span
            //even though the antenna has not yet been set
            //note: b/c ResBW.DefaultValueIsSet=true, this defauolt gets used. b/c it also reclamps
            //paramResBW.DefaultValue, the max is also corrected (but this doesn't really matter
            // because nobody is going to read it before anyway) 
            paramResBw.DefaultValue = DefaultRbwSpanRatio * MaxSpanAvailable();

            //Make Summary length parameter max visible (before trigger parameters are connected)
            IIntParameter paramFastCaptureBlock = DataDictionary[NameStringFastCapt.FastCaptureBlock] as IIntParameter;
            paramFastCaptureBlock.MaxValue = int.MaxValue;
        }

        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);
            // Clears Applyingpreset once the base preset has begun, leaving only the original type
            // flags in _presetType.
            _presetType &= ~SaveRecallType.Applyingpreset;
        }

        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);

            int numTraces = (int)DataDictionary[NameStringTrace.NumTraces];
            // Trace indexes are 1-based here. X reference value and position are editable only
            // when X auto scaling is off, and X width additionally requires a linear X axis.
            for (int ii = 1; ii <= numTraces; ii++)
            {
                IBooleanParameter paramXScaleAuto = MeasUtil.StateIndex1(DataDictionary, NameStringTrace.XScaleAuto, ii) as IBooleanParameter;
                IBooleanParameter paramXLog = MeasUtil.StateIndex1(DataDictionary, NameStringTrace.XLog, ii) as IBooleanParameter;
                MeasUtil.StateIndex1(DataDictionary, NameStringTrace.XRefValue, ii).Enabled = !paramXScaleAuto.Value;
                MeasUtil.StateIndex1(DataDictionary, NameStringTrace.XWidth, ii).Enabled = !paramXScaleAuto.Value && !paramXLog.Value;
                MeasUtil.StateIndex1(DataDictionary, NameStringTrace.XRefPos, ii).Enabled = !paramXScaleAuto.Value;
            }
            //set up the enabling of the RBW 1MHz entry
            IEnumParameter paramRbwType = DataDictionary[NameStringMeas.RbwType] as IEnumParameter;
            IBooleanParameter rbw1MHzEnable = DataDictionary[NameStringNewMeas.AutoFreqPoints] as IBooleanParameter;
            EnumMemberInfo[] emi = paramRbwType.Members.GetEnumMemberInfo();

            // The Min RBW type member is enabled exactly when AutoFreqPoints is off. The loop
            // stops at the first Min member.
            foreach (EnumMemberInfo info in emi)
            {
                if (info.EnumValue.Equals(RBWType.Min))
                {
                    info.Enabled = !rbw1MHzEnable.Value;
                    break;
                }
            }
        }
        #endregion

        #region Connect and disconnect for Reference/InputSource controlling MainExe parameters
        private void ConnectRefSource()
        {
            // Called from Start. Each handler is registered through EventsManager and then invoked
            // once, so that Hardware reflects the current parameter values at start. Either
            // parameter may be absent, in which case it is skipped.
            IEnumParameter roscParam = DataDictionary["Reference Oscillator"] as IEnumParameter;
            IFrequencyParameter fregRefParam = DataDictionary["Ext. FreqRef"] as IFrequencyParameter;
            if (roscParam != null)
            {
                // add handler
                EventsManager.Add(roscParam, new EventHandler(OnRoscValueChanged));
                // call handler to initialize state of MainExe object
                OnRoscValueChanged(roscParam, null);
            }
            if (fregRefParam != null)
            {
                // add handler
                EventsManager.Add(fregRefParam, new EventHandler(OnRefFreqValueChanged));
                // call handler to initialize state of MainExe object
                OnRefFreqValueChanged(fregRefParam, null);
            }
        }
        /// <summary>
        /// Don't listen to the RF confg points in stop mode.
        /// Because IsCurrentMeas still = true after Stop is called we need this
        /// function to disconnect the events
        /// </summary>
        private void DisconnectRefSource()
        {
            // Each removal passes a new delegate for the same method and names the ValueChanged
            // event, mirroring the Add calls in ConnectRefSource.
            IEnumParameter roscParam = DataDictionary["Reference Oscillator"] as IEnumParameter;
            IFrequencyParameter fregRefParam = DataDictionary["Ext. FreqRef"] as IFrequencyParameter;
            if (roscParam != null)
            {
                // remove handler
                EventsManager.Remove(roscParam, new EventHandler(OnRoscValueChanged), "ValueChanged");
            }
            if (fregRefParam != null)
            {
                // remove handler
                EventsManager.Remove(fregRefParam, new EventHandler(OnRefFreqValueChanged), "ValueChanged");
            }
        }
        private void ConnectInputSource()
        {
            // Called from Start. The half-duplex port is subscribed only on a one-box tester whose
            // platform database reports TwoHalfDuplexRFIOAvailable; a missing entry counts as
            // false. The handler is then invoked once. It re-reads every port parameter itself, so
            // the sender passed does not affect the result.
            IEnumParameter inputPort = DataDictionary["Input Port"] as IEnumParameter;
            IEnumParameter rfInputPort = DataDictionary["RF Input Port"] as IEnumParameter;
            IEnumParameter inputArefPort = DataDictionary["Input Aref"] as IEnumParameter;
            IEnumParameter halfDuplexPort = DataDictionary["RF Half Duplex Input Port"] as IEnumParameter;
            var diagMeasure = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            bool twoHalfDuplexRFIOAvailable = BriroDor.Types.ExtensionMethods.SafeGet(diagMeasure, "TwoHalfDuplexRFIOAvailable", false);
            if (inputPort != null)
            {
                //add handler
                EventsManager.Add(inputPort, new EventHandler(OnRfInputChanged));
            }
            if (rfInputPort != null)
            {
                //add handler
                EventsManager.Add(rfInputPort, new EventHandler(OnRfInputChanged));
            }
            if (inputArefPort != null)
            {
                //add handler
                EventsManager.Add(inputArefPort, new EventHandler(OnRfInputChanged));
            }
            if (halfDuplexPort != null && IsOneBoxTester && twoHalfDuplexRFIOAvailable)
            {
                // add handler
                EventsManager.Add(halfDuplexPort, new EventHandler(OnRfInputChanged));
            }
            //call handler to initialize state of MainExe object
            OnRfInputChanged(inputPort, null);
        }
        private void DisconnectInputSource()
        {
            // Uses the same conditions as ConnectInputSource, so the half-duplex handler is
            // removed under the same platform and product checks under which it was added.
            IEnumParameter inputPort = DataDictionary["Input Port"] as IEnumParameter;
            IEnumParameter rfInputPort = DataDictionary["RF Input Port"] as IEnumParameter;
            IEnumParameter inputArefPort = DataDictionary["Input Aref"] as IEnumParameter;
            IEnumParameter halfDuplexPort = DataDictionary["RF Half Duplex Input Port"] as IEnumParameter;
            var diagMeasure = DataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            bool twoHalfDuplexRFIOAvailable = diagMeasure.SafeGet("TwoHalfDuplexRFIOAvailable", false);
            if (inputPort != null)
            {
                //remove handler
                EventsManager.Remove(inputPort, new EventHandler(OnRfInputChanged), "ValueChanged");
            }
            if (rfInputPort != null)
            {
                //remove handler
                EventsManager.Remove(rfInputPort, new EventHandler(OnRfInputChanged), "ValueChanged");
            }
            if (inputArefPort != null)
            {
                //remove handler
                EventsManager.Remove(inputArefPort, new EventHandler(OnRfInputChanged), "ValueChanged");
            }
            if (halfDuplexPort != null && IsOneBoxTester && twoHalfDuplexRFIOAvailable)
            {
                EventsManager.Remove(halfDuplexPort, new EventHandler(OnRfInputChanged), "ValueChanged");
            }
        }
        #endregion

        #region Hardware.RefLockBwSource will map to ReferenceBandwidthMode
        /// <summary>
        /// verify the right state defined in CCPs matches the state of HW param
        /// </summary>
        public void SyncFreqRefLockBw()
        {
            // First copies the user-facing lock bandwidth into the hardware-side enum: Wide maps
            // to Wide, and Narrow or any other value maps to Narrow. Then, only when this
            // measurement is current and Hardware exists, it pushes the value through
            // SetHardwareParameter with forced restart, and only if Hardware reports a different
            // value.
            IEnumParameter recentBandwidth = DataDictionary[NameStringNewMeas.ExtFreqRefLockBwHw] as IEnumParameter;
            IEnumParameter uiRecentBandwidth = DataDictionary["ExtFreqRefLockBW"] as IEnumParameter;
            if (uiRecentBandwidth != null && recentBandwidth != null)
            {
                switch ((ExtRefLockBwType)uiRecentBandwidth.Value)
                {
                    case ExtRefLockBwType.Wide:
                        recentBandwidth.Value = ExtRefLockBwHwParmType.Wide;
                        break;
                    case ExtRefLockBwType.Narrow:
                    default:
                        recentBandwidth.Value = ExtRefLockBwHwParmType.Narrow;
                        break;
                }
            }
            if (IsCurrentMeas && Hardware != null && recentBandwidth != null)
            {
                ExtRefLockBwHwParmType newBwHw = (ExtRefLockBwHwParmType)recentBandwidth.Value;
                ExtRefLockBwHwParmType currentBwHw = (ExtRefLockBwHwParmType)Hardware.GetHardwareParameter(recentBandwidth.Key);
                if (newBwHw != currentBwHw)
                {
                    SetHardwareParameter(recentBandwidth.Key, true);
                }
            }
        }

        #endregion

        #region Event handlers for Reference/InputSource

        /// <summary>
        /// When EXTERNAL frequency ref is used for the reference oscillator -
        /// this reads the ExtFreqRef delay (default delay is 1 sec)
        /// </summary>
        private void OnRefFreqValueChanged(object sender, EventArgs e)
        {
            // Writes the external reference frequency to Hardware only when it differs from
            // Hardware.ExtRefFreq. A running engine is stopped around the write and restarted
            // through RestartMeasurement, which may defer the run.
            IFrequencyParameter src = sender as IFrequencyParameter;
            if (Measurement == null)
            {
                return;
            }
            double value = src.Value;
            if (Hardware == null)
                return;

            double prevValue = Hardware.ExtRefFreq;
            if (value != prevValue)
            {
                bool needRestore = Measurement.IsRunning;
                if (needRestore)
                    StopMeasurement();

                Hardware.ExtRefFreq = src.Value;

                if (needRestore)
                    RestartMeasurement();
            }
        }
        /// <summary>
        /// Sets the appropriate hardware state whenever the main object changes.
        /// </summary>
        private void OnRoscValueChanged(object sender, EventArgs e)
        {

            // Follows the same pattern as OnRefFreqValueChanged: stop if running, set
            // Hardware.ReferenceSource, restart. This happens only when the selected oscillator
            // differs from the hardware's current source.
            IEnumParameter src = sender as IEnumParameter;
            ReferenceOscillator value = (ReferenceOscillator)src.Value;
            if (Measurement == null)
            {
                return;
            }

            if (Hardware == null)
                return;

            if (value != Hardware.ReferenceSource)
            {
                bool needRestore = Measurement.IsRunning;
                if (needRestore)
                    StopMeasurement();

                Hardware.ReferenceSource = value;
                if (needRestore)
                    RestartMeasurement();
            }
        }

        private void OnRfInputChanged(object sender, EventArgs e)
        {
            if (Measurement == null)
            {
                return;
            }

            // Resolves a single VsaInputType and applies it only if it differs from
            // Hardware.VsaRfInputPort, stopping and restarting a running engine around the write.
            // Precedence: an active Aref calibrator wins, then a Radio input selects by port. Any
            // other input returns without touching Hardware.
            var inputType = VsaInputType.DefaultFrontPanel;

            IEnumParameter inputParam = DataDictionary["Input Port"] as IEnumParameter;
            IEnumParameter rfInputParam = DataDictionary["RF Input Port"] as IEnumParameter;
            IEnumParameter inputArefParam = DataDictionary["Input Aref"] as IEnumParameter;
            IEnumParameter halfDuplexPort = DataDictionary["RF Half Duplex Input Port"] as IEnumParameter;

            // Calibrator values not listed keep DefaultFrontPanel.
            if (inputArefParam != null && (RFCalibrator)inputArefParam.Value != RFCalibrator.Off)
            {
                switch ((RFCalibrator)inputArefParam.Value)
                {
                    case RFCalibrator.Ref64:
                        inputType = VsaInputType.Ref122Mhz;
                        break;
                    case RFCalibrator.Ref080:
                        inputType = VsaInputType.Trans900Mhz;
                        break;
                    case RFCalibrator.Ref000:
                        inputType = VsaInputType.Dc2Dc;
                        break;
                }
            }
            else if (inputParam != null && (SignalInput)inputParam.Value == SignalInput.Radio)
            {
                // On a one-box tester the RF input port selects the type. Ports not listed keep
                // DefaultFrontPanel.
                if (IsOneBoxTester && (rfInputParam != null))
                {
                    var singalControlRfIO = (RfInputPort)rfInputParam.Value;
                    switch (singalControlRfIO)
                    {
                        case RfInputPort.Rfio:
                            // With two half-duplex RFIO paths, the Rfio port is further split by
                            // the half-duplex destination, DUT1 or DUT2.
                            var twoHalfDuplexRFIOAvailable = DataDictionary.SafeGet<Hashtable>("PlatformDatabase").SafeGet("TwoHalfDuplexRFIOAvailable", false);
                            if (twoHalfDuplexRFIOAvailable)
                            {
                                var halfDuplexDest = (RfHalfDuplexPort)halfDuplexPort.Value;
                                if (halfDuplexDest == RfHalfDuplexPort.DUT1)
                                    inputType = VsaInputType.Dut1NonSwitched;
                                else if (halfDuplexDest == RfHalfDuplexPort.DUT2)
                                    inputType = VsaInputType.Dut2NonSwitched;
                                else
                                    AssertUtil.DebugAssert("Unhandled half duplex port.");
                            }
                            else
                                inputType = VsaInputType.RfioPort;
                            break;
                        case RfInputPort.Port6:
                            inputType = VsaInputType.FrontPanelNoPreamp;
                            break;
                        case RfInputPort.Port7:
                            inputType = VsaInputType.AuxPort;
                            break;
                        case RfInputPort.Port8:
                            inputType = VsaInputType.RearPanelNoPreamp;
                            break;
                        case RfInputPort.Port9:
                            inputType = VsaInputType.RearPanel;
                            break;
                        default:
                            break;
                    }
                }
                else if (IsModularTRX && (rfInputParam != null))
                {
                    // On a modular transceiver tester only Rfio, Port8 and Port7 are mapped. Port8
                    // maps to RearPanel here, whereas the one-box mapping sends it to
                    // RearPanelNoPreamp.
                    var singalControlRfIO = (RfInputPort)rfInputParam.Value;
                    switch (singalControlRfIO)
                    {
                        case RfInputPort.Rfio:
                            inputType = VsaInputType.RfioPort;
                            break;
                        case RfInputPort.Port8:
                            inputType = VsaInputType.RearPanel;
                            break;
                        case RfInputPort.Port7:
                            inputType = VsaInputType.AuxPort;
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // Inputs other than Radio leave the hardware port as it is, even when a port
                // parameter changed.
                return;
            }

            if (inputType != Hardware.VsaRfInputPort)
            {
                bool needRestore = Measurement.IsRunning;
                if (needRestore)
                    StopMeasurement();

                Hardware.VsaRfInputPort = inputType;
                if (needRestore)
                    RestartMeasurement();
            }
        }

        private bool IsOneBoxTester
        {
            get
            {
                // The system application service is queried on each access. The result is true
                // only for the VectorSignalAnalysis product family.
                ISystemApplication systemApp = InstrumentServiceProvider.GetService<ISystemApplication>();
                if (ProductFamilyEnum.VectorSignalAnalysis == systemApp.ProductFamily)
                    return true;
                return false;
            }
        }

        private bool IsModularTRX
        {
            get
            {
                ISystemApplication systemApp = InstrumentServiceProvider.GetService<ISystemApplication>();
                return (ProductFamilyEnum.ModularTransceiverTester == systemApp.ProductFamily);
            }
        }
        #endregion

        #region Miscellaneous

        protected override void Initialize()
        {
            base.Initialize();

            // Called from the constructor. "/|" becomes "/", then any remaining "|" becomes a
            // space; for example "A/|B|C" gives "A/B C".
            string dispTitle = DisplayName.Replace("/|", "/").Replace('|', ' ');
            _viewAdapter.InitializeDisplayTitle(dispTitle, MeasurementViewAdapter.DisplayTitleScpi.None);

            // Active IF path information may be needed before the Meas gets a chance to Prepare; make it available in data dictionary
            _dataDictionary["ActiveIFDB"] = new ActiveIFDatabase(_dataDictionary, IFPathSelection.Auto, false);

            // CreateStateFactory builds every parameter and subscribes restart events. The
            // serializers and immediate actions below look up parameters that only exist after it
            // runs.
            CreateStateFactory();

            DataSerializers.Add(DataContainerType.Recording, new RecordingSerializer(this));
            DataSerializers.Add(DataContainerType.Traces, new TraceDataSerializer(this));
            DataSerializers.Add(DataContainerType.Registers, new RegisterDataSerializer(this)); // Adding Data Registers to this measurement

            InitializeDR();

            // The PauseResume and FullSpan immediate actions are wired to TogglePauseResume and
            // FullSpan. The same local variable is reused for both lookups.
            VsaImmediateAction iaPauseResume = DataDictionary[NameStringNewMeas.PauseResume] as VsaImmediateAction;
            iaPauseResume.OnAction += new VsaImmediateAction.ActionEventHandler(TogglePauseResume);

            iaPauseResume = DataDictionary[NameStringNewMeas.FullSpan] as VsaImmediateAction;
            iaPauseResume.OnAction += new VsaImmediateAction.ActionEventHandler(FullSpan);
        }

        private void FullSpan()
        {
            // Writes the span parameter's default value, which AdjustSpanMaxAndDefaults sets to
            // MaxSpanAvailable. The write raises ValueChanged like any user edit.
            IFrequencyParameter paramSpan = DataDictionary[NameStringMeas.InputSpan] as IFrequencyParameter;
            paramSpan.Value = paramSpan.DefaultValue;
        }

        private void TogglePauseResume()
        {
            // Unlike IsPausing_TouchedOrChanged, this toggles the engine directly and does not
            // write IsPausing.
            if (Measurement.IsRunning)
                Measurement.Stop();
            else
                Measurement.Run(false);
        }

        private StringCollection IntersectKeys(StringCollection beforeKeys, StringCollection afterKeys)
        {
            // Returns the keys present after but not before. Each before-key is removed from
            // afterKeys in place, so the returned collection is the afterKeys object itself.
            // Example: before {A,B} and after {A,B,C,D} gives {C,D}.
            StringCollection foundKeys = afterKeys;
            for (int i = 0; i < beforeKeys.Count; i++)
            {
                foundKeys.Remove(beforeKeys[i]);
            }
            return foundKeys;
        }

        private static void AddDictionary(NameValueCollection colDst, NameValueCollection colSrc)
        {
            // Null collections are skipped. NameValueCollection.Add appends rather than replaces,
            // so a key supplied by several factories ends up holding their values joined by
            // commas.
            if (colSrc == null || colDst == null) return;
            foreach (string k in colSrc.Keys)
                colDst.Add(k, colSrc[k]);
        }

        /// <summary>
        /// Member data objects in the base MeasurementPanelBase don't have to be repeated here.
        /// The sharing collection for those should be included in those parameter classes.
        /// </summary>
        /// <returns></returns>
        public static NameValueCollection SharingCollection(IDataDictionary data)
        {
            // Merges the factories' sharing collections in the order listed. The IFPath and
            // FastCapt factories need the data dictionary to build theirs.
            NameValueCollection sharingCollection = new NameValueCollection();
            AddDictionary(sharingCollection, MeasStateFactory.SharingCollection());
            AddDictionary(sharingCollection, RecordStateFactory.SharingCollection());
            AddDictionary(sharingCollection, NewMeasStateFactory.SharingCollection());
            AddDictionary(sharingCollection, SharedIdenStateFactory.SharingCollection());
            AddDictionary(sharingCollection, IFPathStateFactory.SharingCollection(data));
            AddDictionary(sharingCollection, FastCaptStateFactory.SharingCollection(data));
            AddDictionary(sharingCollection, uWPathStateFactory.SharingCollection());
            AddDictionary(sharingCollection, BBIQRangeParamFactory.SharingCollection());
            return sharingCollection;
        }

        /// <summary>
        /// Hook for subclasses to add their own factories. It is called after the base factories
        /// and array element entries exist and before the key snapshot that drives event
        /// subscription.
        /// </summary>
        protected virtual void CreateStateFactory(StateFactoryManager factoryManager)
        {
        }

        protected virtual void CreateStateFactory()
        {
            // Called from Initialize. Keys are snapshotted before and after all factories run, and
            // only the new keys are passed to InitializeEvents. Parameters that existed beforehand
            // get no restart subscriptions here.
            Measurement.DebugWriteStateFile(this);

			// The delegate makes SCPI read and fetch results come from UpdateMeasReadFetchData.
			_measReadFetch = new MeasReadFetch(ScpiName, 66, false, new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));

            StateFactoryManager sfm = new StateFactoryManager(DataDictionary, ScpiExtender);

            StringCollection beforeKeys = DataPersist.StrColKeys(DataDictionary);

            MeasStateFactory measStateFactory = new MeasStateFactory(this);
            sfm.Add(measStateFactory, true);
            sfm.Add(new NewMeasStateFactory(this, measStateFactory.InputImpedance), true);
            sfm.Add(new AcpStateFactory(this), true);
            sfm.Add(new RecordStateFactory(this, measStateFactory.InputImpedance), true);

            // create multiple trace states
            for (int ii = 0; ii < MAX_NUM_TRACE_COUNT; ii++)
            {
                 // Per-trace state factories are numbered from 1 up to MAX_NUM_TRACE_COUNT.
                 sfm.Add(new TraceInxStateFactory(this, ii + 1, true, ""), true);
            }
            sfm.Add(new TraceStateFactory(this, "TraceStateFactory", true, -1, ""), true); // -1 means no current trace number

            sfm.Add(new TracesStateFactory(this), true);
            sfm.Add(new MarkerStateFactory(this, false), true);
            sfm.Add(new IFPathStateFactory(this), true);
            sfm.Add(new FastCaptStateFactory(this), true);
            sfm.Add(new uWPathStateFactory(this, UWPathDefaultToBypass), true);
            sfm.Add(new BBIQRangeParamFactory(DataDictionary, false, ScpiName), true);
            sfm.Add(new ExmStateFactory(this), true);

            // Array element entries, subclass factories, related-object connections and dependency
            // resolver initialization all happen before the after snapshot, so keys they add are
            // subscribed too.
            CreateArrayElementEntries();
            CreateStateFactory(sfm);
            ConnectRelatedDataObjects();
            DependencyResolver.Init();
            StringCollection afterKeys = DataPersist.StrColKeys(DataDictionary);
            StringCollection keys = IntersectKeys(beforeKeys, afterKeys);
            // Diagnostic acquisition updates are subscribed after events, so that the main
            // parameter subscriptions are in place first.
            InitializeEvents(keys);
            //When MainExe get updated diag data file(s)
            measStateFactory.DiagParamGroup.UpdateDiagAcqData += new EventHandler(UpdateDiagAcqData);
        }
        private void UpdateDiagAcqData(object sender, EventArgs e)
        {
            // Applies the new acquisition source at once if this measurement is current; otherwise
            // it keeps the arguments and flags the update for Start. Arguments of another type
            // clear the stored arguments and change nothing else.
            _currentDiagAcqEventArgs = e as DiagAcqEventArgs;
            if (_currentDiagAcqEventArgs != null)
            {
                if (IsCurrentMeas)
                {
                    DoUpdateDiagAcqData();
                }
                else
                {
                    _isDiagAcqUpdatePending = true;
                }
            }
        }

        private void DoUpdateDiagAcqData()
        {
            // Copies the location, location type and simulation type to Hardware and clears the
            // pending flag. With no stored arguments it does nothing, and the flag keeps its
            // value.
            if (_currentDiagAcqEventArgs != null)
            {
                Hardware.DataLocation = _currentDiagAcqEventArgs.PhysicsSourceLocation;
                Hardware.DataLocationType = _currentDiagAcqEventArgs.PhysicsSourceLocationType;
                Hardware.DataSimulationType = _currentDiagAcqEventArgs.SimulationType;
                _isDiagAcqUpdatePending = false;
            }
        }

        protected void InitMeasurement()
        {
            // Only the current measurement asks the engine to force a full initialization; other
            // measurements are left alone.
            lock (_ctrlSync)
            {
                if (Measurement != null)
                {
                    if (IsCurrentMeas)
                    {
                        Measurement.SetForceInitialize();
                    }
                }
            }
        }

        protected void RestartMeasurement()
        {
            // sentinel is true only for the outermost call, made when no start is already in
            // progress. Example: Start sets _isMeasStarting and then calls this method, so
            // sentinel is false and the deferred restart is left for the finally block of Start.
            bool sentinel = !_isMeasStarting;
            _isMeasStarting = true;
            lock (_ctrlSync)
            {
                // The engine runs only when it exists, is not in the middle of an update, and the
                // measurement is current. Otherwise _isStartPending records the request, and
                // ConnectDisplay retries it.
                if (Measurement != null && !Measurement.IsUpdating && IsCurrentMeas)
                {
                    _isStartPending = false;
                    Measurement.Run(true);
                }
                else
                {
                    _isStartPending = true;
                }
            }
            // Only the outermost caller runs the deferred AbortAndRestart and clears
            // _isMeasStarting, and it does so after the lock is released.
            if (sentinel)
            {
                if (_needAbortAndRestart)
                {
                    _needAbortAndRestart = false;
                    AbortAndRestart();
                }
                _isMeasStarting = false;
            }
        }

        public override bool IsIdle()
        {
			return true;
		}

		public override void ContModeChange(bool contMode)
        {
            // contMode is not used. The engine is simply run with Run(false), unless a start is in
            // progress or the measurement is booting.
            if (Measurement != null && !_isMeasStarting && !IsBooting)
            {
                Measurement.Run(false);
            }
        }

        protected void StopMeasurement()
        {
            // Does nothing before Measurement exists. Callers that stop around a hardware write
            // pair it with RestartMeasurement.
            if (Measurement != null)
            {
                Measurement.Stop();
            }
        }

        public virtual string MeasurementFile(int numChannels)
        {
            return "";
        }

        public virtual void MeasurementBeforeInitialize()
        {
        }

        public virtual void ConnectDisplay(ResultControl[] resultCtls, DrawEngineCtl[] traceCtls,
            ISynchronizeInvoke uiSync)
        {
            // Forms overload: it passes no WPF controls, so the protected overload creates Traces
            // and Markers as form views.
            ConnectDisplay(resultCtls, traceCtls, (BriroDor.Graph.DrawEngine.Wpf.DrawEngineCtl[])null, uiSync);
        }

        public virtual void ConnectDisplay(BriroDor.Graph.DrawEngine.Wpf.DrawEngineCtl[] traceCtls,
            ISynchronizeInvoke uiSync)
        {
            // WPF overload: it passes no form controls. With WPF controls given, the protected
            // overload does not create Traces or Markers itself.
            ConnectDisplay(null, null, traceCtls, uiSync);
        }

        protected virtual void ConnectDisplay(ResultControl[] resultCtls, DrawEngineCtl[] traceCtlsForm, BriroDor.Graph.DrawEngine.Wpf.DrawEngineCtl[] traceCtlsWpf,
            ISynchronizeInvoke uiSync)
        {
            // Builds the runtime objects in a fixed order: view lists, Measurement, Hardware,
            // parameter proxies and data registers, then it connects Measurement and Traces. Data
            // registers come after Measurement because they are built with this object and the
            // dictionary's step.
            int numMarkers = (int)DataDictionary[NameStringMarker.NumMarkers];
            _uiSync = uiSync;
            if (traceCtlsWpf == null)
            {
                Traces = new TraceViewListForm(this, resultCtls, traceCtlsForm);
                Markers = new MarkerViewListForm(this, numMarkers);
            }
            Measurement = new Measurement(this, _dataDictionary, _ctrlSync);
            AddParentKeys(Measurement.MeasDictionary.ParentKeys);
            Measurement.Name = Name;
            Hardware = new Hardware(_physics, this);

            BindParamProxies();

            CreateDataRegistersStep();

            Measurement.Connect();
            Traces.Connect();

            Measurement.OnRunning += new Measurement.RunningEventHandler(Measurement_OnRunning);
            Measurement.OnMeasEngineError += new Measurement.MeasEngineErrorHandler(Measurement_OnMeasEngineError);
            Measurement.OnTestPassFail += new Measurement.TestEventHandler(Measurement_OnTestPassFail);
            // The initial pass/fail comes from the operation status condition: the test passes
            // when the masked bit is clear. Any exception is swallowed, in which case no initial
            // pass/fail is raised.
            try
            {
                int failStatusBit49 = 262144;
                int out_bitValue = (int)(Measurement.OpStatus.get_ConditionTimeout(50));
                Measurement_OnTestPassFail((out_bitValue & failStatusBit49) == 0);
            }
            catch
            {
            }
            Measurement.OnWaitTriggerChanged += new Measurement.WaitTriggerHandler(Measurement_OnWaitTriggerChanged);
            Measurement_OnWaitTriggerChanged(false);
            MeasurementBeforeInitialize();
            // Initialize and Restore run under _ctrlSync while _isBooting is still true, so the
            // replayed visibility handlers and parameter events cannot restart anything. Booting
            // ends inside the same lock.
            lock (_ctrlSync)
            {
                Measurement.Initialize();
                Restore();
                _isBooting = false;
            }
            SetSummaryResults();
            // A restart requested before the engine existed, or while it could not run, is
            // replayed now.
            if (_isStartPending)
            {
                RestartMeasurement();
            }
        }

        protected virtual void AddParentKeys(StringCollection parentKeys)
        {
        }

        private void Measurement_OnMeasEngineError(string sMessage)
        {
            // Engine errors are posted to the GUI only, as measurement engine errors carrying the
            // engine's message.
            MessageService.PostErrorMsgGuiOnly((ScpiStatusNumber)BriroDor.Types.IO.INST_ERROR_MEAS_ENGINE_ERROR,
                sMessage);
        }

        private void Measurement_OnWaitTriggerChanged(bool waiting)
        {
            if (OnWaitTriggerChanged != null)
                OnWaitTriggerChanged(waiting);
        }

        private void Measurement_OnRunning(bool isRunning)
        {
            if (OnRunning != null)
                OnRunning(isRunning);
        }

        private void Measurement_OnTestPassFail(bool testPassed)
        {
            if (OnTestPassFail != null)
                OnTestPassFail(testPassed);
        }

        public void DisconnectDisplay()
        {
            // Attempt to exit before disconnecting.
            if (Traces == null)
                return;

            try
            {
                Traces.Disconnect();
                for (int i = 0; i < Traces.Length; i++)
                {
                    Traces[i].Exit(false);
                }
            }
            catch
            {
            }
            Traces = null;
        }

        public override void Exit()
        {
        }

        public void ExitAtEnd()
        {

            // Stops and exits the engine under _ctrlSync, then drops the reference. If Stop or
            // Exit throws, the exception is swallowed and Measurement stays set. File data is then
            // disposed and the display disconnected.
            if (Measurement != null)
            {
                lock (_ctrlSync)
                {
                    try
                    {
                        Measurement.Stop();
                        Measurement.Exit();
                        Measurement = null;
                    }
                    catch
                    {
                    }
                }
            }
            if (_fileData != null)
            {
                _fileData.Dispose();
            }
            DisconnectDisplay();
        }

        protected virtual void BindParamProxies() { }

        public void SetChange(object sender)
        {
            // Marks the parameter's base key as changed in the engine state. Array elements report
            // their array's key, the key is reduced by MeasUtil.KeyBase and then mapped back
            // through UnmapKey. A sender that is not an IParameter, or a call before Measurement
            // exists, does nothing.
            IParameter param = sender as IParameter;
            if (param != null)
            {
                string key = "";
                if (param.ParameterArray != null)
                {
                    key = MeasUtil.KeyBase(param.ParameterArray.Key);
                }
                else
                {
                    key = MeasUtil.KeyBase(param.Key);
                }
                if (Measurement != null)
                {
                    key = Measurement.MeasDictionary.UnmapKey(key);
                    Measurement.State.set_Change(key, true);
                }
            }
        }

        public bool IsChange(string key)
        {
            // Reads the same engine change flag that SetChange writes, keyed by the engine's name
            // for the parameter.
            return Measurement.State.get_Change(key);
        }


        /// <summary>
        /// DoAbortAndRestart is not called directly by the measurement, but rather
        /// by any data object being changed (in response to ValueChanged event).
        /// This provides a level of separation between the GUI writers and measurement writers.
        /// If the measurement engine is doing its thing, unaware the parameter has changed,
        /// DoAbortAndRestart notes the need, raises an Abort, and waits for the measurement engine
        /// to "See" the abort and get back ready for a restart.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DoAbortAndRestart(object sender, EventArgs e)
        {
            if (IsBooting)
                return;

            // During a start, the change is recorded unless the engine is updating or change
            // tracking is off. The restart is deferred through _needAbortAndRestart. When
            // _restarting is set, recording is skipped but the deferral is still flagged.
            if (_isMeasStarting)
            {
                if (!_restarting)
                {
                    if (Measurement != null && Measurement.IsUpdating)
                        return;
                    if (Measurement != null && !Measurement.State.EnableChanged)
                        return;
                    SetChange(sender);
                }
                _needAbortAndRestart = true;
                return;
            }

            lock (_ctrlSync)
            {
                // Nested calls from parameter events raised while AbortAndRestart runs on the same
                // thread see _restarting and do nothing.
                if (!_restarting)
                {
                    _restarting = true;
                    try
                    {
                        if (Measurement != null && Measurement.IsUpdating)
                            return;
                        if (Measurement != null && !Measurement.State.EnableChanged)
                            return;
                        SetChange(sender);
                        // The change is recorded even when Hardware is missing or not yet
                        // configured; only the restart is skipped.
                        if (Hardware == null || !Hardware.IsConfigured)
                            return;                  

                        AbortAndRestart();
                    }
                    finally
                    {
                        _restarting = false;
                    }
                }
            }
        }


        public void SetCenterSpan(bool isZoom, double center, double span)
        {
            IBooleanParameter zoom = DataDictionary[NameStringMeas.InputZoom] as IBooleanParameter;
            IDoubleParameter freq = DataDictionary[NameStringMeas.InputCenter] as IDoubleParameter;
            IDoubleParameter span0 = DataDictionary[NameStringMeas.InputSpan] as IDoubleParameter;

            // Only update if something changed - if any statement causes an ALREADY CURRENT event (VALUE HAS NOT ACTUALLY CHANGED)
            //	the measurement is updated which causes an unnecessary flash
            if (zoom.Value == isZoom && span0.Value == span && freq.Value == center)
                return;

            // At the outermost level, the ChangeGroup turns up to three value changes into a
            // single restart at Dispose.
            using (NewChangeGroup())
            {
                // Order of operations - important to change zoom mode before changing span; changes
                // to span are illegal if program or user tries change span while in zoom
                if (zoom.Value != isZoom)
                {
                    zoom.Value = isZoom;
                }
                if (span0.Value != span)
                {
                    span0.Value = span;
                }
                if (freq.Value != center)
                {
                    freq.Value = center;
                }
            }
        }

        public override void Abort()
        {
            TracePrint(System.Diagnostics.TraceLevel.Info, "VsaMeasurementBase::Abort");
            // Stops the engine and aborts any fast capture in progress; no restart follows.
            StopMeasurement();
            if (Hardware.FastCaptureInProcess)
            {
                Hardware.AbortFastCapt();
            }
        }

        public override void AbortAndRestart()
        {
			// The default path updates the engine in place through Measurement.UpdateMeas instead
			// of stopping and restarting it.
			AbortAndRestart(false);
		}

        /// <summary>
        /// Added function to force restart so that external components can actually
        /// query the measurement status to inform if the measurement is done.  
        /// 
        /// Previous function folds branch should be left alone to allow for dependencyResolver
        /// restart, for example when a CCP needs to restart measurement as a result of a CCP value
        /// changing.
        /// </summary>
        public override void AbortAndRestart(bool forceRestart)
        {
            if (IsBooting)
            {
                return;
            }
            if (Measurement != null && Measurement.IsUpdating)
            {
                return;
            }
            lock (_ctrlSync)
            {
                // Nothing happens unless this measurement is current and started. Both checks run
                // under _ctrlSync, after the booting and updating checks.
                if (!IsCurrentMeas || !_isMeasStarted)
                {
                    return;
                }
                // Inside a ChangeGroup the request is only recorded, unless
                // ChangeGroup.AbortAndRestart is forcing it. Outside any group, or when forced,
                // the pending flag is cleared because this call handles the request.
                if (IsChangeGroup && !IsForceChange)
                {
                    _isAbortAndRestartPending = true;
                    return;
                }
                else
                {
                    _isAbortAndRestartPending = false;
                }

                if (Hardware.FastCaptureInProcess)
                {
                    Hardware.AbortFastCapt();
                }
                // With forceRestart, any fast capture is aborted, the engine is stopped and then
                // restarted through RestartMeasurement, which may defer the run. Without it, only
                // Measurement.UpdateMeas is called, with no stop or restart here.
                if (forceRestart)
                {
                    StopMeasurement();
                }

                if (Measurement != null && !forceRestart)
                {
                    Measurement.UpdateMeas();
                }

                if (forceRestart)
                {
                    RestartMeasurement();
                }
            }
        }
        private void ClearExtraStatusBits()
        {
            // Clears six questionable-integrity status bits at each Start, before the status bits
            // are published.
            StatusBit[] errBits = {
				StatusQuestionableIntegrity.InsufficientData,
				StatusQuestionableIntegrity.InvalidData,
				StatusQuestionableIntegrity.IOError,
				StatusQuestionableIntegrity.LOMayOverloadIF,
				StatusQuestionableIntegrity.MeasurementError,
				StatusQuestionableIntegrity.MemoryProblem
			};
            foreach (StatusBit bit in errBits)
            {
                _messageService.ClearStatusBit(bit);
            }
        }

        public override void Start()
        {
            // StartStopInProgress serializes Start and Stop: each waits for the event, resets it,
            // and sets it again in its finally block.
            StartStopInProgress.WaitOne();
            StartStopInProgress.Reset();
            // Physics locks are claimed here and released in the finally block of Stop.
            ClaimPhysicsLocks();
            try
            {
                // Set before taking the lock, so that parameter events raised during the start
                // only record changes and defer the restart.
                _isMeasStarting =  true;
                lock (_ctrlSync)
                {
                    // Re-enables updates without touching the pending flag. _isMeasStarted is set
                    // even when the early return below is taken.
                    SetUpdateEnable();
                    _isMeasStarted = true;
                    // If the runtime objects do not exist yet, Start ends here; the finally block
                    // still runs.
                    if (Measurement == null || Hardware == null  || Traces == null)
                    {
                        return;
                    }
                    
                    CheckInputPortSupport(false);
                    // Channel configuration is always rebuilt on start: the engine is stopped,
                    // settings reloaded, span limits adjusted and initialization forced, all under
                    // a ChangeGroup.
                    UpdateChannelConfig(true);

                    //Update the diagnostic acquisition Source before measurement starts
                    if (_isDiagAcqUpdatePending)
                    {
                        DoUpdateDiagAcqData();
                    }
                    
                    // Work deferred from PrepareResources. The engine is re-prepared and updated
                    // only after a full release, data registers always refresh, and trace
                    // resources are prepared only while the display is enabled.
                    if (_isPrepareResourcesPending)
                    {
                        _isPrepareResourcesPending = false;
                        if (_isLoadMesFilePending)
                        {
                            _isLoadMesFilePending = false;
                            Measurement.PrepareResources();
                            Measurement.UpdateMeas();
                        }
                        DataRegisters.Refresh();
                        if (_displayEnable.Value)
                        {
                            Traces.PrepareResources();
                        }
                    }
                    if (_isFirstStart)
                    {
                        if(IoUtils.RFInputPowerRangingAvailable || IoUtils.AutoFeGainAvailable())
                           IsRfBbiqRangDepInfoAdjustPending = true;
                    }
                    // Adjust is called on the input range dependency info every start while the
                    // pending flag stays set, not only on the first.
                    if (IsRfBbiqRangDepInfoAdjustPending)
                    {
                        var inputRangeDepInfo = DependencyResolver.GetDependencyInfo(NameStringMeas.InputRange);
                        inputRangeDepInfo.Adjust();
                    }
                    // Fast-capture limits are refreshed first. Then the reference and input
                    // handlers connect and push the current values to hardware, followed by the
                    // lock bandwidth sync.
                    SetFastCaptMaxLength();
                    ConnectRefSource();
                    ConnectInputSource();
                    SyncFreqRefLockBw();
                    Measurement.Recording.MeasStart();
                    Measurement.IsForceRestart = true;
                    // The first start always runs the engine, by setting _wasRunning.
                    if (_isFirstStart)
                    {
                        _isFirstStart = false;
                        _wasRunning = true;
                    }
                    ClearExtraStatusBits();
                    StatusBits.Publish();
                    CheckBbiqSupport(); //This is BBIQ then checking, not related with RF ranging
                    CheckExternalMixingSupport();
                    CheckExtIfOutState();
                    TracePrint(System.Diagnostics.TraceLevel.Info, "VsaMeasurementBase::Start, _wasRunning {0}", _wasRunning);
                    // The engine runs if it was running at the last Stop, or if this is the first
                    // start. Otherwise, after a recall, a single update makes results reflect the
                    // recalled settings.
                    if (_wasRunning)
                    {
                        RestartMeasurement();
                    }
                    else if (_hasRecalled)
                        Measurement.UpdateMeas();
                }
            }
            finally
            {
                // Runs even after the early return: it clears _hasRecalled, performs any deferred
                // restart, and clears _isMeasStarting last.
                StartStopInProgress.Set();
                _hasRecalled = false;
                if (_needAbortAndRestart)
                {
                    _needAbortAndRestart = false;
                    AbortAndRestart();
                }
                _isMeasStarting = false;
            }
        }

        public override void Stop()
        {
            StartStopInProgress.WaitOne();
            StartStopInProgress.Reset();
            try
            {
            lock (_ctrlSync)
            {
                // During a preset, the UpdateEnable deferral group is told not to restart but
                // stays open. Otherwise UpdateEnable is forced true with the pending flag cleared,
                // which closes that group.
                if (IsPresetting)
                {
                    if (_changeGroupDeferUpdate != null)
                    {
                        _changeGroupDeferUpdate.IsAbortAndRestartPending = false;
                    }
                }
                else
                {
                    SetUpdateEnable(true, true, false);
                }
                // _wasRunning is captured only if the measurement had been started, so a Stop
                // without a prior Start keeps the previous value for the next Start.
                bool wasStarted = _isMeasStarted;
                _isMeasStarted = false;
                if (Measurement == null || Hardware == null  || Traces == null)
                {
                    return;
                }

                if (wasStarted)
                {
                    _wasRunning = Measurement.IsRunning;
                }
                TracePrint(System.Diagnostics.TraceLevel.Info, "VsaMeasurementBase::Stop, _wasRunning {0}", _wasRunning);
                // The engine and recording stop before the hardware is released. The reference and
                // input handlers are then detached, so later parameter edits do not reach the
                // hardware.
                StopMeasurement();
                Measurement.Recording.MeasStop();
                ReleaseHw();
                DisconnectRefSource();
                    DisconnectInputSource();
                }
            }
            finally
            {
                StartStopInProgress.Set();
                ReleasePhysicsLocks();
            }
        }

        public override void InitiateMeasurement()
        {
            RestartMeasurement();
        }

        public override void WaitMeasureDone()
        {
            // Waits with -1. The timed overload never passes a negative value: it clamps, so a
            // timeout of -5 becomes 0.
            Measurement.WaitForMeasDone(-1);
        }

        public override bool WaitMeasureDone(int msTimeout)
        {
            return Measurement.WaitForMeasDone(Math.Max(msTimeout, 0));
        }
        #endregion

        #region Data Objects

        public override void Preset(SaveRecallType type)
        {
            // IsMeasPresetting is true only while base.Preset runs, and it is reset even if
            // base.Preset throws.
            try
            {
                IsMeasPresetting = true;
                base.Preset(type);
            }
            finally
            {
                IsMeasPresetting = false;
            }
        }

        public override void PrepareResources()
        {
            base.PrepareResources();
            // The actual preparation is deferred to the next Start through
            // _isPrepareResourcesPending.
            _isPrepareResourcesPending = true;
        }

        public override void ReleaseResources()
        {
            base.ReleaseResources();
            // The override does a light release: a running engine is aborted without error, and
            // its resources are kept.
            ReleaseResources(false);
        }

        internal void ReleaseResources(bool releaseAll)
        {
            if (Measurement != null)
            {
                // A full release frees the engine resources and makes the next Start reload them
                // through PrepareResources and UpdateMeas. Traces release their resources in both
                // cases.
                if (releaseAll)
                {
                    Measurement.ReleaseResources();
                    _isLoadMesFilePending = true;
                }
                else
                {
                    Measurement.EngineAbortNoErrorIfRunning();
                }
            }
            if (Traces != null)
            {
                Traces.ReleaseResources();
            }
        }
        #endregion

        #region No code below this line - should be empty
        public override bool UseStandardPhysicsLocks
        {
            // Reports false, because this class claims and releases physics locks itself in Start
            // and Stop.
            get { return false; }
        }

        /// <summary>
        /// The state machine's acquisition, processing, abort and setup steps do nothing in this
        /// class.
        /// </summary>
        protected override void OnAcquisition()
        {
        }

        protected override void OnProcessResults()
        {
        }

        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {

        }

        protected override void OnSetup()
        {
        }

        #endregion No code below this line - should be empty

        #region Summary Result Table

        protected void AddSummaryResult(int index, string traceName)
        {
            // Hashtable.Add throws when the index is already present, so each suffix may be
            // registered only once per rebuild.
            _summaryResultsTable.Add(index, traceName);
        }

        protected virtual void InitiliazeSummaryResults()
        {
            // Called at the start of SetSummaryResults. An override can fill the table with
            // AddSummaryResult, or leave it null to disable summary results.
            _summaryResultsTable = new Hashtable();
        }


        protected void SetSummaryResults()
        {
            // Rebuilds the table on each call, then marks every listed trace name as an active
            // summary trace in the engine. Non-string values are skipped.
            InitiliazeSummaryResults();
            if (_summaryResultsTable == null)
            {
                return;
            }
            foreach (object value in _summaryResultsTable.Values)
            {
                string traceName = value as string;
                if (traceName != null)
                {
                    Measurement.SetForceActiveSummaryTrace(traceName);
                }
            }
        }

        #endregion Summary Result Table

        #region CommandFetch read and fetch

        protected override ListValue MeasCommand(int index)
        {
            // MEASure: makes this the current measurement, presets it as a SCPI command, forces a
            // stop and restart, then fetches the result.
            ParentApplication.CurrentMeasurement = this;
            Preset(SaveRecallType.Scpicommand);
            AbortAndRestart(true);
            return FetchCommand(index);
        }

        protected override ListValue ReadCommand(int index)
        {
            // READ: like MEASure without the preset. Updates are re-enabled first so the forced
            // restart is not left in a deferral group.
            SetUpdateEnable();
            ParentApplication.CurrentMeasurement = this;
            AbortAndRestart(true);
            return FetchCommand(index);
        }

        protected override ListValue FetchCommand(int index)
        {
            // Only the current measurement may fetch. The call then waits without timeout for the
            // measurement to finish.
            if (ParentApplication.CurrentMeasurement != this)
            {
                throw new InstrumentException((ScpiStatusNumber)BriroDor.Types.IO.INST_ERROR_MEASUREMENT_NOT_CURRENT,
                    Keysight.SA.Data.Resources.EmptyString,
                    string.Format(" '{0}' is not the current measurement", ScpiName));
            }

            WaitMeasureDone();
            return UpdateMeasReadFetchData(index);
        }

        protected virtual string SummaryTraceName(int index)
        {
            return "";
        }

        protected virtual bool ParseStringResultToDouble(string stringResult, out double doubleResult)
        {
            doubleResult = double.NaN;
            return false;
        }

        protected virtual ListValue UpdateMeasReadFetchData(int index)
        {
            // Suffix mapping. A _summaryResultsTable entry wins. Otherwise 1 to 50 uses
            // SummaryTraceName, 51 to 50+N returns the ACP of zero-based trace index-51, and 61 to
            // 60+N returns the OBW of trace index-61, where N is NumTraces. Example with N=4: 53
            // gives the ACP of trace 2, 63 the OBW of trace 2, and 55 the suffix error.
            int numTraces = (int)DataDictionary[NameStringTrace.NumTraces];

            if ((_summaryResultsTable != null) && _summaryResultsTable.ContainsKey(index))
            {
                string traceName = _summaryResultsTable[index] as string;
                if (traceName != null)
                {
                    double[] summaryTrace = null;
                    summaryTrace =
                        Measurement.GetSummaryTrace(traceName,
                                                    new Measurement.ParseStringResultToDoubleDelegate(
                                                        ParseStringResultToDouble));
                    // A summary-table hit returns null instead of throwing when the engine has no
                    // data for that trace.
                    if (summaryTrace != null)
                    {
                        return new ListValue(summaryTrace);
                    }
                    return null;
                }
            }
            if ((index >= 1) && (index <= 50))
            {
                string traceName = SummaryTraceName(index);
                if (traceName.Length > 0)
                {
                    double[] summaryTrace = ConstructSummaryTable(traceName);
                    if (summaryTrace != null)
                    {
                        return new ListValue(summaryTrace);
                    }
                }
            }
            else if ((index >= 51) && (index <= (50 + numTraces)))
            {
                int traceNum = index - 51;
                double[] acpValue = Traces.AcpFetch(traceNum);
                if (acpValue != null)
                {
                    return new ListValue(acpValue);
                }
            }
            else if ((index >= 61) && (index <= (60 + numTraces)))
            {
                int traceNum = index - 61;
                double[] obwValue = Traces.ObwFetch(traceNum);
                if (obwValue != null)
                {
                    return new ListValue(obwValue);
                }
            }
            // Every other case ends here: an unmapped suffix, an empty summary trace name, or null
            // ACP, OBW or summary data.
            throw new InstrumentException((ScpiStatusNumber)BriroDor.Types.IO.INST_ERROR_SUFFIX_TOO_LARGE,
                Keysight.SA.Data.Resources.EmptyString,
                string.Format(" Suffix '{0}' is not supported or has no data", index));
        }

        protected virtual double[] ConstructSummaryTable(string summaryName)
        {
            // Builds the summary from the traces' summary table for the given name. A null result
            // makes UpdateMeasReadFetchData fall through to the suffix error.
            double[] retVal = Traces.SummaryTableFetch(summaryName);
            return retVal;
        }
        #endregion CommandFetch read and fetch

        #region Create Step
        private void CreateDataRegistersStep()
        {
            // Reuses a DataRegistersStep already stored in the dictionary when present. Otherwise
            // it creates one sized by NumDataRegisters.
            int numRegisters = (int)DataDictionary[NameStringApp.NumDataRegisters];
            DataRegistersStep dataRegistersStep = null;
            if (DataDictionary.Contains(NameStringApp.StepDataRegisters))
            {
                dataRegistersStep = DataDictionary[NameStringApp.StepDataRegisters] as DataRegistersStep;
            }
            if (dataRegistersStep == null)
            {
                dataRegistersStep = new DataRegistersStep(numRegisters);
            }

            DataRegisters = new DataRegisters(this, dataRegistersStep);
        }
        #endregion Create Step

        #region AddScpi

        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);
            _calcData = new CalcData();
			_calcData.AddScpi(theTree, this);

			_calcMarker = new CalcMarker();
			_calcMarker.AddScpi(theTree, this);

            _dispTrace = new DispTrace();
            _dispTrace.AddScpi(theTree, this, false);

			_calcTrace = new CalcTrace();
			_calcTrace.AddScpi(theTree, this);

			_sampRate = new SampRate();
			_sampRate.AddScpi(theTree, this);
            
            // Add :MMEMory
            IApplication app = ParentApplication;
            MassMemory massMemory = null;
            if (app.DataDictionary.Contains(NameStringApp.MassMemory))
            {
                massMemory = app.DataDictionary[NameStringApp.MassMemory] as MassMemory;
            }
            if (massMemory == null)
            {
                massMemory = new MassMemory();
                massMemory.AddScpi(app.ApplicationTree, this);
                app.DataDictionary[NameStringApp.MassMemory] = massMemory;
            }
        }

        protected override void AcpVisible_ValueChanged(object sender, EventArgs e)
        {
            // The base handler always runs. A restart follows only outside recall and boot, and
            // only when the measurement was running at the last stop or preset.
            base.AcpVisible_ValueChanged(sender, e);
            if (!IsRecalling && !IsBooting && _wasRunning)
                DoAbortAndRestart(sender, e);
        }

        protected override void ObwVisible_ValueChanged(object sender, EventArgs e)
        {
            base.ObwVisible_ValueChanged(sender, e);
            if (!IsRecalling && !IsBooting && _wasRunning)
                DoAbortAndRestart(sender, e);
        }

        private void UpdateEnable_ValueChanged(object sender, EventArgs e)
        {
            // UpdateEnable false opens one deferral ChangeGroup, and only for the current
            // measurement, so restarts requested meanwhile accumulate as the pending flag. True
            // disposes that group: if it is the outermost, dependencies are resolved and any
            // pending restart runs.
            IBooleanParameter newValue = sender as IBooleanParameter;
            if (newValue != null)
            {
                if (!newValue.Value)
                {
                    if (!IsCurrentMeas)
                        return;

                    if (_changeGroupDeferUpdate == null)
                    {
                        _changeGroupDeferUpdate = NewChangeGroup();
                    }
                }
                else
                {
                    if (_changeGroupDeferUpdate != null)
                    {
                        _changeGroupDeferUpdate.Dispose();
                        _changeGroupDeferUpdate = null;
                    }
                }
            }
        }

        /// <summary>
        /// Called at end of no-op state/legacy settings updates to restore UpdateEnable.
        /// Note that it sets IsAbortAndRestart to False.
        /// </summary>
        protected void SetUpdateEnable()
        {
            // Passes false for bSetAbortAndRestart, so the deferral group's pending flag is left
            // as it is when UpdateEnable is turned back on.
            SetUpdateEnable(true, false, false);
        }

        private void SetUpdateEnable(bool bSetting, bool bSetAbortAndRestart, bool bAbortAndRestartPending)
        {
            // Optionally overwrites the shared pending flag through the deferral group, then
            // writes UpdateEnable. Writing true disposes that group through
            // UpdateEnable_ValueChanged, so the flag set here decides whether that disposal
            // restarts when the group is outermost. Example: SetUpdateEnable(true, true, false)
            // closes the group with no restart.
            if (bSetAbortAndRestart && _changeGroupDeferUpdate != null)
            {
                _changeGroupDeferUpdate.IsAbortAndRestartPending = bAbortAndRestartPending;
            }
            IBooleanParameter updateEnable = DataDictionary[NameStringNewMeas.UpdateEnable] as IBooleanParameter;
            if (updateEnable != null)
            {
                updateEnable.Value = bSetting;
            }
        }

        #endregion AddScpi
        #region SavePersistentState
        internal void SavePersistentState(bool measGlobal, string key, Object value)
        {
            // Creates the key if it is missing, writes one value under the current user hive, and
            // closes the key. measGlobal selects the application-wide key over the per-measurement
            // subkey.
            RegistryKey root = Registry.CurrentUser.CreateSubKey(measGlobal ? AppKey : MeasKey);
            root.SetValue(key, value);
            root.Close();
        }

        internal object GetPersistentState(bool measGlobal, string key, Object defaultValue)
        {
            // Returns defaultValue when either the key or the value is missing.
            RegistryKey root = Registry.CurrentUser.OpenSubKey(measGlobal ? AppKey : MeasKey);
            if (root != null)
            {
                Object retVal = root.GetValue(key, defaultValue);
                root.Close();
                return retVal;
            }
            return defaultValue;
        }

        string AppKey
        {
            get
            {
                // Per-application registry path built from the application's SCPI name. MeasKey
                // appends this measurement's SCPI name to it.
                return "Software\\Agilent\\SA\\" + ParentApplication.ApplicationInfo.ScpiName;
            }
        }

        string MeasKey
        {
            get
            {
                return AppKey + "\\" + ScpiName;
            }
        }
        #endregion SavePersistentState  

        /// <summary>
        /// Some common WAN measurement setup may need this function, for example, VSA demod, OFDMA and LTE.
        /// Others do not.
        /// </summary>
        public virtual bool UWPathDefaultToBypass
        {
            // Passed to uWPathStateFactory in CreateStateFactory, so it takes effect only when the
            // state factories are built.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Some Radio measurement is extrememly sensitive that enabling uWPathcontrol option would break 
        /// measurement performance. If that happens, a False should return by config measurement. Those
        /// speratly config uW path control dependency things should be handled properly in that measurement
        /// only.
        /// </summary>
        public override bool UWPathControlEnabled
        {
            get { return false; }
        }
        public void SetFastCaptMaxLength()
        {
            IIntParameter paramLength = DataDictionary[NameStringFastCapt.FastCaptureLength] as IIntParameter;
            IIntParameter paramFcBlock = DataDictionary[NameStringFastCapt.FastCaptureBlockMax] as IIntParameter;
            // Returns without change when Hardware is missing or not configured, because the
            // limits come from the configured hardware.
            if (Hardware == null || !Hardware.IsConfigured)
            {
                return;
            }
            int minLength;
            int maxLength;
            int fcBlockMax;
            // The write order avoids an intermediate state where min exceeds max. Example: old
            // range 10..100 and new range 200..400: 200 exceeds 100, so max is raised to 400
            // before min is set to 200. Shrinking from 200..400 to 10..100 sets min to 10 first,
            // then max to 100.
            Hardware.FastCaptureMaxLength(out minLength, out maxLength, out fcBlockMax);
            //fastcapt block value check can not pass IRBdataDict.SetValue
            if (minLength > paramLength.MaxValue)
            {
                paramLength.MaxValue = maxLength;
                paramLength.MinValue = minLength;
            }
            else
            {
                paramLength.MinValue = minLength;
                paramLength.MaxValue = maxLength;
            }
            // The block maximum parameter takes the hardware's value directly.
            paramFcBlock.Value = fcBlockMax;
        }
        private void SetAllHwParameters()
        {
            // Pushes microwave path control and dual-loop phase noise settings without forced
            // restart, each only where it applies. OnApplicationPresetted calls this only before
            // the first Start.
            if (MicrowavePathStateUtility.GetMpbPathEnabled(DataDictionary))
            {
                SetHardwareParameter(NameStringUWPathControl.uWPathControl, false);
            }
            if (DataDictionary.Contains(NameStringPhNoiseOptHwParm.PhaseNoiseOptDualLoop))
            {
                SetHardwareParameter(NameStringPhNoiseOptHwParm.PhaseNoiseOptDualLoop, false);
            }
        }
        public void SetHardwareParameter(string paramName, bool forceRestart)
        {
            if (Hardware == null)
                return;

            // Stops a running engine and writes the parameter's current value to Hardware. Only
            // for the current measurement does it then reconfigure channels and, when forced, also
            // force initialization plus AbortAndRestart before restarting. Restart happens only
            // inside the current-measurement branch.
            lock (_ctrlSync)
            {
                bool needRestore = Measurement.IsRunning;
                if (needRestore)
                    StopMeasurement();

                IParameter parm = DataDictionary[paramName] as IParameter;
                Hardware.SetHardwareParameter(paramName, parm.Value);

                if (IsCurrentMeas)
                {
                    ChanConfigType config = GetCurrentChanConfig();
                    Hardware.ConfigHw(config);

                    if(forceRestart)
                    {
                        InitMeasurement();
                        AbortAndRestart();
                    }
                    if (needRestore)
                        RestartMeasurement();
                }
            }
        }
        public void UpdateHardwareParameter(string paramName)
        {
            if (Hardware == null)
                return;

            // Copies Hardware's reported value back into the parameter. A null hardware value
            // leaves the parameter unchanged.
            IParameter parm = DataDictionary[paramName] as IParameter;

            var hwParamVal = Hardware.GetHardwareParameter(paramName);
            if (hwParamVal != null)
            {
                var type = parm.Value.GetType();
                parm.Value = hwParamVal;
            }
        }

        private double MaxSpanAvailable()
        {
            // Upper span limit regardless of path selection: for Vsa2 input it is
            // BbiqComplexChanMaxBW from the platform database, otherwise AbsMaxBw of the
            // ActiveIFDB created in Initialize.
            if (_inputSignal != null && _inputSignal.Value == SignalInput.Vsa2)
            {
                Hashtable platformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                return (double)platformDatabase["BbiqComplexChanMaxBW"];
            }

            ActiveIFDatabase ifDatabase = DataDictionary["ActiveIFDB"] as ActiveIFDatabase;
            return ifDatabase.AbsMaxBw;
        }

        /// <summary>
        /// This is potentially the same as MaxSpanAvailable, but uses the current
        /// path settings rather than the extremes.
        /// </summary>
        /// <returns></returns>
        private double MaxSpanCurrentIFPath()
        {

            // With automatic IF path selection, the absolute maximum is used, as in
            // MaxSpanAvailable. With manual selection, the bandwidth of the current IF path is
            // used.
            if (_inputSignal.Value == SignalInput.Vsa2)
            {
                Hashtable platformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                double maxBW = (double)platformDatabase["BbiqComplexChanMaxBW"];
                return maxBW;
            }

            IBooleanParameter autoSelection = DataDictionary["IFPathModeAuto"] as IBooleanParameter;
            ActiveIFDatabase ifDatabase = DataDictionary["ActiveIFDB"] as ActiveIFDatabase;

            if (autoSelection != null && autoSelection.Value)
            {
                return ifDatabase.AbsMaxBw;
            }

            IDoubleParameter ifBw = DataDictionary[NameStringIFPath.IFBwCurrent] as IDoubleParameter;
            return ifBw.Value;
        }

        protected virtual double? SoftMaxSpan
        {
            // An optional cap below the IF path limit; null means no cap.
            get { return null; }
        }

        /// <summary>
        /// Adjust the max and default values of the frequency span parameter to match current hardware.
        /// Don't bother if we were given the take data file (Start/Recording/Playback).  If we were
        /// given the save file, we know the max and default values will have been restored already.
        /// Also do not reset defaults just because the measurement object is recreated (it isn't
        /// changed to a new webset). If the span changes, that's fine.
        /// </summary>
        /// <param name="checkPlayback"></param>
        internal void AdjustSpanMaxAndDefaults(bool checkPlayback)
        {
            // With checkPlayback true, nothing changes during playback, so the limits stored with
            // the recording stay in force.
            if (checkPlayback && Measurement != null && Measurement.Recording != null && Measurement.Recording.IsPlayback)
                return;

            IDoubleParameter span = DataDictionary[NameStringMeas.InputSpan] as IDoubleParameter;
            IFrequencyParameter resBw = DataDictionary[NameStringMeas.ResBW] as IFrequencyParameter;

            //b/c the max depends on radio antenna, it's max value must be corrected at preset
            //(when max actually gets referenced)
            double maxSpan = MaxSpanAvailable();
            //find the current max
            double maxSpanCurrentIFPath = MaxSpanCurrentIFPath();

            // Example: a SoftMaxSpan of 40 MHz with a 160 MHz current path gives a max of 40 MHz.
            // Without a soft cap, the max is 160 MHz.
            if (SoftMaxSpan != null)
                span.MaxValue = ((double)SoftMaxSpan < maxSpanCurrentIFPath) ?
                                                      (double)SoftMaxSpan : maxSpanCurrentIFPath;
            else
                span.MaxValue = maxSpanCurrentIFPath;

            // The default span uses the absolute maximum, while the RBW default scales with the
            // current path's maximum.
            span.DefaultValue = maxSpan;
            resBw.DefaultValue = DefaultRbwSpanRatio * maxSpanCurrentIFPath;
        }

        /// <summary>
        /// ChangeGroup is used to wrap around software-non-atomic updates to the 
        /// MeasurementParamProxy.  This will be used to a) know if all CCP's are updated
        /// before the engine gets an Update() command, and b) to avoid wasted multiple
        /// Updates when CCP groups need to be updated.
        /// 
        /// When a ChangeGroup is not in effect, updating an MPP parameter will result
        /// in AbortAndRestartPending (primarily because MeasurementBase CCP Update_It_Evt
        /// can check to see if a change group is in effect before reaction).  ChangeGroups
        /// are activated while loading a preset or while loading/recalling a saved state.
        /// 
        /// Note that MeasurementParamProxy.ChangeGroup initially stores the active 
        /// ChangeGroup before becoming active itself, then restores the stored one during
        /// Dispose().  This allows a leveled group of change groups.
        /// </summary>
        public class ChangeGroup : IDisposable
        {
            private VsaMeasurementBase _meas;
            /// <summary>
            /// The group that was innermost when this one was constructed. Null marks the outermost
            /// group, which does the final work in Dispose.
            /// </summary>
            private ChangeGroup _changeGroupLast;
            private bool _forceChange = false;
            private bool _isRecall;

            public bool ForceChange
            {
                get { return _forceChange; }
            }

            /// <summary>
            /// Not stored per group: it reads and writes the measurement's single pending flag,
            /// shared by every nested group.
            /// </summary>
            public bool IsAbortAndRestartPending
            {
                get { return _meas._isAbortAndRestartPending; }
                set { _meas._isAbortAndRestartPending = value; }
            }

            public ChangeGroup(VsaMeasurementBase meas)
            {
                _meas = meas;
                _isRecall = false;

                // Pushes this group as the innermost under _ctrlSync. The previous innermost group
                // is kept for Dispose to restore.
                lock (_meas._ctrlSync)
                {
                    _changeGroupLast = _meas._changeGroup;
                    _meas._changeGroup = this;
                }
            }

            /// <summary>
            /// isRecall makes AbortAndRestart restore measurement, traces and markers around an
            /// update instead of doing a plain restart.
            /// </summary>
            public ChangeGroup(VsaMeasurementBase meas, bool isRecall)
            {
                _meas = meas;
                _isRecall = isRecall;

                lock (_meas._ctrlSync)
                {
                    _changeGroupLast = _meas._changeGroup;
                    _meas._changeGroup = this;
                }
            }

            public void AbortAndRestart()
            {
                // Because && binds tighter than ||, this skips when the parent application is not
                // current, or when the measurement is both not current and LTE, or while booting.
                if (!_meas.IsParentAppCurrent || (!_meas.IsCurrentMeas && _meas.IsLte || _meas.IsBooting))
                {
                    return;
                }
                lock (_meas._ctrlSync)
                {
                    // _forceChange lets the measurement's AbortAndRestart act even though this
                    // group is still active; it is cleared after the restart.
                    _forceChange = true;
                    bool doStart = _meas.Measurement.IsRunning;
                    if (doStart)
                    {
                        _meas.Measurement.Stop();
                    }

                    _meas.Measurement.Recording.RestoreIfValueChange();

                    // Recall path: measurement and traces are restored before the update. Hardware
                    // is reconfigured only when the measurement is current, then the engine is
                    // updated, markers refreshed, and traces and measurement restored after the
                    // update.
                    if (_isRecall)
                    {
                        _meas.DebugPrint("Recall State, before Restore");

                        _meas.Measurement.RestoreBeforeUpdate();
                        _meas.Traces.RestoreBeforeUpdate();

                        // Traces.IsRestoring is forced true for the update and then set back to
                        // its earlier value.
                        bool isRestoring = _meas.Traces.IsRestoring;
                        _meas.Traces.IsRestoring = true;
                        if (_meas.IsCurrentMeas)
                            _meas.ConfigHw();
                        _meas.Measurement.UpdateMeas(true);
                        _meas.Markers.RestoreIfValueChange();
                        _meas.Traces.IsRestoring = isRestoring;
                        _meas.Traces.RestoreAfterUpdate();
                        _meas.Measurement.RestoreAfterUpdate();
                    }
                    else
                    {
                        // Plain path: the update is done in place, and it still returns early when
                        // booting, not current or not started. Traces and markers are refreshed
                        // afterwards.
                        _meas.AbortAndRestart();
                        _meas.Traces.RestoreIfValueChangeNew();
                        _meas.Markers.RestoreIfValueChange();
                    }

                    // restart measurement if it was already running
                    if (doStart)
                        _meas.Measurement.Run(false);
                    _forceChange = false;
                }
            }

            public void AbortAndRestartIfPending()
            {
                // With no restart pending, only recording, traces and markers are refreshed, as in
                // RestoreIfValueChanged.
                if (!_meas._isAbortAndRestartPending)
                {
                    _meas.Measurement.Recording.RestoreIfValueChange();
                    _meas.Traces.RestoreIfValueChangeNew();
                    _meas.Markers.RestoreIfValueChange();
                    return;
                }
                AbortAndRestart();
            }

            //Introducing this function is to make sure the dependency resolution
            //will deferr only parameter objects that have been changed (dependency spreading)
            //instead of deferring all of the parameter objects
            public void DeferResolve()
            {
                // Delegates to the dependency resolver, so that only changed parameters and those
                // depending on them are deferred.
                _meas.DependencyResolver.DeferResolve();
            }
            //Introducing this function is to make sure the dependency resolution
            //will deferr only parameter objects that have been changed (dependency spreading)
            //instead of deferring all of the parameter objects
            public void Resolve()
            {
                // Runs dependency resolution. The outermost Dispose calls it while this group is
                // still active.
                _meas.DependencyResolver.Resolve();
            }
            public void Dispose()
            {
                lock (_meas._ctrlSync)
                {
                    // Only the outermost group resolves dependencies, clears the active group,
                    // raises OnChangeGroupEnd and runs any pending restart. Inner groups just
                    // restore their predecessor. All of this happens under _ctrlSync.
                    if (_changeGroupLast == null)
                    {
                        // resolve dependencies on outermost pass through
                        Resolve();

                        // Cleared after Resolve, so restarts requested during dependency
                        // resolution are still deferred into the pending flag and then handled by
                        // AbortAndRestartIfPending.
                        _meas._changeGroup = null;
                        if (_meas.OnChangeGroupEnd != null)
                        {
                            _meas.OnChangeGroupEnd();
                        }
                        AbortAndRestartIfPending();
                    }
                    else
                    {
                        _meas._changeGroup = _changeGroupLast;
                    }
                }
            }
        }
    }
}
