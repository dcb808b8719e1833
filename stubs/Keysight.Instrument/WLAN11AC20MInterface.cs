// Stand-in for the host platform's services: WLAN11AC20MInterface (Keysight.Instrument).
namespace Keysight.Instrument
{
    public class WLAN11AC20MInterface
    {
    }
}
