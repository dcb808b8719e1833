// Stand-in for the host platform's measurement engines and signal processing: PAvT (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class PAvT
    {
    }
}
