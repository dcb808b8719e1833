// Stand-in for the host platform's data model: ChannelFilterType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ChannelFilterType
    {
        None,
        Gausian,
        Flattop,
        Gaussian,
        Auto,
        FIR5,
        Flat,
        Square10,
        FlattopGaussian,
        RootNyquist,
        Nyquist,
        Square,
        Wide,
        Narrow,
        MagnitudePredistortionFlatTop,
        Gauss,
        break_point_table,
        Flattop2,
        GSMEDGE,
        Windows,
        Flatness,
        wBW255,
        wBW160_4,
        wBW255_8,
        wBW510,
        wBW6,
        BlackmanHarris,
        CFILter,
        Gaussian_10,
        FlatTop_10,
    }
}
