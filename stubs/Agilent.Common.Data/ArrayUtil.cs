// Stand-in for the host platform's services: ArrayUtil (Agilent.Common.Data), helpers for native arrays:
// allocate or resize, release, and copy values in.
using Keysight.NativeMemory.Arrays;

namespace Agilent.Common.Data
{
    public class ArrayUtil
    {
        public static SingleArray Allocate(SingleArray array, int length)
        {
            if (array == null) return new SingleArray(length);
            array.Resize(length);
            return array;
        }
        // The largest magnitude in the list; 0 for an empty or missing list.
        public static double AbsMax(global::Keysight.SA.Data.NativeSingleListValue values)
        {
            double max = 0;
            for (int i = 0; i < (values?.Length ?? 0); i++) max = global::System.Math.Max(max, global::System.Math.Abs(values[i]));
            return max;
        }
        public static void Release(ref SingleArray array) { array?.Dispose(); array = null; }
        public static void Copy(global::System.Collections.Generic.IList<double> source, DoubleArray destination)
        {
            int n = global::System.Math.Min(source.Count, destination.Length);
            for (int i = 0; i < n; i++) destination[i] = source[i];
        }
    }
}
