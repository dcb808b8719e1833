// Stand-in for the host platform's data model: SaveRecallState (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public enum SaveRecallState
    {
        InstDependents,
        InstState,
        NONE,
    }
}
