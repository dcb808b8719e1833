// Stand-in for the host platform's data model: SaveRecallType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum SaveRecallType
    {
    }
}
