// Stand-in for the host platform's data model: GsmSlotSyncMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmSlotSyncMode
    {
        NonHopAuto_16BitSync,
        ManualSlot_16BitSync,
        NonHopAuto_30BitSync,
        ManualSlot_30BitSync,
    }
}
