// Stand-in for the host platform's data model: IDependencyResolver (Common.DR).
namespace Common.DR
{
    public interface IDependencyResolver
    {
        DependencyInfo Instigator { get; }
        bool IsDeferResolve { get; }
        BriroDor.Types.DependencyResolveType ResolveType { get; }
        void Add(DependencyInfo info);
        void DeferResolve();
        DependencyInfo GetDependencyInfo(string name);
        void Resolve();
    }
}
