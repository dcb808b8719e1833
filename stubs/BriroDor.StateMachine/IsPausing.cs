// Stand-in for the host platform's services: IsPausing (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class IsPausing
    {
    }
}
