// Stand-in for the host platform's physics and hardware layer: WimaxOfdmaModAnalysisResultIndexNames (BriroDor.Instrument.Shared),
// the positions of the WiMAX OFDMA modulation analysis results: the spectral flatness offsets are its 22nd vector
// ("ResSpecFlatnessOffsetInfo", which its digest reads).
namespace BriroDor.Instrument.Shared
{
    public enum WimaxOfdmaModAnalysisResultIndexNames
    {
        ResultSpectralFlatness = 21,
    }
}
