// Stand-in for the host platform's data model: FmtMaskTrigCriteria (BriroDor.Types).
namespace BriroDor.Types
{
    public class FmtMaskTrigCriteria
    {
    }
}
