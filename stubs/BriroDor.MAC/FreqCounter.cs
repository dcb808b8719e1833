// Stand-in for the host platform's measurement engines and signal processing: FreqCounter (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class FreqCounter
    {
    }
}
