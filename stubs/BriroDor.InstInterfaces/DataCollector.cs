// Stand-in for the host platform's data model: DataCollector (BriroDor.InstInterfaces), which puts the
// settings a state factory made into a data dictionary, each under its key. The target is a data
// dictionary or whatever holds one (a data container or a measurement).
using System.Collections;
using System.Reflection;

namespace BriroDor.InstInterfaces
{
    public class DataCollector
    {
        public static void Collect(object factory, object target, bool scpiMode, global::Keysight.SA.AppCommon.ScpiExtender scpiExtender)
        {
            IDataDictionary dic = target as IDataDictionary
                ?? (target as IDataContainer)?.DataDictionary
                ?? (target as global::BriroDor.Application.IMeasurement)?.DataDictionary;
            if (factory == null || dic == null) return;
            if (factory is global::BriroDor.Application.StateFactoryBase sf)
                foreach (object p in sf.Parameters) Put(dic, p);
            for (System.Type t = factory.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (typeof(global::Keysight.SA.Data.ISetting).IsAssignableFrom(f.FieldType) || typeof(IEnumerable).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(string))
                        Put(dic, f.GetValue(factory));
        }

        private static void Put(IDataDictionary dic, object item)
        {
            if (item is global::Keysight.SA.Data.ISetting s && !string.IsNullOrEmpty(s.Key))
                dic[s.Key] = item;
            else if (item is object[] arr)
                foreach (object o in arr) Put(dic, o);
        }
    }
}
