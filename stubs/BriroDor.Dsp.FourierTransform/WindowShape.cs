// Stand-in for the host platform's measurement engines and signal processing: WindowShape (BriroDor.Dsp.FourierTransform).
namespace BriroDor.Dsp.FourierTransform
{
    public enum WindowShape
    {
        FlatTop,
    }
}
