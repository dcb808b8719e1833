// Stand-in for the host platform's services: ITimeOfDayParameter (BriroDor.Application), a time of day held as a
// number (hours * 10000 + minutes * 100 + seconds) in a double parameter.
namespace BriroDor.Application
{
    public interface ITimeOfDayParameter
    {
        double DefaultValue { get; set; }
        string DisplayName { get; set; }
        string FormatString { get; set; }
        string Key { get; set; }
        double MaxValue { get; set; }
        double MinValue { get; set; }
        object RpgProvider { get; set; }
        int RpgTicksPerRevolution { get; set; }
        object SaveRecallType { get; set; }
        object StepProvider { get; set; }
        double Value { get; set; }
    }
}
