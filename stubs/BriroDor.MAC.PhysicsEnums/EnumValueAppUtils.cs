// Stand-in for the host platform's measurement engines and signal processing: EnumValueAppUtils (BriroDor.MAC.PhysicsEnums).
namespace BriroDor.MAC.PhysicsEnums
{
    public class EnumValueAppUtils
    {
    }
}
