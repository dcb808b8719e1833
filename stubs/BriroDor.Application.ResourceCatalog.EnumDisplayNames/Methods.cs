// Stand-in for the host platform's services: Methods (BriroDor.Application.ResourceCatalog.EnumDisplayNames).
namespace BriroDor.Application.ResourceCatalog.EnumDisplayNames
{
    public class Methods
    {
    }
}
