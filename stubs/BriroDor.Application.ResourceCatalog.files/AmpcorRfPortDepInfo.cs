// Stand-in for the host platform's services: AmpcorRfPortDepInfo (BriroDor.Application.ResourceCatalog.files).
namespace BriroDor.Application.ResourceCatalog.files
{
    public class AmpcorRfPortDepInfo
    {
    }
}
