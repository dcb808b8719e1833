// Stand-in for the host platform's data model: UsbExternalMixerDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class UsbExternalMixerDepInfo : global::Common.DR.DependencyInfo
    {
        public UsbExternalMixerDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _dic = _data = dataDictionary; }
    }
}
