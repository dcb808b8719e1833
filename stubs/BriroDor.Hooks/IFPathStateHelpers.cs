// Stand-in for the host platform's services: IFPathStateHelpers (BriroDor.Hooks).
namespace BriroDor.Hooks
{
    public class IFPathStateHelpers
    {
        public static bool IsArbitrarySampleRateActive(global::BriroDor.InstInterfaces.IDataDictionary data) => default;
        public static bool IsAuxWbDIF1GHz(global::System.Collections.Hashtable platformDatabase) => default;
        public static bool IsWBDIF255MHz(global::System.Collections.Hashtable platformDatabase) => default;
        public static bool IsWBDIF510MHz(global::System.Collections.Hashtable platformDatabase) => default;
    }
}
