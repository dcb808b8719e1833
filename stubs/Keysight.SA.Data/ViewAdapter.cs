// Stand-in for the host platform's data model: ViewAdapter (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ViewAdapter
    {
        public static void Add(string p0, object p1) { }
        public static void InitializeDisplayTitle(string title, object displayTitleScpi) { }
    }
}
