// Stand-in for the host platform's services: NSState (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public enum NSState
    {
        NSNormal,
        NSOff,
        NSOn,
    }
}
