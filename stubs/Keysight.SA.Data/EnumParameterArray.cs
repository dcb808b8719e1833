// Stand-in for the host platform's data model: EnumParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class EnumParameterArray
    {
    }
    public class EnumParameterArray<T>
    {
    }
}
