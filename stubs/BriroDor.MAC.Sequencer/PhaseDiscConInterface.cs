// Stand-in for the host platform's measurement engines and signal processing: PhaseDiscConInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class PhaseDiscConInterface
    {
        public float[] ActiveFlagUserEntryV { get; set; }
        public int ActiveIDMode { get; set; }
        public bool CalculateEVMWithoutHeadAndTail { get; set; }
        public int EvmLengthInChips { get; set; }
        public object MeasDelay { get; set; }
        public object MeasInterval { get; set; }
        public BriroDor.MAC.PowerStep.MeasMethodEnum MeasMethod { get; set; }
        public object MeasOffset { get; set; }
        public BriroDor.MAC.PowerStep.MeasTypeEnum MeasType { get; set; }
        public object MessageLength { get; set; }
        public object OffPowerInterval { get; set; }
        public object PCGLength { get; set; }
        public object PrachNoiseFloor { get; set; }
        public object PreambleLength { get; set; }
        public int PreambleSignature { get; set; }
        public object RRCFilterAlpha { get; set; }
        public float SignalChipRate { get; set; }
        public object SkipRxFilter { get; set; }
        public BriroDor.MAC.PowerStep.SlotFormatEnum SlotFormat { get; set; }
        public object SlotOffset { get; set; }
        public object SyncStartSlot { get; set; }
        public object SyncStartSlotState { get; set; }
        public object UplinkLongScramblingCodeNumber { get; set; }
    }
}
