// Stand-in for the host platform's measurement engines and signal processing: TunedRange (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public enum TunedRange
    {
        Range1,
        Range2,
        Range3,
    }
}
