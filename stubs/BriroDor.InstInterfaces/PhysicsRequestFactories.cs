// Stand-in for the host platform's services: the physics request factories (BriroDor.InstInterfaces) the host
// registers for the measurements, on the simulated instrument.
namespace BriroDor.InstInterfaces
{
    public class PhysicsRequestFactories : IPhysicsRequestFactories
    {
        public string HostName { get; set; } = "";
        public global::Agilent.Physics.PhysicsRequestFactory SAPhysicsRequestFactory { get; set; } = new global::Agilent.Physics.PhysicsRequestFactory();
    }
}
