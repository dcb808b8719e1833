// Stand-in for the host platform's measurement engines and signal processing: InfoPerCarrier (BriroDor.MAC.ChannelPower).
namespace BriroDor.MAC.ChannelPower
{
    public class InfoPerCarrier
    {
    }
}
