// Stand-in for the host platform's data model: HardwareConfigurationInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class HardwareConfigurationInfo
    {
    }
}
