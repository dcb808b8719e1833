// Stand-in for the host platform's measurement engines and signal processing: CdmaRhoInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class CdmaRhoInterface : MeasInterfaceBase
    {
        public int CdmaRhoActiveIDMode { get; set; }
        public float CdmaRhoActiveIDPowerThresholdInDB { get; set; }
        public float CdmaRhoAlpha { get; set; }
        public int CdmaRhoCodeLevelForPkCDE { get; set; }
        public int CdmaRhoDemodAnalysisPCGInterval { get; set; }
        public int CdmaRhoDemodAnalysisPCGOffset { get; set; }
        public object CdmaRhoDemodFlowMode { get; set; }
        public bool CdmaRhoDoPreFrequencyEstimationFlag { get; set; }
        public bool CdmaRhoEvmIncludingIQOffset { get; set; }
        public double CdmaRhoLongCodeMaskMs { get; set; }
        public int CdmaRhoMaximumCodeLevel { get; set; }
        public int CdmaRhoMinimumCodeLevelDownlink { get; set; }
        public int CdmaRhoMinimumCodeLevelUplink { get; set; }
        public double CdmaRhoPeakCdeLimit { get; set; }
        public double CdmaRhoPeakEvmLimit { get; set; }
        public double CdmaRhoPhaseErrorLimit { get; set; }
        public double CdmaRhoPnOffset { get; set; }
        public string CdmaRhoRadioLink { get; set; }
        public bool CdmaRhoRc1Rc2State { get; set; }
        public double CdmaRhoRhoLimit { get; set; }
        public double CdmaRhoRmsEvmLimit { get; set; }
        public float CdmaRhoSignalChipRate { get; set; }
        public bool CdmaRhoSpectralInversion { get; set; }
        public int CdmaRhoSyncModeSelectionDownlink { get; set; }
        public double CdmaRhoTimingErrorLimit { get; set; }
        public int CdmaRhoTotalNumSlots { get; set; }
        public bool CdmaRhoUseMultiChannelEstimator { get; set; }
    }
}
