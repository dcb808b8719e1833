// Stand-in for the host platform's VSA engine: ConfigurationInfo (BriroDor.VsaImplementation.HardwareExtensions.XSeries).
namespace BriroDor.VsaImplementation.HardwareExtensions.XSeries
{
    public class ConfigurationInfo : Keysight.SA.Data.HardwareConfigurationInfo
    {
    }
}
