// Stand-in for the host platform's physics and hardware layer: ListSeqSettingScpiUpdatedDepInfo (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class ListSeqSettingScpiUpdatedDepInfo : global::Common.DR.DependencyInfo
    {
        public ListSeqSettingScpiUpdatedDepInfo(object dataDictionary) { }
        public ListSeqSettingScpiUpdatedDepInfo() { }
        public ListSeqSettingScpiUpdatedDepInfo(BriroDor.InstInterfaces.IDataDictionary dataDictionary) { }
    }
}
