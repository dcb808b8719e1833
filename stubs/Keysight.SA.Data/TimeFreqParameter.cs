// Stand-in for the host platform's data model: TimeFreqParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TimeFreqParameter
    {
    }
}
