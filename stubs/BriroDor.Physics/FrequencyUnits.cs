// Stand-in for the host platform's physics and hardware layer: FrequencyUnits (BriroDor.Physics).
namespace BriroDor.Physics
{
    public enum FrequencyUnits
    {
    }
}
