// Stand-in for the host platform's physics and hardware layer: GateSlope (Agilent.Physics).
namespace Agilent.Physics
{
    public class GateSlope
    {
    }
}
