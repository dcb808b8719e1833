// Stand-in for the host platform's data model: OffsetGroup (BriroDor.Types).
namespace BriroDor.Types
{
    public enum OffsetGroup
    {
        Outer,
        Inner,
        Offset,
    }
}
