// Stand-in for the host platform's data model: AnalogOutDemodTypeDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AnalogOutDemodTypeDepInfo : global::Common.DR.DependencyInfo
    {
        public AnalogOutDemodTypeDepInfo(object p0, string p1) { _dic = _data = p0 as global::BriroDor.InstInterfaces.IDataDictionary; }
    }
}
