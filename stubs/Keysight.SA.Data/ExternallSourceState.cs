// Stand-in for the host platform's data model: ExternallSourceState (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum ExternallSourceState
    {
        Available,
        Need_Verified,
        WaitingForConnection,
    }
}
