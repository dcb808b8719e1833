// Stand-in for the host platform's measurement engines and signal processing: MathUtilities (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public partial class MathUtilities
    {
        public static T Max<T>(T[] values) where T : System.IComparable<T> { return Max(values, 0, values.Length); }
        public static T Max<T>(T[] values, int start, int count) where T : System.IComparable<T>
        {
            T max = values[start];
            for (int i = start + 1; i < start + count && i < values.Length; i++) if (values[i].CompareTo(max) > 0) max = values[i];
            return max;
        }
        public static void CopyArrayToArray(object p0, object p1, System.Type p2) { }
        public static double[] CopyArrayToDoubleArray(int[] source) { return default; }
        public static bool Equals(double p0, double p1, double p2) { return default; }
        public static double MagSqrMax(object trace, int traceLength) { return default; }
        public static int MaxIndexAbs(double[] input) { return default; }
        public static void Memset(Agilent.Common.MemoryManager.ArraySegmentEx<float> p0, float p1) { }
        public static void Memset(object array, double value, int length, int p3) { }
        public static int MinIndexAbs(double[] input) { return default; }
        public static double MinOrMax(double[] p0) { return default; }
        public static int NextHigherIndex(double[] input, double value) { return default; }
        public static int NextHigherIndexAbs(double[] input, double value) { return default; }
        public static int NextLeftIndex(double[] input, int currentIndex) { return default; }
        public static int NextLeftIndexAbs(double[] input, int currentIndex) { return default; }
        public static int NextLowerIndex(double[] input, double value) { return default; }
        public static int NextLowerIndexAbs(double[] input, double value) { return default; }
        public static int NextRightIndex(double[] input, int currentIndex) { return default; }
        public static int NextRightIndexAbs(double[] input, int currentIndex) { return default; }
        public static void VectorAverage(Agilent.Common.MemoryManager.ArraySegmentEx<float> p0, Agilent.Common.MemoryManager.ArraySegmentEx<float> p1, int p2, object p3) { }
        public static void VectorAverage(Agilent.Common.MemoryManager.ArraySegmentEx<float> p0, Agilent.Common.MemoryManager.ArraySegmentEx<float> p1, object p2, object p3, object p4) { }
        public static void VectorAverage(object p0, object p1, int p2, int p3, int p4, object p5, object p6) { }
        // The running average of a trace into its average over the given points: the n-th trace (n the counter) moves
        // the mean by 1/n of its difference (scalar, complex and exponential), or holds the highest or lowest point; the
        // first trace is taken as it is.
        public static void VectorAverage<T>(object input, Agilent.Common.MemoryManager.ArraySegmentEx<float> average, object length, object count, object averageType)
        {
            if (!(input is Agilent.Common.MemoryManager.IArraySegmentEx<float> trace) || average == null) return;
            int points = System.Math.Min(System.Convert.ToInt32(length), trace.Length), n = System.Convert.ToInt32(count);
            if (average.Length < points) average.Resize(points);
            var type = averageType is VectorAverageType t ? t : VectorAverageType.Scalar;
            for (int i = 0; i < points; i++)
            {
                float x = trace[i], a = average[i];
                average[i] = n <= 1 ? x : type == VectorAverageType.Max ? System.Math.Max(a, x) : type == VectorAverageType.Min ? System.Math.Min(a, x) : a + (x - a) / n;
            }
        }
        public enum VectorAverageType
        {
            Scalar,
            Complex,
            Max,
            Min,
            ExponentialAvg,
            Maximum,
            Minimum,
            Linear,
        }
        // The largest of the first length values of a real trace (double, float or integer samples).
        public static double Max<T>(System.Collections.Generic.IList<T> trace, int length)
        {
            double max = double.NegativeInfinity;
            for (int i = 0; i < length && i < trace.Count; i++) max = System.Math.Max(max, System.Convert.ToDouble(trace[i]));
            return max;
        }
    }
}
