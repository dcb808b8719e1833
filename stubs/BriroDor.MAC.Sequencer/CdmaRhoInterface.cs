// Stand-in for the host platform's measurement engines and signal processing: CdmaRhoInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class CdmaRhoInterface
    {
        public int CdmaRhoActiveIDMode { get; set; }
        public float CdmaRhoActiveIDPowerThresholdInDB { get; set; }
        public float CdmaRhoAlpha { get; set; }
        public int CdmaRhoCodeLevelForPkCDE { get; set; }
        public int CdmaRhoDemodAnalysisPCGInterval { get; set; }
        public int CdmaRhoDemodAnalysisPCGOffset { get; set; }
        public object CdmaRhoDemodFlowMode { get; set; }
        public bool CdmaRhoDoPreFrequencyEstimationFlag { get; set; }
        public object CdmaRhoEvmIncludingIQOffset { get; set; }
        public object CdmaRhoLongCodeMaskMs { get; set; }
        public int CdmaRhoMaximumCodeLevel { get; set; }
        public int CdmaRhoMinimumCodeLevelDownlink { get; set; }
        public int CdmaRhoMinimumCodeLevelUplink { get; set; }
        public object CdmaRhoPeakCdeLimit { get; set; }
        public object CdmaRhoPeakEvmLimit { get; set; }
        public object CdmaRhoPhaseErrorLimit { get; set; }
        public object CdmaRhoPnOffset { get; set; }
        public string CdmaRhoRadioLink { get; set; }
        public bool CdmaRhoRc1Rc2State { get; set; }
        public object CdmaRhoRhoLimit { get; set; }
        public object CdmaRhoRmsEvmLimit { get; set; }
        public float CdmaRhoSignalChipRate { get; set; }
        public bool CdmaRhoSpectralInversion { get; set; }
        public int CdmaRhoSyncModeSelectionDownlink { get; set; }
        public object CdmaRhoTimingErrorLimit { get; set; }
        public int CdmaRhoTotalNumSlots { get; set; }
        public object CdmaRhoUseMultiChannelEstimator { get; set; }
    }
}
