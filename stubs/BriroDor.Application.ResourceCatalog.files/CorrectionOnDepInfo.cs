// Stand-in for the host platform's services: CorrectionOnDepInfo (BriroDor.Application.ResourceCatalog.files).
namespace BriroDor.Application.ResourceCatalog.files
{
    public class CorrectionOnDepInfo
    {
    }
}
