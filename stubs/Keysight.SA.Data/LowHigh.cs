// Stand-in for the host platform's data model: LowHigh (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LowHigh
    {
        public static global::Keysight.SA.Data.LowHigh High { get; set; }
        public static object Low { get; set; }
    }
}
