// Stand-in for the host platform's data model: ListSequencerCooperationType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ListSequencerCooperationType
    {
    }
}
