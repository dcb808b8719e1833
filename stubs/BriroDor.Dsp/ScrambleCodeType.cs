// Stand-in for the host platform's measurement engines and signal processing: ScrambleCodeType (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public enum ScrambleCodeType
    {
        STANDARD,
    }
}
