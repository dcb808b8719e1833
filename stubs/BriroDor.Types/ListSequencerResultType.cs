// Stand-in for the host platform's data model: ListSequencerResultType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ListSequencerResultType
    {
        Present,
    }
}
