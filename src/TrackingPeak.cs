using System;
using System.Threading;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.SystemInternal;
using Agilent.SAPhysics.Alignment;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using Agilent.Physics;
using Agilent.SAPhysics.CompatibleSources;
using Agilent.SAPhysics.SweptBuckets;

namespace BriroDor.Measurements
{
    // Generic Tracking Peak
    public class TrackingPeak
    {
        /// <summary>
        /// Delegate used to do the calibration in a thread.
        /// </summary>
        public delegate void DoTrackingPeakDelegate();

        #region Constructors

        /// <summary>
        /// Tracking Peaks - Application version
        /// </summary>
        /// <param name="iapp"></param>
        public TrackingPeak(IApplication iapp)
        {
            m_iapp = iapp;
            m_state = m_iapp.DataDictionary;
            Initialize();
        }

        /// <summary>
        /// Tracking Peaks - Measurement version
        /// </summary>
        /// <param name="meas"></param>
        public TrackingPeak(IMeasurement meas)
        {
            m_iapp = meas.ParentApplication;
            m_state = meas.DataDictionary;
            Initialize();
        }

        #endregion Constructors

        #region Member functions

        /// <summary>
        /// Common constructor
        /// </summary>
        protected void Initialize()
        {
            m_wait = new ManualResetEvent(true);
            m_complete = EventShim.Create(TrackingPeakCompleted);
        }

        /// <summary>
        /// Execute the tracking peak.
        /// </summary>
        public virtual void DoTrackingPeak()
        {
            double sweepTime;
            IBooleanParameter bp;
            double[] parameters;

            // check sweep time too long for tracking peak
            sweepTime = m_state.SafeGet<ITimeParameter>("Sweep Time").Value;
            // Searches are refused for sweeps over 30 s, because the caller blocks until the
            // search completes.
            if (sweepTime > 30.0)
            {
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                if (messageService != null)
                {
                    messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "Sweep time too long for tracking peak");
                }
                return;
            }

            // Determine if a tracking peak is in progress
            bp = m_state.SafeGet<IBooleanParameter>("TrackPeakInProgress");
            // Checking and setting the flag are two separate steps, so this does not stop two
            // threads that enter at the same moment.
            if (bp.Value == true)
            {
                // A tracking peak is in progress. return.
                return;
            }
            // Remember that a tracking peak is in progress.
            bp.Value = true;

            // Attempt a tracking peak.
            parameters = new double[7];
            GetTrackingPeakParams(parameters);
            PhysicsTrackingPeak(parameters);
        }

        private void GetTrackingPeakParams(double[] array)
        {
            array[0] = m_state.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            array[1] = m_state.SafeGet<IFrequencyParameter>("Span").Value;
            array[2] = m_state.SafeGet<IFrequencyParameter>("Resolution Band Width").Value;
            array[3] = m_state.SafeGet<ITimeParameter>("Sweep Time").Value;
            array[4] = m_state.SafeGet<ITimeParameter>("TrackDelay").Value;
            array[5] = m_state.SafeGet<IRelativeAmplitudeParameter>("TotalAtten").Value;
            bool preamp = m_state.SafeGet<IBooleanParameter>("Internal Preamp").Value;
            // The preamp state is passed as 1.0 for on and 0.0 for off.
            array[6] = (preamp == true) ? 1 : 0;
        }

        /// <summary>
        /// Start tracking peaking adjust physics agent
        /// </summary>
        /// <param name="inputdata"></param>
        public void PhysicsTrackingPeak(object inputdata)
        {
            IPhysicsRequestFactories servicePhysics = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            PhysicsRequestFactory physicsFactory = (PhysicsRequestFactory)servicePhysics.SAPhysicsRequestFactory;
            AlignmentRequest calReq = (AlignmentRequest)physicsFactory.ConstructAlignment("TGDelayAdjustAlgorithm");
            // When no alignment can be built nothing runs and TrackPeakInProgress is cleared here.
            if (calReq != null)
            {
                // The arguments are:
                // [0]: Center Frequency
                // [1]: Span
                // [2]: RBW
                // [3]: SweepTime
                // [4]: Track Delay
                // [5]: Total Attenuation
                // [6]: Preamp state

                calReq.Data = (double[])inputdata;
                // The event is reset before the handler is attached so that a completion firing
                // during Process sets it, and WaitOne below then returns.
                m_wait.Reset();
                calReq.Complete += m_complete;
                calReq.Process(false);
                // In the synchronous case no one sees the event we just fired above. 
                // That means the ResultAvailable event never gets fired. 
                // So we need to let the guts of Abort, which involve conditions checking, 
                // continue to take place at least once before we wait for the request event.
                m_iapp.CurrentMeasurement.AbortAndRestart();
                // Waits with no timeout; it returns only after TrackingPeakCompleted runs its
                // finally block.
                m_wait.WaitOne();
                calReq.Complete -= m_complete;
            }
            else
            {
                m_state.SafeGet<IBooleanParameter>("TrackPeakInProgress").Value = false;
            }
        }

        /// <summary>
        /// Event from physics DLL after tracking is completed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void TrackingPeakCompleted(Object sender, Object args)
        {
            try
            {
                CompleteEventArgs eArgs = (CompleteEventArgs)args;
                if (eArgs.Data is double[])
                {
                    // This is the track delay offset in seconds.
                    double track_delay = ((double[])eArgs.Data)[0];

                    // If it seems off, report that no signal was found.
                    if (track_delay > 10.0e-06)
                    {
                        IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                        if (messageService != null)
                        {
                            messageService.PostErrorMsg(ScpiStatusNumber.ExecutionError, "Tracking Peak unable to find signal, use Manual Track Delay");
                        }
                    }
                    else
                    {
                        // Update track_delay in the dictionary.
                        ITimeParameter track_delay_param;
                        // A parent's TrackDelay is preferred, so a measurement-level search
                        // updates the delay the application shares.
                        if (m_state.Parent.Contains("TrackDelay"))
                        {
                            track_delay_param = (ITimeParameter)m_state.Parent["TrackDelay"];
                        }
                        else
                        {
                            track_delay_param = m_state.SafeGet<ITimeParameter>("TrackDelay");
                        }
                        track_delay_param.Value = track_delay;
                    }
                }
            }
            catch (System.Exception exc)
            {
                MessageLogger.Instance.PublishException(exc);
            }
            finally
            {
                // OK to continue with the next sweep.
                IBooleanParameter bp_getting_cal = m_state.SafeGet<IBooleanParameter>("TrackPeakInProgress");
                bp_getting_cal.Value = false;

                // Let waiting function continue.
                m_wait.Set();
            }
        }

        #endregion Member functions

        #region Data members

        // Application and state information for indexing.
        /// <summary>
        /// Reference to the Application (SA, not specAn).
        /// </summary>
        protected IApplication m_iapp;

        /// <summary>
        /// Reference to the dictionary for the Application or Measurement.
        /// </summary>
        protected IDataDictionary m_state;

        /// <summary>
        /// Used to sync the main thread with the results event from physics thread. Wait forever (infinite)
        /// </summary>
        protected ManualResetEvent m_wait;

        /// <summary>
        /// Event shim
        /// </summary>
        protected CompleteEventHandler m_complete;

        #endregion Data members
    }
}
