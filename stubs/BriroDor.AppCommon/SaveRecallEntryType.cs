// Stand-in for the host platform's services: SaveRecallEntryType (BriroDor.AppCommon).
namespace BriroDor.AppCommon
{
    public enum SaveRecallEntryType
    {
        Array,
        ClassType,
        None,
    }
}
