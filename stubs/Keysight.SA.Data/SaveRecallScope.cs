// Stand-in for the host platform's data model: SaveRecallScope (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class SaveRecallScope
    {
    }
}
