// Stand-in for the host platform's services: PlatformProps (BriroDor.Application.ResourceCatalog).
namespace BriroDor.Application.ResourceCatalog
{
    public class PlatformProps
    {
        public static object keyArrayMaxStorage { get; set; }
        public static object keySpanDefault { get; set; }
        public static object keySpanMax { get; set; }
        public static object keySpanMin { get; set; }
        public static object keySweepTimeDefault { get; set; }
    }
}
