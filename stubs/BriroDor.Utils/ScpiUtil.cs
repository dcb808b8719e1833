// Stand-in for the host platform's services: ScpiUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ScpiUtil
    {
        public static void AddScpiExtender(global::Keysight.SA.AppCommon.SAScpiFactory a0, global::Keysight.SA.AppCommon.ScpiExtender a1, string a2, string a3) { }
        public static global::Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateOrUpdateNode(global::Keysight.Ccl.Api.UI.Scpi.ScpiTree a0, string a1, global::Keysight.Ccl.Api.UI.Scpi.ScpiCommand a2, global::Keysight.Ccl.Api.UI.Scpi.ScpiQuery a3) => default;
        public static global::Keysight.Ccl.Api.UI.Scpi.ScpiNode CreateOrUpdateNode(global::Keysight.Ccl.Api.UI.Scpi.ScpiNode a0, string a1, global::Keysight.Ccl.Api.UI.Scpi.ScpiCommand a2, global::Keysight.Ccl.Api.UI.Scpi.ScpiQuery a3) => default;
        public static global::Keysight.Ccl.Api.UI.Scpi.ScpiNode FindOrCreateChildNode(global::Keysight.Ccl.Api.UI.Scpi.ScpiTree a0, string a1) => default;
        public static bool IsScpiBwccEnabled(global::BriroDor.InstInterfaces.IDataDictionary a0) => default;
    }
}
