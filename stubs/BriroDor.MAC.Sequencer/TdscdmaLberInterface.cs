// Stand-in for the host platform's measurement engines and signal processing: TdscdmaLberInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class TdscdmaLberInterface : MeasInterfaceBase
    {
        public int ActiveIDMode { get; set; }
        public float ActiveIDPowerThreshold { get; set; }
        public int ActiveIDThresholdSettingMode { get; set; }
        public float ActiveSlotThresholdIndB { get; set; }
        public int[] ActiveStatusV { get; set; }
        public float Alpha { get; set; }
        public int AnalysisSubFrame { get; set; }
        public float CarrierFreqOffset { get; set; }
        public bool CarrierFreqShiftFlag { get; set; }
        public int CodeChannel { get; set; }
        public int DemodAnalysisCodeIndex { get; set; }
        public int DemodAnalysisCodeLevel { get; set; }
        public bool DisableFilterDelayTruncation { get; set; }
        public bool Enable8PSKFeatures { get; set; }
        public bool EnableHSDPAFeatures { get; set; }
        public float FrameTriggerDelayInSeconds { get; set; }
        public bool FrameTriggerOn { get; set; }
        public int FrequencyReference { get; set; }
        public bool MBDFlag { get; set; }
        public int MidambleShiftMode { get; set; }
        public int MidambleShiftPowerMode { get; set; }
        public int[] MidambleShiftsCodeChannelEntryV { get; set; }
        public int[] MidambleShiftsUserEntryV { get; set; }
        public int ModFormatIDMode { get; set; }
        public int[] ModFormatUserEntryV { get; set; }
        public bool NoPilot { get; set; }
        public bool Normalize { get; set; }
        public float[] PhaseRotateCodeChannelEntryV { get; set; }
        public bool PhaseRotateEstimateFlag { get; set; }
        public string RadioLink { get; set; }
        public bool[] ReferenceDTCHBitsPattern { get; set; }
        public float SamplingFrequencyLocal { get; set; }
        public bool ShowTFCIAndCRCFlag { get; set; }
        public float SignalChipRate { get; set; }
        public bool SpectralInversion { get; set; }
        public int SpreadCodeLen { get; set; }
        public bool TDSCDMAMultiCarrierFilterOn { get; set; }
        public int TFCIWord { get; set; }
        public int TdscdmaBaseMidAmbleID { get; set; }
        public int TdscdmaDLPilotID { get; set; }
        public int TdscdmaMaxUserNum { get; set; }
        public int TdscdmaMaxUserNum0 { get; set; }
        public int TdscdmaMaxUserNum1 { get; set; }
        public int TdscdmaMaxUserNum2 { get; set; }
        public int TdscdmaMaxUserNum3 { get; set; }
        public int TdscdmaMaxUserNum4 { get; set; }
        public int TdscdmaMaxUserNum5 { get; set; }
        public int TdscdmaMaxUserNum6 { get; set; }
        public bool TdscdmaMidAmbleDerivationDirection { get; set; }
        public int TdscdmaRelativeTimingReference { get; set; }
        public int TdscdmaSOADLPilotID { get; set; }
        public int TdscdmaScrambleCodeID { get; set; }
        public string TdscdmaSlotUnderTest { get; set; }
        public int TdscdmaSubFrameBoundaryStart { get; set; }
        public int TdscdmaSubFrameOffset { get; set; }
        public int TdscdmaSubFrameUnderTest { get; set; }
        public int TdscdmaULPilotID { get; set; }
        public int UpDnSwitchPoint { get; set; }
        public bool UseMultiChannelEstimator { get; set; }
        public int berAnalysisCodeIndex0 { get; set; }
        public int berAnalysisCodeIndex1 { get; set; }
        public int berAnalysisCodeLevel { get; set; }
        public string mediator { get; set; }
        public bool singleCodeRMC { get; set; }
        public bool tdscdmaAutoDetectionTFCI { get; set; }
    }
}
