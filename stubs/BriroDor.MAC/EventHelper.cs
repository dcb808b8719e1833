// Stand-in for the host platform's measurement engines and signal processing: EventHelper (BriroDor.MAC).
namespace BriroDor.MAC
{
    public static class EventHelper
    {
        // Raises the event when it has handlers.
        public static void SafeInvokeEvent(this System.EventHandler handler, object sender, System.EventArgs e) { handler?.Invoke(sender, e); }
    }
}
