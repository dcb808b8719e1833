// Stand-in for the host platform's measurement engines and signal processing: MeasSlotType (BriroDor.MAC.EVDO).
namespace BriroDor.MAC.EVDO
{
    public enum MeasSlotType
    {
        Traffic,
        Idle,
        ACTIVE,
        IDLE,
    }
}
