// Stand-in for the host platform's data model: DataDictionaryExtensions (Keysight.SA.Data), lookups
// on a data dictionary.
using BriroDor.InstInterfaces;

namespace Keysight.SA.Data
{
    public static class DataDictionaryExtensions
    {
        public static T SafeVGetEnum<T>(this IDataDictionary data, string key) { return data.SafeGetValue<T>(key); }

        // The setting stored under the key; a key with nothing under it throws, naming the key.
        public static object NullCheck(this IDataDictionary data, string key)
        {
            object item = data.SafeGet(key);
            if (item == null)
                throw new System.ArgumentException("The data dictionary holds nothing named " + key, "key");
            return item;
        }
    }
}
