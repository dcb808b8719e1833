// Stand-in for the host platform's services: AmpcorRfPortDepInfo (BriroDor.Application.ResourceCatalog.files).
namespace BriroDor.Application.ResourceCatalog.files
{
    public class AmpcorRfPortDepInfo : global::Common.DR.DependencyInfo
    {
        public AmpcorRfPortDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _data = _dic = dataDictionary; }
        public AmpcorRfPortDepInfo() { }
    }
}
