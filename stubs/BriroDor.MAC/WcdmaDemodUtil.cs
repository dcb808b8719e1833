// Stand-in for the host platform's measurement engines and signal processing: WcdmaDemodUtil (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WcdmaDemodUtil
    {
    }
}
