// Stand-in for the host platform's measurement engines and signal processing: EventHelper (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class EventHelper
    {
        public static void SafeInvokeEvent(System.EventHandler p0, object p1, System.EventArgs p2) { }
    }
}
