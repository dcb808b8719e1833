// Stand-in for the host platform's physics and hardware layer: HarmonicDepInfo (Agilent.SAPhysics).
namespace Agilent.SAPhysics
{
    public class HarmonicDepInfo : global::Common.DR.DependencyInfo
    {
    }
}
