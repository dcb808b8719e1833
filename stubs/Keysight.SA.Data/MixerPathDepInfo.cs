// Stand-in for the host platform's data model: MixerPathDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MixerPathDepInfo
    {
        public MixerPathDepInfo(global::BriroDor.InstInterfaces.IDataDictionary p0) { }
    }
}
