// Stand-in for the host platform's measurement engines and signal processing: MsrCevmMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MsrCevmMac
    {
    }
}
