// Stand-in for the instrument's input hardware as the engines see it: the signal it delivers is the
// thermal noise floor of the resolution bandwidth plus one unmodulated carrier, seen through a Gaussian
// resolution filter. The carrier is a setting of the run: SIMULATED_CARRIER="<frequency Hz>,<power dBm>",
// read once (default 1 GHz, -10 dBm).
namespace BriroDor.MAC
{
    internal static class SimulatedInput
    {
        internal static readonly double CarrierHz = Setting(0, 1e9);
        internal static readonly double CarrierDbm = Setting(1, -10.0);
        internal const double NoiseFigureDb = 15.0;

        static double Setting(int index, double fallback)
        {
            var parts = (System.Environment.GetEnvironmentVariable("SIMULATED_CARRIER") ?? "").Split(',');
            return parts.Length > index && double.TryParse(parts[index].Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double v) ? v : fallback;
        }

        internal static double NoiseDbm(double rbw) => -174.0 + NoiseFigureDb + 10.0 * System.Math.Log10(System.Math.Max(rbw, 1.0));

        // Power in dBm seen at each of the points of a sweep across the span.
        internal static double[] SpectrumDbm(double center, double span, double rbw, int points) => SegmentDbm(center - span / 2, center + span / 2, rbw, points);

        // The same for a sweep from start to stop.
        internal static double[] SegmentDbm(double start, double stop, double rbw, int points)
        {
            if (points < 2) points = 2;
            if (rbw <= 0) rbw = System.Math.Max((stop - start) / 1000.0, 1.0);
            var trace = new double[points];
            double noise = System.Math.Pow(10, NoiseDbm(rbw) / 10), carrier = System.Math.Pow(10, CarrierDbm / 10);
            double sigma = rbw / 2.3548;
            for (int i = 0; i < points; i++)
            {
                double f = start + (stop - start) * i / (points - 1);
                double d = (f - CarrierHz) / sigma;
                trace[i] = 10 * System.Math.Log10(noise + carrier * System.Math.Exp(-d * d / 2));
            }
            return trace;
        }

        // Power in dBm within a band of the given width around the centre frequency, from a spectrum of bins.
        // A band of its own centre (bandCenter) within the spectrum, where given.
        internal static double BandPowerDbm(double[] spectrumDbm, double center, double span, double rbw, double noiseBwRatio, double band, double bandCenter = double.NaN)
        {
            double middle = double.IsNaN(bandCenter) ? center : bandCenter;
            int n = spectrumDbm.Length;
            double binWidth = span / (n - 1), enbw = rbw * (noiseBwRatio > 0 ? noiseBwRatio : 1.0), sum = 0;
            for (int i = 0; i < n; i++)
            {
                double f = center - span / 2 + binWidth * i;
                if (System.Math.Abs(f - middle) <= band / 2) sum += System.Math.Pow(10, spectrumDbm[i] / 10) * binWidth / enbw;
            }
            return sum > 0 ? 10 * System.Math.Log10(sum) : double.NegativeInfinity;
        }
    }
}
