// Stand-in for the host platform's graphs and drawing engine: CoordStyle (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public enum CoordStyle
    {
        Linear,
        Logarithmic,
    }
}
