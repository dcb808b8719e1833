// Stand-in for the host platform's services: RfLowVaildCenterFrequencyDepInfo (BriroDor.ControlExtensions).
namespace BriroDor.ControlExtensions
{
    public class RfLowVaildCenterFrequencyDepInfo
    {
        public RfLowVaildCenterFrequencyDepInfo(global::BriroDor.InstInterfaces.IDataDictionary a0, global::System.Type[] a1) { }
    }
}
