// Stand-in for the host platform's services: StateFactoryManager (BriroDor.Application).
namespace BriroDor.Application
{
    public class StateFactoryManager
    {
    }
}
