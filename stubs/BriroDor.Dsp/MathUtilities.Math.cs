// Stand-in for the host platform's signal processing helpers: MathUtilities (BriroDor.Dsp), the plain
// arithmetic on power values, traces and interleaved I/Q samples that the measurements call.
namespace BriroDor.Dsp
{
    public partial class MathUtilities
    {
        public const double RADIAN_TO_DEGREE = 180.0 / System.Math.PI;

        public static double DbToLinear(double db) => System.Math.Pow(10.0, db / 10.0);
        public static double LinearPowerToDb(double linear) => 10.0 * System.Math.Log10(linear);
        public static double Square(double x) => x * x;

        public static double LinearInterpolation(double x0, double x1, double y0, double y1, double x)
            => x1 == x0 ? y0 : y0 + (y1 - y0) * (x - x0) / (x1 - x0);

        public static double sinc(double x) => x == 0 ? 1.0 : System.Math.Sin(System.Math.PI * x) / (System.Math.PI * x);

        public const double Sqrt2 = 1.4142135623730951;
        public static double Log10(double x) => System.Math.Log10(x);

        // The element of largest magnitude.
        public static Agilent.TMFrameworkInternal.Complex Max(Agilent.TMFrameworkInternal.Complex[] values)
        {
            var best = values[0];
            foreach (var v in values) if (v.GetMagnitude() > best.GetMagnitude()) best = v;
            return best;
        }

        // Interleaved I/Q: sample k is (data[2k], data[2k+1]).
        public static double MagMax(float[] iq) => MagMax(iq, 0, iq.Length / 2);
        public static double MagMax(Agilent.Common.MemoryManager.ArraySegmentEx<float> iq) => MagMax(iq.InnerArray(), 0, iq.Length / 2);
        public static double MagMax(float[] iq, int offset, int count)
        {
            double max = 0;
            for (int k = offset; k < offset + count && 2 * k + 1 < iq.Length; k++)
                max = System.Math.Max(max, System.Math.Sqrt((double)iq[2 * k] * iq[2 * k] + (double)iq[2 * k + 1] * iq[2 * k + 1]));
            return max;
        }

        public static double MagMean(float[] iq, int offset, int count)
        {
            double sum = 0; int n = 0;
            for (int k = offset; k < offset + count && 2 * k + 1 < iq.Length; k++, n++)
                sum += System.Math.Sqrt((double)iq[2 * k] * iq[2 * k] + (double)iq[2 * k + 1] * iq[2 * k + 1]);
            return n > 0 ? sum / n : 0;
        }

        public static double Max(double[] data) => Max(data, 0, data.Length);

        public static double Max(double[] data, int offset, int count)
        {
            double max = double.NegativeInfinity;
            for (int i = offset; i < offset + count && i < data.Length; i++) if (data[i] > max) max = data[i];
            return max;
        }

        public static double Min(double[] data)
        {
            double min = double.PositiveInfinity;
            foreach (var v in data) if (v < min) min = v;
            return min;
        }

        public static int MaxIndex(double[] data)
        {
            int best = -1;
            for (int i = 0; i < data.Length; i++) if (best < 0 || data[i] > data[best]) best = i;
            return best;
        }

        public static int MinIndex(double[] data)
        {
            int best = -1;
            for (int i = 0; i < data.Length; i++) if (best < 0 || data[i] < data[best]) best = i;
            return best;
        }

        // Mean of dB values taken in the linear power domain.
        public static double DBMean(double[] db, int offset, int count)
        {
            double sum = 0; int n = 0;
            for (int i = offset; i < offset + count && i < db.Length; i++, n++) sum += DbToLinear(db[i]);
            return n > 0 ? LinearPowerToDb(sum / n) : double.NegativeInfinity;
        }
    }
}
