// Stand-in for the host platform's measurement engines and signal processing: RhoCdma2kMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class RhoCdma2kMac
    {
    }
}
