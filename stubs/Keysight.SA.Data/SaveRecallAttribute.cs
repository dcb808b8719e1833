// Stand-in for the host platform's data model: SaveRecallAttribute (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SaveRecallAttribute
    {
    }
}
