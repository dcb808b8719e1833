// Stand-in for the host platform's measurement engines and signal processing: TscSyncMode (BriroDor.MAC.McpData).
namespace BriroDor.MAC.McpData
{
    public enum TscSyncMode
    {
        PhysicsGsmTscAutoTsc,
        PhysicsGsmTscManualTsc,
        PhysicsGsmTscManualSynchTsc,
        PhysicsGsmTscSch,
    }
}
