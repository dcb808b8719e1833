// Stand-in for the host platform's data model: ExtensionMethods (BriroDor.Types), typed look-ups in the
// platform database table.
using System.Collections;

namespace BriroDor.Types
{
    public static class ExtensionMethods
    {
        public static T SafeGet<T>(this Hashtable table, string key) => SafeGet(table, key, default(T));

        public static T SafeGet<T>(this Hashtable table, string key, T defaultValue, bool quiet = false)
        {
            if (table == null || key == null || !table.ContainsKey(key)) return defaultValue;
            var value = table[key];
            if (value is T t) return t;
            try { return (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture); }
            catch (System.Exception) { return defaultValue; }
        }
    }
}
