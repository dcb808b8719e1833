// Stand-in for the host platform's data model: WLAN11N40MInterface (Keysight.SA.Data.FlexCap.Settings).
namespace Keysight.SA.Data.FlexCap.Settings
{
    public class WLAN11N40MInterface
    {
    }
}
