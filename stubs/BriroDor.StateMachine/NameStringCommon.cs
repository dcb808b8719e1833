// Stand-in for the host platform's services: NameStringCommon (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class NameStringCommon
    {
    }
}
