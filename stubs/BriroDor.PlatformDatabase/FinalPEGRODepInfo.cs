// Stand-in for the host platform's services: FinalPEGRODepInfo (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class FinalPEGRODepInfo : global::Common.DR.DependencyInfo
    {
        public FinalPEGRODepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _data = _dic = dataDictionary; }
        public FinalPEGRODepInfo() { }
    }
}
