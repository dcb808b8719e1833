// Stand-in for the host platform's services: HelpFileMap (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class HelpFileMap
    {
    }
}
