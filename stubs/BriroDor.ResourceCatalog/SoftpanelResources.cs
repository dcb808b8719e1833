// Stand-in for the host platform's services: SoftpanelResources (BriroDor.ResourceCatalog), the soft-panel strings as
// code in the BriroDor namespaces reaches them; they are those of BriroDor.Application.ResourceCatalog.
namespace BriroDor.ResourceCatalog
{
    public class SoftpanelResources : global::BriroDor.Application.ResourceCatalog.SoftpanelResources
    {
    }
}
