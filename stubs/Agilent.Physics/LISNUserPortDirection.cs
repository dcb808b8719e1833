// Stand-in for the host platform's physics and hardware layer: LISNUserPortDirection (Agilent.Physics).
namespace Agilent.Physics
{
    public class LISNUserPortDirection
    {
    }
}
