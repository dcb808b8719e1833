// Stand-in for the host platform's data model: TimeOfDayParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TimeOfDayParameter
    {
    }
}
