// Stand-in for the host platform's data model: _viewAdapter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class _viewAdapter
    {
        public static void Add(string p0, global::Keysight.SA.Data.IntParameter p1) { }
        public static void AddScpi(global::Keysight.Ccl.Api.UI.Scpi.ScpiTree p0) { }
        public static void InitializeDisplayTitle(string p0) { }
        public static void InitializeDisplayTitle(string p0, object p1) { }
    }
}
