// Stand-in for the host platform's services: ArraySegmentEx (Agilent.Common.MemoryManager).
namespace Agilent.Common.MemoryManager
{
    public class ArraySegmentEx<T>
    {
    }
}
