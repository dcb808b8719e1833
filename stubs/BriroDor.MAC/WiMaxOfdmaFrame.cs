// Stand-in for the host platform's measurement engines and signal processing: WiMaxOfdmaFrame (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WiMaxOfdmaFrame
    {
    }
}
