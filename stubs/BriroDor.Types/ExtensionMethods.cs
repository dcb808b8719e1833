// Stand-in for the host platform's data model: ExtensionMethods (BriroDor.Types).
namespace BriroDor.Types
{
    public class ExtensionMethods
    {
        public static T SafeGet<T>(global::System.Collections.Hashtable p0, string p1) { return default; }
        public static bool SafeGet<T>(global::System.Collections.Hashtable p0, string p1, bool p2, bool p3) { return default; }
        public static bool SafeGet(object p0, string p1, bool p2) { return default; }
    }
}
