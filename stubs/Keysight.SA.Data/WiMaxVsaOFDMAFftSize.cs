// Stand-in for the host platform's data model: WiMaxVsaOFDMAFftSize (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum WiMaxVsaOFDMAFftSize
    {
        FFT1024,
        FFT128,
        FFT2048,
        FFT512,
        WiMaxVsaOFDMAFftSize1024,
        WiMaxVsaOFDMAFftSize128,
        WiMaxVsaOFDMAFftSize2048,
        WiMaxVsaOFDMAFftSize512,
    }
}
