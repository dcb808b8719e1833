// Stand-in for the host platform's physics and hardware layer: MathOps (Agilent.SAPhysics).
namespace Agilent.SAPhysics
{
    public class MathOps
    {
    }
}
