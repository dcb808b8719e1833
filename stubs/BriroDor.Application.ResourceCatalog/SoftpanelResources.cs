// Stand-in for the host platform's services: SoftpanelResources (BriroDor.Application.ResourceCatalog).
namespace BriroDor.Application.ResourceCatalog
{
    public class SoftpanelResources
    {
    }
}
