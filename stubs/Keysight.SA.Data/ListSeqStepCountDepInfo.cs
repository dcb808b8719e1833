// Stand-in for the host platform's data model: ListSeqStepCountDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ListSeqStepCountDepInfo : global::Common.DR.DependencyInfo
    {
        public ListSeqStepCountDepInfo(object dataDictionary) { _dic = _data = dataDictionary as global::BriroDor.InstInterfaces.IDataDictionary; }
    }
}
