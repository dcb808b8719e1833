// Stand-in for the host platform's data model: SaveRecallKind (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum SaveRecallKind
    {
        Instrument,
        Mode,
        None,
    }
}
