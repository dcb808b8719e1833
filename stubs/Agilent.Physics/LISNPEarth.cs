// Stand-in for the host platform's physics and hardware layer: LISNPEarth (Agilent.Physics).
namespace Agilent.Physics
{
    public enum LISNPEarth
    {
        NONE,
        GRO,
        FLO,
        Floating,
        Grounded,
    }
}
