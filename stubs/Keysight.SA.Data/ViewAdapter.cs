// Stand-in for the host platform's data model: ViewAdapter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ViewAdapter
    {
    }
}
