/*
 * Runs the APD automated measurement over the signal list and lets it be paused, resumed and
 * stopped through the dictionary's immediate actions or through SCPI. Starting checks the list,
 * switches to Automated mode and aborts the measurement. When the measurement reports idle in that
 * mode, OnEnterIdleState starts MeasureTask on a new thread, which saves center frequency and
 * continuous mode, tunes to and measures each signal in turn, then restores those settings.
 * Pausing blocks MeasureTask between signals on m_suspendEvent, and stopping aborts the thread and
 * does the same restore itself. m_finishEvent is set when a run ends or is stopped, and the SCPI
 * start command waits on it.
 */
using System;
using System.Threading;

using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Vsa.Interfaces;

using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// Handles setting up states related to sweep control.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class SweepControlStateFactory : StateFactoryBase
    {
        private IDataDictionary m_data;
        private ApdMeasurement m_meas;
        private ImmediateAction m_pauseResume;
        private ImmediateAction m_startStop;
        /// <summary>
        /// True while no automated run is active. Start sets it to false, and the end of a run or a
        /// stop sets it back to true.
        /// </summary>
        private IBooleanParameter m_isStopped;

        // states to access
        private IEnumParameter m_measControl;
        private IEnumParameter m_measMode;
        private IIntParameter m_numberOfSignals;
        private SAListParameter<double> m_signalListFreq;
        private SAListParameter<bool> m_signalListMark;
        private IIntParameter m_selectedSignal;
        private IFrequencyParameter m_centerFreqUI;
        private IBooleanParameter m_contMode;
        private IBooleanParameter m_isPausing;
        /// <summary>
        /// Thread running MeasureTask; null until the first run.
        /// </summary>
        private Thread m_measThread;
        /// <summary>
        /// Starts set so MeasureTask passes between signals. Pause resets it, while resume and stop
        /// set it.
        /// </summary>
        private ManualResetEvent m_suspendEvent;
        /// <summary>
        /// Starts unset; it is set when a run ends, when a stop runs, or when DoStartMeasure finds
        /// the start refused.
        /// </summary>
        private ManualResetEvent m_finishEvent;
        /// <summary>
        /// Values saved at the start of MeasureTask and put back at its end or on stop.
        /// </summary>
        private double m_origCenterFreqUI;
        private bool m_origContMode;
        public delegate void ImmediateActionDelegate();
        private delegate void PauseResumeActionDelegate(bool pause);
        private delegate void StartStopActionDelegate(bool control);
        private delegate void DoStartMeasureDelegate(OverlappedOperationEvent overlappedOperationEvent);
        /// <summary>
        /// Held by MeasureTask for its whole run, so a second task waits until the first one
        /// finishes.
        /// </summary>
        private object thisLock = new object();
        /// <summary>
        /// False while MeasureTask is between its save and its restore, so OnEnterIdleState starts
        /// no new thread during a run.
        /// </summary>
        private bool isMeasureStopped = true;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="meas">Already existing measurement.</param>
        /// <param name="eventsManager">Used to add events to parameters and autoclears when the event handler is destroyed.</param>       
        public SweepControlStateFactory(IMeasurement meas, EventConnectionManager eventsManager)
            : base("SweepControlStateFactory")
        {
            m_data = meas.DataDictionary;
            m_meas = (ApdMeasurement)meas;

            eventsManager.Add(m_meas, OnEnterIdleState,"OnEnterIdleState");

            // Add pause resume immediate action
            m_pauseResume = new ImmediateAction();
            m_data.Add(NameStrings.PauseResume, m_pauseResume);
            m_pauseResume.CallbackDelegate = new PauseResumeActionDelegate(DoPauseResume);

            // Add start stop immediate action
            m_startStop = new ImmediateAction();
            m_data.Add(NameStrings.StartStop, m_startStop);
            m_startStop.CallbackDelegate = new StartStopActionDelegate(DoStartStop);

            m_isStopped = new BooleanParameter();
            m_isStopped.Key = NameStrings.IsStopped;
            m_isStopped.DefaultValue = true;
            m_isStopped.Value = m_isStopped.DefaultValue;
            m_isStopped.SaveRecallType = RecallType.Meas | RecallType.CoupledMeas | RecallType.Preset;

            m_measControl = m_data.SafeGet<IEnumParameter>("Meas Control");
            m_measMode = m_data.SafeGet<IEnumParameter>("Meas Mode");
            m_numberOfSignals = m_data.SafeGet<IIntParameter>("Signal List Number Of Signal");
            m_signalListFreq = m_data.SafeGet<SAListParameter<double>>("Signal List NFrequency");
            m_signalListMark = m_data.SafeGet<SAListParameter<bool>>("APD Signal List Mark");
            m_selectedSignal = m_data.SafeGet<IIntParameter>("Selected Signal");
            m_centerFreqUI = m_data.SafeGet<IFrequencyParameter>("Center Frequency UI");
            m_contMode = m_data.SafeGet<IBooleanParameter>("Continuous Mode");
            m_isPausing = m_data.SafeGet<IBooleanParameter>("m_isPausing");

            m_suspendEvent = new ManualResetEvent(true);
            m_finishEvent = new ManualResetEvent(false);
        }

        // property
        public ManualResetEvent FinishEvent
        {
            set { m_finishEvent = value; }
            get { return m_finishEvent; }
        }
             
        /// <summary>
        /// Do pause or resume for "all signal" and "marked signal" test
        /// </summary>
        public void DoPauseResume(bool pause)
        {
            // A pause takes effect only at the wait after the current signal's measurement
            // completes; the measurement in progress is not interrupted.
            if (pause)
            {
                m_isPausing.Value = true;
                m_suspendEvent.Reset();
            }
            else
            {
                m_isPausing.Value = false;
                m_suspendEvent.Set();
            }
        }
     
        /// <summary>
        /// Do start or stop test.
        /// </summary>
        private void DoStartStop(bool stop)
        {
            if (stop)
            {
                // With no run active, only the measurement itself is aborted.
                if (m_isStopped.Value == true)
                {
                    m_meas.Abort();
                }
                else
                {
                    if (m_measThread != null && m_measThread.ThreadState != ThreadState.Aborted)
                    {
                        m_measThread.Abort();
                    }

                    // Restores the settings saved by MeasureTask, as the end of MeasureTask would.
                    m_contMode.Value = m_origContMode;
                    m_centerFreqUI.Value = m_origCenterFreqUI;

                    m_measMode.Value = MeasMode.Normal;
                    // Setting m_finishEvent releases a DoStartMeasure caller waiting for the run.
                    // Setting m_suspendEvent clears any pause so the next run is not blocked.
                    m_finishEvent.Set();
                    isMeasureStopped = true;
                    m_isStopped.Value = true;
                    m_suspendEvent.Set();
                    m_isPausing.Value = false;

                    m_meas.SkipInitiate();
                    m_meas.DisableSkipInitiate();
                }
            }
            else
            {
                // With an empty list, a prompt is shown and the state stays stopped; nothing else
                // changes.
                if (m_numberOfSignals.Value == 0)
                {
                    m_meas.SignalListDataHandler.PromptSignalListIsEmptyMsg();
                    m_isStopped.Value = true;
                    return;
                }

                // In Marked mode, at least one of the first m_numberOfSignals marks must be set;
                // for example, two signals with marks [false, false] refuse to start.
                if ((MeasControl)m_measControl.Value == MeasControl.Marked)
                {
                    int numberOfMark = 0;
                    for (int count = 0; count < m_numberOfSignals.Value; count++)
                    {
                        if (m_signalListMark.Value[count] == true)
                            numberOfMark++;
                    }
                    if (numberOfMark == 0)
                    {
                        m_meas.SignalListDataHandler.PromptNoMarkedSignalMsg();
                        m_isStopped.Value = true;
                        return;
                    }
                }

                // turn on limit
                m_meas.LimitHandler.TurnOnLimit();

                // The Measured trace, at its enum value minus one, is set to update and display
                // before the run.
                IBooleanParameterArray traceUpdate = m_data.SafeGet<IBooleanParameterArray>("Trace Update");
                IBooleanParameterArray traceDisplay = m_data.SafeGet<IBooleanParameterArray>("Trace Display");
                traceUpdate[(int)TraceType.Measured - 1].Value = true;
                traceDisplay[(int)TraceType.Measured - 1].Value = true;

                // The stopped flag and Automated mode are set before the abort, so that when the
                // measurement next reports idle, OnEnterIdleState finds Automated mode and starts
                // MeasureTask.
                m_isStopped.Value = false;
                m_measMode.Value = MeasMode.Automated;

                m_meas.SkipInitiate();
                m_meas.Abort();

                // Returns after the single measurement is done; the run itself goes on in the
                // MeasureTask thread.
                m_meas.WaitSingleMeasDone();
            }
        }

        /// <summary>
        /// Measure all / marked signal after enter idle state
        /// </summary>
        private void OnEnterIdleState(object sender, System.EventArgs e)
        {
            // A thread is started only in Automated mode and only when no run is active; idle
            // events during a run are ignored.
            if ((MeasMode)m_measMode.Value == MeasMode.Automated && isMeasureStopped == true)
            {
                if (m_measThread != null)
                {
                    // A leftover thread from an earlier run is aborted before a new one is
                    // created.
                    m_measThread.Abort();
                }
                m_measThread = new Thread(MeasureTask);
                m_measThread.Start();
            }        
        }

        private void MeasureTask()
        {
            lock (thisLock)
            {
                // Saved under the lock before anything is changed, so the end of this method or
                // DoStartStop can restore them.
                m_origCenterFreqUI = m_centerFreqUI.Value;
                m_origContMode = m_contMode.Value;

                // Cleared first so that idle events raised by the per-signal measurements do not
                // start another thread.
                isMeasureStopped = false;
                m_contMode.Value = false;
                MeasControl measControl = (MeasControl)m_measControl.Value;

                switch (measControl)
                {
                    case MeasControl.All:
                        // Unselect current signal(s)
                        m_meas.SignalListDataHandler.UnselectSignalList(m_selectedSignal.Value);
                        for (int count = 0; count < m_numberOfSignals.Value; count++)
                        {
                            m_selectedSignal.Value = count + 1;
                            m_centerFreqUI.Value = m_signalListFreq.Value[count];
                            m_meas.SignalInitiateMeas();
                            m_meas.WaitSingleMeasDone();
                            // Blocks here while paused, then waits 50 ms before the next signal.
                            m_suspendEvent.WaitOne();
                            System.Threading.Thread.Sleep(50);
                        }
                        break;
                    case MeasControl.Marked:
                        int measCounter = 0;
                        // Unselect current signal(s)
                        m_meas.SignalListDataHandler.UnselectSignalList(m_selectedSignal.Value);
                        // Only marked entries are measured; for example, marks [false, true, true]
                        // measure list entries 1 and 2 as selected signals 2 and 3.
                        for (int count = 0; count < m_numberOfSignals.Value; count++)
                        {
                            if (m_signalListMark.Value[count] == true)
                            {
                                m_selectedSignal.Value = count + 1;
                                m_centerFreqUI.Value = m_signalListFreq.Value[count];
                                m_meas.SignalInitiateMeas();
                                m_meas.WaitSingleMeasDone();
                                m_suspendEvent.WaitOne();
                                System.Threading.Thread.Sleep(50);
                                measCounter++;
                            }
                        }
                        break;
                }

                // The same restore as a stop. The flags and finish event are set before a final
                // initiate, and skip-initiate is disabled last.
                m_contMode.Value = m_origContMode;
                m_centerFreqUI.Value = m_origCenterFreqUI;

                m_measMode.Value = MeasMode.Normal;
                isMeasureStopped = true;
                m_isStopped.Value = true;
                m_finishEvent.Set();

                m_meas.SignalInitiateMeas();
                m_meas.DisableSkipInitiate();
            }
        }

        /// <summary>
        /// Connect SCPI;
        /// </summary>
        /// <param name="tree"></param>
        public void ConnectScpi(Keysight.Ccl.Api.UI.Scpi.ScpiTree tree)
        {
            // SCPI
            ScpiNode parent = tree.FindNode(@"INITiate:APD");

            // SMEasure under INITiate:APD runs DoStartMeasure as an overlapped operation, and STOP
            // runs DoStopMeasure.
            OverlappedOperationUIAction overlappedMeasUI = new OverlappedOperationUIAction(new DoStartMeasureDelegate(DoStartMeasure), null,
                OverlappedOperationEventDataElement.Instance);
            ScpiCommand startMeasureCmd = new ScpiCommand(null, overlappedMeasUI); 
            ScpiNode startMeasureCmdDataN = new ScpiNode("SMEasure",startMeasureCmd, null);            
            parent.AddChild(startMeasureCmdDataN);
  
            CommandUIAction overlappedStopUI = new CommandUIAction(new ImmediateActionDelegate(DoStopMeasure), null, null);
            ScpiCommand stopMeasureCmd = new ScpiCommand(new ScpiParameter[] { }, overlappedStopUI);
            parent.AddChild("STOP", stopMeasureCmd, null);
        }

        private void DoStartMeasure(OverlappedOperationEvent overlappedOperationEvent)
        {
            // Reset first so that the wait below blocks until this run finishes.
            m_finishEvent.Reset();
            DoStartStop(false);
            // If the start was refused (empty list or no marked signal), the event is set so the
            // wait returns at once.
            if (m_isStopped.Value == true)
            {
                m_finishEvent.Set();
            }

            if (overlappedOperationEvent != null)
            {
                // The overlapped operation event is set right after the start, before the wait
                // below.
                overlappedOperationEvent.Set();
            }

            // Blocks the SCPI caller until MeasureTask ends or a stop sets the event.
            m_finishEvent.WaitOne();            
        }

        public void DoStopMeasure()
        {
            // SCPI STOP takes the same path as the StartStop action with true.
            DoStartStop(true);
        }
    }
}
