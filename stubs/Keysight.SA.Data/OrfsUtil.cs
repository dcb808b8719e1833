// Stand-in for the host platform's data model: OrfsUtil (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class OrfsUtil
    {
    }
}
