// Stand-in for the host platform's services: MeasState (BriroDor.StateMachine.MeasStateMachine), the state of a measurement's state machine.
namespace BriroDor.StateMachine.MeasStateMachine
{
    public enum MeasState
    {
        Idle,
        Setup,
        MEASURING,
        Paused,
        Measuring = MEASURING,
        DataInvalid,
    }
}
