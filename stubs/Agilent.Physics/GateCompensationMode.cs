// Stand-in for the host platform's physics and hardware layer: GateCompensationMode (Agilent.Physics).
namespace Agilent.Physics
{
    public enum GateCompensationMode
    {
        Auto,
        Fast,
        Fine,
    }
}
