// Stand-in for the host platform's services: FastCaptureOperation (BriroDor.Application.ResourceCatalog.files).
namespace BriroDor.Application.ResourceCatalog.files
{
    public class FastCaptureOperation
    {
    }
}
