// Stand-in for the host platform's data model: ResolveTypes (BriroDor.Types).
namespace BriroDor.Types
{
    public static class ResolveTypes
    {
        public const DependencyResolveType Adjust = DependencyResolveType.Adjust;
    }
}
