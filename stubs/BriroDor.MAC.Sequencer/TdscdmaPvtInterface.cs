// Stand-in for the host platform's measurement engines and signal processing: TdscdmaPvtInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class TdscdmaPvtInterface : MeasInterfaceBase
    {
        public int ActiveIDMode { get; set; }
        public float ActiveIDPowerThreshold { get; set; }
        public int ActiveIDThresholdSettingMode { get; set; }
        public float ActiveSlotThresholdIndB { get; set; }
        public int[] ActiveStatusV { get; set; }
        public float Alpha { get; set; }
        public object AverageType { get; set; }
        public bool BebopDemod { get; set; }
        public double[] CustomLowMaskAbs { get; set; }
        public int CustomLowMaskPoints { get; set; }
        public double[] CustomLowMaskRel { get; set; }
        public double[] CustomLowMaskTime { get; set; }
        public double[] CustomUpMaskAbs { get; set; }
        public int CustomUpMaskPoints { get; set; }
        public double[] CustomUpMaskRel { get; set; }
        public double[] CustomUpMaskTime { get; set; }
        public bool Decimation { get; set; }
        public bool Enable8PSKFeatures { get; set; }
        public bool EnableHSDPAFeatures { get; set; }
        public double[] ExpectSlotStartTime { get; set; }
        public double[] ExpectSlotWidthTime { get; set; }
        public bool LimitTestOnOff { get; set; }
        public bool MBDFlag { get; set; }
        public object MaskSelection { get; set; }
        public int MidambleShiftMode { get; set; }
        public int MidambleShiftPowerMode { get; set; }
        public int[] MidambleShiftsCodeChannelEntryV { get; set; }
        public int[] MidambleShiftsUserEntryV { get; set; }
        public int ModFormatIDMode { get; set; }
        public int[] ModFormatUserEntryV { get; set; }
        public bool MomentumCriterion { get; set; }
        public bool NoPilot { get; set; }
        public double NoiseFloor { get; set; }
        public float[] PhaseRotateCodeChannelEntryV { get; set; }
        public bool PhaseRotateEstimateFlag { get; set; }
        public int PointsInResultTrace { get; set; }
        public bool RrcFilterIsUsed { get; set; }
        public int SlotNum { get; set; }
        public bool SpectralInversion { get; set; }
        public int StartSlot { get; set; }
        public bool TDSCDMAMultiCarrierFilterOn { get; set; }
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
        public int TdscdmaRelativeTimingReference { get; set; }
        public int TdscdmaSOADLPilotID { get; set; }
        public int TdscdmaScrambleCodeID { get; set; }
        public string TdscdmaSlotUnderTest { get; set; }
        public int TdscdmaULPilotID { get; set; }
        public int UpDnSwitchPoint { get; set; }
    }
}
