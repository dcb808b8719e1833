// Stand-in for the host platform's graphs and drawing engine: MkrMoveType (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public enum MkrMoveType
    {
        Minimum,
        NextPeakRight,
        NextPeakLeft,
        NextPeakLower,
        NextPeakHigher,
        Peak,
        MAXIMUM,
    }
}
