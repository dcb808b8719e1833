// Stand-in for the host platform's data model: MAMIntPreampStateDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MAMIntPreampStateDepInfo : global::Common.DR.DependencyInfo
    {
        public MAMIntPreampStateDepInfo(global::Keysight.SA.Data.DataDictionary p0) { }
    }
}
