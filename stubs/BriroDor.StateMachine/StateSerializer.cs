// Stand-in for the host platform's services: StateSerializer (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class StateSerializer
    {
    }
}
