// Stand-in for the host platform's graphs and drawing engine: FillBar (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class FillBar
    {
    }
}
