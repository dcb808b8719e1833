// Stand-in for the host platform's services: RfHighVaildCenterFrequencyDepInfo (BriroDor.ConsoleBase).
namespace BriroDor.ConsoleBase
{
    public class RfHighVaildCenterFrequencyDepInfo
    {
        public RfHighVaildCenterFrequencyDepInfo(global::BriroDor.InstInterfaces.IDataDictionary a0, global::System.Type[] a1) { }
        public RfHighVaildCenterFrequencyDepInfo() { }
    }
}
