// Stand-in for the host platform's data model: SaveRecallValueTypes (BriroDor.Types).
namespace BriroDor.Types
{
    public enum SaveRecallValueTypes
    {
        DoNotSaveRecall,
        NeedUpdateChannel,
    }
}
