// Stand-in for the host platform's measurement engines and signal processing: LteTddPvtInterface (BriroDor.MAC.Sequencer).
namespace BriroDor.MAC.Sequencer
{
    public class LteTddPvtInterface : MeasInterfaceBase
    {
        public double BTSOffPowerLimit { get; set; }
        public double InfoBW { get; set; }
        public double MaxRampDownTime { get; set; }
        public double MaxRampUpTime { get; set; }
        public double RampDownEndLevel { get; set; }
        public double RampDownStartLevel { get; set; }
        public double RampTimeLength { get; set; }
        public double RampUpEndLevel { get; set; }
        public double RampUpStartLevel { get; set; }
        public int SlotNum { get; set; }
        public int StartSlot { get; set; }
        public double UEOffPowerLimit { get; set; }
    }
}
