// Stand-in for the host platform's data model: SaveRecallSetup (BriroDor.Types).
namespace BriroDor.Types
{
    public enum SaveRecallSetup
    {
        AppState,
        NotSaved,
    }
}
