// Stand-in for the host platform's measurement engines and signal processing: IFCapabilities (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class IFCapabilities
    {
    }
}
