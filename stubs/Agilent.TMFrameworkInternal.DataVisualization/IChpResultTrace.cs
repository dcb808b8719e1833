// Stand-in for the host platform's graphs and drawing engine: IChpResultTrace (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public interface IChpResultTrace
    {
    }
}
