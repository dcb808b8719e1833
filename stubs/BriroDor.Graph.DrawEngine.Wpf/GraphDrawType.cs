// Stand-in for the host platform's graphs and drawing engine: GraphDrawType (BriroDor.Graph.DrawEngine.Wpf),
// how a WPF graph draws a trace.
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public enum GraphDrawType
    {
    }
}
