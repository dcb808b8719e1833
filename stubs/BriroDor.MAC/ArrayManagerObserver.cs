// Stand-in for the host platform's measurement engines and signal processing: ArrayManagerObserver (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ArrayManagerObserver : IArrayManagerObserver
    {
        public event System.EventHandler AllocateArraySegments;
        public void AddParentArrayManagerObserver(object p0) { }
        public object AllocSegment(object p0, int p1) { return default; }
        public T AllocSegment<T>(object p0, int p1) { return default; }
        public void Dispose() { }
        public static void RaiseAllocateArraySegmentsEvent() { }
        public ArrayManagerObserver() { }
    }
}
