// Stand-in for the host platform's data model: AnalogOutDepInfo (BriroDor.Types).
namespace BriroDor.Types
{
    public class AnalogOutDepInfo
    {
        public class ActionEngine
        {
            public virtual object Adjust() { return default; }
            public ActionEngine(global::BriroDor.InstInterfaces.IDataDictionary p0) { }
            public ActionEngine() { }
            public object AutoModeDefault { get; set; }
        }
        public AnalogOutDepInfo(global::BriroDor.Application.MeasurementBase p0, object p1, global::BriroDor.Types.AnalogOutDepInfo.ActionEngine p2, System.Type[] p3) { }
        public AnalogOutDepInfo() { }
    }
}
