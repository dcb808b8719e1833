// Stand-in for the host platform's data model: ExpRepeatParameter (Keysight.SA.Data), an enum parameter of the
// averaging modes.
namespace Keysight.SA.Data
{
    public class ExpRepeatParameter : EnumParameter<ExpRepeatParameter.ExpRepeat>, IExpRepeatParameter
    {
        public enum ExpRepeat
        {
            Exponential,
            Repeat,
            AlwaysAveraging,
            Arms,
            Average,
            Continuous,
            EXP,
            EXPonential,
            Exp,
            Expandable,
            Expanding,
            Expavg,
            Expon,
            LinearVoltage,
            Log,
            REP,
            REPEAT,
            RepeatAverage,
            RepeatAvg,
            Repeated,
            Repeating,
            Rpt,
            Single,
            SingleContinuous,
            ManualRepeat,
        }
    }
}
