// Stand-in for the host platform's measurement engines and signal processing: MathUtilities (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class MathUtilities
    {
    }
}
