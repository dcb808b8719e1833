// Stand-in for the host platform's measurement engines and signal processing: EvdoRhoInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class EvdoRhoInterface : MeasInterfaceBase
    {
        public double EvdoTRhoACKChanGain { get; set; }
        public bool EvdoTRhoActiveAutoMan { get; set; }
        public double EvdoTRhoActiveCDPTolerance { get; set; }
        public float[] EvdoTRhoActiveFlagUserEntryV { get; set; }
        public int EvdoTRhoActiveIDMode { get; set; }
        public float EvdoTRhoActiveIDPowerThresholdInDB { get; set; }
        public float EvdoTRhoAlpha { get; set; }
        public int EvdoTRhoAnalysisMode { get; set; }
        public double EvdoTRhoAuxPilotGain { get; set; }
        public BriroDor.MAC.AvgSlotTypeEnum EvdoTRhoAvgSlot { get; set; }
        public double EvdoTRhoCDPowerLimit { get; set; }
        public int EvdoTRhoCodeLevelForPkCDE { get; set; }
        public double EvdoTRhoDRCChanGain { get; set; }
        public double EvdoTRhoDSCChanGain { get; set; }
        public double EvdoTRhoDataChanGain { get; set; }
        public int EvdoTRhoDesiredSlotIndex { get; set; }
        public BriroDor.MAC.EVDO.CodeOrder EvdoTRhoDispCodeType { get; set; }
        public bool EvdoTRhoDoPreFrequencyEstimationFlag { get; set; }
        public bool[] EvdoTRhoEVDOUpLongCodeMaskBV { get; set; }
        public int EvdoTRhoEVDOUpSubtype { get; set; }
        public bool EvdoTRhoEnableMultiChannelTimingCompensation { get; set; }
        public bool EvdoTRhoEvmIncludingIQOffset { get; set; }
        public double EvdoTRhoFreqErrorLimit { get; set; }
        public bool EvdoTRhoIQCombined { get; set; }
        public int EvdoTRhoMaximumCodeLevel { get; set; }
        public float EvdoTRhoMeasOffset { get; set; }
        public int EvdoTRhoMinimumCodeLevel { get; set; }
        public int EvdoTRhoModFormatIDMode { get; set; }
        public float[] EvdoTRhoModFormatUserEntryV { get; set; }
        public double EvdoTRhoPeakCdeLimit { get; set; }
        public double EvdoTRhoPeakEvmLimit { get; set; }
        public double EvdoTRhoPilotOffsetLimit { get; set; }
        public double EvdoTRhoRRIChanGain { get; set; }
        public double EvdoTRhoRRIPltPwrTolerance { get; set; }
        public double EvdoTRhoRhoLimit { get; set; }
        public double EvdoTRhoRmsEvmLimit { get; set; }
        public float EvdoTRhoSignalChipRate { get; set; }
        public bool EvdoTRhoSpectralInversion { get; set; }
        public int EvdoTRhoSyncConfig { get; set; }
        public int EvdoTRhoSyncModeSelection { get; set; }
        public double EvdoTRhoT2PTotal { get; set; }
        public float EvdoTRhoTimingEstimationNumChipsScalingFactor { get; set; }
        public int EvdoTRhoTotalNumSlots { get; set; }
        public bool EvdoTRhoUseMultiChannelEstimator { get; set; }
    }
}
