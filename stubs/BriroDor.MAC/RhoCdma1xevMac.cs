// Stand-in for the host platform's measurement engines and signal processing: RhoCdma1xevMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class RhoCdma1xevMac
    {
    }
}
