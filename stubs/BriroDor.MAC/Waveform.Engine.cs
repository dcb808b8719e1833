// Stand-in for the host platform's waveform (signal versus time) engine (BriroDor.MAC): it captures the simulated
// input as I/Q samples for the acquisition time, at the sample interval asked for or at 1.25 times the information
// bandwidth: the carrier, where it falls inside the bandwidth, as a tone at its offset from the centre, plus the
// noise of the bandwidth (a fixed seed, so two runs capture the same noise). It fills the I/Q, I, Q and envelope
// traces and the envelope's mean, peak and lowest powers, and raises Completed.
namespace BriroDor.MAC
{
    public partial class Waveform
    {
        private const double ImpedanceOhm = 50.0;
        private const int MaxPoints = 100000;

        public override void Execute()
        {
            double bw = IFBW > 0 ? IFBW : SampleTime > 0 ? 0.8 / SampleTime : 10e6;
            double dt = SampleTime > 0 ? SampleTime : 1.0 / (1.25 * bw);
            double time = AcquisitionTime > 0 ? AcquisitionTime : 1e-3;
            int points = (int)System.Math.Max(2, System.Math.Min(MaxPoints, System.Math.Round(time / dt)));
            // The input's gain (an external attenuation is a negative gain) scales every sample.
            double scale = System.Math.Pow(10, -ExternalAtten / 10);
            // The tuning of the RF input (the IQ engines keep it apart from the baseband centre).
            double center = RFCenterFrequency != 0 ? RFCenterFrequency : CenterFrequency;
            double carrierW = System.Math.Abs(SimulatedInput.CarrierHz - center) <= bw / 2 ? System.Math.Pow(10, SimulatedInput.CarrierDbm / 10) * 1e-3 * scale : 0;
            double noiseW = System.Math.Pow(10, SimulatedInput.NoiseDbm(bw) / 10) * 1e-3 * scale;
            // Volts on the input's impedance: a tone of amplitude a, and noise of deviation sigma in each of I and Q.
            double a = System.Math.Sqrt(carrierW * ImpedanceOhm), sigma = System.Math.Sqrt(noiseW * ImpedanceOhm / 2);
            double offset = SimulatedInput.CarrierHz - center;
            var random = new System.Random(1);
            var iq = new float[2 * points];
            var i = new double[points];
            var q = new double[points];
            var envelope = new double[points];
            double sum = 0, max = double.NegativeInfinity, min = double.PositiveInfinity;
            for (int n = 0; n < points; n++)
            {
                double phase = 2 * System.Math.PI * offset * n * dt;
                i[n] = a * System.Math.Cos(phase) + sigma * Gaussian(random);
                q[n] = a * System.Math.Sin(phase) + sigma * Gaussian(random);
                iq[2 * n] = (float)i[n];
                iq[2 * n + 1] = (float)q[n];
                double watts = (i[n] * i[n] + q[n] * q[n]) / ImpedanceOhm;
                envelope[n] = 10 * System.Math.Log10(System.Math.Max(watts, 1e-30) * 1e3);
                sum += watts;
                max = System.Math.Max(max, envelope[n]);
                min = System.Math.Min(min, envelope[n]);
            }
            IQ_Volts = iq;
            I_Volts = i;
            Q_Volts = q;
            IQ_dBm_Avg = envelope;
            ActualAcquisitionPoints = points;
            ActualAcqTime = points * dt;
            SampleInterval = dt;
            MeanCurPwr = MeanAvgPwr = 10 * System.Math.Log10(sum / points * 1e3);
            MaxCurRfEnvPwr = MaxCurIQPwr = max;
            MinCurRfEnvPwr = MinCurIQPwr = min;
            PeakToMeanRatio = max - MeanCurPwr;
            OnCompleted();
        }

        private static double Gaussian(System.Random random)
        {
            double u = 1.0 - random.NextDouble(), v = random.NextDouble();
            return System.Math.Sqrt(-2 * System.Math.Log(u)) * System.Math.Cos(2 * System.Math.PI * v);
        }
    }
}
