// Stand-in for the host platform's data model: FrequencyParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class FrequencyParameterArray
    {
    }
}
