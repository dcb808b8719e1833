// Stand-in for the host platform's data model: IPhysicsResourceLockProvider (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IPhysicsResourceLockProvider
    {
        bool AddToSystemResourceList(object resource);
        void ReleaseFromSystemResourceLocks(global::System.Collections.Generic.List<global::System.Enum> resources, bool p1);
        bool RemoveFromSystemResourceList(object resource);
        object ToResourcesToAcquireEnumList(object p0);
    }
}
