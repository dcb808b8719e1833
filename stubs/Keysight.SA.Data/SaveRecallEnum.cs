// Stand-in for the host platform's data model: SaveRecallEnum (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum SaveRecallEnum
    {
        Ignore,
        Measurement,
        None,
    }
}
