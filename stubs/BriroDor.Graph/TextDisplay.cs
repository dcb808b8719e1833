// Stand-in for the host platform's graphs and drawing engine: TextDisplay (BriroDor.Graph).
namespace BriroDor.Graph
{
    public class TextDisplay
    {
    }
}
