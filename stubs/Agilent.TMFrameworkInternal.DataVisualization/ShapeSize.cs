// Stand-in for the host platform's graphs and drawing engine: ShapeSize (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public enum ShapeSize
    {
        Large,
        Small,
    }
}
