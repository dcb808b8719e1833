// Stand-in for the host platform's services: StateInfo (BriroDor.Application.UserInterface).
namespace BriroDor.Application.UserInterface
{
    public class StateInfo
    {
    }
}
