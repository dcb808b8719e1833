// Stand-in for the host platform's measurement engines and signal processing: AcpChannelResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class AcpChannelResults
    {
    }
}
