// Stand-in for the host platform's graphs and drawing engine: CompareUtil (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public class CompareUtil
    {
    }
}
