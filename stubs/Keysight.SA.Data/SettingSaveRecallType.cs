// Stand-in for the host platform's data model: SettingSaveRecallType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum SettingSaveRecallType
    {
        AlwaysOff,
        Global,
        InstrumentOnly,
        MeasData,
        ModeState,
        None,
        RF,
        SaveAsState,
        SaveAsStateOrSettings,
        SystemState,
        UserPreset,
    }
}
