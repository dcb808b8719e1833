// Stand-in for the host platform's measurement engines and signal processing: NextBopSyncModeUplinkType (BriroDor.MAC.WcdmaDemodCommon).
namespace BriroDor.MAC.WcdmaDemodCommon
{
    public enum NextBopSyncModeUplinkType
    {
        DPCCH,
        PRACH_MESSAGE,
        AUTO_SLOT_FORMAT,
        NEXT_BOP_SYNC_MODE_UL_NORMAL_DPCCH,
        NEXT_BOP_SYNC_MODE_UL_MESSAGE_PART,
        NEXT_BOP_SYNC_MODE_UL_UE_AUTO,
        SYNC_DPCCH,
        SYNC_SSRCH_MESSAGE,
        SYNC_CPCCH,
        PilotFixedSlot,
        PrachPreamble,
        EdpcchFixedSlot,
        PrachMessage,
        Auto,
    }
}
