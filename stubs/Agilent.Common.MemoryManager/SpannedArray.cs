// Stand-in for the host platform's services: SpannedArray (Agilent.Common.MemoryManager).
namespace Agilent.Common.MemoryManager
{
    public class SpannedArray<T>
    {
    }
}
