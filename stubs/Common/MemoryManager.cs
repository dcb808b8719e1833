// Stand-in for the host platform's services: MemoryManager (Common). The project names the memory manager's
// array types both here and under Agilent.Common.MemoryManager; these derive from those, so that both names
// share one implementation: the two segment types are views that convert into each other over the same values.
namespace Common
{
    public class MemoryManager
    {
        public class ArrayManager<T> : Agilent.Common.MemoryManager.ArrayManager<T>
        {
        }
        public class ArraySegmentEx<T> : Agilent.Common.MemoryManager.ArraySegmentExCore<T>, IArraySegmentEx<T>
        {
            public static explicit operator T[](ArraySegmentEx<T> segment) => segment?.ToArray();
            public static implicit operator Agilent.Common.MemoryManager.ArraySegmentEx<T>(ArraySegmentEx<T> segment)
            {
                return segment == null ? null : new Agilent.Common.MemoryManager.ArraySegmentEx<T> { _s = segment._s };
            }
            public static implicit operator ArraySegmentEx<T>(Agilent.Common.MemoryManager.ArraySegmentEx<T> segment)
            {
                return segment == null ? null : new ArraySegmentEx<T> { _s = segment._s };
            }
        }
        public interface IArraySegmentEx<T> : Agilent.Common.MemoryManager.IArraySegmentEx<T>
        {
        }
        public class InsufficientSizeException : System.Exception
        {
            public InsufficientSizeException(string message) : base(message) { }
        }
    }
}
