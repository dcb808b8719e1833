// Stand-in for the host platform's services: IRemoteConnectionInfoManager (Common).
namespace Common
{
    public interface IRemoteConnectionInfoManager
    {
        bool RemoteEnabled { get; set; }
        int SelectedCount { get; set; }
        int Count { get; set; }
        object this[int p0] { get; set; }
    }
}
