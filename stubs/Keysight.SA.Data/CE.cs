// Stand-in for the host platform's data model: CE (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class CE
    {
        public static object Acq { get; set; }
        public static object Configuration { get; set; }
        public static object Input { get; set; }
        public static object Sweep { get; set; }
        public static object Traces { get; set; }
    }
}
