// Stand-in for the host platform's services: MemoryManager (Common). The project names the memory manager's
// array types both here and under Agilent.Common.MemoryManager; these derive from those, so that both names
// share one implementation.
namespace Common
{
    public class MemoryManager
    {
        public class ArrayManager<T> : Agilent.Common.MemoryManager.ArrayManager<T>
        {
        }
        public class ArraySegmentEx<T> : Agilent.Common.MemoryManager.ArraySegmentEx<T>, IArraySegmentEx<T>
        {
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
