// Stand-in for the host platform's services: ZOOMMarkerPolarDepInfo (BriroDor.SystemInternal).
namespace BriroDor.SystemInternal
{
    public class ZOOMMarkerPolarDepInfo
    {
    }
}
