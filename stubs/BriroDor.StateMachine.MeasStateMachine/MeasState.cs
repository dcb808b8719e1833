// Stand-in for the host platform's services: MeasState (BriroDor.StateMachine.MeasStateMachine).
namespace BriroDor.StateMachine.MeasStateMachine
{
    public enum MeasState
    {
        Idle,
        MEASURING,
    }
}
