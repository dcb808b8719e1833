// Stand-in for the host platform's data model: ListIqInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ListIqInfo
    {
    }
}
