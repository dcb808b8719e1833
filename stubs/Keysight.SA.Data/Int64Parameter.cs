// Stand-in for the host platform's data model: Int64Parameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class Int64Parameter
    {
    }
}
