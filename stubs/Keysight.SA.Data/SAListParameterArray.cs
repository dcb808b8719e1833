// Stand-in for the host platform's data model: SAListParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SAListParameterArray<T>
    {
    }
}
