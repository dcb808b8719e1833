// Stand-in for the host platform's graphs and drawing engine: DrawEngineCtl (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public class DrawEngineCtl
    {
    }
}
