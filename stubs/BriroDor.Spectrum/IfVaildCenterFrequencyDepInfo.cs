// Stand-in for the host platform's services: IfVaildCenterFrequencyDepInfo (BriroDor.Spectrum).
namespace BriroDor.Spectrum
{
    public class IfVaildCenterFrequencyDepInfo
    {
    }
}
