// Stand-in for the host platform's data model: _viewAdapter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class _viewAdapter
    {
    }
}
