// Stand-in for the host platform's data model: ListSequencerAutoRfLevelRules (BriroDor.Types).
namespace BriroDor.Types
{
    public class ListSequencerAutoRfLevelRules
    {
    }
}
