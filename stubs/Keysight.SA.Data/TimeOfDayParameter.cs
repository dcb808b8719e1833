// Stand-in for the host platform's data model: TimeOfDayParameter (Keysight.SA.Data), a parameter holding a
// time packed as hours * 10000 + minutes * 100 + seconds, as a double (its users read it as one).
namespace Keysight.SA.Data
{
    public class TimeOfDayParameter : DoubleParameter, global::BriroDor.Application.ITimeOfDayParameter
    {
        public TimeOfDayParameter(bool p0, bool p1) { }

        public string FormattedString { get { int v = (int)Value; return string.Format("{0}:{1:00}:{2:00}", v / 10000, v / 100 % 100, v % 100); } }

        object global::BriroDor.Application.ITimeOfDayParameter.RpgProvider { get { return RpgProvider; } set { RpgProvider = (Keysight.Ccl.Api.UI.IStepProvider)value; } }
        object global::BriroDor.Application.ITimeOfDayParameter.StepProvider { get { return StepProvider; } set { StepProvider = (Keysight.Ccl.Api.UI.IStepProvider)value; } }
        object global::BriroDor.Application.ITimeOfDayParameter.SaveRecallType { get { return SaveRecallType; } set { SaveRecallType = value is SaveRecallType t ? t : value is System.Enum e ? (SaveRecallType)e : SaveRecallType; } }
    }
}
