// Stand-in for the host platform's data model: CoupleType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum CoupleType
    {
        CombAll,
        Auto,
        CoupleTypeAll,
        SingleCouple,
        All,
        Couple,
        AllCoupled,
        Manual,
        Normal,
        On,
        AUTO,
        AutoCoupleAll,
        Partial,
        Best,
        SLOW,
        Resolution,
        Coupled,
        CoupleAll,
        Dynamic,
        AutoCouple,
        Meas,
        Span,
        Ac,
        Dc,
        CoupleModeAuto,
    }
}
