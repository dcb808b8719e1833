// Stand-in for the host platform's services: ChannelPowerMode (BriroDor.Constants).
namespace BriroDor.Constants
{
    public class ChannelPowerMode
    {
    }
}
