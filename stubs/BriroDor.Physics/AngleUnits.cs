// Stand-in for the host platform's physics and hardware layer: AngleUnits (BriroDor.Physics).
namespace BriroDor.Physics
{
    public enum AngleUnits
    {
    }
}
