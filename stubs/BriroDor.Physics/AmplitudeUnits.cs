// Stand-in for the host platform's physics and hardware layer: AmplitudeUnits (BriroDor.Physics).
namespace BriroDor.Physics
{
    public enum AmplitudeUnits
    {
    }
}
