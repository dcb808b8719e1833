// Stand-in for the host platform's services: IRemoteConnectionInfoManager (Common).
namespace Common
{
    public interface IRemoteConnectionInfoManager
    {
    }
}
