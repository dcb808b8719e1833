// Stand-in for the host platform's services: IDeltaTraceHolder (Agilent.Common.MemoryManager).
namespace Agilent.Common.MemoryManager
{
    public interface IDeltaTraceHolder
    {
    }
}
