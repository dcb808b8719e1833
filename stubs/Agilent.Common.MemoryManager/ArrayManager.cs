// Stand-in for the host platform's services: ArrayManager (Agilent.Common.MemoryManager).
// Hands out array segments: an allocated segment gets its maximum length reserved.
namespace Agilent.Common.MemoryManager
{
    public class ArrayManager<T> : BriroDor.Types.IArrayManagerMeas<T>
    {
        public void ClearSegments() { }
        readonly T[] _pool;
        public ArrayManager() : this(new T[0]) { }
        public ArrayManager(T[] pool) { _pool = pool; }
        public ArraySegmentEx<T> AllocSegment(ArraySegmentEx<T> segment, int maxLength)
        {
            segment.MaxLength = maxLength;
            if (segment.Length > maxLength) segment.Resize(maxLength);
            return segment;
        }
    }
}
