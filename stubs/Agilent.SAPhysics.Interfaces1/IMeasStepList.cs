// Stand-in for the host platform's physics and hardware layer: IMeasStepList (Agilent.SAPhysics.Interfaces1).
namespace Agilent.SAPhysics.Interfaces1
{
    public interface IMeasStepList
    {
    }
}
