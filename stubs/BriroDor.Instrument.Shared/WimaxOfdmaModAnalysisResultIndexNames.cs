// Stand-in for the host platform's physics and hardware layer: WimaxOfdmaModAnalysisResultIndexNames (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public class WimaxOfdmaModAnalysisResultIndexNames
    {
        public static int ResultSpectralFlatness { get; set; }
    }
}
