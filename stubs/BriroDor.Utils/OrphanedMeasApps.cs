// Stand-in for the host platform's services: OrphanedMeasApps (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class OrphanedMeasApps
    {
    }
}
