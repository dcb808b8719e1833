// Stand-in for the host platform's services: HashNames (BriroDor.Application.ResourceCatalog).
// Its resource strings are not here: each reads as its own resource name.
namespace BriroDor.Application.ResourceCatalog
{
    public class HashNames
    {
        public static string ActiveDB => nameof(ActiveDB);
        public static string PlatformDatabase => nameof(PlatformDatabase);
    }
}
