// Stand-in for the host platform's services: IfVaildCenterFrequencyDepInfo (BriroDor.Spectrum).
namespace BriroDor.Spectrum
{
    public class IfVaildCenterFrequencyDepInfo
    {
        public IfVaildCenterFrequencyDepInfo(BriroDor.InstInterfaces.IDataDictionary p0, System.Type[] p1) { }
        public IfVaildCenterFrequencyDepInfo() { }
    }
}
