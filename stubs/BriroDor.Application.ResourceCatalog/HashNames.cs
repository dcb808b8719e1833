// Stand-in for the host platform's services: HashNames (BriroDor.Application.ResourceCatalog).
namespace BriroDor.Application.ResourceCatalog
{
    public class HashNames
    {
        public static object ActiveDB { get; set; }
        public static object PlatformDatabase { get; set; }
    }
}
