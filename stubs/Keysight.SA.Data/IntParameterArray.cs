// Stand-in for the host platform's data model: IntParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class IntParameterArray
    {
    }
}
