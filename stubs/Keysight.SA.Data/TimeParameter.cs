// Stand-in for the host platform's data model: TimeParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TimeParameter : DoubleParameter, ITimeParameter
    {
    }
}
