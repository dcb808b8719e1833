// Stand-in for the host platform's services: PreviewSettingsUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class PreviewSettingsUtil
    {
        public static object GetRequest(string a0) => default;
        public static object RunPreviewSettings(string a0, global::Agilent.SAPhysics.IQPairs.IQPairsRequest a1) => default;
    }
}
