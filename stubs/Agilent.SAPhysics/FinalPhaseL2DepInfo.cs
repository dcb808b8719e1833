// Stand-in for the host platform's physics and hardware layer: FinalPhaseL2DepInfo (Agilent.SAPhysics).
namespace Agilent.SAPhysics
{
    public class FinalPhaseL2DepInfo
    {
    }
}
