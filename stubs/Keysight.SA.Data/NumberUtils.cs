// Stand-in for the host platform's data model: NumberUtils (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class NumberUtils
    {
    }
}
