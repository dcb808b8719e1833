/*
 * Finds a signal's center frequency and occupied span by sweeping repeatedly and narrowing the
 * span around the signal. Launch runs the search on a thread-pool thread. The first sweep covers
 * MinFreq to MaxFreq. Later sweeps measure occupied bandwidth and shrink the span toward three
 * times that width, until the span changes by less than 5 percent, the previous span is at or
 * below MinSpan, or eleven sweeps have run. The worker waits on m_sweepIdle for each sweep, and
 * SweepComplete sets it; m_idle lets Launch, WaitForComplete and Abort coordinate with the running
 * worker. Results are read from CenterFrequency, Span, Obw and CriticalError.
 */
using System;
using System.Threading;
using System.Diagnostics;
using Trace = System.Diagnostics.Trace;

using BriroDor.Instrument.Shared;
using BriroDor.GPSA;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.MAC;
using Agilent.Common.MemoryManager;

using BriroDor.InstInterfaces;
using BriroDor.GpsaEngine;


namespace BriroDor.Measurements.Harmonics
{
    public class AutoTune : DisposableBase,
        IArrayManager
    {
        private SweepEngine m_sweep;
        private OccupiedBWCalcEngine m_obwEngine;
        private TraceSwitch m_debug;
        private const string m_name = "GenericAutoTune";
        private const int m_points = 10001;

        /// <summary>
        /// Signaled while no tuning run is in progress; Launch resets it and the worker sets it in
        /// a finally block, so it is set again even after an exception.
        /// </summary>
        private ManualResetEvent m_idle;
        /// <summary>
        /// Reset before each sweep and set by SweepComplete; TakeSweep waits on it for at most
        /// m_timeout milliseconds.
        /// </summary>
        private ManualResetEvent m_sweepIdle;
        private ParamPeakSearch m_search;
        /// <summary>
        /// Polled by the worker before and after each sweep; a sweep already running is not
        /// interrupted, so an abort takes effect only once that sweep finishes or times out.
        /// </summary>
        private bool m_abort;

        /// <summary>
        /// Per-sweep wait in milliseconds used by TakeSweep; WaitForComplete overwrites it with its
        /// own timeout.
        /// </summary>
        private int m_timeout = 10000;
        private double m_minFreq = 1e7;
        private double m_maxFreq = 26e9;
        private double m_minSpan = 1000;
        private double m_obwPowerPercentFirst = 90;
        private double m_obwPowerPercent = 95;
        private double m_minLoFreq;

        private const double m_obwXdb = -26.0;
        /// <summary>
        /// Relative span change below which the narrowing loop stops; for example, going from 300
        /// MHz to 294 MHz is a 2 percent change and exits.
        /// </summary>
        private const double m_exitRatio = 0.05;
        /// <summary>
        /// Span-to-RBW ratio: a 500 MHz span gives about 4.7 MHz, which the 1 MHz m_maxRbw cap then
        /// reduces.
        /// </summary>
        private const double m_spanRatio = 106;
        private const double m_maxRbw = 1e6;

        private bool m_autoFreq = true;
        private bool m_autoSpan = true;
        private AutoTuneAlgorithm m_algorithm = AutoTuneAlgorithm.Standard;

        private ArrayManagerObserver m_arrManObserver;

        /// <summary>
        /// Results of the last completed run; if the run threw, all three are set to NaN.
        /// </summary>
        private double m_span;
        private double m_obw;
        /// <summary>
        /// Serves as the fixed center when AutoFreq is false, and receives the found center when
        /// AutoFreq is true.
        /// </summary>
        private double m_centerFrequency;
        /// <summary>
        /// Chooses whether the reported center is the trace peak or the center of the
        /// occupied-bandwidth range.
        /// </summary>
        private bool m_cfIsPeak = true;
        private Exception m_exception;

        public event EventHandler Completed;

        /// <summary>
        /// Hooks the sweep engine's Completed event to SweepComplete and configures a swept,
        /// normal-detector acquisition of m_points points. Both the sweep engine and the OBW engine
        /// report array allocations through m_arrManObserver, which forwards them to the parent
        /// observer.
        /// </summary>
        public AutoTune(IPhysicsRequestFactories fact, ArrayManagerObserver parentArrManObserver)
        {
            m_debug = new TraceSwitch(m_name, m_name);

            m_sweepIdle = new ManualResetEvent(false);
            // Starts signaled so that the first Launch does not block.
            m_idle = new ManualResetEvent(true);
            m_arrManObserver = new ArrayManagerObserver();
            m_arrManObserver.AllocateArraySegments += new EventHandler(OnAllocateArraySegments);
            m_arrManObserver.AddParentArrayManagerObserver(parentArrManObserver);

            //Sweep Engine
            m_sweep = new SweepEngine((Agilent.Physics.PhysicsRequestFactory)(object)fact.SAPhysicsRequestFactory, 
                null, 
                m_arrManObserver, 
                null, 
                100001, 
                null);
            m_sweep.AllowFft = true;
            m_sweep.FftConfigType = FftConfigType.SaReal64HannExtremeDynamicRange;
            m_sweep.Completed += new EventHandler(this.SweepComplete);
            m_sweep.Inputs.AutoTech = true;
            m_sweep.Inputs.SweepTimeRule = SwpTimeAutoRule.Norm;
            m_sweep.Inputs.AcquisitionTech = AcquisitionTech.Swept;
            m_sweep.Inputs.Detector1 = BriroDor.Types.Detector.Normal;
            m_sweep.Inputs.MechAttenuation = 10;
            m_sweep.Inputs.DataAmount = m_points;
            m_sweep.Inputs.SweepTimeAuto = true;
            m_sweep.Inputs.LoMode = Agilent.Physics.LOMode.MinPhaseNoise;
            m_sweep.Inputs.UsePreselector = true;

            // OBW Calc Engine
            m_obwEngine = new OccupiedBWCalcEngine(false);
            m_obwEngine.AddParentArrayManagerObserver(m_arrManObserver);
            m_obwEngine.OBWPercentagePwr = ObwPowerPercent;
            m_obwEngine.Xdb = m_obwXdb;

            m_search = new ParamPeakSearch();
            m_search.EnableLoExclude = false;
        }

        #region DisposableBase Members
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_obwEngine != null)
                {
                    m_obwEngine.Dispose();
                    m_obwEngine = null;
                }

                if (m_sweep != null)
                {
                    // Unsubscribing with a newly created delegate works because delegates compare
                    // equal by target and method.
                    m_sweep.Completed -= new EventHandler(this.SweepComplete);
                    m_sweep.Dispose();
                    m_sweep = null;
                }

                m_arrManObserver.AllocateArraySegments -= new EventHandler(OnAllocateArraySegments);
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Public Interface

        public enum AutoTuneAlgorithm
        {
            Standard
        }

        /// <summary>
        /// Blocks until any previous run ends, then clears the abort flag and the stored error.
        /// m_idle is reset before the work item is queued, so a WaitForComplete caller sees the new
        /// run as busy.
        /// </summary>
        public void Launch()
        {
            m_idle.WaitOne();
            m_abort = false;
            m_exception = null;
            m_idle.Reset();
            ThreadPool.QueueUserWorkItem(new WaitCallback(this.ThreadProc));
        }

        // Note: If exception generated during Auto Tune, not thrown by this function.
        // Call CriticalError property to determine if there was a timeout problem.
        public bool WaitForComplete(int msTimeout)
        {
            // This value also becomes the per-sweep timeout for every sweep the worker starts
            // afterward.
            m_timeout = msTimeout;
            return m_idle.WaitOne(msTimeout);
        }

        /// <summary>
        /// With blockUntilComplete false this returns at once, and the run stops at the next flag
        /// check. Calling it while no run is active has no lasting effect, because Launch clears
        /// the flag.
        /// </summary>
        public void Abort(bool blockUntilComplete)
        {
            m_abort = true;
            if (blockUntilComplete)
            {
                m_idle.WaitOne(-1);
            }
        }

        public AutoTuneAlgorithm Algorithm
        {
            get { return m_algorithm; }
            set { m_algorithm = value; }
        }

        public double MinFreq
        {
            get { return m_minFreq; }
            set { m_minFreq = value; }
        }

        public double MaxFreq
        {
            get { return m_maxFreq; }
            set { m_maxFreq = value; }
        }

        public double MinSpan
        {
            get { return m_minSpan; }
            set { m_minSpan = value; }
        }

        public double ObwPowerPercentFirst
        {
            get { return m_obwPowerPercentFirst; }
            set { m_obwPowerPercentFirst = value; }
        }
        public double ObwPowerPercent
        {
            get { return m_obwPowerPercent; }
            set { m_obwPowerPercent = value; }
        }

        public double Span
        {
            get { return m_span; }
        }

        public double Obw
        {
            get { return m_obw; }
        }

        public double CenterFrequency
        {
            get { return m_centerFrequency; }
            set { m_centerFrequency = value; }
        }

        public bool CenterFrequencyIsPeak
        {
            get { return m_cfIsPeak; }
            set { m_cfIsPeak = value; }
        }

        public bool AutoFreq
        {
            get { return m_autoFreq; }
            set { m_autoFreq = value; }
        }

        public bool AutoSpan
        {
            get { return m_autoSpan; }
            set { m_autoSpan = value; }
        }

        public double MechAttenuation
        {
            get
            {
                return m_sweep.Inputs.MechAttenuation;
            }
            set
            {
                m_sweep.Inputs.MechAttenuation = value;
            }
        }

        public Exception CriticalError
        {
            get { return m_exception; }
        }
        
        #endregion // Public Interface

        #region Internal

        /// <summary>
        /// Any exception, including a sweep timeout, is stored for CriticalError instead of being
        /// rethrown. The results are set to NaN so callers can detect the failure.
        /// </summary>
        private void ThreadProc(object o)
        {
            try
            {
                DoTuneInternal();
            }
            catch (Exception e)
            {
                ReportFailure(e);
                m_centerFrequency = Double.NaN;
                m_span = Double.NaN;
                m_obw = Double.NaN;
            }
            finally
            {
                // m_idle is set only after any Completed handler has returned, so a handler that
                // calls Launch blocks indefinitely.
                m_idle.Set();
            }
        }

        private void DoTuneInternal()
        {
            // With the default limits, the first sweep is centered at 13.005 GHz with a 25.99 GHz
            // span.
            double cf = (m_maxFreq + m_minFreq) / 2;
            double span = m_maxFreq - m_minFreq;

            SweepParms sp = m_sweep.Inputs;
            sp.FftWidth = 8e6;

            // With AutoFreq off, the user-set center is kept for every sweep and the search starts
            // from an 8 MHz span.
            if (!AutoFreq)

            {
                cf = m_centerFrequency;
                span = 8e6;
            }

            AdjustFreqs(cf, span);

            m_obwEngine.OBWPercentagePwr = ObwPowerPercent;

            if (m_debug.TraceVerbose)
            {
                Trace.WriteLineIf(m_debug.TraceVerbose, "Initial conditions for auto tune: CF=" + cf + " , Span=" + span, m_name);
            }

            // lastSpan starts from the span actually applied after clamping. newSpan only shrinks
            // across iterations, apart from the MinSpan floor and the 500 MHz reset on the first
            // pass. converge holds the last occupied bandwidth.
            double lastSpan = sp.Span;
            double newSpan = 500e6;
            double converge = 30;
            // Eleven sweeps at most.
            for (int i = 0; i <= 10; i++)
            {
                if (m_abort)
                {
                    break;
                }
                // RBW is span/106 clamped to the range 10 Hz to 1 MHz, and VBW follows it; for
                // example, a 1 MHz span gives about 9.4 kHz.
                sp.ResolutionBW = Math.Max(sp.Span / m_spanRatio, 10);
                sp.ResolutionBW = Math.Min(sp.ResolutionBW, m_maxRbw);
                sp.VideoBW1 = sp.ResolutionBW;

                // One FFT segment per 8 MHz of span, rounded up: a 500 MHz span gives 63.
                sp.FftPerSpan = (int)Math.Ceiling(sp.Span / 8e6);

                
                if (m_debug.TraceVerbose)
                {
                    Trace.WriteLineIf(m_debug.TraceVerbose, "CF: " + sp.CenterFrequency + " Span: " + sp.Span);
                }
                TakeSweep();

                if (m_abort)
                {
                    break;
                }

                double center;
                // The first automatic-frequency pass only locates the strongest peak and jumps to
                // a 500 MHz span around it; every other pass uses the occupied-bandwidth result.
                if ((i == 0) && AutoFreq)
                {
                    m_search.TargetTrace = m_sweep.Data[0];
                    m_search.CalcMax();
                    center = m_search.Results.X;
                    newSpan = 500e6;
                }
                else
                {
                    m_obwEngine.TraceData = m_sweep.Data[0].Y;
                    double halfSpan = sp.Span / 2;
                    m_obwEngine.TraceStartFrequency = sp.CenterFrequency - halfSpan;
                    m_obwEngine.TraceStopFrequency = sp.CenterFrequency + halfSpan;
                    m_obwEngine.NoiseBW = sp.ResolutionBW;

                    m_obwEngine.Setup();
                    m_obwEngine.Execute();

                    converge = m_obwEngine.OccupiedBW;
                    center = m_obwEngine.CenterOfOBWRange;

                    // The next span is three times the occupied bandwidth, no wider than the
                    // previous request and no narrower than MinSpan.
                    newSpan = Math.Min(converge * 3, newSpan);
                    newSpan = Math.Max(newSpan, MinSpan);
                }

                // Example: with lastSpan at 500 MHz and an OBW of 100 MHz, newSpan is 300 MHz and
                // the ratio is 0.4, so the loop continues.
                double exitratio = Math.Abs(newSpan - lastSpan) / lastSpan;

                if ((exitratio < m_exitRatio) || (lastSpan <= MinSpan))
                {
                    Trace.WriteLineIf(m_debug.TraceVerbose, "Exiting due to exitratio = " + exitratio, m_name);
                    break;
                }

                // Capping the span at half the center keeps the start frequency at or above three
                // quarters of the center.
                center = Math.Round(center);
                newSpan = Math.Min(center / 2, newSpan);

                double freq = AutoFreq ? center : cf;
                AdjustFreqs(freq, newSpan);

                // Stores the requested span, not the clamped span that AdjustFreqs applied.
                lastSpan = newSpan;
            }

            // An abort skips the result updates and the Completed event, leaving the previous
            // results in place.
            if (m_abort)
            {
                return;
            }

            if (AutoFreq)
            {
                // Both choices read the most recent sweep; the AdjustFreqs call at the end of the
                // loop does not trigger another sweep.
                if (m_cfIsPeak)
                {
                    m_search.TargetTrace = m_sweep.Data[0];
                    m_search.CalcMax();
                    m_centerFrequency = m_search.Results.X;
                }
                else
                {
                    m_centerFrequency = m_obwEngine.CenterOfOBWRange;
                }
            }

            if (AutoSpan)
            {
                m_obw = converge;
                // The reported span is three times the OBW, rounded up to a multiple of 100 Hz: an
                // OBW of 12345 Hz gives 37100 Hz.
                double finalSpan = Math.Ceiling(3 * converge / 100) * 100;
                m_span = finalSpan;
            }

            // Raised on the worker thread, before m_idle is set.
            if (Completed != null)
            {
                Completed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// If no completion arrives within m_timeout milliseconds, this aborts the sweep and throws
        /// ApplicationException; ThreadProc turns that into CriticalError.
        /// </summary>
        private void TakeSweep()
        {
            Trace.WriteLineIf(m_debug.TraceVerbose, "Taking sweep", m_name);

            // Reset before Execute so that a signal left over from an earlier sweep cannot end
            // this wait early.
            m_sweepIdle.Reset();
            m_sweep.Setup();
            m_sweep.Execute();
            bool b = m_sweepIdle.WaitOne(m_timeout, true);
            if (b)
            {
                return;
            }
            m_sweep.Abort();
            throw new ApplicationException("Sweep timeout in auto tune");
        } 

        private void SweepComplete(object sender, EventArgs e)
        {
            Trace.WriteLineIf(m_debug.TraceVerbose, "SweepComplete", m_name);

            m_sweepIdle.Set();
        }

        /// <summary>
        /// Converts the center and span into start and stop frequencies and leaves the clamping to
        /// AdjustFreqsSS.
        /// </summary>
        private void AdjustFreqs(double cf, double span)
        {
            double halfSpan = span / 2;
            double start = cf - halfSpan;
            double stop = cf + halfSpan;
            AdjustFreqsSS(start, stop);
        }

        /// <summary>
        /// The lowest allowed start comes from the RBW currently in the sweep inputs, which inside
        /// the loop is the RBW of the sweep just taken. Example for RBW 1 MHz, span 500 MHz and
        /// 10001 points: 2.5 MHz + 50 kHz + 100 kHz = 2.65 MHz.
        /// </summary>
        private void AdjustFreqsSS(double startFreq, double stopFreq)
        {
            double newSpan = stopFreq - startFreq;
            m_minLoFreq = LOFreq(m_sweep.Inputs.ResolutionBW, newSpan, AutoTune.m_points);
            startFreq = Math.Max(startFreq, MinFreq);
            startFreq = Math.Max(startFreq, m_minLoFreq);
            stopFreq = Math.Min(stopFreq, MaxFreq);
            m_sweep.Inputs.CenterFrequency = (startFreq + stopFreq) / 2;
            m_sweep.Inputs.Span = stopFreq - startFreq;
        }

        /// <summary>
        /// Sums 2.5 times the RBW, 0.01 percent of the span and two trace-point spacings; the Max
        /// keeps the divisor at least 1 when there is one point or fewer.
        /// </summary>
        private static double LOFreq(double rbw, double span, double points)
        {
            return (2.5 * rbw + .0001 * span + (2.0 * span) / Math.Max(1, points - 1));
        }

        /// <summary>
        /// Keeps only the latest exception; CriticalError returns it until the next Launch clears
        /// it.
        /// </summary>
        private void ReportFailure(Exception e)
        {
            Trace.WriteLineIf(m_debug.TraceError, "Exception in AutoTune", m_name);
            m_exception = e;
        }

        #endregion // Internal

        #region IArrayManager Members

        /// <summary>
        /// Allocations go through the same observer that the sweep and OBW engines use.
        /// </summary>
        public ArraySegmentEx<T> AllocSegment<T>(ArraySegmentEx<T> segmentToAllocate, int maxLength)
        {
            return m_arrManObserver.AllocSegment<T>(segmentToAllocate, maxLength);
        }

        public void AddParentArrayManagerObserver(IArrayManagerObserver parentArrManObserver)
        {
            m_arrManObserver.AddParentArrayManagerObserver(parentArrManObserver);
        }

        void OnAllocateArraySegments(object sender, EventArgs args)
        {

        }

        #endregion
    }
}
