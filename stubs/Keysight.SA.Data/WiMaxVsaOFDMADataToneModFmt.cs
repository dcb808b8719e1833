// Stand-in for the host platform's data model: WiMaxVsaOFDMADataToneModFmt (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WiMaxVsaOFDMADataToneModFmt
    {
        public static object Qam16 { get; set; }
        public static object Qam64 { get; set; }
        public static object Qpsk { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmt WiMaxVsaOFDMADataToneModFmtQPSK { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmt WiMaxVsaOFDMADataToneModFmtQam16 { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmt WiMaxVsaOFDMADataToneModFmtQam64 { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMADataToneModFmt WiMaxVsaOFDMADataToneModFmtUnknown { get; set; }
    }
}
