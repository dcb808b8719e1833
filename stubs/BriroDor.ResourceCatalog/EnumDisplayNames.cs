// Stand-in for the host platform's services: EnumDisplayNames (BriroDor.ResourceCatalog).
namespace BriroDor.ResourceCatalog
{
    public class EnumDisplayNames
    {
    }
}
