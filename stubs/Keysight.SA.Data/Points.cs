// Stand-in for the host platform's data model: Points (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class Points
    {
    }
}
