// Stand-in for the host platform's measurement engines and signal processing: MeasTypeEnum (BriroDor.MAC.PowerStep).
namespace BriroDor.MAC.PowerStep
{
    public enum MeasTypeEnum
    {
        Tx,
        SlotPhase,
        PRACHPower,
        SlotPower,
        RelativePowerStep,
    }
}
