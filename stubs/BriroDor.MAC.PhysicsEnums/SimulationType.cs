// Stand-in for the host platform's measurement engines and signal processing: SimulationType (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum SimulationType
    {
    }
}
