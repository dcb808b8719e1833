// Stand-in for the host platform's physics and hardware layer: LISNType (Agilent.Physics).
namespace Agilent.Physics
{
    public enum LISNType
    {
    }
}
