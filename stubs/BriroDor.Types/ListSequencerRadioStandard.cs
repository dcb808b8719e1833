// Stand-in for the host platform's data model: ListSequencerRadioStandard (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ListSequencerRadioStandard
    {
    }
}
