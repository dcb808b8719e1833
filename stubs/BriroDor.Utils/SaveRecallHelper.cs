// Stand-in for the host platform's services: SaveRecallHelper (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class SaveRecallHelper
    {
    }
}
