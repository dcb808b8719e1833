// Stand-in for the host platform's services: RfLowVaildCenterFrequencyDepInfo (BriroDor.ControlExtensions).
namespace BriroDor.ControlExtensions
{
    public class RfLowVaildCenterFrequencyDepInfo
    {
    }
}
