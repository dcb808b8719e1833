// Stand-in for the host platform's data model: Hook (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class Hook
    {
    }
}
