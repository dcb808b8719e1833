// Stand-in for the host platform's data model: PureSuperiorArrayDepInfo (Common.DR).
namespace Common.DR
{
    public class PureSuperiorArrayDepInfo
    {
        public PureSuperiorArrayDepInfo(object p0, string p1) { }
        public PureSuperiorArrayDepInfo(global::BriroDor.InstInterfaces.IDataDictionary p0, string p1, string p2) { }
    }
}
