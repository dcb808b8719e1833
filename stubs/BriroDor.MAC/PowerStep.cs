// Stand-in for the host platform's measurement engines and signal processing: the PowerStep engine (BriroDor.MAC), with its types.
namespace BriroDor.MAC
{
    public class PowerStep
    {
        public enum MeasMethodEnum
        {
            Sync,
            AmplifiedSignalSlot,
            PvT,
        }
        public enum MeasTypeEnum
        {
            SlotPower,
            PRACHPower,
            SlotPhase,
            RelativePowerStep,
            Tx,
        }
        public enum SlotFormatEnum
        {
            None,
        }
    }
}
