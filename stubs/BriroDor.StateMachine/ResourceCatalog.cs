// Stand-in for the host platform's services: ResourceCatalog (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class ResourceCatalog
    {
    }
}
