// Stand-in for the host platform's graphs and drawing engine: TrcYAxisStyle (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public enum TrcYAxisStyle
    {
    }
}
