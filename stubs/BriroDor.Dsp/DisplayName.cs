// Stand-in for the host platform's measurement engines and signal processing: DisplayName (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class DisplayName
    {
    }
}
