// Stand-in for the instrument's IQ acquisition as the demodulating engines see it: the simulated input
// (one unmodulated carrier over the noise floor, SimulatedInput) mixed down to a centre frequency and
// sampled, in volts (I, Q interleaved; 10*log10(I*I+Q*Q) + 13.01 is the power in dBm into 50 ohm).
namespace BriroDor.MAC
{
    internal static class SimulatedIq
    {
        internal static double VoltsSqToDbm => 10 * System.Math.Log10(1000.0 / 50.0);

        // The carrier lies within the acquired band.
        internal static bool CarrierInBand(double center, double bandwidth) => System.Math.Abs(SimulatedInput.CarrierHz - center) <= bandwidth / 2;

        // Power in dBm that the acquisition of the band sees: the carrier where it lies in the band, and the noise of the band.
        internal static double BandDbm(double center, double bandwidth)
        {
            double mw = System.Math.Pow(10, SimulatedInput.NoiseDbm(bandwidth) / 10);
            if (CarrierInBand(center, bandwidth)) mw += System.Math.Pow(10, SimulatedInput.CarrierDbm / 10);
            return 10 * System.Math.Log10(mw);
        }

        // The frequency of the carrier relative to the centre, where it lies in the band, else 0.
        internal static double OffsetHz(double center, double bandwidth) => CarrierInBand(center, bandwidth) ? SimulatedInput.CarrierHz - center : 0;

        // The ratio of the noise to the carrier within the band (linear), the residual error of an ideal signal.
        internal static double NoiseToSignal(double center, double bandwidth) =>
            CarrierInBand(center, bandwidth) ? System.Math.Pow(10, (SimulatedInput.NoiseDbm(bandwidth) - SimulatedInput.CarrierDbm) / 10) : 1.0;

        // n complex samples at the sample rate, I and Q interleaved, of the band's signal (the carrier's tone).
        internal static float[] Samples(double center, double sampleRate, int n)
        {
            var iq = new float[2 * n];
            double amplitude = System.Math.Sqrt(System.Math.Pow(10, (BandDbm(center, sampleRate) - VoltsSqToDbm) / 10));
            double w = 2 * System.Math.PI * OffsetHz(center, sampleRate) / (sampleRate > 0 ? sampleRate : 1);
            for (int k = 0; k < n; k++)
            {
                iq[2 * k] = (float)(amplitude * System.Math.Cos(w * k));
                iq[2 * k + 1] = (float)(amplitude * System.Math.Sin(w * k));
            }
            return iq;
        }
    }
}
