// Stand-in for the host platform's data model: MixerPathDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MixerPathDepInfo : global::Common.DR.DependencyInfo
    {
        public MixerPathDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _dic = _data = dataDictionary; }
    }
}
