// Stand-in for the host platform's services: SingleArray (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public class SingleArray
    {
        public object AsPointer() => default;
        public float At(int a0) => default;
        public void Fill(float a0) { }
        public void Resize(int a0) { }
        public int Length { get; set; }
        public double this[int a0] { get => default; set { } }
        public SingleArray(int a0) { }
        public SingleArray() { }
    }
}
