// Stand-in for the host platform's graphs and drawing engine: FinalPhaseNDepInfo (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public class FinalPhaseNDepInfo
    {
    }
}
