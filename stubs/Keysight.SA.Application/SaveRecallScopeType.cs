// Stand-in for the host platform's services: SaveRecallScopeType (Keysight.SA.Application).
namespace Keysight.SA.Application
{
    public enum SaveRecallScopeType
    {
        StateGroup,
    }
}
