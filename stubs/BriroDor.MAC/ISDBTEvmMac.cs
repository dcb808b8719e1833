// Stand-in for the host platform's measurement engines and signal processing: ISDBTEvmMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ISDBTEvmMac
    {
    }
}
