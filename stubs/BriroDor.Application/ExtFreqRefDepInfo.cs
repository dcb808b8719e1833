// Stand-in for the host platform's services: ExtFreqRefDepInfo (BriroDor.Application), a rule of the
// measurement's dependency resolver on the platform's frequency reference settings.
namespace BriroDor.Application
{
    public class ExtFreqRefDepInfo : global::Common.DR.DependencyInfo
    {
        public ExtFreqRefDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _data = _dic = dataDictionary; }
        public ExtFreqRefDepInfo() { }
    }
}
