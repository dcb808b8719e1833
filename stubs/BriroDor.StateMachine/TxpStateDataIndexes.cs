// Stand-in for the host platform's services: TxpStateDataIndexes (BriroDor.StateMachine), the numbers of the
// transmit power measurement's remote results, in the order its result query answers them.
namespace BriroDor.StateMachine
{
    public enum TxpStateDataIndexes
    {
        Iq,
        Response,
        RfEnvelope,
        MaxHold,
        MinHold,
    }
}
