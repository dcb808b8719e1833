// Stand-in for the host platform's physics and hardware layer: GateMethod (Agilent.Physics).
namespace Agilent.Physics
{
    public enum GateMethod
    {
    }
}
