// Stand-in for the host platform's data model: SaveRecallItemType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum SaveRecallItemType
    {
        NotSaveRecallable,
        Calculated,
    }
}
