// Stand-in for the host platform's data model: ActiveDatabaseDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ActiveDatabaseDepInfo
    {
        public ActiveDatabaseDepInfo(string[] p0, global::BriroDor.InstInterfaces.IDataDictionary p1) { }
    }
}
