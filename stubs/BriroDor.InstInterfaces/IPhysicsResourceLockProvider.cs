// Stand-in for the host platform's data model: IPhysicsResourceLockProvider (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IPhysicsResourceLockProvider
    {
    }
}
