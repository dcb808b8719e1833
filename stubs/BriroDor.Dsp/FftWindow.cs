// Stand-in for the host platform's measurement engines and signal processing: FftWindow (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public enum FftWindow
    {
        UniformWindow,
    }
}
