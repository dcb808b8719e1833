// Stand-in for the host platform's graphs and drawing engine: GraphDrawType (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public class GraphDrawType
    {
    }
}
