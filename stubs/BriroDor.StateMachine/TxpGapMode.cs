// Stand-in for the host platform's services: TxpGapMode (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public enum TxpGapMode
    {
    }
}
