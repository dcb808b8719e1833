// Stand-in for the host platform's data model: LteStandards (BriroDor.Types).
namespace BriroDor.Types
{
    public class LteStandards
    {
    }
}
