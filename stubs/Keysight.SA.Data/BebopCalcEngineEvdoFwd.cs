// Stand-in for the host platform's data model: BebopCalcEngineEvdoFwd (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BebopCalcEngineEvdoFwd : global::BriroDor.MAC.BebopCalcEngine
    {
        public bool ActiveAutoMan { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public bool ActiveIDThresholdSettingMode { get; set; }
        public bool EnableMultiChannelTimingCompensation { get; set; }
        public int HalfslotFlag { get; set; }
        public global::BriroDor.MAC.EVDO.MeasSlotType MeasSlotTypeActive { get; set; }
        public bool MeasTypeLog { get; set; }
        public bool MeasTypeRel { get; set; }
        public int ModFormatIDMode { get; set; }
        public int ModFormatType { get; set; }
        public bool OverallOnOff { get; set; }
        public bool PreambleInclude { get; set; }
        public float RhoIdleSlotThreshold { get; set; }
        public int TotalAverageNumber { get; set; }
        public global::BriroDor.Types.TriggerSource TriggerSource { get; set; }
        public bool UseMultiChannelEstimator { get; set; }
    }
}
