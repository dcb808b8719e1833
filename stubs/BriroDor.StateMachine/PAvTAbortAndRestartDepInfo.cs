// Stand-in for the host platform's services: PAvTAbortAndRestartDepInfo (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class PAvTAbortAndRestartDepInfo
    {
    }
}
