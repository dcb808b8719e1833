// Stand-in for the host platform's measurement engines and signal processing: WLANEVMInterface (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WLANEVMInterface
    {
    }
}
