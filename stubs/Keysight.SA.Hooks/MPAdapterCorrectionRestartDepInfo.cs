// Stand-in for the host platform's services: MPAdapterCorrectionRestartDepInfo (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class MPAdapterCorrectionRestartDepInfo
    {
        public MPAdapterCorrectionRestartDepInfo(global::BriroDor.InstInterfaces.IDataDictionary a0) { }
        public MPAdapterCorrectionRestartDepInfo() { }
    }
}
