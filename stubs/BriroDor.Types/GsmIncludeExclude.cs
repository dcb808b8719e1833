// Stand-in for the host platform's data model: GsmIncludeExclude (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmIncludeExclude
    {
        Include,
        Exclude,
    }
}
