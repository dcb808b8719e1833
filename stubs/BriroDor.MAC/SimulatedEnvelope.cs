// Stand-in for the instrument's input hardware as the time-domain engines see it: the power of the
// simulated input (SimulatedInput: one unmodulated carrier and the noise floor) within an IF bandwidth
// around a centre frequency, which is the same at every instant of a capture.
namespace BriroDor.MAC
{
    internal static class SimulatedEnvelope
    {
        // Power in dBm in the bandwidth around the centre: the carrier where it falls inside, plus the noise.
        internal static double InBandDbm(double center, double bandwidth, double externalGainDb = 0)
        {
            if (bandwidth <= 0) bandwidth = 1e6;
            double mw = System.Math.Pow(10, SimulatedInput.NoiseDbm(bandwidth) / 10);
            if (System.Math.Abs(SimulatedInput.CarrierHz - center) <= bandwidth / 2) mw += System.Math.Pow(10, SimulatedInput.CarrierDbm / 10);
            return 10 * System.Math.Log10(mw) + externalGainDb;
        }

        // The same in watts.
        internal static double InBandWatts(double center, double bandwidth, double externalGainDb = 0) => System.Math.Pow(10, InBandDbm(center, bandwidth, externalGainDb) / 10) * 1e-3;
    }
}
