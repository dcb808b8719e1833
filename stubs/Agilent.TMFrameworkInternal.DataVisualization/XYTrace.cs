// Stand-in for the host platform's graphs and drawing engine: XYTrace (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class XYTrace
    {
    }
}
