// Stand-in for the host platform's measurement engines and signal processing: ArrayManagerObserver (BriroDor.MAC).
// It reserves the maximum length of the array segments handed to it, and tells its listeners (and the
// observers below it) when the segments are to be allocated again.
namespace BriroDor.MAC
{
    public class ArrayManagerObserver : IArrayManagerObserver, IArrayManagerObserverImpl
    {
        public event System.EventHandler AllocateArraySegments;

        public void AddParentArrayManagerObserver(object parent)
        {
            if (parent is ArrayManagerObserver p) p.AllocateArraySegments += (s, e) => RaiseAllocateArraySegmentsEvent();
        }

        public Agilent.Common.MemoryManager.ArraySegmentEx<T> AllocSegment<T>(Agilent.Common.MemoryManager.ArraySegmentEx<T> segment, int maxLength)
        {
            segment.MaxLength = maxLength;
            if (segment.Length > maxLength) segment.Resize(maxLength);
            return segment;
        }

        Agilent.Common.MemoryManager.ArraySegmentEx<float> IArrayManagerObserverImpl.AllocSegment(Agilent.Common.MemoryManager.ArraySegmentEx<float> segment, int maxLength) => AllocSegment(segment, maxLength);

        public void Dispose() { AllocateArraySegments = null; }

        public void RaiseAllocateArraySegmentsEvent() { AllocateArraySegments?.Invoke(this, System.EventArgs.Empty); }

        public ArrayManagerObserver() { }
    }
}
