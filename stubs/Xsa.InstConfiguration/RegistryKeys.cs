// Stand-in for the host platform's services: RegistryKeys (Xsa.InstConfiguration).
namespace Xsa.InstConfiguration
{
    public class RegistryKeys
    {
        public static string ApplicationXsaConfig => nameof(ApplicationXsaConfig);
        public static string Builds => nameof(Builds);
        public static string Debug => nameof(Debug);
        public static string InstallDbDefaultKey => nameof(InstallDbDefaultKey);
        public static string MeasInstrConfiguration => nameof(MeasInstrConfiguration);
        public static string PlatformConfig => nameof(PlatformConfig);
        public static string PlatformInfo => nameof(PlatformInfo);
        public static string PnLogPlotMac => nameof(PnLogPlotMac);
    }
}
