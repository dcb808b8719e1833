// Stand-in for the host platform's data model: SaveRecallTypes (BriroDor.Data).
namespace BriroDor.Data
{
    public enum SaveRecallTypes
    {
    }
}
