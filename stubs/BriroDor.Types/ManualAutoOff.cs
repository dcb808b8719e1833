// Stand-in for the host platform's data model: ManualAutoOff (BriroDor.Types).
namespace BriroDor.Types
{
    public class ManualAutoOff
    {
    }
}
