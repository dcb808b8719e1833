// Stand-in for the host platform's graphs and drawing engine: ModAvgTypeLogMs (BriroDor.Graph).
namespace BriroDor.Graph
{
    public class ModAvgTypeLogMs
    {
    }
}
