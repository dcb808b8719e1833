// Stand-in for the host platform's graphs and drawing engine: FinalPhaseL1DepInfo (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public class FinalPhaseL1DepInfo
    {
        public FinalPhaseL1DepInfo() { }
        public FinalPhaseL1DepInfo(Keysight.SA.Data.DataDictionary p0) { }
    }
}
