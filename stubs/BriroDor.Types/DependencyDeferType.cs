// Stand-in for the host platform's data model: DependencyDeferType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DependencyDeferType
    {
        All,
        DuringApply,
    }
}
