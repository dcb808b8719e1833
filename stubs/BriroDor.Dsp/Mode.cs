// Stand-in for the host platform's measurement engines and signal processing: Mode (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public enum Mode
    {
    }
}
