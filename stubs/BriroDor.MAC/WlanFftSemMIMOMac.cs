// Stand-in for the host platform's measurement engines and signal processing: WlanFftSemMIMOMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WlanFftSemMIMOMac
    {
    }
}
