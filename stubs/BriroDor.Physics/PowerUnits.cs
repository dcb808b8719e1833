// Stand-in for the host platform's physics and hardware layer: PowerUnits (BriroDor.Physics).
namespace BriroDor.Physics
{
    public enum PowerUnits
    {
    }
}
