// Stand-in for the host platform's measurement engines and signal processing: CdpInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class CdpInterface : MeasInterfaceBase
    {
        public float[] ActiveFlagUserEntryV { get; set; }
        public int ActiveIDMode { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public float Alpha { get; set; }
        public int AnalysisMode { get; set; }
        public float ChannelAnalysisPhaseOffset { get; set; }
        public int CodeLevelForPkCDE { get; set; }
        public int DemodAnalysisCodeIndex { get; set; }
        public int DemodAnalysisCodeLevel { get; set; }
        public object DemodAnalysisIQPart { get; set; }
        public object DemodAnalysisPCGInterval { get; set; }
        public int DemodAnalysisPCGOffset { get; set; }
        public object DemodBitsPackMode { get; set; }
        public int DesiredSlotIndex { get; set; }
        public bool DisableFrequencyCompensation { get; set; }
        public bool DisablePhaseCompensation { get; set; }
        public bool DisableSlotBySlotFreqCompen { get; set; }
        public bool DoPreFrequencyEstimationFlag { get; set; }
        public int DownlinkPrimaryScramblingCodeNumber { get; set; }
        public bool EnableHSDPAFeatures { get; set; }
        public bool EnableMultiChannelTimingCompensation { get; set; }
        public bool EvmIncludingIQOffset { get; set; }
        public bool FineTimingFlag { get; set; }
        public object HSDPCCHBurst { get; set; }
        public object IorQBurst { get; set; }
        public int MaximumCodeLevel { get; set; }
        public object MeasResultsType { get; set; }
        public bool MichCodeEnable { get; set; }
        public int MichCodeIndex { get; set; }
        public int MinimumCodeLevelDownlink { get; set; }
        public int MinimumCodeLevelUplink { get; set; }
        public int ModFormatIDMode { get; set; }
        public float[] ModFormatUserEntryV { get; set; }
        public bool MultiCarrierFilter { get; set; }
        public int PichCodeIndex { get; set; }
        public object PowerBurst { get; set; }
        public int PreambleSignature { get; set; }
        public object RadioLink { get; set; }
        public int SCCPCHCodeIndex { get; set; }
        public int SCCPCHCodeLevel { get; set; }
        public float SignalChipRate { get; set; }
        public bool SkipRxFilter { get; set; }
        public bool SpectralInversion { get; set; }
        public bool SuppressSCHFlag { get; set; }
        public int SymbolBasedSyncCodeIndex { get; set; }
        public int SymbolBasedSyncCodeLevel { get; set; }
        public int SyncConfig { get; set; }
        public int SyncModeSelectionDownlink { get; set; }
        public int SyncModeSelectionUplink { get; set; }
        public string SyncSlotFormat { get; set; }
        public bool SyncWithInvertedSCH { get; set; }
        public int TDPCHDetectionMode { get; set; }
        public int TDPCHUserEntryValue { get; set; }
        public BriroDor.MAC.WcdmaDemodCommon.UplinkDpchConfigType UplinkDpchConfigType { get; set; }
        public int UplinkLongScramblingCodeNumber { get; set; }
        public bool UseMultiChannelEstimator { get; set; }
    }
}
