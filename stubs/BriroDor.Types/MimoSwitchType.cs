// Stand-in for the host platform's data model: MimoSwitchType (BriroDor.Types).
namespace BriroDor.Types
{
    public class MimoSwitchType
    {
    }
}
