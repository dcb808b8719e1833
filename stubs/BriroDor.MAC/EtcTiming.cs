// Stand-in for the host platform's measurement engines and signal processing: EtcTiming (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class EtcTiming
    {
    }
}
