// Stand-in for the host platform's physics and hardware layer: GpsaParamCatalog (BriroDor.Physics).
namespace BriroDor.Physics
{
    public class GpsaParamCatalog
    {
    }
}
