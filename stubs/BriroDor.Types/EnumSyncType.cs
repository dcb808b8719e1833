// Stand-in for the host platform's data model: EnumSyncType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum EnumSyncType
    {
        Midamble,
        Trigger,
    }
}
