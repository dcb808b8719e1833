// Stand-in for the host platform's data model: TraceIndex (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TraceIndex
    {
        public static int CapturedTime { get; set; }
        public static int Reserved { get; set; }
        public static int RmsReference { get; set; }
        public static int blerRMetricsRTraceIndex { get; set; }
        public static int codeDomainPowerRTraceIndex { get; set; }
    }
}
