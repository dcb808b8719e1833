// Stand-in for the host platform's data model: ChannelFilterTypeBwcc (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ChannelFilterTypeBwcc
    {
        None,
        Auto,
        _640MHzSharpCutoffAbove255MHz,
        Square10,
        Gaussian,
        FlattopGaussian,
        RootNyquist,
        Nyquist,
        Square,
        Wide,
        Narrow,
        Windows,
        Flattop,
        Flatness,
    }
}
