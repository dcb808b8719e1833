// Stand-in for the host platform's services: EnumUtils (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class EnumUtils
    {
        // No display or SCPI names are registered here: an enum member reads as its own name.
        public static string GetGuiName(object value) => value?.ToString();
        public static string GetGuiName(object value, object context) => value?.ToString();
        public static string GetScpiName(System.Enum value) => value?.ToString();
        public static string GetScpiName(System.Enum value, object context) => value?.ToString();
        public static global::Keysight.SA.Data.EnumMemberInfo CreateEnumMemberInfo(object a0, bool a1) => default;
        public static global::Keysight.SA.Data.EnumMemberInfo CreateEnumMemberInfo(object a0, int a1) => default;
        public static global::Keysight.SA.Data.EnumMemberInfo CreateEnumMemberInfo(object a0, int a1, bool a2) => default;
        public static global::BriroDor.InstInterfaces.UiType CurrentUiType { get; set; }
        public static global::Keysight.SA.Data.EnumDisplayNameDelegate GetEnumNullableDisplayName { get; set; }
        public static global::Keysight.SA.Data.EnumDisplayNameDelegate GetGuiInvariantName { get; set; }
        public static bool IsTouchUI { get; set; }
    }
}
