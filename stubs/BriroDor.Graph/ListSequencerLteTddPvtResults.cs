// Stand-in for the host platform's graphs and drawing engine: ListSequencerLteTddPvtResults (BriroDor.Graph).
namespace BriroDor.Graph
{
    public class ListSequencerLteTddPvtResults
    {
    }
}
