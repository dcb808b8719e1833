// Stand-in for the host platform's data model: WLANGuardInterval (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WLANGuardInterval
    {
        None,
        QUARTER,
        EIGHTH,
        THIRTYSECOND,
        ARBITRARY,
        GIShort,
        GIShort800NS,
        GIShort400NS,
        GILong,
        GIOther,
        Nsec800,
        Auto,
        SgiLengthDot4us,
        StandardGiLength0Dot8us,
        TB,
        _1_4,
        _1_8,
        _1_16,
        HE20MHzSubcarrierSpacing,
        SYM4_0,
        SYM2_0,
        SYM0_8,
        OTHER,
        SPECIFY,
        AUTO,
        Gi3_2us,
        Gi0_8us,
    }
}
