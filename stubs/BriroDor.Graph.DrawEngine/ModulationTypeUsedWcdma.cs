// Stand-in for the host platform's graphs and drawing engine: ModulationTypeUsedWcdma (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public class ModulationTypeUsedWcdma
    {
    }
}
