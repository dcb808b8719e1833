// Stand-in for the host platform's services: TriggerParamFactory (BriroDor.Application.StateFactories).
namespace BriroDor.Application.StateFactories
{
    public class TriggerParamFactory
    {
    }
}
