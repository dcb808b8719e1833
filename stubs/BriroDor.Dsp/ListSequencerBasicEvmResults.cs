// Stand-in for the host platform's measurement engines and signal processing: ListSequencerBasicEvmResults (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public enum ListSequencerBasicEvmResults
    {
        Frequency,
        FrequencyPassed,
        FrequencyDeviation,
        SymbolTiming,
        SymbolTimingPassed,
        EvmPeak,
        EvmRms,
        EvmOffsetPeak,
        EvmOffsetRms,
        EvmOffsetRmsPassed,
        Failed,
    }
}
