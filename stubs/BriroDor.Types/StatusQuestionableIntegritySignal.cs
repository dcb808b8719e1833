// Stand-in for the host platform's data model: StatusQuestionableIntegritySignal (BriroDor.Types).
namespace BriroDor.Types
{
    public class StatusQuestionableIntegritySignal
    {
    }
}
