// Stand-in for the host platform's measurement engines and signal processing: RLRhoCdma1xevMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class RLRhoCdma1xevMac
    {
    }
}
