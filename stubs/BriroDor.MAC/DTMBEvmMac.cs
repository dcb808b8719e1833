// Stand-in for the host platform's measurement engines and signal processing: DTMBEvmMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class DTMBEvmMac
    {
    }
}
