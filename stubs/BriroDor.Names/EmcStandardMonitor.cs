// Stand-in for the host platform's services: EmcStandardMonitor (BriroDor.Names).
namespace BriroDor.Names
{
    public class EmcStandardMonitor
    {
    }
}
