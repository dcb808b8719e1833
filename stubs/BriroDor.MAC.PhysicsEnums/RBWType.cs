// Stand-in for the host platform's measurement engines and signal processing: RBWType (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum RBWType
    {
        Gaussian,
        RBWTypeFlatTopWin,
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
        FIR5,
        Flattop2,
        GAUSS,
        GFFTRBW,
        FlatAdjusted,
        PhasenoiseThreeSectionBlackmanHarris,
        FlatBW,
        GaussianBW,
        GAUSS_3_4MHZ,
        KaiserBessel,
        // The adjacent channel measurement's Gaussian shape, which the gate utility reads as the RBW filter shape (Gaussian 0, flat top 1).
        RBWTypeGaussWin = Gaussian,
        // The in-band emission and adjacent channel pre-ADC filter rules' Gaussian shape, which they read from the RBW filter shape setting (Gaussian 0).
        Gausian = Gaussian,
    }
}
