// Stand-in for the host platform's data model: DependencyResolveType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DependencyResolveType
    {
    }
}
