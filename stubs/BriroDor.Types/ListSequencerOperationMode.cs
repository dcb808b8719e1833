// Stand-in for the host platform's data model: ListSequencerOperationMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ListSequencerOperationMode
    {
        ListSequencer,
        SLOWIQ,
        AutoMeasurement,
        Analyze,
    }
}
