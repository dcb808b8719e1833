// Stand-in for the host platform's VSA engine: _eventsManager (BriroDor.Vsa).
namespace BriroDor.Vsa
{
    public class _eventsManager
    {
        public static void Add(object p0, System.EventHandler p1) { }
        public static void Add(BriroDor.MAC.StripChart p0, System.EventHandler p1, string p2) { }
    }
}
