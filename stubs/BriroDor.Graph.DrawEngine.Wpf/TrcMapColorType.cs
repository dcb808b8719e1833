// Stand-in for the host platform's graphs and drawing engine: TrcMapColorType (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public enum TrcMapColorType
    {
    }
}
