// Stand-in for the host platform's measurement engines and signal processing: GsmPvtCustomMaskType (BriroDor.MAC.PvT).
namespace BriroDor.MAC.PvT
{
    public enum GsmPvtCustomMaskType
    {
        Normal,
        SpecificTimeSlot,
    }
}
