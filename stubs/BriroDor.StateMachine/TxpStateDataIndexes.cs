// Stand-in for the host platform's services: TxpStateDataIndexes (BriroDor.StateMachine).
namespace BriroDor.StateMachine
{
    public class TxpStateDataIndexes
    {
    }
}
