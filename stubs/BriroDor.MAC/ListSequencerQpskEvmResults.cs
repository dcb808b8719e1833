// Stand-in for the host platform's measurement engines and signal processing: ListSequencerQpskEvmResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerQpskEvmResults
    {
        public static object AvgFreqError { get; set; }
        public static object AvgRmsEvm { get; set; }
        public static object FreqError { get; set; }
        public static object IqOffset { get; set; }
        public static object MagnitudeError { get; set; }
        public static object MaxFreqError { get; set; }
        public static object MaxMagError { get; set; }
        public static object MaxPeakEvm { get; set; }
        public static object MaxPhaseError { get; set; }
        public static object MaxRmsEvm { get; set; }
        public static object OverallResult { get; set; }
        public static object PeakEvm { get; set; }
        public static object PhaseError { get; set; }
        public static object RmsEvm { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_Iq { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_IqOriginOffset { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_PeakEvmDecisionOffsetWithDelay { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_PeakEvmDecisionOffsetWithoutDelay { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_PeakEvmSlotNumberWithDelay { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_PeakEvmSlotNumberWithoutDelay { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_PeakEvmSymbolNumberWithDelay { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_PeakEvmSymbolNumberWithoutDelay { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_PeakMevmSlotNumberWithDelay { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_PeakMevmSlotNumberWithoutDelay { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_PeakMevmSymbolNumberWithDelay { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_PeakMevmSymbolNumberWithoutDelay { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_PeakMevmWithDelay { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_PeakMevmWithoutDelay { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_RmsEvmWithDelay { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_RmsEvmWithoutDelay { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_RmsMevmWithDelay { get; set; }
        public static BriroDor.MAC.ListSequencerQpskEvmResults SequencerResult_RmsMevmWithoutDelay { get; set; }
    }
}
