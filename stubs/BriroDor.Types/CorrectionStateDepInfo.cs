// Stand-in for the host platform's data model: CorrectionStateDepInfo (BriroDor.Types).
namespace BriroDor.Types
{
    public class CorrectionStateDepInfo
    {
    }
}
