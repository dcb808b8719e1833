// Stand-in for the host platform's services: PreviewSettingsUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class PreviewSettingsUtil
    {
        // A request for the named acquisition, and the settings the hardware would take for it.
        public static object GetRequest(string requestName) => requestName == "IQPairs" ? new global::Agilent.SAPhysics.IQPairs.IQPairsRequest() : null;
        public static object RunPreviewSettings(string requestName, global::Agilent.SAPhysics.IQPairs.IQPairsRequest request) => request?.PreviewSettings();
    }
}
