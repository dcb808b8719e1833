// Stand-in for the host platform's services: MemoryManager (Common).
namespace Common
{
    public class MemoryManager
    {
        public class ArrayManager<T>
        {
        }
        public class ArraySegmentEx<T>
        {
        }
        public class IArraySegmentEx<T>
        {
        }
        public class InsufficientSizeException
        {
        }
    }
}
