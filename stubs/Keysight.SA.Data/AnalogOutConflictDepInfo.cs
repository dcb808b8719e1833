// Stand-in for the host platform's data model: AnalogOutConflictDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AnalogOutConflictDepInfo : global::Common.DR.DependencyInfo
    {
        public class ActionEngine
        {
        }
        public AnalogOutConflictDepInfo(object p0, object p1, global::System.Type[] p2) { _dic = _data = p0 as global::BriroDor.InstInterfaces.IDataDictionary; }
    }
}
