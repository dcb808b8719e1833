// Stand-in for the host platform's services: FinalPhaseL3DepInfo (BriroDor.Application.ResourceCatalog).
namespace BriroDor.Application.ResourceCatalog
{
    public class FinalPhaseL3DepInfo
    {
        public FinalPhaseL3DepInfo(global::Keysight.SA.Data.DataDictionary a0) { }
        public FinalPhaseL3DepInfo() { }
    }
}
