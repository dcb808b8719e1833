// Stand-in for the host platform's services: RfHighVaildCenterFrequencyDepInfo (BriroDor.ConsoleBase).
namespace BriroDor.ConsoleBase
{
    public class RfHighVaildCenterFrequencyDepInfo : global::Common.DR.DependencyInfo
    {
        public RfHighVaildCenterFrequencyDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, global::System.Type[] superiors) : base(superiors) { _data = _dic = dataDictionary; }
        public RfHighVaildCenterFrequencyDepInfo() { }
    }
}
