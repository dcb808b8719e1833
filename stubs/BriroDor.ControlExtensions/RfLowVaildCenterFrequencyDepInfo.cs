// Stand-in for the host platform's services: RfLowVaildCenterFrequencyDepInfo (BriroDor.ControlExtensions).
namespace BriroDor.ControlExtensions
{
    public class RfLowVaildCenterFrequencyDepInfo : global::Common.DR.DependencyInfo
    {
        public RfLowVaildCenterFrequencyDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary, global::System.Type[] superiors) : base(superiors) { _data = _dic = dataDictionary; }
    }
}
