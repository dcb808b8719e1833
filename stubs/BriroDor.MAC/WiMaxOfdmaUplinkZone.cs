// Stand-in for the host platform's measurement engines and signal processing: WiMaxOfdmaUplinkZone (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WiMaxOfdmaUplinkZone
    {
    }
}
