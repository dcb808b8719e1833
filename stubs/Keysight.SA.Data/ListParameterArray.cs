// Stand-in for the host platform's data model: ListParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ListParameterArray
    {
    }
}
