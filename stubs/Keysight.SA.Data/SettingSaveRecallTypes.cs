// Stand-in for the host platform's data model: SettingSaveRecallTypes (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum SettingSaveRecallTypes
    {
        NonSaveRecallVolatile,
        None,
        PresetSaveRecallRange,
        RecallfromInstrumentState,
        Rev20,
        TransparentForNonRaw,
    }
}
