// Stand-in for the host platform's services: SaveRecallLevel (BriroDor.Utils).
namespace BriroDor.Utils
{
    public enum SaveRecallLevel
    {
        Full,
        Measurement,
        None,
    }
}
