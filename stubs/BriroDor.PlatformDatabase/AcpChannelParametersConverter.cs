// Stand-in for the host platform's services: AcpChannelParametersConverter (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class AcpChannelParametersConverter
    {
    }
}
