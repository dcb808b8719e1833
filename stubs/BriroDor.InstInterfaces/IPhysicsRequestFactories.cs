// Stand-in for the host platform's data model: IPhysicsRequestFactories (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IPhysicsRequestFactories
    {
        string HostName { get; set; }
        global::Agilent.Physics.PhysicsRequestFactory SAPhysicsRequestFactory { get; set; }
    }
}
