// Stand-in for the host platform's services: StateFactoryBase (BriroDor.Application).
namespace BriroDor.Application
{
    public class StateFactoryBase
    {
    }
}
