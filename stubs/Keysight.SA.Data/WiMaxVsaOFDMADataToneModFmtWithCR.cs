// Stand-in for the host platform's data model: WiMaxVsaOFDMADataToneModFmtWithCR (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WiMaxVsaOFDMADataToneModFmtWithCR
    {
        public static object Qam16R12 { get; set; }
        public static object Qam16R34 { get; set; }
        public static object Qam256R12 { get; set; }
        public static object Qam256R23 { get; set; }
        public static object Qam64R23 { get; set; }
        public static object Qam64R34 { get; set; }
        public static object Qam64R56 { get; set; }
        public static object Qam64R78 { get; set; }
        public static object QpskR12 { get; set; }
        public static object QpskR34 { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmtWithCR WiMaxVsaOFDMADataToneModFmtQam16_1_2 { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmtWithCR WiMaxVsaOFDMADataToneModFmtQam16_3_4 { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmtWithCR WiMaxVsaOFDMADataToneModFmtQam16_Unknown { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmtWithCR WiMaxVsaOFDMADataToneModFmtQam64_1_2 { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmtWithCR WiMaxVsaOFDMADataToneModFmtQam64_2_3 { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmtWithCR WiMaxVsaOFDMADataToneModFmtQam64_3_4 { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmtWithCR WiMaxVsaOFDMADataToneModFmtQam64_Unknown { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmtWithCR WiMaxVsaOFDMADataToneModFmtQpsk1_2 { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmtWithCR WiMaxVsaOFDMADataToneModFmtQpsk3_4 { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmtWithCR WiMaxVsaOFDMADataToneModFmtQpskUnknown { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmtWithCR WiMaxVsaOFDMADataToneModFmtUnknown { get; set; }
    }
}
