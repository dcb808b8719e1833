// Stand-in for the host platform's data model: MimoSwitchPathType (BriroDor.Types).
namespace BriroDor.Types
{
    public class MimoSwitchPathType
    {
    }
}
