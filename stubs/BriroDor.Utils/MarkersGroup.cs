// Stand-in for the host platform's services: MarkersGroup (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class MarkersGroup
    {
    }
}
