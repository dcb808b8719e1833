// Stand-in for the host platform's services: DicUtil (BriroDor.Utils).
// Binds to an entry of a data dictionary (or any string-keyed dictionary) when it has the asked type.
using System;
using System.Collections;

namespace BriroDor.Utils
{
    public class DicUtil
    {
        public static object SafeBind(object data, string key, Type type)
        {
            object value = Lookup(data, key);
            return value != null && (type == null || type.IsInstanceOfType(value)) ? value : null;
        }

        internal static object Lookup(object data, string key)
        {
            if (data == null || key == null) return null;
            // A data dictionary binds as it looks names up: in its parents too.
            if (data is Keysight.SA.Data.DataDictionary dictionary) return dictionary[key];
            if (data is IDictionary d) return d.Contains(key) ? d[key] : null;
            var indexer = data.GetType().GetProperty("Item", new[] { typeof(string) });
            if (indexer == null)
                foreach (var i in data.GetType().GetInterfaces()) { indexer = i.GetProperty("Item", new[] { typeof(string) }); if (indexer != null) break; }
            try { return indexer?.GetValue(data, new object[] { key }); }
            catch (System.Reflection.TargetInvocationException) { return null; }
        }
    }
}
