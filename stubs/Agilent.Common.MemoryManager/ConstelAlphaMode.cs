// Stand-in for the host platform's services: ConstelAlphaMode (Agilent.Common.MemoryManager).
namespace Agilent.Common.MemoryManager
{
    public enum ConstelAlphaMode
    {
    }
}
