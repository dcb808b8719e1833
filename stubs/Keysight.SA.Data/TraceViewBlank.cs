// Stand-in for the host platform's data model: TraceViewBlank (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TraceViewBlank
    {
        public static object Blank { get; set; }
        public static object Math { get; set; }
        public static object Norm { get; set; }
        public static object View { get; set; }
    }
}
