// Stand-in for the host platform's graphs and drawing engine: MeasResultType (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public enum MeasResultType
    {
        Numeric,
    }
}
