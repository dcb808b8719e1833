// Stand-in for the host platform's graphs and drawing engine: YTrace (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class YTrace
    {
    }
}
