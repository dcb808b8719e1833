// Stand-in for the host platform's graphs and drawing engine: MkrShapeType (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public enum MkrShapeType
    {
    }
}
