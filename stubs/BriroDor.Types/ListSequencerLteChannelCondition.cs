// Stand-in for the host platform's data model: ListSequencerLteChannelCondition (BriroDor.Types), the list sequencer's
// LTE channel condition, numbered as the flexible capture's setting (LteChannelCondition) that is cast to it.
namespace BriroDor.Types
{
    public enum ListSequencerLteChannelCondition
    {
        Normal = 1,
        Extreme = 2,
    }
}
