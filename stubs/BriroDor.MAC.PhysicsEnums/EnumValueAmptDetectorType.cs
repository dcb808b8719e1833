// Stand-in for the host platform's measurement engines and signal processing: EnumValueAmptDetectorType (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public class EnumValueAmptDetectorType
    {
    }
}
