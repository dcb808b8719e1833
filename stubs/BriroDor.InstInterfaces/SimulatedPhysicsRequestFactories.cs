// Stand-in for the host platform's services: the physics request factories that the host registers
// with the InstrumentServiceProvider as IPhysicsRequestFactories. The simulated instrument runs in
// this process, so its one factory is the local PhysicsRequestFactory.
namespace BriroDor.InstInterfaces
{
    public class SimulatedPhysicsRequestFactories : IPhysicsRequestFactories
    {
        public string HostName { get; set; } = "localhost";
        public global::Agilent.Physics.PhysicsRequestFactory SAPhysicsRequestFactory { get; set; } = new global::Agilent.Physics.PhysicsRequestFactory();

        // The host registers its physics request factories once, before it creates any application.
        public static void Register()
        {
            if (InstrumentServiceProvider.GetService<IPhysicsRequestFactories>() == null)
                InstrumentServiceProvider.AddService<IPhysicsRequestFactories>(new SimulatedPhysicsRequestFactories());
        }
    }
}
