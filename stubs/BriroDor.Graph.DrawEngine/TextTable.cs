// Stand-in for the host platform's graphs and drawing engine: TextTable (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public class TextTable
    {
    }
}
