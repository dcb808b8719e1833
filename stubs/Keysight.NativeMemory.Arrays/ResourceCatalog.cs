// Stand-in for the host platform's services: ResourceCatalog (Keysight.NativeMemory.Arrays), the message keys of the
// resource catalog as code importing this namespace reaches them; they are those of BriroDor.ResourceCatalog.files.
namespace Keysight.NativeMemory.Arrays
{
    public class ResourceCatalog
    {
        public class files
        {
            public class Common : global::BriroDor.ResourceCatalog.files.Common
            {
            }
        }
    }
}
