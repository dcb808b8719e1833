// Stand-in for the host platform's services: EnumUtils (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class EnumUtils
    {
        public static object CreateEnumMemberInfo(object a0, bool a1) => default;
        public static object CreateEnumMemberInfo(object a0, int a1) => default;
        public static object CreateEnumMemberInfo(object a0, int a1, bool a2) => default;
        public static string GetGuiName(global::BriroDor.Types.TriggerSource a0) => default;
        public static string GetGuiName(object a0, object a1) => default;
        public static string GetScpiName(global::BriroDor.Types.WLANRadioStandard a0) => default;
        public static string GetScpiName(global::BriroDor.Types.WLANRadioStandard a0, object a1) => default;
        public static string GetScpiName(System.Enum a0, object a1) => default;
        public static object CurrentUiType { get; set; }
        public static global::Keysight.SA.Data.EnumDisplayNameDelegate GetEnumNullableDisplayName { get; set; }
        public static object GetGuiInvariantName { get; set; }
        public static bool IsTouchUI { get; set; }
    }
}
