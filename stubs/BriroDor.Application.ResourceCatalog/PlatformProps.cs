// Stand-in for the host platform's services: PlatformProps (BriroDor.Application.ResourceCatalog).
namespace BriroDor.Application.ResourceCatalog
{
    public class PlatformProps
    {
    }
}
