// Stand-in for the host platform's data model: ListSequencerTriggerInput (BriroDor.Types).
namespace BriroDor.Types
{
    public class ListSequencerTriggerInput
    {
    }
}
