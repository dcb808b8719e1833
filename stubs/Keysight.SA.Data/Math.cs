// Stand-in for the host platform's data model: Math (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class Math
    {
    }
}
