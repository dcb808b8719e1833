// Stand-in for the host platform's services: PreviewSettingsUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class PreviewSettingsUtil
    {
        // A request for the named acquisition, and the settings the hardware would take for it.
        public static object GetRequest(string a0) => a0 == "IQPairs" ? new global::Agilent.SAPhysics.IQPairs.IQPairsRequest() : null;
        public static object RunPreviewSettings(string a0, global::Agilent.SAPhysics.IQPairs.IQPairsRequest a1) => a1?.PreviewSettings();
    }
}
