// Stand-in for the host platform's services: EnumDisplayNames (BriroDor.ResourceCatalog), the display names of
// enum members as code in the BriroDor namespaces reaches them; they are those of BriroDor.Application.ResourceCatalog.
namespace BriroDor.ResourceCatalog
{
    public class EnumDisplayNames : global::BriroDor.Application.ResourceCatalog.EnumDisplayNames
    {
    }
}
