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
        public double LimitFreqErrBts { get; set; }
        public double LimitFreqErrMBts { get; set; }
        public double LimitFreqErrMs { get; set; }
        public double LimitFreqErrPBts { get; set; }
        public double LimitPeakPhaseErrBts { get; set; }
        public double LimitPeakPhaseErrMs { get; set; }
        public double LimitRmsPhaseErrBts { get; set; }
        public double LimitRmsPhaseErrMs { get; set; }
        public bool LimitTestState { get; set; }
        public bool MultiCarrierTolerantFilterOnFlag { get; set; }
        public int PreTriggerPoints { get; set; }
        public int SyncMode { get; set; }
        public int TimeSlotNo { get; set; }
        public bool TimeSlotOnFlag { get; set; }
        public int TimeSlotType { get; set; }
    }
}
