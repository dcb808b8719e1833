// Stand-in for the host platform's data model: RecallCategory (BriroDor.Types).
namespace BriroDor.Types
{
    public enum RecallCategory
    {
        RECALL,
        SAVE_RECALL,
    }
}
