// Stand-in for the host platform's data model: Points (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class Points
    {
        public static object Operation { get; set; }
        public static object Type { get; set; }
        public static object YForm { get; set; }
    }
}
