// Stand-in for the host platform's data model: BooleanParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BooleanParameterArray
    {
    }
}
