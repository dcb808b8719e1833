// Stand-in for the host platform's data model: YRefPosition (BriroDor.Types).
namespace BriroDor.Types
{
    public enum YRefPosition
    {
        MIDDLE,
        Top,
        Center,
        BottomPosition,
        CentrePosition,
        TopPosition,
        Bottom,
        Middle,
        BottomLine,
        TopLine,
        YS_REFPOS_MINIMUM_MAXIMUM,
        YS_REFPOS_TOP,
        YS_REFPOS_MIDDLE,
        YMid,
        YMax,
        YMin,
        Top0,
        Bottom0,
        HUndrded,
        TOP,
        BOTTOM,
        TwentyPercent,
        UpperGraph,
    }
}
