// Stand-in for the host platform's measurement engines and signal processing: MeasMethodEnum (BriroDor.MAC.PowerStep).
namespace BriroDor.MAC.PowerStep
{
    public enum MeasMethodEnum
    {
        PvT,
        Sync,
        AmplifiedSignalSlot,
    }
}
