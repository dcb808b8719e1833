// Stand-in for the host platform's services: AmpcorRfPortDepInfo (BriroDor.Application.ResourceCatalog.files).
namespace BriroDor.Application.ResourceCatalog.files
{
    public class AmpcorRfPortDepInfo
    {
        public AmpcorRfPortDepInfo(global::BriroDor.InstInterfaces.IDataDictionary a0) { }
        public AmpcorRfPortDepInfo() { }
    }
}
