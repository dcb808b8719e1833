// Stand-in for the host platform's data model: Resources (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class Resources
    {
    }
}
