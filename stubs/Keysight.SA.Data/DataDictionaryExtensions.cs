// Stand-in for the host platform's data model: DataDictionaryExtensions (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class DataDictionaryExtensions
    {
        public static object SafeVGetEnum<T>(global::BriroDor.InstInterfaces.IDataDictionary p0, string p1) { return default(object); }
    }
}
