// Stand-in for the host platform's data model: ListSweepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ListSweepInfo
    {
    }
}
