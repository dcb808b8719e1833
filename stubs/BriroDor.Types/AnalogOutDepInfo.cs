// Stand-in for the host platform's data model: AnalogOutDepInfo (BriroDor.Types), the dependency that picks
// the analog output's mode; the measurement's ActionEngine chooses the mode that Auto stands for.
namespace BriroDor.Types
{
    public class AnalogOutDepInfo
    {
        public class ActionEngine
        {
            public ActionEngine(global::BriroDor.InstInterfaces.IDataDictionary data) { Data = data; }
            protected global::BriroDor.InstInterfaces.IDataDictionary Data { get; }
            public AnalogOutMode AutoModeDefault { get; set; }
            public virtual void Adjust() { }
        }

        public AnalogOutDepInfo(global::BriroDor.Application.MeasurementBase measurement, AnalogOutMode mode, ActionEngine engine, System.Type[] additionalSuperiors)
        {
            Measurement = measurement; Mode = mode; Engine = engine; AdditionalSuperiors = additionalSuperiors;
        }

        public global::BriroDor.Application.MeasurementBase Measurement { get; }
        public AnalogOutMode Mode { get; }
        public ActionEngine Engine { get; }
        public System.Type[] AdditionalSuperiors { get; }
    }
}
