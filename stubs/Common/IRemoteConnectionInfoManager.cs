// Stand-in for the host platform's services: IRemoteConnectionInfoManager (Common).
namespace Common
{
    public interface IRemoteConnectionInfoManager
    {
        bool RemoteEnabled { get; set; }
        int SelectedCount { get; set; }
        int Count { get; set; }
        RemoteConnectionInfo this[int index] { get; set; }
    }
}
