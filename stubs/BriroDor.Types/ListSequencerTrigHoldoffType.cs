// Stand-in for the host platform's data model: ListSequencerTrigHoldoffType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ListSequencerTrigHoldoffType
    {
        SQT,
        FST,
        Auto,
        Manual,
    }
}
