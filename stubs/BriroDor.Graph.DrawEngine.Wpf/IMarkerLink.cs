// Stand-in for the host platform's graphs and drawing engine: IMarkerLink (BriroDor.Graph.DrawEngine.Wpf).
namespace BriroDor.Graph.DrawEngine.Wpf
{
    public interface IMarkerLink
    {
    }
}
