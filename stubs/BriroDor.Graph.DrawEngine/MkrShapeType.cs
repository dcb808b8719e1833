// Stand-in for the host platform's graphs and drawing engine: MkrShapeType (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public enum MkrShapeType
    {
        DIAMOND,
        THICK_DIAMOND,
        NARROW_DIAMOND,
        CROSS,
        TriangleDownFilled,
        TriangleDown,
        OpenTriangleUp,
        TriangleUpFilled,
    }
}
