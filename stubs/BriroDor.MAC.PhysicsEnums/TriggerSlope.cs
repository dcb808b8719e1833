// Stand-in for the host platform's measurement engines and signal processing: TriggerSlope (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum TriggerSlope
    {
        Falling,
        Rising,
        Negative,
        Positive,
    }
}
