// Stand-in for the host platform's services: IfVaildCenterFrequencyDepInfo (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class IfVaildCenterFrequencyDepInfo : global::Common.DR.DependencyInfo
    {
        public IfVaildCenterFrequencyDepInfo(BriroDor.InstInterfaces.IDataDictionary dataDictionary, System.Type[] p1) { }
        public IfVaildCenterFrequencyDepInfo() { }
    }
}
