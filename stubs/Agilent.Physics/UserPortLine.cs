// Stand-in for the host platform's physics and hardware layer: UserPortLine (Agilent.Physics).
namespace Agilent.Physics
{
    public enum UserPortLine
    {
        Line,
        NONE,
        GROUND,
        L1,
        L2,
        L3,
        Line1,
        Line2,
        Line3,
        Line4,
    }
}
