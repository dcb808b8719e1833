using System;
using System.Linq;
using System.Threading;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System.Diagnostics;

namespace BriroDor.Measurements.Rtsa.Test
{
    /// <summary>
    /// Measures persistence by watching one histogram cell fade: it times the drop from below half
    /// brightness down to zero and scales that up to a full fade.
    /// </summary>
    internal class RtsaPersistenceTest
    {
        //Test state
        public enum State
        {
            Off = 0,
            WaitForFade,
            DroppingToHalf,
            DroppingToZero
        }
        #region params
        public State CurrentState { get; private set; }
        public string Info { get; private set; }

        //outputs
        public float MeasuredPersistence { get; private set; }
        /// <summary>
        /// Seconds per edition over the timed drop, e.g. 2000 ms across 400 editions gives 0.005 s.
        /// Reading it before the test ends or when no edition advanced divides by zero.
        /// </summary>
        public double MeasuredAcqTime
        {
            get
            {
                return ((double)m_timer.ElapsedMilliseconds / 1000.0) / (m_editionStop - m_editionStart);
            }
        }
        public ManualResetEvent CompleteBlock { get; private set; }
        #endregion

        private int m_monitorX;
        private int m_monitorY;
        private float m_monitorBright;
        private float m_userPersistence;
        private IDataDictionary m_data;
        private RtsaResults m_results;
        private Stopwatch m_timer;

        private bool m_infinite;
        private long m_editionStart;
        private long m_editionStop;

        //Debug stuff
        private TraceSwitch m_debug;
        private const float DensityThreshold = 0.8f;
        private const float BrightThreshold = 0.8f;
        private const string Name = "RtsaPersistenceTest";

        public RtsaPersistenceTest(IDataDictionary dataDict)
        {
            m_debug = new TraceSwitch(Name, Name);
            m_debug.Level = TraceLevel.Verbose;

            m_data = dataDict;
            m_results = (RtsaResults)m_data["RtsaResults"];
            CurrentState = State.Off;
            Info = "New";
            CompleteBlock = new ManualResetEvent(false);
            m_timer = new Stopwatch();

            // The monitored column is fixed at the middle of the trace width; only the row is
            // searched later.
            m_monitorX = m_results.Width / 2;
        }
        /// <summary>
        /// Arms the measurement to test persistence, and resets params.
        /// </summary>
        public void Arm()
        {
            Trace.WriteLineIf(m_debug.TraceVerbose, "Arming", Name);
            //Grab the current persistence state, because we'll be messing with it.
            m_userPersistence = (float)m_data.SafeGet<ITimeParameter>("Persistence").Value;
            m_infinite = Double.IsInfinity(m_data.SafeGet<ITimeParameter>("Persistence").Value);            
            // Infinite or zero persistence would give no finite fade to time (or a divide by
            // zero), so the test completes at once with NaN and the state stays Off.
            if (m_infinite || m_userPersistence == 0)
            {
                Info = "Not currently supported in test";
                CompleteBlock.Set();
                MeasuredPersistence = float.NaN;
                return;
            }
            //reset params
            m_timer.Reset();
            // Clears any earlier completion so waiters block until this run sets it again.
            CompleteBlock.Reset();
            //enter test state
            CurrentState = State.WaitForFade;
            Info = "Looking for test start point";
        }
        public void NewDataTick()
        {
            if (CurrentState == State.Off)
                return;

            if (CurrentState == State.WaitForFade)
            {
                FindInterestingIndex();
            }
            else
            {
                float density;
                float bright;
                //Get the result for the newest edition of our interesting index
                m_results.Histogram.GetEntry(m_monitorX, m_monitorY, out density, out bright);
                //normalize the bright value
                bright = bright / m_userPersistence;

                Trace.WriteLineIf(m_debug.TraceVerbose, "Test point is " + bright, Name);

                //If we're done fading to .5, start counting
                if (CurrentState == State.DroppingToHalf && bright < .5f)
                {
                    Info = "Observing 50 - 0 percent drop";
                    Trace.WriteLineIf(m_debug.TraceVerbose, "Got past 50, timing drop to zero", Name);
                    // The brightness at timing start lets the zero-crossing time be scaled to a
                    // full fade, since only part of the decay was timed.
                    m_monitorBright = bright;
                    m_editionStart = m_results.Edition;
                    m_timer.Start();
                    CurrentState = State.DroppingToZero;
                }

                //If we've hit our stop criteria, STOP
                if (bright <= 0)
                {
                    m_timer.Stop();
                    m_editionStop = m_results.Edition;
                    float seconds = (float)m_timer.ElapsedMilliseconds / 1000;
                    // E.g. 1.2 s from brightness 0.48 to zero gives 1.2 / 0.48 = 2.5 s
                    // persistence.
                    MeasuredPersistence = seconds / m_monitorBright;
                    Info = "Test complete, measured persistence = " + MeasuredPersistence;
                    Trace.WriteLineIf(m_debug.TraceVerbose, Info, Name);

                    CurrentState = State.Off;
                    // Releases any thread blocked on CompleteBlock; CurrentState is Off so later
                    // ticks do nothing until Arm is called again.
                    CompleteBlock.Set();
                }
            }
        }
        /// <summary>
        /// Watches the power result until the brightness at the max density point reaches 80% to find a good place to monitor
        /// </summary>
        private void FindInterestingIndex()
        {
            int maxDensity;
            float density;
            float bright;
            maxDensity = FindMaxDensityY(m_monitorX, out density, out bright);
            // The brightness returned here is already normalised by the user persistence, so 0.8
            // means 80% of full.
            if (bright < BrightThreshold)
                return;
            Trace.WriteLineIf(m_debug.TraceVerbose, "Got location (" + m_monitorX + "," + maxDensity + ") - { " + density + " : " + bright + " } ");
            m_monitorY = maxDensity;
            //Once we've found a decent place to harvest data from, we make the next persistence result the start of our fading test.
            CurrentState = State.DroppingToHalf;
            Info = "Test point found, waiting for fadeout";
        }

        /// <summary>
        /// Selects the point that is farthest from the noise floor.
        /// Remember that y = 0 is the trace bottom.
        /// </summary>
        /// <param name="x">The frequency entry</param>
        /// <param name="density">the density parameter for this this entry when it returns</param>
        /// <returns>The y index of the maximum density</returns>
        protected int FindMaxDensityY(int x, out float density, out float bright)
        {
            // The scan uses the fixed m_monitorX column, not the x argument.
            float maxDensity = -1000f;
            int yIndex = -1;
            //tested >= noise floor, start looking at the top, this returns the highest index.
            for (int monitorY = m_results.Height - 1; monitorY >= 0; monitorY--)
            {
                m_results.Histogram.GetEntry(m_monitorX, monitorY, out density, out bright);
                if (density > maxDensity)
                {
                    maxDensity = density;
                    yIndex = monitorY;
                }
            }
            // Re-reads the winning cell so the out values belong to it; if the height is zero
            // yIndex stays -1 and is passed through as it is.
            m_results.Histogram.GetEntry(m_monitorX, yIndex, out density, out bright);
            bright = bright / m_userPersistence;

            return yIndex;
        }



    }
}
