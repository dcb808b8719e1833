// Stand-in for the host platform's measurement engines and signal processing: WiMaxOfdmaDownlinkZone (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WiMaxOfdmaDownlinkZone
    {
    }
}
