// Stand-in for the host platform's measurement engines and signal processing: LteTddPvtInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class LteTddPvtInterface
    {
        public object BTSOffPowerLimit { get; set; }
        public object InfoBW { get; set; }
        public object MaxRampDownTime { get; set; }
        public object MaxRampUpTime { get; set; }
        public object RampDownEndLevel { get; set; }
        public object RampDownStartLevel { get; set; }
        public object RampTimeLength { get; set; }
        public object RampUpEndLevel { get; set; }
        public object RampUpStartLevel { get; set; }
        public object SlotNum { get; set; }
        public int StartSlot { get; set; }
        public object UEOffPowerLimit { get; set; }
    }
}
