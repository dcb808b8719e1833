// Stand-in for the host platform's services: ConstelAlphaMode (Agilent.Common.MemoryManager).
namespace Agilent.Common.MemoryManager
{
    public enum ConstelAlphaMode
    {
        ALPHA_MODE_0_10,
        ALPHA_MODE_0_108,
        ALPHA_MODE_0_20,
        ALPHA_MODE_0_42,
        ALPHA_MODE_0_52,
        ALPHA_MODE_0_60,
    }
}
