// Stand-in for the host platform's data model: RunToRecall (BriroDor.Types).
namespace BriroDor.Types
{
    public enum RunToRecall
    {
        Default,
    }
}
