// Stand-in for the host platform's measurement engines and signal processing: LISNChannels (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class LISNChannels
    {
    }
}
