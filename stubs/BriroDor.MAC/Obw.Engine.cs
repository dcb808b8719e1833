// Stand-in for the host platform's occupied bandwidth engine (BriroDor.MAC): it sweeps the simulated input
// across its span (averaging the sweeps in power, or holding their maximum), and CalcObw finds on that trace
// the band that holds the given percentage of the total power (equal shares outside on each side) and the
// band where the trace stays within x dB of its peak.
namespace BriroDor.MAC
{
    public partial class Obw
    {
        private const int SweepPoints = 1001;
        private volatile bool _aborted;
        private double[] _trace;

        public int AverageCounter { get; set; }
        public int AverageHoldNumber { get; set; }
        public bool MaxHoldOnOff { get; set; }
        public double Xdb { get; set; } = -26;

        public override void Setup() { _aborted = false; DataValid = false; }

        public override void Execute()
        {
            _aborted = false;
            double span = Span > 0 ? Span : 1e6, rbw = ResolutionBW > 0 ? ResolutionBW : span / 100.0;
            double[] trace = SimulatedInput.SpectrumDbm(CenterFrequency, span, rbw, SweepPoints);
            // The AverageCounter-th sweep of an average (1 the first) joins the ones before it.
            if (_trace != null && _trace.Length == trace.Length && AverageCounter > 1)
                for (int i = 0; i < trace.Length; i++)
                    trace[i] = MaxHoldOnOff ? System.Math.Max(trace[i], _trace[i])
                        : 10 * System.Math.Log10((System.Math.Pow(10, _trace[i] / 10) * (AverageCounter - 1) + System.Math.Pow(10, trace[i] / 10)) / AverageCounter);
            if (_aborted) return;
            _trace = trace;
            var spectrum = new float[trace.Length];
            for (int i = 0; i < trace.Length; i++) spectrum[i] = (float)trace[i];
            var segment = SpectrumTrace as Agilent.Common.MemoryManager.ArraySegmentEx<float> ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            segment.CopyFrom(spectrum);
            SpectrumTrace = segment;
            DataAmount = SweepPoints;
            AcqHandler.NumValidBuckets = SweepPoints;
            DataValid = true;
            OnCompleted();
        }

        public override void Abort() { _aborted = true; }

        // The results of the last trace for the percentage (OBWPercentagePwr) and x dB (Xdb, negative) set.
        public void CalcObw(System.Type traceType)
        {
            if (_trace == null) { DataValid = false; return; }
            int n = _trace.Length;
            double span = Span > 0 ? Span : 1e6, rbw = ResolutionBW > 0 ? ResolutionBW : span / 100.0;
            double start = CenterFrequency - span / 2, bin = span / (n - 1), enbw = rbw * (NoiseBwRatio > 0 ? NoiseBwRatio : 1.0);
            System.Func<double, double> freq = x => start + bin * x;
            // Cumulative power (mW) up to the end of each bin.
            var cumulative = new double[n];
            double sum = 0;
            for (int i = 0; i < n; i++) cumulative[i] = sum += System.Math.Pow(10, _trace[i] / 10) * bin / enbw;
            double percent = OBWPercentagePwr > 0 ? OBWPercentagePwr : 99;
            double outside = sum * (1 - percent / 100) / 2;
            double lower = Crossing(cumulative, outside), upper = Crossing(cumulative, sum - outside);
            TotalPowerResult = 10 * System.Math.Log10(sum);
            OccupiedBWResult = bin * (upper - lower);
            CenterOfOBWRangeResult = freq((lower + upper) / 2);
            TransmitFreqErrorResult = CenterOfOBWRangeResult - CenterFrequency;
            LowerObwAbsPowerResult = 10 * System.Math.Log10(outside);
            UpperObwAbsPowerResult = 10 * System.Math.Log10(outside);
            int peak = 0;
            for (int i = 1; i < n; i++) if (_trace[i] > _trace[peak]) peak = i;
            MaxPower = _trace[peak];
            XdBAtFrequencyResult = freq(peak);
            double level = MaxPower + Xdb;
            int left = peak, right = peak;
            while (left > 0 && _trace[left - 1] > level) left--;
            while (right < n - 1 && _trace[right + 1] > level) right++;
            double xLeft = left > 0 ? left - (_trace[left] - level) / (_trace[left] - _trace[left - 1]) : 0;
            double xRight = right < n - 1 ? right + (_trace[right] - level) / (_trace[right] - _trace[right + 1]) : n - 1;
            XdbBandwidthResult = bin * (xRight - xLeft);
            CenterOfXdBRangeResult = freq((xLeft + xRight) / 2);
        }

        // The fractional bin at which the cumulative power reaches the given amount.
        internal static double Crossing(double[] cumulative, double amount)
        {
            for (int i = 0; i < cumulative.Length; i++)
            {
                if (cumulative[i] < amount) continue;
                double before = i > 0 ? cumulative[i - 1] : 0;
                return i - 0.5 + (amount - before) / (cumulative[i] - before);
            }
            return cumulative.Length - 1;
        }
    }
}
