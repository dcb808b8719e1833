// Stand-in for the host platform's measurement engines and signal processing: ZeroSpan (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ZeroSpan
    {
    }
}
