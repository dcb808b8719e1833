// Stand-in for the host platform's data model: ParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ParameterArray
    {
    }
}
