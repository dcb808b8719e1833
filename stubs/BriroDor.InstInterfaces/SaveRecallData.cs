// Stand-in for the host platform's data model: SaveRecallData (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class SaveRecallData
    {
    }
}
