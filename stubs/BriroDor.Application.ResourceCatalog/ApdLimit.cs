// Stand-in for the host platform's services: ApdLimit (BriroDor.Application.ResourceCatalog).
namespace BriroDor.Application.ResourceCatalog
{
    public class ApdLimit
    {
    }
}
