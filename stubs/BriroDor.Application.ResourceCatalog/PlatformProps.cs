// Stand-in for the host platform's services: PlatformProps (BriroDor.Application.ResourceCatalog).
// Its resource strings are not here: each reads as its own resource name.
namespace BriroDor.Application.ResourceCatalog
{
    public class PlatformProps
    {
        public static string keyArrayMaxStorage => nameof(keyArrayMaxStorage);
        public static string keySpanDefault => nameof(keySpanDefault);
        public static string keySpanMax => nameof(keySpanMax);
        public static string keySpanMin => nameof(keySpanMin);
        public static string keySweepTimeDefault => nameof(keySweepTimeDefault);
    }
}
