// Stand-in for the host platform's graphs and drawing engine: ListSequencerOrfsResults (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public class ListSequencerOrfsResults
    {
    }
}
