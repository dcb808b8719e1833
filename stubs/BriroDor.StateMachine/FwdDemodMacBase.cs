// Stand-in for the host platform's services: FwdDemodMacBase (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class FwdDemodMacBase
    {
    }
}
