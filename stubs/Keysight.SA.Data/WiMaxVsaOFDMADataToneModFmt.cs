// Stand-in for the host platform's data model: WiMaxVsaOFDMADataToneModFmt (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum WiMaxVsaOFDMADataToneModFmt
    {
        Qam16,
        Qam64,
        Qpsk,
        WiMaxVsaOFDMADataToneModFmtQPSK,
        WiMaxVsaOFDMADataToneModFmtQam16,
        WiMaxVsaOFDMADataToneModFmtQam64,
        WiMaxVsaOFDMADataToneModFmtUnknown,
    }
}
