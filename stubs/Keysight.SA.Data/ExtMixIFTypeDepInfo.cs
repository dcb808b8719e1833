// Stand-in for the host platform's data model: ExtMixIFTypeDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ExtMixIFTypeDepInfo : global::Common.DR.DependencyInfo
    {
        public ExtMixIFTypeDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _dic = _data = dataDictionary; }
    }
}
