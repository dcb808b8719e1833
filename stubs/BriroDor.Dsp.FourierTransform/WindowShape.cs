// Stand-in for the host platform's measurement engines and signal processing: WindowShape (BriroDor.Dsp.FourierTransform).
namespace BriroDor.Dsp.FourierTransform
{
    public class WindowShape
    {
        public static BriroDor.Dsp.FourierTransform.WindowShape FlatTop { get; set; }
    }
}
