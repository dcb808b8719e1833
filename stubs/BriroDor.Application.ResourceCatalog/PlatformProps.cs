// Stand-in for the host platform's services: PlatformProps (BriroDor.Application.ResourceCatalog).
// Its resource strings are not here: each reads as its own resource name; the platform keys name the entries of
// the platform database.
namespace BriroDor.Application.ResourceCatalog
{
    public class PlatformProps
    {
        public static string keyArrayMaxStorage => "ArrayMaxStorage";
        public static string keySpanDefault => "SpanDefault";
        public static string keySpanMax => "SpanMax";
        public static string keySpanMin => "SpanMin";
        public static string keySweepTimeDefault => "SweepTimeDefault";
    }
}
