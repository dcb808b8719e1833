// Stand-in for the host platform's services: RefOscDepInfo (BriroDor.Application), a rule of the
// measurement's dependency resolver on the platform's frequency reference settings.
namespace BriroDor.Application
{
    public class RefOscDepInfo : global::Common.DR.DependencyInfo
    {
        public RefOscDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _data = _dic = dataDictionary; }
        public RefOscDepInfo() { }
    }
}
