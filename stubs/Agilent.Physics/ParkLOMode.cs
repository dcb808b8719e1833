// Stand-in for the host platform's physics and hardware layer: ParkLOMode (Agilent.Physics).
namespace Agilent.Physics
{
    public enum ParkLOMode
    {
        Off,
        Default,
        User,
        Auto,
    }
}
