// Stand-in for the host platform's data model: WiMaxVsaOFDMAFftSize (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WiMaxVsaOFDMAFftSize
    {
        public static object FFT1024 { get; set; }
        public static object FFT128 { get; set; }
        public static object FFT2048 { get; set; }
        public static object FFT512 { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMAFftSize WiMaxVsaOFDMAFftSize1024 { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMAFftSize WiMaxVsaOFDMAFftSize128 { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMAFftSize WiMaxVsaOFDMAFftSize2048 { get; set; }
        public static global::Keysight.SA.Data.WiMaxVsaOFDMAFftSize WiMaxVsaOFDMAFftSize512 { get; set; }
    }
}
