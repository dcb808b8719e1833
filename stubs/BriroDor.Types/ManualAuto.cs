// Stand-in for the host platform's data model: ManualAuto (BriroDor.Types).
namespace BriroDor.Types
{
    public class ManualAuto
    {
    }
}
