// Stand-in for the host platform's services: ITimeOfDayParameter (BriroDor.Application).
namespace BriroDor.Application
{
    public interface ITimeOfDayParameter
    {
        int DefaultValue { get; set; }
        string DisplayName { get; set; }
        string FormatString { get; set; }
        string Key { get; set; }
        int MaxValue { get; set; }
        int MinValue { get; set; }
        object RpgProvider { get; set; }
        int RpgTicksPerRevolution { get; set; }
        object SaveRecallType { get; set; }
        object StepProvider { get; set; }
        int Value { get; set; }
    }
}
