// Stand-in for the host platform's measurement engines and signal processing: WlanFftSemMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WlanFftSemMac
    {
    }
}
