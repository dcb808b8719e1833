// Stand-in for the host platform's measurement engines and signal processing: SpectralInversion (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class SpectralInversion
    {
        public static object Normal { get; set; }
    }
}
