// Stand-in for the host platform's measurement engines and signal processing: WiMaxOfdmaZone (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WiMaxOfdmaZone
    {
    }
}
