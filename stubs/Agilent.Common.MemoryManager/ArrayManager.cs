// Stand-in for the host platform's services: ArrayManager (Agilent.Common.MemoryManager).
namespace Agilent.Common.MemoryManager
{
    public class ArrayManager<T>
    {
    }
}
