// Stand-in for the host platform's measurement engines and signal processing: CombinedFixWimax (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class CombinedFixWimax
    {
    }
}
