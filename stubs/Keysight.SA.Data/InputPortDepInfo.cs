// Stand-in for the host platform's data model: InputPortDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class InputPortDepInfo : global::Common.DR.DependencyInfo
    {
        public InputPortDepInfo(object p0) { _dic = _data = p0 as global::BriroDor.InstInterfaces.IDataDictionary; }
    }
}
