// Stand-in for the host platform's data model: MsrSemConstants (BriroDor.Types).
namespace BriroDor.Types
{
    public class MsrSemConstants
    {
    }
}
