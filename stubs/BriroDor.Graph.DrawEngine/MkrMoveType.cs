// Stand-in for the host platform's graphs and drawing engine: MkrMoveType (BriroDor.Graph.DrawEngine), the Windows Forms graph control's part.
using BriroDor.Graph.DrawEngine.Wpf;

namespace BriroDor.Graph.DrawEngine
{
    public enum MkrMoveType
    {
        Minimum,
        NextPeakRight,
        NextPeakLeft,
        NextPeakLower,
        NextPeakHigher,
        Peak,
    }
}
