// Stand-in for the host platform's services: the data dictionary's lookup extension (BriroDor.Utils.DataDictionary).
// NullCheck hands back the parameter stored under the key and throws when there is none.
namespace BriroDor.Utils.DataDictionary
{
    public static class DataDictionaryExtensions
    {
        public static object NullCheck(this global::BriroDor.InstInterfaces.IDataDictionary dictionary, string key)
        {
            var item = dictionary.SafeGet(key);
            if (item == null) throw new System.ArgumentException("The data dictionary holds nothing named " + key, nameof(key));
            return item;
        }
    }
}
