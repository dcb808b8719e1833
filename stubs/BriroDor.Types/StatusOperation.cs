// Stand-in for the host platform's data model: StatusOperation (BriroDor.Types).
namespace BriroDor.Types
{
    public enum StatusOperation
    {
        WaitingForTrigger,
        Measuring,
        NmrReadySum,
        Paused,
        Calibrating,
        Sweeping,
    }
}
