// Stand-in for the host platform's services: RegHelper (Xsa.InstConfiguration).
namespace Xsa.InstConfiguration
{
    public class RegHelper
    {
        public static bool TryGetKeyValue(object a0, string a1, out bool a2) { a2 = default; return default; }
        public static bool TryGetKeyValue(object a0, string a1, out int a2) { a2 = default; return default; }
        public static bool TryGetKeyValue(object a0, string a1, out string a2) { a2 = default; return default; }
        public static bool TryGetKeyValue<T>(object a0, string a1, out T a2) { a2 = default; return default; }
        public static void TryGetKeyValue<T>(object a0, string a1, out T a2, T a3) { a2 = default; }
        public static void TryGetKeyValue<T>(object a0, T a1, out T a2, T a3) { a2 = default; }
    }
}
