// Stand-in for the host platform's measurement engines and signal processing: WcdmaRhoInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class WcdmaRhoInterface : MeasInterfaceBase
    {
        public float[] WcdmaRhoActiveFlagUserEntryV { get; set; }
        public int WcdmaRhoActiveIDMode { get; set; }
        public float WcdmaRhoActiveIDPowerThresholdInDB { get; set; }
        public float WcdmaRhoAlpha { get; set; }
        public int WcdmaRhoAnalysisMode { get; set; }
        public bool WcdmaRhoCalculateEVMWithoutHeadAndTail { get; set; }
        public int WcdmaRhoCodeLevelForPkCDE { get; set; }
        public double WcdmaRhoCpichReference { get; set; }
        public double WcdmaRhoCpichTolerance { get; set; }
        public int WcdmaRhoDemodAnalysisPCGInterval { get; set; }
        public int WcdmaRhoDemodAnalysisPCGOffset { get; set; }
        public int WcdmaRhoDesiredSlotIndex { get; set; }
        public bool WcdmaRhoDisableSlotBySlotFreqCompen { get; set; }
        public bool WcdmaRhoDoPreFrequencyEstimationFlag { get; set; }
        public int WcdmaRhoDownlinkPrimaryScramblingCodeNumber { get; set; }
        public bool WcdmaRhoEnableHSDPAFeatures { get; set; }
        public bool WcdmaRhoEnableMultiChannelTimingCompensation { get; set; }
        public bool WcdmaRhoEvmIncludingIQOffset { get; set; }
        public bool WcdmaRhoFineTimingFlag { get; set; }
        public double WcdmaRhoFreqErrorLimit { get; set; }
        public int WcdmaRhoHSDPCCHBurst { get; set; }
        public int WcdmaRhoIorQBurst { get; set; }
        public int WcdmaRhoMaximumCodeLevel { get; set; }
        public int WcdmaRhoMinimumCodeLevelDownlink { get; set; }
        public int WcdmaRhoMinimumCodeLevelUplink { get; set; }
        public int WcdmaRhoModFormatIDMode { get; set; }
        public float[] WcdmaRhoModFormatUserEntryV { get; set; }
        public bool WcdmaRhoMultiCarrierFilter { get; set; }
        public double WcdmaRhoPeakCdeLimit { get; set; }
        public double WcdmaRhoPeakEvmLimit { get; set; }
        public int WcdmaRhoPowerBurst { get; set; }
        public int WcdmaRhoPreambleSignature { get; set; }
        public string WcdmaRhoRadioLink { get; set; }
        public double WcdmaRhoRhoLimit { get; set; }
        public double WcdmaRhoRmsEvmLimit { get; set; }
        public bool WcdmaRhoRunSCHProjection { get; set; }
        public int WcdmaRhoSCCPCHCodeIndex { get; set; }
        public int WcdmaRhoSCCPCHCodeLevel { get; set; }
        public float WcdmaRhoSignalChipRate { get; set; }
        public bool WcdmaRhoSkipRxFilter { get; set; }
        public bool WcdmaRhoSpectralInversion { get; set; }
        public bool WcdmaRhoSttdMode { get; set; }
        public bool WcdmaRhoSuppressSCHFlag { get; set; }
        public int WcdmaRhoSymbolBasedSyncCodeIndex { get; set; }
        public int WcdmaRhoSymbolBasedSyncCodeLevel { get; set; }
        public int WcdmaRhoSyncConfig { get; set; }
        public int WcdmaRhoSyncModeSelectionDownlink { get; set; }
        public int WcdmaRhoSyncModeSelectionUplink { get; set; }
        public string WcdmaRhoSyncSlotFormat { get; set; }
        public bool WcdmaRhoSyncWithInvertedSCH { get; set; }
        public int WcdmaRhoUplinkLongScramblingCodeNumber { get; set; }
        public bool WcdmaRhoUseMultiChannelEstimator { get; set; }
    }
}
