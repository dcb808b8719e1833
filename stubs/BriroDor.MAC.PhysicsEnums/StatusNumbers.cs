// Stand-in for the host platform's measurement engines and signal processing: StatusNumbers (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum StatusNumbers
    {
        OptRequiredForFunc,
    }
}
