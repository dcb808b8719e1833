// Stand-in for the host platform's services: DicUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class DicUtil
    {
        public static object SafeBind(global::Keysight.SA.Data.DataDictionary a0, string a1, global::System.Type a2) => default;
        public static object SafeBind(global::BriroDor.InstInterfaces.IDataDictionary a0, string a1, global::System.Type a2) => default;
        public static object SafeBind(global::System.Collections.IDictionary a0, string a1, global::System.Type a2) => default;
        public static object SafeBind(global::BriroDor.InstInterfaces._data a0, string a1, global::System.Type a2) => default;
        public static object SafeBind(global::BriroDor.Application._dataDictionary a0, string a1, global::System.Type a2) => default;
    }
}
