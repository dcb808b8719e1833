// Stand-in for the host platform's data model: WiMaxVsaOFDMADataToneModFmtWithCR (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WiMaxVsaOFDMADataToneModFmtWithCR
    {
    }
}
