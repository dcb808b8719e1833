// Stand-in for the host platform's graphs and drawing engine: XYGraph (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class XYGraph
    {
    }
}
