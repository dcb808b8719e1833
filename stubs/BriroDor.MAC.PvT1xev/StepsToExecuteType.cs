// Stand-in for the host platform's measurement engines and signal processing: StepsToExecuteType (BriroDor.MAC.PvT1xev).
namespace BriroDor.MAC.PvT1xev
{
    public enum StepsToExecuteType
    {
        OnlyCapture,
        FindAndAcquire,
        SEARCH_SETUP,
        AcquireOnly,
    }
}
