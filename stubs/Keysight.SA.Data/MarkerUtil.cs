// Stand-in for the host platform's data model: MarkerUtil (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MarkerUtil
    {
    }
}
