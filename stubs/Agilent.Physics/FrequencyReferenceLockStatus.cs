// Stand-in for the host platform's physics and hardware layer: FrequencyReferenceLockStatus (Agilent.Physics).
namespace Agilent.Physics
{
    public enum FrequencyReferenceLockStatus
    {
    }
}
