// Stand-in for the host platform's data model: ParamSetter (Common.DR).
namespace Common.DR
{
    public class ParamSetter
    {
        public static void SetIfDifferent(object p0, object p1) { }
    }
}
