// Stand-in for the host platform's services: RfHighVaildCenterFrequencyDepInfo (BriroDor.Spectrum).
namespace BriroDor.Spectrum
{
    public class RfHighVaildCenterFrequencyDepInfo
    {
    }
}
