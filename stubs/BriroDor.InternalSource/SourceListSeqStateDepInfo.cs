// Stand-in for the host platform's physics and hardware layer: SourceListSeqStateDepInfo (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class SourceListSeqStateDepInfo : global::Common.DR.DependencyInfo
    {
        public SourceListSeqStateDepInfo(object dataDictionary) { }
        public SourceListSeqStateDepInfo() { }
        public SourceListSeqStateDepInfo(BriroDor.InstInterfaces.IDataDictionary dataDictionary) { }
    }
}
