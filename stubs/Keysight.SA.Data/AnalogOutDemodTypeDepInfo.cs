// Stand-in for the host platform's data model: AnalogOutDemodTypeDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class AnalogOutDemodTypeDepInfo : global::Common.DR.DependencyInfo
    {
        public AnalogOutDemodTypeDepInfo(object dataDictionary, string parameterName) { _dic = _data = dataDictionary as global::BriroDor.InstInterfaces.IDataDictionary; }
    }
}
