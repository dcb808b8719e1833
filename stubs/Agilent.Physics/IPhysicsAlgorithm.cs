// Stand-in for the host platform's physics and hardware layer: IPhysicsAlgorithm (Agilent.Physics).
namespace Agilent.Physics
{
    public interface IPhysicsAlgorithm
    {
    }
}
