// Stand-in for the host platform's services: Methods (BriroDor.Application.ResourceCatalog.EnumDisplayNames).
// Its resource strings are not here: each reads as its own resource name.
namespace BriroDor.Application.ResourceCatalog.EnumDisplayNames
{
    public class Methods
    {
        public static string CommonAmptd => nameof(CommonAmptd);
        public static string MarkerDelta => nameof(MarkerDelta);
        public static string PreselectorExternal => nameof(PreselectorExternal);
        public static string PreselectorMWave => nameof(PreselectorMWave);
        public static string PreselectorMmWave => nameof(PreselectorMmWave);
        public static string Time => nameof(Time);
    }
}
