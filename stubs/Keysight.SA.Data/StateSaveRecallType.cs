// Stand-in for the host platform's data model: StateSaveRecallType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum StateSaveRecallType
    {
        Adapter,
        DoMtcAndOpcOnRecall,
        DoMtcOnRecall,
        Measurement,
        None,
        PreservedAcrossPreset,
        SelectiveUnset,
        State,
    }
}
