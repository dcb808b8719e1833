// Stand-in for the host platform's data model: TimeOfDayParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TimeOfDayParameter
    {
        public TimeOfDayParameter(bool p0, bool p1) { }
        public string FormattedString { get; set; }
    }
}
