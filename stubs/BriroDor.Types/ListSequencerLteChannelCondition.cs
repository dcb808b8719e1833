// Stand-in for the host platform's data model: ListSequencerLteChannelCondition (BriroDor.Types).
namespace BriroDor.Types
{
    public class ListSequencerLteChannelCondition
    {
    }
}
