// Stand-in for the host platform's services: RevDemodMacBase (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class RevDemodMacBase
    {
    }
}
