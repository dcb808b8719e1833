// Stand-in for the host platform's services: Common (BriroDor.ResourceCatalog).
namespace BriroDor.ResourceCatalog
{
    public class Common
    {
    }
}
