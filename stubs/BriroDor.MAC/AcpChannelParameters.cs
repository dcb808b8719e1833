// Stand-in for the host platform's measurement engines and signal processing: AcpChannelParameters (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class AcpChannelParameters
    {
    }
}
