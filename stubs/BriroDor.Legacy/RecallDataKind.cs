// Stand-in for the host platform's services: RecallDataKind (BriroDor.Legacy).
namespace BriroDor.Legacy
{
    public enum RecallDataKind
    {
        DataProcessingConfiguration,
        OtherState,
        State,
        StateIgnoredOnRecall,
    }
}
