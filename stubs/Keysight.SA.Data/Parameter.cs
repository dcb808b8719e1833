// Stand-in for the host platform's data model: Parameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class Parameter
    {
    }
    public class Parameter<T>
    {
    }
}
