// Stand-in for the host platform's data model: ResolveTypes (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ResolveTypes
    {
        Adjust,
    }
}
