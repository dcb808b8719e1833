// Stand-in for the host platform's data model: Table (BriroDor.Types).
namespace BriroDor.Types
{
    public enum Table
    {
        None,
        All,
    }
}
