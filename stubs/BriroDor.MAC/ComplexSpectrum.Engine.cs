// Stand-in for the host platform's complex spectrum engine (BriroDor.MAC): it captures the simulated input as I/Q
// samples of the window length at 1.25 times the IF bandwidth (the carrier, where it falls inside the bandwidth, as a
// tone at its offset from the centre, and the noise of the bandwidth), fills the I/Q power, log, volt and phase
// traces, and the spectrum across the span with the resolution of the window (SimulatedInput), and raises Completed.
namespace BriroDor.MAC
{
    public partial class ComplexSpectrum
    {
        private const double ImpedanceOhm = 50.0;

        // The set-up predicts the sample interval: 1.25 times the IF bandwidth.
        public override void Setup()
        {
            double bw = IFBW > 0 ? IFBW : Span > 0 ? Span : 10e6;
            SampleInterval = 1.0 / (1.25 * bw);
        }

        public override void Execute()
        {
            double bw = IFBW > 0 ? IFBW : Span > 0 ? Span : 10e6;
            double dt = 1.0 / (1.25 * bw);
            int points = System.Math.Max(2, System.Math.Min(100000, AcquisitionPoints > 0 ? AcquisitionPoints : WindowLengthInPoints > 0 ? WindowLengthInPoints : 1024));
            double center = RFCenterFrequency != 0 ? RFCenterFrequency : CenterFrequency;
            double scale = System.Math.Pow(10, -ExternalAtten / 10);
            double carrierW = System.Math.Abs(SimulatedInput.CarrierHz - center) <= bw / 2 ? System.Math.Pow(10, SimulatedInput.CarrierDbm / 10) * 1e-3 * scale : 0;
            double noiseW = System.Math.Pow(10, SimulatedInput.NoiseDbm(bw) / 10) * 1e-3 * scale;
            double a = System.Math.Sqrt(carrierW * ImpedanceOhm), sigma = System.Math.Sqrt(noiseW * ImpedanceOhm / 2);
            double offset = SimulatedInput.CarrierHz - center;
            var random = new System.Random(1);
            var magSqr = new Keysight.NativeMemory.Arrays.SingleArray(points);
            var log = new Keysight.NativeMemory.Arrays.SingleArray(points);
            var volts = new Keysight.NativeMemory.Arrays.SingleArray(2 * points);
            var phase = new Keysight.NativeMemory.Arrays.SingleArray(points);
            double maxIq = double.NegativeInfinity;
            for (int n = 0; n < points; n++)
            {
                double p = 2 * System.Math.PI * offset * n * dt;
                double i = a * System.Math.Cos(p) + sigma * Gaussian(random), q = a * System.Math.Sin(p) + sigma * Gaussian(random);
                double watts = (i * i + q * q) / ImpedanceOhm;
                magSqr[n] = (float)watts;
                log[n] = (float)(10 * System.Math.Log10(System.Math.Max(watts, 1e-30) * 1e3));
                volts[2 * n] = (float)i;
                volts[2 * n + 1] = (float)q;
                phase[n] = (float)System.Math.Atan2(q, i);
                maxIq = System.Math.Max(maxIq, log[n]);
            }
            // The spectrum: as many bins as the FFT gives across the span, each of the window's resolution.
            double span = Span > 0 ? Span : bw;
            int bins = System.Math.Max(2, System.Math.Min(100001, FftLengthInPoints > 0 ? FftLengthInPoints : points));
            // The window's resolution, no finer than two bins (so a carrier between bins shows).
            double enbw = System.Math.Max(1.25 * bw / System.Math.Max(1, WindowLengthInPoints > 0 ? WindowLengthInPoints : points) * 1.5, 2 * span / (bins - 1));
            // The window: a Hann window of the window length.
            int windowLength = System.Math.Max(1, WindowLengthInPoints > 0 ? WindowLengthInPoints : points);
            var window = new Keysight.NativeMemory.Arrays.SingleArray(windowLength);
            for (int n = 0; n < windowLength; n++) window[n] = (float)(0.5 - 0.5 * System.Math.Cos(2 * System.Math.PI * n / System.Math.Max(1, windowLength - 1)));
            WindowData = window;
            var spectrum = SimulatedInput.SpectrumDbm(center, span, enbw, bins);
            var fftLog = new Keysight.NativeMemory.Arrays.SingleArray(bins);
            var fftMagSqr = new Keysight.NativeMemory.Arrays.SingleArray(bins);
            double maxFft = double.NegativeInfinity;
            for (int k = 0; k < bins; k++)
            {
                double dbm = spectrum[k] + 10 * System.Math.Log10(scale);
                fftLog[k] = (float)dbm;
                fftMagSqr[k] = (float)(System.Math.Pow(10, dbm / 10) * 1e-3);
                maxFft = System.Math.Max(maxFft, dbm);
            }
            IQ_Data_MagSqr = magSqr; IQ_Data_MagSqrLog = log; IQ_Data_Volts = volts; Phase_Rad = phase;
            FftData_MagSqr = fftMagSqr; FftData_MagSqrLog = fftLog; FftDataUsed = bins;
            Used_Span = span; ENBW = enbw; MaxFftPwr = maxFft; MaxIQPwr = maxIq;
            SampleInterval = dt; ActualAcqTime = points * dt; WindowZeroPadRatio = 1;
            OnCompleted();
        }

        private static double Gaussian(System.Random random)
        {
            double u = 1.0 - random.NextDouble(), v = random.NextDouble();
            return System.Math.Sqrt(-2 * System.Math.Log(u)) * System.Math.Cos(2 * System.Math.PI * v);
        }
    }
}
