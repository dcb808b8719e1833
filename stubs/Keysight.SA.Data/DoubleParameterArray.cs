// Stand-in for the host platform's data model: DoubleParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class DoubleParameterArray
    {
    }
}
