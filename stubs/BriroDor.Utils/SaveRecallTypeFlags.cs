// Stand-in for the host platform's services: SaveRecallTypeFlags (BriroDor.Utils).
namespace BriroDor.Utils
{
    public enum SaveRecallTypeFlags
    {
        None,
        State,
    }
}
