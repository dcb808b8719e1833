// Stand-in for the host platform's measurement engines and signal processing: GsmPferInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class GsmPferInterface : MeasInterfaceBase
    {
        public bool AutoSync { get; set; }
        public bool BurstAlignGsmHalfBitOffsetFlag { get; set; }
        public float BurstSearchThreshold { get; set; }
        public int CarrierMode { get; set; }
        public bool DemodBitsComputeFlag { get; set; }
        public bool GsmPferDecimateState { get; set; }
        public bool IqConstellationComputeFlag { get; set; }
        public bool IqOffsetComputeFlag { get; set; }
        public object LimitFreqErrBts { get; set; }
        public object LimitFreqErrMBts { get; set; }
        public object LimitFreqErrMs { get; set; }
        public object LimitFreqErrPBts { get; set; }
        public object LimitPeakPhaseErrBts { get; set; }
        public object LimitPeakPhaseErrMs { get; set; }
        public object LimitRmsPhaseErrBts { get; set; }
        public object LimitRmsPhaseErrMs { get; set; }
        public bool LimitTestState { get; set; }
        public bool MultiCarrierTolerantFilterOnFlag { get; set; }
        public int PreTriggerPoints { get; set; }
        public int SyncMode { get; set; }
        public int TimeSlotNo { get; set; }
        public bool TimeSlotOnFlag { get; set; }
        public int TimeSlotType { get; set; }
    }
}
