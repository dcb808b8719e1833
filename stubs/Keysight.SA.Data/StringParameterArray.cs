// Stand-in for the host platform's data model: StringParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class StringParameterArray
    {
    }
}
