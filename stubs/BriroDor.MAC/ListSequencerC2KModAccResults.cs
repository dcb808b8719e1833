// Stand-in for the host platform's measurement engines and signal processing: ListSequencerC2KModAccResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class ListSequencerC2KModAccResults
    {
        public static object ActiveCde { get; set; }
        public static object AvgChanTimeOffset { get; set; }
        public static object FreqError { get; set; }
        public static object IqOffset { get; set; }
        public static object MagnitudeError { get; set; }
        public static object OverallResult { get; set; }
        public static object PeakEvm { get; set; }
        public static object PeakEvmTotalPassCount { get; set; }
        public static object PhaseError { get; set; }
        public static object PkCde { get; set; }
        public static object PkCdeChanNum { get; set; }
        public static object PkCdeTotalPassCount { get; set; }
        public static object Rho { get; set; }
        public static object RhoTotalPassCount { get; set; }
        public static object RmsEvm { get; set; }
        public static object RmsEvmTotalPassCount { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_C2kPrimaryFreqError { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_C2kSecondaryFreqError { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_IqOriginOffset { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_PeakCodeChannelWithPilot { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_PeakCodeChannelWithoutPilot { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_PeakCodeDomainErrorDbWithPilot { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_PeakCodeDomainErrorDbWithoutPilot { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_PeakCodeDomainErrorModIndex { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_PeakCodeDomainErrorModIndexWithPilot { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_PeakCodeDomainErrorModIndexWithoutPilot { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_PeakCodeDomainErrorPnWithPilot { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_PeakCodeDomainErrorPnWithoutPilot { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_RhoWithPilot { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_RhoWithoutPilot { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_VSE_IQ { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_WcdmaMaxPhaseDiff { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_WcdmaPeak { get; set; }
        public static BriroDor.MAC.ListSequencerC2KModAccResults SequencerResult_WcdmaRms { get; set; }
    }
}
