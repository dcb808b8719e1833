// Stand-in for the host platform's measurement engines and signal processing: TscSyncMode (BriroDor.MAC.InstanceManager).
namespace BriroDor.MAC.InstanceManager
{
    public enum TscSyncMode
    {
    }
}
