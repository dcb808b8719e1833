// Stand-in for the host platform's graphs and drawing engine: Marker (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public interface Marker
    {
    }
}
