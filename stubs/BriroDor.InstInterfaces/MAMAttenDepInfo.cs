// Stand-in for the host platform's data model: MAMAttenDepInfo (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class MAMAttenDepInfo : global::Common.DR.DependencyInfo
    {
        public MAMAttenDepInfo(global::Keysight.SA.Data.DataDictionary p0) { }
    }
}
