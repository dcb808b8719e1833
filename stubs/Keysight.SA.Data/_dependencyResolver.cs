// Stand-in for the host platform's data model: _dependencyResolver (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class _dependencyResolver
    {
    }
}
