// Stand-in for the host platform's physics and hardware layer: SaveType (Agilent.Physics).
namespace Agilent.Physics
{
    public enum SaveType
    {
        DiscAndMeasDepState,
        None,
    }
}
