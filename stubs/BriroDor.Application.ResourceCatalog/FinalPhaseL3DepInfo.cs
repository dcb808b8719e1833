// Stand-in for the host platform's services: FinalPhaseL3DepInfo (BriroDor.Application.ResourceCatalog).
namespace BriroDor.Application.ResourceCatalog
{
    public class FinalPhaseL3DepInfo : global::Common.DR.DependencyInfo
    {
        public FinalPhaseL3DepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _data = _dic = dataDictionary; }
        public FinalPhaseL3DepInfo() { }
    }
}
