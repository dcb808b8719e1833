// Stand-in for the host platform's data model: MAMIntPreampBandDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MAMIntPreampBandDepInfo : global::Common.DR.DependencyInfo
    {
        public MAMIntPreampBandDepInfo(global::Keysight.SA.Data.DataDictionary p0) { }
    }
}
