// Stand-in for the host platform's services: WLAN11N20MInterface (Keysight.Instrument).
namespace Keysight.Instrument
{
    public class WLAN11N20MInterface
    {
    }
}
