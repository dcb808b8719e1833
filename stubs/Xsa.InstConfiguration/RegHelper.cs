// Stand-in for the host platform's services: RegHelper (Xsa.InstConfiguration).
namespace Xsa.InstConfiguration
{
    public class RegHelper
    {
        public static bool TryGetKeyValue(object key, string valueName, out bool value) { value = default; return default; }
        public static bool TryGetKeyValue(object key, string valueName, out int value) { value = default; return default; }
        public static bool TryGetKeyValue(object key, string valueName, out string value) { value = default; return default; }
        public static bool TryGetKeyValue<T>(object key, string valueName, out T value) { value = default; return default; }
        public static void TryGetKeyValue<T>(object key, string valueName, out T value, T defaultValue) { value = default; }
        public static void TryGetKeyValue<T>(object key, T valueName, out T value, T defaultValue) { value = default; }
    }
}
