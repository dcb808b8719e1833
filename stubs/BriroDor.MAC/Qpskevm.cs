// Stand-in for the host platform's measurement engines and signal processing: Qpskevm (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class Qpskevm
    {
    }
}
