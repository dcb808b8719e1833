// Stand-in for the host platform's services: SaveRecallAndHeaderType (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public enum SaveRecallAndHeaderType
    {
    }
}
