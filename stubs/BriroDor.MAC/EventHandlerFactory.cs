// Stand-in for the host platform's measurement engines and signal processing: EventHandlerFactory (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class EventHandlerFactory
    {
        public static System.EventHandler Create(object p0, bool p1) { return default; }
    }
}
