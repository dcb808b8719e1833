// Stand-in for the host platform's services: EmcStandard (BriroDor.Names).
namespace BriroDor.Names
{
    public enum EmcStandard
    {
    }
}
