// Stand-in for the host platform's data model: DependencyResolver (Common.DR).
namespace Common.DR
{
    public class DependencyResolver
    {
    }
}
