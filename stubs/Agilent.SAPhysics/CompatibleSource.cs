// Stand-in for the host platform's physics and hardware layer: CompatibleSource (Agilent.SAPhysics).
namespace Agilent.SAPhysics
{
    public class CompatibleSource
    {
    }
}
