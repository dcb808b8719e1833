// Stand-in for the host platform's data model: WiMaxVsaOFDMADataToneModFmtWithCR (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum WiMaxVsaOFDMADataToneModFmtWithCR
    {
        Qam16R12,
        Qam16R34,
        Qam256R12,
        Qam256R23,
        Qam64R23,
        Qam64R34,
        Qam64R56,
        Qam64R78,
        QpskR12,
        QpskR34,
        WiMaxVsaOFDMADataToneModFmtQam16_1_2,
        WiMaxVsaOFDMADataToneModFmtQam16_3_4,
        WiMaxVsaOFDMADataToneModFmtQam16_Unknown,
        WiMaxVsaOFDMADataToneModFmtQam64_1_2,
        WiMaxVsaOFDMADataToneModFmtQam64_2_3,
        WiMaxVsaOFDMADataToneModFmtQam64_3_4,
        WiMaxVsaOFDMADataToneModFmtQam64_Unknown,
        WiMaxVsaOFDMADataToneModFmtQpsk1_2,
        WiMaxVsaOFDMADataToneModFmtQpsk3_4,
        WiMaxVsaOFDMADataToneModFmtQpskUnknown,
        WiMaxVsaOFDMADataToneModFmtUnknown,
    }
}
