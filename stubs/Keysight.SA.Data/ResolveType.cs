// Stand-in for the host platform's data model: ResolveType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ResolveType
    {
    }
}
