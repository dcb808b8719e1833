// Stand-in for the host platform's data model: ListSeqStepCountDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ListSeqStepCountDepInfo : global::Common.DR.DependencyInfo
    {
        public ListSeqStepCountDepInfo(object p0) { _dic = _data = p0 as global::BriroDor.InstInterfaces.IDataDictionary; }
    }
}
