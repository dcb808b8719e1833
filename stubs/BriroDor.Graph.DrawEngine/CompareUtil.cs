// Stand-in for the host platform's graphs and drawing engine: CompareUtil (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public class CompareUtil
    {
        public static bool CompareEqualsEps(object p0, double p1) { return default; }
    }
}
