// Stand-in for the host platform's graphs and drawing engine: Shape (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class Shape
    {
    }
}
