// Stand-in for the host platform's data model: MarkerMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum MarkerMode
    {
        Off,
        Normal,
        Norm,
        Delta,
        Fixed,
        Peak,
        Trough,
        Ref,
        Single,
        Marker1,
        RefTarg,
        ZeroDelta,
        OFF,
        NORMAL,
        OPTIMIZE,
        DELTA,
        PositionAndValue,
        Position,
        POSITION,
        NOISE,
        Band,
        DeltaBand,
        NormalFix,
        DeltaFix,
        RefPoint,
        Boolean,
        Discrete,
        Function,
    }
}
