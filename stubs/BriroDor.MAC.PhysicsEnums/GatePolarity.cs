// Stand-in for the host platform's measurement engines and signal processing: GatePolarity (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum GatePolarity
    {
        Positive,
        Negative,
        NegativeEdge,
        PostiveEdge,
        NEGATIVE,
        POSITIVE,
        Negitive,
        negative,
        positive,
    }
}
