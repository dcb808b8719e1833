// Stand-in for the host platform's graphs and drawing engine: TrcBaseType (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public enum TrcBaseType
    {
    }
}
