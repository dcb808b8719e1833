// Stand-in for the host platform's graphs and drawing engine: Line (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class Line
    {
    }
}
