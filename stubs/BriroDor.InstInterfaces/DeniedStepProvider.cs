// Stand-in for the host platform's data model: DeniedStepProvider (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class DeniedStepProvider
    {
    }
}
