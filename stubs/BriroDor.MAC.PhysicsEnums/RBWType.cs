// Stand-in for the host platform's measurement engines and signal processing: RBWType (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum RBWType
    {
        Gaussian,
        RBWTypeFlatTopWin,
        RBWTypeGaussWin,
        Xdb,
        MIL_STD_461e,
        GaussianWithBandLimit,
        NORMAL,
        Flattop,
        Normal,
        KaiserLowPass,
        SA,
        __1_,
        Gauss,
        GaussianRBW,
        FLATtop,
        GAUSsian,
        NonHalf,
        FlatTop,
        Narrow,
        flattop,
        gaussian,
        SEGMENT,
        FFT,
        NormalRbw,
        Gaussian_10,
        ResolutionBW,
    }
}
