// Stand-in for the host platform's services: EnumUtils (BriroDor.Utils).
namespace BriroDor.Utils
{
    public static class EnumUtils
    {
        // The names an enum member's attributes give it (EnumGuiName or GuiName, ScpiName); without one, the member's own name.
        static System.Reflection.FieldInfo Field(object value) => value is System.Enum ? value.GetType().GetField(value.ToString()) : null;
        static string GuiName(object value)
        {
            var field = Field(value);
            return field == null ? value?.ToString()
                : System.Reflection.CustomAttributeExtensions.GetCustomAttribute<global::BriroDor.Types.EnumGuiNameAttribute>(field)?.Name
                  ?? System.Reflection.CustomAttributeExtensions.GetCustomAttribute<global::Keysight.Ccl.Api.UI.GuiNameAttribute>(field)?.Name ?? value.ToString();
        }
        static string ScpiName(object value)
        {
            var field = Field(value);
            return field == null ? value?.ToString() : System.Reflection.CustomAttributeExtensions.GetCustomAttribute<global::Keysight.Ccl.Api.UI.ScpiNameAttribute>(field)?.MixedName ?? value.ToString();
        }
        public static string GetGuiName<T>(this T value) where T : struct, System.Enum => GuiName(value);
        public static string GetScpiName<T>(this T value) where T : struct, System.Enum => ScpiName(value);
        public static string GetGuiName(object value) => GuiName(value);
        public static string GetGuiName(object value, object context) => GuiName(value);
        public static string GetScpiName(System.Enum value) => ScpiName(value);
        public static string GetScpiName(System.Enum value, object context) => ScpiName(value);
        // A member named by its attributes; without an order given it keeps the enum's own order.
        public static global::Keysight.SA.Data.EnumMemberInfo CreateEnumMemberInfo(object enumValue, bool valid) => CreateEnumMemberInfo(enumValue, enumValue is System.Enum ? System.Array.IndexOf(System.Enum.GetValues(enumValue.GetType()), enumValue) : 0, valid);
        public static global::Keysight.SA.Data.EnumMemberInfo CreateEnumMemberInfo(object enumValue, int order) => CreateEnumMemberInfo(enumValue, order, true);
        public static global::Keysight.SA.Data.EnumMemberInfo CreateEnumMemberInfo(object enumValue, int order, bool valid) => new global::Keysight.SA.Data.EnumMemberInfo(enumValue, GuiName(enumValue), ScpiName(enumValue), order, true, valid);
        public static global::BriroDor.InstInterfaces.UiType CurrentUiType { get; set; }
        // The display names of enum members: the names their attributes give.
        public static global::Keysight.SA.Data.EnumDisplayNameDelegate GetEnumNullableDisplayName { get; set; } = value => GuiName(value);
        public static global::Keysight.SA.Data.EnumDisplayNameDelegate GetGuiInvariantName { get; set; } = value => GuiName(value);
        public static bool IsTouchUI { get; set; }
    }
}
