// Stand-in for the host platform's physics and hardware layer: PhysicsObject (Agilent.Physics).
namespace Agilent.Physics
{
    public class PhysicsObject
    {
    }
}
