// Stand-in for the host platform's data model: SettingMeta (Keysight.SA.Data), with its recall kinds.
namespace Keysight.SA.Data
{
    public class SettingMeta
    {
        public enum RecallType
        {
            GroupBehaviorAutoPersistMeasurement,
            Calculate,
            UserState,
            NonSetup,
            Display,
            StateAndData,
            NoneModeAdd,
            Never,
            State,
            FromNamePhysics,
            None,
            FactoryPreset,
            Optional,
            Meas,
            Mandatory,
            InstrumentStateSettings,
            Trace_Measurement,
            Preset,
            Measurement,
            DataOnly,
            NameOnly,
            Instrument,
            General,
            CoupledMeas,
            Setup,
            Recall,
            NotRequired,
            IQMeasurement,
            HardwareSetup,
            Hardware,
            Algorithm,
        }
    }
}
