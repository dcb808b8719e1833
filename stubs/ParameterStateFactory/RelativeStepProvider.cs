// Stand-in for the host platform's services: RelativeStepProvider (ParameterStateFactory).
namespace ParameterStateFactory
{
    public class RelativeStepProvider
    {
    }
}
