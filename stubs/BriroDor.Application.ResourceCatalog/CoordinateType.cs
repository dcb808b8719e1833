// Stand-in for the host platform's services: CoordinateType (BriroDor.Application.ResourceCatalog).
namespace BriroDor.Application.ResourceCatalog
{
    public enum CoordinateType
    {
        ON_ERROR_VEC,
    }
}
