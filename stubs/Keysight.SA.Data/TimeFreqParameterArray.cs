// Stand-in for the host platform's data model: TimeFreqParameterArray (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TimeFreqParameterArray
    {
    }
}
