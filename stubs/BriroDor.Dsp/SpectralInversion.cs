// Stand-in for the host platform's measurement engines and signal processing: SpectralInversion (BriroDor.Dsp),
// the spectrum orientation a demodulator assumes (numbered as the measurements' own enums of that name).
namespace BriroDor.Dsp
{
    public enum SpectralInversion
    {
        Normal = 0,
        Invert = 1,
    }
}
