// Stand-in for the host platform's graphs and drawing engine: HarmonicsResultsIndices (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public class HarmonicsResultsIndices
    {
    }
}
