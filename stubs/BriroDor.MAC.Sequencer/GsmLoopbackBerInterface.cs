// Stand-in for the host platform's measurement engines and signal processing: GsmLoopbackBerInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class GsmLoopbackBerInterface : MeasInterfaceBase
    {
        public bool AutoSync { get; set; }
        public bool[] BitPatternID1 { get; set; }
        public bool[] BitPatternID2 { get; set; }
        public bool[] BitPatternID3 { get; set; }
        public bool[] BitPatternID4 { get; set; }
        public bool BurstAlignGsmHalfBitOffsetFlag { get; set; }
        public int CarrierMode { get; set; }
        public bool DemodBitsComputeFlag { get; set; }
        public double DiscardThreshold { get; set; }
        public bool IqConstellationComputeFlag { get; set; }
        public bool IqOffsetComputeFlag { get; set; }
        public bool MultiCarrierTolerantFilterOnFlag { get; set; }
        public int PreTriggerPoints { get; set; }
        public bool ShowDiscardBits { get; set; }
        public bool ShowMatchedPatternID { get; set; }
        public int SyncMode { get; set; }
        public int TimeSlotNo { get; set; }
        public bool TimeSlotOnFlag { get; set; }
        public int TimeSlotType { get; set; }
    }
}
