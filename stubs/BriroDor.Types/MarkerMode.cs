// Stand-in for the host platform's data model: MarkerMode (BriroDor.Types).
// Several platform enums are merged here; the swept SA's marker rules spell its marker modes OFF, NORMAL,
// DELTA and FIXED where its set-up and the other rules say Off, Normal, Delta and Fixed: those share a number.
// Its marker adapter names the fixed markers NormalFix and the delta markers DeltaFix: those share Fixed's
// and Delta's numbers.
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
        OFF = Off,
        NORMAL = Normal,
        OPTIMIZE = 14,
        DELTA = Delta,
        PositionAndValue = 16,
        Position,
        POSITION,
        NOISE,
        Band,
        DeltaBand,
        NormalFix = Fixed,
        DeltaFix = Delta,
        RefPoint = 24,
        Boolean,
        Discrete,
        Function,
        FIXED = Fixed,
        none = 29,
        off,
        normal,
    }
}
