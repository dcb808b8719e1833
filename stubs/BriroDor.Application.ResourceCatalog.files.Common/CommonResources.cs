// Stand-in for the host platform's services: CommonResources (BriroDor.Application.ResourceCatalog.files.Common).
namespace BriroDor.Application.ResourceCatalog.files.Common
{
    public class CommonResources
    {
    }
}
