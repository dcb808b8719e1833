// Stand-in for the host platform's measurement engines and signal processing: PhaseDiscConInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class PhaseDiscConInterface : MeasInterfaceBase
    {
        public float[] ActiveFlagUserEntryV { get; set; }
        public int ActiveIDMode { get; set; }
        public bool CalculateEVMWithoutHeadAndTail { get; set; }
        public int EvmLengthInChips { get; set; }
        public double MeasDelay { get; set; }
        public double MeasInterval { get; set; }
        public BriroDor.MAC.PowerStep.MeasMethodEnum MeasMethod { get; set; }
        public double MeasOffset { get; set; }
        public BriroDor.MAC.PowerStep.MeasTypeEnum MeasType { get; set; }
        public double MessageLength { get; set; }
        public double OffPowerInterval { get; set; }
        public double PCGLength { get; set; }
        public double PrachNoiseFloor { get; set; }
        public double PreambleLength { get; set; }
        public int PreambleSignature { get; set; }
        public double RRCFilterAlpha { get; set; }
        public float SignalChipRate { get; set; }
        public bool SkipRxFilter { get; set; }
        public BriroDor.MAC.PowerStep.SlotFormatEnum SlotFormat { get; set; }
        public double SlotOffset { get; set; }
        public int SyncStartSlot { get; set; }
        public bool SyncStartSlotState { get; set; }
        public int UplinkLongScramblingCodeNumber { get; set; }
    }
}
