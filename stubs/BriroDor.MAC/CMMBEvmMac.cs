// Stand-in for the host platform's measurement engines and signal processing: CMMBEvmMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class CMMBEvmMac
    {
    }
}
