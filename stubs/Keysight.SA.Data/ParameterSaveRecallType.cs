// Stand-in for the host platform's data model: ParameterSaveRecallType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum ParameterSaveRecallType
    {
        None,
        PresetState,
        SAVE_RECALL_STATE_LOCAL,
        SAVE_TO_STATE,
        True,
        UIState,
    }
}
