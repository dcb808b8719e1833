// Stand-in for the host platform's data model: AbsRelAndOrType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AbsRelAndOrType
    {
        Abs,
        AND,
        OR,
        MAX,
        MIN,
        Relative,
        And,
        Rel,
        Or,
        Absolute,
    }
}
