// Stand-in for the host platform's services: ListSequencerBasicPhaseFreqResults (Keysight.NativeMemory.Arrays).
namespace Keysight.NativeMemory.Arrays
{
    public class ListSequencerBasicPhaseFreqResults
    {
        public static object BasicAvgFrequencyErrorResult { get; set; }
        public static object BasicAvgPhaseErrorResult { get; set; }
        public static object BasicFrequencyErrorAvgPassCount { get; set; }
        public static global::Keysight.NativeMemory.Arrays.ListSequencerBasicPhaseFreqResults SequencerResult_FreqErrorAverage { get; set; }
        public static global::Keysight.NativeMemory.Arrays.ListSequencerBasicPhaseFreqResults SequencerResult_FreqErrorTransmit { get; set; }
        public static global::Keysight.NativeMemory.Arrays.ListSequencerBasicPhaseFreqResults SequencerResult_PhaseError { get; set; }
    }
}
