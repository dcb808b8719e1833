// Stand-in for the host platform's services: SpannedArray (Agilent.Common.MemoryManager).
namespace Agilent.Common.MemoryManager
{
    public class SpannedArray<T>
    {
        public void CopyFrom(T[] a0, int a1, int a2, int a3, bool a4) { }
        public void CopyTo(global::Agilent.Common.MemoryManager.ArraySegmentEx<T> a0) { }
        public void Resize(int a0) { }
        public T[][] ToArray() => default;
        public int Length { get; set; }
        public T this[int a0] { get => default; set { } }
        public SpannedArray(int a0) { }
        public SpannedArray() { }
    }
}
