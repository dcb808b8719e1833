// Stand-in for the host platform's data model: ParamSetter (Common.DR), sets a parameter only when
// the value differs, so no change event is raised otherwise.
using Keysight.SA.Data;

namespace Common.DR
{
    public class ParamSetter
    {
        public static void SetIfDifferent(object parameter, object value)
        {
            if (parameter is IDataObject d && !Equals(d.Value, value)) d.Value = value;
        }
    }
}
