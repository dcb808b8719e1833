// Stand-in for the host platform's measurement engines and signal processing: CppMac (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class CppMac
    {
    }
}
