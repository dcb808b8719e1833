// Stand-in for the host platform's services: PhysicsUtil (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class PhysicsUtil
    {
    }
}
