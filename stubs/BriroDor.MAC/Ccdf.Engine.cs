// Stand-in for the host platform's power statistics (CCDF) engine (BriroDor.MAC): each Execute takes
// AcquisitionPoints samples of the simulated input's complex envelope in the information bandwidth around
// the centre frequency (the carrier where it falls in that band, plus Gaussian noise of the band's noise
// floor), adds their powers to the counts of the run since Setup, and gives the statistics of all of them:
// average power, the share above it, the levels above average that 10 % ... 0.0001 % of the samples
// exceed, the peak, the CCDF trace (percent of samples above average + x dB, x = 0 to 50 dB in 0.01 dB)
// and the same curve of Gaussian noise; a time-division frame's slots are where they are expected.
namespace BriroDor.MAC
{
    public partial class Ccdf
    {
        private const int TracePoints = 5001;
        private const double TraceStepDb = 0.01, FloorDbm = -250;
        private const int MaxAcquisitionPoints = 8388608;
        private readonly long[] _histogram = new long[(int)((100 - FloorDbm) / TraceStepDb) + 1];
        private double _powerSumMw, _peakDbm;
        private long _count;
        private System.Random _random;

        public double CenterFrequency { get; set; }

        // The samples an acquisition takes over the measurement interval, at 1.25 times the information bandwidth.
        public void SetupCcdfEngine()
        {
            double bw = IFBW > 0 ? IFBW : 10e6;
            SampleInterval = 1 / (1.25 * bw);
            double interval = MeasInterval > 0 ? MeasInterval : 1e-3;
            AcquisitionPoints = (int)System.Math.Max(1, System.Math.Min(MaxAcquisitionPoints, System.Math.Round(interval / SampleInterval)));
        }

        public override void Setup()
        {
            System.Array.Clear(_histogram, 0, _histogram.Length);
            _powerSumMw = 0; _count = 0; _peakDbm = double.NegativeInfinity;
            CurrentCounts = 0;
            _random = new System.Random(1);
        }

        public override void Execute()
        {
            if (AcquisitionPoints <= 0) SetupCcdfEngine();
            if (_random == null) Setup();
            double bw = IFBW > 0 ? IFBW : 10e6;
            int n = AcquisitionPoints;
            double carrier = System.Math.Abs(SimulatedInput.CarrierHz - CenterFrequency) <= bw / 2 ? System.Math.Pow(10, SimulatedInput.CarrierDbm / 10) : 0;
            double amplitude = System.Math.Sqrt(carrier), sigma = System.Math.Sqrt(System.Math.Pow(10, SimulatedInput.NoiseDbm(bw) / 10) / 2);
            var raw = new float[n];
            var magSqr = new float[n];
            for (int i = 0; i < n; i++)
            {
                double u1 = 1 - _random.NextDouble(), u2 = _random.NextDouble(), r = System.Math.Sqrt(-2 * System.Math.Log(u1)) * sigma;
                double phase = 2 * System.Math.PI * _random.NextDouble();
                double re = amplitude * System.Math.Cos(phase) + r * System.Math.Cos(2 * System.Math.PI * u2);
                double im = amplitude * System.Math.Sin(phase) + r * System.Math.Sin(2 * System.Math.PI * u2);
                double mw = re * re + im * im, dbm = 10 * System.Math.Log10(mw);
                magSqr[i] = (float)mw; raw[i] = (float)dbm;
                _powerSumMw += mw;
                if (dbm > _peakDbm) _peakDbm = dbm;
                _histogram[System.Math.Max(0, System.Math.Min(_histogram.Length - 1, (int)((dbm - FloorDbm) / TraceStepDb)))]++;
            }
            _count += n;
            CurrentCounts = (int)System.Math.Min(int.MaxValue, _count);
            // The slots of a time-division frame lie where they are expected (an ideal signal's timing).
            SlotStartTime = (double[])(ExpectSlotStartTime ?? new double[9]).Clone();
            SlotWidthTime = (double[])(ExpectSlotWidthTime ?? new double[9]).Clone();
            TriggerDiffTime = 0;
            RawData = Segment(raw);
            IQ_Data_MagSqr = Segment(magSqr);
            Statistics();
            OnCompleted();
        }

        private void Statistics()
        {
            double average = 10 * System.Math.Log10(_powerSumMw / _count);
            AveragePower = average;
            PeakResPower = _peakDbm - average;
            // above[k]: the samples above the average by k steps or more.
            int first = (int)System.Math.Ceiling((average - FloorDbm) / TraceStepDb);
            var above = new long[TracePoints];
            long tail = 0;
            for (int b = _histogram.Length - 1; b >= first; b--)
            {
                tail += _histogram[b];
                int k = b - first;
                if (k < TracePoints) above[k] = tail;
            }
            for (int k = TracePoints - 2; k >= 0; k--) if (above[k] < above[k + 1]) above[k] = above[k + 1];
            var ccdf = new float[TracePoints];
            var gauss = new float[TracePoints];
            for (int k = 0; k < TracePoints; k++)
            {
                ccdf[k] = (float)(100.0 * above[k] / _count);
                gauss[k] = (float)(100.0 * System.Math.Exp(-System.Math.Pow(10, k * TraceStepDb / 10)));
            }
            CcdfTrace = Segment(ccdf);
            GaussTrace = Segment(gauss);
            AveragePowerPercent = ccdf[0];
            TenPercentPower = Level(ccdf, 10);
            OnePercentPower = Level(ccdf, 1);
            OneTenthPercentPower = Level(ccdf, 0.1);
            OneHundredthPercetPower = Level(ccdf, 0.01);
            OneThousandthPercentPower = Level(ccdf, 0.001);
            TenThousandthPercentPower = Level(ccdf, 0.0001);
        }

        // The level above average (dB) that the given percentage of the samples exceed.
        private static double Level(float[] ccdf, double percent)
        {
            for (int k = 0; k < ccdf.Length; k++) if (ccdf[k] <= percent) return k * TraceStepDb;
            return (ccdf.Length - 1) * TraceStepDb;
        }

        private static Agilent.Common.MemoryManager.ArraySegmentEx<float> Segment(float[] values)
        {
            var segment = new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            segment.CopyFrom(values);
            return segment;
        }
    }
}
