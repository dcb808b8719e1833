// Stand-in for the host platform's services: Methods (BriroDor.Application.ResourceCatalog.EnumDisplayNames).
namespace BriroDor.Application.ResourceCatalog.EnumDisplayNames
{
    public class Methods
    {
        public static object CommonAmptd { get; set; }
        public static object MarkerDelta { get; set; }
        public static object PreselectorExternal { get; set; }
        public static object PreselectorMWave { get; set; }
        public static object PreselectorMmWave { get; set; }
        public static object Time { get; set; }
    }
}
