// Stand-in for the host platform's physics and hardware layer: PhysicsRequestFactory (Agilent.Physics).
namespace Agilent.Physics
{
    public class PhysicsRequestFactory
    {
    }
}
