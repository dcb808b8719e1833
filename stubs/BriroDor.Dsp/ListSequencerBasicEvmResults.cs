// Stand-in for the host platform's measurement engines and signal processing: ListSequencerBasicEvmResults (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class ListSequencerBasicEvmResults
    {
        public static BriroDor.Dsp.ListSequencerBasicEvmResults EvmOffsetPeak { get; set; }
        public static BriroDor.Dsp.ListSequencerBasicEvmResults EvmOffsetRms { get; set; }
        public static object EvmOffsetRmsPassed { get; set; }
        public static BriroDor.Dsp.ListSequencerBasicEvmResults EvmPeak { get; set; }
        public static BriroDor.Dsp.ListSequencerBasicEvmResults EvmRms { get; set; }
        public static BriroDor.Dsp.ListSequencerBasicEvmResults Failed { get; set; }
        public static BriroDor.Dsp.ListSequencerBasicEvmResults Frequency { get; set; }
        public static object FrequencyDeviation { get; set; }
        public static object FrequencyPassed { get; set; }
        public static BriroDor.Dsp.ListSequencerBasicEvmResults SymbolTiming { get; set; }
        public static object SymbolTimingPassed { get; set; }
    }
}
