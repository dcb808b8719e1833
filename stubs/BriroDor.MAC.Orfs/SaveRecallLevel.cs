// Stand-in for the host platform's measurement engines and signal processing: SaveRecallLevel (BriroDor.MAC.Orfs).
namespace BriroDor.MAC.Orfs
{
    public enum SaveRecallLevel
    {
    }
}
