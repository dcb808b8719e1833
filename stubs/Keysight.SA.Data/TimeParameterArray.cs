// Stand-in for the host platform's data model: TimeParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TimeParameterArray
    {
    }
}
