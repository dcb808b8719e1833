// Stand-in for the host platform's physics and hardware layer: TimeUnits (BriroDor.Physics).
namespace BriroDor.Physics
{
    public enum TimeUnits
    {
    }
}
