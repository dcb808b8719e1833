// Stand-in for the host platform's measurement engines and signal processing: EvdoRhoInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class EvdoRhoInterface
    {
        public object EvdoTRhoACKChanGain { get; set; }
        public bool EvdoTRhoActiveAutoMan { get; set; }
        public object EvdoTRhoActiveCDPTolerance { get; set; }
        public float[] EvdoTRhoActiveFlagUserEntryV { get; set; }
        public int EvdoTRhoActiveIDMode { get; set; }
        public float EvdoTRhoActiveIDPowerThresholdInDB { get; set; }
        public float EvdoTRhoAlpha { get; set; }
        public int EvdoTRhoAnalysisMode { get; set; }
        public object EvdoTRhoAuxPilotGain { get; set; }
        public BriroDor.MAC.AvgSlotTypeEnum EvdoTRhoAvgSlot { get; set; }
        public object EvdoTRhoCDPowerLimit { get; set; }
        public int EvdoTRhoCodeLevelForPkCDE { get; set; }
        public object EvdoTRhoDRCChanGain { get; set; }
        public object EvdoTRhoDSCChanGain { get; set; }
        public object EvdoTRhoDataChanGain { get; set; }
        public object EvdoTRhoDesiredSlotIndex { get; set; }
        public object EvdoTRhoDispCodeType { get; set; }
        public bool EvdoTRhoDoPreFrequencyEstimationFlag { get; set; }
        public bool[] EvdoTRhoEVDOUpLongCodeMaskBV { get; set; }
        public int EvdoTRhoEVDOUpSubtype { get; set; }
        public bool EvdoTRhoEnableMultiChannelTimingCompensation { get; set; }
        public bool EvdoTRhoEvmIncludingIQOffset { get; set; }
        public object EvdoTRhoFreqErrorLimit { get; set; }
        public bool EvdoTRhoIQCombined { get; set; }
        public int EvdoTRhoMaximumCodeLevel { get; set; }
        public float EvdoTRhoMeasOffset { get; set; }
        public int EvdoTRhoMinimumCodeLevel { get; set; }
        public int EvdoTRhoModFormatIDMode { get; set; }
        public float[] EvdoTRhoModFormatUserEntryV { get; set; }
        public object EvdoTRhoPeakCdeLimit { get; set; }
        public object EvdoTRhoPeakEvmLimit { get; set; }
        public object EvdoTRhoPilotOffsetLimit { get; set; }
        public object EvdoTRhoRRIChanGain { get; set; }
        public object EvdoTRhoRRIPltPwrTolerance { get; set; }
        public object EvdoTRhoRhoLimit { get; set; }
        public object EvdoTRhoRmsEvmLimit { get; set; }
        public float EvdoTRhoSignalChipRate { get; set; }
        public bool EvdoTRhoSpectralInversion { get; set; }
        public int EvdoTRhoSyncConfig { get; set; }
        public int EvdoTRhoSyncModeSelection { get; set; }
        public object EvdoTRhoT2PTotal { get; set; }
        public float EvdoTRhoTimingEstimationNumChipsScalingFactor { get; set; }
        public int EvdoTRhoTotalNumSlots { get; set; }
        public bool EvdoTRhoUseMultiChannelEstimator { get; set; }
    }
}
