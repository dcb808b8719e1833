// Stand-in for the host platform's services: GPSA (BriroDor.Application.ResourceCatalog.files).
namespace BriroDor.Application.ResourceCatalog.files
{
    public class GPSA
    {
    }
}
