// Stand-in for the host platform's data model: _debug (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class _debug
    {
        public static global::System.Diagnostics.TraceLevel Level { get; set; }
        public static bool TraceInfo { get; set; }
        public static bool TraceVerbose { get; set; }
    }
}
