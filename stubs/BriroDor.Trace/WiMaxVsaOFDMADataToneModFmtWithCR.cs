// Stand-in for the host platform's services: WiMaxVsaOFDMADataToneModFmtWithCR (BriroDor.Trace).
namespace BriroDor.Trace
{
    public class WiMaxVsaOFDMADataToneModFmtWithCR
    {
    }
}
