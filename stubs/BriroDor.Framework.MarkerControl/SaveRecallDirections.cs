// Stand-in for the host platform's services: SaveRecallDirections (BriroDor.Framework.MarkerControl).
namespace BriroDor.Framework.MarkerControl
{
    public class SaveRecallDirections
    {
    }
}
