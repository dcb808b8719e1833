// Stand-in for the host platform's graphs and drawing engine: TrcMkrShape (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public enum TrcMkrShape
    {
    }
}
