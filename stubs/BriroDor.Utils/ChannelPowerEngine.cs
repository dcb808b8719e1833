// Stand-in for the host platform's services: ChannelPowerEngine (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ChannelPowerEngine
    {
    }
}
