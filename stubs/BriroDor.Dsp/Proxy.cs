// Stand-in for the host platform's measurement engines and signal processing: Proxy (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class Proxy
    {
    }
}
