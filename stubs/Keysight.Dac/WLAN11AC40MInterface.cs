// Stand-in for the host platform's services: WLAN11AC40MInterface (Keysight.Dac).
namespace Keysight.Dac
{
    public class WLAN11AC40MInterface
    {
    }
}
