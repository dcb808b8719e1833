// Stand-in for the host platform's data model: InputPortDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class InputPortDepInfo : global::Common.DR.DependencyInfo
    {
        public InputPortDepInfo(object dataDictionary) { _dic = _data = dataDictionary as global::BriroDor.InstInterfaces.IDataDictionary; }
    }
}
