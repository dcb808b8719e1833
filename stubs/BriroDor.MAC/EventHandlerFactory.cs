// Stand-in for the host platform's measurement engines and signal processing: EventHandlerFactory (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class EventHandlerFactory
    {
        // The handler itself: the host's engines raise their events on the measurement's own thread here.
        public static System.EventHandler Create(object p0, bool p1) { return p0 as System.EventHandler; }
    }
}
