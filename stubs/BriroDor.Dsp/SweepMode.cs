// Stand-in for the host platform's measurement engines and signal processing: SweepMode (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public enum SweepMode
    {
        IF,
        FFT,
    }
}
