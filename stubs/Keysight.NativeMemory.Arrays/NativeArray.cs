// Stand-in for the host platform's services: NativeArray (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public class NativeArray
    {
        public static float At(global::Keysight.NativeMemory.Arrays.SingleArray a0, int a1) => default;
        public static void At(object a0, int a1, object a2) { }
        public static void CopyFrom(global::Keysight.NativeMemory.Arrays.SingleArray a0, float[][] a1) { }
        public static void CopyFrom(global::Keysight.NativeMemory.Arrays.DoubleArray a0, float[] a1, int a2, int a3, int a4) { }
        public static void CopyFrom(global::Keysight.SA.Data.NativeArray<float> a0, float[] a1, int a2, int a3, int a4) { }
        public static void CopyFrom(global::Keysight.SA.Data.NativeArray<float> a0, float[] a1, int a2, int a3, int a4, bool a5) { }
        public static void CopyFrom(global::Keysight.NativeMemory.Arrays.DoubleArray a0, double[] a1, int a2, int a3, int a4, bool a5) { }
        public static void CopyFrom(global::Keysight.NativeMemory.Arrays.DoubleArray a0, global::Keysight.NativeMemory.Arrays.DoubleArray a1, int a2, int a3, object a4, bool a5) { }
        public static void CopyFrom<T>(object a0, T[] a1, int a2, int a3, int a4) { }
        public static void CopyTo(global::Keysight.NativeMemory.Arrays.SingleArray a0, global::Keysight.NativeMemory.Arrays.SingleArray a1) { }
        public static void CopyTo(global::Keysight.NativeMemory.Arrays.SingleArray a0, global::Keysight.NativeMemory.Arrays.SingleArray a1, int a2, int a3, int a4) { }
        public static void CopyTo(global::Keysight.NativeMemory.Arrays.DoubleArray a0, double[] a1, int a2, int a3, int a4) { }
        public static void CopyTo(global::Keysight.NativeMemory.Arrays.DoubleArray a0, global::Keysight.NativeMemory.Arrays.DoubleArray a1, int a2, int a3, object a4) { }
        public static void Fill(global::Keysight.NativeMemory.Arrays.SingleArray a0, float a1) { }
    }
}
