// Stand-in for the host platform's data model: IDependencyResolver (Common.DR).
namespace Common.DR
{
    public interface IDependencyResolver
    {
    }
}
