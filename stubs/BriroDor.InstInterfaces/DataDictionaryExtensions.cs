// Stand-in for the host platform's data model: the data dictionary's lookup helpers (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public static class DataDictionaryExtensions
    {
        public static object NullCheck(this IDataDictionary dic, string key)
        {
            object item = dic.SafeGet(key);
            if (item == null)
                throw new System.ArgumentException("The data dictionary holds nothing named " + key, "key");
            return item;
        }
    }
}
