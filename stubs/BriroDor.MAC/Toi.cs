// Stand-in for the host platform's measurement engines and signal processing: Toi (BriroDor.MAC), the
// third-order intercept engine. It sweeps the simulated input across its span, takes the two strongest
// peaks as the tones (with the tone search off: the tones at the frequencies given) and reads the
// third-order products at 2f1-f2 and 2f2-f1 from the same trace.
namespace BriroDor.MAC
{
    public class Toi : BriroDor.MAC.MacSweptMeasBase
    {
        public override void Execute()
        {
            int points = DataAmount > 1 ? DataAmount : 1001;
            double span = Span > 0 ? Span : 1e6, rbw = ResolutionBW > 0 ? ResolutionBW : span / 100, start = CenterFrequency - span / 2;
            double[] trace = SimulatedInput.SpectrumDbm(CenterFrequency, span, rbw, points);
            MainTrace = trace;
            MainTraceValid = points;
            System.Func<int, double> freq = i => start + span * i / (points - 1);
            System.Func<double, double> level = f => trace[System.Math.Max(0, System.Math.Min(points - 1, (int)System.Math.Round((f - start) / span * (points - 1))))];
            if (AutoToneScan)
            {
                int first = Peak(trace, -1), second = Peak(trace, first);
                LowerToneFreq = freq(System.Math.Min(first, second));
                UpperToneFreq = freq(System.Math.Max(first, second));
            }
            LowerToneAmpl = level(LowerToneFreq);
            UpperToneAmpl = level(UpperToneFreq);
            LowerThirdFreq = 2 * LowerToneFreq - UpperToneFreq; LowerThirdAmpl = level(LowerThirdFreq);
            UpperThirdFreq = 2 * UpperToneFreq - LowerToneFreq; UpperThirdAmpl = level(UpperThirdFreq);
            TOILower = LowerToneAmpl + (UpperToneAmpl - LowerThirdAmpl) / 2;
            TOIUpper = UpperToneAmpl + (LowerToneAmpl - UpperThirdAmpl) / 2;
            TOI = System.Math.Min(TOILower, TOIUpper);
            TraceUpdated?.Invoke(this, System.EventArgs.Empty);
            OnCompleted();
        }

        // The highest local maximum of the trace away from the one already taken (none: -1).
        static int Peak(double[] trace, int taken)
        {
            int best = -1;
            for (int i = 1; i < trace.Length - 1; i++)
            {
                if (trace[i] < trace[i - 1] || trace[i] < trace[i + 1] || (taken >= 0 && System.Math.Abs(i - taken) < 2)) continue;
                if (best < 0 || trace[i] > trace[best]) best = i;
            }
            return best < 0 ? (taken == 0 ? trace.Length - 1 : 0) : best;
        }

        public event System.EventHandler TraceUpdated;
        public void Dispose() { }
        public void PrepareResources() { }
        public void ReleaseResources() { }
        public bool AutoToneScan { get; set; } = true;
        public double FreqCountTime { get; set; }
        public object ImageProtect { get; set; }
        public double LowerThirdAmpl { get; set; }
        public double LowerThirdFreq { get; set; }
        public double LowerToneAmpl { get; set; }
        public double LowerToneFreq { get; set; }
        public bool MainSweepOnly { get; set; }
        public double[] MainTrace { get; set; }
        public int MainTraceValid { get; set; }
        public bool SignalIdActive { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public bool SupportSteppedBucket { get; set; }
        public double TOI { get; set; }
        public double TOILower { get; set; }
        public double TOIUpper { get; set; }
        public double UpperThirdAmpl { get; set; }
        public double UpperThirdFreq { get; set; }
        public double UpperToneAmpl { get; set; }
        public double UpperToneFreq { get; set; }
    }
}
