// Stand-in for the host platform's data model: BbiqInputConfig (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BbiqInputConfig
    {
        public static object Diff { get; set; }
        public static object Single { get; set; }
    }
}
