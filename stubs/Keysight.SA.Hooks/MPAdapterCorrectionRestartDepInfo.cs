// Stand-in for the host platform's services: MPAdapterCorrectionRestartDepInfo (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class MPAdapterCorrectionRestartDepInfo : global::Common.DR.DependencyInfo
    {
        public MPAdapterCorrectionRestartDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _data = _dic = dataDictionary; }
        public MPAdapterCorrectionRestartDepInfo() { }
    }
}
