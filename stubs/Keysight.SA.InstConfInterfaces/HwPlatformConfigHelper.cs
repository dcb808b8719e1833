// Stand-in for the host platform's data model: HwPlatformConfigHelper (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public class HwPlatformConfigHelper
    {
    }
}
