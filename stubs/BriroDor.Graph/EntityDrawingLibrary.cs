// Stand-in for the host platform's graphs and drawing engine: EntityDrawingLibrary (BriroDor.Graph).
namespace BriroDor.Graph
{
    public class EntityDrawingLibrary
    {
    }
}
