// Stand-in for the host platform's graphs and drawing engine: UnitDescription (BriroDor.Graph).
namespace BriroDor.Graph
{
    public class UnitDescription
    {
    }
}
