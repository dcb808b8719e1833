// Stand-in for the host platform's services: ListSequencerBasicPhaseFreqResults (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public enum ListSequencerBasicPhaseFreqResults
    {
        BasicAvgFrequencyErrorResult,
        BasicAvgPhaseErrorResult,
        BasicFrequencyErrorAvgPassCount,
        SequencerResult_FreqErrorAverage,
        SequencerResult_FreqErrorTransmit,
        SequencerResult_PhaseError,
    }
}
