// Stand-in for the host platform's services: PhysicsTypeRules (BriroDor.GPSA.Rules).
namespace BriroDor.GPSA.Rules
{
    public class PhysicsTypeRules
    {
    }
}
