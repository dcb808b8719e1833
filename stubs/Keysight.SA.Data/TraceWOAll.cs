// Stand-in for the host platform's data model: TraceWOAll (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TraceWOAll
    {
        public static object AllT { get; set; }
        public static int Reference { get; set; }
    }
}
