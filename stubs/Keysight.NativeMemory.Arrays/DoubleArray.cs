// Stand-in for the host platform's services: DoubleArray (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public class DoubleArray
    {
        public void CopyTo(double[] a0) { }
        public void Dispose() { }
        public int Length { get; set; }
        public double this[int a0] { get => default; set { } }
        public DoubleArray(int a0) { }
        public DoubleArray() { }
    }
}
