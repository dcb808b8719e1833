// Stand-in for the host platform's data model: SaveRecallKey (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SaveRecallKey
    {
    }
}
