// Stand-in for the host platform's native memory: NativeArray (Keysight.NativeMemory.Arrays),
// copies between native arrays and managed arrays.
using System;

namespace Keysight.NativeMemory.Arrays
{
    public static class NativeArray
    {
        static double Get(object a, int i) => a switch
        {
            SingleArray s => s[i],
            DoubleArray d => d[i],
            Array m => Convert.ToDouble(m.GetValue(i)),
            _ => throw new ArgumentException("not an array", nameof(a)),
        };
        static void Set(object a, int i, double v)
        {
            switch (a)
            {
                case SingleArray s: s[i] = (float)v; break;
                case DoubleArray d: d[i] = v; break;
                case Array m: m.SetValue(Convert.ChangeType(v, m.GetType().GetElementType()), i); break;
                default: throw new ArgumentException("not an array", nameof(a));
            }
        }
        static int Len(object a) => a switch { SingleArray s => s.Length, DoubleArray d => d.Length, Array m => m.Length, _ => 0 };
        static void Copy(object src, object dst, int srcIndex, int dstIndex, int count)
        {
            for (int i = 0; i < count; i++) Set(dst, dstIndex + i, Get(src, srcIndex + i));
        }

        public static float At(SingleArray array, int index) => array[index];
        public static void At(object array, int index, object value) => Set(array, index, Convert.ToDouble(value));
        public static void Fill(SingleArray array, float value) => array.Fill(value);

        // The native array takes count values of the managed array.
        public static void CopyFrom(object native, Array source, int srcIndex, int dstIndex, int count, bool resize = false)
        {
            if (resize && Len(native) < dstIndex + count) Resize(native, dstIndex + count);
            Copy(source, native, srcIndex, dstIndex, count);
        }
        public static void CopyFrom<T>(object native, T[] source, int srcIndex, int dstIndex, int count, bool resize = false) => CopyFrom(native, (Array)source, srcIndex, dstIndex, count, resize);
        public static void CopyFrom(object native, float[][] source)
        {
            int n = 0; foreach (var a in source) n += a.Length;
            Resize(native, n);
            int k = 0; foreach (var a in source) { Copy(a, native, 0, k, a.Length); k += a.Length; }
        }
        public static void CopyFrom(object native, object source, int srcIndex, int dstIndex, int count, bool resize = false)
        {
            if (resize && Len(native) < dstIndex + count) Resize(native, dstIndex + count);
            Copy(source, native, srcIndex, dstIndex, count);
        }

        // The native array gives count values to the destination.
        public static void CopyTo(object native, object destination) => Copy(native, destination, 0, 0, Math.Min(Len(native), Len(destination)));
        public static void CopyTo(object native, object destination, int srcIndex, int dstIndex, int count) => Copy(native, destination, srcIndex, dstIndex, count);

        static void Resize(object a, int length)
        {
            if (a is SingleArray s) s.Resize(length);
            else if (a is DoubleArray d) d.Resize(length);
        }
    }
}
