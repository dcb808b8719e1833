// Stand-in for the host platform's graphs and drawing engine: ShapeStyle (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public enum ShapeStyle
    {
        Circle,
        Cross,
        Diamond,
    }
}
