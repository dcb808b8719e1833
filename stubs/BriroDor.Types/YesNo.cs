// Stand-in for the host platform's data model: YesNo (BriroDor.Types).
namespace BriroDor.Types
{
    public enum YesNo
    {
        Yes,
        No,
    }
}
