// Stand-in for the host platform's measurement engines and signal processing: WlanEvmMimoMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WlanEvmMimoMac
    {
    }
}
