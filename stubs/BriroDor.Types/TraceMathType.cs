// Stand-in for the host platform's data model: TraceMathType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum TraceMathType
    {
        Normal,
    }
}
