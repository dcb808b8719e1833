// Stand-in for the host platform's physics and hardware layer: GateHoldOffMode (Agilent.Physics).
namespace Agilent.Physics
{
    public class GateHoldOffMode
    {
    }
}
