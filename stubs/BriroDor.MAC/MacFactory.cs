// Stand-in for the host platform's measurement engines and signal processing: MacFactory (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MacFactory
    {
    }
}
