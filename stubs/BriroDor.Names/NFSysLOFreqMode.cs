// Stand-in for the host platform's services: NFSysLOFreqMode (BriroDor.Names).
namespace BriroDor.Names
{
    public class NFSysLOFreqMode
    {
    }
}
