// Stand-in for the host platform's data model: YesNoType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum YesNoType
    {
        No,
        Yes,
        YES,
    }
}
