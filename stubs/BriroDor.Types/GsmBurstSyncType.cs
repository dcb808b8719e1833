// Stand-in for the host platform's data model: GsmBurstSyncType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmBurstSyncType
    {
    }
}
