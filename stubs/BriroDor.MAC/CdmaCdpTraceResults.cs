// Stand-in for the host platform's measurement engines and signal processing: CdmaCdpTraceResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class CdmaCdpTraceResults
    {
    }
}
