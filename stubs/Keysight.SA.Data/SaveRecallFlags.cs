// Stand-in for the host platform's data model: SaveRecallFlags (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum SaveRecallFlags
    {
        RESERVED_25,
        STATE_SAVE_RECALL,
        ViewState,
    }
}
