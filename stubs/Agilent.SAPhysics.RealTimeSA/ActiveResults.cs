// Stand-in for the host platform's physics and hardware layer: ActiveResults (Agilent.SAPhysics.RealTimeSA).
namespace Agilent.SAPhysics.RealTimeSA
{
    public class ActiveResults
    {
    }
}
