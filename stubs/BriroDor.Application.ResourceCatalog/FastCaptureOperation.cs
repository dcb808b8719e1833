// Stand-in for the host platform's services: FastCaptureOperation (BriroDor.Application.ResourceCatalog).
// Its resource strings are not here: each reads as its own resource name.
namespace BriroDor.Application.ResourceCatalog
{
    public class FastCaptureOperation
    {
        public static string kDataStore => nameof(kDataStore);
    }
}
