// Stand-in for the host platform's graphs and drawing engine: StandardPreset (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public class StandardPreset
    {
    }
}
