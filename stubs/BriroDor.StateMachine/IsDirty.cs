// Stand-in for the host platform's services: IsDirty (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class IsDirty
    {
    }
}
