// Stand-in for the host platform's physics and hardware layer: GateType (Agilent.Physics).
namespace Agilent.Physics
{
    public enum GateType
    {
        auto,
        mask,
        Off,
        On,
    }
}
