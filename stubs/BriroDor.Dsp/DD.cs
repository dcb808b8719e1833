// Stand-in for the host platform's measurement engines and signal processing: DD (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class DD
    {
    }
}
