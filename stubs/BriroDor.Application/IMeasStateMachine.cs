// Stand-in for the host platform's services: IMeasStateMachine (BriroDor.Application).
namespace BriroDor.Application
{
    public interface IMeasStateMachine
    {
    }
}
