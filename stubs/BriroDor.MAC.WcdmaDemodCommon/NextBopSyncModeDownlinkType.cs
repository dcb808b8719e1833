// Stand-in for the host platform's measurement engines and signal processing: NextBopSyncModeDownlinkType (BriroDor.MAC.WcdmaDemodCommon).
namespace BriroDor.MAC.WcdmaDemodCommon
{
    public enum NextBopSyncModeDownlinkType
    {
    }
}
