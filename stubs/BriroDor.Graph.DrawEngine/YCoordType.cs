// Stand-in for the host platform's graphs and drawing engine: YCoordType (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public enum YCoordType
    {
    }
}
