// Stand-in for the host platform's services: GpsaGateTime (BriroDor.Application.ResourceCatalog.EnumDisplayNames).
namespace BriroDor.Application.ResourceCatalog.EnumDisplayNames
{
    public class GpsaGateTime
    {
    }
}
