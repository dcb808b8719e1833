// Stand-in for the host platform's amplitude probability distribution (APD) engine (BriroDor.MAC): each
// Execute takes the samples of the simulated input's envelope over the measurement time in the IF bandwidth
// around the centre frequency (the carrier where it falls in that band, plus Gaussian noise of the band's
// noise floor) and gives the APD: 1024 levels of 0.1881 dB around CenterAmptd (ApdXTrace, dBm) and the share
// of samples whose level exceeds each (ApdYTrace, 0 to 1).
namespace BriroDor.MAC
{
    public partial class Apd
    {
        private const int TracePoints = 1024, MaxSamples = 200000;
        private const double StepDb = 192.426 / (TracePoints - 1);

        public override void Execute()
        {
            double bw = IFBW > 0 ? IFBW : 1e6;
            int n = (int)System.Math.Max(1000, System.Math.Min(MaxSamples, System.Math.Round((MeasurementTime > 0 ? MeasurementTime : 0.1) * bw)));
            double carrier = System.Math.Abs(SimulatedInput.CarrierHz - CenterFrequency) <= bw / 2 ? System.Math.Pow(10, SimulatedInput.CarrierDbm / 10) : 0;
            double amplitude = System.Math.Sqrt(carrier), sigma = System.Math.Sqrt(System.Math.Pow(10, SimulatedInput.NoiseDbm(bw) / 10) / 2);
            double first = CenterAmptd - StepDb * (TracePoints - 1) / 2;
            var above = new long[TracePoints + 1];
            var random = new System.Random(1);
            for (int i = 0; i < n; i++)
            {
                double u1 = 1 - random.NextDouble(), u2 = random.NextDouble(), r = System.Math.Sqrt(-2 * System.Math.Log(u1)) * sigma;
                double re = amplitude + r * System.Math.Cos(2 * System.Math.PI * u2), im = r * System.Math.Sin(2 * System.Math.PI * u2);
                double dbm = 10 * System.Math.Log10(re * re + im * im);
                // The sample exceeds the levels below it: count it at the first level it does not exceed.
                above[System.Math.Max(0, System.Math.Min(TracePoints, (int)System.Math.Ceiling((dbm - first) / StepDb)))]++;
            }
            var x = new float[TracePoints];
            var y = new float[TracePoints];
            long exceeding = n;
            for (int k = 0; k < TracePoints; k++)
            {
                exceeding -= above[k];
                x[k] = (float)(first + k * StepDb);
                y[k] = (float)((double)exceeding / n);
            }
            var xTrace = ApdXTrace as Agilent.Common.MemoryManager.ArraySegmentEx<float> ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            xTrace.CopyFrom(x);
            ApdXTrace = xTrace;
            var yTrace = ApdYTrace as Agilent.Common.MemoryManager.ArraySegmentEx<float> ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            yTrace.CopyFrom(y);
            ApdYTrace = yTrace;
            OnCompleted();
        }
    }
}
