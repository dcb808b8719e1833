// Stand-in for the host platform's data model: IPhysicsResourceLockProvider (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IPhysicsResourceLockProvider
    {
        bool AddToSystemResourceList(object p0);
        void ReleaseFromSystemResourceLocks(global::System.Collections.Generic.List<global::System.Enum> p0, bool p1);
        bool RemoveFromSystemResourceList(object p0);
        object ToResourcesToAcquireEnumList(object p0);
    }
}
