// Stand-in for the host platform's data model: SaveRecallInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SaveRecallInfo
    {
    }
}
