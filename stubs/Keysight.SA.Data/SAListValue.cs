// Stand-in for the host platform's data model: SAListValue (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SAListValue
    {
    }
    public class SAListValue<T>
    {
    }
}
