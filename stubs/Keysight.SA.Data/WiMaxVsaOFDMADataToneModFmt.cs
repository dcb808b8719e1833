// Stand-in for the host platform's data model: WiMaxVsaOFDMADataToneModFmt (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WiMaxVsaOFDMADataToneModFmt
    {
    }
}
