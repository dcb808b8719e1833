// Stand-in for the host platform's graphs and drawing engine: YGraph (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class YGraph
    {
    }
}
