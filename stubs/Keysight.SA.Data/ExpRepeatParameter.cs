// Stand-in for the host platform's data model: ExpRepeatParameter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ExpRepeatParameter : Parameter<ExpRepeatParameter.ExpRepeat>, IExpRepeatParameter, IWrapAround
    {
        public bool WrapAround { get; set; }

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
