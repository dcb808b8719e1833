// Stand-in for the host platform's services: RegistryKeys (Xsa.InstConfiguration).
namespace Xsa.InstConfiguration
{
    public class RegistryKeys
    {
        public static object ApplicationXsaConfig { get; set; }
        public static object Builds { get; set; }
        public static object Debug { get; set; }
        public static object InstallDbDefaultKey { get; set; }
        public static object MeasInstrConfiguration { get; set; }
        public static object PlatformConfig { get; set; }
        public static object PlatformInfo { get; set; }
        public static object PnLogPlotMac { get; set; }
    }
}
