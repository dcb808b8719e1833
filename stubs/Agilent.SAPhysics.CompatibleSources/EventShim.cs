// Stand-in for the host platform's physics and hardware layer: EventShim (Agilent.SAPhysics.CompatibleSources).
namespace Agilent.SAPhysics.CompatibleSources
{
    public class EventShim
    {
        public static Agilent.SAPhysics.CompatibleSources.CompleteEventHandler Create(object handler) { return default; }
    }
}
