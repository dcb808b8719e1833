// Stand-in for the host platform's data model: TraceBaseDataHandler (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class TraceBaseDataHandler
    {
        public static object GetVisibleTraceDataList() { return default(object); }
    }
}
