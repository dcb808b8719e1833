// Stand-in for the host platform's measurement engines and signal processing: NextBopSyncModeUplinkType (BriroDor.MAC.WcdmaDemodCommon).
namespace BriroDor.MAC.WcdmaDemodCommon
{
    public enum NextBopSyncModeUplinkType
    {
        SYNC_CPCCH,
        SYNC_DPCCH,
        SYNC_SSRCH_MESSAGE,
        AUTO_SLOT_FORMAT,
        DPCCH,
        PRACH_MESSAGE,
        Auto,
        PilotFixedSlot,
        PrachMessage,
        EdpcchFixedSlot,
        PrachPreamble,
        NEXT_BOP_SYNC_MODE_UL_UE_AUTO,
        NEXT_BOP_SYNC_MODE_UL_NORMAL_DPCCH,
        NEXT_BOP_SYNC_MODE_UL_MESSAGE_PART,
    }
}
