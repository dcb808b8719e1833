// Stand-in for the host platform's graphs and drawing engine: ComplexGraph (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class ComplexGraph
    {
    }
}
