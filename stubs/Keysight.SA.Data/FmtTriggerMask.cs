// Stand-in for the host platform's data model: FmtTriggerMask (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class FmtTriggerMask
    {
        public static object Freq { get; set; }
        public static global::Keysight.SA.Data.FmtTriggerMask Mask1 { get; set; }
        public static object Power { get; set; }
        public static object Time { get; set; }
        public static object TimePower { get; set; }
        public static object eBoth { get; set; }
        public static object eLower { get; set; }
        public static object eUpper { get; set; }
    }
}
