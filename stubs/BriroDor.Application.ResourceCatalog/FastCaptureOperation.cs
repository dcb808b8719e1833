// Stand-in for the host platform's services: FastCaptureOperation (BriroDor.Application.ResourceCatalog).
namespace BriroDor.Application.ResourceCatalog
{
    public class FastCaptureOperation
    {
        public static object kDataStore { get; set; }
    }
}
