// Stand-in for the host platform's data model: IDataDictionaryStrings (BriroDor.InstInterfaces), the
// names under which the platform keeps some of its entries in a data dictionary.
namespace BriroDor.InstInterfaces
{
    public static class IDataDictionaryStrings
    {
        public const string PlatformDatabase = "PlatformDatabase";
        public const string GateMethod = "GateMethod";
    }
}
