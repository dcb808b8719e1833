// Stand-in for the host platform's measurement engines and signal processing: RBWType (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum RBWType
    {
    }
}
