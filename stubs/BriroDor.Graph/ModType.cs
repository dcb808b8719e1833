// Stand-in for the host platform's graphs and drawing engine: ModType (BriroDor.Graph).
namespace BriroDor.Graph
{
    public class ModType
    {
    }
}
