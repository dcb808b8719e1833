// Stand-in for the host platform's data model: StatusQuestionableIntegrity (BriroDor.Types).
namespace BriroDor.Types
{
    public class StatusQuestionableIntegrity
    {
    }
}
