// Stand-in for the host platform's data model: GsmTscSyncMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmTscSyncMode
    {
        NonHopAuto,
        ManualSlot,
        NonTscSync,
        EdgeOnly,
        Auto,
        Set,
    }
}
