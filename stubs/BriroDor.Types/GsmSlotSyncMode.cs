// Stand-in for the host platform's data model: GsmSlotSyncMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmSlotSyncMode
    {
    }
}
