// Stand-in for the host platform's measurement engines and signal processing: RBWType (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum RBWType
    {
        Gaussian,
        FLATtop,
        GAUSsian,
        Gauss,
        __1_,
        SA,
        Flattop,
        MIL_STD_461e,
        NORMAL,
        Normal,
        FlatTop,
        GaussianRBW,
        NormalRbw,
        GaussianWithBandLimit,
        Xdb,
        KaiserLowPass,
        Gaussian_10,
        gaussian,
        flattop,
        Narrow,
        RBWTypeGaussWin,
        RBWTypeFlatTopWin,
        NonHalf,
        ResolutionBW,
        FFT,
        SEGMENT,
    }
}
